/*
 * A Text label that, while m_DisableWordWrap is true, swaps spaces for non-breaking spaces so
 * wrapping cannot split lines at them.
 */
using UnityEngine;
using UnityEngine.UI;

public class LabelTextEnter : Text
{
	public override string text
	{
		get
		{
			return base.text;
		}

		set
		{
			if (m_DisableWordWrap)
			{
				base.text = value.Replace(' ', '\u00A0');
			}
			else base.text = value;
		}
	}

	public bool m_DisableWordWrap = true;
}
