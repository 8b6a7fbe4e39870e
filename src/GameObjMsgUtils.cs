/*
 * Keeps a static registry of callbacks keyed first by object ID and then by message string.
 * ListenMsg subscribes, SendMsg invokes every listener for that pair in the order they were added,
 * and ClearObj drops all of an object's listeners at once. SendMsg does nothing when the ID or
 * message has no listeners.
 */
using System.Collections.Generic;
using System;
public class GameObjMsgUtils
{
	private static Dictionary<int, Dictionary<string, List<Action<object>>>> _dict
		= new Dictionary<int, Dictionary<string, List<Action<object>>>>();
	public static void ListenMsg(int objID, string msg, Action<object> callback)
	{
		if (!_dict.ContainsKey(objID))
		{
			_dict[objID] = new Dictionary<string, List<Action<object>>>();
		}
		Dictionary<string, List<Action<object>>> objDict = _dict[objID];
		if (!objDict.ContainsKey(msg))
		{
			objDict[msg] = new List<Action<object>>();
		}
		objDict[msg].Add(callback);
	}
	public static void SendMsg(int objID, string msg, object value)
	{		
		if (!_dict.ContainsKey(objID))
		{			
			return;
		}
		Dictionary<string, List<Action<object>>> objDict = _dict[objID];
		if (!objDict.ContainsKey(msg))
		{			
			return;
		}
		List<Action<object>> actions = objDict[msg];
		// Taking the count before the loop means listeners added during dispatch run only on the
		// next send.
		int size = actions.Count;
		for (int i = 0; i < size; i++)
		{
			actions[i](value);
		}		
	}
	public static void ClearObj(int objID)
	{
		if (_dict.ContainsKey(objID))
		{
			_dict.Remove(objID);
		}
	}
}
