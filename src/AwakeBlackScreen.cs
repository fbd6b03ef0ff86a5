/*
 * Covers the screen with a black Image that starts fully opaque. Half a second after Start, it
 * fades to transparent once UserManager exists and is ready, then deactivates itself. The other
 * coroutines fade it back to opaque, hold it black for two seconds with game time frozen, or show
 * or hide it at once.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class AwakeBlackScreen : MonoBehaviour {
	private Image img;
	void Awake () {
		img = this.GetComponent<Image> ();
		img.color = Color.black;
	}
	IEnumerator Start() {
		yield return new WaitForSeconds (0.5f);
		// At speed 10 the alpha drops by 10 × deltaTime each frame, so the fade lasts about 0.1
		// seconds.
		StartCoroutine(routineFadeIn(10f));
	}
	public IEnumerator routineFadeIn(float _fSpeed) {
		img.color = Color.black;
		Color color = img.color;
		while(!UserManager.IsInstance() || !UserManager.Instance.bIsReady) {
			yield return null;
		}
		// fTime falls from 1 by deltaTime × speed each frame and becomes the alpha. The last step
		// can go below zero, so the colour is set to exactly transparent after the loop.
		float fTime = 1.0f;
		while (fTime > 0.0f) {
			fTime -= Time.deltaTime * _fSpeed;
			color.a = fTime;
			img.color = color;
			yield return null;
		}
		img.color = new Color (0.0f, 0.0f, 0.0f, 0.0f);
		this.gameObject.SetActive (false);
	}
	public IEnumerator routineFadeOut(float _fSpeed) {
		img.color = new Color (0.0f, 0.0f, 0.0f, 0.0f);
		while(!UserManager.IsInstance() || !UserManager.Instance.bIsReady) {
			yield return null;
		}
		float fTime = 1.0f;
		while (fTime > 0.0f) {
			fTime -= Time.deltaTime * _fSpeed;
			img.color = new Color (0.0f, 0.0f, 0.0f, 1.0f - fTime);
			yield return null;
		}
		img.color = new Color (0.0f, 0.0f, 0.0f, 1.0f);
	}

	public IEnumerator routineChangeSizeBlackScreen() {
		img.color = Color.black;
		// The wait uses real time because timeScale is 0 here, and timeScale is put back to 1
		// before the screen hides.
		Time.timeScale = 0.0f;
		yield return new WaitForSecondsRealtime (2.0f);
		Time.timeScale = 1.0f;
		img.color = new Color (0.0f, 0.0f, 0.0f, 0.0f);
		this.gameObject.SetActive (false);
	}

	public void ShowBlackScreen(bool _b) {
		img.color = (_b) ? Color.black : new Color (0.0f, 0.0f, 0.0f, 0.0f);
		this.gameObject.SetActive (_b);
	}
}
