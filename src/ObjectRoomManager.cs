/*
 * Simulates a live room lobby. Each RoomData owns a tile in list A and a row in list B with the
 * same stakes and name. Awake fills the lobby to RoomMaxCount, or in the single-room mode creates
 * only empty placeholder tiles. Update then adds or removes a room every 0.5 to 2 seconds, re-pads
 * list A with placeholders, and ticks every room so it flips its occupancy. The two buttons switch
 * which list is shown.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ObjectRoomManager : MonoBehaviour
{
	[SerializeField]
	private ObjectRoomListA objListA;
	[SerializeField]
	private ObjectRoomListB objListB;

	[SerializeField]
	private Transform parentListA;
	[SerializeField]
	private Transform parentListB;

	[SerializeField]
	private ObjectRoomTypeA prefObjectA;
	[SerializeField]
	private ObjectRoomTypeB prefObjectB;
	[SerializeField]
	private GameObject prefabObjectA_Empty;

	[SerializeField]
	private MouseOverSprite buttonRoomTypeA;
	[SerializeField]
	private MouseOverSprite buttonRoomTypeB;

	private List<RoomData> listRoom = new List<RoomData>();
	private List<GameObject> listObjectA_Empty = new List<GameObject>();

	private float fChangeRoomCntTime;
	private float fChangeRoomCntTimeCurrent;

	private void Awake()
	{
		objListA.gameObject.SetActive(true);
		objListB.gameObject.SetActive(false);

		string[] gdata = GlobalStaticData.arguments;
		// In this mode no rooms exist and Update returns at once, so only the placeholder tiles
		// ever show.
		if (GlobalStaticData.roomtype == 0 || (gdata.Length > 3 && gdata[3] == "0"))
		{
			MakeEmptyRoom(GlobalStaticData.RoomMaxCount);
		}
		else
		{
			while (listRoom.Count < GlobalStaticData.RoomMaxCount)
			{
				MakeRoom();
			}
		}
	}

	private void Update()
	{
		string[] gdata = GlobalStaticData.arguments;

		if (GlobalStaticData.roomtype == 0 || (gdata.Length > 3 && gdata[3] == "0"))
		{
			return;
		}

		// fChangeRoomCntTime starts at 0, so the first change happens on the first frame. Each
		// later wait is drawn between 0.5 and 2 seconds.
		fChangeRoomCntTimeCurrent += Time.deltaTime;
		if (fChangeRoomCntTimeCurrent >= fChangeRoomCntTime)
		{
			fChangeRoomCntTimeCurrent = 0;
			fChangeRoomCntTime = UnityEngine.Random.Range(0.5f, 2f);

			// At the minimum count a room is always added, and at the maximum one is always
			// removed. Between the two, each is equally likely. If RemoveRoom finds only full
			// rooms, the count stays the same.
			switch (listRoom.Count)
			{
				case GlobalStaticData.RoomMinCount: MakeRoom();		break;
				case GlobalStaticData.RoomMaxCount: RemoveRoom();		break;
				default:
					if (UnityEngine.Random.Range(0, 2) == 0)
						MakeRoom();
					else
						RemoveRoom();
					break;
			}

			// Example: 13 rooms give (4 - 1) % 4 = 3 placeholders, and 12 rooms give none.
			MakeEmptyRoom((4 - (listRoom.Count % 4)) % 4); //패딩 4로 떨어지게 예외처리
		}

		for (int i = 0; i < listRoom.Count; i++)
		{
			listRoom[i].Update();
		}
	}

	private void MakeRoom()
	{
		listRoom.Add(new RoomData(parentListA, parentListB, prefObjectA, prefObjectB));
	}

	private void RemoveRoom()
	{
		// Only the first room that is not full is removed. If every room is full, nothing is
		// removed.
		for (int i = 0; i < listRoom.Count; i++)
		{
			if (listRoom[i].GetState() != RoomData.ROOM_STATE.FULL)
			{
				listRoom[i].DestroyObject();
				listRoom.RemoveAt(i);

				break;
			}
		}
	}

	private void MakeEmptyRoom(int _nCount)
	{
		// All old placeholders are destroyed on each call, and the new count is created from
		// scratch under list A.
		for (int i = 0; i < listObjectA_Empty.Count; i++)
		{
			Destroy(listObjectA_Empty[i].gameObject);
		}

		listObjectA_Empty.Clear();

		for (int i = 0; i < _nCount; i++)
		{
			listObjectA_Empty.Add(Instantiate(prefabObjectA_Empty, parentListA));
		}
	}

	public void ButtonRoomA()
	{
		objListA.gameObject.SetActive(true);
		objListB.gameObject.SetActive(false);

		// Both tab buttons are sent a pointer exit with no event data, which resets their hover
		// look after a switch.
		buttonRoomTypeA.OnPointerExit(null);
		buttonRoomTypeB.OnPointerExit(null);
	}

	public void ButtonRoomB()
	{
		objListA.gameObject.SetActive(false);
		objListB.gameObject.SetActive(true);

		buttonRoomTypeA.OnPointerExit(null);
		buttonRoomTypeB.OnPointerExit(null);
	}

	/// <summary>
	/// One simulated room. The betting value, name and state are applied to both of its views so
	/// the two lists always agree.
	/// </summary>
	public class RoomData
	{
		public enum ROOM_STATE
		{
			FULL = 0,
			RIGHT_USER_JOIN,
			LEFT_USER_JOIN,
		}

		public ObjectRoomTypeA objA;
		public ObjectRoomTypeB objB;

		private ROOM_STATE nState;

		private float fMoveUserTime;
		private float fMoveUserTimeCurrent;

		public RoomData(Transform _parentListA, Transform _parentListB, ObjectRoomTypeA _objA, ObjectRoomTypeB _objB)
		{
			// Range over ints excludes 12, so n is 0 to 11. Stakes of 100, 200, 300 and 500 each
			// come up twice as often (2 in 12) as 10, 1000, 2000 or 3000 (1 in 12).
			int n = UnityEngine.Random.Range(0, 12);

			int nBetting;
			switch (n)
			{
				case 0:							nBetting = 10;		break;
				case 1: case 2:					nBetting = 100;		break;
				case 3: case 4:					nBetting = 200;		break;
				case 5: case 6:					nBetting = 300;		break;
				case 7: case 8:					nBetting = 500;		break;
				case 9:							nBetting = 1000;	break;
				case 10:						nBetting = 2000;	break;
				case 11:						nBetting = 3000;	break;
				default:						nBetting = 10;		break;
			}

			fMoveUserTime = UnityEngine.Random.Range(1f, 3f);
			n = UnityEngine.Random.Range(0, GlobalStaticData.ROOM_NAME.Length);

			// The same stakes and name go to both views. ChangeImage is not called here, so the
			// prefab's initial images show until the first state change.
			objA = MonoBehaviour.Instantiate(_objA, _parentListA);
			objA.Set(nBetting, GlobalStaticData.ROOM_NAME[n]);

			objB = MonoBehaviour.Instantiate(_objB, _parentListB);
			objB.Set(nBetting, GlobalStaticData.ROOM_NAME[n]);
		}

		public ROOM_STATE GetState()
		{
			return nState;
		}

		public void DestroyObject()
		{
			MonoBehaviour.Destroy(objA.gameObject);
			MonoBehaviour.Destroy(objB.gameObject);
		}

		public void Update()
		{
			fMoveUserTimeCurrent += Time.deltaTime;
			if (fMoveUserTimeCurrent >= fMoveUserTime)
			{
				fMoveUserTimeCurrent = 0;
				fMoveUserTime = UnityEngine.Random.Range(1f, 3f);

				ChangeState();
			}
		}

		/// <summary>
		/// A half-empty room always becomes full on its next tick. A full room turns half-empty 2
		/// times in 30, with n 1 meaning the right user joined and n 2 the left. The state's int
		/// value is what both views receive.
		/// </summary>
		private void ChangeState()
		{
			if (nState != ROOM_STATE.FULL)
				nState = ROOM_STATE.FULL;
			else
			{
				int n = UnityEngine.Random.Range(0, 30);
				nState = (n == 1 || n == 2) ? (ROOM_STATE)n : ROOM_STATE.FULL;
			}

			objA.ChangeImage((int)nState);
			objB.ChangeImage((int)nState);
		}
	}
}
