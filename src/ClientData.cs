/// <summary>
/// Record pairing a client game, a promoted game and a platform.
/// </summary>
public class ClientData {
	public int idClientGame;
	public int idPromoGame;

	public enum Type
	{
		android,
		ios
	}
	public Type type;
}
