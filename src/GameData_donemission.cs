/// <summary>
/// Identical in layout to GameData_donemail, but the two are distinct types.
/// </summary>
public struct GameData_donemission
{
    public int success;
    public int pointsEarn;
    public string des;
    public string err;
}
