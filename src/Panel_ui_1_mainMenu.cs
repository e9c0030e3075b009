/*
 * Character panel. It first shows the account name, then SetInfo fills the name, level and stat
 * labels from GameDataManager.gameData_getrolestatus. Start binds the close and logout buttons.
 * The logout flow first opens a confirmation object, and only the yes button clears the stored
 * user id, account and password before calling GameDataManager.ReStart. RefreshRoleStatus just
 * runs SetInfo again, so it is the refresh entry point, like the method of the same name on the
 * other panels.
 */
using UnityEngine;

public class Panel_ui_1_mainMenu : MonoBehaviour {
	public UILabel label_name;
	public UILabel label_level;
	public UILabel label_zhanli;

	public UILabel label_wuli;
	public UILabel label_minjie;
	public UILabel label_dingli;
	public UILabel label_tizhi;
	public UILabel label_gongji;
	public UILabel label_mingzhong;
	public UILabel label_qixue;
	public UILabel label_fangyu;
	public UILabel label_shanbi;
    public UILabel label_baoji;
    public UILabel label_jianren;
	public UILabel label_fali;

    public UIButton btn_logout;
	public UIButton btn_logout_no;
	public UIButton btn_logout_yes;
	public GameObject obj_logout;

	public UIButton btn_close;

	// Use this for initialization
	void Start () {
		EventDelegate onClickDelegate_;



		onClickDelegate_ = new EventDelegate (this, "ClickBtn_logout");
		btn_logout.onClick.Add (onClickDelegate_);

		onClickDelegate_ = new EventDelegate (this, "ClickBtn_logout_no");
		btn_logout_no.onClick.Add (onClickDelegate_);

		onClickDelegate_ = new EventDelegate (this, "ClickBtn_logout_yes");
		btn_logout_yes.onClick.Add (onClickDelegate_);

		onClickDelegate_ = new EventDelegate (this, "ClickBtn_close");
		btn_close.onClick.Add (onClickDelegate_);

		// The account name is shown until SetInfo replaces this label with the role name.
		label_name.text = GameDataManager.GetUserAccount ();
	}
	void ClickBtn_logout () {
		GameSoundManager.playBtn ();

		// This only opens the confirmation, and nothing is cleared here. The no button hides it
		// again.
		obj_logout.SetActive (true);
	}
	void ClickBtn_logout_no () {
		GameSoundManager.playBtn ();

		obj_logout.SetActive (false);
	}
	void ClickBtn_logout_yes () {
		GameSoundManager.playBtn ();

		obj_logout.SetActive (false);

		// The credentials are set to empty strings before ReStart runs, so whatever ReStart reads
		// sees no stored user.
		GameDataManager.SetUserId ("");
		GameDataManager.SetUserAccount ("");
		GameDataManager.SetUserPassword ("");
		GameDataManager.ReStart ();
	}


	void ClickBtn_close () {
        GameSoundManager.playBtn();

        // Destroy takes effect at the end of the frame, so the switch to the battle view below
        // still runs.
        Destroy (this.gameObject);
        GamePlay_Panel.currentIndex = -1;
        GameObject.Find ("GamePlay_Panel").GetComponent<GamePlay_Panel> ().ClickBtn_1_battle();
	}



    public void SetInfo ()
    {
        label_name.text = GameDataManager.gameData_getrolestatus.name;
        // lv and zhanli are numbers and are converted to text here. The stat fields below are
        // already strings and are assigned as they are.
        label_level.text = GameDataManager.gameData_getrolestatus.lv.ToString();
        label_zhanli.text = GameDataManager.gameData_getrolestatus.zhanli.ToString();

        label_wuli.text = GameDataManager.gameData_getrolestatus.wulis;

        label_minjie.text = GameDataManager.gameData_getrolestatus.minjies;

        label_dingli.text = GameDataManager.gameData_getrolestatus.dinglis;

        label_tizhi.text = GameDataManager.gameData_getrolestatus.tizhis;

        label_gongji.text = GameDataManager.gameData_getrolestatus.gongjis;

        label_mingzhong.text = GameDataManager.gameData_getrolestatus.mingzhongs;

        label_qixue.text = GameDataManager.gameData_getrolestatus.qixues;

        label_fangyu.text = GameDataManager.gameData_getrolestatus.fangyus;

        label_shanbi.text = GameDataManager.gameData_getrolestatus.shanbis;

        label_baoji.text = GameDataManager.gameData_getrolestatus.baojis;

        label_jianren.text = GameDataManager.gameData_getrolestatus.jianrens;

        label_fali.text = GameDataManager.gameData_getrolestatus.falis;
    }



    public void RefreshRoleStatus () 
    {
        // Nothing else is refreshed, so any new label must be added in SetInfo to stay current.
        SetInfo ();
    }
}
