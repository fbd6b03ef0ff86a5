/*
 * Shows a mission of cards to capture and tracks it during play. InitMission fills the card list
 * from a block of indices chosen by mission number, and mission 0 means no mission, showing objAll
 * instead. AddTurnCount reveals the panel on its second call and posts a chat notice with the
 * multiplier. While the game is in SelectingCard or Action, Update marks each mission card held by
 * either player. When one side holds four, it plays the completion effect and stops checking.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Collections;

public class ObjectMission : MonoBehaviour {

	/// <summary>
	/// Full-name card strings matched against the captured piles in Update, index for index with
	/// listImageCard.
	/// </summary>
	[HideInInspector] public List<string>           listCardMission = new List<string>();

	[SerializeField] private List<Image>            listImageCard;
	[SerializeField] private GameObject             objActive;
	[SerializeField] private Image                  effectComplete;
	[SerializeField] private GameObject             objCompleteUp;
	[SerializeField] private GameObject             objCompleteDown;
	[SerializeField] private GameObject             objAll;
	[SerializeField] private GameObject             objX2;
	[SerializeField] private GameObject             objX3;
	[SerializeField] private GameObject             objX4;

	private bool isMissionSetting;
	private int nMissionNumber;
	private bool isNoMission;
	private int nTurnCount;

	public void InitMission(int _missionNumber) {
		isMissionSetting = true;
		nMissionNumber = _missionNumber;
		isNoMission = (_missionNumber == 0);

		nTurnCount = 0;

		listCardMission.Clear();
		if( isNoMission ) {
			foreach( Image loop in listImageCard ) {
				loop.gameObject.SetActive(false);
			}
		} else {
			for( int i = 0; i < listImageCard.Count; i++ ) {
				// Mission n covers indices 4(n-1) upward. Example: mission 3 with four images
				// gives 8, 9, 10, 11.
				int nTempIdx = ((nMissionNumber - 1) * 4) + i;
				listCardMission.Add(GlobalStaticData.GetCardIndexToString(nTempIdx));
				listImageCard[i].gameObject.SetActive(true);
				listImageCard[i].sprite = CardSpriteManager.Instance.GetCardSprite(nTempIdx);
			}
		}
		foreach( Image loop in listImageCard ) {
			loop.transform.Find("ImgMissionUp").gameObject.SetActive(false);
			loop.transform.Find("ImgMissionDown").gameObject.SetActive(false);
		}

		objActive.SetActive(false);
		effectComplete.gameObject.SetActive(false);
		objCompleteUp.gameObject.SetActive(false);
		objCompleteDown.gameObject.SetActive(false);
		objAll.SetActive(isNoMission);

		// Only multiples 2, 3 and 4 have a badge, and any other value shows none.
		objX2.gameObject.SetActive(RoomManager.Instance.n_mission_multiple == 2);
		objX3.gameObject.SetActive(RoomManager.Instance.n_mission_multiple == 3);
		objX4.gameObject.SetActive(RoomManager.Instance.n_mission_multiple == 4);
	}

	public void AddTurnCount() {
		nTurnCount++;
		// Only the exact second call acts, and later calls just increment the count.
		if( nTurnCount == 2 ) {
			gameObject.SetActive(true);
			objActive.SetActive(true);

			if( isNoMission ) {
				GameManager.Instance.ObjGame.textChat.AddMessage(
					string.Format("<color=#f1ed38>게임 승리시 {0}배의 금액을 받습니다.</color>", RoomManager.Instance.n_mission_multiple));
			} else {
				// The array is indexed by mission number with entry 0 unused, so a number above 12
				// throws.
				string str = new string[] { "None", "송학", "매조", "벚꽃", "흑싸리", "난초", "모란", "홍싸리", "공산", "국준", "단풍", "오동", "비" }[nMissionNumber];
				GameManager.Instance.ObjGame.textChat.AddMessage(
					string.Format("※ 미션 '{0}', 승리시 {1}배", str, RoomManager.Instance.n_mission_multiple));
			}
		}
	}

	void Update() {
		// isMissionSetting is false before InitMission and after completion, so completion fires
		// once.
		if( isMissionSetting == false || isNoMission ) {
			return;
		}
		if( GameManager.Instance.ObjGame.eGameState != Game.GameState.SelectingCard &&
			GameManager.Instance.ObjGame.eGameState != Game.GameState.Action ) {
			return;
		}

		UserData myData = GameManager.Instance.ObjGame.myData;
		UserData enemyData = GameManager.Instance.ObjGame.enemyData;

		int myMission = 0;
		int enemyMission = 0;

		for( int i = 0; i < listImageCard.Count; i++ ) {
			bool myPoint = (myData.objPoint.FindCard(listCardMission[i], _bFullName:true) != null);
			bool enemyPoint = (enemyData.objPoint.FindCard(listCardMission[i], _bFullName:true) != null);
			listImageCard[i].transform.Find("ImgMissionDown").gameObject.SetActive(myPoint);
			myMission += (myPoint) ? 1 : 0;
			listImageCard[i].transform.Find("ImgMissionUp").gameObject.SetActive(enemyPoint);
			enemyMission += (enemyPoint) ? 1 : 0;
		}

		// The threshold is fixed at 4 whatever the image count. If both sides reach it in the same
		// frame, the message names the local player but both badges show.
		if( myMission == 4 || enemyMission == 4 ) {
			StartCoroutine(routineComplete());

			GameManager.Instance.ObjGame.textChat.AddMessage(
				"※ " + ((myMission == 4) ? myData.str_nickname : enemyData.str_nickname) + "님이 미션 성공!!!"
			);
			isMissionSetting = false;

			objCompleteUp.gameObject.SetActive((enemyMission == 4));
			objCompleteDown.gameObject.SetActive((myMission == 4));

			foreach( Image loop in listImageCard ) {
				loop.transform.Find("ImgMissionUp").gameObject.SetActive(false);
				loop.transform.Find("ImgMissionDown").gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Runs on its own, hiding the effect 2 seconds after it appears.
	/// </summary>
	IEnumerator routineComplete() {
		SoundManager.Instance.PlaySE(SoundManager.SE.mission);
		effectComplete.gameObject.SetActive(true);
		yield return new WaitForSeconds(2f);
		effectComplete.gameObject.SetActive(false);
	}
}
