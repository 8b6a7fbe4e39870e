/*
 * Returns cached zero-padded strings for the last digit or the last two digits of a number, and
 * builds each string on its first request.
 */
using System.Collections.Generic;

public class StringFormatUtils
{
	private static Dictionary<int, string> dictNumbers0 = new Dictionary<int, string>();
	private static Dictionary<int, string> dictNumbers00 = new Dictionary<int, string>();

	private static string _format0 = "{0:D1}";
	private static string _format00 = "{0:D2}";
	/// <summary>
	/// Prefills 00 to 99 unless key 99 already exists.
	/// </summary>
	public static void Init00()
	{
		if (!dictNumbers00.ContainsKey(99))
		{
			for (int i = 0; i < 100; i++)
			{
				dictNumbers00[i] = string.Format(_format00, i);
			}
		}
	}
	public static string Number00(int number)
	{
		// Keeps the last two digits, so 1234 gives "34" and 7 gives "07"; negative input keeps its
		// sign, so -5 gives "-05".
		number = number % 100;
		if (!dictNumbers00.ContainsKey(number))
		{
			dictNumbers00[number] = string.Format(_format00, number);
		}
		return dictNumbers00[number];
	}
	public static string Number0(int number)
	{
		number = number % 10;
		if (!dictNumbers0.ContainsKey(number))
		{
			dictNumbers0[number] = string.Format(_format0, number);
		}
		return dictNumbers0[number];
	}
}
