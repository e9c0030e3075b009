/*
 * Wraps the ObscuredPrefs storage and the Obscured value types. Awake sets the prefs crypto key
 * from the inspector field. Start then gives the in-memory obscured int, string, float and bool
 * types fresh random keys. Static typed getters and overloaded setters read and write named
 * entries through ObscuredPrefs.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using CodeStage.AntiCheat.Storage;

public class GameAntiCheatManager : MonoBehaviour
{

    private static GameAntiCheatManager Instance;

    public string prefsEncryptionKey = "Change Prefs Encryption Key!";
    public GameObject gameAntiCheatManager;

    void Awake()
    {
        // Awake runs before any Start, so the prefs key is in place before other scripts' Start
        // methods read saved data.
        ObscuredPrefs.CryptoKey = prefsEncryptionKey;
    }

    public static GameAntiCheatManager GetInstance()
    {
        if (Instance == null)
        {
            Instance = new GameAntiCheatManager();
            return Instance;
        }
        return Instance;
    }

    void Start()
    {
        SetNewCryptoKey();
    }

    public void SetNewCryptoKey()
    {
        // Each obscured type gets its own random key; the bool key falls in 1..254 because the int
        // overload of Random.Range excludes its upper bound.
        int newKey = Random.Range(1, 100000);
        string newKeyStr = Random.Range(1, 100000).ToString();
        int newKeyFloat = Random.Range(1, 100000);
        byte newKeyBool = (byte)Random.Range(1, 255);

        ObscuredInt.SetNewCryptoKey(newKey);
        ObscuredString.SetNewCryptoKey(newKeyStr);
        ObscuredFloat.SetNewCryptoKey(newKeyFloat);
        ObscuredBool.SetNewCryptoKey(newKeyBool);
    }

    //----------------------

    public static T GetGameData<T>(string saveName)
    {
        // Dispatches on T at run time; the cast through object lets the concrete value be returned
        // as T without a generic constraint.
        if(typeof(T) == typeof(int))
        {
            return (T)(object)ObscuredPrefs.GetInt(saveName);
        }
        if(typeof(T) == typeof(string))
        {
            return (T)(object)ObscuredPrefs.GetString(saveName);
        }
        if(typeof(T) == typeof(float))
        {
            return (T)(object)ObscuredPrefs.GetFloat(saveName);
        }
        if(typeof(T) == typeof(bool))
        {
            return (T)(object)ObscuredPrefs.GetBool(saveName);
        }
        // Any other T reaches this cast of an empty string, which succeeds only when T can hold a
        // string.
        return (T)(object)("");
    }

    public static void SaveGameData(int data, string saveName)
    {
        ObscuredPrefs.SetInt(saveName, data);
    }

    public static void SaveGameData(string data, string saveName)
    {
        ObscuredPrefs.SetString(saveName, data);
    }

    public static void SaveGameData(float data, string saveName)
    {
        ObscuredPrefs.SetFloat(saveName, data);
    }

    public static void SaveGameData(bool data, string saveName)
    {
        ObscuredPrefs.SetBool(saveName, data);
    }
}
