using UnityEngine;

public class ScreenExpander : MonoBehaviour {
	private float fWidthScale = 1.0f;
	void Update() {
		// Width scale is the screen aspect divided by 4:3; for example, 1920×1080 gives about
		// 1.333. The transform changes only when this value changes.
		float fScaleWidth = (((float)Screen.width / Screen.height) / 1.3333334f);
		if (fScaleWidth != fWidthScale) {
			fWidthScale = fScaleWidth;
			this.transform.localScale = new Vector3 (fWidthScale, 1.0f, 1.0f);
		}
	}
}
