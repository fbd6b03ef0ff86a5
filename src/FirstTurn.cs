/*
 * Runs the pick-who-goes-first screen. Init resets the flags and stacks every selection card at
 * the start point, and the first Update after that launches a coroutine that sends the cards out
 * one by one and then starts the "TimerMy" turn timer. If that timer runs out, Update presses the
 * first unselected card among indices 0 to 7. Meanwhile two hand images swap visibility every half
 * second as a pointer animation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FirstTurn : MonoBehaviour
{
	[SerializeField]
	private GameObject objMyFirst;
	[SerializeField]
	private GameObject objEnemyFirst;
	[SerializeField]
	private GameObject objStartPos;
	public ObjectFirstSelect[] objFirstSelect;
	[SerializeField]
	private GameObject objHand1;
	[SerializeField]
	private GameObject objHand2;
	private float fHandTime;
	private bool bFirstSelect;
	/// <summary>
	/// Init clears this so the next Update starts the deal again; it is set before the call so the
	/// deal starts once.
	/// </summary>
	private bool bStartRoutine;
	private IEnumerator coroutineMoveFirstCard;
	private bool bActionEnd;
	private ObjectTurnTimer objTimer;

	public void Init()
	{
		bFirstSelect = false;
		bStartRoutine = false;
		bActionEnd = false;
		objMyFirst.SetActive(false);
		objEnemyFirst.SetActive(false);
		for (int i = 0; i < objFirstSelect.Length; i++)
		{
			objFirstSelect[i].Init();
			objFirstSelect[i].transform.position = objStartPos.transform.position;
		}
		if (coroutineMoveFirstCard != null)
		{
			StopCoroutine(coroutineMoveFirstCard);
			coroutineMoveFirstCard = null;
		}
		objHand1.SetActive(true);
		objHand2.SetActive(false);
		fHandTime = 0f;
	}

	private void Update()
	{
		fHandTime += Time.deltaTime;
		if (fHandTime > 0.5f)
		{
			fHandTime = 0f;
			objHand1.SetActive(!objHand1.activeSelf);
			objHand2.SetActive(!objHand2.activeSelf);
		}
		if (!bStartRoutine)
		{
			bStartRoutine = true;
			FirstTurnStart();
		}
		if (objTimer != null && objTimer.IsTimeOver())
		{
			objTimer.EndTimer();
			// On timeout only the first unselected card among indices 0 to 7 is pressed, then the
			// loop stops.
			for (int i = 0; i < 8; i++)
			{
				if (!objFirstSelect[i].IsSelect())
				{
					objFirstSelect[i].ButtonFirstSelect();
					break;
				}
			}
		}
	}

	private void OnDestroy()
	{
		if (objTimer != null)
		{
			objTimer.EndTimer();
		}
	}

	public void FirstTurnStart()
	{
		if (coroutineMoveFirstCard != null)
		{
			StopCoroutine(coroutineMoveFirstCard);
			coroutineMoveFirstCard = null;
		}
		coroutineMoveFirstCard = routineMoveFirstCard();
		StartCoroutine(coroutineMoveFirstCard);
	}

	public void EnemyFirstSelect()
	{
		int nIdx;
		// Draws indices 0 to 7 until one is unselected, so at least one of those eight must still
		// be free or the loop never ends.
		do
		{
			nIdx = Random.Range(0, 8);
		}
		while (objFirstSelect[nIdx].IsSelect());
		objFirstSelect[nIdx].EnemyButtonSelect();
	}

	public bool IsFirstTurnSelect()
	{
		for (int i = 0; i < objFirstSelect.Length; i++)
		{
			if (objFirstSelect[i].IsSelect())
			{
				return true;
			}
		}
		return false;
	}

	public bool IsFirstTurnMySelect()
	{
		for (int i = 0; i < objFirstSelect.Length; i++)
		{
			if (objFirstSelect[i].IsMySelect())
			{
				return true;
			}
		}
		return false;
	}

	public bool IsMoveCheck()
	{
		for (int i = 0; i < objFirstSelect.Length; i++)
		{
			if (objFirstSelect[i].IsMove())
			{
				return true;
			}
		}
		return false;
	}

	public void ShowFirstTurn()
	{
		if (GameManager.Instance.ObjGame.myData.b_is_first)
		{
			objMyFirst.SetActive(true);
			objEnemyFirst.SetActive(false);
		}
		else
		{
			objMyFirst.SetActive(false);
			objEnemyFirst.SetActive(true);
		}
	}

	private IEnumerator routineMoveFirstCard()
	{
		yield return new WaitForSeconds(0.1f);
		for (int i = 0; i < objFirstSelect.Length; i++)
		{
			// After an initial 0.1 s pause, each card starts its move 0.02 s after the previous
			// one.
			objFirstSelect[i].StartMoveCard();
			yield return new WaitForSeconds(0.02f);
		}
		// The timer starts only after every card has been sent out, so the countdown does not
		// include the deal.
		bActionEnd = true;
		objTimer = GameObject.Find("TimerMy").GetComponent<ObjectTurnTimer>();
		if (objTimer != null)
		{
			objTimer.InitTimer();
			objTimer.StartTimer();
		}
	}

	public void SetFirstSelect(bool _b)
	{
		bFirstSelect = _b;
		if (objTimer != null)
		{
			objTimer.EndTimer();
		}
	}

	public bool IsFirstSelect()
	{
		return bFirstSelect;
	}

	public bool IsActionEnd()
	{
		return bActionEnd;
	}
}
