/// <summary>
/// Holds both mID and ID, which differ only by case, beside num, userid and success.
/// </summary>
public struct GameData_market_xiajia
{
    public int mID;
    public int num;
    public string userid;
    public int ID;
    public int success;
}
