/*
 * Drives one card's face, identity and motion. Set stores a state string such as "3_5" or "1_1_A",
 * derives its month and shows the front or back sprite. MovePosition glides the card to a local
 * position. BetMovePosition runs a placing animation in which a position coroutine and a scale
 * coroutine share the bMoveActionStart flag, so the card grows, holds during a short pause, then
 * shrinks as it lands. bMove is true while either kind of move runs, and the canvas sort order
 * stays raised until the move ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ObjectCard : MonoBehaviour
{
	private Image imgCard;
	private Canvas myCanvas;
	[SerializeField]
	private string cardState;
	[SerializeField]
	private int nCardMonth;
	private bool bMove;
	private bool bIsFront;
	private bool bMoveActionStart;
	private IEnumerator coroutineMovePosition;
	private int nAnimation;

	/// <summary>
	/// Image and Canvas are cached here, so Set, SetOpen and the move routines need Awake to have
	/// run.
	/// </summary>
	private void Awake()
	{
		imgCard = GetComponent<Image>();
		myCanvas = GetComponent<Canvas>();
	}

	public void Set(string _cardState, bool _bIsFront)
	{
		cardState = _cardState;
		nCardMonth = GlobalStaticData.GetCardStringToMonth(cardState);
		bIsFront = _bIsFront;
		if (bIsFront)
		{
			imgCard.sprite = CardSpriteManager.Instance.GetCardSprite(cardState);
		}
		else
		{
			imgCard.sprite = CardSpriteManager.Instance.GetCardBackSprite();
		}
	}

	public void ChangeCardState9_10To9_2()
	{
		cardState = "9_2";
		// Every "9_10" entry in the mission list becomes "9_2"; the sprite and nCardMonth stay as
		// Set left them.
		List<string> listCardMission = GameManager.Instance.ObjGame.Misslon.GetComponent<ObjectMission>().listCardMission;
		for (int i = 0; i < listCardMission.Count; i++)
		{
			if (listCardMission[i] == "9_10")
			{
				listCardMission[i] = cardState;
			}
		}
	}

	public bool IsOpen()
	{
		return bIsFront;
	}

	public void SetOpen(bool _bOpen)
	{
		bIsFront = _bOpen;
		if (bIsFront)
		{
			imgCard.sprite = CardSpriteManager.Instance.GetCardSprite(cardState);
		}
		else
		{
			imgCard.sprite = CardSpriteManager.Instance.GetCardBackSprite();
		}
	}

	public void SetParent(Transform _parent)
	{
		transform.SetParent(_parent);
	}

	public string GetCardState()
	{
		string szState = cardState;
		// Strips the two-character A/B suffix, so "1_1_A" and "1_1_B" both report "1_1";
		// GetCardStateFull keeps it.
		if (szState.Contains("A") || szState.Contains("B"))
		{
			szState = szState.Substring(0, szState.Length - 2);
		}
		return szState;
	}

	public string GetCardStateFull()
	{
		return cardState;
	}

	public int GetCardMonth()
	{
		return nCardMonth;
	}

	public int GetCardType()
	{
		return GlobalStaticData.GetCardStringToPoint(cardState);
	}

	public void MovePosition(Vector3 _v, float fSpeed, bool my = false)
	{
		if (coroutineMovePosition != null)
		{
			StopCoroutine(coroutineMovePosition);
		}
		coroutineMovePosition = routineMovePosition(_v, fSpeed, my);
		StartCoroutine(coroutineMovePosition);
	}

	public bool IsMove()
	{
		return bMove;
	}

	private IEnumerator routineMovePosition(Vector3 targetPos, float fSpeed, bool isMine)
	{
		bMove = true;
		myCanvas.sortingOrder = GlobalStaticData.UP_CARD_LAYER_NUM;
		// Advances fSpeed units per second and snaps to the target once within 1 unit.
		while (Vector3.Distance(transform.localPosition, targetPos) > 1f)
		{
			transform.localPosition = Vector3.MoveTowards(transform.localPosition, targetPos, Time.deltaTime * fSpeed);
			yield return null;
		}
		transform.localPosition = targetPos;
		bMove = false;
		// Cards moved with isMine turn face up only on arrival.
		if (isMine)
		{
			SetOpen(true);
		}
		myCanvas.sortingOrder = GlobalStaticData.DOWN_CARD_LAYER_NUM;
	}

	public void BetMovePosition(Vector3 _v, SoundManager.SE _sound)
	{
		StartCoroutine(routineBetMovePosition(_v, _sound));
		StartCoroutine(routineBetMoveScale());
	}

	public void SetAnimation(int _nAnimation)
	{
		nAnimation = _nAnimation;
	}

	private IEnumerator routineBetMovePosition(Vector3 _v, SoundManager.SE _sound)
	{
		// nCount is read before the move, so the card must already be a child of its target field;
		// more than one child means it lands on top of another card.
		int nCount = transform.parent.childCount;
		bMoveActionStart = true;
		bMove = true;
		myCanvas.sortingOrder = GlobalStaticData.UP_CARD_LAYER_NUM;
		// Later cards get a more negative z, e.g. with three children the target z drops by 3,
		// keeping the new card in front of those below.
		_v += new Vector3(0f, 0f, -transform.parent.childCount);
		if (nCount > 1)
		{
			_v += ObjectFieldList.vCardOffestBet;
		}
		yield return new WaitForSeconds(0.1f);
		bMoveActionStart = false;
		while (Vector3.Distance(transform.localPosition, _v) > 1f)
		{
			// Speed is scaled by 1.7 minus the x scale, so it runs at 0.2 of fBetMoveSpeed while
			// enlarged to 1.5 and at 0.7 once back at 1.
			transform.localPosition = Vector3.MoveTowards(transform.localPosition, _v, Time.deltaTime * GlobalStaticData.fBetMoveSpeed * (1.7f - transform.localScale.x));
			yield return null;
		}
		transform.localPosition = _v;
		if (nCount > 1)
		{
			// Lands with a bump: this card and the child at nCount - 2 are both pushed by
			// vCardOffestBet, then pulled back 0.03 s later.
			transform.parent.GetChild(nCount - 2).localPosition += ObjectFieldList.vCardOffestBet;
		}
		// Values 6, 7, 8 and 10 each play their own sound and effect prefab at the parent field's
		// position; any other non-zero value adds nothing here.
		if (nAnimation != 0)
		{
			if (nAnimation == 6)
			{
				SoundManager.Instance.PlaySE(SoundManager.SE.card6);
				SoundManager.Instance.PlaySE(SoundManager.SE.kiss);
				Instantiate(Resources.Load<GameObject>("Prefabs/Animation/jjok"), GameManager.Instance.ObjGame.transform.Find("EffectCanvas")).transform.position = transform.parent.GetComponent<ObjectField>().transform.position;
			}
			if (nAnimation == 7)
			{
				SoundManager.Instance.PlaySE(SoundManager.SE.bbuk);
				Instantiate(Resources.Load<GameObject>("Prefabs/Animation/ge"), GameManager.Instance.ObjGame.transform.Find("EffectCanvas")).transform.position = transform.parent.GetComponent<ObjectField>().transform.position;
			}
			if (nAnimation == 8)
			{
				SoundManager.Instance.PlaySE(SoundManager.SE.card6);
				Instantiate(Resources.Load<GameObject>("Prefabs/Animation/jabbuk"), GameManager.Instance.ObjGame.transform.Find("EffectCanvas")).transform.position = transform.parent.GetComponent<ObjectField>().transform.position;
			}
			if (nAnimation == 10)
			{
				SoundManager.Instance.PlaySE(SoundManager.SE.card6);
				Instantiate(Resources.Load<GameObject>("Prefabs/Animation/drum"), GameManager.Instance.ObjGame.transform.Find("EffectCanvas")).transform.position = transform.parent.GetComponent<ObjectField>().transform.position;
			}
		}
		if (nCount > 1)
		{
			Instantiate(Resources.Load<GameObject>("Prefabs/Animation/card_effect"), transform).transform.position = transform.position;
			SoundManager.Instance.PlaySE(_sound);
		}
		else
		{
			SoundManager.Instance.PlaySE(SoundManager.SE.card5);
		}
		yield return new WaitForSeconds(0.03f);
		if (nCount > 1)
		{
			transform.localPosition -= ObjectFieldList.vCardOffestBet;
			transform.parent.GetChild(nCount - 2).localPosition -= ObjectFieldList.vCardOffestBet;
		}
		bMove = false;
		myCanvas.sortingOrder = GlobalStaticData.DOWN_CARD_LAYER_NUM;
	}

	private IEnumerator routineBetMoveScale()
	{
		float fTimeCurrent = 0f;
		float fScale = 0.5f;
		float fSpeedUp = 15f;
		float fSpeedDown = 8f;
		// Grows from scale 1 to 1.5 at 15 per second, about 0.033 s, holds until the position
		// routine's 0.1 s pause ends, then shrinks back to 1 at 8 per second, about 0.06 s.
		while (fTimeCurrent < fScale)
		{
			fTimeCurrent += Time.deltaTime * fSpeedUp;
			if (fTimeCurrent > fScale)
			{
				fTimeCurrent = fScale;
			}
			transform.localScale = new Vector3(1f + fTimeCurrent, 1f + fTimeCurrent, 1f);
			yield return null;
		}
		while (bMoveActionStart)
		{
			yield return null;
		}
		transform.localScale = new Vector3(1f + fTimeCurrent, 1f + fTimeCurrent, 1f);
		while (fTimeCurrent > 0f)
		{
			fTimeCurrent -= Time.deltaTime * fSpeedDown;
			if (fTimeCurrent < 0f)
			{
				fTimeCurrent = 0f;
			}
			transform.localScale = new Vector3(1f + fTimeCurrent, 1f + fTimeCurrent, 1f);
			yield return null;
		}
	}

	public void ChageMoveNineImage()
	{
		imgCard.sprite = Resources.Load<Sprite>("Images/Card/card_09_01_lock");
	}
}
