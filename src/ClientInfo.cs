/*
 * Record holding a game id and its platform, Android or iOS.
 */
using UnityEngine;

public class ClientInfo {
	public int idGame;

	public enum Type
	{
		android,
		ios
	}
	public Type type;
}
