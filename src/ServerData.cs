/*
 * Record holding a game id, an image URL and a game URL.
 */
using UnityEngine;

public class ServerData {
	public int idGame;
	public string ImageUrl;
	public string GameUrl;
}
