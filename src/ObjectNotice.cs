using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Scrolling notice banner moving left at 30 units per second from x 220 to -300, then jumping back
/// to the start, where it takes up the latest notice.
/// </summary>
public class ObjectNotice : MonoBehaviour
{

	[SerializeField]
	private Text myText;

	private float fStartPosX = 220.0f;
	private float fEndPosX = -300.0f;

	private void Awake()
	{
		myText.text = GlobalStaticData.NOTICE_TEXT;
	}

	private void OnEnable()
	{
		// Restarts the scroll from the right edge every time the object is re-enabled.
		transform.localPosition = new Vector3(fStartPosX, 0, 0);		
	}

	private void Update()
	{
		transform.localPosition = new Vector3(Mathf.MoveTowards(transform.localPosition.x, fEndPosX, Time.deltaTime * 30f), 0, 0);

		// Uses a 1-unit margin so the wrap happens when the text reaches -299 rather than waiting
		// on an exact float match.
		if (transform.localPosition.x <= fEndPosX + 1)
		{
			transform.localPosition = new Vector3(fStartPosX, 0, 0);
			myText.text = GlobalStaticData.NOTICE_TEXT;
		}
	}

}
