using UnityEngine;

//Hello, please don't touch this script :)

public class AudioSetup : MonoBehaviour {

		public AI_Controller_Simple_EnemyAudio audioSetup;

}
