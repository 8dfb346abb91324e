/*
 * Fills the Unity UI texts of a set of login screens (main, sign-in, registration, password reset
 * and language choice) with strings for one of ten languages, and rotates one button label through
 * a fixed list of "select language" phrases on a timer. Every string getter reads the shared
 * static DialogLocalization.language, compares it against ten language names and falls back to the
 * English text when none matches. Start runs Localize once and then starts the timed rotation.
 * ChangeLanguage forwards a numeric language code to a scene object by message and then calls
 * Localize again, which rewrites each assigned label, the flag icon and the status and error texts
 * held by the wuLogin component. Text slots left unassigned in the inspector are skipped.
 */
using UnityEngine;
using MBS;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Needs to sit on an active GameObject so Unity calls Start. All text, image and texture fields
/// are inspector references, and any of them may be left empty without error because each write is
/// guarded.
/// </summary>
public class WelleNexLoginLocalizations : MonoBehaviour
{
    [Header("General")]
    public Text signInOnLeftText;
    /// <summary>
    /// Seconds used both as the first delay and as the repeat interval of the label rotation. It is
    /// read only once, in Start, so changing it later does not alter the running rotation. With the
    /// default of 1, a full pass through ten phrases takes ten seconds.
    /// </summary>
    public float languageSelectSpeed = 1f;

    /// <summary>
    /// Index into localizedSelectLanguage of the phrase now on the button. The rotation increments
    /// before it reads, so the first phrase shown is index 1, and index 0 only appears after the
    /// first wrap.
    /// </summary>
    private int currentSelectLanguageEntry = 0;
    /// <summary>
    /// Phrases shown in turn on languageButtonLabel, in the same language order as SelectLanguage's
    /// branches and with identical text. The array must hold at least one entry: with zero entries,
    /// the rotation resets the index to 0 and then reads element 0 of an empty array, which throws.
    /// </summary>
    public string[] localizedSelectLanguage = new string[]{ "Select Language", "选择语言", "언어 선택", "言語を選択する", "Seleccione el idioma", "Seleziona la lingua", "Sprache auswählen", "Choisir la langue", "Selecione o idioma", "Выберите язык" };
    /// <summary>
    /// One texture per supported language, chosen by GetCurrentFlag. A flag left unassigned gives
    /// languageIcon a null texture for that language.
    /// </summary>
    public Texture2D flagEnglish, flagChinese, flagKorean, flagJapanese, flagSpanish, flagItalian, flagGerman, flagFrench, flagPortuguese, flagRussian;

    [Header("Main Screen")]
    public Text signInButtonLabel;
    public Text createAccountButtonLabel;
    public Text resetPasswordButtonLabel;
    public Text playAsGuestButtonLabel;
    /// <summary>
    /// Written only by the timed rotation and never by Localize, so it keeps cycling through all
    /// ten phrases whatever language is active.
    /// </summary>
    public Text languageButtonLabel;
    /// <summary>
    /// Its texture is replaced by Localize with the flag of the current language, so it changes
    /// only when Localize runs, not on the rotation timer.
    /// </summary>
    public RawImage languageIcon;

    [Header("Sign In Screen")]
    public Text signInLabel;
    public Text usernameLabel;
    public Text passwordLabel;
    public Text signMeInAutomatically;
    public Text cancelButtonLabel;
    public Text signInButtonLabel2;

    [Header("Register Account Screen")]
    public Text createAnAccountLabel;
    /// <summary>
    /// Receives two parts: the four-line feature list and, after a blank line, a smaller grey
    /// footnote, joined with rich-text colour and size tags.
    /// </summary>
    public Text createAnAccountInfo;
    public Text createUsernameLabel;
    public Text createPasswordLabel;
    public Text verifyPasswordLabel;
    public Text createEmailLabel;
    public Text verifyEmailLabel;
    public Text cancelButtonLabel2;
    /// <summary>
    /// Gets the short Create() word, unlike the main-screen createAccountButtonLabel, which gets
    /// the full CreateAnAccount() phrase.
    /// </summary>
    public Text createAccountButtonLabel2;

    [Header("Reset Password Screen")]
    public Text resetPasswordLabel;
    public Text resetPWUsernameLabel;
    public Text resetPWOrEmailLabel;
    public Text cancelButtonLabel3;
    /// <summary>
    /// Given the Reset() word, not a change-password phrase.
    /// </summary>
    public Text changePasswordButtonLabel;

    [Header("Ravi's Language Screen")]
    public Text selectLanguageHeader;
    public Text selectLanguageInfo;
    public Text applyButtonLabel;

    [Header("WuLogin (should be this object!)")]
    public WUUGLoginGUI wuLogin;


    /// <summary>
    /// Localize runs before the rotation starts, so every assigned label is filled straight away.
    /// The rotation's first tick comes languageSelectSpeed seconds later.
    /// </summary>
    void Start()
    {
        Localize();
        // InvokeRepeating finds the method by this name string. Renaming UpdateSelectLanguageText
        // without changing the string stops the rotation, and no compile error warns of it.
        InvokeRepeating("UpdateSelectLanguageText", languageSelectSpeed, languageSelectSpeed);
    }

    /// <summary>
    /// Advances the language button to the next phrase, wrapping past the end. Example with ten
    /// entries: at index 9 the increment gives 10, which is not below Length 10, so the index
    /// resets to 0 and the English phrase is shown.
    /// </summary>
    void UpdateSelectLanguageText()
    {
        // While no label is assigned, the index does not move, so an assigned label later resumes
        // from where the index stopped.
        if (languageButtonLabel != null)
        {
            currentSelectLanguageEntry++;
            if (currentSelectLanguageEntry >= localizedSelectLanguage.Length) currentSelectLanguageEntry = 0;
            languageButtonLabel.text = localizedSelectLanguage[currentSelectLanguageEntry];
        }
    }


    /// <summary>
    /// Takes a numeric language code whose meaning is decided by the receiver of the message, not
    /// by this class. When no active object named exactly "Dialog UI" exists, nothing happens at
    /// all, including no Localize call.
    /// </summary>
    public void ChangeLanguage(int newLanguage)
    {
        if ( GameObject.Find( "Dialog UI" ) != null  )
        {
            Debug.Log("Changing Language to code: " + newLanguage);
            // SendMessage invokes API_ChangeLanguageLocal on the components of that object before
            // returning, so the Localize call below reads the language value as the handler left
            // it. With DontRequireReceiver, a missing handler raises no error, and Localize then
            // reruns with the unchanged language.
            GameObject.Find( "Dialog UI" ).SendMessage( "API_ChangeLanguageLocal", newLanguage, SendMessageOptions.DontRequireReceiver  );
            Localize();
        }
    }

    /// <summary>
    /// Rewrites every assigned text from the current DialogLocalization.language. It can be called
    /// any number of times, since each call simply overwrites the previous strings. Each label
    /// calls its getter afresh, and each getter makes up to ten string comparisons.
    /// </summary>
    public void Localize()
    {
        // Example for German: a bold "Anmelden", a blank line, the two account paragraphs at size
        // 18 separated by a blank line, then three newlines and the terms sentence with the fixed
        // line at size 13. Only the three sentences and the heading change with language.
        if (signInOnLeftText != null) signInOnLeftText.text = "<b>" + SignIn() + "</b>" + "\n\n<size=18>" + WelleNexAccounts1() + "\n\n" + WelleNexAccounts2() + "</size>" + "\n\n\n<size=13>" + WelleNexAccounts3() + "\n\nhttp://www.wellenex.example/terms" + "</size>";
        if (signInButtonLabel != null) signInButtonLabel.text = SignIn();
        if (createAccountButtonLabel != null) createAccountButtonLabel.text = CreateAnAccount();
        if (resetPasswordButtonLabel != null) resetPasswordButtonLabel.text = ResetPassword();
        if (playAsGuestButtonLabel != null) playAsGuestButtonLabel.text = PlayAsGuest();

        // Sign-in screen: the title and confirm button reuse the same SignIn() text as the
        // main-screen button above.
        if (signInLabel != null) signInLabel.text = SignIn();
        if (usernameLabel != null) usernameLabel.text = Username();
        if (passwordLabel != null) passwordLabel.text = Password();
        if (signMeInAutomatically != null) signMeInAutomatically.text = SignMeInAutomatically();
        if (cancelButtonLabel != null) cancelButtonLabel.text = Cancel();
        if (signInButtonLabel2 != null) signInButtonLabel2.text = SignIn();

        if (createAnAccountLabel != null) createAnAccountLabel.text = CreateAnAccount();
        // The footnote follows a blank line, in grey at size 11, and is wrapped in its own colour
        // and size tags so the feature list above keeps the label's default style.
        if (createAnAccountInfo != null) createAnAccountInfo.text = CreateAccountInfo() + "\n\n<color=grey><size=11>" + CreateAccountInfo2() + "</size></color>";
        if (createUsernameLabel != null) createUsernameLabel.text = Username();
        if (createPasswordLabel != null) createPasswordLabel.text = Password();
        if (verifyPasswordLabel != null) verifyPasswordLabel.text = VerifyPassword();
        if (createEmailLabel != null) createEmailLabel.text = Email();
        if (verifyEmailLabel != null) verifyEmailLabel.text = VerifyEmail();
        if (cancelButtonLabel2 != null) cancelButtonLabel2.text = Cancel();
        if (createAccountButtonLabel2 != null) createAccountButtonLabel2.text = Create();

        // Reset screen: the username label is shared with the other screens, and a separate "or
        // email" label sits beside it.
        if (resetPasswordLabel != null)resetPasswordLabel.text = ResetPassword();
        if (resetPWUsernameLabel != null)resetPWUsernameLabel.text = Username();
        if (resetPWOrEmailLabel != null)resetPWOrEmailLabel.text = OrEmail();
        if (cancelButtonLabel3 != null)cancelButtonLabel3.text = Cancel();
        // The confirm button of the reset screen gets the short Reset() word.
        if (changePasswordButtonLabel != null)changePasswordButtonLabel.text = Reset();

        if (selectLanguageHeader != null)selectLanguageHeader.text = SelectLanguage();
        if (selectLanguageInfo != null)selectLanguageInfo.text = SelectLanguageInfo();
        if (applyButtonLabel != null)applyButtonLabel.text = Apply();

        // Any language value outside the ten known names shows the English flag, matching the
        // English fallback of the strings.
        if (languageIcon != null)languageIcon.texture = GetCurrentFlag();

        // Runs last so the wuLogin messages follow the same language as the labels. It checks
        // wuLogin for null itself, so Localize works without that reference.
        LocalizeErrorMessages();
    }

    /// <summary>
    /// Pushes thirteen localized strings into public fields of wuLogin: four status texts and nine
    /// error texts. Only the field values change here; a message that component is already showing
    /// is not redrawn by this method.
    /// </summary>
    void LocalizeErrorMessages()
    {
        if (wuLogin != null)
        {
            wuLogin.status_registrationSuccessful = RegistrationSuccessful();
            wuLogin.status_passwordSuccessfullyChanged = PasswordSuccesfullyChanged();
            wuLogin.status_passwordResetEmailedToYou = PasswordResetEmailedToYou();
            wuLogin.status_loggedOutSuccessfully = LoggedOutSuccessfully();
            wuLogin.error_both_emails_must_match = BothEmailsMustMatch();
            wuLogin.error_password_must_eight_chars = PasswordMustBeEightChars();
            wuLogin.error_invalid_email = InvalidEmail();
            wuLogin.error_all_fields_required = AllFieldsAreRequired();
            // error_failed_verification takes the password-mismatch text, and
            // error_need_email_or_username takes the username-or-email prompt from
            // EnterUsernameOrPasswordToContinue.
            wuLogin.error_failed_verification = PasswordMismatch();
            wuLogin.error_email_required = EmailRequired();
            wuLogin.error_provide_current_password = ProvideCurrentPassword();
            wuLogin.error_provide_new_password = ProvideNewPassword();
            wuLogin.error_need_email_or_username = EnterUsernameOrPasswordToContinue();
        }
    }

    /// <summary>
    /// Uses ordinal, case-sensitive string equality, so "german" or a null language falls through
    /// to flagEnglish, the same default the string getters use.
    /// </summary>
    Texture2D GetCurrentFlag()
    {
        if (DialogLocalization.language == "English") return flagEnglish;
        if (DialogLocalization.language == "Chinese") return flagChinese;
        if (DialogLocalization.language == "Korean") return flagKorean;
        if (DialogLocalization.language == "Japanese") return flagJapanese;
        if (DialogLocalization.language == "Spanish") return flagSpanish;
        if (DialogLocalization.language == "Italian") return flagItalian;
        if (DialogLocalization.language == "German") return flagGerman;
        if (DialogLocalization.language == "French") return flagFrench;
        if (DialogLocalization.language == "Portuguese") return flagPortuguese;
        if (DialogLocalization.language == "Russian") return flagRussian;
        return flagEnglish;
    }

    /// <summary>
    /// Feeds the main-screen button, the sign-in title, the sign-in confirm button and the bold
    /// heading of signInOnLeftText. Like each getter below, the first matching name wins and an
    /// unrecognised name gets the English text.
    /// </summary>
    private string SignIn()
    {
        if (DialogLocalization.language == "English") return "Sign In";
        if (DialogLocalization.language == "Chinese") return "签到";
        if (DialogLocalization.language == "Korean") return "로그인";
        if (DialogLocalization.language == "Japanese") return "サインイン";
        if (DialogLocalization.language == "Spanish") return "Registrarse";
        if (DialogLocalization.language == "Italian") return "Registrati";
        if (DialogLocalization.language == "German") return "Anmelden";
        if (DialogLocalization.language == "French") return "Se connecter";
        if (DialogLocalization.language == "Portuguese") return "Assinar em";
        if (DialogLocalization.language == "Russian") return "Войти в систему";
        return "Sign In";
    }

    /// <summary>
    /// First paragraph of signInOnLeftText. The fallback text equals the English branch, so adding
    /// a language means inserting one more comparison before the final return.
    /// </summary>
    private string WelleNexAccounts1()
    {
        if (DialogLocalization.language == "English") return "WelleNex accounts allow you to play all of our games with a single account and save your progress to the cloud.";
        if (DialogLocalization.language == "Chinese") return "WelleNex帐户允许您使用单个帐户玩我们的所有游戏，并将您的进度保存到云。";
        if (DialogLocalization.language == "Korean") return "WelleNex 계정을 사용하면 단일 계정으로 모든 게임을 플레이하고 진행 상황을 클라우드에 저장할 수 있습니다.";
        if (DialogLocalization.language == "Japanese") return "WelleNexアカウントでは、1つのアカウントですべてのゲームをプレイし、進行状況をクラウドに保存できます。";
        if (DialogLocalization.language == "Spanish") return "Las cuentas de WelleNex le permiten jugar todos nuestros juegos con una sola cuenta y guardar su progreso en la nube.";
        if (DialogLocalization.language == "Italian") return "conti WelleNex permettono di giocare tutti i nostri giochi con un unico account e salvare i vostri progressi verso il cloud.";
        if (DialogLocalization.language == "German") return "WelleNex-Konten können Sie alle unsere Spiele mit einem einzigen Konto spielen und speichern Sie Ihre Fortschritte in die Cloud.";
        if (DialogLocalization.language == "French") return "Les comptes WelleNex vous permettent de jouer à tous nos jeux avec un seul compte et d'enregistrer vos progrès dans le nuage.";
        if (DialogLocalization.language == "Portuguese") return "WelleNex contas permitem que você jogue todos os nossos jogos com uma única conta e salve seu progresso para a nuvem.";
        if (DialogLocalization.language == "Russian") return "WelleNex счета позволяют вам играть все наши игры с одной учетной записи и сохранить ваш прогресс в облаке.";
        return "WelleNex accounts allow you to play all of our games with a single account and save your progress to the cloud.";
    }

    /// <summary>
    /// Second paragraph of signInOnLeftText, placed after a blank line below the first paragraph in
    /// the same size-18 block.
    /// </summary>
    private string WelleNexAccounts2()
    {
        if (DialogLocalization.language == "English") return "Doing this will allow you to backup and restore your games on any device or platform.";
        if (DialogLocalization.language == "Chinese") return "这样做将允许您在任何设备或平台上备份和恢复您的游戏。";
        if (DialogLocalization.language == "Korean") return "이렇게하면 모든 장치 또는 플랫폼에서 게임을 백업하고 복원 할 수 있습니다.";
        if (DialogLocalization.language == "Japanese") return "これを行うと、どのデバイスやプラットフォームでもゲームをバックアップして復元することができます。";
        if (DialogLocalization.language == "Spanish") return "Hacer esto le permitirá realizar copias de seguridad y restaurar sus juegos en cualquier dispositivo o plataforma.";
        if (DialogLocalization.language == "Italian") return "Facendo questo vi permetterà di eseguire il backup e il ripristino dei giochi su qualsiasi dispositivo o piattaforma.";
        if (DialogLocalization.language == "German") return "Dadurch können Sie sichern und wiederherstellen Ihre Spiele auf jedem Gerät oder Plattform.";
        if (DialogLocalization.language == "French") return "Cela vous permettra de sauvegarder et de restaurer vos jeux sur n'importe quel appareil ou plate-forme.";
        if (DialogLocalization.language == "Portuguese") return "Fazer isso permitirá que você faça backup e restaure seus jogos em qualquer dispositivo ou plataforma.";
        if (DialogLocalization.language == "Russian") return "Делая это позволит вам сделать резервную копию и восстановить ваши игры на любом устройстве или платформе.";
        return "Doing this will allow you to backup and restore your games on any device or platform.";
    }

    /// <summary>
    /// Terms sentence in the size-13 part of signInOnLeftText. Localize places the untranslated
    /// line after it, following a blank line, so every translation leads into that line.
    /// </summary>
    private string WelleNexAccounts3()
    {
        if (DialogLocalization.language == "English") return "By creating or logging into an account you agree to our terms and conditions found on our website:";
        if (DialogLocalization.language == "Chinese") return "通过创建或登录帐户，您同意我们的网站上的条款和条件：";
        if (DialogLocalization.language == "Korean") return "계정을 만들거나 로그인하면 당사 웹 사이트에있는 이용 약관에 동의하게됩니다.";
        if (DialogLocalization.language == "Japanese") return "アカウントを作成またはログインすることにより、当社のウェブサイトにある当社の利用規約に同意するものとします。";
        if (DialogLocalization.language == "Spanish") return "Al crear o iniciar sesión en una cuenta acepta nuestros términos y condiciones que se encuentran en nuestro sitio web:";
        if (DialogLocalization.language == "Italian") return "Con la creazione o la registrazione in un conto accetti i nostri termini e condizioni trovate sul nostro sito:";
        if (DialogLocalization.language == "German") return "Durch die Erstellung oder Anmeldung eines Kontos erklären Sie sich mit unseren Allgemeinen Geschäftsbedingungen einverstanden:";
        if (DialogLocalization.language == "French") return "En créant ou en vous connectant à un compte, vous acceptez nos conditions générales figurant sur notre site Web:";
        if (DialogLocalization.language == "Portuguese") return "Ao criar ou entrar em uma conta você concorda com nossos termos e condições encontradas em nosso site:";
        if (DialogLocalization.language == "Russian") return "Путем создания или входа в учетную запись, вы соглашаетесь с нашими условиями найти на нашем сайте:";
        return "By creating or logging into an account you agree to our terms and conditions found on our website:";
    }

    /// <summary>
    /// Used with the full phrase twice: on the main-screen button and as the registration screen
    /// title.
    /// </summary>
    private string CreateAnAccount()
    {
        if (DialogLocalization.language == "English") return "Create An Account";
        if (DialogLocalization.language == "Chinese") return "创建一个帐户";
        if (DialogLocalization.language == "Korean") return "계정 만들기";
        if (DialogLocalization.language == "Japanese") return "アカウントを作成する";
        if (DialogLocalization.language == "Spanish") return "Crea una cuenta";
        if (DialogLocalization.language == "Italian") return "Crea un account";
        if (DialogLocalization.language == "German") return "Ein Konto erstellen";
        if (DialogLocalization.language == "French") return "Créer un compte";
        if (DialogLocalization.language == "Portuguese") return "Crie uma conta";
        if (DialogLocalization.language == "Russian") return "Завести аккаунт";
        return "Create An Account";
    }

    /// <summary>
    /// Title of the reset screen and label of the main-screen button that leads to it.
    /// </summary>
    private string ResetPassword()
    {
        if (DialogLocalization.language == "English") return "Reset Password";
        if (DialogLocalization.language == "Chinese") return "重设密码";
        if (DialogLocalization.language == "Korean") return "암호를 재설정";
        if (DialogLocalization.language == "Japanese") return "パスワードを再設定する";
        if (DialogLocalization.language == "Spanish") return "Restablecer la contraseña";
        if (DialogLocalization.language == "Italian") return "Resetta la password";
        if (DialogLocalization.language == "German") return "Passwort zurücksetzen";
        if (DialogLocalization.language == "French") return "réinitialiser le mot de passe";
        if (DialogLocalization.language == "Portuguese") return "Trocar a senha";
        if (DialogLocalization.language == "Russian") return "Сброс пароля";
        return "Reset Password";
    }

    /// <summary>
    /// Read only for the main-screen guest button.
    /// </summary>
    private string PlayAsGuest()
    {
        if (DialogLocalization.language == "English") return "Play As Guest";
        if (DialogLocalization.language == "Chinese") return "以客人身份玩";
        if (DialogLocalization.language == "Korean") return "게스트로 즐기기";
        if (DialogLocalization.language == "Japanese") return "ゲストとして遊ぶ";
        if (DialogLocalization.language == "Spanish") return "Jugar como invitado";
        if (DialogLocalization.language == "Italian") return "Giocare come ospite";
        if (DialogLocalization.language == "German") return "Als Gast spielen";
        if (DialogLocalization.language == "French") return "Joue en tant qu'invité";
        if (DialogLocalization.language == "Portuguese") return "Jogar como convidado";
        if (DialogLocalization.language == "Russian") return "Играть в качестве гостя";
        return "Play As Guest";
    }

    /// <summary>
    /// Shared by the sign-in, registration and reset screens, so a change here shows on all three.
    /// </summary>
    private string Username()
    {
        if (DialogLocalization.language == "English") return "Username";
        if (DialogLocalization.language == "Chinese") return "用户名";
        if (DialogLocalization.language == "Korean") return "사용자 이름";
        if (DialogLocalization.language == "Japanese") return "ユーザー名";
        if (DialogLocalization.language == "Spanish") return "Nombre de usuario";
        if (DialogLocalization.language == "Italian") return "Nome utente";
        if (DialogLocalization.language == "German") return "Benutzername";
        if (DialogLocalization.language == "French") return "Nom d'utilisateur";
        if (DialogLocalization.language == "Portuguese") return "Nome de usuário";
        if (DialogLocalization.language == "Russian") return "Имя пользователя";
        return "Username";
    }

    /// <summary>
    /// Shared by the password labels of the sign-in and registration screens.
    /// </summary>
    private string Password()
    {
        if (DialogLocalization.language == "English") return "Password";
        if (DialogLocalization.language == "Chinese") return "密码";
        if (DialogLocalization.language == "Korean") return "암호";
        if (DialogLocalization.language == "Japanese") return "パスワード";
        if (DialogLocalization.language == "Spanish") return "Contraseña";
        if (DialogLocalization.language == "Italian") return "parola d'ordine";
        if (DialogLocalization.language == "German") return "Passwort";
        if (DialogLocalization.language == "French") return "Mot de passe";
        if (DialogLocalization.language == "Portuguese") return "Senha";
        if (DialogLocalization.language == "Russian") return "пароль";
        return "Password";
    }

    /// <summary>
    /// Label beside the automatic sign-in option on the sign-in screen.
    /// </summary>
    private string SignMeInAutomatically()
    {
        if (DialogLocalization.language == "English") return "Sign Me In Automatically";
        if (DialogLocalization.language == "Chinese") return "自动登录我";
        if (DialogLocalization.language == "Korean") return "자동으로 로그인 해주세요.";
        if (DialogLocalization.language == "Japanese") return "自動的にサインイン";
        if (DialogLocalization.language == "Spanish") return "Inicia mi sesión automáticamente";
        if (DialogLocalization.language == "Italian") return "Accedi automaticamente";
        if (DialogLocalization.language == "German") return "Melde mich automatisch an";
        if (DialogLocalization.language == "French") return "Me connecter automatiquement";
        if (DialogLocalization.language == "Portuguese") return "Inscreva-me automaticamente";
        if (DialogLocalization.language == "Russian") return "Подпишите меня автоматически";
        return "Sign Me In Automatically";
    }

    /// <summary>
    /// Shared by the three cancel buttons, one on each of the sign-in, registration and reset
    /// screens.
    /// </summary>
    private string Cancel()
    {
        if (DialogLocalization.language == "English") return "Cancel";
        if (DialogLocalization.language == "Chinese") return "取消";
        if (DialogLocalization.language == "Korean") return "취소하다";
        if (DialogLocalization.language == "Japanese") return "キャンセル";
        if (DialogLocalization.language == "Spanish") return "Cancelar";
        if (DialogLocalization.language == "Italian") return "Annulla";
        if (DialogLocalization.language == "German") return "Stornieren";
        if (DialogLocalization.language == "French") return "Annuler";
        if (DialogLocalization.language == "Portuguese") return "Cancelar";
        if (DialogLocalization.language == "Russian") return "Отмена";
        return "Cancel";
    }

    /// <summary>
    /// Returns four lines separated by \n. Localize appends the grey footnote below it, so adding
    /// or removing a line here moves that footnote.
    /// </summary>
    private string CreateAccountInfo()
    {
        if (DialogLocalization.language == "English") return "Automatically backup your game progress!\nRestore your progress on any platform or device!\nEarn a special in-game Achievement and reward!\nStay Informed with WelleNex updates!";
        if (DialogLocalization.language == "Chinese") return "自动备份您的游戏进度！\n在任何平台或设备上恢复您的进度！\n获得一个特殊的游戏内成就和奖励！\n保持通知与WelleNex更新！";
        if (DialogLocalization.language == "Korean") return "자동으로 게임 진행 상황을 백업하십시오!\n모든 플랫폼이나 장치에서 진행 상황을 복원하십시오!\n게임 내 성취도와 보상을 얻으십시오!\nWelleNex 업데이트 소식";
        if (DialogLocalization.language == "Japanese") return "自動的にあなたのゲームの進捗状況をバックアップ！\nどのプラットフォームやデバイスでもあなたの進捗状況を復元してください！\n特別なインゲームの成績と報酬を稼ぐ！\nWelleNexのアップデート情報をお待ちしています！";
        if (DialogLocalization.language == "Spanish") return "Automáticamente copia de seguridad de su progreso del juego!\n¡Restaura tu progreso en cualquier plataforma o dispositivo!\n¡Gana un logro especial en el juego y recompensa!\n¡Manténgase informado con las actualizaciones de WelleNex!";
        if (DialogLocalization.language == "Italian") return "Automaticamente il backup del gioco progresso!\nRipristinare i tuoi progressi su qualsiasi piattaforma o dispositivo!\nGuadagna una speciale Achievement in-game e premiare!\nTieniti informato con aggiornamenti WelleNex!";
        if (DialogLocalization.language == "German") return "Sichern Sie automatisch Ihr Spiel Fortschritt!\nWiederherstellen Sie Ihre Fortschritte auf jeder Plattform oder Gerät!\nVerdiene eine besondere Leistung und Belohnung im Spiel!\nBleiben Sie informiert mit WelleNex-Updates!";
        if (DialogLocalization.language == "French") return "Sauvegardez automatiquement votre progression de jeu!\nRestaurez vos progrès sur n'importe quelle plateforme ou périphérique!\nGagnez une récompense spéciale dans le jeu et récompensez!\nRestez informé grâce aux mises à jour WelleNex!";
        if (DialogLocalization.language == "Portuguese") return "Automaticamente backup seu progresso do jogo!\nRestaure seu progresso em qualquer plataforma ou dispositivo!\nGanhe uma conquista especial no jogo e recompense!\nMantenha-se informado com as atualizações do WelleNex!";
        if (DialogLocalization.language == "Russian") return "Автоматическое резервное копирование вашей игры прогресс!\nВосстановить ваш прогресс на любой платформе или устройстве!\nЗаработать специальный в игре Достижения и награды!\nБудьте в курсе обновлений WelleNex!";
        return "Automatically backup your game progress!\nRestore your progress on any platform or device!\nEarn a special in-game Achievement and reward!\nStay Informed with WelleNex updates!";
    }

    /// <summary>
    /// Footnote shown at size 11 in grey beneath the feature list. The tags come from Localize, not
    /// from this text.
    /// </summary>
    private string CreateAccountInfo2()
    {
        if (DialogLocalization.language == "English") return "* We respect your privacy and usually only send emails";
        if (DialogLocalization.language == "Chinese") return "*我们尊重您的隐私，通常只发送电子邮件";
        if (DialogLocalization.language == "Korean") return "* 귀하의 개인 정보를 존중하며 대개 이메일 만 전송합니다.";
        if (DialogLocalization.language == "Japanese") return "*私たちはあなたのプライバシーを尊重し、通常はメールのみを送信します";
        if (DialogLocalization.language == "Spanish") return "* Respetamos su privacidad y generalmente sólo enviamos correos electrónicos";
        if (DialogLocalization.language == "Italian") return "* Rispettiamo la tua privacy e di solito inviare solo messaggi di posta elettronica";
        if (DialogLocalization.language == "German") return "* Wir respektieren Ihre Privatsphäre und senden in der Regel nur E-Mails";
        if (DialogLocalization.language == "French") return "* Nous respectons votre vie privée et généralement seulement envoyer des e-mails";
        if (DialogLocalization.language == "Portuguese") return "* Respeitamos a sua privacidade e normalmente só enviamos e-mails";
        if (DialogLocalization.language == "Russian") return "* Мы уважаем вашу конфиденциальность и, как правило, только отправлять сообщения электронной почты";
        return "* We respect your privacy and usually only send emails";
    }

    /// <summary>
    /// Registration field label beneath the password label.
    /// </summary>
    private string VerifyPassword()
    {
        if (DialogLocalization.language == "English") return "Verify Password";
        if (DialogLocalization.language == "Chinese") return "验证密码";
        if (DialogLocalization.language == "Korean") return "비밀번호 확인";
        if (DialogLocalization.language == "Japanese") return "パスワードの確認";
        if (DialogLocalization.language == "Spanish") return "Verificar contraseña";
        if (DialogLocalization.language == "Italian") return "Verifica la password";
        if (DialogLocalization.language == "German") return "Passwort bestätigen";
        if (DialogLocalization.language == "French") return "vérifier le mot de passe";
        if (DialogLocalization.language == "Portuguese") return "Verifique a senha";
        if (DialogLocalization.language == "Russian") return "подтвердите пароль";
        return "Verify Password";
    }

    /// <summary>
    /// Registration email label. Several branches return the same word as English, so the visible
    /// text does not change for those languages.
    /// </summary>
    private string Email()
    {
        if (DialogLocalization.language == "English") return "Email";
        if (DialogLocalization.language == "Chinese") return "电子邮件";
        if (DialogLocalization.language == "Korean") return "이메일";
        if (DialogLocalization.language == "Japanese") return "Eメール";
        if (DialogLocalization.language == "Spanish") return "Email";
        if (DialogLocalization.language == "Italian") return "E-mail";
        if (DialogLocalization.language == "German") return "Email";
        if (DialogLocalization.language == "French") return "Email";
        if (DialogLocalization.language == "Portuguese") return "O email";
        if (DialogLocalization.language == "Russian") return "Эл. адрес";
        return "Email";
    }

    /// <summary>
    /// Registration label for the second email field.
    /// </summary>
    private string VerifyEmail()
    {
        if (DialogLocalization.language == "English") return "Verify Email";
        if (DialogLocalization.language == "Chinese") return "验证邮件";
        if (DialogLocalization.language == "Korean") return "이메일 확인";
        if (DialogLocalization.language == "Japanese") return "Eメールを確認します";
        if (DialogLocalization.language == "Spanish") return "Verificar Email";
        if (DialogLocalization.language == "Italian") return "Verifica Email";
        if (DialogLocalization.language == "German") return "E-Mail bestätigen";
        if (DialogLocalization.language == "French") return "Vérifier les courriels";
        if (DialogLocalization.language == "Portuguese") return "verificar email";
        if (DialogLocalization.language == "Russian") return "Подтвердить Email";
        return "Verify Email";
    }

    /// <summary>
    /// Short label for the registration confirm button, kept apart from the longer CreateAnAccount
    /// phrase.
    /// </summary>
    private string Create()
    {
        if (DialogLocalization.language == "English") return "Create";
        if (DialogLocalization.language == "Chinese") return "创建";
        if (DialogLocalization.language == "Korean") return "몹시 떠들어 대다";
        if (DialogLocalization.language == "Japanese") return "作成する";
        if (DialogLocalization.language == "Spanish") return "Crear";
        if (DialogLocalization.language == "Italian") return "Creare";
        if (DialogLocalization.language == "German") return "Erstellen";
        if (DialogLocalization.language == "French") return "Créer";
        if (DialogLocalization.language == "Portuguese") return "Crio";
        if (DialogLocalization.language == "Russian") return "Создайте";
        return "Create";
    }

    /// <summary>
    /// Second field label on the reset screen, shown beside the shared username label.
    /// </summary>
    private string OrEmail()
    {
        if (DialogLocalization.language == "English") return "or Email";
        if (DialogLocalization.language == "Chinese") return "或电子邮件";
        if (DialogLocalization.language == "Korean") return "또는 이메일";
        if (DialogLocalization.language == "Japanese") return "または電子メール";
        if (DialogLocalization.language == "Spanish") return "o correo electrónico";
        if (DialogLocalization.language == "Italian") return "o e-mail";
        if (DialogLocalization.language == "German") return "oder E-Mail";
        if (DialogLocalization.language == "French") return "ou email";
        if (DialogLocalization.language == "Portuguese") return "Ou e-mail";
        if (DialogLocalization.language == "Russian") return "или по электронной почте";
        return "or Email";
    }

    /// <summary>
    /// Label of the reset screen's confirm button, changePasswordButtonLabel.
    /// </summary>
    private string Reset()
    {
        if (DialogLocalization.language == "English") return "Reset";
        if (DialogLocalization.language == "Chinese") return "重启";
        if (DialogLocalization.language == "Korean") return "다시 놓기";
        if (DialogLocalization.language == "Japanese") return "リセット";
        if (DialogLocalization.language == "Spanish") return "Reiniciar";
        if (DialogLocalization.language == "Italian") return "Reset";
        if (DialogLocalization.language == "German") return "Zurücksetzen";
        if (DialogLocalization.language == "French") return "Réinitialiser";
        if (DialogLocalization.language == "Portuguese") return "Reiniciar";
        if (DialogLocalization.language == "Russian") return "Сброс";
        return "Reset";
    }

    /// <summary>
    /// Written to wuLogin.status_registrationSuccessful by LocalizeErrorMessages.
    /// </summary>
    private string RegistrationSuccessful()
    {
        if (DialogLocalization.language == "English") return "Registration Successful!";
        if (DialogLocalization.language == "Chinese") return "注册成功！";
        if (DialogLocalization.language == "Korean") return "등록 성공!";
        if (DialogLocalization.language == "Japanese") return "登録成功！";
        if (DialogLocalization.language == "Spanish") return "¡Registro exitoso!";
        if (DialogLocalization.language == "Italian") return "Iscrizione completata correttamente!";
        if (DialogLocalization.language == "German") return "Registrierung erfolgreich!";
        if (DialogLocalization.language == "French") return "Inscription réussi!";
        if (DialogLocalization.language == "Portuguese") return "Registro bem-sucedido!";
        if (DialogLocalization.language == "Russian") return "Регистрация прошла успешно!";
        return "Registration Successful!";
    }

    /// <summary>
    /// Written to wuLogin.status_passwordSuccessfullyChanged.
    /// </summary>
    private string PasswordSuccesfullyChanged()
    {
        if (DialogLocalization.language == "English") return "Password Successfully Changed!";
        if (DialogLocalization.language == "Chinese") return "密码修改成功！";
        if (DialogLocalization.language == "Korean") return "암호가 성공적으로 변경되었습니다!";
        if (DialogLocalization.language == "Japanese") return "パスワードが正常に変更されました！";
        if (DialogLocalization.language == "Spanish") return "¡Contraseña cambiada correctamente!";
        if (DialogLocalization.language == "Italian") return "Password cambiata con successo!";
        if (DialogLocalization.language == "German") return "Passwort erfolgreich geändert!";
        if (DialogLocalization.language == "French") return "Mot de passe changé avec succès!";
        if (DialogLocalization.language == "Portuguese") return "Senha mudada com sucesso!";
        if (DialogLocalization.language == "Russian") return "Пароль успешно изменен!";
        return "Password Successfully Changed!";
    }

    /// <summary>
    /// Written to wuLogin.status_passwordResetEmailedToYou.
    /// </summary>
    private string PasswordResetEmailedToYou()
    {
        if (DialogLocalization.language == "English") return "Password reset emailed to your registered email address!";
        if (DialogLocalization.language == "Chinese") return "密码重置电子邮件到您的电子邮件地址！";
        if (DialogLocalization.language == "Korean") return "귀하의 이메일 주소로 이메일을 보내 비밀 번호 재설정!";
        if (DialogLocalization.language == "Japanese") return "あなたのメールアドレスに電子メールでパスワードリセット！";
        if (DialogLocalization.language == "Spanish") return "Restablecimiento de contraseña enviado por correo electrónico a su dirección de correo electrónico!";
        if (DialogLocalization.language == "Italian") return "reimpostazione della password inviata al tuo indirizzo email!";
        if (DialogLocalization.language == "German") return "Passwort zurücksetzen E-Mail an Ihre E-Mail-Adresse!";
        if (DialogLocalization.language == "French") return "Réinitialisation du mot de passe par courriel à votre adresse e-mail!";
        if (DialogLocalization.language == "Portuguese") return "Reenvio de senha reencaminhado para seu endereço de e-mail!";
        if (DialogLocalization.language == "Russian") return "Восстановление пароля по электронной почте на ваш адрес электронной почты!";
        return "Password reset emailed to your registered email address!";
    }

    /// <summary>
    /// Written to wuLogin.status_loggedOutSuccessfully.
    /// </summary>
    private string LoggedOutSuccessfully()
    {
        if (DialogLocalization.language == "English") return "Logged Out Successfully";
        if (DialogLocalization.language == "Chinese") return "已成功注销";
        if (DialogLocalization.language == "Korean") return "성공적으로 로그 아웃 됨";
        if (DialogLocalization.language == "Japanese") return "正常にログアウトしました";
        if (DialogLocalization.language == "Spanish") return "Salido con éxito";
        if (DialogLocalization.language == "Italian") return "Connesso con successo";
        if (DialogLocalization.language == "German") return "Abgemeldet";
        if (DialogLocalization.language == "French") return "Déconnecté avec succès";
        if (DialogLocalization.language == "Portuguese") return "Efetuou logout com êxito";
        if (DialogLocalization.language == "Russian") return "Записан успешно";
        return "Logged Out Successfully";
    }

    /// <summary>
    /// Written to wuLogin.error_both_emails_must_match.
    /// </summary>
    private string BothEmailsMustMatch()
    {
        if (DialogLocalization.language == "English") return "Both email addresses must match.";
        if (DialogLocalization.language == "Chinese") return "两个电子邮件地址必须匹配。";
        if (DialogLocalization.language == "Korean") return "두 이메일 주소가 일치해야합니다.";
        if (DialogLocalization.language == "Japanese") return "どちらのメールアドレスも一致する必要があります。";
        if (DialogLocalization.language == "Spanish") return "Ambas direcciones de correo electrónico deben coincidir.";
        if (DialogLocalization.language == "Italian") return "Entrambi gli indirizzi e-mail devono corrispondere.";
        if (DialogLocalization.language == "German") return "Beide E-Mail-Adressen müssen übereinstimmen.";
        if (DialogLocalization.language == "French") return "Les deux adresses électroniques doivent correspondre.";
        if (DialogLocalization.language == "Portuguese") return "Ambos os endereços de e-mail devem corresponder.";
        if (DialogLocalization.language == "Russian") return "Оба адреса электронной почты должны совпадать.";
        return "Both email addresses must match.";
    }

    /// <summary>
    /// Written to wuLogin.error_password_must_eight_chars. The 8 is a literal inside each branch,
    /// so changing the number means editing all eleven returns.
    /// </summary>
    private string PasswordMustBeEightChars()
    {
        if (DialogLocalization.language == "English") return "Password must be at least 8 characters long.";
        if (DialogLocalization.language == "Chinese") return "密码长度必须至少为8个字符。";
        if (DialogLocalization.language == "Korean") return "비밀번호는 8 자 이상이어야합니다.";
        if (DialogLocalization.language == "Japanese") return "パスワードは8文字以上でなければなりません。";
        if (DialogLocalization.language == "Spanish") return "La contraseña debe tener al menos 8 caracteres.";
        if (DialogLocalization.language == "Italian") return "La password deve essere lunga almeno 8 caratteri.";
        if (DialogLocalization.language == "German") return "Das Passwort muss mindestens 8 Zeichen lang sein.";
        if (DialogLocalization.language == "French") return "Le mot de passe doit comporter au moins 8 caractères.";
        if (DialogLocalization.language == "Portuguese") return "A senha deve ter no mínimo 8 caracteres.";
        if (DialogLocalization.language == "Russian") return "Пароль должен быть длиной не менее 8 символов.";
        return "Password must be at least 8 characters long.";
    }

    /// <summary>
    /// Written to wuLogin.error_invalid_email. Each branch has two parts: a request to check the
    /// address and the reason.
    /// </summary>
    private string InvalidEmail()
    {
        if (DialogLocalization.language == "English") return "Please check email address: Invalid email format detected.";
        if (DialogLocalization.language == "Chinese") return "请检查电子邮件地址：检测到电子邮件格式无效。";
        if (DialogLocalization.language == "Korean") return "이메일 주소를 확인하십시오 : 잘못된 이메일 형식이 감지되었습니다.";
        if (DialogLocalization.language == "Japanese") return "電子メールアドレスを確認してください：無効な電子メール形式が検出されました。";
        if (DialogLocalization.language == "Spanish") return "Por favor, compruebe la dirección de correo electrónico: Se ha detectado un formato de correo electrónico no válido.";
        if (DialogLocalization.language == "Italian") return "Si prega di controllare l'indirizzo e-mail: formato-mail non valido rilevato.";
        if (DialogLocalization.language == "German") return "Bitte überprüfen Sie die E-Mail-Adresse: Ungültiges E-Mail-Format erkannt.";
        if (DialogLocalization.language == "French") return "Veuillez vérifier l'adresse e-mail: Format d'e-mail non valide détecté.";
        if (DialogLocalization.language == "Portuguese") return "Verifique o endereço de e-mail: Formato de e-mail inválido detectado.";
        if (DialogLocalization.language == "Russian") return "Пожалуйста, проверьте адрес электронной почты: Обнаружен недействительный формат электронной почты.";
        return "Please check email address: Invalid email format detected.";
    }

    /// <summary>
    /// Written to wuLogin.error_all_fields_required. Each branch ends with an ellipsis.
    /// </summary>
    private string AllFieldsAreRequired()
    {
        if (DialogLocalization.language == "English") return "All fields are required...";
        if (DialogLocalization.language == "Chinese") return "各个领域都需要...";
        if (DialogLocalization.language == "Korean") return "모든 분야가 요구됩니다...";
        if (DialogLocalization.language == "Japanese") return "全て必須項目です...";
        if (DialogLocalization.language == "Spanish") return "Todos los campos son obligatorios...";
        if (DialogLocalization.language == "Italian") return "Tutti i campi sono obbligatori...";
        if (DialogLocalization.language == "German") return "Alle Felder sind erforderlich...";
        if (DialogLocalization.language == "French") return "Tous les champs sont requis...";
        if (DialogLocalization.language == "Portuguese") return "Todos os campos são necessários...";
        if (DialogLocalization.language == "Russian") return "Все поля обязательны для заполнения...";
        return "All fields are required...";
    }

    /// <summary>
    /// Written to wuLogin.error_failed_verification.
    /// </summary>
    private string PasswordMismatch()
    {
        if (DialogLocalization.language == "English") return "Password mismatch!";
        if (DialogLocalization.language == "Chinese") return "密码不匹配！";
        if (DialogLocalization.language == "Korean") return "비밀번호가 일치하지 않습니다!";
        if (DialogLocalization.language == "Japanese") return "パスワードの不一致！";
        if (DialogLocalization.language == "Spanish") return "¡Contraseña no coincide!";
        if (DialogLocalization.language == "Italian") return "Password non corrispondente!";
        if (DialogLocalization.language == "German") return "Die Passwörter stimmen nicht überein!";
        if (DialogLocalization.language == "French") return "Non concordance des mots de passe!";
        if (DialogLocalization.language == "Portuguese") return "Senha incorreta!";
        if (DialogLocalization.language == "Russian") return "Пароли не совпадают!";
        return "Password mismatch!";
    }

    /// <summary>
    /// Written to wuLogin.error_email_required.
    /// </summary>
    private string EmailRequired()
    {
        if (DialogLocalization.language == "English") return "Email is a required field!";
        if (DialogLocalization.language == "Chinese") return "电子邮件是必填字段！";
        if (DialogLocalization.language == "Korean") return "이메일은 필수 입력란입니다!";
        if (DialogLocalization.language == "Japanese") return "電子メールは必須フィールドです！";
        if (DialogLocalization.language == "Spanish") return "¡El correo electrónico es un campo obligatorio!";
        if (DialogLocalization.language == "Italian") return "La posta elettronica è un campo obbligatorio!";
        if (DialogLocalization.language == "German") return "Email ist Pflichtfeld!";
        if (DialogLocalization.language == "French") return "Le courrier électronique est obligatoire!";
        if (DialogLocalization.language == "Portuguese") return "O email é um campo obrigatório!";
        if (DialogLocalization.language == "Russian") return "Электронная почта является обязательным полем!";
        return "Email is a required field!";
    }

    /// <summary>
    /// Written to wuLogin.error_provide_current_password.
    /// </summary>
    private string ProvideCurrentPassword()
    {
        if (DialogLocalization.language == "English") return "Please provide your current password!";
        if (DialogLocalization.language == "Chinese") return "请提供您当前的密码！";
        if (DialogLocalization.language == "Korean") return "현재 비밀번호를 제공해주세요!";
        if (DialogLocalization.language == "Japanese") return "現在のパスワードを入力してください！";
        if (DialogLocalization.language == "Spanish") return "¡Por favor proporcione su contraseña actual!";
        if (DialogLocalization.language == "Italian") return "Si prega di fornire la password corrente!";
        if (DialogLocalization.language == "German") return "Bitte geben Sie Ihr aktuelles Passwort ein!";
        if (DialogLocalization.language == "French") return "Veuillez indiquer votre mot de passe actuel!";
        if (DialogLocalization.language == "Portuguese") return "Forneça sua senha atual!";
        if (DialogLocalization.language == "Russian") return "Пожалуйста, укажите ваш текущий пароль!";
        return "Please provide your current password!";
    }

    /// <summary>
    /// Written to wuLogin.error_provide_new_password.
    /// </summary>
    private string ProvideNewPassword()
    {
        if (DialogLocalization.language == "English") return "Please provide a new password!";
        if (DialogLocalization.language == "Chinese") return "请提供新密码！";
        if (DialogLocalization.language == "Korean") return "새 암호를 입력하십시오!";
        if (DialogLocalization.language == "Japanese") return "新しいパスワードを入力してください！";
        if (DialogLocalization.language == "Spanish") return "¡Proporciona una nueva contraseña!";
        if (DialogLocalization.language == "Italian") return "Si prega di fornire una nuova password!";
        if (DialogLocalization.language == "German") return "Bitte geben Sie ein neues Passwort ein!";
        if (DialogLocalization.language == "French") return "Veuillez fournir un nouveau mot de passe!";
        if (DialogLocalization.language == "Portuguese") return "Forneça uma nova senha!";
        if (DialogLocalization.language == "Russian") return "Просьба предоставить новый пароль!";
        return "Please provide a new password!";
    }

    /// <summary>
    /// Written to wuLogin.error_need_email_or_username. Each branch asks for either a username or
    /// an email.
    /// </summary>
    private string EnterUsernameOrPasswordToContinue()
    {
        if (DialogLocalization.language == "English") return "Please enter either your username or your email to continue!";
        if (DialogLocalization.language == "Chinese") return "请输入您的用户名或电子邮件以继续！";
        if (DialogLocalization.language == "Korean") return "계속하려면 사용자 이름이나 이메일을 입력하십시오!";
        if (DialogLocalization.language == "Japanese") return "続行するには、あなたのユーザー名かメールアドレスを入力してください！";
        if (DialogLocalization.language == "Spanish") return "Por favor, introduzca su nombre de usuario o su correo electrónico para continuar.";
        if (DialogLocalization.language == "Italian") return "Si prega di inserire sia il tuo username o la tua email per continuare!";
        if (DialogLocalization.language == "German") return "Bitte geben Sie Ihren Benutzernamen oder Ihre E-Mail ein, um fortzufahren!";
        if (DialogLocalization.language == "French") return "Veuillez entrer votre nom d'utilisateur ou votre e-mail pour continuer!";
        if (DialogLocalization.language == "Portuguese") return "Digite seu nome de usuário ou seu e-mail para continuar!";
        if (DialogLocalization.language == "Russian") return "Пожалуйста, введите Ваше имя пользователя или адрес электронной почты, чтобы продолжить!";
        return "Please enter either your username or your email to continue!";
    }

    /// <summary>
    /// Header of the language screen. Its ten outputs match localizedSelectLanguage one to one, so
    /// both must be edited together when a language is added or reworded.
    /// </summary>
    private string SelectLanguage()
    {
        if (DialogLocalization.language == "English") return "Select Language";
        if (DialogLocalization.language == "Chinese") return "选择语言";
        if (DialogLocalization.language == "Korean") return "언어 선택";
        if (DialogLocalization.language == "Japanese") return "言語を選択する";
        if (DialogLocalization.language == "Spanish") return "Seleccione el idioma";
        if (DialogLocalization.language == "Italian") return "Seleziona la lingua";
        if (DialogLocalization.language == "German") return "Sprache auswählen";
        if (DialogLocalization.language == "French") return "Choisir la langue";
        if (DialogLocalization.language == "Portuguese") return "Selecione o idioma";
        if (DialogLocalization.language == "Russian") return "Выберите язык";
        return "Select Language";
    }

    /// <summary>
    /// Body text of the language screen. It is a long paragraph, so the target Text needs enough
    /// room or wrapping to show it whole.
    /// </summary>
    private string SelectLanguageInfo()
    {
        if (DialogLocalization.language == "English") return "NOTE: English is the only language officially supported but we have included automatic translations by yandex.translate to make it easier for our international players.";
        if (DialogLocalization.language == "Chinese") return "注意：英语是唯一正式支持的语言，但我们已经包括yandex.translate的自动翻译，使我们的国际球员更容易。";
        if (DialogLocalization.language == "Korean") return "참고 : 공식적으로 지원되는 유일한 언어는 영어이지만, yandex.translate의 자동 번역을 포함시켜 국제 플레이어가 쉽게 사용할 수 있도록했습니다.";
        if (DialogLocalization.language == "Japanese") return "注記：正式にサポートされている言語は英語のみですが、yandex.translateによる自動翻訳を含めて、国際的なプレイヤーのための翻訳を容易にしました。";
        if (DialogLocalization.language == "Spanish") return "NOTA: El inglés es el único idioma oficialmente admitido, pero hemos incluido traducciones automáticas por yandex.translate para que sea más fácil para nuestros jugadores internacionales.";
        if (DialogLocalization.language == "Italian") return "NOTA: l'inglese è l'unica lingua ufficialmente supportato, ma abbiamo incluso traduzioni automatiche di yandex.translate per rendere più facile per i nostri giocatori internazionali.";
        if (DialogLocalization.language == "German") return "ANMERKUNG: Englisch ist die einzige Sprache, die offiziell unterstützt wird, aber wir haben automatische Übersetzungen von yandex.translate eingeschlossen, um es unseren internationalen Spielern einfacher zu machen.";
        if (DialogLocalization.language == "French") return "REMARQUE: l'anglais est la seule langue officiellement prise en charge, mais nous avons inclus des traductions automatiques par yandex.translate pour faciliter la tâche de nos joueurs internationaux.";
        if (DialogLocalization.language == "Portuguese") return "NOTA: O inglês é o único idioma oficialmente suportado, mas incluímos traduções automáticas por yandex.translate para facilitar o trabalho dos nossos jogadores internacionais.";
        if (DialogLocalization.language == "Russian") return "Примечание: английский язык является единственным языком официально поддерживается, но мы включили функцию автоматического перевода от Яндекс.Переводчика, чтобы сделать его более легким для наших международных игроков.";
        return "NOTE: English is the only language officially supported but we have included automatic translations by yandex.translate to make it easier for our international players.";
    }

    /// <summary>
    /// Label of the language screen's apply button, the last text set by Localize before the flag
    /// and the wuLogin messages.
    /// </summary>
    private string Apply()
    {
        if (DialogLocalization.language == "English") return "Apply";
        if (DialogLocalization.language == "Chinese") return "应用";
        if (DialogLocalization.language == "Korean") return "대다";
        if (DialogLocalization.language == "Japanese") return "適用";
        if (DialogLocalization.language == "Spanish") return "Aplicar";
        if (DialogLocalization.language == "Italian") return "Applicare";
        if (DialogLocalization.language == "German") return "Übernehmen";
        if (DialogLocalization.language == "French") return "Appliquer";
        if (DialogLocalization.language == "Portuguese") return "Aplique";
        if (DialogLocalization.language == "Russian") return "Подать заявление";
        return "Apply";
    }
}
