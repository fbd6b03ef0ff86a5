/*
 * Fills one player row with the name as given and the money string parsed as a long. The money is
 * shown with thousands separators and a unit suffix.
 */
using UnityEngine;
using UnityEngine.UI;

public class ObjectPlayer : MonoBehaviour
{
	[SerializeField]
	private Text textName;
	[SerializeField]
	private Text textMoney;

	public void SetPlayer(string _szName, string _szMoney)
	{		
		textName.text = _szName;
		long nMoney = long.Parse(_szMoney);
		textMoney.text = string.Format("{0:N0}백만알", nMoney == 0 ? 0 : nMoney);
	}
}
