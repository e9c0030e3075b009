/// <summary>
/// Flat value record embedded in several others, such as GameData_chongzhu and
/// GameData_rank_player; skillStr is an array, so copies of the struct share it.
/// </summary>
public struct GameData_zbbag
{
   
    public int type;
    public int zbtypeid;

    public string userid;
    public int zbbagid;
    public string name;
    public int lv;
    public int fumo;
    public int buwei;
   
    public string tu;

    public int map;

    public int rate;
    public int max;
    public int min;
    public int sellprice;
    public int needlv;
    public string[] skillStr;
    public string pingfen;
   
    public int lockStatus;

    public int kong1;
    public int kong2;
    public int kong3;
}
