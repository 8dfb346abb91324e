/*
 * Runs sign-in, cloud backup and restore, the localized login screen and character creation end to
 * end through the game's own components. Fresh rebuilds a world with no prefs file or profile
 * folder. Driver.Register places prefabs and textures where the game loads them by path, Click
 * presses GUI controls by their drawn text, and RunUntil steps the Driver until a condition holds.
 * Sync tests sign in with SignIn, seed cloud fields with Cloud, start a PostBrutalCloudSync
 * through Sync, then wait for the prefab it instantiates or for its static progress fields.
 * FaceRoom tests build a head, body and cameras with NewFaceRoom and walk through the stages with
 * Press.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using MBS;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Sign-in, cloud save (against the MBS stand-in and the TimeServer stand-in) and character creation.
public class Part2Tests
{
	// A new world with no saved prefs or profile folder; newCloud = false keeps the sign-in service's accounts (a new device).
	static void Fresh(bool newCloud = true)
	{
		Driver.Reset();
		// The folder is created first so the recursive Delete always has something to remove,
		// since Directory.Delete throws on a missing path; File.Delete needs no such step.
		Directory.CreateDirectory(Application.persistentDataPath + "/Profile_Slot_1");
		Directory.Delete(Application.persistentDataPath + "/Profile_Slot_1", true);
		File.Delete(Application.persistentDataPath + "/PlayerPrefs.dat");
		// Keeping wu_accounts.json is what lets the second half of J21 sign in as ana again.
		if (newCloud) File.Delete(Application.persistentDataPath + "/wu_accounts.json");
		// Sign-in state is static, so it is cleared here as well.
		WULogin.logged_in = false;
		DialogLocalization.language = "English";
		// Engine and LocalSaveKeys are created after the reset, so every test starts with both
		// present.
		new GameObject("Engine").AddComponent(typeof(Engine));
		new GameObject("Save Keys").AddComponent(typeof(LocalSaveKeys));
	}

	static void RunUntil(Func<bool> done)
	{
		Stopwatch w = Stopwatch.StartNew();
		while (!done() && w.ElapsedMilliseconds < 20000) Driver.Step();
		Assert.True(done());
	}

	// Clicks the last GUI control drawn with this text.
	static void Click(string text)
	{
		// One frame runs first so the current GUI is drawn and recorded. Last picks the most
		// recent control with that text and throws if there is none, and the two frames afterwards
		// let the click's handlers run.
		Driver.RunFrames(1);
		Driver.Click(Driver.guiDrawn.Last(d => d.text == text).rect.center);
		Driver.RunFrames(2);
	}

	static GameObject Prefab(string name)
	{
		GameObject g = new GameObject(name);
		// Registered as the original object. Made looks for the "(Clone)" name Unity gives
		// instantiated copies, so it turns true only once the game has instantiated the prefab.
		Driver.Register("Prefabs/" + name, g);
		return g;
	}

	static bool Made(string name) => GameObject.Find(name + "(Clone)") != null;
	/// <summary>
	/// Array.Find returns null when no token matches, so reading value then throws and fails the
	/// test.
	/// </summary>
	static string Token(string name) => Array.Find(DialogUI.dui.tokens, t => t.name == name).value;
	static Text NewText() => (Text)new GameObject("Text").AddComponent(typeof(Text));
	static string ProfileDir() => Application.persistentDataPath + Engine.saveSlot;
	/// <summary>
	/// Path prefix for the base templates; callers append a colour name such as Red, Black or Blue.
	/// </summary>
	const string Templates = "3D/Actors/FaceRoom/Tex_ClothesAndHair/BaseTemplate - ";

	// A game texture at a Resources path (the art is not here).
	static Texture2D Art(string path)
	{
		// A small 2×2 texture registered at the path, so tests can check by identity with
		// Assert.Same that the game picked it.
		Texture2D t = new Texture2D(2, 2);
		Driver.Register(path, t);
		return t;
	}

	static void SignIn(string user)
	{
		// Both calls pass null callbacks; the three frames let the responses arrive before later
		// checks.
		WULogin.RegisterAccount(user, "password1", user + "@mail.test", null, null);
		WULogin.AttemptToLogin(user, "password1", null, null);
		Driver.RunFrames(3);
	}

	// Data already in the cloud, as an earlier backup left it (the signed-in account, game 238).
	static void Cloud(params string[] fields)
	{
		cmlData d = new cmlData();
		// Arguments alternate key and value, so an odd count would index past the end of the
		// array.
		for (int i = 0; i < fields.Length; i += 2) d.Set(fields[i], fields[i + 1]);
		WUData.UpdateCategory(string.Empty, d, 238, null, null);
		Driver.RunFrames(2);
	}

	static PostBrutalCloudSync Sync(PostBrutalCloudSync.WPCS_Action action)
	{
		PostBrutalCloudSync s = (PostBrutalCloudSync)new GameObject("Sync").AddComponent(typeof(PostBrutalCloudSync));
		s.action = action;
		// TimeServer.Url() is the address the sync fetches its timestamp from;
		// J26_NoTimeServerFailsTheSync overrides it with a closed port.
		s.serverPhpTimeFilepath = TimeServer.Url();
		// Returned before any frame runs, so callers can still set its dialogs and options.
		return s;
	}

	// The sign-in scene: "Dialog UI", the login screen, the tracker and its prefabs; signs in through the screen when user is given.
	static PostBrutalLoginTracker LoginScene(string user)
	{
		GameObject dui = new GameObject("Dialog UI");
		dui.AddComponent(typeof(DialogUI));
		dui.AddComponent(typeof(LDC_SendMessageFromC));
		WUUGLoginGUI gui = (WUUGLoginGUI)new GameObject("Login").AddComponent(typeof(WUUGLoginGUI));
		PostBrutalLoginTracker t = (PostBrutalLoginTracker)new GameObject("Tracker").AddComponent(typeof(PostBrutalLoginTracker));
		t.uiText = NewText();
		t.autoLoginConfirmDialog = Prefab("Confirm Login");
		t.connectionFailedDialog = Prefab("Connection Failed");
		// The sync prefab is a live, active sync object in the scene, and it is also registered
		// under Prefabs/Sync.
		t.syncPrefab = Sync(PostBrutalCloudSync.WPCS_Action.AutoSync).gameObject;
		Driver.Register("Prefabs/Sync", t.syncPrefab);
		// With no user, the scene runs a single frame and stays signed out.
		if (user == null) { Driver.RunFrames(1); return t; }
		WULogin.RegisterAccount(user, "password1", user + "@mail.test", null, null);
		// Sign In is pressed once before the credentials are filled in and again after; the test
		// then waits for the auto-login confirm dialog.
		Click("Sign In");
		gui.username = user;
		gui.password = "password1";
		Click("Sign In");
		RunUntil(() => Made("Confirm Login"));
		return t;
	}

	[Fact]
	public void J21_J22_J24_J26_J27_J28_SignInBacksUpThenRestoresOnANewDevice()
	{
		Fresh();
		// Keys span slots 1 to 3 and several kinds (string, float, int, a -1 achievement value,
		// and a datalog listed in dataLogs), all of which the backup must carry.
		PlayerPrefs.SetString("PROFILE_SLOT_1_NAME", "Ana");
		PlayerPrefs.SetFloat("PROFILE_SLOT_1_XP_LEVEL", 4f);
		PlayerPrefs.SetInt("PROFILE_SLOT_1_INV_USE_MELEE", 1);
		PlayerPrefs.SetInt("PROFILE_SLOT_1_GLOBAL_ACHIEVEMENT_002", -1);
		PlayerPrefs.SetString("PROFILE_SLOT_2_SKILLS", "3,1,0");
		PlayerPrefs.SetString("PROFILE_SLOT_3_INV_AMMO", "12");
		LocalSaveKeys.comp.dataLogs = new[] { "DATALOG_ATC_01" };
		PlayerPrefs.SetInt("PROFILE_SLOT_1_DATALOG_ATC_01", 1);
		PostBrutalLoginTracker t = LoginScene("ana");
		// The confirm dialog's token shows the slot 1 name.
		Assert.Equal("Ana", Token("Local Variable 1"));
		t.SendMessage("ConfirmAutoLogin");
		t.SendMessage("ConfirmAutoLogin");
		RunUntil(() => t.uiText.text.Contains("Backup Complete!"));
		// Single counts every sync object, including the registered one that LoginScene leaves
		// live in the scene.
		Assert.Single(UnityEngine.Object.FindObjectsOfType(typeof(PostBrutalCloudSync)));
		Assert.Contains("WPCS: First Backup detected.", Driver.log);
		Assert.True(PlayerPrefs.GetInt("POSTBRUTAL_LAST_CLOUDSAVE_TIMESTAMP") > 1500000000);

		// Second half: new prefs and a new profile folder but the same accounts, as on a new
		// device.
		Fresh(false);
		// A slot 3 name absent from the backup; because the restore removes it, restoring replaces
		// local profiles rather than merging with them.
		PlayerPrefs.SetString("PROFILE_SLOT_3_NAME", "Old");
		t = LoginScene("ana");
		t.SendMessage("ConfirmAutoLogin");
		RunUntil(() => t.uiText.text.Contains("Restore Complete!"));
		Assert.Equal("Ana", PlayerPrefs.GetString("PROFILE_SLOT_1_NAME"));
		Assert.Equal(4f, PlayerPrefs.GetFloat("PROFILE_SLOT_1_XP_LEVEL"));
		Assert.Equal(1, PlayerPrefs.GetInt("PROFILE_SLOT_1_INV_USE_MELEE"));
		Assert.Equal(-1, PlayerPrefs.GetInt("PROFILE_SLOT_1_GLOBAL_ACHIEVEMENT_002"));
		Assert.Equal("3,1,0", PlayerPrefs.GetString("PROFILE_SLOT_2_SKILLS"));
		Assert.Equal("12", PlayerPrefs.GetString("PROFILE_SLOT_3_INV_AMMO"));
		Assert.Equal(1, PlayerPrefs.GetInt("PROFILE_SLOT_1_DATALOG_ATC_01"));
		Assert.False(PlayerPrefs.HasKey("PROFILE_SLOT_3_NAME"));
		Assert.Equal("true", PlayerPrefs.GetString("PROFILE_SLOT_1_WELLENEX_RESTORED"));
		Assert.Equal(1, PlayerPrefs.GetInt("LOGGED_IN_WITH_WELLENEX_ACCOUNT"));
		// Tokens 5 and 6 are filled from the restored data once the restore completes.
		Assert.Equal("4", Token("Local Variable 5"));
		Assert.Equal("1", Token("Local Variable 6"));
	}

	[Fact]
	public void J23_LogOutDeletesTheCloudSaveTimestamp()
	{
		Fresh();
		PostBrutalLoginTracker t = LoginScene("bo");
		t.SendMessage("ConfirmAutoLogin");
		// Any stored timestamp, here 5, must be removed when signing out.
		PlayerPrefs.SetInt("POSTBRUTAL_LAST_CLOUDSAVE_TIMESTAMP", 5);
		t.SendMessage("LogOut");
		// LogOut sets the signing-out text synchronously, before any frame runs.
		Assert.Equal("<b>Signing Out ...</b>", t.uiText.text);
		Driver.RunFrames(2);
		Assert.False(WULogin.logged_in);
		Assert.False(PlayerPrefs.HasKey("POSTBRUTAL_LAST_CLOUDSAVE_TIMESTAMP"));
		Assert.StartsWith("<b>Sign In</b>", t.uiText.text);
		// A later sign-in syncs again.
		t.SendMessage("ConfirmAutoLogin");
		// The registered sync object in the scene counts as one, so 2 means the new sign-in added
		// exactly one more.
		Assert.Equal(2, UnityEngine.Object.FindObjectsOfType(typeof(PostBrutalCloudSync)).Length);
	}

	[Fact]
	public void J23_FailedLogOutShowsConnectionFailed()
	{
		Fresh();
		PostBrutalLoginTracker t = LoginScene(null);
		// With no signed-in account, LogOut fails: the Connection Failed prefab is instantiated
		// and the status text is cleared.
		t.SendMessage("LogOut");
		Driver.RunFrames(2);
		Assert.True(Made("Connection Failed"));
		Assert.Equal("", t.uiText.text);
	}

	[Fact]
	public void J25_PlayAsGuestOpensOfflinePlay()
	{
		Fresh();
		PostBrutalLoginTracker t = LoginScene(null);
		t.playOfflinePrefab = Prefab("Play Offline");
		// PlayAsGuest instantiates the offline prefab at once, without any frame running.
		t.PlayAsGuest();
		Assert.True(Made("Play Offline"));
	}

	[Fact]
	public void J26_NewerCloudVersionOffersTheUpdate()
	{
		Fresh();
		SignIn("cy");
		// A cloud VERSION of 2 is treated as newer than the running game.
		Cloud("VERSION", "2");
		PlayerPrefs.SetInt("LOGGED_IN_WITH_WELLENEX_ACCOUNT", 1);
		PostBrutalCloudSync s = Sync(PostBrutalCloudSync.WPCS_Action.Backup);
		s.createOnUpdateAvailable = Prefab("Update Available");
		RunUntil(() => Made("Update Available"));
		// Offering the update also clears the signed-in flag, and the sync stops at the version
		// check.
		Assert.False(PlayerPrefs.HasKey("LOGGED_IN_WITH_WELLENEX_ACCOUNT"));
		Assert.Equal("Checking Game version", PostBrutalCloudSync.currentTask);
	}

	[Fact]
	public void J26_SameCloudVersionUnderACommaCultureGoesOnSyncing()
	{
		Fresh();
		SignIn("cy");
		// The cloud stores "1.5" with a dot, and it must still match currentGameVersion 1.5 when
		// the current culture uses a comma.
		Cloud("VERSION", "1.5");
		PostBrutalCloudSync s = Sync(PostBrutalCloudSync.WPCS_Action.Backup);
		s.currentGameVersion = 1.5f;
		s.createOnUpdateAvailable = Prefab("Update Available");
		// A comma-decimal culture made by hand (invariant globalization has no de-DE).
		CultureInfo comma = (CultureInfo)CultureInfo.InvariantCulture.Clone();
		comma.NumberFormat.NumberDecimalSeparator = ",";
		comma.NumberFormat.NumberGroupSeparator = ".";
		CultureInfo was = CultureInfo.CurrentCulture;
		try
		{
			CultureInfo.CurrentCulture = comma;
			// Either outcome ends the wait, and the assert after it requires that no update was
			// offered; the culture is put back in finally so later code on this thread is
			// unaffected.
			RunUntil(() => Made("Update Available") || PostBrutalCloudSync.progressType == "Backup Complete!");
		}
		finally { CultureInfo.CurrentCulture = was; }
		Assert.False(Made("Update Available"));
	}

	[Fact]
	public void J26_NoTimeServerFailsTheSync()
	{
		Fresh();
		SignIn("cy");
		PostBrutalCloudSync s = Sync(PostBrutalCloudSync.WPCS_Action.Backup);
		// Port 1 on loopback, where no time server answers, so the request fails.
		s.serverPhpTimeFilepath = "http://127.0.0.1:1/GetTime.php";
		s.createOnServerConnectionFailed = Prefab("Server Down");
		RunUntil(() => Made("Server Down"));
		// A failed sync writes no backup timestamp.
		Assert.False(PlayerPrefs.HasKey("POSTBRUTAL_LAST_CLOUDSAVE_TIMESTAMP"));
	}

	[Fact]
	public void AutoSyncBacksUpWhenTheLocalSaveIsAsNewAsTheCloud()
	{
		Fresh();
		SignIn("ed");
		Cloud("BACKUP_SUCCESSFUL", "true", "TIMESTAMP", "100");
		// Cloud and local timestamps are equal at 100, so AutoSync backs up instead of restoring.
		PlayerPrefs.SetInt("POSTBRUTAL_LAST_CLOUDSAVE_TIMESTAMP", 100);
		Sync(PostBrutalCloudSync.WPCS_Action.AutoSync);
		RunUntil(() => PostBrutalCloudSync.progressType == "Backup Complete!");
		Assert.DoesNotContain("WPCS: <b>RESTORING DATA ...</b>", Driver.log);
	}

	[Fact]
	public void RestoreRefusesAnUnfinishedBackup()
	{
		Fresh();
		SignIn("fay");
		// BACKUP_SUCCESSFUL false marks the cloud backup as unfinished, so the restore must stop
		// before touching local prefs.
		Cloud("BACKUP_SUCCESSFUL", "false", "TIMESTAMP", "100");
		PlayerPrefs.SetString("PROFILE_SLOT_1_NAME", "Local");
		PostBrutalCloudSync s = Sync(PostBrutalCloudSync.WPCS_Action.Restore);
		s.createOnRestoreFailedDueToCorruptServerBackup = Prefab("Corrupt Backup");
		RunUntil(() => Made("Corrupt Backup"));
		Assert.Equal("Local", PlayerPrefs.GetString("PROFILE_SLOT_1_NAME"));
	}

	[Fact]
	public void J27_ALaterFailedCategoryFetchFailsTheRestore()
	{
		Fresh();
		SignIn("hal");
		Cloud("BACKUP_SUCCESSFUL", "true", "TIMESTAMP", "100");
		PostBrutalCloudSync s = Sync(PostBrutalCloudSync.WPCS_Action.Restore);
		s.createOnRestoreFailed = Prefab("Restore Failed");
		// Waits until the Factions category has arrived, then signs out so that the next fetch
		// fails.
		RunUntil(() => Driver.log.Contains("Factions Category Downloaded Successfully!"));
		// Signed out before the Inventory fetch is answered.
		WULogin.logged_in = false;
		Driver.RunFrames(3);
		Assert.True(Made("Restore Failed"));
		// A failed restore also resets the static progress label and maximum.
		Assert.Equal("", PostBrutalCloudSync.progressType);
		Assert.Equal(0f, PostBrutalCloudSync.maxProgress);
	}

	[Fact]
	public void J29_DeniedRestoreKeepsTheLocalProfiles()
	{
		Fresh();
		SignIn("gus");
		Cloud("BACKUP_SUCCESSFUL", "true", "TIMESTAMP", "100");
		PlayerPrefs.SetString("PROFILE_SLOT_1_NAME", "Local");
		PostBrutalCloudSync s = Sync(PostBrutalCloudSync.WPCS_Action.Restore);
		// With requireDialogToRestore set, the sync asks first and waits for an answer.
		s.requireDialogToRestore = true;
		s.restoreConfirmationDialog = Prefab("Restore?");
		s.createOnUserDeniesRestore = Prefab("Restore Denied");
		RunUntil(() => Made("Restore?"));
		// Answering no through the object named PB CloudSync makes the denied prefab appear
		// immediately, and the local prefs stay as they were.
		GameObject.Find("PB CloudSync").SendMessage("DoRestoreNo");
		Assert.True(Made("Restore Denied"));
		Assert.Equal("Local", PlayerPrefs.GetString("PROFILE_SLOT_1_NAME"));
	}

	[Fact]
	public void J30_LoginScreenIsLocalizedAndSwitchesLanguage()
	{
		Fresh();
		new GameObject("Dialog UI").AddComponent(typeof(DialogUI));
		WelleNexLoginLocalizations l = (WelleNexLoginLocalizations)new GameObject("Localizer").AddComponent(typeof(WelleNexLoginLocalizations));
		l.wuLogin = (WUUGLoginGUI)l.gameObject.AddComponent(typeof(WUUGLoginGUI));
		l.signInButtonLabel = NewText();
		l.languageButtonLabel = NewText();
		// 1.1 seconds gives the localizer time to fill the labels.
		Driver.RunSeconds(1.1f);
		Assert.Equal("Sign In", l.signInButtonLabel.text);
		Assert.Equal("选择语言", l.languageButtonLabel.text);
		// Index 6 selects German, and the labels update without waiting for a frame.
		l.ChangeLanguage(6);
		Assert.Equal("German", DialogLocalization.language);
		Assert.Equal("Anmelden", l.signInButtonLabel.text);
		// The login component's status strings are replaced as well.
		Assert.NotEqual("Signed out successfully.", l.wuLogin.status_loggedOutSuccessfully);
		// Reset by hand because the language is static.
		DialogLocalization.language = "English";
	}

	[Fact]
	public void J31_ChangeAndroidTextShowsTheOnlineNotice()
	{
		Fresh();
		ChangeAndroidText c = (ChangeAndroidText)new GameObject("Notice").AddComponent(typeof(ChangeAndroidText));
		c.text = NewText();
		Driver.RunFrames(1);
		Assert.StartsWith("Post Brutal Requires An Internet Connection", c.text.text);
	}

	// ---- FaceRoom and the face loaders ----

	static Material[] Materials(int n)
	{
		Material[] m = new Material[n];
		// Each material uses the Diffuse shader with its own 2×2 texture, so the renderers have
		// textures to swap.
		for (int i = 0; i < n; i++) m[i] = new Material(Shader.Find("Diffuse")) { mainTexture = new Texture2D(2, 2) };
		return m;
	}

	static Camera RenderCamera()
	{
		Camera c = (Camera)new GameObject("Render Camera").AddComponent(typeof(Camera));
		// A 32×32 target with a 16-bit depth buffer, so the camera renders into a texture rather
		// than to the screen.
		c.targetTexture = new RenderTexture(32, 32, 16);
		return c;
	}

	static FaceRoom NewFaceRoom()
	{
		// The head, named Unity_Head, gets two materials and the body three; FaceRoom receives the
		// head, body, taper, animation, light and both render cameras.
		GameObject head = new GameObject("Unity_Head");
		((Renderer)head.AddComponent(typeof(MeshRenderer))).sharedMaterials = Materials(2);
		SkinnedMeshRenderer body = (SkinnedMeshRenderer)new GameObject("Body").AddComponent(typeof(SkinnedMeshRenderer));
		body.sharedMaterials = Materials(3);
		FaceRoom f = (FaceRoom)new GameObject("FaceRoom").AddComponent(typeof(FaceRoom));
		f.target = head;
		f.baseModel = body;
		f.megataper = (MegaTaper)head.AddComponent(typeof(MegaTaper));
		f.bodyAnimation = (Animation)body.gameObject.AddComponent(typeof(Animation));
		f.mainLight = new GameObject("Light").transform;
		f.portraitRenderCamera = RenderCamera();
		f.actorRenderCamera = RenderCamera();
		return f;
	}

	// Presses a FaceRoom button once the previous press's lockout is over.
	static void Press(params string[] labels)
	{
		foreach (string label in labels)
		{
			Driver.RunSeconds(1.1f);
			Click(label);
		}
	}

	[Fact]
	public void J13_FaceRoomOpensOnTheWelcomeStage()
	{
		Fresh();
		// Both keys are set before FaceRoom starts, and opening it removes them.
		Engine.SetString("FACEROOM_SETUP_NOW", "true");
		Engine.SetString("WELLENEX_RESTORED", "true");
		NewFaceRoom();
		Driver.RunFrames(2);
		Assert.False(Engine.HasKey("FACEROOM_SETUP_NOW") || Engine.HasKey("WELLENEX_RESTORED"));
		Assert.Contains("FaceRoom", Driver.guiTexts);
		Assert.Contains("Welcome to the Face Room!\n\nWould you like to capture your face and become the hero of the wasteland?", Driver.guiTexts);
	}

	[Fact]
	public void J14_CaptureWritesGreyFaceAndNormalMap()
	{
		Fresh();
		NewFaceRoom();
		Press("Yes");
		// 3.5 seconds for the webcam stage before Capture is pressed.
		Driver.RunSeconds(3.5f);
		Press("Capture");
		Assert.Contains("Starting WebCam (Desktop)", Driver.log);
		Texture2D face = new Texture2D(2, 2);
		Assert.True(face.LoadImage(File.ReadAllBytes(ProfileDir() + "/ActorCustomTexture.png")));
		// The saved face is 480 pixels wide and greyscale (equal r, g and b at 100,100), with a
		// normal map written beside it.
		Assert.Equal(480, face.width);
		Color c = face.GetPixel(100, 100);
		Assert.True(c.r == c.g && c.g == c.b);
		Assert.True(File.Exists(ProfileDir() + "/ActorCustomBump.png"));
	}

	[Fact]
	public void J15_FinishSavesTheCustomCharacterAndLoadsChooseProfile()
	{
		Fresh();
		FaceRoom f = NewFaceRoom();
		Press("Yes");
		Driver.RunSeconds(3.5f);
		Press("Capture", "Yes");
		// The slider is the control drawn Screen.width - 100 wide; a click one pixel inside its
		// right end is expected to give a head shape of 0.6.
		Rect slider = Driver.guiDrawn.Last(d => d.rect.width == Screen.width - 100).rect;
		Driver.Click(new Vector2(slider.xMax - 1, slider.center.y));
		// Four Next presses and then Finish, followed by 5 seconds for the save and the level
		// load.
		Press("Next", "Next", "Next", "Next", "Finish");
		Driver.RunSeconds(5);
		Assert.Equal("true", Engine.GetString("FACEROOM_CUSTOM_ACTOR"));
		Assert.Equal(Templates + "Black", Engine.GetString("FACEROOM_CUSTOM_BASE_TEXTURE"));
		Assert.Equal(0.6f, Engine.GetFloat("FACEROOM_CUSTOM_HEAD_SHAPE"), 2);
		Assert.Equal(0.64f, Engine.GetFloat("FACEROOM_SKIN_TONE_G"));
		Assert.True(File.Exists(ProfileDir() + "/Portrait.png") && File.Exists(ProfileDir() + "/Actor.png"));
		Assert.Equal("ChooseProfile", Application.loadedLevelName);
	}

	[Fact]
	public void J16_DefaultFaceDeletesTheCustomActorKeys()
	{
		Fresh();
		Engine.SetString("FACEROOM_CUSTOM_ACTOR", "true");
		Engine.SetFloat("FACEROOM_SKIN_TONE_R", 1f);
		NewFaceRoom();
		// No followed by Yes selects the default face, which deletes the keys left by an earlier
		// custom face.
		Press("No", "Yes");
		Driver.RunSeconds(5);
		Assert.False(Engine.HasKey("FACEROOM_CUSTOM_ACTOR") || Engine.HasKey("FACEROOM_SKIN_TONE_R"));
		Assert.True(File.Exists(ProfileDir() + "/Portrait.png"));
		Assert.Equal("ChooseProfile", Application.loadedLevelName);
	}

	// A face saved by FaceRoom, and a male player model whose loader reads it.
	static CustomActorLoaderMale MaleWithSavedFace()
	{
		Engine.SetString("FACEROOM_CUSTOM_ACTOR", "true");
		Engine.SetFloat("FACEROOM_CUSTOM_HEAD_SHAPE", 0.4f);
		Engine.SetString("FACEROOM_CUSTOM_BASE_TEXTURE", Templates + "Red");
		// All three skin-tone channels are 0.5, which gives the grey body colour that J17 expects.
		foreach (string k in new[] { "R", "G", "B" }) Engine.SetFloat("FACEROOM_SKIN_TONE_" + k, 0.5f);
		// A 4×4 PNG, so the loaded face can be told apart from the 2×2 material textures by its
		// width.
		File.WriteAllBytes(ProfileDir() + "/ActorCustomTexture.png", new Texture2D(4, 4).EncodeToPNG());
		GameObject head = new GameObject("Unity_Head");
		head.AddComponent(typeof(MegaTaper));
		CustomActorLoaderMale m = (CustomActorLoaderMale)new GameObject("Player").AddComponent(typeof(CustomActorLoaderMale));
		m.theRenderer = (Renderer)head.AddComponent(typeof(MeshRenderer));
		m.theRenderer.sharedMaterials = Materials(2);
		m.baseModel = (Renderer)m.gameObject.AddComponent(typeof(SkinnedMeshRenderer));
		m.baseModel.sharedMaterials = Materials(2);
		return m;
	}

	[Fact]
	public void J17_PaidPlayerWearsTheSavedFace()
	{
		Fresh();
		PlayerPrefs.SetInt("REWARD_UNLOCK_PLAYER_CUSTOMIZATION", 1);   // paid: set by this test alone
		CustomActorLoaderMale m = MaleWithSavedFace();
		// Registered after the loader is added but before any frame runs, so the loader finds it
		// when it loads.
		Texture2D red = Art(Templates + "Red");
		Driver.RunFrames(5);
		Assert.True(m.textureLoaded && m.theRenderer.enabled);
		Assert.Equal(4, m.theRenderer.materials[0].mainTexture.width);
		// The head is found by name, and its taper takes the saved head shape of 0.4.
		Assert.Equal(0.4f, ((MegaTaper)GameObject.Find("Unity_Head").GetComponent(typeof(MegaTaper))).amount);
		Assert.Same(red, m.baseModel.materials[1].mainTexture);
		Assert.Equal(new Color(0.5f, 0.5f, 0.5f, 1f), m.baseModel.materials[0].color);
	}

	[Fact]
	public void J17_UnpaidPlayersCustomFaceStaysHidden()
	{
		Fresh();
		CustomActorLoaderMale m = MaleWithSavedFace();
		// Without the reward pref, the Black template is used in place of the saved Red one and
		// the face renderer stays off.
		Texture2D black = Art(Templates + "Black");
		Driver.RunFrames(5);
		Assert.False(m.theRenderer.enabled || m.textureLoaded);
		Assert.Same(black, m.baseModel.materials[1].mainTexture);
		Assert.Contains("Warning: HIDE FACEROOM FACE", Driver.log);
	}

	[Fact]
	public void J18_FemaleLoaderReadsTheFaceRoomKeysAndFiles()
	{
		Fresh();
		Engine.SetString("FACEROOM_CUSTOM_ACTOR", "true");
		Engine.SetFloat("FACEROOM_CUSTOM_HEAD_SHAPE", 0.3f);
		Engine.SetString("FACEROOM_CUSTOM_BASE_TEXTURE", Templates + "Blue");
		Texture2D blue = Art(Templates + "Blue");
		File.WriteAllBytes(ProfileDir() + "/ActorCustomTexture.png", new Texture2D(4, 4).EncodeToPNG());
		// A 3×3 bump PNG, unlike the 4×4 face, so the asserts can tell which file went to
		// _BumpMap.
		File.WriteAllBytes(ProfileDir() + "/ActorCustomBump.png", new Texture2D(3, 3).EncodeToPNG());
		GameObject head = new GameObject("Unity_Head");
		MegaTaper taper = (MegaTaper)head.AddComponent(typeof(MegaTaper));
		CustomActorLoaderFemale f = (CustomActorLoaderFemale)new GameObject("Female").AddComponent(typeof(CustomActorLoaderFemale));
		f.theRenderer = (Renderer)head.AddComponent(typeof(MeshRenderer));
		f.theRenderer.sharedMaterials = Materials(1);
		f.baseModel = (Renderer)f.gameObject.AddComponent(typeof(SkinnedMeshRenderer));
		f.baseModel.sharedMaterials = Materials(1);
		Driver.RunFrames(3);
		Assert.True(f.textureLoaded && f.bumpLoaded && f.theRenderer.enabled);
		Assert.Equal(4, f.theRenderer.material.mainTexture.width);
		Assert.Equal(3, f.theRenderer.material.GetTexture("_BumpMap").width);
		Assert.Equal(0.3f, taper.amount);
		Assert.Same(blue, f.baseModel.material.mainTexture);
		Assert.Contains("CUSTOM ACTOR: Loading texture from: file://" + ProfileDir() + "/ActorCustomTexture.png", Driver.log);
	}

	[Fact]
	public void J19_HeadAndBodyGetTheirDeformers()
	{
		Fresh();
		GameObject head = new GameObject("Head");
		// Inactive while the mesh and androidMesh are set; activating it runs the component with
		// both present.
		head.SetActive(false);
		MeshFilter mf = (MeshFilter)head.AddComponent(typeof(MeshFilter));
		mf.sharedMesh = new Mesh();
		UV_HeadModify uv = (UV_HeadModify)head.AddComponent(typeof(UV_HeadModify));
		uv.androidMesh = new Mesh { name = "Android Head" };
		head.SetActive(true);
		Assert.Equal("Android Head Instance", mf.sharedMesh.name);
		// The head also receives a taper of -0.2 and a MegaModifyObject.
		Assert.Equal(-0.2f, ((MegaTaper)head.GetComponent(typeof(MegaTaper))).amount);
		Assert.NotNull(head.GetComponent(typeof(MegaModifyObject)));
		PlayerFFDBody body = (PlayerFFDBody)new GameObject("Body").AddComponent(typeof(PlayerFFDBody));
		// 64 points, one per control point of a 4×4×4 lattice.
		body.thinPoints = Enumerable.Repeat(Vector3.one, 64).ToArray();
		body.fatPoints = Enumerable.Repeat(Vector3.one * 3f, 64).ToArray();
		body.morphPoints = new Vector3[64];
		// 50 percent of the way from thin at 1 to fat at 3 gives 2 on every axis, checked on the
		// last point, pt[63].
		body.percentage = 50f;
		Driver.RunFrames(1);
		Assert.Equal(Vector3.one * 2f, ((MegaFFD4x4x4)body.GetComponent(typeof(MegaFFD4x4x4))).pt[63]);
	}

	[Fact]
	public void J20_DraggingTheCharacterSpinsItAboutY()
	{
		Fresh();
		new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent(typeof(Camera));
		GameObject player = new GameObject("Player");
		// The camera sits at the origin facing +z, so the screen centre looks straight at the
		// player 5 units ahead.
		player.transform.position = new Vector3(0f, 0f, 5f);
		player.AddComponent(typeof(BoxCollider));
		((RotateCharacterWithTouchOrMouse)player.AddComponent(typeof(RotateCharacterWithTouchOrMouse))).layerMask = -1;
		Vector2 centre = new Vector2(Screen.width / 2f, Screen.height / 2f);
		Driver.SetTouches(new Touch { phase = TouchPhase.Began, position = centre });
		Driver.RunFrames(1);
		Driver.SetTouches(new Touch { phase = TouchPhase.Moved, position = centre, deltaPosition = new Vector2(10f, 0f) });
		Driver.RunFrames(1);
		Assert.Contains("Hit Player [Touch]!", Driver.log);
		// A 10-pixel drag to the right turns the player by -60 degrees, which eulerAngles reports
		// wrapped into 0 to 360 as 300.
		Assert.Equal(300f, player.transform.eulerAngles.y, 2);
	}
}
