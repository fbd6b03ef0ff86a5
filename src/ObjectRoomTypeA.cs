/*
 * A grid tile showing a room's stakes and name. ChangeImage maps the state values from
 * ObjectRoomManager: 0 shows both avatars and the full mark, 1 only the right avatar, 2 only the
 * left. Any other value leaves the images unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

public class ObjectRoomTypeA : MonoBehaviour
{
	[SerializeField]
	private Text textStakes;
	[SerializeField]
	private Text textRoomName;
	[SerializeField]
	private Image imgFull;
	[SerializeField]
	private Image imgAvatarLeft;
	[SerializeField]
	private Image imgAvatarRight;

	public void Set(int _nStakes, string _szRoomName)
	{
		textStakes.text = string.Format("{0}", _nStakes);
		textRoomName.text = _szRoomName;
	}

	public void ChangeImage(int _nState)
	{
		switch (_nState)
		{
			case 0:
				imgAvatarLeft.gameObject.SetActive(true);
				imgAvatarRight.gameObject.SetActive(true);
				imgFull.gameObject.SetActive(true);
				break;
			case 1:
				imgAvatarLeft.gameObject.SetActive(false);
				imgAvatarRight.gameObject.SetActive(true);
				imgFull.gameObject.SetActive(false);
				break;
			case 2:
				imgAvatarLeft.gameObject.SetActive(true);
				imgAvatarRight.gameObject.SetActive(false);
				imgFull.gameObject.SetActive(false);
				break;
		}
	}
}
