/// <summary>
/// Pairs sysTime as a string and a long with three more string fields.
/// </summary>
public struct WWWGameData
{
    public string sysTime_string;
    public long sysTime_long;
    public string guaiWu;
    public string dengJi;
    public string shengMing;

}
