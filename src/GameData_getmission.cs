/// <summary>
/// Value record with an int ID, four strings and the bool done.
/// </summary>
public struct GameData_getmission
{
    public int ID;
    public string title;
    public string name;
    public string des;
    public bool done;
    public string tu;
}
