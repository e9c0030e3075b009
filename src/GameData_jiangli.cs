/*
 * Groups earnExp with two lists, daoju of GameData_jiangli_daoju and zb of GameData_jiangli_zb;
 * GameData_daguai and GameData_fuben embed it by value.
 */
using System.Collections.Generic;
public struct GameData_jiangli
{
    public int earnExp;
    /// <summary>
    /// Both lists are null in a default instance, so check them before iterating.
    /// </summary>
    public List<GameData_jiangli_daoju> daoju;
    public List <GameData_jiangli_zb> zb;
}
public struct GameData_jiangli_daoju
{
    public int id;
    public string name;
    public string des;
    public int price;
    public int map;
    public string tu;
}
public struct GameData_jiangli_zb
{
    public int id;
    public string name;
    public int buwei;
    public string tu;
    public int map;
    public int rate;
    public int max;
    public int min;
    public int sellprice;
    public int needlv;
    public int lv;
    public int fumo;
    public string s1;
    public int s1v;
    public string s2;
    public int s2v;
    /// <summary>
    /// zbbagid and skillStr also appear in GameData_zbbag.
    /// </summary>
    public int zbbagid;
    public string[] skillStr;
}
