/// <summary>
/// Wraps one GameData_chouzb_zb in jiangli_zb beside an int success; the inner record's fields
/// largely overlap GameData_jiangli_zb's but add type and story.
/// </summary>
public struct GameData_chouzb
{
   public GameData_chouzb_zb jiangli_zb;
    public int success;
}
public struct GameData_chouzb_zb
{
    public int ID;
   public string name;
    public int buwei;
    public string tu;

    public int rate;
    public int type;
    public int map;
    public string story;
    public int needlv;
    public int sellprice;
    public int zbbagid;
    public string[] skillStr;
}
