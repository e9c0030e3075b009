/// <summary>
/// Four int fields, itemid, buyNum, totalPrice and success, with no strings.
/// </summary>
public struct GameData_shop_buyItem
{
    public int itemid;
    public int buyNum;
    public int totalPrice;
    public int success;
}
