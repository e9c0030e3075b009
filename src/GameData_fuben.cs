/*
 * Holds init_me_hp and init_me_mp and a guai list of GameData_fuben_guai, and reuses
 * GameData_jiangli and GameData_daguai_zhandou from the GameData_daguai layout.
 */
using System.Collections.Generic;


public struct GameData_fuben
{

    public int init_me_hp;
    public int init_me_mp;
    

    public List<GameData_fuben_guai> guai;

	/// <summary>
	/// g_win is a bool here, unlike the int in GameData_daguai.
	/// </summary>
	public bool g_win;
	public bool success;
    public GameData_jiangli jiangli;

    public bool lvup;
    public int g_hp_after_fight;

    public List<GameData_daguai_zhandou> zhandou;
}
public struct GameData_fuben_guai
{
    public int init_guai_hp;
    public int init_guai_mp;
    public int init_guai_exp;
    public int init_guai_map;
    public string init_guai_name;
    public string init_guai_tu;
    public int init_guai_num;
}
