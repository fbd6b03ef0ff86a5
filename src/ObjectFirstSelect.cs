/*
 * Runs one face-down card in the turn-order pick. The local player clicks it, or the opponent's
 * pick is applied to it, and the card then shows the chosen card's face with a mine or enemy
 * highlight. Per-card state (bSelect, bMySelect, bMove) lives here, while the "All" queries and
 * the one-local-pick limit read the shared FirstTurn object. StartMoveCard slides the card back to
 * its slot origin in a coroutine and blocks raycasts on the parent until it arrives. Init resets a
 * card for reuse.
 */
using UnityEngine;
using UnityEngine.UI;

using System.Collections;
using System.Collections.Generic;

public class ObjectFirstSelect : MonoBehaviour {

	/// <summary>
	/// Set when either side picks this card, and blocks both pick paths until Init clears it.
	/// </summary>
	private bool                            bSelect;
	private bool                            bMove;

	/// <summary>
	/// True only for a local pick, while bSelect also covers an enemy pick.
	/// </summary>
	private bool                            bMySelect;

	[SerializeField] private FirstTurn      objFirstTurn;
	[SerializeField] private GameObject     ImgMySelect;
	[SerializeField] private GameObject     ImgEnemySelect;

	/// <summary>
	/// Handle to the running slide, so StartMoveCard and Init can stop it. routineMoveCard clears
	/// it on arrival, so Init re-enables the parent raycast only when a slide was cut short.
	/// </summary>
	IEnumerator coroutineMoveCard;

	/// <summary>
	/// Stops any running move so a card reset mid-slide does not keep moving, leave bMove set or
	/// leave the parent blocking clicks.
	/// </summary>
	public void Init() {
		bSelect = false;
		bMove = false;
		bMySelect = false;

		ImgMySelect.SetActive(false);
		ImgEnemySelect.SetActive(false);
		GetComponent<Image>().sprite = CardSpriteManager.Instance.GetCardBackSprite();

		if( coroutineMoveCard != null ) {
			StopCoroutine(coroutineMoveCard);
			transform.parent.GetComponent<Image>().raycastTarget = true;
		}
	}

	public void ButtonFirstSelect() {
		// Ignore clicks on a card already picked or still sliding.
		if( bSelect || bMove ) {
			return;
		}

		// FirstTurn records any local pick, so the local player can choose only one card per
		// round.
		if( objFirstTurn.IsFirstSelect() == true ) {
			return;
		}

		bMySelect = true;
		bSelect = true;

		// 턴 타입 설정.
		objFirstTurn.SetFirstSelect(true);

		// These null checks only log, and execution carries on into the same references below.
		if (GameManager.Instance.ObjGame == null)
        {
			Debug.Log(" GameManager.Instance.ObjGame : null ");
		}

		if (GameManager.Instance.ObjGame.myData == null)
        {
			Debug.Log(" GameManager.Instance.ObjGame.myData : null ");
		}

		if (CardSpriteManager.Instance == null)
		{
			Debug.Log(" CardSpriteManager.Instance : null ");
		}

		if (GetComponent<Image>().sprite == null)
		{
			Debug.Log(" etComponent<Image>().sprite : null ");
		}

		// The sprite comes from myData.str_select_card_id, so that value must already be set when
		// the click lands.
		SocketManager.Instance.RequestFirstSelect();
		ImgMySelect.SetActive(true);
		// Full alpha marks a confirmed pick, unlike the 0.6 hover preview set in PositionUp.
		ImgMySelect.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
		GetComponent<Image>().sprite = CardSpriteManager.Instance.GetCardSprite(GameManager.Instance.ObjGame.myData.str_select_card_id);

		// Passing false lowers the card but keeps the highlight shown just above.
		PositionDown(false);
	}

	public void EnemyButtonSelect() {

		// Unlike the local path, this does not check bMove or FirstTurn.
		if( bSelect ) {
			return;
		}
		bSelect = true;

		ImgEnemySelect.SetActive(true);
		GetComponent<Image>().sprite = CardSpriteManager.Instance.GetCardSprite(GameManager.Instance.ObjGame.enemyData.str_select_card_id);

		PositionDown(false);
	}

	/// <summary>
	/// Raises the card 6 units on hover, and with true shows a translucent highlight.
	/// </summary>
	public void PositionUp(bool _bMouseOver) {
		transform.localPosition = new Vector3(0f, 6f, 0f);
		if( _bMouseOver == true ) {
			ImgMySelect.SetActive(true);
			ImgMySelect.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0.6f);
		}
	}

	/// <summary>
	/// With true hides the hover highlight. After a pick, callers pass false so ImgMySelect stays
	/// on.
	/// </summary>
	public void PositionDown(bool _bMouseOver) {
		transform.localPosition = new Vector3(0f, 0f, 0f);
		if( _bMouseOver == true ) {
			ImgMySelect.SetActive(false);
			ImgMySelect.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0.6f);
		}
	}

	public void StartMoveCard() {
		// Stop any earlier slide first, so two coroutines never move the same card.
		if( coroutineMoveCard != null ) {
			StopCoroutine(coroutineMoveCard);
		}
		coroutineMoveCard = routineMoveCard();
		StartCoroutine(coroutineMoveCard);
	}

	IEnumerator routineMoveCard() {
		bMove = true;
		transform.parent.GetComponent<Image>().raycastTarget = false;

		// Each frame moves at most deltaTime × fFirstMoveSpeed. The loop ends within 1 unit, and
		// the snap below removes that remainder.
		while( Vector3.Distance(transform.localPosition, new Vector3(0f, 0f, 0f)) > 1f ) {
			transform.localPosition = Vector3.MoveTowards(
				transform.localPosition,
				new Vector3(0f, 0f, 0f),
				Time.deltaTime * GlobalStaticData.fFirstMoveSpeed
			);

			yield return null;
		}

		transform.localPosition = new Vector3(0f, 0f, 0f);
		bMove = false;

		transform.parent.GetComponent<Image>().raycastTarget = true;
		if( coroutineMoveCard != null ) {
			coroutineMoveCard = null;
		}
	}

	public bool IsMove() {
		return bMove;
	}

	/// <summary>
	/// Each "All" query reads FirstTurn state that covers every card, not just this one.
	/// </summary>
	public bool IsMoveAll() {
		return objFirstTurn.IsMoveCheck();
	}

	public bool IsSelect() {
		return bSelect;
	}

	public bool IsSelectAll() {
		return objFirstTurn.IsFirstTurnSelect();
	}

	public bool IsMySelect() {
		return bMySelect;
	}

	public bool IsMySelectAll() {
		return objFirstTurn.IsFirstTurnMySelect();
	}

	public bool IsActionEnd() {
		return objFirstTurn.IsActionEnd();
	}
}
