/*
 * GameData_rank wraps a player list of GameData_rank_player; each player carries counters, the
 * twelve string fields wulis through falis, a zb array of GameData_zbbag, and kong1 to kong3.
 */
using System.Collections.Generic;
public struct GameData_rank
{
    public List<GameData_rank_player> player;
}
    public struct GameData_rank_player
    {
        public int ID;
        public string name;
        public int lv;
        public long exp;
        public long zhanli;
        public long coin;
        public long diamond;
        public long points;
        /// <summary>
        /// leichong is an int here but a long in GameData_getrolestatus.
        /// </summary>
        public int leichong;

    public string pass;
    public long tili;
    public string wulis;
    public string minjies;
    public string dinglis;
    public string tizhis;
    public string gongjis;
    public string mingzhongs;
    public string qixues;
    public string fangyus;
    public string shanbis;
    public string baojis;
    public string jianrens;
    public string falis;

    /// <summary>
    /// Null unless assigned; copying the player copies only the array reference.
    /// </summary>
    public GameData_zbbag[] zb;
    public int kong1;
    public int kong2;
    public int kong3;
}
