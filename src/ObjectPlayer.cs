using UnityEngine;
using UnityEngine.UI;

public class ObjectPlayer : MonoBehaviour
{
	[SerializeField]
	private Text textName;
	[SerializeField]
	private Text textMoney;

	public void SetPlayer(string _szName, string _nMoney)
	{		
		textName.text = _szName;
		// long.Parse throws on a non-numeric or null string, so callers must pass a plain integer
		// text.
		long _money = long.Parse(_nMoney);
		textMoney.text = string.Format("{0:N0}백만알", _money == 0 ? 0 : _money);
	}
}
