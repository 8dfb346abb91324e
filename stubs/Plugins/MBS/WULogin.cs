// Stand-in for the MBS login kit: WULogin (sign-in state, events and the register/login/logout calls, answered on a later
// frame against the local account file) and WUUGLoginGUI, its login screen drawn with GUI (register, sign in, sign out).
// The signed-in name is written to PlayerPrefs "username".
using System;
using UnityEngine;

namespace MBS
{
	public class WULogin : MonoBehaviour
	{
		public static bool logged_in;
		public static event Action<CML> onLoggedIn, onLoggedOut;
		public static event Action<cmlData> onLogoutFailed;

		public static void RegisterAccount(string username, string password, string email, Action<CML> ok, Action<cmlData> fail)
		{
			WUStore.Later(() =>
			{
				var accounts = WUStore.Load();
				if (string.IsNullOrEmpty(username) || accounts.ContainsKey(username)) { fail?.Invoke(WUStore.Error("That username is not available")); return; }
				accounts[username] = new WUAccount { name = username, email = email, hash = WUStore.Hash(username, password) };
				WUStore.Save(accounts);
				ok?.Invoke(new CML());
			});
		}

		public static void AttemptToLogin(string username, string password, Action<CML> ok, Action<cmlData> fail)
		{
			WUStore.Later(() =>
			{
				var accounts = WUStore.Load();
				if (!accounts.TryGetValue(username ?? "", out var a) || a.hash != WUStore.Hash(a.name, password ?? "")) { fail?.Invoke(WUStore.Error("Invalid username or password")); return; }
				WUStore.user = a.name;
				logged_in = true;
				PlayerPrefs.SetString("username", a.name);
				var e = new cmlData();
				e.Set("username", a.name);
				e.Set("email", a.email);
				var r = new CML(e);
				ok?.Invoke(r);
				onLoggedIn?.Invoke(r);
			});
		}

		public static void AttemptToLogout(Action<CML> ok, Action<cmlData> fail)
		{
			WUStore.Later(() =>
			{
				if (!logged_in) { var e = WUStore.Error("Not logged in"); fail?.Invoke(e); onLogoutFailed?.Invoke(e); return; }
				logged_in = false;
				WUStore.user = "";
				var r = new CML();
				ok?.Invoke(r);
				onLoggedOut?.Invoke(r);
			});
		}
	}

	public class WUUGLoginGUI : WULogin
	{
		public enum eWULUGUIState { closed, main, login, register }
		public eWULUGUIState active_state;

		public string status_registrationSuccessful = "Your account was created. You can sign in now.";
		public string status_passwordSuccessfullyChanged = "Password successfully changed.";
		public string status_passwordResetEmailedToYou = "A password reset was emailed to you.";
		public string status_loggedOutSuccessfully = "Signed out successfully.";
		public string error_both_emails_must_match = "Both emails must match.";
		public string error_password_must_eight_chars = "The password must have at least 8 characters.";
		public string error_invalid_email = "That email address is not valid.";
		public string error_all_fields_required = "All fields are required.";
		public string error_failed_verification = "Both passwords must match.";
		public string error_email_required = "An email address is required.";
		public string error_provide_current_password = "Please enter your current password.";
		public string error_provide_new_password = "Please enter a new password.";
		public string error_need_email_or_username = "Enter your username or email to continue.";

		// What the player typed into the screen's fields (GUI.TextField here draws them; a test or host may set them).
		public string username = "", password = "", password2 = "", email = "", email2 = "";
		// The status or error line the screen shows under its fields.
		public string message = "";
		bool busy;

		void Start()
		{
			active_state = logged_in ? eWULUGUIState.closed : eWULUGUIState.main;
		}

		public void LogOut()
		{
			AttemptToLogout(r => { active_state = eWULUGUIState.main; message = status_loggedOutSuccessfully; }, e => message = e.String("message"));
		}

		void Show(eWULUGUIState s) { active_state = s; message = ""; }

		void Failed(cmlData e) { busy = false; message = e.String("message"); }

		void Submit()
		{
			if (username == "" || password == "" || (active_state == eWULUGUIState.register && (password2 == "" || email == "" || email2 == "")))
				message = error_all_fields_required;
			else if (active_state == eWULUGUIState.login)
			{
				busy = true;
				AttemptToLogin(username, password, r => { busy = false; password = ""; Show(eWULUGUIState.closed); }, Failed);
			}
			else if (password.Length < 8) message = error_password_must_eight_chars;
			else if (password != password2) message = error_failed_verification;
			else if (email != email2) message = error_both_emails_must_match;
			else if (email.IndexOf('@') < 1 || email.LastIndexOf('.') < email.IndexOf('@')) message = error_invalid_email;
			else
			{
				busy = true;
				RegisterAccount(username, password, email, r => { busy = false; password = password2 = ""; Show(eWULUGUIState.login); message = status_registrationSuccessful; }, Failed);
			}
		}

		string Field(float x, ref float y, float w, string label, string value, bool secret)
		{
			GUI.Label(new Rect(x, y, 130f, 25f), label);
			value = secret ? GUI.PasswordField(new Rect(x + 140f, y, w - 140f, 25f), value, '*') : GUI.TextField(new Rect(x + 140f, y, w - 140f, 25f), value);
			y += 35f;
			return value;
		}

		void OnGUI()
		{
			if (active_state == eWULUGUIState.closed) return;
			bool reg = active_state == eWULUGUIState.register;
			float w = 380f, x = (Screen.width - w) / 2f, y = Screen.height / 2f - 160f;
			GUI.Box(new Rect(x - 10f, y - 10f, w + 20f, 330f), reg ? "Create Account" : "Sign In");
			y += 25f;
			if (active_state == eWULUGUIState.main)
			{
				if (GUI.Button(new Rect(x, y, w, 30f), "Sign In")) Show(eWULUGUIState.login);
				if (GUI.Button(new Rect(x, y + 40f, w, 30f), "Create Account")) Show(eWULUGUIState.register);
				y += 80f;
			}
			else
			{
				username = Field(x, ref y, w, "Username", username, false);
				password = Field(x, ref y, w, "Password", password, true);
				if (reg)
				{
					password2 = Field(x, ref y, w, "Verify Password", password2, true);
					email = Field(x, ref y, w, "Email", email, false);
					email2 = Field(x, ref y, w, "Verify Email", email2, false);
				}
				if (GUI.Button(new Rect(x, y, w / 2f - 5f, 30f), "Cancel")) Show(eWULUGUIState.main);
				if (GUI.Button(new Rect(x + w / 2f + 5f, y, w / 2f - 5f, 30f), reg ? "Create" : "Sign In") && !busy) Submit();
				y += 40f;
			}
			if (message != "") GUI.Label(new Rect(x, y, w, 40f), message);
		}
	}
}
