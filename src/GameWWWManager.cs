/*
 * Keeps one Socket.IO connection to the game server and translates between UI actions and server
 * events. Static Order_ methods pack a user id and arguments into a dictionary and emit a named
 * event. The Res_ handlers, all bound in Order_registerOrLogin, decode the reply dictionaries into
 * GameDataManager fields and then refresh whichever panel is open under uiRoot. Start fetches a
 * server list over HTTP and caches uiRoot, which every panel lookup depends on. Most orders raise
 * a blocking panel that the reply hides, with a three-second countdown in Update as a fallback.
 * Many handlers chain into further orders, so one UI action can cost two or three round trips.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using BestHTTP;
using BestHTTP.SocketIO;
using BestHTTP.SocketIO.Events;

/// <summary>
/// Derives from MonoBehaviour only for Start, Update and OnDestroy; all server traffic goes through
/// static members. An instance must exist in the scene for the server-list fetch and the block
/// countdown to run. Order_ and Res_ methods can be called from anywhere once the socket and uiRoot
/// exist.
/// </summary>
public class GameWWWManager : MonoBehaviour {
	
	//Data
	static SocketManager Manager;
	/// <summary>
	/// Set once in Start by a name lookup. Every Show/Hide helper and nearly every Res_ handler
	/// walks down from it with transform.Find, so calling them before Start has run throws a
	/// NullReferenceException.
	/// </summary>
	static GameObject uiRoot;
	/// <summary>
	/// Seconds left before Update hides the block panel on its own; 0 means no countdown is
	/// running. ShowServerBlock sets it to 3, and Update lowers it by one for each elapsed second.
	/// </summary>
	static float blockTime = 0;
	/// <summary>
	/// Holds the Time.time read in the latest Update tick while a countdown runs; compared with
	/// blockTime_previous to decide when a whole second has passed.
	/// </summary>
	static float blockTime_current = 0;
	/// <summary>
	/// Time.time of the last whole-second decrement; reset together with blockTime_current whenever
	/// a countdown starts, so the first second is measured from that moment.
	/// </summary>
	static float blockTime_previous = 0;
	/// <summary>
	/// Host used for the HTTP server-list request in Start. Being public static, other code can
	/// change it before Start builds the URL; the socket connection itself uses a different address
	/// chosen later.
	/// </summary>
	public static string serverHost = "game-server.example";
	/// <summary>
	/// Runs as a Unity coroutine: it caches uiRoot, clears any pending countdown, then waits for
	/// the server-list request to be parsed before ending. Setting both timestamps to the current
	/// time means a countdown started later has a fresh base.
	/// </summary>
	IEnumerator Start(){
		uiRoot = GameObject.Find("UI Root");

		blockTime = 0;
		blockTime_current = Time.time;
		blockTime_previous = Time.time;
		// The list is fetched with plain HTTP from serverHost on port 3001; the Socket.IO
		// connection opened in Order_registerOrLogin uses GameMenuManager.str_serverName instead.
		string url = "http://" + serverHost + ":3001";
		// Yielding the nested coroutine makes Start resume only after WWW_getJson_serverName has
		// finished filling GameDataManager.gameData_serverName.
		yield return WWW_getJson_serverName(url);
		yield return null;
	}
	/// <summary>
	/// Parses the server list by hand instead of with a JSON library. It strips brackets, braces
	/// and quotes, splits what remains on commas into key:value pieces, and builds one
	/// GameData_serverName per record. A record is written only when its updatetime piece is
	/// reached, so ID, name and port must come before updatetime in each record, and a key missing
	/// from a record keeps the value left by the previous one.
	/// </summary>
	IEnumerator WWW_getJson_serverName(string url){
		// The WWW request is started here; nothing is read from it until the yield below
		// completes.
		WWW www = new WWW(url);
		// Yielding the WWW object suspends this coroutine until the download has finished or
		// failed.
		yield return www;
		if(www.error != null) {
			yield return null;
		}
		//[{"ID":1,"name":"西镇\/127.0.0.1","port":3001,"updatetime":"2016-08-31 11:10:51"}]
		string[] jsonStrList = www.text.Replace("[",string.Empty).Replace("]",string.Empty).Replace("{",string.Empty).Replace("}",string.Empty).Replace("\"",string.Empty).Split(new Char[] { ',' });
		// Replaces the list outright, so entries from an earlier call are dropped. Example:
		// stripped text ID:1,name:A,port:3001,updatetime:x splits into four pieces and yields one
		// entry with id 1, name A and port 3001.
		GameDataManager.gameData_serverName = new List<GameData_serverName>();

		// These hold values across pieces until an updatetime piece flushes them into a record;
		// they are not reset between records, so record two inherits any field record one set and
		// record two lacks.
		int ID = 0;
		int port = 0;
		string name = "";

		foreach(string jsonStr_element in jsonStrList){
			// Splits on every colon, but only the key at index 0 and the value at index 1 are
			// used. A piece whose key is ID or port must carry a plain integer, or int.Parse
			// throws FormatException and the coroutine stops with a partly filled list.
			string[] jsonStr_eleStrList = jsonStr_element.Split(new Char[] { ':' });
			if(jsonStr_eleStrList[0] == "ID")
				ID = int.Parse(jsonStr_eleStrList[1]);
			else if(jsonStr_eleStrList[0] == "port"){
				port = int.Parse(jsonStr_eleStrList[1]);
			}else if(jsonStr_eleStrList[0] == "name"){
				// Takes everything after the first colon, so a name that contains colons stays
				// whole. A comma inside a name would already have been cut apart by the comma
				// split above.
				name = jsonStr_element.Substring(jsonStr_element.IndexOf(':') + 1);
			}else if(jsonStr_eleStrList[0] == "updatetime") {
				// updatetime acts as the end-of-record marker: its own value is never stored, and
				// reaching it copies the current ID, port and name into a new entry.
				GameData_serverName gameData_serverName_Temp = new GameData_serverName();
				gameData_serverName_Temp.id = ID;
				gameData_serverName_Temp.port = port;
				gameData_serverName_Temp.name = name;
				GameDataManager.gameData_serverName.Add(gameData_serverName_Temp);
			}
		}
	}
	/// <summary>
	/// Closes the shared connection when this object is destroyed and clears Manager. Any Order_
	/// call made afterwards throws until Order_registerOrLogin creates a new connection.
	/// </summary>
	void OnDestroy()
	{
		if (Manager != null)
		{
			Manager.Close();
			Manager = null;
		}
	}


	//Function_reup
	public static void ShowServerPopup(string info){
		// Assumes PopUI and Panel_ui_serverPopup exist under uiRoot; unlike ShowServerBlock there
		// are no null checks, so a missing child throws. The panel is activated first and then
		// given its text through SetInfo.
		GameObject panel_ui_serverPopup = uiRoot.transform.Find("PopUI").transform.Find("Panel_ui_serverPopup").gameObject;
		panel_ui_serverPopup.SetActive(true);
		panel_ui_serverPopup.GetComponent<Panel_ui_serverErrorPopup>().SetInfo(info);
	}
	/// <summary>
	/// Shows the blocking panel used while a request is pending and starts the three-second
	/// fallback countdown that Update uses to hide it if no reply does. If PopUI or the block panel
	/// cannot be found, nothing happens and no countdown starts.
	/// </summary>
	public static void ShowServerBlock(){
		if(uiRoot.transform.Find("PopUI") != null){
			if(uiRoot.transform.Find("PopUI").transform.Find("Panel_ui_serverBlock") != null){
				uiRoot.transform.Find("PopUI").transform.Find("Panel_ui_serverBlock").gameObject.SetActive(true);
				// Each call restarts the countdown at 3, so sending a second order while one is
				// pending pushes the automatic hide three seconds past the latest call. Both
				// timestamps are reset so the first second counts from now.
				blockTime = 3;//3sec
				blockTime_current = Time.time;
				blockTime_previous = Time.time;
			}
		}
	}
	/// <summary>
	/// Called by nearly every Res_ handler and by Update when the countdown ends. It does not clear
	/// blockTime, so after an early reply Update still reaches zero later and calls this again,
	/// which only deactivates the panel once more. There is no null check, so PopUI and the block
	/// panel must exist.
	/// </summary>
	public static void HideServerBlock(){
		uiRoot.transform.Find("PopUI").transform.Find("Panel_ui_serverBlock").gameObject.SetActive(false);
	}
	/// <summary>
	/// Drives the countdown once per frame. Trace: ShowServerBlock at t=10 sets 3; the first frame
	/// with t at least 11 drops it to 2, t at least 12 to 1, t at least 13 to 0 and the panel is
	/// hidden. Each decrement takes the frame time as the new base, so frame overshoot adds up and
	/// the total can run a little past three seconds.
	/// </summary>
	void Update(){
		if(blockTime > 0){
			blockTime_current = Time.time;
			if(Mathf.Abs(blockTime_current - blockTime_previous) >= 1.0f){	//1sec
				blockTime_previous = blockTime_current;
				blockTime --;
				// Clamping at 0 keeps the guard above false until ShowServerBlock starts a new
				// countdown.
				if(blockTime <= 0){
					blockTime = 0;
					HideServerBlock();
				}
			}
		}
	}


	//Order
	public static void Order_registerOrLogin(string str_account,string str_password,int mode){//mode==0:login   ; mode==1:register
			// Opens a fresh socket for login or registration. The block panel is shown before
			// connecting, and the credentials are emitted only from the Connect callback, so
			// nothing is sent if the connection never opens.
			ShowServerBlock();

			// Closes any earlier connection so only one Manager exists at a time. All Order_
			// methods use this static field directly, so they throw a NullReferenceException if
			// called before this method has run.
			if (Manager != null) Manager.Close();
			// The address comes from GameMenuManager.str_serverName, which must hold an absolute
			// URI; the Uri constructor throws on a null or malformed string before any handler is
			// bound.
			Manager = new SocketManager(new Uri(GameMenuManager.str_serverName));
				//io.on
			Manager.Socket.On(SocketIOEventTypes.Connect, new SocketIOCallback((BestHTTP.SocketIO.Socket s, Packet p, object[] a) =>
				{
					// GameObject.Find only matches active objects, so the reg event is emitted
					// only while the menu panel is active when the Connect event fires.
					if(GameObject.Find("GameMenu_Panel") != null){
						Dictionary<string, object> dict = new Dictionary<string, object>();
						dict["name"] = str_account;///user name
						dict["pass"] = str_password;//str_password
						// mode is sent unchanged as iszhuce; the answer is handled by
						// Res_setRegisterOrLogin, which is bound to getreg below.
						dict["iszhuce"] = mode;
						Manager.Socket.Emit("reg", dict);
					}
					return;
				}));//connect
			// Only logs the disconnect; Manager is left as it is and no handler clears any game
			// data.
			Manager.Socket.On(SocketIOEventTypes.Disconnect, new SocketIOCallback((BestHTTP.SocketIO.Socket s, Packet p, object[] a) =>
				{
					Debug.Log("WWW Disconnect!!!");  
					return;
				}));//disconnect

			
			// Each server event name is bound to the static Res_ handler of the same stem. All
			// bindings are made here, on the new Manager, every time this method runs; a reply
			// event that is not bound in this list is not handled.
			Manager.Socket.On("getreg", new SocketIOCallback(Res_setRegisterOrLogin));
			// popup carries a generic message that any request may be answered with; its handler
			// also hides the block panel, so a popup reply ends the wait like a normal reply.
			Manager.Socket.On("popup", new SocketIOCallback(Res_popup));
			Manager.Socket.On("getmapRes", new SocketIOCallback(Res_getmapRes));
			Manager.Socket.On("getfubenRes", new SocketIOCallback(Res_getfubenRes));
			Manager.Socket.On("daguaiRes", new SocketIOCallback(Res_daguaiRes));
			Manager.Socket.On("fubenRes", new SocketIOCallback(Res_fubenRes));
			Manager.Socket.On("getskillsRes", new SocketIOCallback(Res_getskillsRes));
			Manager.Socket.On("useskillRes", new SocketIOCallback(Res_useskillRes));
			Manager.Socket.On("getShopRes", new SocketIOCallback(Res_getShopRes));
			Manager.Socket.On("getjifenShopRes", new SocketIOCallback(Res_getjifenShopRes));
			Manager.Socket.On("updatebag", new SocketIOCallback(Res_updatebag));
			Manager.Socket.On("getzbbagRes", new SocketIOCallback(Res_getzbbagRes));
			Manager.Socket.On("getzbRes", new SocketIOCallback(Res_getzbRes));
			Manager.Socket.On("chuanRes", new SocketIOCallback(Res_chuanRes));
			Manager.Socket.On("tuoRes", new SocketIOCallback(Res_tuoRes));
			Manager.Socket.On("updateroleinfo", new SocketIOCallback(Res_updateroleinfo));
			Manager.Socket.On("chongzhiRes", new SocketIOCallback(Res_chongzhiRes));
			Manager.Socket.On("getmarketRes", new SocketIOCallback(Res_getmarketRes));
			Manager.Socket.On("buymarketRes", new SocketIOCallback(Res_buymarketRes));
			Manager.Socket.On("shangjiaRes", new SocketIOCallback(Res_shangjiaRes));
			Manager.Socket.On("xiajiaRes", new SocketIOCallback(Res_xiajiaRes));
			Manager.Socket.On("buyItemRes", new SocketIOCallback(Res_buyItemRes));
			Manager.Socket.On("buyItemjifenRes", new SocketIOCallback(Res_buyItemjifenRes));
			Manager.Socket.On("getpercentRes", new SocketIOCallback(Res_getpercentRes));
			Manager.Socket.On("coinfumoRes", new SocketIOCallback(Res_coinfumoRes));
			Manager.Socket.On("diamondfumoRes", new SocketIOCallback(Res_diamondfumoRes));
			Manager.Socket.On("chongzhuRes", new SocketIOCallback(Res_chongzhuRes));
			Manager.Socket.On("shenqiRes", new SocketIOCallback(Res_shenqiRes));
			Manager.Socket.On("qianghuaRes", new SocketIOCallback(Res_qianghuaRes));
			Manager.Socket.On("fenjieRes", new SocketIOCallback(Res_fenjieRes));
			Manager.Socket.On("getzbshopRes", new SocketIOCallback(Res_getzbshopRes));
			Manager.Socket.On("getjifenzbShopRes", new SocketIOCallback(Res_getjifenzbShopRes));
			Manager.Socket.On("buyzbRes", new SocketIOCallback(Res_buyzbRes));
			Manager.Socket.On("buyzbjifenRes", new SocketIOCallback(Res_buyzbjifenRes));
			Manager.Socket.On("chouzbRes", new SocketIOCallback(Res_chouzbRes));
			Manager.Socket.On("rankpkRes", new SocketIOCallback(Res_rankpkRes));
			Manager.Socket.On("ranklvRes", new SocketIOCallback(Res_ranklvRes));
			Manager.Socket.On("getmissionsRes", new SocketIOCallback(Res_getmissionsRes));
			Manager.Socket.On("donemissionRes", new SocketIOCallback(Res_donemissionRes));
			// news has no Order_ counterpart here; its handler only passes the text to the
			// scrolling display.
			Manager.Socket.On("news", new SocketIOCallback(Res_news));
			Manager.Socket.On("gongchengRes", new SocketIOCallback(Res_gongcheng));
			Manager.Socket.On("getchengchisRes", new SocketIOCallback(Res_getchengchis));
			Manager.Socket.On("wakuangRes", new SocketIOCallback(Res_wakuang));
			Manager.Socket.On("yijianfenjieRes", new SocketIOCallback(Res_yijianfenjie));
			Manager.Socket.On("useitemRes", new SocketIOCallback(Res_useitem));
			Manager.Socket.On("getmailsRes", new SocketIOCallback(Res_getmailsRes));
			Manager.Socket.On("donemailsRes", new SocketIOCallback(Res_donemailsRes));
			Manager.Socket.On("quitteamRes", new SocketIOCallback(Res_quitteamRes));
			Manager.Socket.On("lockRes", new SocketIOCallback(Res_lockRes));
			Manager.Socket.On("xiangqianRes", new SocketIOCallback(Res_xiangqianRes));
			Manager.Socket.On("getzongmensRes", new SocketIOCallback(Res_getzongmensRes));
			Manager.Socket.On("createzongmenRes", new SocketIOCallback(Res_createzongmenRes));
			Manager.Socket.On("quitzongmenRes", new SocketIOCallback(Res_quitzongmenRes));
			Manager.Socket.On("joinzongmenRes", new SocketIOCallback(Res_joinzongmenRes));
			Manager.Socket.On("buffzongmenRes", new SocketIOCallback(Res_buffzongmenRes));
			// Only logs; the block panel, if shown, stays up until the Update countdown hides it.
			Manager.Socket.On(SocketIOEventTypes.Error, new SocketIOCallback((BestHTTP.SocketIO.Socket socket, Packet packet, object[] args) =>
				{
					Debug.Log("WWW ERROR!!!");  
				}));//error
	}
	/// <summary>
	/// Requests the map list for a user. The handler bound to getmapRes replaces
	/// GameDataManager.gameData_getMap, and whether the map is shown depends on
	/// Panel_ui_2_Battle.isGetmapOrderSendByPlayer at the time the reply arrives.
	/// </summary>
	public static void Order_getmap(string str_userid){
		ShowServerBlock();
		Dictionary<string, object> dict = new Dictionary<string, object>();
		dict["userid"] = str_userid; //user id

		Manager.Socket.Emit("getmap", dict);
	}
	/// <summary>
	/// Requests the fuben list; Res_getfubenRes rebuilds gameData_getFuben and opens it through
	/// GamePlay_Panel.ShowFuben.
	/// </summary>
	public static void Order_getfuben(string str_userid){
		ShowServerBlock();
		Dictionary<string, object> dict = new Dictionary<string, object>();
		dict["userid"] = str_userid; //user id
		
		Manager.Socket.Emit("getfuben", dict);
	}
	/// <summary>
	/// Unlike most orders this does not raise the block panel, so the UI stays usable while the
	/// fight result is pending. guaiid is sent as given; Res_daguaiRes routes the result by the
	/// init map value in the reply.
	/// </summary>
	public static void Order_daguai(string str_userid,int guaiid){
		Dictionary<string, object> dict = new Dictionary<string, object>();
		dict["userid"] = str_userid; //user id
		dict["guaiid"] = guaiid; 
		
		Manager.Socket.Emit("daguai", dict);
	}
	/// <summary>
	/// Starts a fuben fight with the block panel up, sending fubenid as given; the reply on
	/// fubenRes fills gameData_fuben and refreshes a fuben panel.
	/// </summary>
	public static void Order_fuben(string str_userid,int fubenid){
		ShowServerBlock();
		Dictionary<string, object> dict = new Dictionary<string, object>();
		dict["userid"] = str_userid; //user id
		dict["fubenid"] = fubenid; 
		
		Manager.Socket.Emit("fuben", dict);
	}

	/// <summary>
	/// The reply rebuilds gameData_getSkills and always calls ShowSkill after resetting
	/// GamePlay_Panel.currentIndex to -1.
	/// </summary>
	public static void Order_getskills(string str_userid) {
		ShowServerBlock();
		Dictionary<string, object> dict = new Dictionary<string, object>();
		dict["userid"] = str_userid; //user id
		
		Manager.Socket.Emit("getskills", dict);
	}
	/// <summary>
	/// skillArray is placed in the dictionary as the skills value without conversion. The reply
	/// refreshes the skill panel's order whether it succeeds or fails, showing err on failure.
	/// </summary>
	public static void Order_useskill(string str_userid,int[] skillArray){
		ShowServerBlock();
		Dictionary<string, object> dict = new Dictionary<string, object>();
		dict["userid"] = str_userid; //user id
		dict["skills"] = skillArray; 
		
		Manager.Socket.Emit("useskill", dict);
	}

	/// <summary>
	/// First step of a two-request chain: Res_getShopRes stores this list and then sends
	/// Order_getjifenShop, whose reply calls ShowShop. The block panel therefore goes up twice and
	/// each reply hides it.
	/// </summary>
	public static void Order_getShop(string str_userid) {
		ShowServerBlock();
		Dictionary<string, object> dict = new Dictionary<string, object>();
		dict["userid"] = str_userid; //user id
		Manager.Socket.Emit("getShop", dict);
	}
	/// <summary>
	/// Second step of the shop chain. When called alone only gameData_getjifenShop is refreshed
	/// before ShowShop, and the panel then uses whatever gameData_getShop already holds.
	/// </summary>
	public static void Order_getjifenShop(string str_userid) {
		ShowServerBlock();
		Dictionary<string, object> dict = new Dictionary<string, object>();
		dict["userid"] = str_userid; //user id
		Manager.Socket.Emit("getjifenShop", dict);
	}
	/// <summary>
	/// The bag list is rebuilt by Res_updateroleinfo's neighbour Res_updatebag, bound to the
	/// updatebag event. If the gear panel is open when that runs, it continues with Order_getzbbag,
	/// so one bag request can trigger a second round trip.
	/// </summary>
	public static void Order_getbag(string str_userid) {
		ShowServerBlock();
		Dictionary<string, object> dict = new Dictionary<string, object>();
		dict["userid"] = str_userid; //user id
		Manager.Socket.Emit("getbag", dict);
	}

	/// <summary>
	/// The reply splits the list into six lists by buwei plus a combined list; see Res_getzbbagRes
	/// for how the tab and panel are chosen.
	/// </summary>
	public static void Order_getzbbag(string str_userid) {
		ShowServerBlock();
		Dictionary<string, object> dict = new Dictionary<string, object>();
		dict["userid"] = str_userid; //user id
		Manager.Socket.Emit("getzbbag", dict);
	}
	/// <summary>
	/// Starts the chain getzb, getrolestatus, updateroleinfo: Res_getzbRes sets currentIndex to -99
	/// so that Res_updateroleinfo calls ShowGear once role status is back.
	/// </summary>
	public static void Order_getzb(string str_userid) {
		ShowServerBlock();
		Dictionary<string, object> dict = new Dictionary<string, object>();
		dict["userid"] = str_userid; //user id
		Manager.Socket.Emit("getzb", dict);
	}
	/// <summary>
	/// int_zbbagid is sent as zbbagid; Res_chuanRes passes the returned success code to the package
	/// panel.
	/// </summary>
	public static void Order_chuan(string str_userid,int int_zbbagid) {
		ShowServerBlock();
		Dictionary<string, object> dict = new Dictionary<string, object>();
		dict["userid"] = str_userid; //user id
		dict["zbbagid"] = int_zbbagid; 
		Manager.Socket.Emit("chuan", dict);
	}
	/// <summary>
	/// int_buwei is sent as buwei. Whatever the outcome, Res_tuoRes re-requests through
	/// Order_getzb, which runs the getzb chain and ends in ShowGear.
	/// </summary>
	public static void Order_tuo(string str_userid,int int_buwei) {
		ShowServerBlock();
		Dictionary<string, object> dict = new Dictionary<string, object>();
		dict["userid"] = str_userid; //user id
		dict["buwei"] = int_buwei; 
		Manager.Socket.Emit("tuo", dict);
	}

	/// <summary>
	/// No block panel here because it is mostly sent from inside other handlers. The reply is
	/// handled by Res_updateroleinfo, bound to updateroleinfo, which stores the status and
	/// refreshes the first matching open panel.
	/// </summary>
	public static void Order_getrolestatus(string str_userid) {
		Dictionary<string, object> dict = new Dictionary<string, object>();
		dict["userid"] = str_userid; //user id
		Manager.Socket.Emit("getrolestatus", dict);
	}


	/// <summary>
	/// An empty user id sends an empty dictionary; Res_getmarketRes reads the userid in the reply
	/// to tell the whole-market list from the user's own listings. Calling with an empty string
	/// therefore starts a two-step load: whole market, then own listings, then ShowAuction.
	/// </summary>
	public static void Order_getmarket(string str_userid) {
		ShowServerBlock();
		if(str_userid == ""){
			Dictionary<string, object> dict = new Dictionary<string, object>();
			Manager.Socket.Emit("getmarket", dict);
		}else{
			Dictionary<string, object> dict = new Dictionary<string, object>();
			dict["userid"] = str_userid; //user id
			Manager.Socket.Emit("getmarket", dict);
		}
	}
	/// <summary>
	/// chongzhiAmount is sent as num. On success the reply informs every open shop-type panel, not
	/// just the first, and then asks for role status.
	/// </summary>
	public static void Order_chongzhi(string str_userid,int chongzhiAmount) {
		ShowServerBlock();
		Dictionary<string, object> dict = new Dictionary<string, object>();
		dict["userid"] = str_userid; //user id
		dict["num"] = chongzhiAmount;
		Manager.Socket.Emit("chongzhi", dict);
	}
	/// <summary>
	/// mid is sent as marketid. On success Res_buymarketRes reloads the market from the
	/// whole-market step, so the own-listing step follows automatically.
	/// </summary>
	public static void Order_buymarket(string str_userid,int mid) {
		ShowServerBlock();
		Dictionary<string, object> dict = new Dictionary<string, object>();
		dict["userid"] = str_userid; //user id
		dict["marketid"] = mid; //marketid
		Manager.Socket.Emit("buymarket", dict);
	}
	/// <summary>
	/// Sends itemid, num and price as given. On success the reply sets currentIndex to -1 and
	/// reloads the bag; no other outcome is acted on by its handler.
	/// </summary>
	public static void Order_shangjia(string str_userid,int itemid,int num,int price) {
		ShowServerBlock();
		Dictionary<string, object> dict = new Dictionary<string, object>();
		dict["userid"] = str_userid;
		dict["itemid"] = itemid; 
		dict["num"] = num; 
		dict["price"] = price; 
		Manager.Socket.Emit("shangjia", dict);
	}
	/// <summary>
	/// marketid is sent as given. On success the reply sets currentIndex to -2 and re-requests the
	/// market with the user id.
	/// </summary>
	public static void Order_xiajia(string str_userid,int marketid) {
		ShowServerBlock();
		Dictionary<string, object> dict = new Dictionary<string, object>();
		dict["userid"] = str_userid;//user id
		dict["marketid"] = marketid; //marketid
		Manager.Socket.Emit("xiajia", dict);
	}
	/// <summary>
	/// itemid and buyNum are sent as given. On success Res_buyItemRes sets currentIndex to -1 and
	/// reruns the whole shop chain starting with getShop.
	/// </summary>
	public static void Order_buyItem(string str_userid,int itemid,int buyNum){
		ShowServerBlock();
		Dictionary<string, object> dict = new Dictionary<string, object>();
		dict["userid"] = str_userid;//user id
		dict["itemid"] = itemid;
		dict["buyNum"] = buyNum;
		Manager.Socket.Emit("buyItem", dict);
	}
	/// <summary>
	/// Same payload as Order_buyItem on a different event. On success currentIndex becomes -2
	/// before the shop chain is rerun from getShop.
	/// </summary>
	public static void Order_buyItemjifen(string str_userid,int itemid,int buyNum){
		ShowServerBlock();
		Dictionary<string, object> dict = new Dictionary<string, object>();
		dict["userid"] = str_userid;//user id
		dict["itemid"] = itemid;
		dict["buyNum"] = buyNum;
		Manager.Socket.Emit("buyItemjifen", dict);
	}

	/// <summary>
	/// No block panel. The reply is parsed as one integer into gameData_getpercent and passed to
	/// RefreshExpBar on the first open battle-type panel.
	/// </summary>
	public static void Order_getpercent(string str_userid){
		Dictionary<string, object> dict = new Dictionary<string, object>();
		dict["userid"] = str_userid;//user id
		Manager.Socket.Emit("getpercent", dict);
	}
	/// <summary>
	/// The coinfumo, diamondfumo, chongzhu, shenqi, qianghua and fenjie orders all send userid and
	/// zbid only; their replies fill one record each and refresh a detail view of the package
	/// panel.
	/// </summary>
	public static void Order_coinfumo(string str_userid,int zbid){
		ShowServerBlock();
		Dictionary<string, object> dict = new Dictionary<string, object>();
		dict["userid"] = str_userid;//user id
		dict["zbid"] = zbid;
		Manager.Socket.Emit("coinfumo", dict);
	}
	/// <summary>
	/// The reply refreshes the fumo view with argument 1, against 0 for the coin variant, and shows
	/// no popup on success.
	/// </summary>
	public static void Order_diamondfumo(string str_userid,int zbid){
		ShowServerBlock();
		Dictionary<string, object> dict = new Dictionary<string, object>();
		dict["userid"] = str_userid;//user id
		dict["zbid"] = zbid;
		Manager.Socket.Emit("diamondfumo", dict);
	}

	/// <summary>
	/// The reply stores the returned item in gameData_chongzhu and refreshes the chongzhu detail
	/// view.
	/// </summary>
	public static void Order_chongzhu(string str_userid,int zbid){
		ShowServerBlock();
		Dictionary<string, object> dict = new Dictionary<string, object>();
		dict["userid"] = str_userid;//user id
		dict["zbid"] = zbid;
		Manager.Socket.Emit("chongzhu", dict);
	}
	/// <summary>
	/// The reply is stored in gameData_duanzao and refreshes the duanzao detail view of the package
	/// panel.
	/// </summary>
	public static void Order_shenqi(string str_userid,int zbid){
		ShowServerBlock();
		Dictionary<string, object> dict = new Dictionary<string, object>();
		dict["userid"] = str_userid;//user id
		dict["zbid"] = zbid;
		Manager.Socket.Emit("shenqi", dict);
	}
	/// <summary>
	/// The reply is stored in gameData_qianghua; success shows a popup and refreshes the qianghua
	/// detail view.
	/// </summary>
	public static void Order_qianghua(string str_userid,int zbid){
		ShowServerBlock();
		Dictionary<string, object> dict = new Dictionary<string, object>();
		dict["userid"] = str_userid;//user id
		dict["zbid"] = zbid;
		Manager.Socket.Emit("qianghua", dict);
	}
	/// <summary>
	/// On success the reply also re-requests the zb bag, so a second reply and a second refresh
	/// follow this one.
	/// </summary>
	public static void Order_fenjie(string str_userid,int zbid){
		ShowServerBlock();
		Dictionary<string, object> dict = new Dictionary<string, object>();
		dict["userid"] = str_userid;//user id
		dict["zbid"] = zbid;
		Manager.Socket.Emit("fenjie", dict);
	}


	/// <summary>
	/// First step of a chain: Res_getzbshopRes stores the list and sends Order_getjifenzbShop,
	/// whose reply calls ShowTiejiangpuInfo only when currentIndex is 0 or more.
	/// </summary>
	public static void Order_getzbshop(string str_userid) {
		ShowServerBlock();
		Dictionary<string, object> dict = new Dictionary<string, object>();
		dict["userid"] = str_userid; //user id
		Manager.Socket.Emit("getzbshop", dict);
	}
	/// <summary>
	/// Second step of the zb shop chain; when called alone only gameData_getjifenzbShop is
	/// refreshed.
	/// </summary>
	public static void Order_getjifenzbShop(string str_userid) {
		ShowServerBlock();
		Dictionary<string, object> dict = new Dictionary<string, object>();
		dict["userid"] = str_userid; //user id
		Manager.Socket.Emit("getjifenzbShop", dict);
	}
	/// <summary>
	/// On success currentIndex becomes -1 and role status is re-requested; Res_updateroleinfo then
	/// calls ShowTiejiangpuInfo if the tiejiangpu panel is the first open one it checks.
	/// </summary>
	public static void Order_buyzb(string str_userid,int zbid){
		ShowServerBlock();
		Dictionary<string, object> dict = new Dictionary<string, object>();
		dict["userid"] = str_userid;//user id
		dict["zbid"] = zbid;
		Manager.Socket.Emit("buyzb", dict);
	}
	/// <summary>
	/// Same as Order_buyzb on another event; its reply sets currentIndex to -2 before asking for
	/// role status.
	/// </summary>
	public static void Order_buyzbjifen(string str_userid,int zbid){
		ShowServerBlock();
		Dictionary<string, object> dict = new Dictionary<string, object>();
		dict["userid"] = str_userid;//user id
		dict["zbid"] = zbid;
		Manager.Socket.Emit("buyzbjifen", dict);
	}
	/// <summary>
	/// price is passed through unchanged. The returned item is stored in gameData_chouzb.jiangli_zb
	/// and role status is re-requested.
	/// </summary>
	public static void Order_chouzb(string str_userid,int price){
		ShowServerBlock();
		Dictionary<string, object> dict = new Dictionary<string, object>();
		dict["userid"] = str_userid;//user id
		dict["price"] = price; 
		Manager.Socket.Emit("chouzb", dict);
	}
	/// <summary>
	/// First of two ranking requests: its reply sends Order_ranklv, and only the ranklv reply calls
	/// ShowLeaderboard.
	/// </summary>
	public static void Order_rankpk(string str_userid) {
		ShowServerBlock();
		Dictionary<string, object> dict = new Dictionary<string, object>();
		dict["userid"] = str_userid; //user id
		Manager.Socket.Emit("rankpk", dict);
	}
	/// <summary>
	/// Second ranking request; its reply fills gameData_ranklv and shows the leaderboard.
	/// </summary>
	public static void Order_ranklv(string str_userid) {
		ShowServerBlock();
		Dictionary<string, object> dict = new Dictionary<string, object>();
		dict["userid"] = str_userid; //user id
		Manager.Socket.Emit("ranklv", dict);
	}
	/// <summary>
	/// The reply rebuilds gameData_getmissions; what is shown then depends on currentIndex, as
	/// described at Res_getmissionsRes.
	/// </summary>
	public static void Order_getmissions(string str_userid) {
		ShowServerBlock();
		Dictionary<string, object> dict = new Dictionary<string, object>();
		dict["userid"] = str_userid; //user id
		
		Manager.Socket.Emit("getmissions", dict);
	}
	/// <summary>
	/// Sends the donemission event with mid as given. On success the reply sets currentIndex to -1
	/// and re-requests missions, which is the case Res_getmissionsRes treats as a completion.
	/// </summary>
	public static void Order_donemissionRes(string str_userid,int mid) {
		ShowServerBlock();
		Dictionary<string, object> dict = new Dictionary<string, object>();
		dict["userid"] = str_userid; //user id
		dict["mid"] = mid;
		Manager.Socket.Emit("donemission", dict);
	}


	/// <summary>
	/// The reply rebuilds gameData_getchengchis and opens or refreshes the kuangDig panel.
	/// </summary>
	public static void Order_getchengchis(string str_userid){
		ShowServerBlock();
		Dictionary<string, object> dict = new Dictionary<string, object>();
		dict["userid"] = str_userid;//user id
		Manager.Socket.Emit("getchengchis", dict);
	}
	/// <summary>
	/// Sends only the user id; the reply expects the kuangDig panel to be open so it can call
	/// DigFinished.
	/// </summary>
	public static void Order_wakuang(string str_userid){
		ShowServerBlock();
		Dictionary<string, object> dict = new Dictionary<string, object>();
		dict["userid"] = str_userid;//user id
		Manager.Socket.Emit("wakuang", dict);
	}
	/// <summary>
	/// full is passed through as given; the reply only shows its note.
	/// </summary>
	public static void Order_yijianfenjie(string str_userid,int full){
		ShowServerBlock();
		Dictionary<string, object> dict = new Dictionary<string, object>();
		dict["userid"] = str_userid;//user id
		dict["full"] = full;
		Manager.Socket.Emit("yijianfenjie", dict);
	}
	/// <summary>
	/// Sends only the user id, with the block panel raised.
	/// </summary>
	public static void Order_kuangnews(string str_userid){
		ShowServerBlock();
		Dictionary<string, object> dict = new Dictionary<string, object>();
		dict["userid"] = str_userid;//user id
		Manager.Socket.Emit("kuangnews", dict);
	}
	/// <summary>
	/// itemId goes out as itemid and num as num; the reply shows the note, sets currentIndex to -1
	/// and reloads the bag.
	/// </summary>
	public static void Order_useitem(string str_userid,int itemId,int num){
		ShowServerBlock();
		Dictionary<string, object> dict = new Dictionary<string, object>();
		dict["userid"] = str_userid;//user id
		dict["itemid"] = itemId;
		dict["num"] = num;
		Manager.Socket.Emit("useitem", dict);
	}


	/// <summary>
	/// The reply rebuilds gameData_getmails and calls ShowMail.
	/// </summary>
	public static void Order_getmails(string str_userid){
		ShowServerBlock();
		Dictionary<string, object> dict = new Dictionary<string, object>();
		dict["userid"] = str_userid;//user id
		Manager.Socket.Emit("getmails", dict);
	}
	/// <summary>
	/// mid and confirm are passed through as given; the reply shows its note and reloads the mail
	/// list.
	/// </summary>
	public static void Order_donemails(string str_userid,int mid,int confirm){
		ShowServerBlock();
		Dictionary<string, object> dict = new Dictionary<string, object>();
		dict["userid"] = str_userid;//user id
		dict["mid"] = mid;
		dict["confirm"] = confirm;
		Manager.Socket.Emit("donemails", dict);
	}
	/// <summary>
	/// The reply shows msg and then reloads the mail list.
	/// </summary>
	public static void Order_quitteam(string str_userid){
		ShowServerBlock();
		Dictionary<string, object> dict = new Dictionary<string, object>();
		dict["userid"] = str_userid;//user id
		Manager.Socket.Emit("quitteam", dict);
	}
	/// <summary>
	/// name is sent next to the user id, with the block panel raised.
	/// </summary>
	public static void Order_zudui(string str_userid,string name){
		ShowServerBlock();
		Dictionary<string, object> dict = new Dictionary<string, object>();
		dict["userid"] = str_userid;//user id
		dict["name"] = name;
		Manager.Socket.Emit("zudui", dict);
	}
	/// <summary>
	/// lockStatus is sent as lock; the reply passes the lock value it receives, not this argument,
	/// to RefreshLockUI.
	/// </summary>
	public static void Order_lock(string str_userid,int zbid,int lockStatus){
		ShowServerBlock();
		Dictionary<string, object> dict = new Dictionary<string, object>();
		dict["userid"] = str_userid;//user id
		dict["zbid"] = zbid;
		dict["lock"] = lockStatus;
		Manager.Socket.Emit("lock", dict);
	}
	/// <summary>
	/// baoshi and kong are sent as given. On success the reply reloads both bags and shows the
	/// returned kong and baoshi on the package panel.
	/// </summary>
	public static void Order_xiangqian(string str_userid,int zbid,int baoshi,int kong){
		ShowServerBlock();
		Dictionary<string, object> dict = new Dictionary<string, object>();
		dict["userid"] = str_userid;//user id
		dict["zbid"] = zbid;
		dict["baoshi"] = baoshi;
		dict["kong"] = kong;
		Manager.Socket.Emit("xiangqian", dict);
	}


	/// <summary>
	/// Every zongmen action ends by re-sending this order, so its handler is the single place that
	/// rebuilds the zongmen data and calls ShowZongmen.
	/// </summary>
	public static void Order_getzongmens(string str_userid){
		ShowServerBlock();
		Dictionary<string, object> dict = new Dictionary<string, object>();
		dict["userid"] = str_userid;//user id
		Manager.Socket.Emit("getzongmens", dict);
	}
	/// <summary>
	/// name and price are sent as given; the reply shows err on failure and always reloads the
	/// zongmen list.
	/// </summary>
	public static void Order_createzongmen(string str_userid,string name,int price){
		ShowServerBlock();
		Dictionary<string, object> dict = new Dictionary<string, object>();
		dict["userid"] = str_userid;//user id
		dict["name"] = name;
		dict["price"] = price;
		Manager.Socket.Emit("createzongmen", dict);
	}
	/// <summary>
	/// The reply shows msg when present and reloads the zongmen list.
	/// </summary>
	public static void Order_quitzongmen(string str_userid){
		ShowServerBlock();
		Dictionary<string, object> dict = new Dictionary<string, object>();
		dict["userid"] = str_userid;//user id
		Manager.Socket.Emit("quitzongmen", dict);
	}
	/// <summary>
	/// zid and price are sent as given; the reply shows msg only on success and reloads the list
	/// either way.
	/// </summary>
	public static void Order_joinzongmen(string str_userid,int zid,int price){
		ShowServerBlock();
		Dictionary<string, object> dict = new Dictionary<string, object>();
		dict["userid"] = str_userid;//user id
		dict["zid"] = zid;
		dict["price"] = price;
		Manager.Socket.Emit("joinzongmen", dict);
	}
	/// <summary>
	/// Same payload as Order_joinzongmen on the buffzongmen event; the reply handling is the same
	/// as well.
	/// </summary>
	public static void Order_buffzongmen(string str_userid,int zid,int price){
		ShowServerBlock();
		Dictionary<string, object> dict = new Dictionary<string, object>();
		dict["userid"] = str_userid;//user id
		dict["zid"] = zid;
		dict["price"] = price;
		Manager.Socket.Emit("buffzongmen", dict);
	}


	//Response

	public static void Res_popup(BestHTTP.SocketIO.Socket socket, BestHTTP.SocketIO.Packet packet, params object[] args) {
		// Hides the block first, so a payload that throws further down still leaves the UI
		// unblocked. Like every handler, this takes args[0] as the reply object; nested values
		// come from the dictionary indexer, which throws KeyNotFoundException for an absent key,
		// and an as cast of the wrong type gives null that fails on first use.
		HideServerBlock();
		if (args != null && args.Length > 0) {
			Dictionary<string, object> dictData = args[0] as Dictionary<string, object>;
			Dictionary<string, object> data = dictData["data"] as Dictionary<string, object>;
			string popInfo = data["msg"] as string;

			// GameObject.Find matches only active objects, so an active menu panel routes the text
			// to the server popup; otherwise the gameplay popup is used, with sed as a third
			// argument when the reply carries it.
			if(GameObject.Find("GameMenu_Panel") != null){
				ShowServerPopup(popInfo);
			}else{
				if(data.ContainsKey("sed")) {
					// Convert.ToInt32 accepts any numeric type in the reply; a fractional value is
					// rounded to even, so 2.5 becomes 2.
					int sed = Convert.ToInt32(data["sed"]);
					GamePlay_Panel.ShowPopInfo(popInfo,0,sed);
				}else{
					GamePlay_Panel.ShowPopInfo(popInfo);
				}
			}
		}
	}

	/// <summary>
	/// Handles the reply to the reg event. Only userid comes from the server; account and password
	/// are copied from GameMenuManager.user_account and user_password, so those fields must already
	/// hold what was entered. HideServerBlock runs last here, after EnterGamePlayPanel, unlike most
	/// handlers.
	/// </summary>
	public static void Res_setRegisterOrLogin(BestHTTP.SocketIO.Socket socket, BestHTTP.SocketIO.Packet packet, params object[] args) {
		if (args != null && args.Length > 0) {
			Dictionary<string, object> dictData = args[0] as Dictionary<string, object>;
			Dictionary<string, object> data = dictData["data"] as Dictionary<string, object>;
			
			GameDataManager.SetUserId(data["userid"] as string);
			GameDataManager.SetUserAccount(GameMenuManager.user_account);
			GameDataManager.SetUserPassword(GameMenuManager.user_password);
			
			// Requires GameMenu_Panel to be a direct child of uiRoot; if it is not found this line
			// throws, and the block panel is then cleared only by the countdown.
			uiRoot.transform.Find("GameMenu_Panel").GetComponent<GameMenuManager>().EnterGamePlayPanel();
		}
		HideServerBlock();
	}
	
	/// <summary>
	/// Rebuilds gameData_getMap from a list of map dictionaries. Keys are matched one by one while
	/// iterating each dictionary, so unknown keys are skipped and a missing key leaves that field
	/// at the value a new GameData_getMap starts with.
	/// </summary>
	public static void Res_getmapRes(BestHTTP.SocketIO.Socket socket, BestHTTP.SocketIO.Packet packet, params object[] args) {
		HideServerBlock();
		if (args != null && args.Length > 0) {
			Dictionary<string, object> dictData = args[0] as Dictionary<string, object>;
			List<object> data = dictData["data"] as List<object>;
			
			GameDataManager.gameData_getMap = new List<GameData_getMap>(); //R.
			for(int counter = 0;counter < data.Count;counter ++){
				GameData_getMap gameData_getMap_Temp = new GameData_getMap();//R.
				gameData_getMap_Temp.guai = new List<GameData_getMap_guai>(); //R.
				foreach(var item in (data[counter] as Dictionary<string, object>)){
					if(item.Key == "ID"){
						gameData_getMap_Temp.id = Convert.ToInt32(item.Value);
					}else if(item.Key == "name"){
						gameData_getMap_Temp.name = Convert.ToString(item.Value);
					}else if(item.Key == "lv"){
						gameData_getMap_Temp.level = Convert.ToInt32(item.Value);
					}else if(item.Key == "tu"){
						gameData_getMap_Temp.tu = Convert.ToString(item.Value);
					}else if(item.Key == "guai"){
						List<object> gameData_getMap_Temp_guai = item.Value as List<object>;
						GameData_getMap_guai gameData_getMap_guai_Temp = new GameData_getMap_guai();
						foreach(var guaiItem in gameData_getMap_Temp_guai){
							Dictionary<string, object> obj = guaiItem as Dictionary<string, object>;
							
							gameData_getMap_guai_Temp.id = Convert.ToInt32(obj["id"]);
							gameData_getMap_guai_Temp.name = Convert.ToString(obj["name"]);
							gameData_getMap_guai_Temp.tu = Convert.ToString(obj["tu"]);
							gameData_getMap_guai_Temp.map = Convert.ToInt32(obj["map"]);
							
							gameData_getMap_Temp.guai.Add(gameData_getMap_guai_Temp);
						}
					}
				}
				
				GameDataManager.gameData_getMap.Add(gameData_getMap_Temp);
			}
		}

		// Shows the map only when Panel_ui_2_Battle.isGetmapOrderSendByPlayer is set and the
		// battle panel is open; otherwise the data is only stored. This check runs even when no
		// payload arrived.
		if(Panel_ui_2_Battle.isGetmapOrderSendByPlayer){
			if(uiRoot.transform.Find("Panel_ui_2_Battle(Clone)") != null){
				uiRoot.transform.Find("Panel_ui_2_Battle(Clone)").GetComponent<Panel_ui_2_Battle>().ShowMap();
			}
		}
	}

	/// <summary>
	/// Same pattern as the map reply without a nested list. ShowFuben is called only when a payload
	/// arrived, and GamePlay_Panel must be a child of uiRoot.
	/// </summary>
	public static void Res_getfubenRes(BestHTTP.SocketIO.Socket socket, BestHTTP.SocketIO.Packet packet, params object[] args) {
		HideServerBlock();
		if (args != null && args.Length > 0) {
			Dictionary<string, object> dictData = args[0] as Dictionary<string, object>;
			List<object> data = dictData["data"] as List<object>;
			
			GameDataManager.gameData_getFuben = new List<GameData_getFuben>(); //R.
			for(int counter = 0;counter < data.Count;counter ++){
				GameData_getFuben gameData_getFuben_Temp = new GameData_getFuben();//R.
				foreach(var item in (data[counter] as Dictionary<string, object>)){
					if(item.Key == "ID"){
						gameData_getFuben_Temp.id = Convert.ToInt32(item.Value);
					}else if(item.Key == "name"){
						gameData_getFuben_Temp.name = Convert.ToString(item.Value);
					}else if(item.Key == "des"){
						gameData_getFuben_Temp.des = Convert.ToString(item.Value);
					}else if(item.Key == "lv"){
						gameData_getFuben_Temp.level = Convert.ToInt32(item.Value);
					}else if(item.Key == "tu"){
						gameData_getFuben_Temp.tu = Convert.ToString(item.Value);
					}
				}
				GameDataManager.gameData_getFuben.Add(gameData_getFuben_Temp);
			}

			// Reached only with a payload; a missing GamePlay_Panel under uiRoot makes this throw
			// after the list is stored.
			uiRoot.transform.Find("GamePlay_Panel").GetComponent<GamePlay_Panel>().ShowFuben();
		}
	}

	/// <summary>
	/// Decodes a fight result into a fresh GameDataManager.gameData_daguai and picks the panel to
	/// refresh. A failed search keeps only success false. A success fills the starting values from
	/// init, one GameData_daguai_zhandou per entry of zhandou, the optional lvup, g_hp_after_fight
	/// and note, and the reward lists, then routes on init_guai_map.
	/// </summary>
	public static void Res_daguaiRes(BestHTTP.SocketIO.Socket socket, BestHTTP.SocketIO.Packet packet, params object[] args) {
		HideServerBlock();
		if (args != null && args.Length > 0) {
			Dictionary<string, object> dictData = args[0] as Dictionary<string, object>;
			Dictionary<string, object> data = dictData["data"] as Dictionary<string, object>;// {"data":{"success":true}}
			
			// Convert.ToBoolean accepts a bool, a number where 0 is false, or the strings True and
			// False in any case.
			bool success = Convert.ToBoolean(data["success"]);
			if(!success){
				GameDataManager.gameData_daguai = new GameData_daguai();
				GameDataManager.gameData_daguai.success = false;
				// isDaguaiOrderSendByPlayer picks which panel hears about the failure: the
				// map-monster chooser for player-sent orders, the battle panel otherwise. If that
				// panel is not open, nothing is refreshed.
				if(Panel_ui_2_Battle.isDaguaiOrderSendByPlayer){
					if(uiRoot.transform.Find("Panel_ui_2_Battle_chooseMapMonster(Clone)") != null){
						uiRoot.transform.Find("Panel_ui_2_Battle_chooseMapMonster(Clone)").GetComponent<Panel_ui_2_Battle_chooseMapMonster>().RefreshMap_failToSearchMonster();
						
					}
				}else{
					if(uiRoot.transform.Find("Panel_ui_2_Battle(Clone)") != null){
						uiRoot.transform.Find("Panel_ui_2_Battle(Clone)").GetComponent<Panel_ui_2_Battle>().RefreshMap_failToSearchMonster();
						
					}
				}
			}else if(success){
				// Set before any decoding, so the flag is already true if a later read throws.
				Panel_ui_2_Battle.isInBattle = true;

				List<object> data_init = data["init"] as List<object>;
				List<object> data_zhandou = data["zhandou"] as List<object>;
				// g_win is read as an int here, while Res_fubenRes reads the same key as a bool.
				int g_win = Convert.ToInt32(data["g_win"]);

				GameDataManager.gameData_daguai = new GameData_daguai();//R.
				GameDataManager.gameData_daguai.g_win = g_win;
				GameDataManager.gameData_daguai.success = success;
				//data["init"]
				for(int counter = 0;counter < data_init.Count;counter ++){
					foreach(var item_init in data_init[counter] as Dictionary<string, object>){
						if(counter == 0){//me
							if(item_init.Key == "hp"){
								GameDataManager.gameData_daguai.init_me_hp = Convert.ToInt32(item_init.Value);
							}else if(item_init.Key == "mp"){
								GameDataManager.gameData_daguai.init_me_mp =  Convert.ToInt32(item_init.Value);
							}
						}else if(counter == 1){//guai
							if(item_init.Key == "hp"){
								GameDataManager.gameData_daguai.init_guai_hp =  Convert.ToInt32(item_init.Value);
							}else if(item_init.Key == "mp"){
								GameDataManager.gameData_daguai.init_guai_mp =  Convert.ToInt32(item_init.Value);
							}else if(item_init.Key == "exp"){
								GameDataManager.gameData_daguai.init_guai_exp =  Convert.ToInt32(item_init.Value);
							}else if(item_init.Key == "map"){
								GameDataManager.gameData_daguai.init_guai_map =  Convert.ToInt32(item_init.Value);
							}else if(item_init.Key == "name"){
								GameDataManager.gameData_daguai.init_guai_name =  Convert.ToString(item_init.Value);
							}else if(item_init.Key == "tu"){
								GameDataManager.gameData_daguai.init_guai_tu =  Convert.ToString(item_init.Value);
							}
						}
					}
				}

				//data["zhandou"]
				GameDataManager.gameData_daguai.zhandou = new List<GameData_daguai_zhandou>();
				// Each zhandou entry becomes one record in list order, keeping the server's
				// sequence. A jineng dictionary must hold all ten keys read below; every jineng
				// value except mp is stored as a string.
				for(int counter = 0;counter < data_zhandou.Count;counter ++){
					GameData_daguai_zhandou gameData_daguai_zhandou_Temp = new GameData_daguai_zhandou();//R.
					foreach(var item_zhandou in data_zhandou[counter] as Dictionary<string, object>){
						if(item_zhandou.Key == "jineng"){//jineng
							Dictionary<string, object> data_jineng = item_zhandou.Value as Dictionary<string, object>;
							gameData_daguai_zhandou_Temp.jineng_id = Convert.ToString(data_jineng["id"]);
							gameData_daguai_zhandou_Temp.jineng_name = Convert.ToString(data_jineng["name"]);
							gameData_daguai_zhandou_Temp.jineng_level = Convert.ToString(data_jineng["level"]);
							gameData_daguai_zhandou_Temp.jineng_des = Convert.ToString(data_jineng["des"]);
							gameData_daguai_zhandou_Temp.jineng_addAttack = Convert.ToString(data_jineng["addAttack"]);
							gameData_daguai_zhandou_Temp.jineng_isBUFF = Convert.ToString(data_jineng["isBUFF"]);
							gameData_daguai_zhandou_Temp.jineng_buffSum = Convert.ToString(data_jineng["BuffSum"]);
							gameData_daguai_zhandou_Temp.jineng_buffTarget = Convert.ToString(data_jineng["buffTarget"]);
							gameData_daguai_zhandou_Temp.jineng_time = Convert.ToString(data_jineng["time"]);	
							gameData_daguai_zhandou_Temp.jineng_mp = Convert.ToInt32(data_jineng["mp"]);
						}else if(item_zhandou.Key == "shanbi"){
							gameData_daguai_zhandou_Temp.shanbi = Convert.ToBoolean(item_zhandou.Value);
						}else if(item_zhandou.Key == "baoji"){
							gameData_daguai_zhandou_Temp.baoji = Convert.ToBoolean(item_zhandou.Value);
						}else if(item_zhandou.Key == "shanghai"){
							gameData_daguai_zhandou_Temp.shanghai = Convert.ToInt32(item_zhandou.Value);
						}else if(item_zhandou.Key == "attacker"){
							gameData_daguai_zhandou_Temp.attacker = Convert.ToString(item_zhandou.Value);
						}else if(item_zhandou.Key == "g_hp"){
							gameData_daguai_zhandou_Temp.g_hp = Convert.ToInt32(item_zhandou.Value);
						}else if(item_zhandou.Key == "u_hp"){
							gameData_daguai_zhandou_Temp.u_hp = Convert.ToInt32(item_zhandou.Value);
						}else if(item_zhandou.Key == "g_mp"){
							gameData_daguai_zhandou_Temp.g_mp = Convert.ToInt32(item_zhandou.Value);
						}else if(item_zhandou.Key == "u_mp"){
							gameData_daguai_zhandou_Temp.u_mp = Convert.ToInt32(item_zhandou.Value);
						}
					}
					GameDataManager.gameData_daguai.zhandou.Add(gameData_daguai_zhandou_Temp);
				}

				// lvup and g_hp_after_fight are optional; when absent they keep the values of the
				// newly created object.
				if(data.ContainsKey("lvup")){
					GameDataManager.gameData_daguai.lvup = Convert.ToBoolean(data["lvup"]);
				}
				if(data.ContainsKey("g_hp_after_fight")){
					GameDataManager.gameData_daguai.g_hp_after_fight = Convert.ToInt32(data["g_hp_after_fight"]);
				}

				// note defaults to an empty string, so readers never see a null note after a
				// successful fight.
				GameDataManager.gameData_daguai.note = "";
				if(data.ContainsKey("note")){
					GameDataManager.gameData_daguai.note = Convert.ToString(data["note"]);
				}


				//jiangli
				GameDataManager.gameData_daguai.jiangli = new GameData_jiangli();
				// The reward lists are always created, so they are empty rather than null when the
				// reply has no jiangli or omits daoju or zb.
				GameDataManager.gameData_daguai.jiangli.daoju = new List<GameData_jiangli_daoju>();
				GameDataManager.gameData_daguai.jiangli.zb = new List<GameData_jiangli_zb>();
				if(data.ContainsKey("jiangli")){
					Dictionary<string, object> data_jiangli = data["jiangli"] as Dictionary<string, object>;
					if(data_jiangli.ContainsKey("earnExp")){
						GameDataManager.gameData_daguai.jiangli.earnExp = Convert.ToInt32(data_jiangli["earnExp"]);
					}

					if(data_jiangli.ContainsKey("daoju")){
						List<object> data_jiangli_daoju = data_jiangli["daoju"] as List<object>;
						// Each daoju entry is read key by key; keys other than id, name, des,
						// price, map and tu are ignored.
						for(int counter = 0;counter < data_jiangli_daoju.Count;counter ++){
							GameData_jiangli_daoju item_jiangli_daoju_Temp = new GameData_jiangli_daoju();
							foreach(var item_daoju in data_jiangli_daoju[counter] as Dictionary<string, object>){
								if(item_daoju.Key == "id"){
									item_jiangli_daoju_Temp.id = Convert.ToInt32(item_daoju.Value);
								}else if(item_daoju.Key == "name"){
									item_jiangli_daoju_Temp.name = Convert.ToString(item_daoju.Value);
								}else if(item_daoju.Key == "des"){
									item_jiangli_daoju_Temp.des = Convert.ToString(item_daoju.Value);
								}else if(item_daoju.Key == "price"){
									item_jiangli_daoju_Temp.price = Convert.ToInt32(item_daoju.Value);
								}else if(item_daoju.Key == "map"){
									item_jiangli_daoju_Temp.map = Convert.ToInt32(item_daoju.Value);
								}else if(item_daoju.Key == "tu"){
									item_jiangli_daoju_Temp.tu = Convert.ToString(item_daoju.Value);
								}

							}
							GameDataManager.gameData_daguai.jiangli.daoju.Add(item_jiangli_daoju_Temp);
						}
					}

					if(data_jiangli.ContainsKey("zb")){
						List<object> data_jiangli_zb = data_jiangli["zb"] as List<object>;

						for(int counter = 0;counter < data_jiangli_zb.Count;counter ++){
							GameData_jiangli_zb item_jiangli_zb_Temp = new GameData_jiangli_zb();
							// skillStr always has 13 slots: keys ss1 to ss13 fill slots 0 to 12,
							// so ss10 lands at index 9, and absent keys leave null in their slot.
							item_jiangli_zb_Temp.skillStr = new string[13];
							foreach(var item_zb in data_jiangli_zb[counter] as Dictionary<string, object>){
								if(item_zb.Key == "id"){
									item_jiangli_zb_Temp.id = Convert.ToInt32(item_zb.Value);
									
								}else if(item_zb.Key == "name"){
									item_jiangli_zb_Temp.name = Convert.ToString(item_zb.Value);
									
								}else if(item_zb.Key == "buwei"){
									item_jiangli_zb_Temp.buwei = Convert.ToInt32(item_zb.Value);
									
								}else if(item_zb.Key == "tu"){
									item_jiangli_zb_Temp.tu = Convert.ToString(item_zb.Value);
									
								}else if(item_zb.Key == "map"){
									item_jiangli_zb_Temp.map = Convert.ToInt32(item_zb.Value);
									
								}else if(item_zb.Key == "rate"){
									item_jiangli_zb_Temp.rate = Convert.ToInt32(item_zb.Value);
									
								}else if(item_zb.Key == "max"){
									item_jiangli_zb_Temp.max = Convert.ToInt32(item_zb.Value);
									
								}else if(item_zb.Key == "min"){
									item_jiangli_zb_Temp.min = Convert.ToInt32(item_zb.Value);
									
								}else if(item_zb.Key == "sellprice"){
									item_jiangli_zb_Temp.sellprice = Convert.ToInt32(item_zb.Value);
									
								}else if(item_zb.Key == "needlv"){
									item_jiangli_zb_Temp.needlv = Convert.ToInt32(item_zb.Value);
									
								}else if(item_zb.Key == "lv"){
									item_jiangli_zb_Temp.lv = Convert.ToInt32(item_zb.Value);
									
								}else if(item_zb.Key == "fumo"){
									item_jiangli_zb_Temp.fumo = Convert.ToInt32(item_zb.Value);
									
								}else if(item_zb.Key == "s1"){
									item_jiangli_zb_Temp.s1 = Convert.ToString(item_zb.Value);
									
								}else if(item_zb.Key == "s1v"){
									item_jiangli_zb_Temp.s1v = Convert.ToInt32(item_zb.Value);
									
								}else if(item_zb.Key == "s2"){
									item_jiangli_zb_Temp.s2 = Convert.ToString(item_zb.Value);
									
								}else if(item_zb.Key == "s2v"){
									item_jiangli_zb_Temp.s2v = Convert.ToInt32(item_zb.Value);
									
								}else if( item_zb.Key == "zbbagid"){
									item_jiangli_zb_Temp.zbbagid = Convert.ToInt32(item_zb.Value);
								}else if(item_zb.Key == "ss1")
									item_jiangli_zb_Temp.skillStr[0] = Convert.ToString(item_zb.Value);
								else if(item_zb.Key == "ss2")
									item_jiangli_zb_Temp.skillStr[1] = Convert.ToString(item_zb.Value);
								else if(item_zb.Key == "ss3")
									item_jiangli_zb_Temp.skillStr[2] = Convert.ToString(item_zb.Value);
								else if(item_zb.Key == "ss4")
									item_jiangli_zb_Temp.skillStr[3] = Convert.ToString(item_zb.Value);
								else if(item_zb.Key == "ss5")
									item_jiangli_zb_Temp.skillStr[4] = Convert.ToString(item_zb.Value);
								else if(item_zb.Key == "ss6")
									item_jiangli_zb_Temp.skillStr[5] = Convert.ToString(item_zb.Value);
								else if(item_zb.Key == "ss7")
									item_jiangli_zb_Temp.skillStr[6] = Convert.ToString(item_zb.Value);
								else if(item_zb.Key == "ss8")
									item_jiangli_zb_Temp.skillStr[7] = Convert.ToString(item_zb.Value);
								else if(item_zb.Key == "ss9")
									item_jiangli_zb_Temp.skillStr[8] = Convert.ToString(item_zb.Value);
								else if(item_zb.Key == "ss10")
									item_jiangli_zb_Temp.skillStr[9] = Convert.ToString(item_zb.Value);
								else if(item_zb.Key == "ss11")
									item_jiangli_zb_Temp.skillStr[10] = Convert.ToString(item_zb.Value);
								else if(item_zb.Key == "ss12")
									item_jiangli_zb_Temp.skillStr[11] = Convert.ToString(item_zb.Value);
								else if(item_zb.Key == "ss13")
									item_jiangli_zb_Temp.skillStr[12] = Convert.ToString(item_zb.Value);
							}
							GameDataManager.gameData_daguai.jiangli.zb.Add(item_jiangli_zb_Temp);
						}
					}

				}

				
				// init_guai_map picks the panel: 0 or more goes to the map panels, -1 to the PVP
				// panel, -2 down to -8 to the kuangBattle panel, and anything below -8 refreshes
				// nothing. Example: -5 matches the third branch and calls RefreshMap on
				// Panel_ui_14_kuangBattle if that panel is open.
				if(GameDataManager.gameData_daguai.init_guai_map >= 0){
					// For 0 or more, the sender flag again chooses between the chooser panel's
					// RefreshMap_chooseMapMonster and the battle panel's RefreshMap.
					if(Panel_ui_2_Battle.isDaguaiOrderSendByPlayer){
						if(uiRoot.transform.Find("Panel_ui_2_Battle_chooseMapMonster(Clone)") != null){
							uiRoot.transform.Find("Panel_ui_2_Battle_chooseMapMonster(Clone)").GetComponent<Panel_ui_2_Battle_chooseMapMonster>().RefreshMap_chooseMapMonster();
						}
					}else{
						if(uiRoot.transform.Find("Panel_ui_2_Battle(Clone)") != null){
							uiRoot.transform.Find("Panel_ui_2_Battle(Clone)").GetComponent<Panel_ui_2_Battle>().RefreshMap();
							
						}
					}
				}else if(GameDataManager.gameData_daguai.init_guai_map == -1 ){//Show Job_pvp
					if(uiRoot.transform.Find("Panel_ui_11_PVP(Clone)") != null){
						uiRoot.transform.Find("Panel_ui_11_PVP(Clone)").GetComponent<Panel_ui_11_PVP>().RefreshMap();
					}
				}else if(GameDataManager.gameData_daguai.init_guai_map <= -2 && GameDataManager.gameData_daguai.init_guai_map >= -8){//Show Job_Kuang_code
					if(uiRoot.transform.Find("Panel_ui_14_kuangBattle(Clone)") != null){
						uiRoot.transform.Find("Panel_ui_14_kuangBattle(Clone)").GetComponent<Panel_ui_14_kuangBattle>().RefreshMap();
					}
				}
				
			}
			
			
		}
	}

	/// <summary>
	/// Decodes a fuben fight into a fresh gameData_fuben. It differs from the daguai reply in that
	/// g_win is a bool, every init entry after the first is a guai group with a num count, and
	/// there is no note; the fuben list panel is refreshed if open, otherwise the fuben battle
	/// panel.
	/// </summary>
	public static void Res_fubenRes(BestHTTP.SocketIO.Socket socket, BestHTTP.SocketIO.Packet packet, params object[] args) {
		HideServerBlock();

		if (args != null && args.Length > 0) {
			Dictionary<string, object> dictData = args[0] as Dictionary<string, object>;
			Dictionary<string, object> data = dictData["data"] as Dictionary<string, object>;// {"data":{"success":true}}
			
			bool success = Convert.ToBoolean(data["success"]);
			if(!success){
				GameDataManager.gameData_fuben = new GameData_fuben();
				GameDataManager.gameData_fuben.success = false;
				// On failure only the fuben list panel is told, with false; the fuben battle panel
				// is not touched.
				if(uiRoot.transform.Find("Panel_ui_6_fuBen(Clone)") != null)
					uiRoot.transform.Find("Panel_ui_6_fuBen(Clone)").GetComponent<Panel_ui_6_fuBen>().RefreshFuben(false);
			}else if(success){
				Panel_ui_2_Battle.isInBattle = true;
				
				List<object> data_init = data["init"] as List<object>;
				List<object> data_zhandou = data["zhandou"] as List<object>;
				bool g_win = Convert.ToBoolean(data["g_win"]);
				
				GameDataManager.gameData_fuben = new GameData_fuben();//R.
				GameDataManager.gameData_fuben.g_win = g_win;
				GameDataManager.gameData_fuben.success = success;

				GameDataManager.gameData_fuben.guai = new List<GameData_fuben_guai>();
				// Groups are collected here first and expanded into gameData_fuben.guai after the
				// loop.
				List<GameData_fuben_guai> gameData_fuben_guai_array = new List<GameData_fuben_guai>();
				//data["init"]
				for(int counter = 0;counter < data_init.Count;counter ++){
					Dictionary<string, object> item_init = data_init[counter] as Dictionary<string, object>;
					
					GameData_fuben_guai gameData_fuben_guai_Temp  = new GameData_fuben_guai();
					foreach(var item in item_init){
						// The player entry and the guai entries share one loop; a
						// GameData_fuben_guai is created for entry 0 too, but only entries with
						// counter above 0 are kept.
						if(counter == 0){//me
							if(item.Key == "hp"){
								GameDataManager.gameData_fuben.init_me_hp = Convert.ToInt32(item.Value);
							}else if(item.Key == "mp"){
								GameDataManager.gameData_fuben.init_me_mp =  Convert.ToInt32(item.Value);
							}
						}else if(counter > 0){//guai
							if(item.Key == "hp"){
								gameData_fuben_guai_Temp.init_guai_hp =  Convert.ToInt32(item.Value);
							}else if(item.Key == "mp"){
								gameData_fuben_guai_Temp.init_guai_mp =  Convert.ToInt32(item.Value);
							}else if(item.Key == "exp"){
								gameData_fuben_guai_Temp.init_guai_exp =  Convert.ToInt32(item.Value);
							}else if(item.Key == "map"){
								gameData_fuben_guai_Temp.init_guai_map =  Convert.ToInt32(item.Value);
							}else if(item.Key == "name"){
								gameData_fuben_guai_Temp.init_guai_name =  Convert.ToString(item.Value);
							}else if(item.Key == "tu"){
								gameData_fuben_guai_Temp.init_guai_tu =  Convert.ToString(item.Value);
							}else if(item.Key == "num"){
								gameData_fuben_guai_Temp.init_guai_num =  Convert.ToInt32(item.Value);
							}
						}
					}
					if(counter > 0){
						gameData_fuben_guai_array.Add(gameData_fuben_guai_Temp);
					}
					
				}
				
				// Expands each group by its num: groups A with num 2 and B with num 1 give guai =
				// [A, A, B]. A group with num 0 or no num key contributes nothing.
				for(int counter_fuben_guai_array = 0;counter_fuben_guai_array < gameData_fuben_guai_array.Count;counter_fuben_guai_array ++){
					for(int counter_num = 0;counter_num < gameData_fuben_guai_array[counter_fuben_guai_array].init_guai_num;counter_num ++){
						GameDataManager.gameData_fuben.guai.Add(gameData_fuben_guai_array[counter_fuben_guai_array]);
					}
				}
				//data["zhandou"]
				GameDataManager.gameData_fuben.zhandou = new List<GameData_daguai_zhandou>();
				// zhandou entries are decoded exactly as in Res_daguaiRes and kept in server
				// order.
				for(int counter = 0;counter < data_zhandou.Count;counter ++){
					GameData_daguai_zhandou gameData_daguai_zhandou_Temp = new GameData_daguai_zhandou();//R.
					foreach(var item_zhandou in data_zhandou[counter] as Dictionary<string, object>){
						if(item_zhandou.Key == "jineng"){//jineng
							Dictionary<string, object> data_jineng = item_zhandou.Value as Dictionary<string, object>;
							gameData_daguai_zhandou_Temp.jineng_id = Convert.ToString(data_jineng["id"]);
							gameData_daguai_zhandou_Temp.jineng_name = Convert.ToString(data_jineng["name"]);
							gameData_daguai_zhandou_Temp.jineng_level = Convert.ToString(data_jineng["level"]);
							gameData_daguai_zhandou_Temp.jineng_des = Convert.ToString(data_jineng["des"]);
							gameData_daguai_zhandou_Temp.jineng_addAttack = Convert.ToString(data_jineng["addAttack"]);
							gameData_daguai_zhandou_Temp.jineng_isBUFF = Convert.ToString(data_jineng["isBUFF"]);
							gameData_daguai_zhandou_Temp.jineng_buffSum = Convert.ToString(data_jineng["BuffSum"]);
							gameData_daguai_zhandou_Temp.jineng_buffTarget = Convert.ToString(data_jineng["buffTarget"]);
							gameData_daguai_zhandou_Temp.jineng_time = Convert.ToString(data_jineng["time"]);	
							gameData_daguai_zhandou_Temp.jineng_mp = Convert.ToInt32(data_jineng["mp"]);
						}else if(item_zhandou.Key == "shanbi"){
							gameData_daguai_zhandou_Temp.shanbi = Convert.ToBoolean(item_zhandou.Value);
						}else if(item_zhandou.Key == "baoji"){
							gameData_daguai_zhandou_Temp.baoji = Convert.ToBoolean(item_zhandou.Value);
						}else if(item_zhandou.Key == "shanghai"){
							gameData_daguai_zhandou_Temp.shanghai = Convert.ToInt32(item_zhandou.Value);
						}else if(item_zhandou.Key == "attacker"){
							gameData_daguai_zhandou_Temp.attacker = Convert.ToString(item_zhandou.Value);
						}else if(item_zhandou.Key == "g_hp"){
							gameData_daguai_zhandou_Temp.g_hp = Convert.ToInt32(item_zhandou.Value);
						}else if(item_zhandou.Key == "u_hp"){
							gameData_daguai_zhandou_Temp.u_hp = Convert.ToInt32(item_zhandou.Value);
						}else if(item_zhandou.Key == "g_mp"){
							gameData_daguai_zhandou_Temp.g_mp = Convert.ToInt32(item_zhandou.Value);
						}else if(item_zhandou.Key == "u_mp"){
							gameData_daguai_zhandou_Temp.u_mp = Convert.ToInt32(item_zhandou.Value);
						}
					}
					GameDataManager.gameData_fuben.zhandou.Add(gameData_daguai_zhandou_Temp);
				}
				if(data.ContainsKey("lvup")){
					GameDataManager.gameData_fuben.lvup = Convert.ToBoolean(data["lvup"]);
				}
				if(data.ContainsKey("g_hp_after_fight")){
					GameDataManager.gameData_fuben.g_hp_after_fight = Convert.ToInt32(data["g_hp_after_fight"]);
				}

				//jiangli
				GameDataManager.gameData_fuben.jiangli = new GameData_jiangli();
				GameDataManager.gameData_fuben.jiangli.daoju = new List<GameData_jiangli_daoju>();
				GameDataManager.gameData_fuben.jiangli.zb = new List<GameData_jiangli_zb>();
				// earnExp and the zb entries are copied as in the daguai reply; zb keys ss1 to
				// ss13 fill slots 0 to 12.
				if(data.ContainsKey("jiangli")){
					Dictionary<string, object> data_jiangli = data["jiangli"] as Dictionary<string, object>;
					if(data_jiangli.ContainsKey("earnExp")){
						GameDataManager.gameData_fuben.jiangli.earnExp = Convert.ToInt32(data_jiangli["earnExp"]);
					}
					
					if(data_jiangli.ContainsKey("daoju")){
						List<object> data_jiangli_daoju = data_jiangli["daoju"] as List<object>;
					}
					
					if(data_jiangli.ContainsKey("zb")){
						List<object> data_jiangli_zb = data_jiangli["zb"] as List<object>;
						
						for(int counter = 0;counter < data_jiangli_zb.Count;counter ++){
							GameData_jiangli_zb item_jiangli_zb_Temp = new GameData_jiangli_zb();
							item_jiangli_zb_Temp.skillStr = new string[13];
							foreach(var item_zb in data_jiangli_zb[counter] as Dictionary<string, object>){
								if(item_zb.Key == "id"){
									item_jiangli_zb_Temp.id = Convert.ToInt32(item_zb.Value);
									
								}else if(item_zb.Key == "name"){
									item_jiangli_zb_Temp.name = Convert.ToString(item_zb.Value);
									
								}else if(item_zb.Key == "buwei"){
									item_jiangli_zb_Temp.buwei = Convert.ToInt32(item_zb.Value);
									
								}else if(item_zb.Key == "tu"){
									item_jiangli_zb_Temp.tu = Convert.ToString(item_zb.Value);
									
								}else if(item_zb.Key == "map"){
									item_jiangli_zb_Temp.map = Convert.ToInt32(item_zb.Value);
									
								}else if(item_zb.Key == "rate"){
									item_jiangli_zb_Temp.rate = Convert.ToInt32(item_zb.Value);
									
								}else if(item_zb.Key == "max"){
									item_jiangli_zb_Temp.max = Convert.ToInt32(item_zb.Value);
									
								}else if(item_zb.Key == "min"){
									item_jiangli_zb_Temp.min = Convert.ToInt32(item_zb.Value);
									
								}else if(item_zb.Key == "sellprice"){
									item_jiangli_zb_Temp.sellprice = Convert.ToInt32(item_zb.Value);
									
								}else if(item_zb.Key == "needlv"){
									item_jiangli_zb_Temp.needlv = Convert.ToInt32(item_zb.Value);
									
								}else if(item_zb.Key == "lv"){
									item_jiangli_zb_Temp.lv = Convert.ToInt32(item_zb.Value);
									
								}else if(item_zb.Key == "fumo"){
									item_jiangli_zb_Temp.fumo = Convert.ToInt32(item_zb.Value);
									
								}else if(item_zb.Key == "s1"){
									item_jiangli_zb_Temp.s1 = Convert.ToString(item_zb.Value);
									
								}else if(item_zb.Key == "s1v"){
									item_jiangli_zb_Temp.s1v = Convert.ToInt32(item_zb.Value);
									
								}else if(item_zb.Key == "s2"){
									item_jiangli_zb_Temp.s2 = Convert.ToString(item_zb.Value);
									
								}else if(item_zb.Key == "s2v"){
									item_jiangli_zb_Temp.s2v = Convert.ToInt32(item_zb.Value);
								}else if( item_zb.Key == "zbbagid"){
									item_jiangli_zb_Temp.zbbagid = Convert.ToInt32(item_zb.Value);
								}else if(item_zb.Key == "ss1")
									item_jiangli_zb_Temp.skillStr[0] = Convert.ToString(item_zb.Value);
								else if(item_zb.Key == "ss2")
									item_jiangli_zb_Temp.skillStr[1] = Convert.ToString(item_zb.Value);
								else if(item_zb.Key == "ss3")
									item_jiangli_zb_Temp.skillStr[2] = Convert.ToString(item_zb.Value);
								else if(item_zb.Key == "ss4")
									item_jiangli_zb_Temp.skillStr[3] = Convert.ToString(item_zb.Value);
								else if(item_zb.Key == "ss5")
									item_jiangli_zb_Temp.skillStr[4] = Convert.ToString(item_zb.Value);
								else if(item_zb.Key == "ss6")
									item_jiangli_zb_Temp.skillStr[5] = Convert.ToString(item_zb.Value);
								else if(item_zb.Key == "ss7")
									item_jiangli_zb_Temp.skillStr[6] = Convert.ToString(item_zb.Value);
								else if(item_zb.Key == "ss8")
									item_jiangli_zb_Temp.skillStr[7] = Convert.ToString(item_zb.Value);
								else if(item_zb.Key == "ss9")
									item_jiangli_zb_Temp.skillStr[8] = Convert.ToString(item_zb.Value);
								else if(item_zb.Key == "ss10")
									item_jiangli_zb_Temp.skillStr[9] = Convert.ToString(item_zb.Value);
								else if(item_zb.Key == "ss11")
									item_jiangli_zb_Temp.skillStr[10] = Convert.ToString(item_zb.Value);
								else if(item_zb.Key == "ss12")
									item_jiangli_zb_Temp.skillStr[11] = Convert.ToString(item_zb.Value);
								else if(item_zb.Key == "ss13")
									item_jiangli_zb_Temp.skillStr[12] = Convert.ToString(item_zb.Value);
							}
							
							GameDataManager.gameData_fuben.jiangli.zb.Add(item_jiangli_zb_Temp);
						}
					}
					
				}
				
				// Prefers the fuben list panel, passing true, and falls back to the fuben battle
				// panel; if neither is open the result is only stored.
				if(uiRoot.transform.Find("Panel_ui_6_fuBen(Clone)") != null){
					uiRoot.transform.Find("Panel_ui_6_fuBen(Clone)").GetComponent<Panel_ui_6_fuBen>().RefreshFuben(true);
					
				}else if(uiRoot.transform.Find("Panel_ui_6_fuBen_Battle(Clone)") != null){
					uiRoot.transform.Find("Panel_ui_6_fuBen_Battle(Clone)").GetComponent<Panel_ui_6_fuBen_Battle>().RefreshFuben();

				}
			}
			
			
		}
		
	}

	/// <summary>
	/// Rebuilds gameData_getSkills; the server key BuffSum is stored as buffSum and use is read as
	/// a bool. ShowSkill runs even without a payload, after currentIndex is reset to -1.
	/// </summary>
	public static void Res_getskillsRes(BestHTTP.SocketIO.Socket socket, BestHTTP.SocketIO.Packet packet, params object[] args) {
		HideServerBlock();
		if (args != null && args.Length > 0) {
			Dictionary<string, object> dictData = args[0] as Dictionary<string, object>;
			List<object> data = dictData["data"] as List<object>;
			
			GameDataManager.gameData_getSkills = new List<GameData_getSkills>(); //R.
			for(int counter = 0;counter < data.Count;counter ++){
				GameData_getSkills gameData_getSkills_Temp = new GameData_getSkills();//R.
				foreach(var item in (data[counter] as Dictionary<string, object>)){
					if(item.Key == "ID"){
						gameData_getSkills_Temp.id = Convert.ToInt32(item.Value);
					}else if(item.Key == "name"){
						gameData_getSkills_Temp.name = Convert.ToString(item.Value);
					}else if(item.Key == "des"){
						gameData_getSkills_Temp.des = Convert.ToString(item.Value);
					}else if(item.Key == "lv"){
						gameData_getSkills_Temp.lv = Convert.ToInt32(item.Value);
					}else if(item.Key == "tu"){
						gameData_getSkills_Temp.tu = Convert.ToString(item.Value);
					}else if(item.Key == "BuffSum"){
						gameData_getSkills_Temp.buffSum = Convert.ToInt32(item.Value);
					}else if(item.Key == "addAttack"){
						gameData_getSkills_Temp.addAttack = Convert.ToInt32(item.Value);
					}else if(item.Key == "time"){
						gameData_getSkills_Temp.time = Convert.ToInt32(item.Value);
					}else if(item.Key == "mp"){
						gameData_getSkills_Temp.mp = Convert.ToInt32(item.Value);
					}else if(item.Key == "use"){
						gameData_getSkills_Temp.use = Convert.ToBoolean(item.Value);
					}
				}
				GameDataManager.gameData_getSkills.Add(gameData_getSkills_Temp);
			}
		}
		GamePlay_Panel.currentIndex = -1;
		uiRoot.transform.Find("GamePlay_Panel").GetComponent<GamePlay_Panel>().ShowSkill();
		
	}
	/// <summary>
	/// success is compared as an integer. The skill panel must be open under uiRoot, since both
	/// branches use it without a null check; a value other than 0 or 1 does nothing.
	/// </summary>
	public static void Res_useskillRes(BestHTTP.SocketIO.Socket socket, BestHTTP.SocketIO.Packet packet, params object[] args) {
		HideServerBlock();
		if (args != null && args.Length > 0) {
			
			Dictionary<string, object> dictData = args[0] as Dictionary<string, object>;
			Dictionary<string, object> data = dictData["data"] as Dictionary<string, object>;// {"data":{"success":true}}
			
			int success = Convert.ToInt32(data["success"]);
			if(success == 1){
				uiRoot.transform.Find("Panel_ui_5_skill(Clone)").GetComponent<Panel_ui_5_skill>().RefreshSkillOrder();
			}else if(success == 0){
				string err = Convert.ToString(data["err"]);
				uiRoot.transform.Find("Panel_ui_5_skill(Clone)").GetComponent<Panel_ui_5_skill>().ShowSkillErrInfo(err);
				uiRoot.transform.Find("Panel_ui_5_skill(Clone)").GetComponent<Panel_ui_5_skill>().RefreshSkillOrder();
			}
		}
		
	}

	/// <summary>
	/// Stores the first shop list, then sends the getjifenShop order, so the shop panel is shown
	/// only once both lists have come back.
	/// </summary>
	public static void Res_getShopRes(BestHTTP.SocketIO.Socket socket, BestHTTP.SocketIO.Packet packet, params object[] args) {
		HideServerBlock();
		if (args != null && args.Length > 0) {
			Dictionary<string, object> dictData = args[0] as Dictionary<string, object>;
			List<object> data = dictData["data"] as List<object>;
			
			GameDataManager.gameData_getShop = new List<GameData_shop>(); //R.
			for(int counter = 0;counter < data.Count;counter ++){
				GameData_shop gameData_shop_Temp = new GameData_shop();//R.
				foreach(var item in (data[counter] as Dictionary<string, object>)){
					if(item.Key == "ID"){
						gameData_shop_Temp.id = Convert.ToInt32(item.Value);
					}else if(item.Key == "name"){
						gameData_shop_Temp.name = Convert.ToString(item.Value);
					}else if(item.Key == "des"){
						gameData_shop_Temp.des = Convert.ToString(item.Value);
					}else if(item.Key == "price"){
						gameData_shop_Temp.price = Convert.ToInt32(item.Value);
					}else if(item.Key == "tu"){
						gameData_shop_Temp.tu = Convert.ToString(item.Value);
					}

				}
				GameDataManager.gameData_getShop.Add(gameData_shop_Temp);
			}
		}
		
		// Sent even if this reply had no payload, so the chain always continues to the second
		// list.
		Order_getjifenShop(GameDataManager.GetUserId());
		
	}
	/// <summary>
	/// Second half of the shop chain. It leaves currentIndex as it was and calls ShowShop, which
	/// then has both gameData_getShop and gameData_getjifenShop.
	/// </summary>
	public static void Res_getjifenShopRes(BestHTTP.SocketIO.Socket socket, BestHTTP.SocketIO.Packet packet, params object[] args) {
		HideServerBlock();
		if (args != null && args.Length > 0) {
			Dictionary<string, object> dictData = args[0] as Dictionary<string, object>;
			List<object> data = dictData["data"] as List<object>;
			
			GameDataManager.gameData_getjifenShop = new List<GameData_shop>(); //R.
			for(int counter = 0;counter < data.Count;counter ++){
				GameData_shop gameData_shop_Temp = new GameData_shop();//R.
				foreach(var item in (data[counter] as Dictionary<string, object>)){
					if(item.Key == "ID"){
						gameData_shop_Temp.id = Convert.ToInt32(item.Value);
					}else if(item.Key == "name"){
						gameData_shop_Temp.name = Convert.ToString(item.Value);
					}else if(item.Key == "des"){
						gameData_shop_Temp.des = Convert.ToString(item.Value);
					}else if(item.Key == "price"){
						gameData_shop_Temp.price = Convert.ToInt32(item.Value);
					}else if(item.Key == "tu"){
						gameData_shop_Temp.tu = Convert.ToString(item.Value);
					}
					
				}
				GameDataManager.gameData_getjifenShop.Add(gameData_shop_Temp);
			}
		}
		
		if(GamePlay_Panel.currentIndex == -1){
			GamePlay_Panel.currentIndex = -1;
		}else if(GamePlay_Panel.currentIndex == -2){
			GamePlay_Panel.currentIndex = -2;
		}
		
		uiRoot.transform.Find("GamePlay_Panel").GetComponent<GamePlay_Panel>().ShowShop();
		
	}
	
	/// <summary>
	/// Rebuilds gameData_getbag. If the gear panel is closed, the package view is opened; if it is
	/// open, the zb bag is re-requested instead, and Res_getzbbagRes then closes and reopens the
	/// gear panel.
	/// </summary>
	public static void Res_updatebag(BestHTTP.SocketIO.Socket socket, BestHTTP.SocketIO.Packet packet, params object[] args) {
		HideServerBlock();
		if (args != null && args.Length > 0) {
			Dictionary<string, object> dictData = args[0] as Dictionary<string, object>;
			List<object> data = dictData["data"] as List<object>;
			
			GameDataManager.gameData_getbag = new List<GameData_bag>(); //R.
			for(int counter = 0;counter < data.Count;counter ++){
				GameData_bag gameData_bag_Temp = new GameData_bag();//R.
				foreach(var item in (data[counter] as Dictionary<string, object>)){
					if(item.Key == "ID"){
						gameData_bag_Temp.id = Convert.ToInt32(item.Value);
					}else if(item.Key == "num"){
						gameData_bag_Temp.num = Convert.ToInt32(item.Value);
					}else if(item.Key == "userid"){
						gameData_bag_Temp.userid = Convert.ToString(item.Value);
					}else if(item.Key == "name"){
						gameData_bag_Temp.name = Convert.ToString(item.Value);
					}else if(item.Key == "des"){
						gameData_bag_Temp.des = Convert.ToString(item.Value);
					}else if(item.Key == "price"){
						gameData_bag_Temp.price = Convert.ToInt32(item.Value);
					}else if(item.Key == "map"){
						gameData_bag_Temp.map = Convert.ToInt32(item.Value);
					}else if(item.Key == "tu"){
						gameData_bag_Temp.tu = Convert.ToString(item.Value);
					}
				}
				GameDataManager.gameData_getbag.Add(gameData_bag_Temp);
			}
		}


		if(uiRoot.transform.Find("Panel_ui_4_gear(Clone)") == null){
			uiRoot.transform.Find("GamePlay_Panel").GetComponent<GamePlay_Panel>().ShowPackage();//ShowPackage
		}else{
			Order_getzbbag(GameDataManager.GetUserId());
		}
	}
	/// <summary>
	/// Rebuilds the combined zb bag list and six lists by buwei, picks the first non-empty buwei
	/// tab, and refreshes either the package panel or the gear panel.
	/// </summary>
	public static void Res_getzbbagRes(BestHTTP.SocketIO.Socket socket, BestHTTP.SocketIO.Packet packet, params object[] args) {
		HideServerBlock();
		if (args != null && args.Length > 0) {
			Dictionary<string, object> dictData = args[0] as Dictionary<string, object>;
			List<object> data = dictData["data"] as List<object>;
			
			GameDataManager.gameData_getzbbagTotal = new List<GameData_zbbag>(); //R.
			GameDataManager.gameData_getzbbag_1 = new List<GameData_zbbag>(); //R.
			GameDataManager.gameData_getzbbag_2 = new List<GameData_zbbag>(); //R.
			GameDataManager.gameData_getzbbag_3 = new List<GameData_zbbag>(); //R.
			GameDataManager.gameData_getzbbag_4 = new List<GameData_zbbag>(); //R.
			GameDataManager.gameData_getzbbag_5 = new List<GameData_zbbag>(); //R.
			GameDataManager.gameData_getzbbag_6 = new List<GameData_zbbag>(); //R.
			for(int counter = 0;counter < data.Count;counter ++){
				GameData_zbbag gameData_zbbag_Temp = new GameData_zbbag();//R.
				gameData_zbbag_Temp.skillStr = new string[13];
				// lock is stored as lockStatus and pingfen as a string; this reader also takes
				// userid, kong1 to kong3, zbtypeid and zbbagid.
				foreach(var item in (data[counter] as Dictionary<string, object>)){
					if(item.Key == "userid"){
						gameData_zbbag_Temp.userid = Convert.ToString(item.Value);
					}else if(item.Key == "type"){
						gameData_zbbag_Temp.type = Convert.ToInt32(item.Value);
					}else if(item.Key == "lv"){
						gameData_zbbag_Temp.lv = Convert.ToInt32(item.Value);
					}else if(item.Key == "fumo"){
						gameData_zbbag_Temp.fumo = Convert.ToInt32(item.Value);
					}else if(item.Key == "lock"){
						gameData_zbbag_Temp.lockStatus = Convert.ToInt32(item.Value);
					}else if(item.Key == "kong1"){
						gameData_zbbag_Temp.kong1 = Convert.ToInt32(item.Value);
					}else if(item.Key == "kong2"){
						gameData_zbbag_Temp.kong2 = Convert.ToInt32(item.Value);
					}else if(item.Key == "kong3"){
						gameData_zbbag_Temp.kong3 = Convert.ToInt32(item.Value);
					}else if(item.Key == "name"){
						gameData_zbbag_Temp.name = Convert.ToString(item.Value);
					}else if(item.Key == "buwei"){
						gameData_zbbag_Temp.buwei = Convert.ToInt32(item.Value);
					}else if(item.Key == "tu"){
						gameData_zbbag_Temp.tu = Convert.ToString(item.Value);
					}else if(item.Key == "map"){
						gameData_zbbag_Temp.map = Convert.ToInt32(item.Value);
					}else if(item.Key == "rate"){
						gameData_zbbag_Temp.rate = Convert.ToInt32(item.Value);
					}else if(item.Key == "max"){
						gameData_zbbag_Temp.max = Convert.ToInt32(item.Value);
					}else if(item.Key == "min"){
						gameData_zbbag_Temp.min = Convert.ToInt32(item.Value);
					}else if(item.Key == "sellprice"){
						gameData_zbbag_Temp.sellprice = Convert.ToInt32(item.Value);
					}else if(item.Key == "needlv"){
						gameData_zbbag_Temp.needlv = Convert.ToInt32(item.Value);

					}else if(item.Key == "zbtypeid"){
						gameData_zbbag_Temp.zbtypeid = Convert.ToInt32(item.Value);
					}else if( item.Key == "zbbagid"){
						gameData_zbbag_Temp.zbbagid = Convert.ToInt32(item.Value);
					}else if(item.Key == "ss1")
						gameData_zbbag_Temp.skillStr[0] = Convert.ToString(item.Value);
					else if(item.Key == "ss2")
						gameData_zbbag_Temp.skillStr[1] = Convert.ToString(item.Value);
					else if(item.Key == "ss3")
						gameData_zbbag_Temp.skillStr[2] = Convert.ToString(item.Value);
					else if(item.Key == "ss4")
						gameData_zbbag_Temp.skillStr[3] = Convert.ToString(item.Value);
					else if(item.Key == "ss5")
						gameData_zbbag_Temp.skillStr[4] = Convert.ToString(item.Value);
					else if(item.Key == "ss6")
						gameData_zbbag_Temp.skillStr[5] = Convert.ToString(item.Value);
					else if(item.Key == "ss7")
						gameData_zbbag_Temp.skillStr[6] = Convert.ToString(item.Value);
					else if(item.Key == "ss8")
						gameData_zbbag_Temp.skillStr[7] = Convert.ToString(item.Value);
					else if(item.Key == "ss9")
						gameData_zbbag_Temp.skillStr[8] = Convert.ToString(item.Value);
					else if(item.Key == "ss10")
						gameData_zbbag_Temp.skillStr[9] = Convert.ToString(item.Value);
					else if(item.Key == "ss11")
						gameData_zbbag_Temp.skillStr[10] = Convert.ToString(item.Value);
					else if(item.Key == "ss12")
						gameData_zbbag_Temp.skillStr[11] = Convert.ToString(item.Value);
					else if(item.Key == "ss13")
						gameData_zbbag_Temp.skillStr[12] = Convert.ToString(item.Value);
					else if(item.Key == "pingfen")
						gameData_zbbag_Temp.pingfen = Convert.ToString(item.Value);
					
				}
				// buwei 1 to 6 selects one of six lists; any other value, including an absent
				// buwei, puts the item only in gameData_getzbbagTotal.
				if(gameData_zbbag_Temp.buwei == 1){
					GameDataManager.gameData_getzbbag_1.Add(gameData_zbbag_Temp);
				}else if(gameData_zbbag_Temp.buwei == 2){
					GameDataManager.gameData_getzbbag_2.Add(gameData_zbbag_Temp);
				}else if(gameData_zbbag_Temp.buwei == 3){
					GameDataManager.gameData_getzbbag_3.Add(gameData_zbbag_Temp);
				}else if(gameData_zbbag_Temp.buwei == 4){
					GameDataManager.gameData_getzbbag_4.Add(gameData_zbbag_Temp);
				}else if(gameData_zbbag_Temp.buwei == 5){
					GameDataManager.gameData_getzbbag_5.Add(gameData_zbbag_Temp);
				}else if(gameData_zbbag_Temp.buwei == 6){
					GameDataManager.gameData_getzbbag_6.Add(gameData_zbbag_Temp);
				}
				GameDataManager.gameData_getzbbagTotal.Add(gameData_zbbag_Temp);
			}
		}
		// indexGear is the zero-based index of the first non-empty buwei list, defaulting to 0
		// when all are empty. Example: lists 1 and 2 empty and list 3 holding items gives
		// indexGear 2.
		int indexGear = 0;
		for(int counter = 0;counter < 6;counter ++){
			if(counter == 0 && GameDataManager.gameData_getzbbag_1 != null && GameDataManager.gameData_getzbbag_1.Count > 0){
				indexGear = 0;
				break;
			}else if(counter == 1 && GameDataManager.gameData_getzbbag_2 != null && GameDataManager.gameData_getzbbag_2.Count > 0){
				indexGear = 1;
				break;
			}else if(counter == 2 && GameDataManager.gameData_getzbbag_3 != null && GameDataManager.gameData_getzbbag_3.Count > 0){
				indexGear = 2;
				break;
			}else if(counter == 3 && GameDataManager.gameData_getzbbag_4 != null && GameDataManager.gameData_getzbbag_4.Count > 0){
				indexGear = 3;
				break;
			}else if(counter == 4 && GameDataManager.gameData_getzbbag_5 != null && GameDataManager.gameData_getzbbag_5.Count > 0){
				indexGear = 4;
				break;
			}else if(counter == 5 && GameDataManager.gameData_getzbbag_6 != null && GameDataManager.gameData_getzbbag_6.Count > 0){
				indexGear = 5;
				break;
			}
		}
		
		// With the gear panel closed, the package panel is refreshed on the chosen tab unless
		// Panel_ui_3_package.isScrollViewStay is set. With it open, the gear panel is destroyed
		// and rebuilt through ClickZhuangbeiTable on Panel_ui_4_gear.gearTypeIndex; Destroy takes
		// effect at the end of the frame, so the old panel still exists during this call.
		if(uiRoot.transform.Find("Panel_ui_4_gear(Clone)") == null){
			if(!Panel_ui_3_package.isScrollViewStay){
				uiRoot.transform.Find("Panel_ui_3_package(Clone)").GetComponent<Panel_ui_3_package>().RefreshZhuangbeiUI(indexGear);	
			}
			
		}else{
			Destroy(uiRoot.transform.Find("Panel_ui_4_gear(Clone)").gameObject);
			uiRoot.transform.Find("GamePlay_Panel").GetComponent<GamePlay_Panel>().ClickZhuangbeiTable(Panel_ui_4_gear.gearTypeIndex);
		}
	}
	/// <summary>
	/// Rebuilds gameData_getzb with the fields of the bag reader minus userid, lock, zbtypeid,
	/// zbbagid and pingfen, then sets currentIndex to -99 and asks for role status;
	/// Res_updateroleinfo checks that -99 to call ShowGear.
	/// </summary>
	public static void Res_getzbRes(BestHTTP.SocketIO.Socket socket, BestHTTP.SocketIO.Packet packet, params object[] args) {
		HideServerBlock();
		if (args != null && args.Length > 0) {
			Dictionary<string, object> dictData = args[0] as Dictionary<string, object>;
			List<object> data = dictData["data"] as List<object>;
			
			GameDataManager.gameData_getzb = new List<GameData_zbbag>(); //R.
			for(int counter = 0;counter < data.Count;counter ++){
				GameData_zbbag gameData_getzb_Temp = new GameData_zbbag();//R.
				gameData_getzb_Temp.skillStr = new string[13];
				foreach(var item in (data[counter] as Dictionary<string, object>)){
					if(item.Key == "type"){
						gameData_getzb_Temp.type = Convert.ToInt32(item.Value);
					}else if(item.Key == "lv"){
						gameData_getzb_Temp.lv = Convert.ToInt32(item.Value);
					}else if(item.Key == "fumo"){
						gameData_getzb_Temp.fumo = Convert.ToInt32(item.Value);
					}else if(item.Key == "kong1"){
						gameData_getzb_Temp.kong1 = Convert.ToInt32(item.Value);
					}else if(item.Key == "kong2"){
						gameData_getzb_Temp.kong2 = Convert.ToInt32(item.Value);
					}else if(item.Key == "kong3"){
						gameData_getzb_Temp.kong3 = Convert.ToInt32(item.Value);
					}else if(item.Key == "name"){
						gameData_getzb_Temp.name = Convert.ToString(item.Value);
					}else if(item.Key == "buwei"){
						gameData_getzb_Temp.buwei = Convert.ToInt32(item.Value);
					}else if(item.Key == "tu"){
						gameData_getzb_Temp.tu = Convert.ToString(item.Value);
					}else if(item.Key == "map"){
						gameData_getzb_Temp.map = Convert.ToInt32(item.Value);
					}else if(item.Key == "rate"){
						gameData_getzb_Temp.rate = Convert.ToInt32(item.Value);
					}else if(item.Key == "max"){
						gameData_getzb_Temp.max = Convert.ToInt32(item.Value);
					}else if(item.Key == "min"){
						gameData_getzb_Temp.min = Convert.ToInt32(item.Value);
					}else if(item.Key == "sellprice"){
						gameData_getzb_Temp.sellprice = Convert.ToInt32(item.Value);
					}else if(item.Key == "needlv"){
						gameData_getzb_Temp.needlv = Convert.ToInt32(item.Value);	
					}else if(item.Key == "ss1")
						gameData_getzb_Temp.skillStr[0] = Convert.ToString(item.Value);
					else if(item.Key == "ss2")
						gameData_getzb_Temp.skillStr[1] = Convert.ToString(item.Value);
					else if(item.Key == "ss3")
						gameData_getzb_Temp.skillStr[2] = Convert.ToString(item.Value);
					else if(item.Key == "ss4")
						gameData_getzb_Temp.skillStr[3] = Convert.ToString(item.Value);
					else if(item.Key == "ss5")
						gameData_getzb_Temp.skillStr[4] = Convert.ToString(item.Value);
					else if(item.Key == "ss6")
						gameData_getzb_Temp.skillStr[5] = Convert.ToString(item.Value);
					else if(item.Key == "ss7")
						gameData_getzb_Temp.skillStr[6] = Convert.ToString(item.Value);
					else if(item.Key == "ss8")
						gameData_getzb_Temp.skillStr[7] = Convert.ToString(item.Value);
					else if(item.Key == "ss9")
						gameData_getzb_Temp.skillStr[8] = Convert.ToString(item.Value);
					else if(item.Key == "ss10")
						gameData_getzb_Temp.skillStr[9] = Convert.ToString(item.Value);
					else if(item.Key == "ss11")
						gameData_getzb_Temp.skillStr[10] = Convert.ToString(item.Value);
					else if(item.Key == "ss12")
						gameData_getzb_Temp.skillStr[11]= Convert.ToString(item.Value);
					else if(item.Key == "ss13")
						gameData_getzb_Temp.skillStr[12] = Convert.ToString(item.Value);
				}
				GameDataManager.gameData_getzb.Add(gameData_getzb_Temp);
			}
		}
		GamePlay_Panel.currentIndex = -99;
		Order_getrolestatus(GameDataManager.GetUserId());
	}
	/// <summary>
	/// The success code is read from the top-level reply object here, not from a data dictionary.
	/// The package panel must be open; Res_zhuangbei receives the raw code in every case, after any
	/// error popup.
	/// </summary>
	public static void Res_chuanRes(BestHTTP.SocketIO.Socket socket, BestHTTP.SocketIO.Packet packet, params object[] args) {
		HideServerBlock();
		if (args != null && args.Length > 0) {
		Dictionary<string, object> data = args[0] as Dictionary<string, object>;

			int success = Convert.ToInt32(data["success"]);
			if(success == 1){
				
			}else if(success == 0){
				GamePlay_Panel.ShowPopInfo(Convert.ToString(data["err"]));
			}
			
			uiRoot.transform.Find("Panel_ui_3_package(Clone)").GetComponent<Panel_ui_3_package>().Res_zhuangbei(success);
		}

	
	}
	/// <summary>
	/// success is read at the top level while err is read inside data. Order_getzb is sent even
	/// without a payload, so the gear view is always reloaded.
	/// </summary>
	public static void Res_tuoRes(BestHTTP.SocketIO.Socket socket, BestHTTP.SocketIO.Packet packet, params object[] args) {
		HideServerBlock();
		if (args != null && args.Length > 0) {
			Dictionary<string, object> data = args[0] as Dictionary<string, object>;
			
			int success = Convert.ToInt32(data["success"]);
			if(success == 1){
				
			}else if(success == 0){
				GamePlay_Panel.ShowPopInfo(Convert.ToString((data["data"] as Dictionary<string, object>)["err"]));
			}
		}	
		
		Order_getzb(GameDataManager.GetUserId());

	}
	/// <summary>
	/// Replaces gameData_getrolestatus with the values in data, then refreshes the UI. exp, coin
	/// and the other counters are read as Int64 and the stat fields as strings; every key read here
	/// must be present.
	/// </summary>
	public static void Res_updateroleinfo(BestHTTP.SocketIO.Socket socket, BestHTTP.SocketIO.Packet packet, params object[] args) {
		HideServerBlock();
		if (args != null && args.Length > 0) {
			Dictionary<string, object> dictData = args[0] as Dictionary<string, object>;
			var data = dictData["data"] as Dictionary<string, object>;

			GameDataManager.gameData_getrolestatus = new GameData_getrolestatus();//R.
			
			GameDataManager.gameData_getrolestatus.id = Convert.ToInt32(data["ID"]);
			GameDataManager.gameData_getrolestatus.userid = Convert.ToString(data["userid"]);
			GameDataManager.gameData_getrolestatus.exp = Convert.ToInt64(data["exp"]);
			GameDataManager.gameData_getrolestatus.lv = Convert.ToInt32(data["lv"]);
			GameDataManager.gameData_getrolestatus.name = Convert.ToString(data["name"]);
			GameDataManager.gameData_getrolestatus.coin = Convert.ToInt64(data["coin"]);
			GameDataManager.gameData_getrolestatus.diamond = Convert.ToInt64(data["diamond"]);
			GameDataManager.gameData_getrolestatus.points = Convert.ToInt64(data["points"]);
			GameDataManager.gameData_getrolestatus.leichong = Convert.ToInt64(data["leichong"]);
			GameDataManager.gameData_getrolestatus.zhanli = Convert.ToInt64(data["zhanli"]);
			GameDataManager.gameData_getrolestatus.tili = Convert.ToInt64(data["tili"]);
			GameDataManager.gameData_getrolestatus.guizu = Convert.ToInt64(data["guizu"]);
			GameDataManager.gameData_getrolestatus.wulis = Convert.ToString(data["wulis"]);
			GameDataManager.gameData_getrolestatus.minjies = Convert.ToString(data["minjies"]);
			GameDataManager.gameData_getrolestatus.dinglis = Convert.ToString(data["dinglis"]);
			GameDataManager.gameData_getrolestatus.tizhis = Convert.ToString(data["tizhis"]);
			GameDataManager.gameData_getrolestatus.gongjis = Convert.ToString(data["gongjis"]);
			GameDataManager.gameData_getrolestatus.mingzhongs = Convert.ToString(data["mingzhongs"]);
			GameDataManager.gameData_getrolestatus.qixues = Convert.ToString(data["qixues"]);
			GameDataManager.gameData_getrolestatus.fangyus = Convert.ToString(data["fangyus"]);
			GameDataManager.gameData_getrolestatus.shanbis = Convert.ToString(data["shanbis"]);
			GameDataManager.gameData_getrolestatus.baojis = Convert.ToString(data["baojis"]);
			GameDataManager.gameData_getrolestatus.jianrens = Convert.ToString(data["jianrens"]);
			GameDataManager.gameData_getrolestatus.falis = Convert.ToString(data["falis"]);
			

		}

		
		
		// currentIndex -99 comes from Res_getzbRes; ShowGear is called in addition to the panel
		// refresh below, not instead of it.
		if(GamePlay_Panel.currentIndex == -99){
			uiRoot.transform.Find("GamePlay_Panel").GetComponent<GamePlay_Panel>().ShowGear();
		}
		// Only the first open panel in this fixed order is refreshed. An open reward panel matches
		// its branch and does nothing, which also stops the checks for the panels after it.
		if(uiRoot.transform.Find("Panel_ui_4_gear(Clone)") != null){
			uiRoot.transform.Find("Panel_ui_4_gear(Clone)").GetComponent<Panel_ui_4_gear>().RefreshRoleStatus();
			uiRoot.transform.Find("Panel_ui_4_gear(Clone)").GetComponent<Panel_ui_4_gear>().SetInfo();
		}else if(uiRoot.transform.Find("Panel_ui_7_auction(Clone)") != null){
			uiRoot.transform.Find("Panel_ui_7_auction(Clone)").GetComponent<Panel_ui_7_auction>().RefreshRoleStatus();
		}else if(uiRoot.transform.Find("Panel_ui_8_shop(Clone)") != null){
			uiRoot.transform.Find("Panel_ui_8_shop(Clone)").GetComponent<Panel_ui_8_shop>().RefreshRoleStatus();
		}else if(uiRoot.transform.Find("Panel_ui_1_tiejiangpu(Clone)") != null){
			// Both -1 and -2 rebuild the tiejiangpu info through GamePlay_Panel; any other index
			// only refreshes role status on the open panel. The buyzb replies set these values
			// before asking for role status.
			if(GamePlay_Panel.currentIndex == -1){
				uiRoot.transform.Find("GamePlay_Panel").GetComponent<GamePlay_Panel>().ShowTiejiangpuInfo();
			}else if(GamePlay_Panel.currentIndex == -2){
				uiRoot.transform.Find("GamePlay_Panel").GetComponent<GamePlay_Panel>().ShowTiejiangpuInfo();
			}else{
				uiRoot.transform.Find("Panel_ui_1_tiejiangpu(Clone)").GetComponent<Panel_ui_1_tiejiangpu>().RefreshRoleStatus();
			}
		}else if(uiRoot.transform.Find("Panel_ui_10_reward(Clone)") != null){

		}else if(uiRoot.transform.Find("Panel_ui_1_mainMenu(Clone)") != null){
			uiRoot.transform.Find("Panel_ui_1_mainMenu(Clone)").GetComponent<Panel_ui_1_mainMenu>().RefreshRoleStatus();
		}else if(uiRoot.transform.Find("Panel_ui_2_Battle(Clone)") != null){
			uiRoot.transform.Find("Panel_ui_2_Battle(Clone)").GetComponent<Panel_ui_2_Battle>().RefreshRoleStatus();
		}else if(uiRoot.transform.Find("Panel_ui_6_fuBen_Battle(Clone)") != null){
			uiRoot.transform.Find("Panel_ui_6_fuBen_Battle(Clone)").GetComponent<Panel_ui_6_fuBen_Battle>().RefreshExpBar();
		}else if(uiRoot.transform.Find("Panel_ui_3_package(Clone)") != null){
			uiRoot.transform.Find("Panel_ui_3_package(Clone)").GetComponent<Panel_ui_3_package>().RefreshInfo_packageElementDetailUI_Zhuangbei_5_chuandai();
		}else if(uiRoot.transform.Find("Panel_ui_11_PVP(Clone)") != null){
			uiRoot.transform.Find("Panel_ui_11_PVP(Clone)").GetComponent<Panel_ui_11_PVP>().RefreshExpBar();
		}else if(uiRoot.transform.Find("Panel_ui_12_chouJiang(Clone)") != null){
			uiRoot.transform.Find("Panel_ui_12_chouJiang(Clone)").GetComponent<Panel_ui_12_chouJiang>().RefreshChouJiangInfo();
		}else if(uiRoot.transform.Find("Panel_ui_14_kuangBattle(Clone)") != null){
			uiRoot.transform.Find("Panel_ui_14_kuangBattle(Clone)").GetComponent<Panel_ui_14_kuangBattle>().RefreshRoleStatus();
			
		}
	}

	/// <summary>
	/// success sits at the top level of this reply. Each of the four panels is checked on its own,
	/// so every open one is told the result; only success 1 re-requests role status, and other
	/// codes change nothing.
	/// </summary>
	public static void Res_chongzhiRes(BestHTTP.SocketIO.Socket socket, BestHTTP.SocketIO.Packet packet, params object[] args) {
		HideServerBlock();
		if (args != null && args.Length > 0) {
			Dictionary<string, object> dictData = args[0] as Dictionary<string, object>;
			Dictionary<string, object> data = dictData as Dictionary<string, object>;

			int success = Convert.ToInt32(data["success"]);
			if(success == 1){
				if(uiRoot.transform.Find("Panel_ui_8_shop(Clone)") != null){
					uiRoot.transform.Find("Panel_ui_8_shop(Clone)").GetComponent<Panel_ui_8_shop>().Res_chongchi(true);
				}
				if(uiRoot.transform.Find("Panel_ui_7_auction(Clone)") != null){
					uiRoot.transform.Find("Panel_ui_7_auction(Clone)").GetComponent<Panel_ui_7_auction>().Res_chongchi(true);
				}
				if(uiRoot.transform.Find("Panel_ui_4_gear(Clone)") != null){
					uiRoot.transform.Find("Panel_ui_4_gear(Clone)").GetComponent<Panel_ui_4_gear>().Res_chongchi(true);
				}
				if(uiRoot.transform.Find("Panel_ui_1_tiejiangpu(Clone)") != null){
					uiRoot.transform.Find("Panel_ui_1_tiejiangpu(Clone)").GetComponent<Panel_ui_1_tiejiangpu>().Res_chongchi(true);
				}
				Order_getrolestatus(GameDataManager.GetUserId());
			}else if(success == 0){
				if(uiRoot.transform.Find("Panel_ui_8_shop(Clone)") != null){
					uiRoot.transform.Find("Panel_ui_8_shop(Clone)").GetComponent<Panel_ui_8_shop>().Res_chongchi(false);
				}
				if(uiRoot.transform.Find("Panel_ui_7_auction(Clone)") != null){
					uiRoot.transform.Find("Panel_ui_7_auction(Clone)").GetComponent<Panel_ui_7_auction>().Res_chongchi(false);
				}
				if(uiRoot.transform.Find("Panel_ui_4_gear(Clone)") != null){
					uiRoot.transform.Find("Panel_ui_4_gear(Clone)").GetComponent<Panel_ui_4_gear>().Res_chongchi(false);
				}
				if(uiRoot.transform.Find("Panel_ui_1_tiejiangpu(Clone)") != null){
					uiRoot.transform.Find("Panel_ui_1_tiejiangpu(Clone)").GetComponent<Panel_ui_1_tiejiangpu>().Res_chongchi(false);
				}
			}
			
		}		
	}

	/// <summary>
	/// Decodes a market list and uses the reply's userid to decide whether it is the whole market
	/// or the user's own listings. An empty userid stores gameData_getmarket_total and asks for the
	/// own listings; any other value, including null, stores gameData_getmarket_me and opens the
	/// auction view. Without a payload isMe stays false, so an empty total list is stored and the
	/// own listings are requested.
	/// </summary>
	public static void Res_getmarketRes(BestHTTP.SocketIO.Socket socket, BestHTTP.SocketIO.Packet packet, params object[] args) {
		bool isMe = false;
		List<GameData_market> gameData_market_Array = new List<GameData_market>();
		HideServerBlock();
		if (args != null && args.Length > 0) {
			Dictionary<string, object> dictData = args[0] as Dictionary<string, object>;
			List<object> data = dictData["data"] as List<object>;
			// The decision uses the userid carried in the reply, not the argument the order was
			// sent with.
			if((dictData["userid"] as string) == ""){
				isMe = false;
			}else{
				isMe = true;
			}

			for(int counter = 0;counter < data.Count;counter ++){
				GameData_market gameData_market_Temp = new GameData_market();//R.
				foreach(var item in (data[counter] as Dictionary<string, object>)){
					if(item.Key == "ID"){
						gameData_market_Temp.id = Convert.ToInt32(item.Value);
					}else if(item.Key == "name"){
						gameData_market_Temp.name = Convert.ToString(item.Value);
					}else if(item.Key == "des"){
						gameData_market_Temp.des = Convert.ToString(item.Value);
					}else if(item.Key == "total"){
						gameData_market_Temp.totalPrice = Convert.ToInt32(item.Value);
					}else if(item.Key == "price"){
						gameData_market_Temp.price = Convert.ToInt32(item.Value);
					}else if(item.Key == "tu"){
						gameData_market_Temp.tu = Convert.ToString(item.Value);
					}else if(item.Key == "mID"){
						gameData_market_Temp.mId = Convert.ToInt32(item.Value);
					}else if(item.Key == "num"){
						gameData_market_Temp.num = Convert.ToInt32(item.Value);
					}else if(item.Key == "itemid"){
						gameData_market_Temp.itemid = Convert.ToInt32(item.Value);
					}
				}
				gameData_market_Array.Add(gameData_market_Temp);
			}
		}
		if(!isMe){
			GameDataManager.gameData_getmarket_total = new List<GameData_market>(); //R.
			GameDataManager.gameData_getmarket_total = gameData_market_Array;
			// Sending the user id here makes the next reply take the own-listings branch when its
			// userid is not empty.
			Order_getmarket(GameDataManager.GetUserId());
		}else{
			GameDataManager.gameData_getmarket_me= new List<GameData_market>();
			GameDataManager.gameData_getmarket_me = gameData_market_Array;
			// -2 is kept and any index of 0 or more becomes -1; other negative values pass through
			// unchanged before ShowAuction.
			if(GamePlay_Panel.currentIndex == -2){
				GamePlay_Panel.currentIndex = -2;
			}else if(GamePlay_Panel.currentIndex >= 0){
				GamePlay_Panel.currentIndex = -1;
			}
			uiRoot.transform.Find("GamePlay_Panel").GetComponent<GamePlay_Panel>().ShowAuction();
		}
		
	}

	/// <summary>
	/// gameData_buymarket is replaced before decoding, so a failure leaves a record with only err
	/// set. On success mID and num are kept, a popup shows, and the market is reloaded from the
	/// whole-market step.
	/// </summary>
	public static void Res_buymarketRes(BestHTTP.SocketIO.Socket socket, BestHTTP.SocketIO.Packet packet, params object[] args) {
		HideServerBlock();
		GameDataManager.gameData_buymarket = new GameData_market();
		if (args != null && args.Length > 0) {
			Dictionary<string, object> dictData = args[0] as Dictionary<string, object>;
			Dictionary<string, object> data = dictData["data"] as Dictionary<string, object>;// {"data":{"success":true}}
			
			int success = Convert.ToInt32(data["success"]);
			if(success == 1){
				GameDataManager.gameData_buymarket.mId = Convert.ToInt32(data["mID"]);
				GameDataManager.gameData_buymarket.num = Convert.ToInt32(data["num"]);

				GamePlay_Panel.ShowPopInfo("购买成功");				
				Order_getmarket("");
			}else if(success == 0){
				GameDataManager.gameData_buymarket.err = Convert.ToString(data["err"]);
				GamePlay_Panel.ShowPopInfo(GameDataManager.gameData_buymarket.err);
			}
			
		}
		
	}

	/// <summary>
	/// Only success 1 is acted on: the record fields are stored, a popup shows, currentIndex is set
	/// to -1 and the bag is reloaded. Any other code leaves just the empty record.
	/// </summary>
	public static void Res_shangjiaRes(BestHTTP.SocketIO.Socket socket, BestHTTP.SocketIO.Packet packet, params object[] args) {
		HideServerBlock();
		GameDataManager.gameData_buymarket_shangjia = new GameData_market_shangjia();
		if (args != null && args.Length > 0) {
			Dictionary<string, object> dictData = args[0] as Dictionary<string, object>;
			Dictionary<string, object> data = dictData["data"] as Dictionary<string, object>;// {"data":{"success":true}}

			int success = Convert.ToInt32(data["success"]);
			if(success == 1){
				GameDataManager.gameData_buymarket_shangjia.num = Convert.ToInt32(data["num"]);
				GameDataManager.gameData_buymarket_shangjia.userid = Convert.ToString(data["userid"]);
				GameDataManager.gameData_buymarket_shangjia.itemid = Convert.ToInt32(data["itemid"]);
				GameDataManager.gameData_buymarket_shangjia.success = Convert.ToInt32(data["success"]);
				GamePlay_Panel.ShowPopInfo("上架成功");	
				
				GamePlay_Panel.currentIndex = -1;
				Order_getbag(GameDataManager.GetUserId());
			}
			
		}
		
	}
	/// <summary>
	/// Only success 1 is acted on: mID, num, userid and ID are stored, a popup shows, currentIndex
	/// is set to -2 and the market is re-requested with the user id.
	/// </summary>
	public static void Res_xiajiaRes(BestHTTP.SocketIO.Socket socket, BestHTTP.SocketIO.Packet packet, params object[] args) {
		HideServerBlock();
		GameDataManager.gameData_buymarket_xiajia = new GameData_market_xiajia();
		if (args != null && args.Length > 0) {
			Dictionary<string, object> dictData = args[0] as Dictionary<string, object>;
			Dictionary<string, object> data = dictData["data"] as Dictionary<string, object>;// {"data":{"success":true}}
			
			int success = Convert.ToInt32(data["success"]);
			if(success == 1){
				GameDataManager.gameData_buymarket_xiajia.mID = Convert.ToInt32(data["mID"]);
				GameDataManager.gameData_buymarket_xiajia.num = Convert.ToInt32(data["num"]);
				GameDataManager.gameData_buymarket_xiajia.userid = Convert.ToString(data["userid"]);
				GameDataManager.gameData_buymarket_xiajia.ID = Convert.ToInt32(data["ID"]);
				GameDataManager.gameData_buymarket_xiajia.success = Convert.ToInt32(data["success"]);
				GamePlay_Panel.ShowPopInfo("下架成功");	
				
				GamePlay_Panel.currentIndex = -2;
				Order_getmarket(GameDataManager.GetUserId());
			}
			
		}
		
	}

	/// <summary>
	/// On success the purchase is stored, currentIndex becomes -1 and the shop chain getShop then
	/// getjifenShop is rerun; on 0 the err text is shown.
	/// </summary>
	public static void Res_buyItemRes(BestHTTP.SocketIO.Socket socket, BestHTTP.SocketIO.Packet packet, params object[] args) {
		HideServerBlock();
		GameDataManager.gameData_getShop_buyItem = new GameData_shop_buyItem();
		if (args != null && args.Length > 0) {
			Dictionary<string, object> dictData = args[0] as Dictionary<string, object>;
			Dictionary<string, object> data = dictData["data"] as Dictionary<string, object>;// {"data":{"success":true}}
			
			int success = Convert.ToInt32(data["success"]);
			if(success == 1){
				GameDataManager.gameData_getShop_buyItem.itemid = Convert.ToInt32(data["itemid"]);
				GameDataManager.gameData_getShop_buyItem.buyNum = Convert.ToInt32(data["buyNum"]);
				GameDataManager.gameData_getShop_buyItem.totalPrice = Convert.ToInt32(data["totalPrice"]);
				GameDataManager.gameData_getShop_buyItem.success = Convert.ToInt32(data["success"]);
				GamePlay_Panel.ShowPopInfo("购买成功");	
				
				GamePlay_Panel.currentIndex = -1;
				Order_getShop(GameDataManager.GetUserId());
			}else{
				if(success == 0){
					GamePlay_Panel.ShowPopInfo(Convert.ToString(data["err"]));	
					
				}
			}
			
		}
		
	}
	/// <summary>
	/// Mirrors Res_buyItemRes but stores into gameData_getjifenShop_buyItemjifen and sets
	/// currentIndex to -2 before rerunning the shop chain from getShop.
	/// </summary>
	public static void Res_buyItemjifenRes(BestHTTP.SocketIO.Socket socket, BestHTTP.SocketIO.Packet packet, params object[] args) {
		HideServerBlock();
		GameDataManager.gameData_getjifenShop_buyItemjifen = new GameData_shop_buyItem();
		if (args != null && args.Length > 0) {
			Dictionary<string, object> dictData = args[0] as Dictionary<string, object>;
			Dictionary<string, object> data = dictData["data"] as Dictionary<string, object>;// {"data":{"success":true}}
			
			int success = Convert.ToInt32(data["success"]);
			if(success == 1){
				GameDataManager.gameData_getjifenShop_buyItemjifen.itemid = Convert.ToInt32(data["itemid"]);
				GameDataManager.gameData_getjifenShop_buyItemjifen.buyNum = Convert.ToInt32(data["buyNum"]);
				GameDataManager.gameData_getjifenShop_buyItemjifen.totalPrice = Convert.ToInt32(data["totalPrice"]);
				GameDataManager.gameData_getjifenShop_buyItemjifen.success = Convert.ToInt32(data["success"]);
				GamePlay_Panel.ShowPopInfo("购买成功");	
				
				GamePlay_Panel.currentIndex = -2;
				Order_getShop(GameDataManager.GetUserId());
			}else{
				if(success == 0){
					GamePlay_Panel.ShowPopInfo(Convert.ToString(data["err"]));	
				}
			}
			
		}
		
	}

	/// <summary>
	/// data is turned into a string and parsed as an int, so 42 or the string 42 both give 42,
	/// while a fractional or non-numeric value throws FormatException. Only the first open panel
	/// among battle, fuben battle and PVP gets RefreshExpBar.
	/// </summary>
	public static void Res_getpercentRes(BestHTTP.SocketIO.Socket socket, BestHTTP.SocketIO.Packet packet, params object[] args) {
		HideServerBlock();
		if (args != null && args.Length > 0) {
			Dictionary<string, object> dictData = args[0] as Dictionary<string, object>;
			GameDataManager.gameData_getpercent = int.Parse(Convert.ToString(dictData["data"]));

			if(uiRoot.transform.Find("Panel_ui_2_Battle(Clone)") != null){
				uiRoot.transform.Find("Panel_ui_2_Battle(Clone)").GetComponent<Panel_ui_2_Battle>().RefreshExpBar();

			}else if(uiRoot.transform.Find("Panel_ui_6_fuBen_Battle(Clone)") != null){
				uiRoot.transform.Find("Panel_ui_6_fuBen_Battle(Clone)").GetComponent<Panel_ui_6_fuBen_Battle>().RefreshExpBar();
			}else if(uiRoot.transform.Find("Panel_ui_11_PVP(Clone)") != null){
				uiRoot.transform.Find("Panel_ui_11_PVP(Clone)").GetComponent<Panel_ui_11_PVP>().RefreshExpBar();
			}
		}
		
	}
	/// <summary>
	/// success, data and err all sit at the top level of this reply. The record is created before
	/// decoding, so a failure leaves success 0 and empty item fields.
	/// </summary>
	public static void Res_coinfumoRes(BestHTTP.SocketIO.Socket socket, BestHTTP.SocketIO.Packet packet, params object[] args) {
		HideServerBlock();
		GameDataManager.gameData_coinfumo = new GameData_fumo();
		GameDataManager.gameData_coinfumo.zhuangbei.skillStr = new string[13];
		if (args != null && args.Length > 0) {
			Dictionary<string, object> dictData = args[0] as Dictionary<string, object>;
			
			int success = Convert.ToInt32(dictData["success"]);
			if(success == 1){
				Dictionary<string, object> data = dictData["data"] as Dictionary<string, object>;

				GameDataManager.gameData_coinfumo.success = success; 
				// The returned ID is stored both as the record id and as zhuangbei.zbbagid.
				GameDataManager.gameData_coinfumo.id = Convert.ToInt32(data["ID"]);
				GameDataManager.gameData_coinfumo.zhuangbei.zbbagid = Convert.ToInt32(data["ID"]);
				GameDataManager.gameData_coinfumo.zhuangbei.type = Convert.ToInt32(data["type"]);
				GameDataManager.gameData_coinfumo.zhuangbei.lv = Convert.ToInt32(data["lv"]);
				GameDataManager.gameData_coinfumo.zhuangbei.fumo = Convert.ToInt32(data["fumo"]);
				GameDataManager.gameData_coinfumo.zhuangbei.name = Convert.ToString(data["name"]);
				GameDataManager.gameData_coinfumo.zhuangbei.needlv = Convert.ToInt32(data["needlv"]);
				GameDataManager.gameData_coinfumo.zhuangbei.tu = Convert.ToString(data["tu"]);
				GameDataManager.gameData_coinfumo.zhuangbei.buwei = Convert.ToInt32(data["buwei"]);
				GameDataManager.gameData_coinfumo.zhuangbei.skillStr[0] = Convert.ToString(data["ss1"]);
				GameDataManager.gameData_coinfumo.zhuangbei.skillStr[1] = Convert.ToString(data["ss2"]);
				GameDataManager.gameData_coinfumo.zhuangbei.skillStr[2] = Convert.ToString(data["ss3"]);
				GameDataManager.gameData_coinfumo.zhuangbei.skillStr[3] = Convert.ToString(data["ss4"]);
				GameDataManager.gameData_coinfumo.zhuangbei.skillStr[4] = Convert.ToString(data["ss5"]);
				GameDataManager.gameData_coinfumo.zhuangbei.skillStr[5] = Convert.ToString(data["ss6"]);
				GameDataManager.gameData_coinfumo.zhuangbei.skillStr[6] = Convert.ToString(data["ss7"]);
				GameDataManager.gameData_coinfumo.zhuangbei.skillStr[7] = Convert.ToString(data["ss8"]);
				GameDataManager.gameData_coinfumo.zhuangbei.skillStr[8] = Convert.ToString(data["ss9"]);
				GameDataManager.gameData_coinfumo.zhuangbei.skillStr[9] = Convert.ToString(data["ss10"]);
				GameDataManager.gameData_coinfumo.zhuangbei.skillStr[10] = Convert.ToString(data["ss11"]);
				GameDataManager.gameData_coinfumo.zhuangbei.skillStr[11] = Convert.ToString(data["ss12"]);
				GameDataManager.gameData_coinfumo.zhuangbei.skillStr[12] = Convert.ToString(data["ss13"]);
	
				GamePlay_Panel.ShowPopInfo("附魔成功");
				
				// Requires the package panel to be open; argument 0 marks the coin variant,
				// against 1 in Res_diamondfumoRes.
				uiRoot.transform.Find("Panel_ui_3_package(Clone)").GetComponent<Panel_ui_3_package>().RefreshInfo_packageElementDetailUI_Zhuangbei_3_fumo(0);
			}else if(success == 0){
				GameDataManager.gameData_coinfumo.success = success; 
				GamePlay_Panel.ShowPopInfo(Convert.ToString(dictData["err"]));
			}
			
		}
		
	}
	/// <summary>
	/// Same decoding as Res_coinfumoRes into gameData_diamondfumo; on success there is no popup and
	/// the fumo view is refreshed with 1.
	/// </summary>
	public static void Res_diamondfumoRes(BestHTTP.SocketIO.Socket socket, BestHTTP.SocketIO.Packet packet, params object[] args) {
		HideServerBlock();
		GameDataManager.gameData_diamondfumo = new GameData_fumo();
		GameDataManager.gameData_diamondfumo.zhuangbei.skillStr = new string[13];
		if (args != null && args.Length > 0) {
			Dictionary<string, object> dictData = args[0] as Dictionary<string, object>;
			
			int success = Convert.ToInt32(dictData["success"]);
			if(success == 1){
				Dictionary<string, object> data = dictData["data"] as Dictionary<string, object>;
				
				GameDataManager.gameData_diamondfumo.success = success; 
				GameDataManager.gameData_diamondfumo.id = Convert.ToInt32(data["ID"]);
				GameDataManager.gameData_diamondfumo.zhuangbei.zbbagid = Convert.ToInt32(data["ID"]);
				GameDataManager.gameData_diamondfumo.zhuangbei.type = Convert.ToInt32(data["type"]);
				GameDataManager.gameData_diamondfumo.zhuangbei.lv = Convert.ToInt32(data["lv"]);
				GameDataManager.gameData_diamondfumo.zhuangbei.fumo = Convert.ToInt32(data["fumo"]);
				GameDataManager.gameData_diamondfumo.zhuangbei.name = Convert.ToString(data["name"]);
				GameDataManager.gameData_diamondfumo.zhuangbei.needlv = Convert.ToInt32(data["needlv"]);
				GameDataManager.gameData_diamondfumo.zhuangbei.tu = Convert.ToString(data["tu"]);
				GameDataManager.gameData_diamondfumo.zhuangbei.buwei = Convert.ToInt32(data["buwei"]);
				GameDataManager.gameData_diamondfumo.zhuangbei.skillStr[0] = Convert.ToString(data["ss1"]);
				GameDataManager.gameData_diamondfumo.zhuangbei.skillStr[1] = Convert.ToString(data["ss2"]);
				GameDataManager.gameData_diamondfumo.zhuangbei.skillStr[2] = Convert.ToString(data["ss3"]);
				GameDataManager.gameData_diamondfumo.zhuangbei.skillStr[3] = Convert.ToString(data["ss4"]);
				GameDataManager.gameData_diamondfumo.zhuangbei.skillStr[4] = Convert.ToString(data["ss5"]);
				GameDataManager.gameData_diamondfumo.zhuangbei.skillStr[5] = Convert.ToString(data["ss6"]);
				GameDataManager.gameData_diamondfumo.zhuangbei.skillStr[6] = Convert.ToString(data["ss7"]);
				GameDataManager.gameData_diamondfumo.zhuangbei.skillStr[7] = Convert.ToString(data["ss8"]);
				GameDataManager.gameData_diamondfumo.zhuangbei.skillStr[8] = Convert.ToString(data["ss9"]);
				GameDataManager.gameData_diamondfumo.zhuangbei.skillStr[9] = Convert.ToString(data["ss10"]);
				GameDataManager.gameData_diamondfumo.zhuangbei.skillStr[10] = Convert.ToString(data["ss11"]);
				GameDataManager.gameData_diamondfumo.zhuangbei.skillStr[11] = Convert.ToString(data["ss12"]);
				GameDataManager.gameData_diamondfumo.zhuangbei.skillStr[12] = Convert.ToString(data["ss13"]);
				
				uiRoot.transform.Find("Panel_ui_3_package(Clone)").GetComponent<Panel_ui_3_package>().RefreshInfo_packageElementDetailUI_Zhuangbei_3_fumo(1);
				
			}else if(success == 0){
				GameDataManager.gameData_diamondfumo.success = success; 
				GamePlay_Panel.ShowPopInfo(Convert.ToString(dictData["err"]));
			}
			
		}
		
	}

	/// <summary>
	/// Same top-level shape and item fields as the fumo replies, stored in gameData_chongzhu;
	/// success refreshes the chongzhu detail view.
	/// </summary>
	public static void Res_chongzhuRes(BestHTTP.SocketIO.Socket socket, BestHTTP.SocketIO.Packet packet, params object[] args) {
		HideServerBlock();
		GameDataManager.gameData_chongzhu = new GameData_chongzhu();
		GameDataManager.gameData_chongzhu.zhuangbei.skillStr = new string[13];
		if (args != null && args.Length > 0) {
			Dictionary<string, object> dictData = args[0] as Dictionary<string, object>;
			
			int success = Convert.ToInt32(dictData["success"]);
			if(success == 1){
				Dictionary<string, object> data = dictData["data"] as Dictionary<string, object>;
				
				GameDataManager.gameData_chongzhu.success = success; 
				GameDataManager.gameData_chongzhu.id = Convert.ToInt32(data["ID"]);
				GameDataManager.gameData_chongzhu.zhuangbei.zbbagid = Convert.ToInt32(data["ID"]);
				GameDataManager.gameData_chongzhu.zhuangbei.type = Convert.ToInt32(data["type"]);
				GameDataManager.gameData_chongzhu.zhuangbei.lv = Convert.ToInt32(data["lv"]);
				GameDataManager.gameData_chongzhu.zhuangbei.fumo = Convert.ToInt32(data["fumo"]);
				GameDataManager.gameData_chongzhu.zhuangbei.name = Convert.ToString(data["name"]);
				GameDataManager.gameData_chongzhu.zhuangbei.needlv = Convert.ToInt32(data["needlv"]);
				GameDataManager.gameData_chongzhu.zhuangbei.tu = Convert.ToString(data["tu"]);
				GameDataManager.gameData_chongzhu.zhuangbei.buwei = Convert.ToInt32(data["buwei"]);
				GameDataManager.gameData_chongzhu.zhuangbei.skillStr[0] = Convert.ToString(data["ss1"]);
				GameDataManager.gameData_chongzhu.zhuangbei.skillStr[1] = Convert.ToString(data["ss2"]);
				GameDataManager.gameData_chongzhu.zhuangbei.skillStr[2] = Convert.ToString(data["ss3"]);
				GameDataManager.gameData_chongzhu.zhuangbei.skillStr[3] = Convert.ToString(data["ss4"]);
				GameDataManager.gameData_chongzhu.zhuangbei.skillStr[4] = Convert.ToString(data["ss5"]);
				GameDataManager.gameData_chongzhu.zhuangbei.skillStr[5] = Convert.ToString(data["ss6"]);
				GameDataManager.gameData_chongzhu.zhuangbei.skillStr[6] = Convert.ToString(data["ss7"]);
				GameDataManager.gameData_chongzhu.zhuangbei.skillStr[7] = Convert.ToString(data["ss8"]);
				GameDataManager.gameData_chongzhu.zhuangbei.skillStr[8] = Convert.ToString(data["ss9"]);
				GameDataManager.gameData_chongzhu.zhuangbei.skillStr[9] = Convert.ToString(data["ss10"]);
				GameDataManager.gameData_chongzhu.zhuangbei.skillStr[10] = Convert.ToString(data["ss11"]);
				GameDataManager.gameData_chongzhu.zhuangbei.skillStr[11] = Convert.ToString(data["ss12"]);
				GameDataManager.gameData_chongzhu.zhuangbei.skillStr[12] = Convert.ToString(data["ss13"]);
				
				uiRoot.transform.Find("Panel_ui_3_package(Clone)").GetComponent<Panel_ui_3_package>().RefreshInfo_packageElementDetailUI_Zhuangbei_2_chongzhu();
			}else if(success == 0){
				GameDataManager.gameData_chongzhu.success = success; 
				GamePlay_Panel.ShowPopInfo(Convert.ToString(dictData["err"]));
			}
			
		}
		
	}
	/// <summary>
	/// Decodes into gameData_duanzao with the same fields as the fumo replies and refreshes the
	/// duanzao detail view on success.
	/// </summary>
	public static void Res_shenqiRes(BestHTTP.SocketIO.Socket socket, BestHTTP.SocketIO.Packet packet, params object[] args) {
		HideServerBlock();
		GameDataManager.gameData_duanzao = new GameData_duanzao();
		GameDataManager.gameData_duanzao.zhuangbei.skillStr = new string[13];
		if (args != null && args.Length > 0) {
			Dictionary<string, object> dictData = args[0] as Dictionary<string, object>;
			
			int success = Convert.ToInt32(dictData["success"]);
			if(success == 1){
				Dictionary<string, object> data = dictData["data"] as Dictionary<string, object>;
				
				GameDataManager.gameData_duanzao.success = success; 
				GameDataManager.gameData_duanzao.id = Convert.ToInt32(data["ID"]);
				GameDataManager.gameData_duanzao.zhuangbei.zbbagid = Convert.ToInt32(data["ID"]);
				GameDataManager.gameData_duanzao.zhuangbei.type = Convert.ToInt32(data["type"]);
				GameDataManager.gameData_duanzao.zhuangbei.lv = Convert.ToInt32(data["lv"]);
				GameDataManager.gameData_duanzao.zhuangbei.fumo = Convert.ToInt32(data["fumo"]);
				GameDataManager.gameData_duanzao.zhuangbei.name = Convert.ToString(data["name"]);
				GameDataManager.gameData_duanzao.zhuangbei.needlv = Convert.ToInt32(data["needlv"]);
				GameDataManager.gameData_duanzao.zhuangbei.tu = Convert.ToString(data["tu"]);
				GameDataManager.gameData_duanzao.zhuangbei.buwei = Convert.ToInt32(data["buwei"]);
				GameDataManager.gameData_duanzao.zhuangbei.skillStr[0] = Convert.ToString(data["ss1"]);
				GameDataManager.gameData_duanzao.zhuangbei.skillStr[1] = Convert.ToString(data["ss2"]);
				GameDataManager.gameData_duanzao.zhuangbei.skillStr[2] = Convert.ToString(data["ss3"]);
				GameDataManager.gameData_duanzao.zhuangbei.skillStr[3] = Convert.ToString(data["ss4"]);
				GameDataManager.gameData_duanzao.zhuangbei.skillStr[4] = Convert.ToString(data["ss5"]);
				GameDataManager.gameData_duanzao.zhuangbei.skillStr[5] = Convert.ToString(data["ss6"]);
				GameDataManager.gameData_duanzao.zhuangbei.skillStr[6] = Convert.ToString(data["ss7"]);
				GameDataManager.gameData_duanzao.zhuangbei.skillStr[7] = Convert.ToString(data["ss8"]);
				GameDataManager.gameData_duanzao.zhuangbei.skillStr[8] = Convert.ToString(data["ss9"]);
				GameDataManager.gameData_duanzao.zhuangbei.skillStr[9] = Convert.ToString(data["ss10"]);
				GameDataManager.gameData_duanzao.zhuangbei.skillStr[10] = Convert.ToString(data["ss11"]);
				GameDataManager.gameData_duanzao.zhuangbei.skillStr[11] = Convert.ToString(data["ss12"]);
				GameDataManager.gameData_duanzao.zhuangbei.skillStr[12] = Convert.ToString(data["ss13"]);
				
				uiRoot.transform.Find("Panel_ui_3_package(Clone)").GetComponent<Panel_ui_3_package>().RefreshInfo_packageElementDetailUI_Zhuangbei_1_duanzao();
			}else if(success == 0){
				GameDataManager.gameData_duanzao.success = success; 
				GamePlay_Panel.ShowPopInfo(Convert.ToString(dictData["err"]));
			}
			
		}
		
	}
	/// <summary>
	/// Same decoding into gameData_qianghua; success shows a popup, then refreshes the qianghua
	/// detail view.
	/// </summary>
	public static void Res_qianghuaRes(BestHTTP.SocketIO.Socket socket, BestHTTP.SocketIO.Packet packet, params object[] args) {
		HideServerBlock();
		GameDataManager.gameData_qianghua = new GameData_qianghua();
		GameDataManager.gameData_qianghua.zhuangbei.skillStr = new string[13];
		if (args != null && args.Length > 0) {
			Dictionary<string, object> dictData = args[0] as Dictionary<string, object>;
			
			int success = Convert.ToInt32(dictData["success"]);
			if(success == 1){
				Dictionary<string, object> data = dictData["data"] as Dictionary<string, object>;
				
				GameDataManager.gameData_qianghua.success = success; 
				GameDataManager.gameData_qianghua.id = Convert.ToInt32(data["ID"]);
				GameDataManager.gameData_qianghua.zhuangbei.zbbagid = Convert.ToInt32(data["ID"]);
				GameDataManager.gameData_qianghua.zhuangbei.type = Convert.ToInt32(data["type"]);
				GameDataManager.gameData_qianghua.zhuangbei.lv = Convert.ToInt32(data["lv"]);
				GameDataManager.gameData_qianghua.zhuangbei.fumo = Convert.ToInt32(data["fumo"]);
				GameDataManager.gameData_qianghua.zhuangbei.name = Convert.ToString(data["name"]);
				GameDataManager.gameData_qianghua.zhuangbei.needlv = Convert.ToInt32(data["needlv"]);
				GameDataManager.gameData_qianghua.zhuangbei.tu = Convert.ToString(data["tu"]);
				GameDataManager.gameData_qianghua.zhuangbei.buwei = Convert.ToInt32(data["buwei"]);
				GameDataManager.gameData_qianghua.zhuangbei.skillStr[0] = Convert.ToString(data["ss1"]);
				GameDataManager.gameData_qianghua.zhuangbei.skillStr[1] = Convert.ToString(data["ss2"]);
				GameDataManager.gameData_qianghua.zhuangbei.skillStr[2] = Convert.ToString(data["ss3"]);
				GameDataManager.gameData_qianghua.zhuangbei.skillStr[3] = Convert.ToString(data["ss4"]);
				GameDataManager.gameData_qianghua.zhuangbei.skillStr[4] = Convert.ToString(data["ss5"]);
				GameDataManager.gameData_qianghua.zhuangbei.skillStr[5] = Convert.ToString(data["ss6"]);
				GameDataManager.gameData_qianghua.zhuangbei.skillStr[6] = Convert.ToString(data["ss7"]);
				GameDataManager.gameData_qianghua.zhuangbei.skillStr[7] = Convert.ToString(data["ss8"]);
				GameDataManager.gameData_qianghua.zhuangbei.skillStr[8] = Convert.ToString(data["ss9"]);
				GameDataManager.gameData_qianghua.zhuangbei.skillStr[9] = Convert.ToString(data["ss10"]);
				GameDataManager.gameData_qianghua.zhuangbei.skillStr[10] = Convert.ToString(data["ss11"]);
				GameDataManager.gameData_qianghua.zhuangbei.skillStr[11] = Convert.ToString(data["ss12"]);
				GameDataManager.gameData_qianghua.zhuangbei.skillStr[12] = Convert.ToString(data["ss13"]);
				
				GamePlay_Panel.ShowPopInfo("强化装备成功");
				uiRoot.transform.Find("Panel_ui_3_package(Clone)").GetComponent<Panel_ui_3_package>().RefreshInfo_packageElementDetailUI_Zhuangbei_6_qianghua();
			}else if(success == 0){
				GameDataManager.gameData_qianghua.success = success; 
				GamePlay_Panel.ShowPopInfo(Convert.ToString(dictData["err"]));
			}
			
		}
		
	}
	/// <summary>
	/// This reply carries success and err inside data. On success zbbagid and coinsEarn are stored,
	/// the zb bag is re-requested and the fenjie view is refreshed at once, before the bag reply
	/// arrives.
	/// </summary>
	public static void Res_fenjieRes(BestHTTP.SocketIO.Socket socket, BestHTTP.SocketIO.Packet packet, params object[] args) {
		HideServerBlock();
		GameDataManager.gameData_fenjie = new GameData_fenjie();
		if (args != null && args.Length > 0) {
			Dictionary<string, object> dictData = args[0] as Dictionary<string, object>;
			
			Dictionary<string, object> data = dictData["data"] as Dictionary<string, object>;
			int success = Convert.ToInt32(data["success"]);
			if(success == 1){
				
				GameDataManager.gameData_fenjie.success = success; 
				GameDataManager.gameData_fenjie.zbbagid = Convert.ToInt32(data["zbbagid"]);
				GameDataManager.gameData_fenjie.coinsEarn = Convert.ToInt32(data["coinsEarn"]);
				Order_getzbbag(GameDataManager.GetUserId());
				uiRoot.transform.Find("Panel_ui_3_package(Clone)").GetComponent<Panel_ui_3_package>().RefreshInfo_packageElementDetailUI_Zhuangbei_4_fenjie();
			}else if(success == 0){
				GameDataManager.gameData_fenjie.success = success; 
				GamePlay_Panel.ShowPopInfo(Convert.ToString(data["err"]));
			}
			
		}
		
	}

	/// <summary>
	/// Stores gameData_getzbshop and sends Order_getjifenzbShop even without a payload, so the
	/// second list is always fetched.
	/// </summary>
	public static void Res_getzbshopRes(BestHTTP.SocketIO.Socket socket, BestHTTP.SocketIO.Packet packet, params object[] args) {
		HideServerBlock();
		if (args != null && args.Length > 0) {
			Dictionary<string, object> dictData = args[0] as Dictionary<string, object>;
			List<object> data = dictData["data"] as List<object>;
			
			GameDataManager.gameData_getzbshop = new List<GameData_zbshop>(); //R.
			for(int counter = 0;counter < data.Count;counter ++){
				GameData_zbshop gameData_zbshop_Temp = new GameData_zbshop();//R.
				gameData_zbshop_Temp.skillStr = new string[13];
				foreach(var item in (data[counter] as Dictionary<string, object>)){
					if(item.Key == "price"){
						gameData_zbshop_Temp.price = Convert.ToInt32(item.Value);
					}else if(item.Key == "type"){
						gameData_zbshop_Temp.type = Convert.ToInt32(item.Value);
					}else if(item.Key == "name"){
						gameData_zbshop_Temp.name = Convert.ToString(item.Value);
					}else if(item.Key == "buwei"){
						gameData_zbshop_Temp.buwei = Convert.ToInt32(item.Value);
					}else if(item.Key == "tu"){
						gameData_zbshop_Temp.tu = Convert.ToString(item.Value);
					}else if(item.Key == "map"){
						gameData_zbshop_Temp.map = Convert.ToInt32(item.Value);
					}else if(item.Key == "rate"){
						gameData_zbshop_Temp.rate = Convert.ToInt32(item.Value);
					}else if(item.Key == "max"){
						gameData_zbshop_Temp.max = Convert.ToInt32(item.Value);
					}else if(item.Key == "min"){
						gameData_zbshop_Temp.min = Convert.ToInt32(item.Value);
					}else if(item.Key == "sellprice"){
						gameData_zbshop_Temp.sellprice = Convert.ToInt32(item.Value);
					}else if(item.Key == "needlv"){
						gameData_zbshop_Temp.needlv = Convert.ToInt32(item.Value);
					}else if(item.Key == "zbtypeid"){
						gameData_zbshop_Temp.zbtypeid = Convert.ToInt32(item.Value);
					}else if( item.Key == "zbbagid"){
						gameData_zbshop_Temp.zbbagid = Convert.ToInt32(item.Value);
					}else if(item.Key == "ss1")
						gameData_zbshop_Temp.skillStr[0] = Convert.ToString(item.Value);
					else if(item.Key == "ss2")
						gameData_zbshop_Temp.skillStr[1] = Convert.ToString(item.Value);
					else if(item.Key == "ss3")
						gameData_zbshop_Temp.skillStr[2] = Convert.ToString(item.Value);
					else if(item.Key == "ss4")
						gameData_zbshop_Temp.skillStr[3] = Convert.ToString(item.Value);
					else if(item.Key == "ss5")
						gameData_zbshop_Temp.skillStr[4] = Convert.ToString(item.Value);
					else if(item.Key == "ss6")
						gameData_zbshop_Temp.skillStr[5] = Convert.ToString(item.Value);
					else if(item.Key == "ss7")
						gameData_zbshop_Temp.skillStr[6] = Convert.ToString(item.Value);
					else if(item.Key == "ss8")
						gameData_zbshop_Temp.skillStr[7] = Convert.ToString(item.Value);
					else if(item.Key == "ss9")
						gameData_zbshop_Temp.skillStr[8] = Convert.ToString(item.Value);
					else if(item.Key == "ss10")
						gameData_zbshop_Temp.skillStr[9] = Convert.ToString(item.Value);
					else if(item.Key == "ss11")
						gameData_zbshop_Temp.skillStr[10] = Convert.ToString(item.Value);
					else if(item.Key == "ss12")
						gameData_zbshop_Temp.skillStr[11] = Convert.ToString(item.Value);
					else if(item.Key == "ss13")
						gameData_zbshop_Temp.skillStr[12] = Convert.ToString(item.Value);
					else if(item.Key == "pingfen")
						gameData_zbshop_Temp.pingfen = Convert.ToString(item.Value);
				}
				GameDataManager.gameData_getzbshop.Add(gameData_zbshop_Temp);
			}
		}
		
		Order_getjifenzbShop(GameDataManager.GetUserId());
	}
	/// <summary>
	/// Second half of the zb shop chain; ShowTiejiangpuInfo is called only when currentIndex is 0
	/// or more, so a negative index only updates the data.
	/// </summary>
	public static void Res_getjifenzbShopRes(BestHTTP.SocketIO.Socket socket, BestHTTP.SocketIO.Packet packet, params object[] args) {
		HideServerBlock();
		if (args != null && args.Length > 0) {
			Dictionary<string, object> dictData = args[0] as Dictionary<string, object>;
			List<object> data = dictData["data"] as List<object>;
			
			GameDataManager.gameData_getjifenzbShop = new List<GameData_zbshop>(); //R.
			for(int counter = 0;counter < data.Count;counter ++){
				GameData_zbshop gameData_zbshop_Temp = new GameData_zbshop();//R.
				gameData_zbshop_Temp.skillStr = new string[13];
				foreach(var item in (data[counter] as Dictionary<string, object>)){
					if(item.Key == "price"){
						gameData_zbshop_Temp.price = Convert.ToInt32(item.Value);
					}else if(item.Key == "type"){
						gameData_zbshop_Temp.type = Convert.ToInt32(item.Value);
					}else if(item.Key == "name"){
						gameData_zbshop_Temp.name = Convert.ToString(item.Value);
					}else if(item.Key == "buwei"){
						gameData_zbshop_Temp.buwei = Convert.ToInt32(item.Value);
					}else if(item.Key == "tu"){
						gameData_zbshop_Temp.tu = Convert.ToString(item.Value);
					}else if(item.Key == "map"){
						gameData_zbshop_Temp.map = Convert.ToInt32(item.Value);
					}else if(item.Key == "rate"){
						gameData_zbshop_Temp.rate = Convert.ToInt32(item.Value);
					}else if(item.Key == "max"){
						gameData_zbshop_Temp.max = Convert.ToInt32(item.Value);
					}else if(item.Key == "min"){
						gameData_zbshop_Temp.min = Convert.ToInt32(item.Value);
					}else if(item.Key == "sellprice"){
						gameData_zbshop_Temp.sellprice = Convert.ToInt32(item.Value);
					}else if(item.Key == "needlv"){
						gameData_zbshop_Temp.needlv = Convert.ToInt32(item.Value);
					}else if(item.Key == "zbtypeid"){
						gameData_zbshop_Temp.zbtypeid = Convert.ToInt32(item.Value);
					}else if( item.Key == "zbbagid"){
						gameData_zbshop_Temp.zbbagid = Convert.ToInt32(item.Value);
					}else if(item.Key == "ss1")
						gameData_zbshop_Temp.skillStr[0] = Convert.ToString(item.Value);
					else if(item.Key == "ss2")
						gameData_zbshop_Temp.skillStr[1] = Convert.ToString(item.Value);
					else if(item.Key == "ss3")
						gameData_zbshop_Temp.skillStr[2] = Convert.ToString(item.Value);
					else if(item.Key == "ss4")
						gameData_zbshop_Temp.skillStr[3] = Convert.ToString(item.Value);
					else if(item.Key == "ss5")
						gameData_zbshop_Temp.skillStr[4] = Convert.ToString(item.Value);
					else if(item.Key == "ss6")
						gameData_zbshop_Temp.skillStr[5] = Convert.ToString(item.Value);
					else if(item.Key == "ss7")
						gameData_zbshop_Temp.skillStr[6] = Convert.ToString(item.Value);
					else if(item.Key == "ss8")
						gameData_zbshop_Temp.skillStr[7] = Convert.ToString(item.Value);
					else if(item.Key == "ss9")
						gameData_zbshop_Temp.skillStr[8] = Convert.ToString(item.Value);
					else if(item.Key == "ss10")
						gameData_zbshop_Temp.skillStr[9] = Convert.ToString(item.Value);
					else if(item.Key == "ss11")
						gameData_zbshop_Temp.skillStr[10] = Convert.ToString(item.Value);
					else if(item.Key == "ss12")
						gameData_zbshop_Temp.skillStr[11] = Convert.ToString(item.Value);
					else if(item.Key == "ss13")
						gameData_zbshop_Temp.skillStr[12] = Convert.ToString(item.Value);
					else if(item.Key == "pingfen")
						gameData_zbshop_Temp.pingfen = Convert.ToString(item.Value);
				}
				GameDataManager.gameData_getjifenzbShop.Add(gameData_zbshop_Temp);
			}
		}
		if(GamePlay_Panel.currentIndex >= 0){
			uiRoot.transform.Find("GamePlay_Panel").GetComponent<GamePlay_Panel>().ShowTiejiangpuInfo();
		}
		
	}
	/// <summary>
	/// success, zbbagid and price sit inside data, and the item itself in data.zb. On success
	/// currentIndex becomes -1 and role status is re-requested, which Res_updateroleinfo turns into
	/// ShowTiejiangpuInfo when the tiejiangpu panel is the first open one.
	/// </summary>
	public static void Res_buyzbRes(BestHTTP.SocketIO.Socket socket, BestHTTP.SocketIO.Packet packet, params object[] args) {
		HideServerBlock();
		GameDataManager.gameData_buyzb = new GameData_buyzb();
		GameDataManager.gameData_buyzb.zhuangbei.skillStr = new string[13];
		if (args != null && args.Length > 0) {
			Dictionary<string, object> dictData = args[0] as Dictionary<string, object>;
			Dictionary<string, object> data = dictData["data"] as Dictionary<string, object>;// {"data":{"success":true}}
			
			int success = Convert.ToInt32(data["success"]);
			if(success == 1){
				GameDataManager.gameData_buyzb.zbbagid = Convert.ToInt32(data["zbbagid"]);
				GameDataManager.gameData_buyzb.price = Convert.ToInt32(data["price"]);
				GameDataManager.gameData_buyzb.success = Convert.ToInt32(data["success"]);
				
				Dictionary<string, object> data_zhuangbei = data["zb"] as Dictionary<string, object>;
				GameDataManager.gameData_buyzb.zhuangbei.ID = Convert.ToInt32(data_zhuangbei["ID"]);
				GameDataManager.gameData_buyzb.zhuangbei.price = Convert.ToInt32(data_zhuangbei["price"]);
				GameDataManager.gameData_buyzb.zhuangbei.type = Convert.ToInt32(data_zhuangbei["type"]);
				GameDataManager.gameData_buyzb.zhuangbei.skillStr[0] = Convert.ToString(data_zhuangbei["ss1"]);
				GameDataManager.gameData_buyzb.zhuangbei.skillStr[1] = Convert.ToString(data_zhuangbei["ss2"]);
				GameDataManager.gameData_buyzb.zhuangbei.skillStr[2] = Convert.ToString(data_zhuangbei["ss3"]);
				GameDataManager.gameData_buyzb.zhuangbei.skillStr[3] = Convert.ToString(data_zhuangbei["ss4"]);
				GameDataManager.gameData_buyzb.zhuangbei.skillStr[4] = Convert.ToString(data_zhuangbei["ss5"]);
				GameDataManager.gameData_buyzb.zhuangbei.skillStr[5] = Convert.ToString(data_zhuangbei["ss6"]);
				GameDataManager.gameData_buyzb.zhuangbei.skillStr[6] = Convert.ToString(data_zhuangbei["ss7"]);
				GameDataManager.gameData_buyzb.zhuangbei.skillStr[7] = Convert.ToString(data_zhuangbei["ss8"]);
				GameDataManager.gameData_buyzb.zhuangbei.skillStr[8] = Convert.ToString(data_zhuangbei["ss9"]);
				GameDataManager.gameData_buyzb.zhuangbei.skillStr[9] = Convert.ToString(data_zhuangbei["ss10"]);
				GameDataManager.gameData_buyzb.zhuangbei.skillStr[10] = Convert.ToString(data_zhuangbei["ss11"]);
				GameDataManager.gameData_buyzb.zhuangbei.skillStr[11] = Convert.ToString(data_zhuangbei["ss12"]);
				GameDataManager.gameData_buyzb.zhuangbei.skillStr[12] = Convert.ToString(data_zhuangbei["ss13"]);
				
				GamePlay_Panel.ShowPopInfo("购买成功");	
				
				GamePlay_Panel.currentIndex = -1;
				Order_getrolestatus(GameDataManager.GetUserId());
			}else if(success == 0){
				GamePlay_Panel.ShowPopInfo(Convert.ToString(data["err"]));	
			}
			
		}
		
	}
	/// <summary>
	/// Same as Res_buyzbRes but stores into gameData_buyzbjifen and sets currentIndex to -2.
	/// </summary>
	public static void Res_buyzbjifenRes(BestHTTP.SocketIO.Socket socket, BestHTTP.SocketIO.Packet packet, params object[] args) {
		HideServerBlock();
		GameDataManager.gameData_buyzbjifen = new GameData_buyzb();
		GameDataManager.gameData_buyzbjifen.zhuangbei.skillStr = new string[13];
		if (args != null && args.Length > 0) {
			Dictionary<string, object> dictData = args[0] as Dictionary<string, object>;
			Dictionary<string, object> data = dictData["data"] as Dictionary<string, object>;// {"data":{"success":true}}
			
			int success = Convert.ToInt32(data["success"]);
			if(success == 1){
				GameDataManager.gameData_buyzbjifen.zbbagid = Convert.ToInt32(data["zbbagid"]);
				GameDataManager.gameData_buyzbjifen.price = Convert.ToInt32(data["price"]);
				GameDataManager.gameData_buyzbjifen.success = Convert.ToInt32(data["success"]);
				
				Dictionary<string, object> data_zhuangbei = data["zb"] as Dictionary<string, object>;
				GameDataManager.gameData_buyzbjifen.zhuangbei.ID = Convert.ToInt32(data_zhuangbei["ID"]);
				GameDataManager.gameData_buyzbjifen.zhuangbei.price = Convert.ToInt32(data_zhuangbei["price"]);
				GameDataManager.gameData_buyzbjifen.zhuangbei.type = Convert.ToInt32(data_zhuangbei["type"]);
				GameDataManager.gameData_buyzbjifen.zhuangbei.skillStr[0] = Convert.ToString(data_zhuangbei["ss1"]);
				GameDataManager.gameData_buyzbjifen.zhuangbei.skillStr[1] = Convert.ToString(data_zhuangbei["ss2"]);
				GameDataManager.gameData_buyzbjifen.zhuangbei.skillStr[2] = Convert.ToString(data_zhuangbei["ss3"]);
				GameDataManager.gameData_buyzbjifen.zhuangbei.skillStr[3] = Convert.ToString(data_zhuangbei["ss4"]);
				GameDataManager.gameData_buyzbjifen.zhuangbei.skillStr[4] = Convert.ToString(data_zhuangbei["ss5"]);
				GameDataManager.gameData_buyzbjifen.zhuangbei.skillStr[5] = Convert.ToString(data_zhuangbei["ss6"]);
				GameDataManager.gameData_buyzbjifen.zhuangbei.skillStr[6] = Convert.ToString(data_zhuangbei["ss7"]);
				GameDataManager.gameData_buyzbjifen.zhuangbei.skillStr[7] = Convert.ToString(data_zhuangbei["ss8"]);
				GameDataManager.gameData_buyzbjifen.zhuangbei.skillStr[8] = Convert.ToString(data_zhuangbei["ss9"]);
				GameDataManager.gameData_buyzbjifen.zhuangbei.skillStr[9] = Convert.ToString(data_zhuangbei["ss10"]);
				GameDataManager.gameData_buyzbjifen.zhuangbei.skillStr[10] = Convert.ToString(data_zhuangbei["ss11"]);
				GameDataManager.gameData_buyzbjifen.zhuangbei.skillStr[11] = Convert.ToString(data_zhuangbei["ss12"]);
				GameDataManager.gameData_buyzbjifen.zhuangbei.skillStr[12] = Convert.ToString(data_zhuangbei["ss13"]);
				
				GamePlay_Panel.ShowPopInfo("购买成功");	
				
				GamePlay_Panel.currentIndex = -2;
				Order_getrolestatus(GameDataManager.GetUserId());
			}else if(success == 0){
				GamePlay_Panel.ShowPopInfo(Convert.ToString(data["err"]));	
			}
			
		}
		
	}

	/// <summary>
	/// success and err are at the top level, the item under data.jiangli_zb. The record and its
	/// 13-slot skill array are created first; success is stored only after all fields are read, and
	/// role status is then re-requested.
	/// </summary>
	public static void Res_chouzbRes(BestHTTP.SocketIO.Socket socket, BestHTTP.SocketIO.Packet packet, params object[] args) {
		HideServerBlock();
		GameDataManager.gameData_chouzb = new GameData_chouzb();
		GameDataManager.gameData_chouzb.jiangli_zb = new GameData_chouzb_zb();
		GameDataManager.gameData_chouzb.jiangli_zb.skillStr = new string[13];
		if (args != null && args.Length > 0) {
			Dictionary<string, object> dictData = args[0] as Dictionary<string, object>;
			
			int success = Convert.ToInt32(dictData["success"]);
			if(success == 1){
				Dictionary<string, object> data_zb = (dictData["data"] as Dictionary<string, object>)["jiangli_zb"] as Dictionary<string, object>;
				GameDataManager.gameData_chouzb.jiangli_zb.ID = Convert.ToInt32(data_zb["ID"]);
				GameDataManager.gameData_chouzb.jiangli_zb.type = Convert.ToInt32(data_zb["type"]);
				GameDataManager.gameData_chouzb.jiangli_zb.zbbagid = Convert.ToInt32(data_zb["zbbagid"]);
				GameDataManager.gameData_chouzb.jiangli_zb.name = Convert.ToString(data_zb["name"]);
				GameDataManager.gameData_chouzb.jiangli_zb.buwei = Convert.ToInt32(data_zb["buwei"]);
				GameDataManager.gameData_chouzb.jiangli_zb.tu = Convert.ToString(data_zb["tu"]);
				GameDataManager.gameData_chouzb.jiangli_zb.needlv = Convert.ToInt32(data_zb["needlv"]);
				GameDataManager.gameData_chouzb.jiangli_zb.sellprice = Convert.ToInt32(data_zb["sellprice"]);
				GameDataManager.gameData_chouzb.jiangli_zb.map = Convert.ToInt32(data_zb["map"]);
				GameDataManager.gameData_chouzb.jiangli_zb.story = Convert.ToString(data_zb["story"]);
				GameDataManager.gameData_chouzb.jiangli_zb.skillStr[0] = Convert.ToString(data_zb["ss1"]);
				GameDataManager.gameData_chouzb.jiangli_zb.skillStr[1] = Convert.ToString(data_zb["ss2"]);
				GameDataManager.gameData_chouzb.jiangli_zb.skillStr[2] = Convert.ToString(data_zb["ss3"]);
				GameDataManager.gameData_chouzb.jiangli_zb.skillStr[3] = Convert.ToString(data_zb["ss4"]);
				GameDataManager.gameData_chouzb.jiangli_zb.skillStr[4] = Convert.ToString(data_zb["ss5"]);
				GameDataManager.gameData_chouzb.jiangli_zb.skillStr[5] = Convert.ToString(data_zb["ss6"]);
				GameDataManager.gameData_chouzb.jiangli_zb.skillStr[6] = Convert.ToString(data_zb["ss7"]);
				GameDataManager.gameData_chouzb.jiangli_zb.skillStr[7] = Convert.ToString(data_zb["ss8"]);
				GameDataManager.gameData_chouzb.jiangli_zb.skillStr[8] = Convert.ToString(data_zb["ss9"]);
				GameDataManager.gameData_chouzb.jiangli_zb.skillStr[9] = Convert.ToString(data_zb["ss10"]);
				GameDataManager.gameData_chouzb.jiangli_zb.skillStr[10] = Convert.ToString(data_zb["ss11"]);
				GameDataManager.gameData_chouzb.jiangli_zb.skillStr[11] = Convert.ToString(data_zb["ss12"]);
				GameDataManager.gameData_chouzb.jiangli_zb.skillStr[12] = Convert.ToString(data_zb["ss13"]);
				
				GameDataManager.gameData_chouzb.success = success;
				Order_getrolestatus(GameDataManager.GetUserId());
				
			}else if(success == 0){
				GamePlay_Panel.ShowPopInfo(Convert.ToString(dictData["err"]));	
			}
			
		}
		
	}
	//job_rank


	public static void Res_rankpkRes(BestHTTP.SocketIO.Socket socket, BestHTTP.SocketIO.Packet packet, params object[] args) {
		// Builds gameData_rankpk.player from a list of player dictionaries, each with up to six zb
		// entries placed by buwei, then chains into Order_ranklv; the leaderboard is shown only
		// from the ranklv reply.
		HideServerBlock();
		if (args != null && args.Length > 0) {
			Dictionary<string, object> dictData = args[0] as Dictionary<string, object>;
			List<object> data = dictData["data"] as List<object>;
			GameDataManager.gameData_rankpk = new GameData_rank();//R.
			GameDataManager.gameData_rankpk.player = new List<GameData_rank_player>();
			for(int counter = 0;counter < data.Count;counter ++){
				Dictionary<string, object> dataTemp = data[counter] as Dictionary<string, object>;
				GameData_rank_player gameData_rank_player_Temp = new GameData_rank_player();//R.
				// Every player starts with six slots holding 13-entry skill arrays, so a slot with
				// no entry in the reply still has an array to read.
				gameData_rank_player_Temp.zb = new GameData_zbbag[6];
				for(int counterGear = 0;counterGear < gameData_rank_player_Temp.zb.Length;counterGear ++){
					gameData_rank_player_Temp.zb[counterGear].skillStr = new string[13];
				}
				// name starts empty so that a player dictionary without a name, or a null entry,
				// is dropped by the check after the loop.
				gameData_rank_player_Temp.name = "";
				if(dataTemp != null)
					foreach(var item in dataTemp){
						if(item.Key == "ID"){
							gameData_rank_player_Temp.ID = Convert.ToInt32(item.Value);
						}else if(item.Key == "exp"){
							// exp, coin, diamond, points and zhanli are read as Int64, while
							// leichong is read as Int32.
							gameData_rank_player_Temp.exp = Convert.ToInt64(item.Value);
						}else if(item.Key == "lv"){
							gameData_rank_player_Temp.lv = Convert.ToInt32(item.Value);
						}else if(item.Key == "name"){
							gameData_rank_player_Temp.name = Convert.ToString(item.Value);
						}else if(item.Key == "coin"){
							gameData_rank_player_Temp.coin = Convert.ToInt64(item.Value);
						}else if(item.Key == "diamond"){
							gameData_rank_player_Temp.diamond = Convert.ToInt64(item.Value);
						}else if(item.Key == "points"){
							gameData_rank_player_Temp.points = Convert.ToInt64(item.Value);
						}else if(item.Key == "leichong"){
							gameData_rank_player_Temp.leichong = Convert.ToInt32(item.Value);
						}else if(item.Key == "zhanli"){
							gameData_rank_player_Temp.zhanli = Convert.ToInt64(item.Value);
						}else if(item.Key == "pass"){
							gameData_rank_player_Temp.pass = Convert.ToString(item.Value);
						}else if(item.Key == "wulis"){
							gameData_rank_player_Temp.wulis= Convert.ToString(item.Value);
						}else if(item.Key == "minjies"){
							gameData_rank_player_Temp.minjies = Convert.ToString(item.Value);
						}else if(item.Key == "dinglis"){
							gameData_rank_player_Temp.dinglis= Convert.ToString(item.Value);
						}else if(item.Key == "tizhis"){
							gameData_rank_player_Temp.tizhis = Convert.ToString(item.Value);
						}else if(item.Key == "gongjis"){
							gameData_rank_player_Temp.gongjis= Convert.ToString(item.Value);
						}else if(item.Key == "mingzhongs"){
							gameData_rank_player_Temp.mingzhongs = Convert.ToString(item.Value);
						}else if(item.Key == "qixues"){
							gameData_rank_player_Temp.qixues= Convert.ToString(item.Value);
						}else if(item.Key == "fangyus"){
							gameData_rank_player_Temp.fangyus = Convert.ToString(item.Value);
						}else if(item.Key == "shanbis"){
							gameData_rank_player_Temp.shanbis = Convert.ToString(item.Value);
						}else if(item.Key == "baojis"){
							gameData_rank_player_Temp.baojis= Convert.ToString(item.Value);
						}else if(item.Key == "jianrens"){
							gameData_rank_player_Temp.jianrens= Convert.ToString(item.Value);
						}else if(item.Key == "falis"){
							gameData_rank_player_Temp.falis = Convert.ToString(item.Value);
						}else if(item.Key == "zb"){
							List<object> dataZb = item.Value as List<object>;
							for(int counterZb = 0;counterZb < dataZb.Count;counterZb ++){
								Dictionary<string, object> dataTempZb = dataZb[counterZb] as Dictionary<string, object>;
								GameData_zbbag data_zb = new GameData_zbbag();//R.
								data_zb.skillStr = new string[13];
								if(dataTempZb != null){
									foreach(var item_zb in dataTempZb){
										if(item_zb.Key == "buwei"){
											data_zb.buwei = Convert.ToInt32(item_zb.Value);
										}else if (item_zb.Key == "type"){
											data_zb.type = Convert.ToInt32(item_zb.Value);
										}else if(item_zb.Key == "lv"){
											data_zb.lv = Convert.ToInt32(item_zb.Value);
										}else if(item_zb.Key == "fumo"){
											data_zb.fumo = Convert.ToInt32(item_zb.Value);
										}else if(item_zb.Key == "name"){
											data_zb.name = Convert.ToString(item_zb.Value);
										}else if(item_zb.Key == "tu"){
											data_zb.tu = Convert.ToString(item_zb.Value);
										}else if(item_zb.Key == "map"){
											data_zb.map = Convert.ToInt32(item_zb.Value);
										}else if(item_zb.Key == "rate"){
											data_zb.rate = Convert.ToInt32(item_zb.Value);
										}else if(item_zb.Key == "max"){
											data_zb.max = Convert.ToInt32(item_zb.Value);
										}else if(item_zb.Key == "min"){
											data_zb.min = Convert.ToInt32(item_zb.Value);
										}else if(item_zb.Key == "sellprice"){
											data_zb.sellprice = Convert.ToInt32(item_zb.Value);
										}else if(item_zb.Key == "needlv"){
											data_zb.needlv = Convert.ToInt32(item_zb.Value);
										}else if(item_zb.Key == "zbtypeid"){
											data_zb.zbtypeid = Convert.ToInt32(item_zb.Value);
										}else if( item_zb.Key == "zbbagid"){
											data_zb.zbbagid = Convert.ToInt32(item_zb.Value);
										}else if( item_zb.Key == "kong1"){
											data_zb.kong1 = Convert.ToInt32(item_zb.Value);
										}else if( item_zb.Key == "kong2"){
											data_zb.kong2 = Convert.ToInt32(item_zb.Value);
										}else if( item_zb.Key == "kong3"){
											data_zb.kong3 = Convert.ToInt32(item_zb.Value);
										}else if(item_zb.Key == "ss1")
											data_zb.skillStr[0] = Convert.ToString(item_zb.Value);
										else if(item_zb.Key == "ss2")
											data_zb.skillStr[1] = Convert.ToString(item_zb.Value);
										else if(item_zb.Key == "ss3")
											data_zb.skillStr[2] = Convert.ToString(item_zb.Value);
										else if(item_zb.Key == "ss4")
											data_zb.skillStr[3] = Convert.ToString(item_zb.Value);
										else if(item_zb.Key == "ss5")
											data_zb.skillStr[4] = Convert.ToString(item_zb.Value);
										else if(item_zb.Key == "ss6")
											data_zb.skillStr[5] = Convert.ToString(item_zb.Value);
										else if(item_zb.Key == "ss7")
											data_zb.skillStr[6] = Convert.ToString(item_zb.Value);
										else if(item_zb.Key == "ss8")
											data_zb.skillStr[7] = Convert.ToString(item_zb.Value);
										else if(item_zb.Key == "ss9")
											data_zb.skillStr[8] = Convert.ToString(item_zb.Value);
										else if(item_zb.Key == "ss10")
											data_zb.skillStr[9] = Convert.ToString(item_zb.Value);
										else if(item_zb.Key == "ss11")
											data_zb.skillStr[10] = Convert.ToString(item_zb.Value);
										else if(item_zb.Key == "ss12")
											data_zb.skillStr[11] = Convert.ToString(item_zb.Value);
										else if(item_zb.Key == "ss13")
											data_zb.skillStr[12] = Convert.ToString(item_zb.Value);
										
									}
									// The slot is buwei minus one, so buwei 4 goes to index 3.
									// buwei must be 1 to 6 or the index falls outside the six-slot
									// array and throws IndexOutOfRangeException; a later entry
									// with the same buwei overwrites the earlier one.
									gameData_rank_player_Temp.zb[data_zb.buwei - 1] = data_zb;
								}
							}
						}
					}
				// Only named players are kept, so a player's index in this list differs from its
				// index in the reply once entries are skipped.
				if(gameData_rank_player_Temp.name != null && gameData_rank_player_Temp.name != ""){
					GameDataManager.gameData_rankpk.player.Add(gameData_rank_player_Temp);
					
					// For each of the six slots the 13 strings are copied out first, the stored
					// player's slot gets a new array and is then set from the built slot, and the
					// copied strings are written into that slot's array, so the stored slot ends
					// with the same 13 strings as the built one.
					int indexPlayer = GameDataManager.gameData_rankpk.player.Count - 1;
					for(int counter_zb = 0;counter_zb < 6;counter_zb ++){
						string[] skillStr_TEMP = new string[13];
						for(int counter_zb_skillStr = 0;counter_zb_skillStr < 13;counter_zb_skillStr ++){
							skillStr_TEMP[counter_zb_skillStr] = gameData_rank_player_Temp.zb[counter_zb].skillStr[counter_zb_skillStr];
						}
						GameDataManager.gameData_rankpk.player[indexPlayer].zb[counter_zb].skillStr = new string[13];
						GameDataManager.gameData_rankpk.player[indexPlayer].zb[counter_zb] = gameData_rank_player_Temp.zb[counter_zb];
						for(int counter_zb_skillStr = 0;counter_zb_skillStr < 13;counter_zb_skillStr ++){
							GameDataManager.gameData_rankpk.player[indexPlayer].zb[counter_zb].skillStr[counter_zb_skillStr] = skillStr_TEMP[counter_zb_skillStr];
						}
					}
				}
			}
			// Sent only when a payload arrived; without one, neither the second list nor the
			// leaderboard follows.
			Order_ranklv(GameDataManager.GetUserId());
		}
	}

	/// <summary>
	/// Same decoding as Res_rankpkRes into gameData_ranklv; as the last step of the ranking chain
	/// it calls ShowLeaderboard, which then has both lists.
	/// </summary>
	public static void Res_ranklvRes(BestHTTP.SocketIO.Socket socket, BestHTTP.SocketIO.Packet packet, params object[] args) {
		HideServerBlock();
		if (args != null && args.Length > 0) {
			Dictionary<string, object> dictData = args[0] as Dictionary<string, object>;
			List<object> data = dictData["data"] as List<object>;
			GameDataManager.gameData_ranklv = new GameData_rank();//R.
			GameDataManager.gameData_ranklv.player = new List<GameData_rank_player>();
			for(int counter = 0;counter < data.Count;counter ++){
				Dictionary<string, object> dataTemp = data[counter] as Dictionary<string, object>;
				GameData_rank_player gameData_rank_player_Temp = new GameData_rank_player();//R.
				gameData_rank_player_Temp.zb = new GameData_zbbag[6];
				for(int counterGear = 0;counterGear < gameData_rank_player_Temp.zb.Length;counterGear ++){
					gameData_rank_player_Temp.zb[counterGear].skillStr = new string[13];
				}
				gameData_rank_player_Temp.name = "";
				if(dataTemp != null)
					foreach(var item in dataTemp){
						if(item.Key == "ID"){
							gameData_rank_player_Temp.ID = Convert.ToInt32(item.Value);
						}else if(item.Key == "exp"){
							gameData_rank_player_Temp.exp = Convert.ToInt64(item.Value);
						}else if(item.Key == "lv"){
							gameData_rank_player_Temp.lv = Convert.ToInt32(item.Value);
						}else if(item.Key == "name"){
							gameData_rank_player_Temp.name = Convert.ToString(item.Value);
						}else if(item.Key == "coin"){
							gameData_rank_player_Temp.coin = Convert.ToInt64(item.Value);
						}else if(item.Key == "diamond"){
							gameData_rank_player_Temp.diamond = Convert.ToInt64(item.Value);
						}else if(item.Key == "points"){
							gameData_rank_player_Temp.points = Convert.ToInt64(item.Value);
						}else if(item.Key == "leichong"){
							gameData_rank_player_Temp.leichong = Convert.ToInt32(item.Value);
						}else if(item.Key == "zhanli"){
							gameData_rank_player_Temp.zhanli = Convert.ToInt64(item.Value);
						}else if(item.Key == "pass"){
							gameData_rank_player_Temp.pass = Convert.ToString(item.Value);
						}else if(item.Key == "wulis"){
							gameData_rank_player_Temp.wulis= Convert.ToString(item.Value);
						}else if(item.Key == "minjies"){
							gameData_rank_player_Temp.minjies = Convert.ToString(item.Value);
						}else if(item.Key == "dinglis"){
							gameData_rank_player_Temp.dinglis= Convert.ToString(item.Value);
						}else if(item.Key == "tizhis"){
							gameData_rank_player_Temp.tizhis = Convert.ToString(item.Value);
						}else if(item.Key == "gongjis"){
							gameData_rank_player_Temp.gongjis= Convert.ToString(item.Value);
						}else if(item.Key == "mingzhongs"){
							gameData_rank_player_Temp.mingzhongs = Convert.ToString(item.Value);
						}else if(item.Key == "qixues"){
							gameData_rank_player_Temp.qixues= Convert.ToString(item.Value);
						}else if(item.Key == "fangyus"){
							gameData_rank_player_Temp.fangyus = Convert.ToString(item.Value);
						}else if(item.Key == "shanbis"){
							gameData_rank_player_Temp.shanbis = Convert.ToString(item.Value);
						}else if(item.Key == "baojis"){
							gameData_rank_player_Temp.baojis= Convert.ToString(item.Value);
						}else if(item.Key == "jianrens"){
							gameData_rank_player_Temp.jianrens= Convert.ToString(item.Value);
						}else if(item.Key == "falis"){
							gameData_rank_player_Temp.falis = Convert.ToString(item.Value);
						}else if(item.Key == "zb"){
							List<object> dataZb = item.Value as List<object>;
							for(int counterZb = 0;counterZb < dataZb.Count;counterZb ++){
								Dictionary<string, object> dataTempZb = dataZb[counterZb] as Dictionary<string, object>;
								GameData_zbbag data_zb = new GameData_zbbag();//R.
								data_zb.skillStr = new string[13];
								if(dataTempZb != null){
									foreach(var item_zb in dataTempZb){
										if(item_zb.Key == "buwei"){
											data_zb.buwei = Convert.ToInt32(item_zb.Value);
										}else if (item_zb.Key == "type"){
											data_zb.type = Convert.ToInt32(item_zb.Value);
										}else if(item_zb.Key == "lv"){
											data_zb.lv = Convert.ToInt32(item_zb.Value);
										}else if(item_zb.Key == "fumo"){
											data_zb.fumo = Convert.ToInt32(item_zb.Value);
										}else if(item_zb.Key == "name"){
											data_zb.name = Convert.ToString(item_zb.Value);
										}else if(item_zb.Key == "tu"){
											data_zb.tu = Convert.ToString(item_zb.Value);
										}else if(item_zb.Key == "map"){
											data_zb.map = Convert.ToInt32(item_zb.Value);
										}else if(item_zb.Key == "rate"){
											data_zb.rate = Convert.ToInt32(item_zb.Value);
										}else if(item_zb.Key == "max"){
											data_zb.max = Convert.ToInt32(item_zb.Value);
										}else if(item_zb.Key == "min"){
											data_zb.min = Convert.ToInt32(item_zb.Value);
										}else if(item_zb.Key == "sellprice"){
											data_zb.sellprice = Convert.ToInt32(item_zb.Value);
										}else if(item_zb.Key == "needlv"){
											data_zb.needlv = Convert.ToInt32(item_zb.Value);
										}else if(item_zb.Key == "zbtypeid"){
											data_zb.zbtypeid = Convert.ToInt32(item_zb.Value);
										}else if( item_zb.Key == "zbbagid"){
											data_zb.zbbagid = Convert.ToInt32(item_zb.Value);
										}else if( item_zb.Key == "kong1"){
											data_zb.kong1 = Convert.ToInt32(item_zb.Value);
										}else if( item_zb.Key == "kong2"){
											data_zb.kong2 = Convert.ToInt32(item_zb.Value);
										}else if( item_zb.Key == "kong3"){
											data_zb.kong3 = Convert.ToInt32(item_zb.Value);
										}else if(item_zb.Key == "ss1")
											data_zb.skillStr[0] = Convert.ToString(item_zb.Value);
										else if(item_zb.Key == "ss2")
											data_zb.skillStr[1] = Convert.ToString(item_zb.Value);
										else if(item_zb.Key == "ss3")
											data_zb.skillStr[2] = Convert.ToString(item_zb.Value);
										else if(item_zb.Key == "ss4")
											data_zb.skillStr[3] = Convert.ToString(item_zb.Value);
										else if(item_zb.Key == "ss5")
											data_zb.skillStr[4] = Convert.ToString(item_zb.Value);
										else if(item_zb.Key == "ss6")
											data_zb.skillStr[5] = Convert.ToString(item_zb.Value);
										else if(item_zb.Key == "ss7")
											data_zb.skillStr[6] = Convert.ToString(item_zb.Value);
										else if(item_zb.Key == "ss8")
											data_zb.skillStr[7] = Convert.ToString(item_zb.Value);
										else if(item_zb.Key == "ss9")
											data_zb.skillStr[8] = Convert.ToString(item_zb.Value);
										else if(item_zb.Key == "ss10")
											data_zb.skillStr[9] = Convert.ToString(item_zb.Value);
										else if(item_zb.Key == "ss11")
											data_zb.skillStr[10] = Convert.ToString(item_zb.Value);
										else if(item_zb.Key == "ss12")
											data_zb.skillStr[11] = Convert.ToString(item_zb.Value);
										else if(item_zb.Key == "ss13")
											data_zb.skillStr[12] = Convert.ToString(item_zb.Value);
										
									}
									gameData_rank_player_Temp.zb[data_zb.buwei - 1] = data_zb;
								}
							}
						}
					}
				if(gameData_rank_player_Temp.name != null && gameData_rank_player_Temp.name != ""){
					GameDataManager.gameData_ranklv.player.Add(gameData_rank_player_Temp);
					
					int indexPlayer = GameDataManager.gameData_ranklv.player.Count - 1;
					for(int counter_zb = 0;counter_zb < 6;counter_zb ++){
						string[] skillStr_TEMP = new string[13];
						for(int counter_zb_skillStr = 0;counter_zb_skillStr < 13;counter_zb_skillStr ++){
							skillStr_TEMP[counter_zb_skillStr] = gameData_rank_player_Temp.zb[counter_zb].skillStr[counter_zb_skillStr];
						}
						GameDataManager.gameData_ranklv.player[indexPlayer].zb[counter_zb].skillStr = new string[13];
						GameDataManager.gameData_ranklv.player[indexPlayer].zb[counter_zb] = gameData_rank_player_Temp.zb[counter_zb];
						for(int counter_zb_skillStr = 0;counter_zb_skillStr < 13;counter_zb_skillStr ++){
							GameDataManager.gameData_ranklv.player[indexPlayer].zb[counter_zb].skillStr[counter_zb_skillStr] = skillStr_TEMP[counter_zb_skillStr];
						}
					}
				}
			}
			
			uiRoot.transform.Find("GamePlay_Panel").GetComponent<GamePlay_Panel>().ShowLeaderboard();
		}
	}

	/// <summary>
	/// Rebuilds gameData_getmissions, then acts on currentIndex: 0 or more opens the reward view,
	/// and -1, which Res_donemissionRes sets before re-requesting, marks a completion. Other
	/// negative values only store the list.
	/// </summary>
	public static void Res_getmissionsRes(BestHTTP.SocketIO.Socket socket, BestHTTP.SocketIO.Packet packet, params object[] args) {
		HideServerBlock();
		GameDataManager.gameData_getmissions = new List<GameData_getmission>();
		if (args != null && args.Length > 0) {
			Dictionary<string, object> dictData = args[0] as Dictionary<string, object>;
			List<object> data = dictData["data"] as List<object>;
			
			for(int counter = 0;counter < data.Count;counter ++){
				GameData_getmission gameData_getmission_Temp = new GameData_getmission();//R.
				foreach(var item in (data[counter] as Dictionary<string, object>)){
					if(item.Key == "ID"){
						gameData_getmission_Temp.ID = Convert.ToInt32(item.Value);
					}else if(item.Key == "title"){
						gameData_getmission_Temp.title = Convert.ToString(item.Value);
					}else if(item.Key == "name"){
						gameData_getmission_Temp.name = Convert.ToString(item.Value);
					}else if(item.Key == "des"){
						gameData_getmission_Temp.des = Convert.ToString(item.Value);
					}else if(item.Key == "done"){
						gameData_getmission_Temp.done = Convert.ToBoolean(item.Value);
					}else if(item.Key == "tu"){
						gameData_getmission_Temp.tu = Convert.ToString(item.Value);
					}
				}
				
				GameDataManager.gameData_getmissions.Add(gameData_getmission_Temp);
			}
			
			if(GamePlay_Panel.currentIndex >= 0){
				uiRoot.transform.Find("GamePlay_Panel").GetComponent<GamePlay_Panel>().ShowReward();
			}else if(GamePlay_Panel.currentIndex == -1){
				// Set to 9 before the completion is shown, so a later missions reply takes the
				// ShowReward branch instead of repeating the completion handling.
				GamePlay_Panel.currentIndex = 9;
				// Reads the record Res_donemissionRes filled; success 1 shows a popup, adds des to
				// Buluo_RewardNews_Label and refreshes the open reward panel, which must exist
				// under uiRoot.
				if(GameDataManager.gameData_donemission.success == 1){
					GamePlay_Panel.ShowPopInfo("任务完成");	
					Buluo_RewardNews_Label.AddText(GameDataManager.gameData_donemission.des);
					
					uiRoot.transform.Find("Panel_ui_10_reward(Clone)").GetComponent<Panel_ui_10_reward>().RefreshScrollViewElements();
				}
				
			}
		}
	}
	/// <summary>
	/// Replaces gameData_donemission first. On success des and success are stored and missions are
	/// reloaded with currentIndex -1; on failure err is shown as a popup and added to
	/// Buluo_RewardNews_Label.
	/// </summary>
	public static void Res_donemissionRes(BestHTTP.SocketIO.Socket socket, BestHTTP.SocketIO.Packet packet, params object[] args) {
		HideServerBlock();
		GameDataManager.gameData_donemission = new GameData_donemission();
		
		if (args != null && args.Length > 0) {
			Dictionary<string, object> dictData = args[0] as Dictionary<string, object>;
			Dictionary<string, object> data = dictData["data"] as Dictionary<string, object>;
			
			int success = Convert.ToInt32(data["success"]);
			if(success == 1){
				GameDataManager.gameData_donemission.des = Convert.ToString(data["des"]);
				GameDataManager.gameData_donemission.success = success; 
				GamePlay_Panel.currentIndex = -1;
				Order_getmissions(GameDataManager.GetUserId());
				
			}else if(success == 0){
				GameDataManager.gameData_donemission.err = Convert.ToString(data["err"]);
				GamePlay_Panel.ShowPopInfo(GameDataManager.gameData_donemission.err);
				
				Buluo_RewardNews_Label.AddText(GameDataManager.gameData_donemission.err);
			}
		}
		
	}
	/// <summary>
	/// Passes the data value, converted to a string, to the scrolling news display; nothing is
	/// stored in GameDataManager.
	/// </summary>
	public static void Res_news(BestHTTP.SocketIO.Socket socket, BestHTTP.SocketIO.Packet packet, params object[] args) {
		HideServerBlock();
		if (args != null && args.Length > 0) {
			Dictionary<string, object> dictData = args[0] as Dictionary<string, object>;
			GamePlay_Panel.ShowPopScrollNews(Convert.ToString(dictData["data"]));
			//{"data":""}
		}
	}


	//job_kuangBattle
	public static void Res_gongcheng(BestHTTP.SocketIO.Socket socket, BestHTTP.SocketIO.Packet packet, params object[] args) {
		// Decodes a battle for the kuangBattle panel into gameData_kuangBattle with the same init
		// and zhandou layout as the daguai reply but no reward section. A failure shows err; a
		// success sets Panel_ui_14_kuangBattle.isInBattle before decoding.
		HideServerBlock();
		if (args != null && args.Length > 0) {
			Dictionary<string, object> dictData = args[0] as Dictionary<string, object>;// {"data":{"success":false}}
			Dictionary<string, object> data = dictData["data"] as Dictionary<string, object>;
			bool success = Convert.ToBoolean(data["success"]);
			if(!success){
				GameDataManager.gameData_kuangBattle = new GameData_kuangBattle();
				GameDataManager.gameData_kuangBattle.success = false;
				GamePlay_Panel.ShowPopInfo(Convert.ToString(data["err"]));
			}else if(success){
				Panel_ui_14_kuangBattle.isInBattle = true;
				
				List<object> data_init = data["init"] as List<object>;
				List<object> data_zhandou = data["zhandou"] as List<object>;
				int g_win = Convert.ToInt32(data["g_win"]);
				
				GameDataManager.gameData_kuangBattle = new GameData_kuangBattle();//R.
				GameDataManager.gameData_kuangBattle.g_win = g_win;
				GameDataManager.gameData_kuangBattle.success = success;
				//data["init"]
				for(int counter = 0;counter < data_init.Count;counter ++){
					foreach(var item_init in data_init[counter] as Dictionary<string, object>){
						if(counter == 0){//me
							if(item_init.Key == "hp"){
								GameDataManager.gameData_kuangBattle.init_me_hp = Convert.ToInt32(item_init.Value);
							}else if(item_init.Key == "mp"){
								GameDataManager.gameData_kuangBattle.init_me_mp =  Convert.ToInt32(item_init.Value);
							}
						}else if(counter == 1){//guai
							if(item_init.Key == "hp"){
								GameDataManager.gameData_kuangBattle.init_guai_hp =  Convert.ToInt32(item_init.Value);
							}else if(item_init.Key == "mp"){
								GameDataManager.gameData_kuangBattle.init_guai_mp =  Convert.ToInt32(item_init.Value);
							}else if(item_init.Key == "exp"){
								GameDataManager.gameData_kuangBattle.init_guai_exp =  Convert.ToInt32(item_init.Value);
							}else if(item_init.Key == "map"){
								GameDataManager.gameData_kuangBattle.init_guai_map =  Convert.ToInt32(item_init.Value);
							}else if(item_init.Key == "name"){
								GameDataManager.gameData_kuangBattle.init_guai_name =  Convert.ToString(item_init.Value);
							}else if(item_init.Key == "tu"){
								GameDataManager.gameData_kuangBattle.init_guai_tu =  Convert.ToString(item_init.Value);
							}
						}
					}
				}
				
				//data["zhandou"]
				GameDataManager.gameData_kuangBattle.zhandou = new List<GameData_daguai_zhandou>();
				for(int counter = 0;counter < data_zhandou.Count;counter ++){
					GameData_daguai_zhandou gameData_daguai_zhandou_Temp = new GameData_daguai_zhandou();//R.
					foreach(var item_zhandou in data_zhandou[counter] as Dictionary<string, object>){
						if(item_zhandou.Key == "jineng"){//jineng
							Dictionary<string, object> data_jineng = item_zhandou.Value as Dictionary<string, object>;
							gameData_daguai_zhandou_Temp.jineng_id = Convert.ToString(data_jineng["id"]);
							gameData_daguai_zhandou_Temp.jineng_name = Convert.ToString(data_jineng["name"]);
							gameData_daguai_zhandou_Temp.jineng_level = Convert.ToString(data_jineng["level"]);
							gameData_daguai_zhandou_Temp.jineng_des = Convert.ToString(data_jineng["des"]);
							gameData_daguai_zhandou_Temp.jineng_addAttack = Convert.ToString(data_jineng["addAttack"]);
							gameData_daguai_zhandou_Temp.jineng_isBUFF = Convert.ToString(data_jineng["isBUFF"]);
							gameData_daguai_zhandou_Temp.jineng_buffSum = Convert.ToString(data_jineng["BuffSum"]);
							gameData_daguai_zhandou_Temp.jineng_buffTarget = Convert.ToString(data_jineng["buffTarget"]);
							gameData_daguai_zhandou_Temp.jineng_time = Convert.ToString(data_jineng["time"]);	
							gameData_daguai_zhandou_Temp.jineng_mp = Convert.ToInt32(data_jineng["mp"]);
						}else if(item_zhandou.Key == "shanbi"){
							gameData_daguai_zhandou_Temp.shanbi = Convert.ToBoolean(item_zhandou.Value);
						}else if(item_zhandou.Key == "baoji"){
							gameData_daguai_zhandou_Temp.baoji = Convert.ToBoolean(item_zhandou.Value);
						}else if(item_zhandou.Key == "shanghai"){
							gameData_daguai_zhandou_Temp.shanghai = Convert.ToInt32(item_zhandou.Value);
						}else if(item_zhandou.Key == "attacker"){
							gameData_daguai_zhandou_Temp.attacker = Convert.ToString(item_zhandou.Value);
						}else if(item_zhandou.Key == "g_hp"){
							gameData_daguai_zhandou_Temp.g_hp = Convert.ToInt32(item_zhandou.Value);
						}else if(item_zhandou.Key == "u_hp"){
							gameData_daguai_zhandou_Temp.u_hp = Convert.ToInt32(item_zhandou.Value);
						}else if(item_zhandou.Key == "g_mp"){
							gameData_daguai_zhandou_Temp.g_mp = Convert.ToInt32(item_zhandou.Value);
						}else if(item_zhandou.Key == "u_mp"){
							gameData_daguai_zhandou_Temp.u_mp = Convert.ToInt32(item_zhandou.Value);
						}
					}
					GameDataManager.gameData_kuangBattle.zhandou.Add(gameData_daguai_zhandou_Temp);
				}
				if(data.ContainsKey("lvup")){
					GameDataManager.gameData_kuangBattle.lvup = Convert.ToBoolean(data["lvup"]);
				}
				if(data.ContainsKey("g_hp_after_fight")){
					GameDataManager.gameData_kuangBattle.g_hp_after_fight = Convert.ToInt32(data["g_hp_after_fight"]);
				}
				
				GameDataManager.gameData_kuangBattle.note = "";
				if(data.ContainsKey("note")){
					GameDataManager.gameData_kuangBattle.note = Convert.ToString(data["note"]);
				}
		
				// An open kuangBattle panel is refreshed; otherwise GamePlay_Panel, found anywhere
				// in the scene and only while active, opens it through ClickBtn_13_kuangBattle
				// with init_guai_map.
				if(uiRoot.transform.Find("Panel_ui_14_kuangBattle(Clone)") != null){
					uiRoot.transform.Find("Panel_ui_14_kuangBattle(Clone)").GetComponent<Panel_ui_14_kuangBattle>().RefreshMap();
					
				}else{
					GameObject.Find("GamePlay_Panel").GetComponent<GamePlay_Panel>().ClickBtn_13_kuangBattle(GameDataManager.gameData_kuangBattle.init_guai_map);
				}
				
			}
		}
	}
	
	/// <summary>
	/// Rebuilds gameData_getchengchis from guaiid, name, ziyuanname and num, closes an open
	/// kuangBattle panel, then refreshes the kuangDig panel if open or opens it through ShowKuang.
	/// </summary>
	public static void Res_getchengchis(BestHTTP.SocketIO.Socket socket, BestHTTP.SocketIO.Packet packet, params object[] args) {
		HideServerBlock();
		GameDataManager.gameData_donemission = new GameData_donemission();
		
		if (args != null && args.Length > 0) {
			Dictionary<string, object> dictData = args[0] as Dictionary<string, object>;
			List<object> data = dictData["data"] as List<object>;
			
			GameDataManager.gameData_getchengchis = new List<GameData_getchengchis>();
			for(int counter = 0;counter < data.Count;counter ++){
				GameData_getchengchis gameData_getchengchis_Temp = new GameData_getchengchis();
				foreach(var item in (data[counter] as Dictionary<string, object>)){
					if(item.Key == "guaiid"){
						gameData_getchengchis_Temp.guaiid = Convert.ToInt32(item.Value);
					}else if(item.Key == "name"){
						gameData_getchengchis_Temp.name = Convert.ToString(item.Value);
					}else if(item.Key == "ziyuanname"){
						gameData_getchengchis_Temp.ziyuanname = Convert.ToString(item.Value);
					}else if(item.Key == "num"){
						gameData_getchengchis_Temp.num = Convert.ToInt32(item.Value);
					}
				}
				GameDataManager.gameData_getchengchis.Add(gameData_getchengchis_Temp);
			}
			
			
			if(uiRoot.transform.Find("Panel_ui_14_kuangBattle(Clone)") != null){
				// Destroy is deferred to the end of the frame, so the kuangBattle panel still
				// exists for the rest of this call.
				Destroy(uiRoot.transform.Find("Panel_ui_14_kuangBattle(Clone)").gameObject);
			}
			if(uiRoot.transform.Find("Panel_ui_13_kuangDig(Clone)") != null){
				uiRoot.transform.Find("Panel_ui_13_kuangDig(Clone)").GetComponent<Panel_ui_13_kuangDig>().RefreshKuangInfoUI();
			}else
				GameObject.Find("GamePlay_Panel").GetComponent<GamePlay_Panel>().ShowKuang();
			
		}
	}
	
	/// <summary>
	/// Shows the note and tells the kuangDig panel that digging has finished; that panel must be
	/// open under uiRoot.
	/// </summary>
	public static void Res_wakuang(BestHTTP.SocketIO.Socket socket, BestHTTP.SocketIO.Packet packet, params object[] args) {
		HideServerBlock();
		if (args != null && args.Length > 0) {
			Dictionary<string, object> dictData = args[0] as Dictionary<string, object>;
			Dictionary<string, object> data = dictData["data"] as Dictionary<string, object>;
			
			GamePlay_Panel.ShowPopInfo(Convert.ToString(data["note"]));
			
			uiRoot.transform.Find("Panel_ui_13_kuangDig(Clone)").GetComponent<Panel_ui_13_kuangDig>().DigFinished();
		}
	}

	/// <summary>
	/// Only the note is shown; no bag data is reloaded by this handler.
	/// </summary>
	public static void Res_yijianfenjie(BestHTTP.SocketIO.Socket socket, BestHTTP.SocketIO.Packet packet, params object[] args) {
		HideServerBlock();
		if (args != null && args.Length > 0) {
			Dictionary<string, object> dictData = args[0] as Dictionary<string, object>;
			Dictionary<string, object> data = dictData["data"] as Dictionary<string, object>;
			
			GamePlay_Panel.ShowPopInfo(Convert.ToString(data["note"]));
		}
	}

	/// <summary>
	/// Shows the note, sets currentIndex to -1 and reloads the bag, so the package view is rebuilt
	/// from fresh data.
	/// </summary>
	public static void Res_useitem(BestHTTP.SocketIO.Socket socket, BestHTTP.SocketIO.Packet packet, params object[] args) {
		HideServerBlock();
		if (args != null && args.Length > 0) {
			Dictionary<string, object> dictData = args[0] as Dictionary<string, object>;
			Dictionary<string, object> data = dictData["data"] as Dictionary<string, object>;
			
			GamePlay_Panel.ShowPopInfo(Convert.ToString(data["note"]));
			
			GamePlay_Panel.currentIndex = -1;
			Order_getbag(GameDataManager.GetUserId());
		}
	}

	/// <summary>
	/// Rebuilds gameData_getmails from ID, des and leibie; with a payload it resets currentIndex to
	/// -1 and calls ShowMail.
	/// </summary>
	public static void Res_getmailsRes(BestHTTP.SocketIO.Socket socket, BestHTTP.SocketIO.Packet packet, params object[] args) {
		HideServerBlock();
		GameDataManager.gameData_getmails = new List<GameData_getmail>();
		if (args != null && args.Length > 0) {
			Dictionary<string, object> dictData = args[0] as Dictionary<string, object>;
			List<object> data = dictData["data"] as List<object>;
			
			for(int counter = 0;counter < data.Count;counter ++){
				GameData_getmail gameData_getmail_Temp = new GameData_getmail();//R.
				foreach(var item in (data[counter] as Dictionary<string, object>)){
					if(item.Key == "ID"){
						gameData_getmail_Temp.ID = Convert.ToInt32(item.Value);
					}else if(item.Key == "des"){
						gameData_getmail_Temp.des = Convert.ToString(item.Value);
					}else if(item.Key == "leibie"){
						gameData_getmail_Temp.leibie = Convert.ToInt32(item.Value);
					}
				}
				
				GameDataManager.gameData_getmails.Add(gameData_getmail_Temp);
			}
			
			GamePlay_Panel.currentIndex = -1;
			uiRoot.transform.Find("GamePlay_Panel").GetComponent<GamePlay_Panel>().ShowMail();
		}
	}

	/// <summary>
	/// Shows the note, then reloads the mail list with currentIndex -1.
	/// </summary>
	public static void Res_donemailsRes(BestHTTP.SocketIO.Socket socket, BestHTTP.SocketIO.Packet packet, params object[] args) {
		HideServerBlock();
		if (args != null && args.Length > 0) {
			Dictionary<string, object> dictData = args[0] as Dictionary<string, object>;
			Dictionary<string, object> data = dictData["data"] as Dictionary<string, object>;
			
			GamePlay_Panel.ShowPopInfo(Convert.ToString(data["note"]));
			
			GamePlay_Panel.currentIndex = -1;
			Order_getmails(GameDataManager.GetUserId());
		}
	}

	/// <summary>
	/// Shows msg and reloads the mail list with currentIndex -1, the same follow-up as the mail
	/// replies.
	/// </summary>
	public static void Res_quitteamRes(BestHTTP.SocketIO.Socket socket, BestHTTP.SocketIO.Packet packet, params object[] args) {
		HideServerBlock();
		if (args != null && args.Length > 0) {
			Dictionary<string, object> dictData = args[0] as Dictionary<string, object>;
			Dictionary<string, object> data = dictData["data"] as Dictionary<string, object>;
			
			GamePlay_Panel.ShowPopInfo(Convert.ToString(data["msg"]));
			
			GamePlay_Panel.currentIndex = -1;
			Order_getmails(GameDataManager.GetUserId());
		}
	}

	/// <summary>
	/// success, lock and msg are all read before branching, so all three keys must exist even on
	/// failure. On success the zb bag is reloaded and the package panel's lock display is set to
	/// the returned lock value.
	/// </summary>
	public static void Res_lockRes(BestHTTP.SocketIO.Socket socket, BestHTTP.SocketIO.Packet packet, params object[] args) {
		HideServerBlock();
		if (args != null && args.Length > 0) {
			Dictionary<string, object> dictData = args[0] as Dictionary<string, object>;
			Dictionary<string, object> data = dictData["data"] as Dictionary<string, object>;
			
			int success = Convert.ToInt32(data["success"]);
			int lockStatus = Convert.ToInt32(data["lock"]);
			string msg = Convert.ToString(data["msg"]);
			
			if(success == 1){
				
				Order_getzbbag(GameDataManager.GetUserId());
				uiRoot.transform.Find("Panel_ui_3_package(Clone)").GetComponent<Panel_ui_3_package>().RefreshLockUI(lockStatus);
				GamePlay_Panel.ShowPopInfo(msg);
			}
		}
	}

	/// <summary>
	/// success and msg are read first, kong and baoshi only on success. Both bags are re-requested,
	/// and the package panel shows the returned kong and baoshi at once, before those replies
	/// arrive.
	/// </summary>
	public static void Res_xiangqianRes(BestHTTP.SocketIO.Socket socket, BestHTTP.SocketIO.Packet packet, params object[] args) {
		HideServerBlock();
		if (args != null && args.Length > 0) {
			Dictionary<string, object> dictData = args[0] as Dictionary<string, object>;
			Dictionary<string, object> data = dictData["data"] as Dictionary<string, object>;
			
			int success = Convert.ToInt32(data["success"]);
			string msg = Convert.ToString(data["msg"]);
			
			if(success == 1){
				
				int kong = Convert.ToInt32(data["kong"]);
				int baoshi = Convert.ToInt32(data["baoshi"]);
				
				Order_getbag(GameDataManager.GetUserId());
				Order_getzbbag(GameDataManager.GetUserId());
				uiRoot.transform.Find("Panel_ui_3_package(Clone)").GetComponent<Panel_ui_3_package>().RefreshGemXiangQianResultUI(kong, baoshi);
				GamePlay_Panel.ShowPopInfo(msg);
			}
		}
	}


	//job_zhongmen
	public static void Res_getzongmensRes(BestHTTP.SocketIO.Socket socket, BestHTTP.SocketIO.Packet packet, params object[] args) {
		// Replaces both zongmen records up front, so an empty reply leaves an empty list and a
		// blank own record. zongmens fills the list and myzongmen fills the user's own record,
		// with cname stored as creator.
		HideServerBlock();
		GameDataManager.gameData_zongmen_total = new List<GameData_zongmen_total>();
		GameDataManager.gameData_zongmen_me = new GameData_zongmen_me();
		
		if (args != null && args.Length > 0) {
			Dictionary<string, object> dictData = args[0] as Dictionary<string, object>;
			Dictionary<string, object> data = dictData["data"] as Dictionary<string, object>;
			
			// The null test covers a null value; the key itself must still be present or the
			// indexer throws.
			if(data["zongmens"] != null){
				List<object> zongmenList = data["zongmens"] as List<object>;
				for(int counter = 0;counter < zongmenList.Count;counter ++){
					GameData_zongmen_total gameData_zongmen_total_Temp = new GameData_zongmen_total();//R.
					foreach(var item in (zongmenList[counter] as Dictionary<string, object>)){
						if(item.Key == "zID"){
							gameData_zongmen_total_Temp.zID = Convert.ToInt32(item.Value);
						}else if(item.Key == "name"){
							gameData_zongmen_total_Temp.name = Convert.ToString(item.Value);
						}else if(item.Key == "cname"){
							gameData_zongmen_total_Temp.creator = Convert.ToString(item.Value);
						}else if(item.Key == "buff"){
							gameData_zongmen_total_Temp.buff = Convert.ToString(item.Value);
						}else if(item.Key == "price"){
							gameData_zongmen_total_Temp.price = Convert.ToInt32(item.Value);
						}
					}
					GameDataManager.gameData_zongmen_total.Add(gameData_zongmen_total_Temp);
				}
			}
			
			
			// Own-record fields default to empty strings, so a user with no zongmen gets blanks
			// rather than nulls.
			GameDataManager.gameData_zongmen_me.name = "";
			GameDataManager.gameData_zongmen_me.buff = "";
			GameDataManager.gameData_zongmen_me.creator = "";
			if(data["myzongmen"] != null){
				Dictionary<string, object> zongmenData = data["myzongmen"] as Dictionary<string, object>;
				if(zongmenData.ContainsKey("name")){
					GameDataManager.gameData_zongmen_me.name = Convert.ToString(zongmenData["name"]);
				}
				if(zongmenData.ContainsKey("buff")){
					GameDataManager.gameData_zongmen_me.buff = Convert.ToString(zongmenData["buff"]);
				}
				if(zongmenData.ContainsKey("cname")){
					GameDataManager.gameData_zongmen_me.creator = Convert.ToString(zongmenData["cname"]);
				}
			}
			
			
			GamePlay_Panel.currentIndex = -1;
			uiRoot.transform.Find("GamePlay_Panel").GetComponent<GamePlay_Panel>().ShowZongmen();
		}
	}
	
	/// <summary>
	/// Clears both zongmen records, shows err when success is 0, and always re-requests the list,
	/// so ShowZongmen runs from the getzongmens reply.
	/// </summary>
	public static void Res_createzongmenRes(BestHTTP.SocketIO.Socket socket, BestHTTP.SocketIO.Packet packet, params object[] args) {
		HideServerBlock();
		GameDataManager.gameData_zongmen_total = new List<GameData_zongmen_total>();
		GameDataManager.gameData_zongmen_me = new GameData_zongmen_me();
		
		if (args != null && args.Length > 0) {
			Dictionary<string, object> dictData = args[0] as Dictionary<string, object>;
			Dictionary<string, object> data = dictData["data"] as Dictionary<string, object>;// {"data":{"success":true}}
			
			if(data["success"] != null){
				if(Convert.ToInt32(data["success"]) == 0){
					GamePlay_Panel.ShowPopInfo(Convert.ToString(data["err"]));
				}
			}
			Order_getzongmens(GameDataManager.GetUserId());
		}
	}
	/// <summary>
	/// Shows msg when present and reloads the list through Order_getzongmens.
	/// </summary>
	public static void Res_quitzongmenRes(BestHTTP.SocketIO.Socket socket, BestHTTP.SocketIO.Packet packet, params object[] args) {
		HideServerBlock();
		if (args != null && args.Length > 0) {
			Dictionary<string, object> dictData = args[0] as Dictionary<string, object>;
			Dictionary<string, object> data = dictData["data"] as Dictionary<string, object>;
			
			if(data["msg"] != null){
				GamePlay_Panel.ShowPopInfo(Convert.ToString(data["msg"]));
			}
			Order_getzongmens(GameDataManager.GetUserId());
		}
	}
	/// <summary>
	/// Shows msg only when success is 1; a failure gives no popup here, and the list is reloaded
	/// either way.
	/// </summary>
	public static void Res_joinzongmenRes(BestHTTP.SocketIO.Socket socket, BestHTTP.SocketIO.Packet packet, params object[] args) {
		HideServerBlock();
		
		if (args != null && args.Length > 0) {
			Dictionary<string, object> dictData = args[0] as Dictionary<string, object>;
			Dictionary<string, object> data = dictData["data"] as Dictionary<string, object>;// {"data":{"success":true}}
			
			if(data["success"] != null){
				if(Convert.ToInt32(data["success"]) == 1){
					GamePlay_Panel.ShowPopInfo(Convert.ToString(data["msg"]));
				}
			}
			Order_getzongmens(GameDataManager.GetUserId());
		}
	}
	/// <summary>
	/// Same handling as Res_joinzongmenRes: msg only on success 1, then the zongmen list is
	/// reloaded.
	/// </summary>
	public static void Res_buffzongmenRes(BestHTTP.SocketIO.Socket socket, BestHTTP.SocketIO.Packet packet, params object[] args) {
		HideServerBlock();
		
		if (args != null && args.Length > 0) {
			Dictionary<string, object> dictData = args[0] as Dictionary<string, object>;
			Dictionary<string, object> data = dictData["data"] as Dictionary<string, object>;// {"data":{"success":true}}
			
			if(data["success"] != null){
				if(Convert.ToInt32(data["success"]) == 1){
					GamePlay_Panel.ShowPopInfo(Convert.ToString(data["msg"]));
				}
			}
			Order_getzongmens(GameDataManager.GetUserId());
		}
	}

}
