/*
 * Stores a point-and-click game's per-level progress in PlayerPrefs through a single
 * GameInfoDataManager component that lives on its own GameObject and survives scene loads. Most
 * state uses the same two-layer layout: a comma-joined list of names under one key per level (and
 * sometimes per scene index), plus one int flag key per name built from the level, scene index and
 * name. The Change* methods first add a name to its list, then write its flag. The Get* methods
 * check the list before reading the flag, and deleLevelData walks those lists to remove every flag
 * before removing the lists. Inventories are plain comma-joined strings, edited by appending or by
 * deleData.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class GameInfoDataManager : MonoBehaviour {
	/// <summary>
	/// Maps a level number to the keys registered through RegisterDataKey; it is held only in
	/// memory and is not written to PlayerPrefs.
	/// </summary>
	private Dictionary<int, ArrayList>  data = new Dictionary<int, ArrayList>();
	private string[] level7Items = new string[] { "L3_jiez_hi", "L3_RoomKey" , "L3_tiekuai", "L3_chuizi", "L3_kong", "L3_man", "L3_tiekuai","L3_zhuang"};
	private static GameInfoDataManager instance = null;

	/// <summary>
	/// Lazily creates a new GameObject named GameInfoDataManager with this component and caches it,
	/// so later calls return the same component.
	/// </summary>
	public static GameInfoDataManager GetInstance() {
		if (instance == null) {
			var gameObject = new GameObject ();
			gameObject.name = "GameInfoDataManager";
			instance = gameObject.AddComponent (typeof(GameInfoDataManager)) as GameInfoDataManager;
		}
		return instance;
	}

	/// <summary>
	/// 注册当前关卡存储数据的键
	/// </summary>
	public void RegisterDataKey(string key, int level) {
		// Creates the level's key list on first use and skips a key the level already holds, so
		// each key is listed once per level.
		if (data.ContainsKey (level)) {
			if (!data [level].Contains (key))
				data [level].Add (key);
		} else {
			ArrayList dataKeys = new ArrayList ();
			dataKeys.Add (key);
			data.Add (level, dataKeys);
		}
	}

	//投掷物是复制的gameobject 所以要用这种办法
	public string GetItemIndex(string str)
	{
		// Returns the second underscore-separated part, or the whole string if it has no
		// underscore: "Rock_3" gives "3", "a_b_c" gives "b", "Rock" gives "Rock".
		string[] strs = str.Split ('_');
		string temp = string.Empty;
		if (strs.Length > 1) {
			temp = strs [1];
		} else {
			temp = strs [0];
		}
		return temp;
	}
	/// <summary>
	/// Get the data by key.
	/// </summary>
	/// <returns>The data by key.</returns>
	/// <param name="key">Key.</param>
	/// <param name="type">Type.</param>
	public object GetDataByKey(string key, string type = "int") {
		// A missing int key reads as 0 and a missing string key as empty; any type other than
		// "int" or "string" returns null.
		switch (type) {
		case "int":
			return PlayerPrefs.GetInt (key, 0);
		case "string":
			return PlayerPrefs.GetString (key, string.Empty);
		default:
			return null;
		}
	}

	/// <summary>
	/// Saves the data by key.
	/// </summary>
	/// <param name="key">Key.</param>
	/// <param name="info">Info.</param>
	/// <param name="type">Type.</param>
	public void SaveDataByKey(string key, object info, string type = "int") {
		switch (type) {
		case "int":
			// Unboxing requires info to be a boxed int, so any other value throws
			// InvalidCastException; a type other than "int" or "string" writes nothing.
			PlayerPrefs.SetInt (key, (int)info);
			break;
		case "string":
			PlayerPrefs.SetString (key, (string)info);
			break;
		}
	}

	/// <summary>
	/// Clears one level's progress: the SQLManager data for that level, the numbered GetItem keys,
	/// the inventories, and every list-plus-flag group.
	/// </summary>
	public void deleLevelData(int level)
	{
		//关卡里的进度存在 SQLite 里
		SQLManager.GetInstance ().DeleAllData (level);
		// Numbered keys are removed for indices 1 to 21 only.
		for (int i = 1; i < 22; i++) {
			PlayerPrefs.DeleteKey ("L" + level + "_GetItem" + i);
		}

		PlayerPrefs.DeleteKey ("isPassLevel" + level);
		PlayerPrefs.DeleteKey("Inventory"+level);
		PlayerPrefs.DeleteKey("DontDestoryInventory"+level);

		//删除鬼子状态缓存
		for (int dc = 1; dc < 6; dc ++) {
			for (int i = 1; i < 22; i++) {
				PlayerPrefs.DeleteKey ("L" + level + "_OverGuiZi"+dc + i);
				PlayerPrefs.DeleteKey ("L" + level + "_GuiZiOpen"+dc + i);
				PlayerPrefs.DeleteKey ("L" + level + "_OverEvent"+dc + i);
			}
			PlayerPrefs.DeleteKey ("AllCanOpenName"+dc+level);
			// With level 2 and scene 1, the list is read from "GuiziState12", and a name "door" in
			// it has its flag at "L21door".
			string gzs = GetAllGuiziName (level,dc);
			string[] gzss = gzs.Split (',');
			for (int j = 0; j < gzss.Length; j++) {
				// Splitting an empty list yields one empty entry, so empty entries are skipped
				// rather than turned into keys like "L21".
				if (gzss [j] != string.Empty) {
					PlayerPrefs.DeleteKey ("L" + level + dc + gzss [j]);
				}
			}
			PlayerPrefs.DeleteKey ("GuiziState"+dc+level);

			PlayerPrefs.DeleteKey ("AllDontCanOpenName"+dc+level);
			PlayerPrefs.DeleteKey ("AllShowOBJName"+dc+level);
			// GetAllPutItemName takes the scene index first and the level second, which is the
			// opposite order from GetAllGuiziName.
			string pts = GetAllPutItemName (dc, level);
			string[] ptss = pts.Split (',');
			for (int j = 0; j < ptss.Length; j++) {
				if (ptss [j] != string.Empty) {
					PlayerPrefs.DeleteKey ("L" + level + "PutItemState_" + dc + ptss [j]);
				}
			}
			PlayerPrefs.DeleteKey ("AllPutItemName"+dc+level);
		}

		// The got-item and operation lists are per level only, so they are cleared once, outside
		// the scene loop.
		string gets = GetAllGetItemName (level);
		print (gets);
		string[] getss = gets.Split (',');
		for (int j = 0; j < getss.Length; j++) {
			if (getss [j] != string.Empty) {
				PlayerPrefs.DeleteKey ("L" + level + "GetItemState_" + getss [j]);
			}
		}
		PlayerPrefs.DeleteKey ("AllGetItemName" + level);


		string ops = GetAllOPName (level);
		string[] opss = ops.Split (',');
		for (int j = 0; j < opss.Length; j++) {
			if (opss [j] != string.Empty) {
				PlayerPrefs.DeleteKey ("L" + level + "OP" + opss [j]);
			}
		}
		PlayerPrefs.DeleteKey ("allOPState" + level);
	}

	public string GetAllOPName(int level)
	{
		return PlayerPrefs.GetString ("allOPState"+level, string.Empty);
	}
	public void SetAllOPName(int level, string str)
	{
		PlayerPrefs.SetString ("allOPState" + level, str);
	}
	/// <summary>
	/// 10000 stands for "use GameManager.cur_level"; the name is appended with a comma separator,
	/// or stored alone when the list is empty.
	/// </summary>
	void addOpName(string opName, int level = 10000)
	{
		if (level == 10000) {
			level = GameManager.cur_level;
		}

		string str = GetAllOPName (level);

		if (str != string.Empty) {
			str = str + "," + opName;
		} else {
			str = opName;
		}

		SetAllOPName (level, str);
	}

	/// <summary>
	/// Registers the name in the level's operation list unless SQLManager.isContainsValue finds it
	/// already there, then stores 1 for open or 0 for closed.
	/// </summary>
	public void ChangeOPState(string opName, bool open, int level = 10000)
	{
		if (level == 10000) {
			level = GameManager.cur_level;
		}
		if (!SQLManager.isContainsValue (GetAllOPName (level), opName)) {
			addOpName (opName, level);
		}

		if (open) {
			PlayerPrefs.SetInt ("L" + level + "OP" + opName, 1);
		} else {
			PlayerPrefs.SetInt ("L" + level + "OP" + opName, 0);
		}
	}

	/// <summary>
	/// 判断该操作是否执行
	/// </summary>
	/// <returns><c>true</c>, if op state was gotten, <c>false</c> otherwise.</returns>
	public bool GetOPState(string opName, bool Def, int level = 10000)
	{
		// A read default of 3 marks "never written", which the stored values 1 and 0 never use.
		if (level == 10000)
			level = GameManager.cur_level;

		//获得这个事件是否开启过
		int open = PlayerPrefs.GetInt("L" + level + "OP" + opName, 3);

		if (open == 1) { //开过
			return true;
		}
		else if (open == 3) {  //没开过
			// Only an operation that was never written falls back to Def; one that was explicitly
			// set to 0 stays false even when Def is true.
			if (Def) {
				return true;
			} else {
				return false;
			}
		} else if (open == 0) {	//开过了 又被关上了
			return false;
		}
		return false;
	}


	public string GetAllGuiziName(int level,int sceneIndex)
	{
		return PlayerPrefs.GetString ("GuiziState"+sceneIndex+level, string.Empty);
	}
	public void SetAllGuiziName(int level,int sceneIndex,string str)
	{
		PlayerPrefs.SetString( "GuiziState"+sceneIndex+level,str);
	}
	/// <summary>
	/// 添加一个guizi名字到存储列表里
	/// </summary>
	/// <param name="guiziName">Guizi name.</param>
	void addGuiziName(string guiziName,int sceneIndex,int level = 10000)
	{
		if (level == 10000) {
			level = GameManager.cur_level;
		}

		string str = GetAllGuiziName (level,sceneIndex);

		if (str != string.Empty) {
			str = str + "," + guiziName;
		} else {
			str = guiziName;
		}

		SetAllGuiziName (level,sceneIndex, str);
	}

	/// <summary>
	/// 改变所有存储鬼子的变量 
	/// </summary>
	/// <param name="guiziName">Guizi name.</param>
	/// <param name="open">If set to <c>true</c> open.</param>
	public void ChangeGuiZiState(string guiziName,int sceneIndex,bool open, int level = 10000)
	{
		if (level == 10000) {
			level = GameManager.cur_level;
		}
		// The name is appended only when it is not already listed, so repeated state changes do
		// not grow the list.
		if (!SQLManager.isContainsValue (GetAllGuiziName (level,sceneIndex), guiziName)) {
			addGuiziName (guiziName,sceneIndex,level);
		}

		if (open) {
			// Writes the flag under "L" + level + sceneIndex + name; this is the key that
			// deleLevelData rebuilds from the list.
			PlayerPrefs.SetInt ("L" + level + sceneIndex + guiziName, 1);
		} else {
			PlayerPrefs.SetInt ("L" + level + sceneIndex + guiziName, 0);
		}
	}

	/// <summary>
	/// 获取改变存储的内容
	/// </summary>
	/// <returns><c>true</c>, if gui zi state was gotten, <c>false</c> otherwise.</returns>
	public bool GetGuiZiState(string guiziName,int sceneIndex,int level = 10000)
	{
		if (level == 10000) {
			level = GameManager.cur_level;
		}

		// The list is checked with string.Contains, so a name that appears inside any listed text
		// passes this check. A missing flag then reads as 0, giving false.
		if (!GetAllGuiziName(level,sceneIndex).Contains(guiziName)) {
			return false;
		}
		int open = PlayerPrefs.GetInt ("L" + level + sceneIndex + guiziName, 0);

		if (open == 1) {
			return true;
		}
		return false;
	}


	/// <summary>
	/// 获得不能开启的鬼子名字
	/// </summary>
	/// <returns>The all dont can open name.</returns>
	/// <param name="level">Level.</param>
	public string GetAllDontCanOpenName(int level,int sceneIndex)
	{
		return PlayerPrefs.GetString ("AllDontCanOpenName"+sceneIndex+level, string.Empty);
	}
	public void SetAllDontCanOpenName(int level,int sceneIndex,string str)
	{
		PlayerPrefs.SetString( "AllDontCanOpenName"+sceneIndex+level,str);
	}
	/// <summary>
	/// 为不能打开的鬼子（默认打开的鬼子）列表添加一个鬼子
	/// </summary>
	/// <param name="DontCanOpen">Dont can open.</param>
	public void addDontCanOpenName(string DontCanOpen,int sceneIndex,int levelIndex = 0)
	{
		if (levelIndex == 0) {
			levelIndex = GameManager.cur_level;
		}
		string str = GetAllDontCanOpenName (levelIndex,sceneIndex);

		if (str != string.Empty) {
			str = str + "," + DontCanOpen;
		} else {
			str = DontCanOpen;
		}

		SetAllDontCanOpenName (levelIndex,sceneIndex, str);
	}

	public string GetAllCanOpenName(int level,int sceneIndex)
	{
		return PlayerPrefs.GetString ("AllCanOpenName"+sceneIndex+level, string.Empty);
	}
	public void SetAllCanOpenName(int level,int sceneIndex,string str)
	{
		PlayerPrefs.SetString( "AllCanOpenName"+sceneIndex+level,str);
	}

	/// <summary>
	/// Same append rule as addDontCanOpenName, applied to the "AllCanOpenName" list; 0 selects the
	/// current level.
	/// </summary>
	public void addCanOpenName(string CanOpen,int sceneIndex,int levelIndex = 0)
	{
		if (levelIndex == 0) {
			levelIndex = GameManager.cur_level;
		}
		string str = GetAllCanOpenName (levelIndex,sceneIndex);

		if (str != string.Empty) {
			str = str + "," + CanOpen;
		} else {
			str = CanOpen;
		}

		SetAllCanOpenName (levelIndex,sceneIndex, str);
	}

	///隐藏的OBJ名字
	public string GetAllShowOBJName(int level,int sceneIndex)
	{
		return PlayerPrefs.GetString ("AllShowOBJName"+sceneIndex+level, string.Empty);
	}
	public void SetAllShowOBJName(int level,int sceneIndex,string str)
	{
		PlayerPrefs.SetString( "AllShowOBJName"+sceneIndex+level,str);
	}
	/// <summary>
	/// 激活隐藏OBJ 的操作
	/// </summary>
	/// <param name="ShowOBJName">Show OBJ name.</param>
	public void addAllShowOBJName(string ShowOBJName,int sceneIndex)
	{
		// Always uses the current level; there is no level parameter, and duplicates are not
		// checked.
		string str = GetAllShowOBJName (GameManager.cur_level,sceneIndex);

		if (str != string.Empty) {
			str = str + "," + ShowOBJName;
		} else {
			str = ShowOBJName;
		}

		SetAllShowOBJName (GameManager.cur_level,sceneIndex, str);
	}

	/// <summary>
	/// 放置物品
	/// </summary>
	/// <returns>The all put item name.</returns>
	/// <param name="level">Level.</param>
	public string GetAllPutItemName(int sceneIndex,int level = 10000)
	{
		if (level == 10000) {
			level = GameManager.cur_level;
		}
		return PlayerPrefs.GetString ("AllPutItemName"+sceneIndex+level, string.Empty);
	}
	public void SetAllPutItemName(string str,int sceneIndex,int level = 10000)
	{
		if (level == 10000) {
			level = GameManager.cur_level;
		}
		PlayerPrefs.SetString( "AllPutItemName"+sceneIndex+level,str);
	}
	/// <summary>
	/// 添加一个放置物品名字到存储列表里
	/// </summary>
	/// <param name="ItemName">Item name.</param>
	void addPutItemName(string ItemName,int sceneIndex,int level)
	{
		string str = GetAllPutItemName (sceneIndex,level);
		if (str != string.Empty) {
			str = str + "," + ItemName;
		} else {
			str = ItemName;
		}

		SetAllPutItemName (str,sceneIndex, level);
	}

	/// <summary>
	/// Put-item flags include the scene index after the "PutItemState_" prefix, so the same item
	/// name can hold a separate state in each scene.
	/// </summary>
	public void ChangePutItemState(string ItemName,int sceneIndex,bool isPut , int level = 10000)
	{
		if (level == 10000) {
			level = GameManager.cur_level;
		}
		if (!SQLManager.isContainsValue (GetAllPutItemName (sceneIndex,level), ItemName)) {
			addPutItemName (ItemName,sceneIndex,level);
		}

		if (isPut) {
			PlayerPrefs.SetInt ("L" + level + "PutItemState_" + sceneIndex+ItemName, 1);
		} else {
			PlayerPrefs.SetInt ("L" + level + "PutItemState_" + sceneIndex+ItemName, 0);
		}
	}
	public bool GetPutItemState(string ItemName,int sceneIndex,int level = 10000)
	{
		if (level == 10000) {
			level = GameManager.cur_level;
		}
		if (!GetAllPutItemName(sceneIndex,level).Contains(ItemName)) {
			return false;
		}
		int open = PlayerPrefs.GetInt ("L" + level + "PutItemState_"+ sceneIndex + ItemName, 0);
		if (open == 1) {
			return true;
		}
		return false;
	}


	//可以放入物品的状态
	public void ChangePutItemState_canGet(int index,string allItems,int sceneIndex,int level = 10000)
	{
		// Stores a whole item string under a key built from index and scene index, and logs that
		// key; these keys are not removed by deleLevelData.
		if (level == 10000) {
			level = GameManager.cur_level;
		}
		print ("L" + level + "PutItemState_canGet_" + index + sceneIndex);
		PlayerPrefs.SetString ("L" + level + "PutItemState_canGet_" + index+ sceneIndex, allItems);
	}
	public string GetPutItemState_canGet(int index,int sceneIndex,int level = 10000)
	{
		if (level == 10000) {
			level = GameManager.cur_level;
		}
		print ("L" + level + "PutItemState_canGet_" + index + sceneIndex);
		return PlayerPrefs.GetString ("L" + level + "PutItemState_canGet_"+ index + sceneIndex, string.Empty);
	}

	/// <summary>
	/// 拿到的物品
	/// </summary>
	/// <returns>The all get item name.</returns>
	/// <param name="level">Level.</param>
	public string GetAllGetItemName(int level = 10000)
	{
		if (level == 10000) {
			level = GameManager.cur_level;
		}
		return PlayerPrefs.GetString ("AllGetItemName"+level, string.Empty);
	}
	public void SetAllGetItemName(string str, int level = 10000)
	{
		if (level == 10000) {
			level = GameManager.cur_level;
		}
		PlayerPrefs.SetString( "AllGetItemName"+level,str);
	}
	/// <summary>
	/// 添加一个拿到的物品名字到存储列表里
	/// </summary>
	/// <param name="itemName">Item name.</param>
	void addGetItemName(string itemName,int level = 10000)
	{
		if (level == 10000) {
			level = GameManager.cur_level;
		}
		string str = GetAllGetItemName (level);
		if (str != string.Empty) {
			str = str + "," + itemName;
		} else {
			str = itemName;
		}
		SetAllGetItemName (str, level);
	}

	/// <summary>
	/// Registers the name even when isGet is false, but writes the flag only when isGet is true, so
	/// this method never clears an item that was already taken.
	/// </summary>
	public void ChangeGetItemState(string ItemName,bool isGet, int level = 10000)
	{
		if (level == 10000) {
			level = GameManager.cur_level;
		}
		if (!SQLManager.isContainsValue (GetAllGetItemName (level), ItemName)) {
			addGetItemName (ItemName, level);
		}
		if (isGet) {
			PlayerPrefs.SetInt ("L" + level + "GetItemState_" +ItemName, 1);
		} 
	}
	public bool GetGetItemState(string ItemName, int level = 10000)
	{
		if (level == 10000) {
			level = GameManager.cur_level;
		}
		// The list check uses substring matching; a name not found returns false without reading
		// its flag.
		if (!GetAllGetItemName (level).Contains (ItemName)) {
			return false;
		}
		int open = PlayerPrefs.GetInt ("L" + level + "GetItemState_" +ItemName, 0);
		if (open == 1) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// 保存物品到背包
	/// </summary>
	/// <param name="itemName">Item name.</param>
	/// <param name="level">Level.</param>
	public void saveInventory(string itemName, int level = 10000)
	{
		if (level == 10000) {
			level = GameManager.cur_level;
		}

		string str = GetInventory(level);
		
		if (str != string.Empty) {
			str = str + "," + itemName;
		} else {
			str = itemName;
		}

		PlayerPrefs.SetString("Inventory"+level, str);
	}
	/// <summary>
	/// 获取当前关卡的背包
	/// </summary>
	/// <param name="level">Level.</param>
	public string GetInventory(int level = 10000)
	{
		if (level == 10000) {
			level = GameManager.cur_level;
		}

		return PlayerPrefs.GetString ("Inventory"+level, string.Empty);
	}

	/// <summary>
	/// 删除当前关卡背包里的物品
	/// </summary>
	/// <param name="itemName">Item name.</param>
	/// <param name="level">Level.</param>
	bool deleInventory(string itemName, int level = 10000)
	{
		if (level == 10000) {
			level = GameManager.cur_level;
		}

		string oldData = GetInventory(level);

		string nowData = deleData (oldData, itemName);

		if (oldData != nowData) {
			PlayerPrefs.SetString ("Inventory"+level, nowData);
			return true;
		} else {
			return false;
		}
	}

	/// <summary>
	/// 使用物品
	/// </summary>
	/// <param name="itemName">Item name.</param>
	/// <param name="level">Level.</param>
	public bool useInventory(string itemName,int level = 10000)
	{
		if (level == 10000) {
			level = GameManager.cur_level;
		}
		if (deleInventory (itemName,level)) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// 保存一个数据到过场景后不会销毁里
	/// </summary>
	/// <param name="itemName">Item name.</param>
	public void saveDontDestoryInventory(string itemName,int level = 10000)
	{
		if (level == 10000) {
			level = GameManager.cur_level;
		}

		string str = GetDontDestoryInventory (level);
		
		if (str != string.Empty) {
			str = str + "," + itemName;
		} else {
			str = itemName;
		}

		PlayerPrefs.SetString("DontDestoryInventory"+level, str);
	}

	/// <summary>
	/// 删除DontDestoryInventory背包里的物品
	/// </summary>
	/// <returns><c>true</c>, if dont destory inventory was deleed, <c>false</c> otherwise.</returns>
	/// <param name="itemName">Item name.</param>
	public bool deleDontDestoryInventory(int level, string itemName)
	{
		string oldData = GetDontDestoryInventory (level);
		
		string nowData = deleData (oldData, itemName);
		
		if (oldData != nowData) {
			PlayerPrefs.SetString ("DontDestoryInventory"+level, nowData);
			return true;
		} else {
			return false;
		}
	}


	/// <summary>
	/// 使用不会被销毁的物品
	/// </summary>
	/// <param name="itemName">Item name.</param>
	public bool useDontDestoryInventory(string itemName)
	{
		// Searches levels 1 through Max_level in order and removes one entry from the first level
		// whose list holds the item.
		for (int i = 0; i < GameManager.Max_level; i ++) {
			if (deleDontDestoryInventory (i + 1, itemName)) {
				return true;
			}
		}
		
		return false;
	}

	/// <summary>
	/// Here 1000, not 10000, is the value that selects GameManager.cur_level.
	/// </summary>
	public string GetDontDestoryInventory(int level = 1000)
	{
		if (level == 1000) {
			level = GameManager.cur_level;
		}

		return PlayerPrefs.GetString ("DontDestoryInventory"+level, string.Empty);
	}

	//通用方式 删除一个数据 返回删除完的值
	public string deleData(string oldData,string seleData)
	{
		// Drops only the first entry exactly equal to seleData and rejoins the rest with commas:
		// "a,b,a" minus "a" gives "b,a". An empty oldData splits into one empty entry, so the
		// result is empty again.
		string[] temps = oldData.Split (',');
		string nowPutInfo = string.Empty;

		ArrayList newData = new ArrayList ();
		bool isDele = false;
		for (int i = 0; i < temps.Length; i ++) {
			if (temps [i] != seleData || isDele) {
				newData.Add (temps [i]);
			} else {
				isDele = true;
			}
		}
		
		for (int i = 0; i < newData.Count; i ++) {
			// An empty entry kept at the front leaves nowPutInfo empty, so it disappears from the
			// joined result instead of adding a leading comma.
			if (nowPutInfo == string.Empty) {
				nowPutInfo = (string)newData [i];
			} else {
				nowPutInfo = nowPutInfo + "," + (string)newData [i];
			}
		}

		return nowPutInfo;
	}

	/// <summary>
	/// 获得所有不会被销毁的物品
	/// </summary>
	/// <returns>The all dont destory inventory.</returns>
	public string GetAllDontDestoryInventory()
	{
		string allItems = string.Empty;
		// Levels are numbered from 1, matching the key suffixes that saveDontDestoryInventory
		// writes, and empty lists are skipped so no stray commas appear.
		for (int i = 0; i < GameManager.Max_level; i++) {
			string temp = PlayerPrefs.GetString("DontDestoryInventory" + (i+1), string.Empty);
			if (temp == string.Empty) {
				continue;
			}
			
			if (allItems == string.Empty) {
				allItems = temp;
			} else {
				allItems = allItems + "," + temp;
			}
		}
		return allItems;
	}

	void Start ()
	{
		// Keeps the manager's GameObject alive across scene loads, so the instance cached by
		// GetInstance stays usable.
		DontDestroyOnLoad (this.gameObject);
	}


	void Update () {

		
	}
}
