/*
 * A list row for a room. Set adds a unit suffix to the stakes. ChangeImage shows 2/2 with the full
 * mark for state 0, and 1/2 without it for states 1 and 2. Other values change nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class ObjectRoomTypeB : MonoBehaviour
{
	[SerializeField]
	private Text textStakes;
	[SerializeField]
	private Text textRoomName;
	[SerializeField]
	private Image imgFull;
	[SerializeField]
	private Text textUserCount;

	public void Set(int _nStakes, string _szRoomName)
	{
		textStakes.text = string.Format("{0} 백만알", _nStakes);
		textRoomName.text = _szRoomName;
	}

	public void ChangeImage(int _nState)
	{
		switch (_nState)
		{
			case 0:
				textUserCount.text = "2/2";
				imgFull.gameObject.SetActive(true);
				break;
			case 1:
			case 2:
				textUserCount.text = "1/2";
				imgFull.gameObject.SetActive(false);
				break;
		}
	}
}
