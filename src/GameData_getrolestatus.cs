/// <summary>
/// Flat value record with int id and lv, eight long fields from exp to guizu, and strings for
/// userid and name.
/// </summary>
public struct GameData_getrolestatus
{
    public int id;
    public string userid; 
    public long exp;         
    public int lv;        
    public string name;
    public long coin;       
    public long diamond;    
    public long points;
    public long leichong;
    public long zhanli;
    public long tili;
    public long guizu;
    /// <summary>
    /// These twelve fields, wulis through falis, are strings, so any numeric use needs a parse
    /// step.
    /// </summary>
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
}
