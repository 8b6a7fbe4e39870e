/// <summary>
/// Plain record of an ad's id, photo URL and type.
/// </summary>
class AdsData {
	public string id_ads;
	public string photo_url;
	public string type;
}
