/*
 * Same strings as GameData_zongmen_me, plus int zID and price.
 */
using UnityEngine;

public struct GameData_zongmen_total 
{
    public int zID;
    public string name;
    public string creator;
    public string buff;
    public int price;

}
