/*
 * Holds init_me_ and init_guai_ fields, a zhandou list of GameData_daguai_zhandou entries, and
 * outcome fields that include an embedded GameData_jiangli.
 */
using System.Collections.Generic;
public struct GameData_daguai
{
    public int init_me_hp;
    public int init_me_mp;
    public int init_guai_hp;
    public int init_guai_mp;
    public int init_guai_exp;
    public int init_guai_map;
    public string init_guai_name;
    public string init_guai_tu;

    /// <summary>
    /// A default instance leaves zhandou null, so check it before iterating.
    /// </summary>
    public List<GameData_daguai_zhandou> zhandou;


    /// <summary>
    /// g_win is an int here but a bool in GameData_fuben.
    /// </summary>
    public int g_win;
    public bool success;
    public GameData_jiangli jiangli;

    public bool lvup;
    public int g_hp_after_fight;
    public string note;
}
public struct GameData_daguai_zhandou
{
    /// <summary>
    /// Every jineng_ field except jineng_mp is a string, so numeric ones must be parsed before use.
    /// </summary>
    public string jineng_id;
    public string jineng_name;
    public string jineng_level;
    public string jineng_des;
    public string jineng_addAttack;
    public string jineng_isBUFF;
    public string jineng_buffSum;
    public string jineng_buffTarget;
    public string jineng_time;
    public int jineng_mp;

   
    public bool shanbi;
    public bool baoji;
    public int shanghai;
    public string attacker;
    public int g_hp;
    public int u_hp;
    public int g_mp;
    public int u_mp;
}
