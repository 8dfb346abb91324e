/*
 * Runs a two-sided touch tutorial popup. Start resets its flags, writes localized instruction
 * text, hides the listed objects and attack rings, and sets every UI element to its start alpha.
 * Show plays the audio source and fades both sides from start to end alpha. After that,
 * LeftSideToggle and RightSideToggle each fade their side back once. When both sides are toggled,
 * CheckForCompletion waits, re-activates the hidden objects, spawns the end prefabs and destroys
 * the popup.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;

[System.Serializable]
public class SlideFingerPopup : MonoBehaviour
{		
	[Header("UI Elements")]
	public bool showAutomaticallyAtStart;
	/// <summary>
	/// Each entry's ui is faded between its startAlpha and endAlpha; both arrays are handled the
	/// same way, one per screen side.
	/// </summary>
	public UIToOTransitionClass[] leftSideUIElements;
	public UIToOTransitionClass[] rightSideUIElements;

	[Header("Text Translations")]
	public Text leftText;
	public Text rightText;

	[Header("Toggles")]
	public bool isShown;
	public bool leftSideToggled;
	public bool rightSideToggled;
	public bool completed;

	[Header("GameObjects To De-activate and Re-Activate")]
	public GameObject[] toggleActiveTheseGameObjects = new GameObject[0];

	[Header("Create These GameObjects When We've Finished")]
	public GameObject[] createTheseGameObjectsAtEnd = new GameObject[0];
	
	public void Start ()
	{
				isShown = false;
				leftSideToggled = false;
				rightSideToggled = false;
				completed = false;

				if ((leftText != null)) {
						leftText.text = LocalizeLeftText ();
				}
				if ((rightText != null)) {
						rightText.text = LocalizeRightText ();
				}

				if ((toggleActiveTheseGameObjects != null)) {
						if (toggleActiveTheseGameObjects.Length > 0) {
								foreach (GameObject ui in toggleActiveTheseGameObjects) {
										if ((ui != null)) {
												ui.SetActive (false);
										}
								}
						}
				}
				if ((leftSideUIElements != null)) {
						if (leftSideUIElements.Length > 0) {
								foreach (UIToOTransitionClass up in leftSideUIElements) {
										// Snapping to startAlpha here keeps the elements at that
										// alpha until Show fades them.
										if ((up.ui != null)) {
												up.ui.canvasRenderer.SetAlpha (up.startAlpha);
										}
								}
						}
				}
				if ((rightSideUIElements != null)) {
						if (rightSideUIElements.Length > 0) {
								foreach (UIToOTransitionClass uaa in rightSideUIElements) {
										if ((uaa.ui != null)) {
												uaa.ui.canvasRenderer.SetAlpha (uaa.startAlpha);
										}
								}
						}
				}
				// HideAttackRings is only called here; nothing in this class shows them again.
				if ((JoysticksAndButtons.com != null)) {
						JoysticksAndButtons.com.settings.HideAttackRings ();

				}
				if (showAutomaticallyAtStart == true) {
						Show ();
				}

		}

	/// <summary>
	/// Each call snaps both sides to startAlpha and restarts the 0.5 second fade, and setting
	/// isShown is what lets the toggles act.
	/// </summary>
	public void Show ()
	{
				if ((audio != null)) {
						audio.Play ();
				}
	
				if ((leftSideUIElements != null)) {
						if (leftSideUIElements.Length > 0) {
								foreach (UIToOTransitionClass ui in leftSideUIElements) {
										if ((ui.ui != null)) {
												ui.ui.canvasRenderer.SetAlpha (ui.startAlpha);
												// With ignoreTimeScale false the fade follows scaled
												// time, so it stalls while Time.timeScale is 0.
												ui.ui.CrossFadeAlpha (ui.endAlpha, 0.5f, false);
										}
								}
						}
				}
				if ((rightSideUIElements != null)) {
						if (rightSideUIElements.Length > 0) {
								foreach (UIToOTransitionClass up in rightSideUIElements) {
										if ((up.ui != null)) {
												up.ui.canvasRenderer.SetAlpha (up.startAlpha);
												up.ui.CrossFadeAlpha (up.endAlpha, 0.5f, false);
										}
								}
						}
				}

				isShown = true;		
		}

	public void LeftSideToggle ()
	{
		// Ignored before Show and after the first successful call, so repeated swipes do nothing.
		if ((isShown == true) && (leftSideToggled == false)) {		
					if ((leftSideUIElements != null)) {
							if (leftSideUIElements.Length > 0) {
									foreach (UIToOTransitionClass c in leftSideUIElements) {
											if ((c.ui != null)) {
													c.ui.canvasRenderer.SetAlpha (c.endAlpha);
													c.ui.CrossFadeAlpha (c.startAlpha, 0.5f, false);
											}
									}
									// Set only when the array has entries; with an empty or null
									// left array this flag stays false and completion is never
									// reached.
									leftSideToggled = true;
									// Both toggles start this check; the first exits at once
									// because the other side is still false, and only the call
									// made after both are set does the work.
									StartCoroutine (CheckForCompletion ());
							}
					}
				}

		}

	public void RightSideToggle ()
	{
		if ((isShown == true) && (rightSideToggled == false)) {			
					if ((rightSideUIElements != null)) {
							if (rightSideUIElements.Length > 0) {
									foreach (UIToOTransitionClass c in rightSideUIElements) {
											if ((c.ui != null)) {
													c.ui.canvasRenderer.SetAlpha (c.endAlpha);
													c.ui.CrossFadeAlpha (c.startAlpha, 0.5f, false);
											}
									}
									rightSideToggled = true;
									StartCoroutine (CheckForCompletion ());
							}
					}
				}

		}

	public IEnumerator CheckForCompletion ()
	{
		if ((leftSideToggled == true) && (rightSideToggled == true) && (completed == false)) {
					// Set before the first yield, so the completion steps can run at most once.
					completed = true;
					// Waits one second, then keeps waiting frame by frame while the audio source
					// is playing, so the clip finishes before the hidden objects return.
					yield return new WaitForSeconds (1);
					while ((audio != null) && (audio.isPlaying == true)) {
						yield return null;
					}				
					if ((toggleActiveTheseGameObjects != null)) {
							if (toggleActiveTheseGameObjects.Length > 0) {
									foreach (GameObject c in toggleActiveTheseGameObjects) {
											if ((c != null)) {
													c.SetActive (true);
											}
									}
							}
					}
					// One frame passes between re-activating the hidden objects and spawning the
					// end prefabs.
					yield return null;
					if ((createTheseGameObjectsAtEnd != null)) {
							if (createTheseGameObjectsAtEnd.Length > 0) {
									foreach (GameObject c in createTheseGameObjectsAtEnd) {
											if ((c != null)) {
													Instantiate (c);
											}
									}
							}
					}
					// Destroying this popup also ends any coroutines it is running.
					Destroy (gameObject);			
				}
		}

	public string LocalizeLeftText ()
	{
		// Chained comparisons on DialogLocalization.language; any value not among the ten names,
		// including a spelling difference, gets the English text.
		return DialogLocalization.language == "English" ? "Slide Your finger anywhere on the left side of the screen to move" :
			DialogLocalization.language == "Chinese" ? "将手指滑动到屏幕左侧的任意位置即可移动" :
				DialogLocalization.language == "Korean" ? "화면 왼쪽에서 손가락을 움직여 이동할 수 있습니다." :
					DialogLocalization.language == "Japanese" ? "移動するには、画面の左側の任意の場所で指をスライドさせます" :
						DialogLocalization.language == "German" ? "Schieben Sie Ihren Finger irgendwo auf der linken Seite des Bildschirms zu bewegen" :
						DialogLocalization.language == "French" ? "Faites glisser votre doigt n'importe où sur le côté gauche de l'écran pour vous déplacer" :
						DialogLocalization.language == "Spanish" ? "Desliza tu dedo en cualquier parte del lado izquierdo de la pantalla para moverte" :
						DialogLocalization.language == "Italian" ? "Far scorrere il dito in qualsiasi punto del lato sinistro dello schermo per spostare" :
						DialogLocalization.language == "Portuguese" ? "Deslize o dedo em qualquer lugar do lado esquerdo da tela para mover" :
						DialogLocalization.language == "Russian" ? "Проведите пальцем в любом месте на левой стороне экрана, чтобы переместить" :
							"Slide Your finger anywhere on the left side of the screen to move";
	}

	public string LocalizeRightText ()
	{
		// Same language list and English fallback as LocalizeLeftText, with the right-side
		// instruction.
		return DialogLocalization.language == "English" ? "Slide Your finger anywhere on the right side of the screen to look" :
			DialogLocalization.language == "Chinese" ? "将手指滑动到屏幕右侧的任何位置即可查看" :
				DialogLocalization.language == "Korean" ? "화면의 오른쪽에 손가락을 밀어 넣어 봅니다." :
					DialogLocalization.language == "Japanese" ? "画面の右側に指をスライドさせて見てください" :
						DialogLocalization.language == "German" ? "Schieben Sie Ihren Finger irgendwo auf der rechten Seite des Bildschirms zu schauen" :
						DialogLocalization.language == "French" ? "Faites glisser votre doigt n'importe où sur le côté droit de l'écran pour regarder" :
						DialogLocalization.language == "Spanish" ? "Deslice el dedo hacia la parte derecha de la pantalla para mirar" :
						DialogLocalization.language == "Italian" ? "Far scorrere il dito in qualsiasi punto della parte destra dello schermo per guardare" :
						DialogLocalization.language == "Portuguese" ? "Deslize o dedo em qualquer lugar do lado direito da tela para olhar" :
						DialogLocalization.language == "Russian" ? "Проведите пальцем в любом месте на правой стороне экрана, чтобы посмотреть" :
						"Slide Your finger anywhere on the right side of the screen to look";
	}

}
