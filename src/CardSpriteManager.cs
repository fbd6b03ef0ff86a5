using UnityEngine;

/// <summary>
/// Scene-wide card sprite lookup; Instance is null before Awake and after destroy, so check
/// IsInstance first.
/// </summary>
public class CardSpriteManager : MonoBehaviour
{
	private static CardSpriteManager s_Instance;
	public static CardSpriteManager Instance { get { return s_Instance; } }
	public static bool IsInstance() { return s_Instance != null; }

	[SerializeField]
	private Sprite cardBack;
	[SerializeField]
	private Sprite[] card;


	private void Awake()
	{
		// The last instance to wake replaces any earlier one.
		s_Instance = this;
	}

	private void OnDestroy()
	{
		// Clears the static reference so it never points at a destroyed object; a newer instance
		// that has already replaced this one stays.
		if (s_Instance == this)
			s_Instance = null;
	}

	public Sprite GetCardSprite(int _nIdx)
	{
		// Throws if the index falls outside the card array.
		return card[_nIdx];
	}

	public Sprite GetCardSprite(string _str)
	{
		return GetCardSprite(GlobalStaticData.GetCardStringToIndex(_str));
	}

	public Sprite GetCardBackSprite()
	{
		return cardBack;
	}
}
