/*
 * Same fields as GameData_daguai minus jiangli, reusing GameData_daguai_zhandou for zhandou; g_win
 * stays int and success bool.
 */
using System.Collections.Generic;
public struct GameData_kuangBattle
{
    public int init_me_hp;
    public int init_me_mp;
    public int init_guai_hp;
    public int init_guai_mp;
    public int init_guai_exp;
    public int init_guai_map;
    public string init_guai_name;
    public string init_guai_tu;

    public List<GameData_daguai_zhandou> zhandou;


    public int g_win;
    public bool success;


    public bool lvup;
    public int g_hp_after_fight;
    public string note;
}
