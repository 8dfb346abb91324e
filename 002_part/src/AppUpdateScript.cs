/*
 * Runs a one-shot migration of saved settings when the component starts. Start calls Update110,
 * which runs ResetPlayerCustomization and then writes a marker key, but only when that marker is
 * absent, so later launches skip the reset. Start then calls PlayerPrefs.Save so that any changes
 * are written out.
 */
using UnityEngine;

public class AppUpdateScript : MonoBehaviour
{
	private void Start ()
	{
		Update110();
		// Save runs on every start, even when the marker already exists and nothing changed.
		PlayerPrefs.Save();
	}

	private void Update110()
	{
		if(PlayerPrefs.HasKey("APP_UPDATE_11O") == false)
		{
			ResetPlayerCustomization();
			// The marker is written only after the reset has finished, so the reset is complete
			// before the key that blocks it is recorded.
			PlayerPrefs.SetInt("APP_UPDATE_11O", 1);
			Debug.Log("Post Brutal Update v1.1 Applied!");
		}
	}

	private void ResetPlayerCustomization()
	{
		// All restored flags are cleared first, so the final block can set them only for slots
		// that have a name key; slots without one end with no flag.
		if(PlayerPrefs.HasKey("PROFILE_SLOT_1_WELLENEX_RESTORED") == true)
		{
			PlayerPrefs.DeleteKey("PROFILE_SLOT_1_WELLENEX_RESTORED");
		}
		
		if(PlayerPrefs.HasKey("PROFILE_SLOT_2_WELLENEX_RESTORED") == true)
		{
			PlayerPrefs.DeleteKey("PROFILE_SLOT_2_WELLENEX_RESTORED");
		}
		
		if(PlayerPrefs.HasKey("PROFILE_SLOT_3_WELLENEX_RESTORED") == true)
		{
			PlayerPrefs.DeleteKey("PROFILE_SLOT_3_WELLENEX_RESTORED");
		}


		// Delete-then-set only affects slots that already had the key; a missing key stays missing
		// rather than being created as "false".
		if(PlayerPrefs.HasKey("PROFILE_SLOT_1_VOICEROOM_ACTIVE") == true)
		{
			PlayerPrefs.DeleteKey("PROFILE_SLOT_1_VOICEROOM_ACTIVE");
			PlayerPrefs.SetString("PROFILE_SLOT_1_VOICEROOM_ACTIVE", "false");
		}
		
		if(PlayerPrefs.HasKey("PROFILE_SLOT_2_VOICEROOM_ACTIVE") == true)
		{
			PlayerPrefs.DeleteKey("PROFILE_SLOT_2_VOICEROOM_ACTIVE");
			PlayerPrefs.SetString("PROFILE_SLOT_2_VOICEROOM_ACTIVE", "false");
		}
		
		if(PlayerPrefs.HasKey("PROFILE_SLOT_3_VOICEROOM_ACTIVE") == true)
		{
			PlayerPrefs.DeleteKey("PROFILE_SLOT_3_VOICEROOM_ACTIVE");
			PlayerPrefs.SetString("PROFILE_SLOT_3_VOICEROOM_ACTIVE", "false");
		}

		if(PlayerPrefs.HasKey("PROFILE_SLOT_1_FACEROOM_CUSTOM_ACTOR") == true)
		{
			PlayerPrefs.DeleteKey("PROFILE_SLOT_1_FACEROOM_CUSTOM_ACTOR");
			PlayerPrefs.SetString("PROFILE_SLOT_1_FACEROOM_CUSTOM_ACTOR", "false");
		}
		
		if(PlayerPrefs.HasKey("PROFILE_SLOT_2_FACEROOM_CUSTOM_ACTOR") == true)
		{
			PlayerPrefs.DeleteKey("PROFILE_SLOT_2_FACEROOM_CUSTOM_ACTOR");
			PlayerPrefs.SetString("PROFILE_SLOT_2_FACEROOM_CUSTOM_ACTOR", "false");
		}
		
		if(PlayerPrefs.HasKey("PROFILE_SLOT_3_FACEROOM_CUSTOM_ACTOR") == true)
		{
			PlayerPrefs.DeleteKey("PROFILE_SLOT_3_FACEROOM_CUSTOM_ACTOR");
			PlayerPrefs.SetString("PROFILE_SLOT_3_FACEROOM_CUSTOM_ACTOR", "false");
		}
		
		// A slot counts as an existing profile when its name key is present, whatever its value.
		if(PlayerPrefs.HasKey("PROFILE_SLOT_1_NAME") == true)
		{
			PlayerPrefs.SetString("PROFILE_SLOT_1_WELLENEX_RESTORED", "true");
		}
		
		if(PlayerPrefs.HasKey("PROFILE_SLOT_2_NAME") == true)
		{
			PlayerPrefs.SetString("PROFILE_SLOT_2_WELLENEX_RESTORED", "true");
		}
		
		if(PlayerPrefs.HasKey("PROFILE_SLOT_3_NAME") == true)
		{
			PlayerPrefs.SetString("PROFILE_SLOT_3_WELLENEX_RESTORED", "true");
		}
	}
}
