/// <summary>
/// A shop item's data; UIGameShop shows Name and price and reports ID.
/// </summary>
public class ItemData {
	public int ID;
	public string Name;
	public string smallIco;
	public int price;
	public string description;
	public int prideGem;
	public int prideGold;
	public string payCode;
	public bool isBuy;
}
