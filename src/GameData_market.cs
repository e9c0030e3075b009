/// <summary>
/// Single value record covering the three commented field groups; err follows them all and belongs
/// to none.
/// </summary>
public struct GameData_market
{ 
     //removeFromSellList
    public int mId;

    // newListingOnSellList
    public int num;
    public int itemid;
    public int id;
	public string name;
	public string des;
	public int price;
   	public string tu;

    //buyFromSellList
    public int totalPrice;

    public string err;

}
