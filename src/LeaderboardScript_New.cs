/*
 * Keeps Android Google Play game services features and a cloud copy of the salad-bar progress in
 * step with local PlayerPrefs. Leaderboard, achievement and save/load requests all go out through
 * callActivity, and onSaved, onLoadGame and onGoogleConnected take string results back in. Saving
 * runs savegameLocally to flatten prefs into a marker-delimited text file under
 * persistentDataPath, then MakeScreenshotAndSaveGameData uploads that file's text; onSaved then
 * bumps a save counter kept as a string in PlayerPrefs and in a second file. A cloud load is
 * requested only while that counter is 0; onLoadGame parks the payload in static fields, and the
 * next Update writes it over the local file, merges it into PlayerPrefs and reloads the scene.
 * Start must run before any save or load, since it seeds default prefs and sets filePath.
 */
using UnityEngine;
using System.Collections;
using System;
using System.IO;


/// <summary>
/// A MonoBehaviour, so Unity drives Start and Update; the static load fields below are shared by
/// every instance of it.
/// </summary>
public class LeaderboardScript_New : MonoBehaviour
{

	/// <summary>
	/// One-shot flag: showLeaderBoardsUI sets it and ConncetButtonPress clears it, so it decides
	/// whether the next press shows leaderboards or connects.
	/// </summary>
	bool isLeaderBoardLoad;
	private string Name = string.Empty;

	private int score;
	private bool is_login = false;
	
	
	/*************** For Saving Game data ******************/
	public string stringFile;
	public string fileNameLocal = "GameNewDATA";
	public string fileExt = ".txt";
	public string filePath;

	/// <summary>
	/// Save counter. Its lasting copy is the string under the same PlayerPrefs key; onSaved
	/// increments it, and onGoogleConnected requests a cloud load only while it reads 0.
	/// </summary>
	private int CheckFileUpdateRequest;


	/// <summary>
	/// Handoff from onLoadGame to Update. Being static, they are shared by all instances, and the
	/// payload stays in loadedstring after the flag is cleared.
	/// </summary>
	public static bool onloadReturned;
	public static string loadedstring = "";
	/// <summary>
	/// Sixty slots, one per level; the save file layout and the merge both assume exactly 60
	/// entries, and entries equal to 1 are what the merge counts.
	/// </summary>
	private int[] Level_no_arrayTemp_saladBar = new int[60];
	
	/// <summary>
	/// Receives the star values during a merge; savegameLocally reads stars through the level
	/// buffer instead.
	/// </summary>
	private int[] Level_star_arrayTemp_saladBar = new int[60];
	void Start ()
	{
		// Seeds defaults for missing keys before any save or merge reads them.
		chkPreFabStatus ();

		// Stored as a string, so onGoogleConnected and onSaved parse it with Convert.ToInt32; on a
		// fresh install the field is 0, so this writes "0".
		if (!PlayerPrefs.HasKey ("CheckFileUpdateRequest")) {
			PlayerPrefs.SetString ("CheckFileUpdateRequest", "" + CheckFileUpdateRequest);
		} 
		
		/*************** For Saving Game data for saladbar ******************/
		filePath = Application.persistentDataPath + "/";
	}
	public void ConncetButtonPress ()
	{
		// Example: showLeaderBoardsUI sets the flag, so this branch shows leaderboards and clears
		// it; a plain press with the flag false sends connect instead.
		if (isLeaderBoardLoad) {
			isLeaderBoardLoad = false;
			callActivity ("showLeaderBoards");
		} else
			callActivity ("connect");
	}
	
	void Update ()
	{
		// Polling here runs the merge on Unity's main loop, not inside the onLoadGame call.
		if (onloadReturned) {
			// Cleared before the work, so an exception in the merge does not make it run again
			// every frame.
			onloadReturned = false;
			// The file must be overwritten first: ReadGameDataLocally_afterLoading parses the file
			// on disk and uses loadedstring only for its marker check.
			savecloudData (loadedstring);
			ReadGameDataLocally_afterLoading ();
		}
	}

	//Leaderboard
	public void  showLeaderBoardsUI()
	{
		isLeaderBoardLoad = true;

		ConncetButtonPress();
	}

	public void  submitScore(int sc)
	{
		submit_score (sc);
	}

	public void showAchievementsUI()
	{
		callActivity ("showAchievements");
	}


	private void submit_score(int get_score){
		callActivity ("submitScore", get_score);
	}


	private void unlock_achiv_non(string reportAchievementID){
		callActivity ("unlockAchievement", reportAchievementID);
	}

	private void unlock_achiv_inc(string INC_ACHIEVEMENT_ID,int val){
		callActivity ("incrementAchievement", INC_ACHIEVEMENT_ID, val);
	}

	/// <summary>
	/// Forwards only when the isTestingId bool pref is true; otherwise the request is dropped with
	/// nothing recorded.
	/// </summary>
	public void reportAchievement(string reportAchievementID)
	{
		if(PlayerPrefsX.GetBool("isTestingId"))
			unlock_achiv_non(reportAchievementID);
	}


	/// <summary>
	/// Same isTestingId gate as reportAchievement; val reaches the activity unchanged.
	/// </summary>
	public void incrementAchievement(string INC_ACHIEVEMENT_ID,int val)
	{
		if(PlayerPrefsX.GetBool("isTestingId"))
			unlock_achiv_inc(INC_ACHIEVEMENT_ID,val);
	}


	/********* For Saving Game data ****************/
	
	IEnumerator ReadGameRequest ()
	{
		// Reads the counter back from SaveGameRequest.txt into the field; nothing follows the
		// one-second wait.
		getRequestFile ();
		
		yield return new WaitForSeconds (1f);
	}
	
	/// <summary>
	/// Must be started with StartCoroutine after savegameLocally has written the local file,
	/// because getStringFile reads that file at once. The text captured before the one-second wait
	/// is what gets sent, so writes to the file during the wait are not included.
	/// </summary>
	public IEnumerator MakeScreenshotAndSaveGameData ()
	{
		getStringFile ();
		yield return new WaitForSeconds (1f);
		// Sends the whole local file text under the name GameRequestNew, the same name
		// onGoogleConnected asks to load.
		callActivity ("saveGameState", "GameRequestNew", stringFile);
	}
	
	
	/// <summary>
	/// Writes the counter string from PlayerPrefs to SaveGameRequest.txt, replacing earlier
	/// content, then parses it back into the field through ReadGameRequest.
	/// </summary>
	public void savegameRequest ()
	{
		StreamWriter sw = new StreamWriter (filePath + "SaveGameRequest" + fileExt);
		
		sw.Write (PlayerPrefs.GetString ("CheckFileUpdateRequest"));
		sw.Flush ();
		sw.Close ();
		StartCoroutine (ReadGameRequest ());
	}
	
	
	/// <summary>
	/// Flattens the salad-bar prefs into three sections, each a header line, one comma-terminated
	/// value line and #end#; ReadGameDataLocally_afterLoading depends on this exact layout and
	/// order. The file is recreated on each call.
	/// </summary>
	public void savegameLocally() {
		
		StreamWriter sw = new StreamWriter(filePath + fileNameLocal + fileExt);
		
		
		// Set before the seed so that a missing level key is stored with level 1 at value 1; the
		// buffer is then replaced by whatever is stored.
		Level_no_arrayTemp_saladBar[0]=1;
	if(!PlayerPrefs.HasKey("Level_no_arraySaladBar"))
	PlayerPrefsX.SetIntArray("Level_no_arraySaladBar",Level_no_arrayTemp_saladBar);
	Level_no_arrayTemp_saladBar = PlayerPrefsX.GetIntArray("Level_no_arraySaladBar");
	
	

		sw.WriteLine("#LevelSaladStatus#");	
		// Example with two unlocked levels: writes "1,1,0,...,0," with a trailing comma, then a
		// newline and #end# after index 59.
		for ( int i = 0; i < 60; i++){
			sw.Write (Level_no_arrayTemp_saladBar[i]+",");
			if(i==59)
			{
				sw.WriteLine ();
				sw.WriteLine("#end#");
			}
		}
	
	// Stars reuse the level buffer. A missing star key is seeded with the star array, so level 1
	// starts at 0 stars, as in chkPreFabStatus.
	if(!PlayerPrefs.HasKey("Level_star_arraySaladBar"))
		PlayerPrefsX.SetIntArray("Level_star_arraySaladBar",Level_star_arrayTemp_saladBar);
	Level_no_arrayTemp_saladBar = PlayerPrefsX.GetIntArray("Level_star_arraySaladBar");
	
	
	
		sw.WriteLine("#LevelSaladStarStatus#");	
		for ( int i = 0; i < 60; i++){
			sw.Write (Level_no_arrayTemp_saladBar[i]+",");
			if(i==59)
			{
				sw.WriteLine ();
				sw.WriteLine("#end#");
			}
		}
	
	// Each value's position here is its index in prefabValues during the merge: 0 tutorial, 1 to 6
	// the bought flags, 7 to 12 the counts, 13 to 15 the candy counts, 16 to 29 the upgrade
	// numbers, 30 Total_Cash. A new value has to be added at the same position in both methods.
	sw.WriteLine("#AllPrefabsKeySaladBar#");
	// Bools are written through bool.ToString as True or False, which Convert.ToBoolean reads
	// back.
	sw.Write (PlayerPrefsX.GetBool("isTutorialActive")+",");
	sw.Write (PlayerPrefsX.GetBool("isCandy1_Bought_saladBar")+",");
	
	sw.Write (PlayerPrefsX.GetBool("isCandy2_Bought_saladBar")+",");
	
	sw.Write (PlayerPrefsX.GetBool("isCandy3_Bought_saladBar")+",");
	
	sw.Write (PlayerPrefsX.GetBool("isSalad_Bought_saladBar")+",");

	sw.Write (PlayerPrefsX.GetBool("isNodle_Bought_saladBar")+",");
		
	sw.Write (PlayerPrefsX.GetBool("isNacho_Bought_saladBar")+",");


	sw.Write (PlayerPrefs.GetInt("plateCount_saladBar")+",");
	
	sw.Write (PlayerPrefs.GetInt("teaCount_saladBar")+",");
	
	
	sw.Write (PlayerPrefs.GetInt("hotTeaCount_saladBar")+",");
	
	sw.Write (PlayerPrefs.GetInt("coldrinkCount_saladBar")+",");
	
	sw.Write (PlayerPrefs.GetInt("frenchFryCount_saladBar")+",");
	
	sw.Write (PlayerPrefs.GetInt("stoveCount_saladBar")+",");
									
	sw.Write (PlayerPrefs.GetInt("isCandy1_count_saladBar")+",");
	sw.Write (PlayerPrefs.GetInt("isCandy2_count_saladBar")+",");
	sw.Write (PlayerPrefs.GetInt("isCandy3_count_saladBar")+",");
	
	sw.Write (PlayerPrefs.GetInt("stoveUpgradeNo_saladBar")+",");
	
	sw.Write (PlayerPrefs.GetInt("teaMachineUpgradeNo_saladBar")+",");
	
	sw.Write (PlayerPrefs.GetInt("hotTeaMachineUpgradeNo_saladBar")+",");
	
	sw.Write (PlayerPrefs.GetInt("fryMachineUpgradeNo_saladBar")+",");
	
	sw.Write (PlayerPrefs.GetInt("rotiUpgradeNo_saladBar")+",");
	
	sw.Write (PlayerPrefs.GetInt("teaUpgradeNo_saladBar")+",");
	
	sw.Write (PlayerPrefs.GetInt("hotTeaUpgradeNo_saladBar")+",");
	
	sw.Write (PlayerPrefs.GetInt("fryUpgradeNo_saladBar")+",");
	
	sw.Write (PlayerPrefs.GetInt("saladUpgradeNo_saladBar")+",");
	
	sw.Write (PlayerPrefs.GetInt("nodleUpgradeNo_saladBar")+",");
	
	sw.Write (PlayerPrefs.GetInt("nachoUpgradeNo_saladBar")+",");
	
	sw.Write (PlayerPrefs.GetInt("candy1UpgradeNo_saladBar")+",");
	
	sw.Write (PlayerPrefs.GetInt("candy2UpgradeNo_saladBar")+",");
	
	sw.Write (PlayerPrefs.GetInt("candy3UpgradeNo_saladBar")+",");

	
	sw.Write (PlayerPrefs.GetInt("Total_Cash")+",");
	
	sw.WriteLine();
	sw.WriteLine("#end#");
		
	sw.Flush ();
	sw.Close ();
	}
	
	void getStringFile ()
	{
		// Reads the whole local save file; throws if savegameLocally has not created it yet.
		stringFile = File.ReadAllText (filePath + fileNameLocal + fileExt);
	}
	
	void getRequestFile ()
	{
		// Throws FormatException if the file text is not an integer.
		CheckFileUpdateRequest = Convert.ToInt32 (File.ReadAllText (filePath + "SaveGameRequest" + fileExt));
	}
	
	
	/// <summary>
	/// Merges the local save file into PlayerPrefs, then reloads the scene. Levels and stars are
	/// taken from the file wholesale when it has at least as many unlocked levels; the other flags
	/// and numbers are merged one field at a time.
	/// </summary>
	public void ReadGameDataLocally_afterLoading() {
		StreamReader sr = new StreamReader (filePath + fileNameLocal + fileExt);
		string line = string.Empty;
		string[] arrayValues = null;
		int fileUnlockedCount = 0;
		int localUnlockedCount = 0;
		string[] prefabValues = null;
		// Gates the whole parse on the first marker being in the payload, which Update has just
		// written to the file.
		if(loadedstring.Contains("#LevelSaladStatus#"))
		{
		
		// Skips lines up to the section header; the next loop keeps only the last line before
		// #end#, which is the single value line savegameLocally writes.
		while (line != "#LevelSaladStatus#") {
			line = sr.ReadLine ();	
		} 
		
		while ((line = sr.ReadLine ()) != "#end#") {
			arrayValues = line.Split (new char[] { ',' });
		} 
	
	Level_no_arrayTemp_saladBar=PlayerPrefsX.GetIntArray("Level_no_arraySaladBar");
	// arrayValues needs 60 entries. A trailing comma on the written line gives 61 split entries, so index
	// 59 is the last value.
	for ( int j = 0; j < 60; j++){
		// Worked case: file "1,1,1,0,..." gives fileUnlockedCount 3, and local {1,1,0,...} gives
		// localUnlockedCount 2.
		if(arrayValues[j]=="1"){
			fileUnlockedCount++;
		}
		if(Level_no_arrayTemp_saladBar[j]==1)
		{
			localUnlockedCount++;
		}
	}
		// Ties go to the file, so with 3 against 2, or 2 against 2, all 60 level values are copied
		// in. Stars are read only in this branch, so when the local side has more unlocked levels,
		// both level and star data stay as they are.
		if(fileUnlockedCount>=localUnlockedCount)
		{	
			for ( int j = 0; j < 60; j++){
	
				Level_no_arrayTemp_saladBar[j]=Convert.ToInt32(arrayValues[j]);
				PlayerPrefsX.SetIntArray("Level_no_arraySaladBar", Level_no_arrayTemp_saladBar);
			}
	
		while (line != "#LevelSaladStarStatus#") {
			line = sr.ReadLine ();	
		} 
		
		while ((line = sr.ReadLine ()) != "#end#") {
			arrayValues = line.Split (new char[] { ',' });
		} 
		// Star values replace local ones outright, with no per-level comparison.
		for ( int j = 0; j < 60; j++){
			Level_star_arrayTemp_saladBar[j]=Convert.ToInt32(arrayValues[j]);
			PlayerPrefsX.SetIntArray("Level_star_arraySaladBar", Level_star_arrayTemp_saladBar);
		}
		} 
	
		// The scan resumes wherever the reader stopped, so it passes over the star section when
		// that section was not read.
		while (line != "#AllPrefabsKeySaladBar#") {
			line = sr.ReadLine ();	
		} 
		
		while ((line = sr.ReadLine ()) != "#end#") {
			prefabValues = line.Split (new char[] { ',' });
		} 
		
		// A merge can only turn the tutorial flag off: a saved False is copied in, and a saved
		// True leaves the local value alone.
		if(!Convert.ToBoolean(prefabValues[0]))
		{
			
			PlayerPrefsX.SetBool("isTutorialActive", Convert.ToBoolean(prefabValues[0]));
		}
	
	// Bought flags can only switch on: True in the file sets them, and False keeps the local
	// value, so a purchase recorded on either side survives.
	if(Convert.ToBoolean(prefabValues[1]))
		{
			
			PlayerPrefsX.SetBool("isCandy1_Bought_saladBar", Convert.ToBoolean(prefabValues[1]));
		}
		if(Convert.ToBoolean(prefabValues[2]))
		{
			
			PlayerPrefsX.SetBool("isCandy2_Bought_saladBar", Convert.ToBoolean(prefabValues[2]));
		}
		if(Convert.ToBoolean(prefabValues[3]))
		{
			
			PlayerPrefsX.SetBool("isCandy3_Bought_saladBar", Convert.ToBoolean(prefabValues[3]));
		}
		if(Convert.ToBoolean(prefabValues[4]))
		{
			
			PlayerPrefsX.SetBool("isSalad_Bought_saladBar", Convert.ToBoolean(prefabValues[4]));
		}
 if(Convert.ToBoolean(prefabValues[5]))
		{
			
			PlayerPrefsX.SetBool("isNodle_Bought_saladBar", Convert.ToBoolean(prefabValues[5]));
		}
		if(Convert.ToBoolean(prefabValues[6]))
		{
			
			PlayerPrefsX.SetBool("isNacho_Bought_saladBar", Convert.ToBoolean(prefabValues[6]));
		}
	
	
		// Numeric fields keep the larger of the file and local values. Example: file plateCount 3
		// and local 2 gives 3; file 1 and local 2 keeps 2.
		if(Convert.ToInt32(prefabValues[7])>PlayerPrefs.GetInt("plateCount_saladBar"))
		{
			
			PlayerPrefs.SetInt("plateCount_saladBar", Convert.ToInt32(prefabValues[7]));
		}
		
		
		if(Convert.ToInt32(prefabValues[8])>PlayerPrefs.GetInt("teaCount_saladBar"))
		{
			
			PlayerPrefs.SetInt("teaCount_saladBar", Convert.ToInt32(prefabValues[8]));
		}
		if(Convert.ToInt32(prefabValues[9])>PlayerPrefs.GetInt("hotTeaCount_saladBar"))
		{
			
			PlayerPrefs.SetInt("hotTeaCount_saladBar", Convert.ToInt32(prefabValues[9]));
		}
		if(Convert.ToInt32(prefabValues[10])>PlayerPrefs.GetInt("coldrinkCount_saladBar"))
		{
			
			PlayerPrefs.SetInt("coldrinkCount_saladBar", Convert.ToInt32(prefabValues[10]));
		}
		if(Convert.ToInt32(prefabValues[11])>PlayerPrefs.GetInt("frenchFryCount_saladBar"))
		{
			
			PlayerPrefs.SetInt("frenchFryCount_saladBar", Convert.ToInt32(prefabValues[11]));
		}
		if(Convert.ToInt32(prefabValues[12])>PlayerPrefs.GetInt("stoveCount_saladBar"))
		{
			
			PlayerPrefs.SetInt("stoveCount_saladBar", Convert.ToInt32(prefabValues[12]));
		}
			if(Convert.ToInt32(prefabValues[13])> PlayerPrefs.GetInt("isCandy1_count_saladBar"))
			{
				
				PlayerPrefs.SetInt("isCandy1_count_saladBar", Convert.ToInt32(prefabValues[13]));
			}
			if(Convert.ToInt32(prefabValues[14])>PlayerPrefs.GetInt("isCandy2_count_saladBar"))
			{
				
				PlayerPrefs.SetInt("isCandy2_count_saladBar", Convert.ToInt32(prefabValues[14]));
			}
			if(Convert.ToInt32(prefabValues[15])>PlayerPrefs.GetInt("isCandy3_count_saladBar"))
			{
				
				PlayerPrefs.SetInt("isCandy3_count_saladBar", Convert.ToInt32(prefabValues[15]));
			}
			if(Convert.ToInt32(prefabValues[16])>PlayerPrefs.GetInt("stoveUpgradeNo_saladBar"))
			{
				
				PlayerPrefs.SetInt("stoveUpgradeNo_saladBar", Convert.ToInt32(prefabValues[16]));
			}
			if(Convert.ToInt32(prefabValues[17])>PlayerPrefs.GetInt("teaMachineUpgradeNo_saladBar"))
			{
				
				PlayerPrefs.SetInt("teaMachineUpgradeNo_saladBar", Convert.ToInt32(prefabValues[17]));
			}
			if(Convert.ToInt32(prefabValues[18])>PlayerPrefs.GetInt("hotTeaMachineUpgradeNo_saladBar"))
			{
				
				PlayerPrefs.SetInt("hotTeaMachineUpgradeNo_saladBar", Convert.ToInt32(prefabValues[18]));
			}
			if(Convert.ToInt32(prefabValues[19])>PlayerPrefs.GetInt("fryMachineUpgradeNo_saladBar"))
			{
				
				PlayerPrefs.SetInt("fryMachineUpgradeNo_saladBar", Convert.ToInt32(prefabValues[19]));
			}
			
			if(Convert.ToInt32(prefabValues[20])>PlayerPrefs.GetInt("rotiUpgradeNo_saladBar"))
			{
				PlayerPrefs.SetInt("rotiUpgradeNo_saladBar", Convert.ToInt32(prefabValues[20]));
			}
			if(Convert.ToInt32(prefabValues[21])>PlayerPrefs.GetInt("teaUpgradeNo_saladBar"))
			{
				PlayerPrefs.SetInt("teaUpgradeNo_saladBar", Convert.ToInt32(prefabValues[21]));
			}
			
			if(Convert.ToInt32(prefabValues[22])>PlayerPrefs.GetInt("hotTeaUpgradeNo_saladBar"))
			{
				PlayerPrefs.SetInt("hotTeaUpgradeNo_saladBar", Convert.ToInt32(prefabValues[22]));
			}
			
			if(Convert.ToInt32(prefabValues[23])>PlayerPrefs.GetInt("fryUpgradeNo_saladBar"))
			{
				PlayerPrefs.SetInt("fryUpgradeNo_saladBar", Convert.ToInt32(prefabValues[23]));
				
			}
			if(Convert.ToInt32(prefabValues[24])>PlayerPrefs.GetInt("saladUpgradeNo_saladBar"))
			{
				PlayerPrefs.SetInt("saladUpgradeNo_saladBar", Convert.ToInt32(prefabValues[24]));
				
			}
			if(Convert.ToInt32(prefabValues[25])>PlayerPrefs.GetInt("nodleUpgradeNo_saladBar"))
			{
				PlayerPrefs.SetInt("nodleUpgradeNo_saladBar", Convert.ToInt32(prefabValues[25]));
				
			}
			if(Convert.ToInt32(prefabValues[26])>PlayerPrefs.GetInt("nachoUpgradeNo_saladBar"))
			{
				PlayerPrefs.SetInt("nachoUpgradeNo_saladBar", Convert.ToInt32(prefabValues[26]));
				
			}
			if(Convert.ToInt32(prefabValues[27])>PlayerPrefs.GetInt("candy1UpgradeNo_saladBar"))
			{
				PlayerPrefs.SetInt("candy1UpgradeNo_saladBar", Convert.ToInt32(prefabValues[27]));
				
			}
			if(Convert.ToInt32(prefabValues[28])>PlayerPrefs.GetInt("candy2UpgradeNo_saladBar"))
			{
				PlayerPrefs.SetInt("candy2UpgradeNo_saladBar", Convert.ToInt32(prefabValues[28]));
				
			}
			if(Convert.ToInt32(prefabValues[29])>PlayerPrefs.GetInt("candy3UpgradeNo_saladBar"))
			{
				PlayerPrefs.SetInt("candy3UpgradeNo_saladBar", Convert.ToInt32(prefabValues[29]));
			}
		
			// Total_Cash follows the same larger-wins rule, so a lower local balance is raised to
			// the file's value.
			if(Convert.ToInt32(prefabValues[30])>PlayerPrefs.GetInt("Total_Cash"))
			{
				PlayerPrefs.SetInt("Total_Cash", Convert.ToInt32(prefabValues[30]));
			}
		}
		sr.Close ();
	
			// The reload happens even when the payload lacked the level marker and nothing was
			// merged; a scene named engine keeps running.
			if(Application.loadedLevelName!="engine")
				Application.LoadLevel(Application.loadedLevel);
	}
	
	/// <summary>
	/// Writes a default only for keys that are missing, so existing values are untouched; on a
	/// fresh install these defaults are what a merge compares against.
	/// </summary>
	private void chkPreFabStatus ()
	{

		
		// Index 0 is set in the buffer before the seed, so a new player starts with level 1 at
		// value 1 and the rest at 0.
		Level_no_arrayTemp_saladBar[0]=1;
		if(!PlayerPrefs.HasKey("Level_no_arraySaladBar"))
			PlayerPrefsX.SetIntArray("Level_no_arraySaladBar",Level_no_arrayTemp_saladBar);
		
		
		
		Level_star_arrayTemp_saladBar[0]=0;
		if(!PlayerPrefs.HasKey("Level_star_arraySaladBar"))
			PlayerPrefsX.SetIntArray("Level_star_arraySaladBar",Level_star_arrayTemp_saladBar);
		
		// New players start with 999 cash.
		if(!PlayerPrefs.HasKey("Total_Cash")){
			PlayerPrefs.SetInt("Total_Cash",999);
		}
		if(!PlayerPrefs.HasKey("leaderBoardScore")){
			PlayerPrefs.SetInt("leaderBoardScore",0);
		}
		
		
		if(!PlayerPrefs.HasKey("removeAdd")){
			PlayerPrefsX.SetBool("removeAdd",false);
		}
		if(!PlayerPrefs.HasKey("unlimitedPudding")){
			PlayerPrefsX.SetBool("unlimitedPudding",false);
		}
		
		if(!PlayerPrefs.HasKey("isPack4Bought")){
			
			PlayerPrefsX.SetBool("isPack4Bought",false);
		}
		// Unlike the other bought flags, this one defaults to true.
		if(!PlayerPrefs.HasKey("isSaladBarBought")){
			PlayerPrefsX.SetBool("isSaladBarBought",true);
		}
		if(!PlayerPrefs.HasKey("isCandy1_Bought_saladBar")){
			PlayerPrefsX.SetBool("isCandy1_Bought_saladBar",false);
		}
		
		if(!PlayerPrefs.HasKey("isCandy2_Bought_saladBar")){
			
			PlayerPrefsX.SetBool("isCandy2_Bought_saladBar",false);
		}
		if(!PlayerPrefs.HasKey("isCandy3_Bought_saladBar")){
			PlayerPrefsX.SetBool("isCandy3_Bought_saladBar",false);
		}
		
		if(!PlayerPrefs.HasKey("isSalad_Bought_saladBar")){
			
			PlayerPrefsX.SetBool("isSalad_Bought_saladBar",false);
		}
		
		if(!PlayerPrefs.HasKey("isNodle_Bought_saladBar")){
			PlayerPrefsX.SetBool("isNodle_Bought_saladBar",false);
		}
		
		if(!PlayerPrefs.HasKey("isNacho_Bought_saladBar")){
			
			PlayerPrefsX.SetBool("isNacho_Bought_saladBar",false);
		}
		
		// plateCount, teaCount and stoveCount start at 1; the other three counts start at 0.
		if(!PlayerPrefs.HasKey("plateCount_saladBar")){
			PlayerPrefs.SetInt("plateCount_saladBar",1);
		}
		
		if(!PlayerPrefs.HasKey("teaCount_saladBar")){
			
			PlayerPrefs.SetInt("teaCount_saladBar",1);
		}
		
		if(!PlayerPrefs.HasKey("hotTeaCount_saladBar")){
			
			PlayerPrefs.SetInt("hotTeaCount_saladBar",0);
		}
		if(!PlayerPrefs.HasKey("coldrinkCount_saladBar")){
			PlayerPrefs.SetInt("coldrinkCount_saladBar",0);
		}
		
		if(!PlayerPrefs.HasKey("frenchFryCount_saladBar")){
			PlayerPrefs.SetInt("frenchFryCount_saladBar",0);
		}
		
		if(!PlayerPrefs.HasKey("stoveCount_saladBar")){
			
			PlayerPrefs.SetInt("stoveCount_saladBar",1);
		}
		
		// These timing keys are seeded here but are not in the save file, so a cloud load never
		// changes them.
		if(!PlayerPrefs.HasKey("stoveMakingTime_saladBar")){

			PlayerPrefs.SetInt("stoveMakingTime_saladBar",8);
		}
		
		if(!PlayerPrefs.HasKey("stoveBurningTime_saladBar")){

			PlayerPrefs.SetInt("stoveBurningTime_saladBar",8);
		}

		if(!PlayerPrefs.HasKey("teaMakingTime_saladBar")){

			PlayerPrefs.SetInt("teaMakingTime_saladBar",8);
		}
		
		if(!PlayerPrefs.HasKey("hotTeaMakingTime_saladBar")){

			PlayerPrefs.SetInt("hotTeaMakingTime_saladBar",8);
		}
		
		if(!PlayerPrefs.HasKey("coldrinkTime_saladBar")){
			PlayerPrefs.SetInt("coldrinkTime_saladBar",8);
		}
		
		if(!PlayerPrefs.HasKey("frenchFryTime_saladBar")){

			PlayerPrefs.SetInt("frenchFryTime_saladBar",8);
		}


		
		/********* For upgradation ****************/
		
		
		if(!PlayerPrefs.HasKey("isCandy1_count_saladBar")){
			
			PlayerPrefs.SetInt("isCandy1_count_saladBar",0);
		}
		
		if(!PlayerPrefs.HasKey("isCandy2_count_saladBar")){
			PlayerPrefs.SetInt("isCandy2_count_saladBar",0);
		}
		
		if(!PlayerPrefs.HasKey("isCandy3_count_saladBar")){
			PlayerPrefs.SetInt("isCandy3_count_saladBar",0);
		}
		
		if(!PlayerPrefs.HasKey("stoveUpgradeNo_saladBar")){
			
			PlayerPrefs.SetInt("stoveUpgradeNo_saladBar",0);
		}
		
		if(!PlayerPrefs.HasKey("teaMachineUpgradeNo_saladBar")){
			PlayerPrefs.SetInt("teaMachineUpgradeNo_saladBar",0);
		}
		
		if(!PlayerPrefs.HasKey("hotTeaMachineUpgradeNo_saladBar")){
			PlayerPrefs.SetInt("hotTeaMachineUpgradeNo_saladBar",0);
		}
		
		if(!PlayerPrefs.HasKey("fryMachineUpgradeNo_saladBar")){
			
			PlayerPrefs.SetInt("fryMachineUpgradeNo_saladBar",0);
		}
		
		if(!PlayerPrefs.HasKey("rotiUpgradeNo_saladBar")){
			
			PlayerPrefs.SetInt("rotiUpgradeNo_saladBar",0);
		}
		
		if(!PlayerPrefs.HasKey("teaUpgradeNo_saladBar")){
			
			PlayerPrefs.SetInt("teaUpgradeNo_saladBar",0);
		}
		
		if(!PlayerPrefs.HasKey("hotTeaUpgradeNo_saladBar")){
			
			PlayerPrefs.SetInt("hotTeaUpgradeNo_saladBar",0);
		}
		
		if(!PlayerPrefs.HasKey("fryUpgradeNo_saladBar")){
			
			PlayerPrefs.SetInt("fryUpgradeNo_saladBar",0);
		}
		if(!PlayerPrefs.HasKey("saladUpgradeNo_saladBar")){
			
			PlayerPrefs.SetInt("saladUpgradeNo_saladBar",0);
		}
		
		if(!PlayerPrefs.HasKey("nodleUpgradeNo_saladBar")){
			
			PlayerPrefs.SetInt("nodleUpgradeNo_saladBar",0);
		}
		
		if(!PlayerPrefs.HasKey("nachoUpgradeNo_saladBar")){
			
			PlayerPrefs.SetInt("nachoUpgradeNo_saladBar",0);
		}
		if(!PlayerPrefs.HasKey("candy1UpgradeNo_saladBar")){
			
			PlayerPrefs.SetInt("candy1UpgradeNo_saladBar",0);
		}
		
		if(!PlayerPrefs.HasKey("candy2UpgradeNo_saladBar")){
			PlayerPrefs.SetInt("candy2UpgradeNo_saladBar",0);
		}
		
		if(!PlayerPrefs.HasKey("candy3UpgradeNo_saladBar")){
			PlayerPrefs.SetInt("candy3UpgradeNo_saladBar",0);
		}
		
		/************** upgradation ends **************/

	}
	
	
	void savecloudData(string Data) {
		// Overwrites the local save file with the downloaded text, so the previous local copy is
		// gone before the merge runs.
		File.WriteAllText (filePath + fileNameLocal + fileExt, Data);
	}

	/// <summary>
	/// Acts only when the returned text contains the level marker. Example: a stored "4" becomes 5,
	/// is stored as "5" and is written to SaveGameRequest.txt.
	/// </summary>
	void onSaved (string data)
	{
		if (data.Contains ("#LevelSaladStatus#")) {
			// If the key is missing, the current field value is stored unchanged.
			if (PlayerPrefs.HasKey ("CheckFileUpdateRequest")) {
				CheckFileUpdateRequest = Convert.ToInt32 (PlayerPrefs.GetString ("CheckFileUpdateRequest"));
				CheckFileUpdateRequest = CheckFileUpdateRequest + 1;
			}
			
			PlayerPrefs.SetString ("CheckFileUpdateRequest", "" + CheckFileUpdateRequest);
			savegameRequest ();
		}
	}
		
		/// <summary>
		/// Only stores the payload and raises a flag. The merge runs later, when the next Update
		/// polls onloadReturned.
		/// </summary>
		public void onLoadGame(string data) {
			loadedstring = data;
			onloadReturned = true;
		}
		void onGoogleConnected (string data)
		{
			// Asks for a cloud load only while the stored counter is 0, before any save on this
			// device has been counted; once onSaved has run, connecting no longer pulls cloud
			// data. Throws FormatException if the stored string is not an integer.
			if (Convert.ToInt32 (PlayerPrefs.GetString ("CheckFileUpdateRequest")) == 0) {
				callActivity ("loadGameState", "GameRequestNew");
			}
		}

		/// <summary>
		/// Calls a method of the game's Android activity, which reaches Google Play.
		/// </summary>
		void callActivity (string method, params object[] args)
		{
			// Looks up the activity's static ctx field on every call and disposes both Java
			// references afterwards; args are passed to the Java method as given.
			using (AndroidJavaClass activityClass = new AndroidJavaClass("com.games.apps.main.MainPanelActivity")) {
				using (AndroidJavaObject activityContext = activityClass.GetStatic<AndroidJavaObject>("ctx")) {
					activityContext.Call (method, args);
				}
			}
		}

}
