/*
 * Drives the account panel's text and dialogs around sign-in, sign-out and cloud sync. Start calls
 * LoggedIn once and then subscribes to the static WULogin events. Each login restarts the
 * ConfirmLogin coroutine, which waits until the player is logged in and the login GUI has closed,
 * then hands the capitalized saved username to the "Dialog UI" object and spawns the auto sign-in
 * confirmation dialog. Once ConfirmAutoLogin sets startSyncOnce, FixedUpdate rebuilds uiText every
 * physics step from PostBrutalCloudSync's static progress fields, until a logout clears the flag.
 * FixedUpdate also forwards restore details to the dialog object whenever the restore timestamp
 * changes, and all panel strings come from per-language lookups keyed on DialogLocalization.language.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using MBS;

public class PostBrutalLoginTracker : MonoBehaviour
{

	/// <summary>
	/// Overwritten by FindObjectOfType on every login event, so a value assigned in the inspector
	/// does not survive the first LoggedIn call.
	/// </summary>
	public WUUGLoginGUI login;
	public Text uiText;

	public string signInText;
	public string syncText;

	/// <summary>
	/// Latch for ConfirmAutoLogin that keeps the sync prefab to one instance per component
	/// lifetime. Only Start sets it back to false, and while it is true FixedUpdate replaces uiText
	/// every step.
	/// </summary>
	private bool startSyncOnce;

	/// <summary>
	/// Holds the "Dialog UI" object found by name, which receives the SetLocalVariable1 and
	/// RestoreStringsUpdate messages through SendMessage.
	/// </summary>
	private GameObject ldcParser;

	public GameObject autoLoginConfirmDialog;
	public GameObject connectionFailedDialog;
	public GameObject syncPrefab;
	public GameObject playOfflinePrefab;

	/// <summary>
	/// Gate that lets the greeting and confirmation dialog appear once per login. ConfirmLogin
	/// closes it and LoggedOutSuccessfully reopens it.
	/// </summary>
	private bool allowShowLogin = true;

	/// <summary>
	/// Last restore timestamp already sent to the dialog object. FixedUpdate compares against it so
	/// each new restore is forwarded exactly once.
	/// </summary>
	private string lastTimeStamp = string.Empty;



	/// <summary>
	/// Spawns the offline-play prefab when one is assigned; with none assigned the call does
	/// nothing.
	/// </summary>
	public void PlayAsGuest()
	{
		if (playOfflinePrefab != null){
			Instantiate(playOfflinePrefab);
		}
	}
	
	void Start()
	{
		startSyncOnce = false;
		
		// The direct call starts the wait without waiting for an event, which covers a session
		// that already exists before the handlers are registered. The data argument is not read,
		// so null is accepted.
		LoggedIn(null);
		
		// From here on, each login reruns LoggedIn and each logout result lands in one of the two
		// logout handlers.
		WULogin.onLoggedIn += LoggedIn;
		WULogin.onLoggedOut += LoggedOutSuccessfully;
		WULogin.onLogoutFailed += LoggedOutFailed;
	}
	
	void LoggedIn(CML data)
	{
		// Looked up again on every login because the GUI object may not exist when Start runs. If
		// it is still missing, ConfirmLogin keeps waiting until a later login finds it.
		login = FindObjectOfType(typeof(WUUGLoginGUI)) as WUUGLoginGUI;
		
		StopCoroutine("ConfirmLogin");
		// Starts a new wait; the coroutine ends by itself once its loop condition clears.
		StartCoroutine("ConfirmLogin");
	}
	
	IEnumerator ConfirmLogin()
	{
		// Polls once per frame until all three hold: the GUI has been found, WULogin reports
		// logged_in, and the GUI state is closed. login is only refreshed in LoggedIn, so a null
		// here waits for the next login event.
		while(login == null || (WULogin.logged_in == false || login.active_state != WUUGLoginGUI.eWULUGUIState.closed))
		{
			yield return 0;
		}
		
		// If the gate is closed or no "Dialog UI" object exists, the coroutine ends without a
		// greeting. Nothing retries until another login event starts a new wait.
		if (allowShowLogin == true && login != null && GameObject.Find("Dialog UI") != null)
		{
			// The gate is closed before any dialog is spawned, so overlapping login events cannot
			// create a second confirmation dialog.
			allowShowLogin = false;
			ldcParser = GameObject.Find("Dialog UI");
			
			if (PlayerPrefs.HasKey("username")){
				// The stored name is capitalized before it is sent; for example "player" becomes
				// "Player".
				ldcParser.SendMessage("SetLocalVariable1", FirstCharToUpper(PlayerPrefs.GetString("username")));
			}
			
			// Empties the panel text while the confirmation dialog is shown.
			uiText.text = string.Empty;
			
			if (autoLoginConfirmDialog != null){
				Instantiate(autoLoginConfirmDialog);
			}
		}
	}

	/// <summary>
	/// Null or empty input is returned unchanged. A single character is uppercased whole. Otherwise
	/// Remove(1) keeps only the first character, which is uppercased and joined to Substring(1).
	/// For example, "player" becomes "P" + "layer".
	/// </summary>
	public string FirstCharToUpper (string s)
	{
	    // Check for empty string.
	    if (string.IsNullOrEmpty(s))
	    {
	        return s;
	    }
	    // Return char and concat substring.
	    if (s.Length == 1)
	    {
			return s.ToUpper();
		}else{
			return (s.Remove(1).ToUpper() + s.Substring(1));
		}
	}
	
	void ConfirmAutoLogin()
	{	
		// One-shot guard until the next logout: repeated calls neither rebuild the text nor spawn a
		// second sync prefab.
		if (startSyncOnce == false){
			startSyncOnce = true;
			
			Debug.Log("Initiating Cloud Sync Object!");
			Debug.Log("WELLENEX NETWORK REMINDER: If there are issues logging in, remember to ensure sticky sessions are enabled on load balancer!");
			
			// Rich-text panel with a bold title, two size-18 paragraphs and a size-13 terms line.
			// Once startSyncOnce is true, FixedUpdate replaces this on the next physics step.
			uiText.text = "<b>"+ SignIn() +"</b>\n\n<size=18>"+ WelleNexAccounts1() +"\n\n"+ WelleNexAccounts2() +"</size>\n\n\n<size=13>"+ WelleNexAccounts3() +"\n\nhttp://www.wellenex.example/terms</size>";
			
			if (syncPrefab != null){
				Instantiate(syncPrefab);
			}
		}
	}
	
	void LogOut()
	{	
		// The "signing out" text is shown first. The result arrives later through onLoggedOut or
		// onLogoutFailed.
		uiText.text = "<b>"+ SigningOut() +"</b>";
		
		login.LogOut();
	}
	
	void LoggedOutSuccessfully(CML response)
	{
		Debug.Log("Logged Out Successfully!");
		
		// Rebuilds the same sign-in panel layout that ConfirmAutoLogin uses.
		uiText.text = "<b>"+ SignIn() +"</b>\n\n<size=18>"+ WelleNexAccounts1() +"\n\n"+ WelleNexAccounts2() +"</size>\n\n\n<size=13>"+ WelleNexAccounts3() +"\n\nhttp://www.wellenex.example/terms</size>";
		
		// Reopens the gates so the next login greets the player, shows the confirmation dialog and
		// starts the sync again.
		allowShowLogin = true;
		startSyncOnce = false;
		
		if (PlayerPrefs.HasKey("POSTBRUTAL_LAST_CLOUDSAVE_TIMESTAMP"))
		{
			// Removes the stored cloud-save timestamp on logout so it does not carry over to the
			// next sign-in.
			PlayerPrefs.DeleteKey("POSTBRUTAL_LAST_CLOUDSAVE_TIMESTAMP");
		}
	}
	
	void LoggedOutFailed(cmlData response)
	{
		uiText.text = string.Empty;
		
		// On logout failure, the panel is cleared and the connection-failed dialog is spawned if
		// one is assigned.
		if (connectionFailedDialog != null){
			Instantiate(connectionFailedDialog);
		}
	}

	/// <summary>
	/// Runs at the physics rate, so text updates do not depend on frame rate.
	/// </summary>
	void FixedUpdate()
	{
		if (uiText != null)
		{
			if (startSyncOnce == true)
			{	
				// The text is rebuilt from scratch each step so that it always shows the latest
				// static sync values.
				uiText.text = "<b>"+ Syncing() +"</b>\n\n<size=18>"+ PleaseWaitForServer() +"</size>";
				
				uiText.text += "\n\n<size=20>"+ PostBrutalCloudSync.progressType +"</size>\n<size=16>"+ PostBrutalCloudSync.currentTask;
				
				// For example, currentProgress 3 and maxProgress 10 append "Progress ( 3 / 10 )".
				// A maxProgress of 0 or less leaves the line out.
				if (PostBrutalCloudSync.maxProgress > 0){
					uiText.text += "\nProgress ( "+ PostBrutalCloudSync.currentProgress.ToString() +" / "+ PostBrutalCloudSync.maxProgress.ToString() +" )";
				}
				
				// Closes the size-16 tag opened above, whether or not the progress line was added.
				uiText.text += "</size>";
			}
		}
		
		// A changed timestamp is only recorded once the dialog object exists. If "Dialog UI" is
		// absent, the change is detected again and retried on the next step.
		if (PostBrutalCloudSync.lastRestoreTimestamp != lastTimeStamp && GameObject.Find("Dialog UI") != null)
		{
			ldcParser = GameObject.Find("Dialog UI");
			lastTimeStamp = PostBrutalCloudSync.lastRestoreTimestamp;
			
			// The seven values are passed as one positional string array: timestamp, device, OS,
			// highest level, highest achievements, current highest level and current highest
			// achievements. Keep this order when adding fields.
			ldcParser.SendMessage("RestoreStringsUpdate", new string[] {
			
				PostBrutalCloudSync.lastRestoreTimestamp, 
				PostBrutalCloudSync.lastRestoreDevice, 
				PostBrutalCloudSync.lastRestoreOS, 
				PostBrutalCloudSync.lastRestoreHighestLevel, 
				PostBrutalCloudSync.lastRestoreHighestAchievements,
				PostBrutalCloudSync.lastRestoreCurrentHighestLevel, 
				PostBrutalCloudSync.lastRestoreCurrentHighestAchievements
				
			});
		}
	}
	
	/// <summary>
	/// Each localizer compares the language name with an exact, case-sensitive ==. Any unmatched
	/// name, such as "english" or "spanish" in lowercase, falls through to the English text.
	/// </summary>
	string SignIn()
	{
		if (DialogLocalization.language == "English"){
			return ("Sign In");
		}else if (DialogLocalization.language == "Chinese"){
			return ("签到");
		}else if (DialogLocalization.language == "Korean"){
			return ("로그인");
		}else if (DialogLocalization.language == "Japanese"){
			return ("サインイン");
		}else if (DialogLocalization.language == "Spanish"){
			return ("Registrarse");
		}else if (DialogLocalization.language == "Italian"){
			return ("Registrati");
		}else if (DialogLocalization.language == "German"){
			return ("Anmelden");
		}else if (DialogLocalization.language == "French"){
			return ("Se connecter");
		}else if (DialogLocalization.language == "Portuguese"){
			return ("Assinar em");
		}else if (DialogLocalization.language == "Russian"){
			return ("Войти в систему");
		}else{
			return ("Sign In");
		}
	}
	
	/// <summary>
	/// First paragraph of the sign-in panel, using the same lookup pattern as SignIn.
	/// </summary>
	string WelleNexAccounts1()
	{
		if (DialogLocalization.language == "English"){
			return ("WelleNex accounts allow you to play all of our games with a single account and save your progress to the cloud.");
		}else if (DialogLocalization.language == "Chinese"){
			return ("WelleNex帐户允许您使用单个帐户玩我们的所有游戏，并将您的进度保存到云。");
		}else if (DialogLocalization.language == "Korean"){
			return ("WelleNex 계정을 사용하면 단일 계정으로 모든 게임을 플레이하고 진행 상황을 클라우드에 저장할 수 있습니다.");
		}else if (DialogLocalization.language == "Japanese"){
			return ("WelleNexアカウントでは、1つのアカウントですべてのゲームをプレイし、進行状況をクラウドに保存できます。");
		}else if (DialogLocalization.language == "Spanish"){
			return ("Las cuentas de WelleNex le permiten jugar todos nuestros juegos con una sola cuenta y guardar su progreso en la nube.");
		}else if (DialogLocalization.language == "Italian"){
			return ("conti WelleNex permettono di giocare tutti i nostri giochi con un unico account e salvare i vostri progressi verso il cloud.");
		}else if (DialogLocalization.language == "German"){
			return ("WelleNex-Konten können Sie alle unsere Spiele mit einem einzigen Konto spielen und speichern Sie Ihre Fortschritte in die Cloud.");
		}else if (DialogLocalization.language == "French"){
			return ("Les comptes WelleNex vous permettent de jouer à tous nos jeux avec un seul compte et d'enregistrer vos progrès dans le nuage.");
		}else if (DialogLocalization.language == "Portuguese"){
			return ("WelleNex contas permitem que você jogue todos os nossos jogos com uma única conta e salve seu progresso para a nuvem.");
		}else if (DialogLocalization.language == "Russian"){
			return ("WelleNex счета позволяют вам играть все наши игры с одной учетной записи и сохранить ваш прогресс в облаке.");
		}else{
			return ("WelleNex accounts allow you to play all of our games with a single account and save your progress to the cloud.");
		}
	}
	
	/// <summary>
	/// Second paragraph of the sign-in panel, about backup and restore across devices.
	/// </summary>
	string WelleNexAccounts2()
	{
		if (DialogLocalization.language == "English"){
			return ("Doing this will allow you to backup and restore your games on any device or platform.");
		}else if (DialogLocalization.language == "Chinese"){
			return ("这样做将允许您在任何设备或平台上备份和恢复您的游戏。");
		}else if (DialogLocalization.language == "Korean"){
			return ("이렇게하면 모든 장치 또는 플랫폼에서 게임을 백업하고 복원 할 수 있습니다.");
		}else if (DialogLocalization.language == "Japanese"){
			return ("これを行うと、どのデバイスやプラットフォームでもゲームをバックアップして復元することができます。");
		}else if (DialogLocalization.language == "Spanish"){
			return ("Hacer esto le permitirá realizar copias de seguridad y restaurar sus juegos en cualquier dispositivo o plataforma.");
		}else if (DialogLocalization.language == "Italian"){
			return ("Facendo questo vi permetterà di eseguire il backup e il ripristino dei giochi su qualsiasi dispositivo o piattaforma.");
		}else if (DialogLocalization.language == "German"){
			return ("Dadurch können Sie sichern und wiederherstellen Ihre Spiele auf jedem Gerät oder Plattform.");
		}else if (DialogLocalization.language == "French"){
			return ("Cela vous permettra de sauvegarder et de restaurer vos jeux sur n'importe quel appareil ou plate-forme.");
		}else if (DialogLocalization.language == "Portuguese"){
			return ("Fazer isso permitirá que você faça backup e restaure seus jogos em qualquer dispositivo ou plataforma.");
		}else if (DialogLocalization.language == "Russian"){
			return ("Делая это позволит вам сделать резервную копию и восстановить ваши игры на любом устройстве или платформе.");
		}else{
			return ("Doing this will allow you to backup and restore your games on any device or platform.");
		}
	}
	
	/// <summary>
	/// Lead-in to the terms line at the bottom of the sign-in panel.
	/// </summary>
	string WelleNexAccounts3()
	{
		if (DialogLocalization.language == "English"){
			return ("By creating or logging into an account you agree to our terms and conditions found on our website:");
		}else if (DialogLocalization.language == "Chinese"){
			return ("通过创建或登录帐户，您同意我们的网站上的条款和条件：");
		}else if (DialogLocalization.language == "Korean"){
			return ("계정을 만들거나 로그인하면 당사 웹 사이트에있는 이용 약관에 동의하게됩니다.");
		}else if (DialogLocalization.language == "Japanese"){
			return ("アカウントを作成またはログインすることにより、当社のウェブサイトにある当社の利用規約に同意するものとします。");
		}else if (DialogLocalization.language == "Spanish"){
			return ("Al crear o iniciar sesión en una cuenta acepta nuestros términos y condiciones que se encuentran en nuestro sitio web:");
		}else if (DialogLocalization.language == "Italian"){
			return ("Con la creazione o la registrazione in un conto accetti i nostri termini e condizioni trovate sul nostro sito:");
		}else if (DialogLocalization.language == "German"){
			return ("Durch die Erstellung oder Anmeldung eines Kontos erklären Sie sich mit unseren Allgemeinen Geschäftsbedingungen einverstanden:");
		}else if (DialogLocalization.language == "French"){
			return ("En créant ou en vous connectant à un compte, vous acceptez nos conditions générales figurant sur notre site Web:");
		}else if (DialogLocalization.language == "Portuguese"){
			return ("Ao criar ou entrar em uma conta você concorda com nossos termos e condições encontradas em nosso site:");
		}else if (DialogLocalization.language == "Russian"){
			return ("Путем создания или входа в учетную запись, вы соглашаетесь с нашими условиями найти на нашем сайте:");
		}else{
			return ("By creating or logging into an account you agree to our terms and conditions found on our website:");
		}
	}
	
	/// <summary>
	/// Title shown while the sync runs.
	/// </summary>
	string Syncing()
	{
		if (DialogLocalization.language == "English"){
			return ("Syncing ...");
		}else if (DialogLocalization.language == "Chinese"){
			return ("正在同步...");
		}else if (DialogLocalization.language == "Korean"){
			return ("동기화 중 ...");
		}else if (DialogLocalization.language == "Japanese"){
			return ("同期中...");
		}else if (DialogLocalization.language == "Spanish"){
			return ("Sincronizando ...");
		}else if (DialogLocalization.language == "Italian"){
			return ("Sincronizzazione ...");
		}else if (DialogLocalization.language == "German"){
			return ("Synchronisierung ...");
		}else if (DialogLocalization.language == "French"){
			return ("Synchronisation ...");
		}else if (DialogLocalization.language == "Portuguese"){
			return ("Sincronizando ...");
		}else if (DialogLocalization.language == "Russian"){
			return ("Синхронизации ...");
		}else{
			return ("Syncing ...");
		}
	}
	
	/// <summary>
	/// Subtitle shown under the syncing title.
	/// </summary>
	string PleaseWaitForServer()
	{
		if (DialogLocalization.language == "English"){
			return ("Please wait while the game is synchronized with the server.");
		}else if (DialogLocalization.language == "Chinese"){
			return ("请等待游戏与服务器同步。");
		}else if (DialogLocalization.language == "Korean"){
			return ("게임이 서버와 동기화되는 동안 기다려주십시오.");
		}else if (DialogLocalization.language == "Japanese"){
			return ("ゲームがサーバーと同期している間お待ちください。");
		}else if (DialogLocalization.language == "Spanish"){
			return ("Espere mientras el juego se sincroniza con el servidor.");
		}else if (DialogLocalization.language == "Italian"){
			return ("Per favore attendi che il gioco è sincronizzato con il server.");
		}else if (DialogLocalization.language == "German"){
			return ("Bitte warten Sie, während das Spiel mit dem Server synchronisiert wird.");
		}else if (DialogLocalization.language == "French"){
			return ("Veuillez patienter pendant que le jeu est synchronisé avec le serveur.");
		}else if (DialogLocalization.language == "Portuguese"){
			return ("Aguarde enquanto o jogo é sincronizado com o servidor.");
		}else if (DialogLocalization.language == "Russian"){
			return ("Пожалуйста, подождите, пока игра синхронизируются с сервером.");
		}else{
			return ("Please wait while the game is synchronized with the server.");
		}
	}
	
	/// <summary>
	/// Title shown between the logout request and its result.
	/// </summary>
	string SigningOut()
	{
		if (DialogLocalization.language == "English"){
			return ("Signing Out ...");
		}else if (DialogLocalization.language == "Chinese"){
			return ("正在退出...");
		}else if (DialogLocalization.language == "Korean"){
			return ("로그 아웃 중 ...");
		}else if (DialogLocalization.language == "Japanese"){
			return ("ログアウト中...");
		}else if (DialogLocalization.language == "Spanish"){
			return ("Cerrando sesión ...");
		}else if (DialogLocalization.language == "Italian"){
			return ("Firma Out ...");
		}else if (DialogLocalization.language == "German"){
			return ("Abmelden ...");
		}else if (DialogLocalization.language == "French"){
			return ("Déconnecter ...");
		}else if (DialogLocalization.language == "Portuguese"){
			return ("Sair ...");
		}else if (DialogLocalization.language == "Russian"){
			return ("Выписка ...");
		}else{
			return ("Signing Out ...");
		}
	}
}
