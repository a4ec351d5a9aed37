// The jobs, run as a user runs them: through the start in example/, a frame a line.
using System;
using System.IO;
using System.Linq;
using StartApp;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Each test gets a fresh host in its own temporary folder, but PlayerPrefs, StandIn.Reports and
/// Host.scripts are static and shared, so parallel tests would mix their state; the assembly
/// attribute above runs them one at a time.
/// </summary>
public class JobTests : IDisposable
{
	/// <summary>
	/// GetStatic joins the field name to the class name with a dot, and Call prefixes "Android ",
	/// so each activity call is reported under this prefix.
	/// </summary>
	const string Activity = "Android com.games.apps.main.MainPanelActivity.ctx.";
	readonly string folder = Path.Combine (Path.GetTempPath (), Path.GetRandomFileName ());

	/// <summary>
	/// The reset must come before Begin, because Begin sends Start to both scripts and they read
	/// the store as it then stands.
	/// </summary>
	public JobTests ()
	{
		PlayerPrefs.DeleteAll ();
		StandIn.Reports.Clear ();
		Application.quitRequested = false;
		Application.loadedLevelName = "";
		StartAppWrapper.adTakesBackKey = false;
		Host.Begin (folder);
	}

	public void Dispose ()
	{
		Directory.Delete (folder, true);
	}

	/// <summary>
	/// Begin sets persistentDataPath to this folder, so the scripts' save file lands here.
	/// </summary>
	string SaveFile => File.ReadAllText (Path.Combine (folder, "GameNewDATA.txt"));

	/// <summary>
	/// Pads with zeros to sixty entries: Sixty (1, 1) gives 1, 1 and then 58 zeros, and Sixty ()
	/// gives sixty zeros.
	/// </summary>
	static int[] Sixty (params int[] first) => first.Concat (new int[60 - first.Length]).ToArray ();

	/// <summary>
	/// Writes straight into the store, without going through either script.
	/// </summary>
	static void SetState (int[] levels, int[] stars, bool tutorial, bool candy1, int plates, int cash)
	{
		PlayerPrefsX.SetIntArray ("Level_no_arraySaladBar", Sixty (levels));
		PlayerPrefsX.SetIntArray ("Level_star_arraySaladBar", Sixty (stars));
		PlayerPrefsX.SetBool ("isTutorialActive", tutorial);
		PlayerPrefsX.SetBool ("isCandy1_Bought_saladBar", candy1);
		PlayerPrefs.SetInt ("plateCount_saladBar", plates);
		PlayerPrefs.SetInt ("Total_Cash", cash);
	}

	// Hands a save file back as the Android side does; the next frame's Update merges it.
	static void LoadFromCloud (string payload)
	{
		// Frame splits on spaces and turns each "\n" back into a newline, so real newlines must be
		// escaped here and a payload with spaces would arrive as several arguments.
		Host.Frame ("onLoadGame " + payload.Replace ("\n", "\\n"));
	}

	[Fact]
	public void FirstStartStoresDefaultsOnlyForAbsentKeys ()
	{
		// The constructor already ran Begin on an empty store; this second start keeps one key so
		// the test can check that it is not overwritten.
		PlayerPrefs.DeleteAll ();
		PlayerPrefs.SetInt ("plateCount_saladBar", 4);
		Host.Begin (folder);
		Assert.Equal (999, PlayerPrefs.GetInt ("Total_Cash"));
		Assert.Equal (4, PlayerPrefs.GetInt ("plateCount_saladBar"));
		Assert.True (PlayerPrefsX.GetBool ("isSaladBarBought"));
		Assert.Equal (Sixty (1), PlayerPrefsX.GetIntArray ("Level_no_arraySaladBar"));
		Assert.Equal (8, PlayerPrefs.GetInt ("stoveMakingTime_saladBar"));
		Assert.Equal ("0", PlayerPrefs.GetString ("CheckFileUpdateRequest"));
	}

	[Fact]
	public void SaveLocallyWritesThreeSectionsWithCashLast ()
	{
		PlayerPrefs.DeleteKey ("Level_star_arraySaladBar");
		PlayerPrefs.SetInt ("Total_Cash", 1234);
		Host.Frame ("savegameLocally");
		string[] lines = File.ReadAllLines (Path.Combine (folder, "GameNewDATA.txt"));
		Assert.Equal (new[] { "#LevelSaladStatus#", "#end#", "#LevelSaladStarStatus#", "#end#", "#AllPrefabsKeySaladBar#", "#end#" },
			new[] { lines[0], lines[2], lines[3], lines[5], lines[6], lines[8] });
		Assert.Equal (9, lines.Length);
		Assert.Equal (string.Join (",", Sixty (1)) + ",", lines[1]);
		Assert.Equal (string.Join (",", Sixty ()) + ",", lines[4]);
		string[] items = lines[7].Split (',');
		Assert.Equal (32, items.Length);
		Assert.Equal ("1234", items[30]);
	}

	[Fact]
	public void CloudLoadTakesTheFileWithMoreLevelsAndMergesItemsUpward ()
	{
		// The cloud side gets three levels and 5000 cash; the local side then has two levels but
		// five plates and the first candy bought.
		SetState (new[] { 1, 1, 1 }, new[] { 3, 2, 1 }, false, false, 0, 5000);
		Host.Frame ("savegameLocally");
		string payload = SaveFile;
		SetState (new[] { 1, 1 }, new[] { 1, 1 }, true, true, 5, 100);
		// With the file gone, any file read afterwards can only have been written by the load.
		File.Delete (Path.Combine (folder, "GameNewDATA.txt"));
		LoadFromCloud (payload);
		Assert.Equal (payload, SaveFile);
		Assert.Equal (Sixty (1, 1, 1), PlayerPrefsX.GetIntArray ("Level_no_arraySaladBar"));
		Assert.Equal (Sixty (3, 2, 1), PlayerPrefsX.GetIntArray ("Level_star_arraySaladBar"));
		Assert.Equal (5000, PlayerPrefs.GetInt ("Total_Cash"));
		// Plates and the candy keep the higher local values, while levels, stars and cash come
		// from the file.
		Assert.Equal (5, PlayerPrefs.GetInt ("plateCount_saladBar"));
		Assert.True (PlayerPrefsX.GetBool ("isCandy1_Bought_saladBar"));
		Assert.False (PlayerPrefsX.GetBool ("isTutorialActive"));
		Assert.Contains ("Application.LoadLevel(0)", StandIn.Reports);
	}

	[Fact]
	public void CloudLoadWithFewerLevelsKeepsBothArraysAndTheFinishedTutorial ()
	{
		SetState (new[] { 1 }, new[] { 3 }, true, false, 0, 0);
		Host.Frame ("savegameLocally");
		string payload = SaveFile;
		SetState (new[] { 1, 1 }, new[] { 2, 2 }, false, false, 0, 0);
		// Under this level name the load is expected to skip LoadLevel(0).
		Application.loadedLevelName = "engine";
		LoadFromCloud (payload);
		Assert.Equal (Sixty (1, 1), PlayerPrefsX.GetIntArray ("Level_no_arraySaladBar"));
		Assert.Equal (Sixty (2, 2), PlayerPrefsX.GetIntArray ("Level_star_arraySaladBar"));
		Assert.False (PlayerPrefsX.GetBool ("isTutorialActive"));
		Assert.DoesNotContain ("Application.LoadLevel(0)", StandIn.Reports);
	}

	[Fact]
	public void ConfirmedSaveRaisesTheCounterOnlyForGameData ()
	{
		string requestFile = Path.Combine (folder, "SaveGameRequest.txt");
		// An argument other than the level tag leaves both the counter and the request file
		// untouched.
		Host.Frame ("onSaved other");
		Assert.Equal ("0", PlayerPrefs.GetString ("CheckFileUpdateRequest"));
		Assert.False (File.Exists (requestFile));
		Host.Frame ("onSaved #LevelSaladStatus#");
		Host.Frame ("onSaved #LevelSaladStatus#");
		Assert.Equal ("2", PlayerPrefs.GetString ("CheckFileUpdateRequest"));
		Assert.Equal ("2", File.ReadAllText (requestFile));
	}

	[Fact]
	public void SignInLoadsTheCloudGameOnlyBeforeAConfirmedSave ()
	{
		Host.Frame ("onGoogleConnected x");
		Host.Frame ("onSaved #LevelSaladStatus#");
		Host.Frame ("onGoogleConnected x");
		// After one confirmed save, the second connect sends no further load request.
		Assert.Single (StandIn.Reports.Where (report => report.StartsWith ("Android")), Activity + "loadGameState(GameRequestNew)");
	}

	[Fact]
	public void CloudSaveHandsTheSaveFileToTheActivity ()
	{
		Host.Frame ("savegameLocally");
		Host.Frame ("MakeScreenshotAndSaveGameData");
		Assert.Contains (Activity + "saveGameState(GameRequestNew, " + SaveFile + ")", StandIn.Reports);
	}

	[Fact]
	public void GooglePlayCallsReachTheActivityAndAchievementsOnlyWhileTesting ()
	{
		// The Class.Method line goes through Host.Call, whose Convert.ChangeType turns "true" into
		// a bool; the two achievement calls before it send nothing.
		foreach (string line in new[] { "showLeaderBoardsUI", "ConncetButtonPress", "submitScore 42", "showAchievementsUI",
			"reportAchievement a1", "incrementAchievement a2 3", "PlayerPrefsX.SetBool isTestingId true", "reportAchievement a1", "incrementAchievement a2 3" })
			Host.Frame (line);
		Assert.Equal (new[] { "showLeaderBoards()", "connect()", "submitScore(42)", "showAchievements()", "unlockAchievement(a1)", "incrementAchievement(a2, 3)" }
			.Select (call => Activity + call), StandIn.Reports.Where (report => report.StartsWith ("Android")));
	}

	[Fact]
	public void AdIsLoadedAndTheSplashShown ()
	{
		// An empty line calls nothing, so these frames only run Update and OnGUI; the reports also
		// include whatever Start printed after the constructor cleared them.
		Host.Frame ("");
		Host.Frame ("");
		Assert.Equal (new[] { "StartApp loadAd", "StartApp showSplash" }, StandIn.Reports);
		Assert.False (Application.quitRequested);
	}

	[Fact]
	public void BackKeyQuitsUnlessTheAdTakesIt ()
	{
		StartAppWrapper.adTakesBackKey = true;
		// "Escape" sets the released key for this one frame only; Frame resets it afterwards.
		Host.Frame ("Escape");
		Assert.False (Application.quitRequested);
		StartAppWrapper.adTakesBackKey = false;
		Host.Frame ("Escape");
		Assert.True (Application.quitRequested);
	}
}
