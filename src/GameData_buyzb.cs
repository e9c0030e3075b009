/// <summary>
/// Two value records: GameData_buyzb embeds one GameData_buyzb_zb by value in its zhuangbei field.
/// </summary>
public struct GameData_buyzb
{
   public int success;
    public int zbbagid;         //所得装备ID
    public int price;
    public GameData_buyzb_zb zhuangbei;
}
public struct GameData_buyzb_zb
{
    public int ID;
    public int type;
    public int price;
    public string[] skillStr;
}
