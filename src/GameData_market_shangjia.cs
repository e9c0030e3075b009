/// <summary>
/// Four-field value record: ints num, itemid and success, and string userid.
/// </summary>
public struct GameData_market_shangjia
{
    public int num;
    public string userid;
    public int itemid;
    public int success;
}
