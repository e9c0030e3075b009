/*
 * Holds lists of Skill and Item records plus two int settings; Skill and Item have identical field
 * layouts, and both lists are null in a default instance.
 */
using System.Collections.Generic;

public struct GameData
{
    public List<Skill> buluo_skill;
    public List<Item> buluo_item;
    public int setting_music;
    public int setting_soundEffect;
}
public struct Skill
{
    public string name;
    public int type;   //skill type
    public int skill;  //the skill ID
    public int level;
    public int ability;
}
public struct Item
{
    public string name;
    public int type;
    public int skill;
    public int level;
    public int ability;
}
