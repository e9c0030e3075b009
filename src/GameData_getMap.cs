/*
 * Holds id, name, level and tu, plus a guai list of GameData_getMap_guai that is null by default.
 */
using System.Collections.Generic;

public struct GameData_getMap
{
    public int id;
    public string name;
    public int level;
    public string tu;
    public List<GameData_getMap_guai> guai;
}
public struct GameData_getMap_guai
{
    public int id;
    public string name;
    public string tu;
    public int map;
}
