/*
 * Runs the login screen. Start wires NGUI buttons to handlers by name; if an id, account and
 * password are already saved, it fills the inputs and marks the login as automatic. Register and
 * Login store a mode and then switch to the server list. Picking a server builds its socket.io
 * address and sends the credentials and mode to GameWWWManager. The music and sound buttons flip
 * the saved status between 0 (on) and 1 (off) and swap the icons.
 */
using UnityEngine;

public class GameMenuManager : MonoBehaviour {

	public GameObject Obj_description;
	public GameObject Obj_userInfo;
	public UIButton btn_Register;
	public UIButton btn_Login;
	public UIInput account_Input;
	public UIInput password_Input;

	/// <summary>
	/// Static so the chosen values stay readable after the menu is hidden; filled by auto-login or
	/// by the input change callbacks.
	/// </summary>
	public static string user_account;
	public static string user_password;
    /// <summary>
    /// True while saved credentials are in use; an edit to either input clears it so the typed
    /// values are sent instead.
    /// </summary>
    private bool isLoginAuto;

    public GameObject Obj_serverInfo;
    public UIButton[] btn_server;
    public UILabel[] label_server;
    int serverIndex = 0;
    public static string str_serverName;

    public GameMusicManager gameMusicManager;
    public UIButton btn_musicSwitch;
    public UIButton btn_soundSwitch;
    public UITexture texture_musicIcon;
    public UITexture texture_soundIcon;
    public UIButton btn_serverUIClose;

    public GameObject obj_popWarning;


    // Use this for initialization
    void Start () 
		{
			// EventDelegate finds handlers by method name, so renaming a handler disconnects its
			// button without a compile error.
			EventDelegate eventDelegateRegister = new EventDelegate(this, "ClickBtn_Register");
                btn_Register.onClick.Add(eventDelegateRegister);
            EventDelegate eventDelegateLogin = new EventDelegate(this, "ClickBtn_Login");
                btn_Login.onClick.Add(eventDelegateLogin);

        //---------------------------------------
        EventDelegate eventDelegate_server;
        // Button i is bound to ClickBtn_server_(i+1), so btn_server can have at most ten entries
        // to match the handlers below.
        for(int i = 0; i < btn_server.Length; i++)
        {
            int j = i + 1;
            eventDelegate_server = new EventDelegate(this, "ClickBtn_server_" + j);
            btn_server[i].onClick.Add(eventDelegate_server);
        }
        //---------------------------------------

        eventDelegate_server = new EventDelegate(this, "ClickBtn_musicSwitch");
        btn_musicSwitch.onClick.Add(eventDelegate_server);
        eventDelegate_server = new EventDelegate(this, "ClickBtn_soundSwitch");
        btn_soundSwitch.onClick.Add(eventDelegate_server);
        eventDelegate_server = new EventDelegate(this, "ClickBtn_serverUIClose");
        btn_serverUIClose.onClick.Add(eventDelegate_server);



        //---------------------------------------
        isLoginAuto = false;
        string user_Id = GameDataManager.GetUserId();
        string user_Account = GameDataManager.GetUserAccount();
        string user_Password = GameDataManager.GetUserPassword();
        // Auto-login needs all three saved values to be non-empty.
        if (user_Id != "" && user_Account != "" && user_Password != "")
        {
            user_account = user_Account;
            user_password = user_Password;
            account_Input.text = user_Account;
            password_Input.text = user_Password;
            isLoginAuto = true;
            
            //外网第一次运行，设置剧情副本为第1个地图的第1个怪物
            if (GameDataManager.GetGuaiId_daguai() <= 0)
            {
                GameDataManager.SetMapId_daguai(0);
                GameDataManager.SetGuaiId_daguai(1);
            }
        }
        else
        {
            //外网第一次运行，设置剧情副本为第1个地图的第1个怪物
            GameDataManager.SetMapId_daguai(0);
            GameDataManager.SetGuaiId_daguai(1);
        }
    }

    public void EnterGamePlayPanel()
    {
        this.gameObject.SetActive(false);
        this.transform.parent.Find("GamePlay_Panel").gameObject.SetActive(true);
    }

    /// <summary>
    /// 1 means register and 2 means login; ServerAction passes it on to
    /// GameWWWManager.Order_registerOrLogin.
    /// </summary>
    private int mode = 1;
    public void ClickBtn_Register()
    {
        GameSoundManager.playBtn();
        // Checks the static fields, not the input boxes; if either is empty, a warning shows for
        // one second.
        if (user_account != null && user_account != "" && user_password != null && user_password != "")
        {
            mode = 1;
            ClickBtn_WWW_RegisterOrLogin();
        }
        else
        {
            obj_popWarning.SetActive(true);
            Invoke("HidePopWarning", 1.0f);
        }
    }

    public void ClickBtn_Login()
    {
        GameSoundManager.playBtn();
        if (user_account != null && user_account != "" && user_password != null && user_password != "")
        {
            mode = 2;
            ClickBtn_WWW_RegisterOrLogin();
        }
        else
        {
            obj_popWarning.SetActive(true);
            Invoke("HidePopWarning", 1.0f);
        }
    }

    private void ClickBtn_WWW_RegisterOrLogin()
    {
        // Auto-login reads the saved credentials again; a manual login takes the input values and
        // restarts the dungeon at map 0, monster 1.
        if (isLoginAuto)
        {
            user_account = GameDataManager.GetUserAccount();
            user_password = GameDataManager.GetUserPassword();
        }
        else
        {
            user_account = account_Input.value;
            user_password = password_Input.value;
            GameDataManager.SetMapId_daguai(0);
            GameDataManager.SetGuaiId_daguai(1);
        }

        RefreshServerInfo();



        Obj_userInfo.SetActive(false);
        Obj_description.SetActive(false);
        Obj_serverInfo.SetActive(true);
    }

    private void RefreshServerInfo()
    {
        // One label per server slot; slots past the end of the server list are blanked and hidden.
        for (int i = 0; i < label_server.Length; i++)
        {
            if(i < GameDataManager.gameData_serverName.Count)
            {
                label_server[i].text = GameDataManager.gameData_serverName[i].name;
                label_server[i].gameObject.SetActive(true);
            }
            else
            {
                label_server[i].text = "";
                label_server[i].gameObject.SetActive(false);
            }
        }

        //-----------------------

        if (GameDataManager.GetSoundStatus() == 0)
        {
            texture_soundIcon.mainTexture = Resources.Load<Texture>("UI/Textures_bg/sound_on");
        }
        else if (GameDataManager.GetSoundStatus() == 1)
        {
            texture_soundIcon.mainTexture = Resources.Load<Texture>("UI/Textures_bg/sound_off");
        }

        if (GameDataManager.GetMusicStatus() == 0)
        {
            texture_musicIcon.mainTexture = Resources.Load<Texture>("UI/Textures_bg/music_on");
        }
        else if (GameDataManager.GetMusicStatus() == 1)
        {
            texture_musicIcon.mainTexture = Resources.Load<Texture>("UI/Textures_bg/music_off");
        }
    }

    void ServerAction(int index)
    {
        // Ignores clicks on slots that have no matching server entry.
        if(GameDataManager.gameData_serverName.Count > index)
        {
            GameSoundManager.playBtn();
            serverIndex = index;
            // The green prefix marks the chosen server; it stays on earlier picks until
            // RefreshServerInfo rewrites the labels.
            label_server[serverIndex].text = GameTextManager.green + GameDataManager.gameData_serverName[index].name;
            // Kept in a static field so other classes can read the chosen server's address after
            // the menu is hidden.
            str_serverName = "http://" + GameWWWManager.serverHost + ":" + GameDataManager.gameData_serverName[index].port + "/socket.io/";

            // Sends the credentials with the mode set by the last Register or Login click.
            GameWWWManager.Order_registerOrLogin(user_account, user_password, mode);
        }
    }

    //服务器
    void ClickBtn_server_1()
    {
        ServerAction(0);
    }
    void ClickBtn_server_2()
    {
        ServerAction(1);
    }
    void ClickBtn_server_3()
    {
        ServerAction(2);
    }
    void ClickBtn_server_4()
    {
        ServerAction(3);
    }
    void ClickBtn_server_5()
    {
        ServerAction(4);
    }
    void ClickBtn_server_6()
    {
        ServerAction(5);
    }
    void ClickBtn_server_7()
    {
        ServerAction(6);
    }
    void ClickBtn_server_8()
    {
        ServerAction(7);
    }
    void ClickBtn_server_9()
    {
        ServerAction(8);
    }
    void ClickBtn_server_10()
    {
        ServerAction(9);
    }



    void HidePopWarning()
    {
        obj_popWarning.SetActive(false);
    }
    



    public void OnInputVauleChanged_account()
	{
		user_account = account_Input.value;
        isLoginAuto = false;
	}
	
	public void OnInputVauleChanged_password()
	{
		user_password = password_Input.value;
        isLoginAuto = false;
	}
	
	public void OnPopupListValueChanged()
	{ 
		Debug.Log("UIPopupList.current.value is " + UIPopupList.current.value);
	}

    void ClickBtn_musicSwitch()
    {
        GameSoundManager.playBtn();
        // Each toggle updates the saved status and tells the music manager to mute or restart the
        // background track.
        if (GameDataManager.GetMusicStatus() == 0)
        {
            GameDataManager.SetMusicStatus(1);
            texture_musicIcon.mainTexture = Resources.Load<Texture>("UI/Textures_bg/music_off");
            gameMusicManager.StopBackgroundMusic();
        }
        else if (GameDataManager.GetMusicStatus() == 1)
        {
            GameDataManager.SetMusicStatus(0);
            texture_musicIcon.mainTexture = Resources.Load<Texture>("UI/Textures_bg/music_on");
            gameMusicManager.PlayBackgroundMusic();
        }
    }

    void ClickBtn_soundSwitch()
    {
        GameSoundManager.playBtn();
        if (GameDataManager.GetSoundStatus() == 0)
        {
            GameDataManager.SetSoundStatus(1);
            texture_soundIcon.mainTexture = Resources.Load<Texture>("UI/Textures_bg/sound_off");
        }
        else if (GameDataManager.GetSoundStatus() == 1)
        {
            GameDataManager.SetSoundStatus(0);
            texture_soundIcon.mainTexture = Resources.Load<Texture>("UI/Textures_bg/sound_on");
        }
    }

    /// <summary>
    /// Returns to the account panel without sending anything.
    /// </summary>
    void ClickBtn_serverUIClose()
    {
        Obj_userInfo.SetActive(true);
        Obj_description.SetActive(true);
        Obj_serverInfo.SetActive(false);
    }

}
