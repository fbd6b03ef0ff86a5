/*
 * Connects a Socket.IO connection to the game's singletons. Start subscribes named server events
 * to handler methods. Request methods build small data objects, serialize them with JsonUtility
 * and emit them. Each handler parses the event's JSON into a typed object and writes it into
 * GameManager's game or lobby object, RoomManager or UserManager. The first connect event sends a
 * login, and its response fills the user profile and then asks for the user list and jackpot
 * money. Push events stay subscribed for good, while several reply events are subscribed only when
 * their request is sent and are removed by their own handler two frames later.
 */
using SocketData.Ingame;
using SocketData.Lobby;
using SocketIO;
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Scene component reached through the static Instance. m_Socket must be assigned in the Inspector
/// before Start runs. popupNotMoney is instantiated at the origin whenever the server returns the
/// FAIL_USER_NOT_MONEY error code.
/// </summary>
public class SocketManager : MonoBehaviour
{
	/// <summary>
	/// Assigned in Awake and cleared in OnDestroy. If another instance wakes later, it replaces
	/// this reference.
	/// </summary>
	private static SocketManager s_Instance;

	public GameObject popupNotMoney;

	[SerializeField]
	private SocketIOComponent m_Socket;

	/// <summary>
	/// Stays false until the first connect event. This keeps later connect events on the same
	/// instance from sending a second login request.
	/// </summary>
	private bool bLogin;

	private static bool callbackntJackpotResetFirst;

	public static SocketManager Instance => s_Instance;

	/// <summary>
	/// Instance is null before any Awake and after OnDestroy, so callers that may run at those
	/// times should check here first.
	/// </summary>
	public static bool IsInstance()
	{
		return s_Instance != null;
	}

	private void Awake()
	{
		Debug.Log(Application.dataPath);
		s_Instance = this;
	}

	private void OnDestroy()
	{
		s_Instance = null;
		// Destroys the socket component's whole GameObject, so the socket object does not outlive
		// this manager.
		Destroy(m_Socket.gameObject);
	}

	private void Update()
	{
	}

	private void Start()
	{
		// Handlers added here are never removed in this class. Reply events such as
		// responseSocketLogin, responseMoveRoom and responseGameOut are subscribed by their
		// Request methods instead.
		m_Socket.On("open", callbackOpen);
		m_Socket.On("error", callbackError);
		m_Socket.On("close", callbackClose);
		m_Socket.On("connect", callbackConnect);
		m_Socket.On("ntJoinRoom", callbackntJoinRoom);
		m_Socket.On("ntFirstSelect", callbackntFirstSelect);
		m_Socket.On("ntCardBet", callbackntCardBet);
		m_Socket.On("ntAnimation", callbackntAnimation);
		m_Socket.On("ntCardBetResult", callbackntCardBetResult);
		m_Socket.On("ntTakeBetCardSelect", callbackntTakeBetCardSelect);
		m_Socket.On("ntSelectBetCard", callbackntSelectBetCard);
		m_Socket.On("ntTakeFloorCardSelect", callbackntTakeFloorCardSelect);
		m_Socket.On("ntSelectFloorCard", callbackntSelectFloorCard);
		m_Socket.On("ntGameResult", callbackntGameResult);
		m_Socket.On("ntMoveNine", callbackntMoveNine);
		m_Socket.On("ntGo", callbackntGo);
		m_Socket.On("ntNewCardInfo", callbackntNewCardInfo);
		m_Socket.On("ntChonTongGameEnd", callbackntChonTongGameEnd);
		m_Socket.On("ntChongTongGo", callbackntChongTongGo);
		m_Socket.On("ntMoveRoom", callbackntMoveRoom);
		m_Socket.On("ntGameOut", callbackntGameOut);
		m_Socket.On("responseError", callbackResponseError);
		m_Socket.On("broadCastCreateRoom", callbackBroadCastCreateRoom);
		m_Socket.On("broadCastJackPotMoney", callbackBroadCastJackPotMoney);
		m_Socket.On("broadCastNotice", callbackBroadCastNotice);
		m_Socket.On("broadCastDeleteRoom", callbackbroadCastDeleteRoom);
		m_Socket.On("ntEndTurn", callbackntEndTurn);
		m_Socket.On("ntUpdateGameMoney", callbackntUpdateGameMoney);
		m_Socket.On("ntWinnerNext", callbackntWinnerNext);
		m_Socket.On("ntWinnerCurrent", callbackntWinnerCurrent);
		m_Socket.On("broadCastPracticeInfo", callbackbroadCastPracticeInfo);
		m_Socket.On("ntPushGameMoney", callbackntPushGameMoney);
		m_Socket.On("ntCheckServer", callbackntCheckServer);
		// The two coffers replies stay subscribed from Start, unlike responseConnectCoffer, so
		// their handlers run for every matching event, not just once per request.
		m_Socket.On("responseCoffersDeposit", callbackResponseCoffersDeposit);
		m_Socket.On("responseCoffersWithDraw", callbackResponseCoffersWithDraw);
		// These two handlers use the method names without the callback prefix. They undo the
		// pending state that the not-moved branches of ntMoveRoom and ntGameOut set on the game's
		// buttons.
		m_Socket.On("responseCancelRvGameOut", responseCancelRvGameOut);
		m_Socket.On("responseCancelRvMoveOut", responseCancelRvMoveOut);
		m_Socket.On("ntShowGameResult", callbackntShowGameResult);
	}

	private void callbackOpen(SocketIOEvent e)
	{
		Debug.Log("callbackOpen : " + e.data);
		GameManager.Instance.ObjGame.textDebug.AddMessage(" !!!!!!!!!!!!!!! Socket Open / Socket Open / Socket Open");
	}

	private void callbackError(SocketIOEvent e)
	{
		Debug.Log("callbackError : " + e.data.Print());
		fileLog.Get.Log("!!!!!!!!!!!!!!! callbackError : " + e.data.Print());
		GameManager.Instance.ObjGame.textDebug.AddMessage(" !!!!!!!!!!!!!!! Socket Error / Socket Error / Socket Error");
	}

	private void callbackClose(SocketIOEvent e)
	{
		Debug.Log("callbackClose : " + e.data);
		fileLog.Get.Log("!!!!!!!!!!!!!!! callbackClose : " + e.data.Print());
		GameManager.Instance.ObjGame.textDebug.AddMessage(" !!!!!!!!!!!!!!! Socket Close / Socket Close / Socket Close");
	}

	private void callbackConnect(SocketIOEvent e)
	{
		Debug.Log("Socket : Connect");
		// Sets the flag before sending so that only the first connect of this instance starts a
		// login.
		if (!bLogin)
		{
			bLogin = true;
			RequestSocketLogin();
		}
	}

	/// <summary>
	/// Unsubscribes a one-shot reply handler. The handlers call this from inside their own
	/// invocation, so the actual removal is deferred to a coroutine.
	/// </summary>
	private void removeSocket(string _name, Action<SocketIOEvent> _action)
	{
		StartCoroutine(routineRemoveSocket(_name, _action));
	}

	private IEnumerator routineRemoveSocket(string _name, Action<SocketIOEvent> _action)
	{
		// Waiting two frames moves the Off call until after the calling handler has returned. An
		// event of the same name that arrives within those frames still reaches the handler.
		yield return null;
		yield return null;
		m_Socket.Off(_name, _action);
	}

	public void RequestFirstSelect()
	{
		Debug.Log("RequestFirstSelect : ");
		// Sends the event name with no payload. The server's answer arrives as ntFirstSelect.
		m_Socket.Emit("requestFirstSelect");
		GameManager.Instance.ObjGame.textDebug.AddMessage("requestFirstSelect : ");
		fileLog.Get.Log("RequestFirstSelect : ");
	}

	public void callbackntFirstSelect(SocketIOEvent e)
	{
		ntFirstSelectData data = JsonUtility.FromJson<ntFirstSelectData>(e.data.Print());
		fileLog.Get.Log("callbackntFirstSelect : " + e.data.Print());
		Debug.Log("ntFirstSelect : " + e.data.Print());
		// The event is shown as the opponent's pick only when its n_id matches enemyData. Events
		// about the local user skip this step, and enemyData must be set before this runs.
		if (data.n_id == GameManager.Instance.ObjGame.enemyData.n_id)
		{
			GameManager.Instance.ObjGame.objFirstTurn.EnemyFirstSelect();
		}
		// The game starts only when the server marks play as started. Otherwise the first-turn
		// selection stays open.
		if (data.b_is_start_play)
		{
			GameManager.Instance.ObjGame.StartGame();
		}
		GameManager.Instance.ObjGame.textDebug.AddMessage("ntFirstSelect : ");
	}

	public void RequestCardBet(string[] _card_id_array, int _bet_type)
	{
		// Sets the shared flag before the request goes out. Nothing in this class clears it.
		UserManager.Instance.bRequestBetDoubleCheck = true;
		requestCardBetData requestCardBetData = new requestCardBetData(_card_id_array, _bet_type);
		// The request object is turned into JSON text with JsonUtility and parsed back into a
		// JSONObject, which is what Emit takes. The later Request methods follow the same pattern.
		m_Socket.Emit("requestCardBet", new JSONObject(JsonUtility.ToJson(requestCardBetData)));
		fileLog.Get.Log("requestCardBet = " + JsonUtility.ToJson(requestCardBetData) + " // " + UserManager.Instance.n_id);
		Debug.Log("requestCardBet : " + JsonUtility.ToJson(requestCardBetData) + " // " + UserManager.Instance.n_id);
		GameManager.Instance.ObjGame.textDebug.AddMessage("requestCardBet : " + JsonUtility.ToJson(requestCardBetData) + " // " + UserManager.Instance.n_id);
	}

	public void callbackntAnimation(SocketIOEvent e)
	{
		ntAnimationData gameAnimationData = JsonUtility.FromJson<ntAnimationData>(e.data.Print());
		// Only stores the animation data. The game object reads it later.
		GameManager.Instance.ObjGame.gameAnimationData = gameAnimationData;
		fileLog.Get.Log("ntAnimation = " + e.data.Print());
		Debug.Log("ntAnimation : " + e.data.Print());
		GameManager.Instance.ObjGame.textDebug.AddMessage("ntAnimation : " + e.data.Print());
	}

	public void callbackntCardBet(SocketIOEvent e)
	{
		ntCardBetData gameCardBetData = JsonUtility.FromJson<ntCardBetData>(e.data.Print());
		// StartAction is called before the bet data is stored, so the stored data is set only
		// after StartAction returns.
		GameManager.Instance.ObjGame.StartAction();
		GameManager.Instance.ObjGame.gameCardBetData = gameCardBetData;
		fileLog.Get.Log("ntCardBet = " + e.data.Print());
		Debug.Log("ntCardBet = " + e.data.Print());
		GameManager.Instance.ObjGame.textDebug.AddMessage("ntCardBet : " + e.data.Print());
	}

	public void callbackntCardBetResult(SocketIOEvent e)
	{
		ntCardBetResultData data = JsonUtility.FromJson<ntCardBetResultData>(e.data.Print());
		// Unlike most handlers, this one passes the result through a setter method instead of
		// assigning a field directly.
		GameManager.Instance.ObjGame.SetGameCardBetResultData(data);
		fileLog.Get.Log("ntCardBetResult = " + e.data.Print());
		Debug.Log("ntCardBetResult : " + e.data.Print());
		GameManager.Instance.ObjGame.textDebug.AddMessage("ntCardBetResult : " + e.data.Print());
	}

	public void callbackntTakeBetCardSelect(SocketIOEvent e)
	{
		ntTakeBetCardSelectData gameTakeBetCardSelectData = JsonUtility.FromJson<ntTakeBetCardSelectData>(e.data.Print());
		GameManager.Instance.ObjGame.gameTakeBetCardSelectData = gameTakeBetCardSelectData;
		fileLog.Get.Log("ntTakeBetCardSelect = " + e.data.Print());
		Debug.Log("ntTakeBetCardSelect : " + e.data.Print());
		GameManager.Instance.ObjGame.textDebug.AddMessage("ntTakeBetCardSelect : " + e.data.Print());
	}

	public void RequestBetCardSelect(string _szCardState)
	{
		requestBetCardSelectData requestBetCardSelectData = new requestBetCardSelectData(_szCardState);
		m_Socket.Emit("requestBetCardSelect", new JSONObject(JsonUtility.ToJson(requestBetCardSelectData)));
		fileLog.Get.Log("requestBetCardSelect: " + JsonUtility.ToJson(requestBetCardSelectData));
		Debug.Log("requestBetCardSelect : " + JsonUtility.ToJson(requestBetCardSelectData));
		GameManager.Instance.ObjGame.textDebug.AddMessage("requestBetCardSelect : " + JsonUtility.ToJson(requestBetCardSelectData));
	}

	public void callbackntSelectBetCard(SocketIOEvent e)
	{
		ntSelectBetCardData gameSelectBetCard = JsonUtility.FromJson<ntSelectBetCardData>(e.data.Print());
		GameManager.Instance.ObjGame.gameSelectBetCard = gameSelectBetCard;
		fileLog.Get.Log("ntSelectBetCard = " + e.data.Print());
		Debug.Log("ntSelectBetCard : " + e.data.Print());
		GameManager.Instance.ObjGame.textDebug.AddMessage("ntSelectBetCard : " + e.data.Print());
	}

	public void callbackntTakeFloorCardSelect(SocketIOEvent e)
	{
		ntTakeFloorCardSelectData data = JsonUtility.FromJson<ntTakeFloorCardSelectData>(e.data.Print());
		// Also routed through a setter. The matching client answer is sent with
		// RequestFloorCardSelect.
		GameManager.Instance.ObjGame.SetgameTakeFloorCardSelectData(data);
		fileLog.Get.Log("ntTakeFloorCardSelect = " + e.data.Print());
		Debug.Log("ntTakeFloorCardSelect : " + e.data.Print());
		GameManager.Instance.ObjGame.textDebug.AddMessage("ntTakeFloorCardSelect : " + e.data.Print());
	}

	public void RequestFloorCardSelect(string _szCardState)
	{
		// The card state string is sent unchanged inside the request object.
		requestFloorCardSelectData requestFloorCardSelectData = new requestFloorCardSelectData(_szCardState);
		m_Socket.Emit("requestFloorCardSelect", new JSONObject(JsonUtility.ToJson(requestFloorCardSelectData)));
		fileLog.Get.Log("requestFloorCardSelect = " + JsonUtility.ToJson(requestFloorCardSelectData));
		Debug.Log("requestFloorCardSelect : " + JsonUtility.ToJson(requestFloorCardSelectData));
		GameManager.Instance.ObjGame.textDebug.AddMessage("requestFloorCardSelect : " + JsonUtility.ToJson(requestFloorCardSelectData));
	}

	public void callbackntSelectFloorCard(SocketIOEvent e)
	{
		ntSelectFloorCardData gameSelectFloorCardData = JsonUtility.FromJson<ntSelectFloorCardData>(e.data.Print());
		GameManager.Instance.ObjGame.gameSelectFloorCardData = gameSelectFloorCardData;
		fileLog.Get.Log("ntSelectFloorCard = " + e.data.Print());
		Debug.Log("ntSelectFloorCard : " + e.data.Print());
		GameManager.Instance.ObjGame.textDebug.AddMessage("ntSelectFloorCard : " + e.data.Print());
	}

	public void RequestMoveNine(bool _bMove)
	{
		requestMoveNineData requestMoveNineData = new requestMoveNineData(_bMove);
		m_Socket.Emit("requestMoveNine", new JSONObject(JsonUtility.ToJson(requestMoveNineData)));
		fileLog.Get.Log("requestMoveNine = " + JsonUtility.ToJson(requestMoveNineData));
		Debug.Log("requestMoveNine : " + JsonUtility.ToJson(requestMoveNineData));
		GameManager.Instance.ObjGame.textDebug.AddMessage("requestMoveNine : " + JsonUtility.ToJson(requestMoveNineData));
	}

	public void callbackntMoveNine(SocketIOEvent e)
	{
		ntMoveNineData gameMoveNineData = JsonUtility.FromJson<ntMoveNineData>(e.data.Print());
		GameManager.Instance.ObjGame.gameMoveNineData = gameMoveNineData;
		fileLog.Get.Log("ntMoveNine = " + e.data.Print());
		Debug.Log("ntMoveNine : " + e.data.Print());
		GameManager.Instance.ObjGame.textDebug.AddMessage("ntMoveNine : " + e.data.Print());
	}

	public void RequestGo(bool _bGo)
	{
		requestGoData requestGoData = new requestGoData(_bGo);
		// A single boolean carries the player's choice for this decision.
		m_Socket.Emit("requestGo", new JSONObject(JsonUtility.ToJson(requestGoData)));
		fileLog.Get.Log("requestGo = " + JsonUtility.ToJson(requestGoData));
		Debug.Log("requestGo : " + JsonUtility.ToJson(requestGoData));
		GameManager.Instance.ObjGame.textDebug.AddMessage("requestGo : " + JsonUtility.ToJson(requestGoData));
	}

	public void callbackntGo(SocketIOEvent e)
	{
		ntGoData gameGoData = JsonUtility.FromJson<ntGoData>(e.data.Print());
		GameManager.Instance.ObjGame.gameGoData = gameGoData;
		fileLog.Get.Log("ntGo = " + e.data.Print());
		Debug.Log("ntGo : " + e.data.Print());
		GameManager.Instance.ObjGame.textDebug.AddMessage("ntGo : " + e.data.Print());
	}

	public void callbackntChonTongGameEnd(SocketIOEvent e)
	{
		ntChonTongGameEndData data = JsonUtility.FromJson<ntChonTongGameEndData>(e.data.Print());
		fileLog.Get.Log("ntChonTongGameEnd = " + e.data.Print());
		Debug.Log("ntChonTongGameEnd : " + e.data.Print());
		GameManager.Instance.ObjGame.textDebug.AddMessage("ntChonTongGameEnd : " + e.data.Print());
		// The end data is applied after all three logs are written, so the logs still appear if
		// the setter throws.
		GameManager.Instance.ObjGame.SetChoTonGameEndData(data);
	}

	public void RequestChogTongGo(string[] card_id, bool _go)
	{
		// Sends the card id array together with the go flag in one request.
		requestChogTongGoData requestChogTongGoData = new requestChogTongGoData(card_id, _go);
		m_Socket.Emit("requestChogTongGo", new JSONObject(JsonUtility.ToJson(requestChogTongGoData)));
		fileLog.Get.Log("requestChogTongGo = " + JsonUtility.ToJson(requestChogTongGoData));
		Debug.Log("requestChogTongGo : " + JsonUtility.ToJson(requestChogTongGoData));
		GameManager.Instance.ObjGame.textDebug.AddMessage("requestChogTongGo : " + JsonUtility.ToJson(requestChogTongGoData));
	}

	public void callbackntChongTongGo(SocketIOEvent e)
	{
		ntChongTongGoData gameChongTongGoData = JsonUtility.FromJson<ntChongTongGoData>(e.data.Print());
		fileLog.Get.Log("ntChongTongGo = " + e.data.Print());
		Debug.Log("ntChongTongGo : " + e.data.Print());
		GameManager.Instance.ObjGame.textDebug.AddMessage("ntChongTongGo : " + e.data.Print());
		GameManager.Instance.ObjGame.gameChongTongGoData = gameChongTongGoData;
	}

	public void callbackntGameResult(SocketIOEvent e)
	{
		ntGameResultData gameResultData = JsonUtility.FromJson<ntGameResultData>(e.data.Print());
		GameManager.Instance.ObjGame.gameResultData = gameResultData;
		// Only the first list entry is compared with the local user. The win count is copied from
		// entry 0 on a match; otherwise the lose count is read from entry 1, so userList needs two
		// entries in that case.
		if (UserManager.Instance.n_id == gameResultData.userList[0].n_id)
		{
			UserManager.Instance.n_win = gameResultData.userList[0].n_win;
		}
		else
		{
			UserManager.Instance.n_lose = gameResultData.userList[1].n_lose;
		}
		Debug.Log("ntGameResult : " + e.data.Print());
		fileLog.Get.Log("ntGameResult : " + e.data.Print());
		GameManager.Instance.ObjGame.textDebug.AddMessage("ntGameResult : " + e.data.Print());
	}

	public void RequestGameResultEnd(int mem_id)
	{
		Debug.Log(" mem_id :  " + mem_id);
		// The member id from the caller is wrapped in the request object as given.
		requestGameResultEndData requestGameResultEndData = new requestGameResultEndData(mem_id);
		m_Socket.Emit("requestGameResultEnd", new JSONObject(JsonUtility.ToJson(requestGameResultEndData)));
		fileLog.Get.Log("requestGameResultEnd : " + JsonUtility.ToJson(requestGameResultEndData));
		Debug.Log("requestGameResultEnd : " + JsonUtility.ToJson(requestGameResultEndData));
		GameManager.Instance.ObjGame.textDebug.AddMessage("requestGameResultEnd : " + JsonUtility.ToJson(requestGameResultEndData));
	}

	public void callbackntNewCardInfo(SocketIOEvent e)
	{
		// NoEv is cleared before anything else in the handler runs.
		GameManager.Instance.ObjGame.NoEv = false;
		ntNewCardInfoData data = JsonUtility.FromJson<ntNewCardInfoData>(e.data.Print());
		fileLog.Get.Log("ntNewCardInfo : " + e.data.Print());
		Debug.Log("ntNewCardInfo : " + e.data.Print());
		GameManager.Instance.ObjGame.textDebug.AddMessage("ntNewCardInfo : " + e.data.Print());
		// Any running action is stopped before the board and hands are rebuilt from the new deal.
		GameManager.Instance.ObjGame.StopAction();
		RoomManager.Instance.n_mission_data = data.n_mission_data;
		RoomManager.Instance.n_mission_multiple = data.n_mission_multiple;
		// The floor arrays are cloned, so RoomManager keeps its own array objects rather than the
		// parsed data's.
		RoomManager.Instance.array_floor_cards = (string[])data.array_floor_cards.Clone();
		RoomManager.Instance.array_floor_bonus_cards = (string[])data.array_floor_bonus_cards.Clone();
		bool p_nagari = false;
		if (data.array_floor_chong_tong_cards.Length != 0)
		{
			// Only the first entry of array_floor_chong_tong_cards is kept. An empty array stores
			// null.
			RoomManager.Instance.array_floor_chong_tong_cards = data.array_floor_chong_tong_cards[0];
		}
		else
		{
			RoomManager.Instance.array_floor_chong_tong_cards = null;
		}
		// A positive n_nagari_count means a nagari round. For example, a count of 1 passes true to
		// Init, while 0 passes false.
		if (data.n_nagari_count > 0)
		{
			p_nagari = true;
		}
		else
		{
			p_nagari = false;
		}
		// Each listed user whose n_id equals UserManager's id fills myData. Every other user fills
		// the existing enemyData, which must therefore be non-null here.
		for (int i = 0; i < data.array_users.Length; i++)
		{
			if (UserManager.Instance.n_id == data.array_users[i].n_id)
			{
				GameManager.Instance.ObjGame.myData.n_id = data.array_users[i].n_id;
				GameManager.Instance.ObjGame.myData.b_is_first = data.array_users[i].b_is_first;
				GameManager.Instance.ObjGame.myData.str_select_card_id = data.array_users[i].str_select_card_id;
				// The hand is cleared before SetCardID, so the new cards replace the old ones
				// instead of being appended.
				GameManager.Instance.ObjGame.myData.array_holding_cards.Clear();
				GameManager.Instance.ObjGame.myData.SetCardID(data.array_users[i].array_holding_cards);
			}
			else
			{
				GameManager.Instance.ObjGame.enemyData.n_id = data.array_users[i].n_id;
				GameManager.Instance.ObjGame.enemyData.b_is_first = data.array_users[i].b_is_first;
				GameManager.Instance.ObjGame.enemyData.str_select_card_id = data.array_users[i].str_select_card_id;
				GameManager.Instance.ObjGame.enemyData.array_holding_cards.Clear();
				GameManager.Instance.ObjGame.enemyData.SetCardID(data.array_users[i].array_holding_cards);
			}
		}
		// Init runs after both players' data is filled, with the nagari flag computed above.
		GameManager.Instance.ObjGame.Init(p_nagari);
		GameManager.Instance.ObjGame.ShowButtonPractics(false);
		// An opponent whose n_level is 10 skips the first-turn selection and starts the game at
		// once. Any other level shows the selection.
		if (GameManager.Instance.ObjGame.enemyData.n_level != 10)
		{
			GameManager.Instance.ObjGame.ShowFirstSelect(true);
		}
		else
		{
			GameManager.Instance.ObjGame.StartGame();
		}
	}

	public void RequestMoveRoom()
	{
		// Sends no payload. The reply handler is subscribed after the emit and removes itself once
		// it has handled a reply.
		m_Socket.Emit("requestMoveRoom");
		fileLog.Get.Log("RequestMoveRoom : ");
		Debug.Log("RequestMoveRoom : ");
		GameManager.Instance.ObjGame.textDebug.AddMessage("RequestMoveRoom : ");
		m_Socket.On("responseMoveRoom", callbackResponseMoveRoom);
	}

	public void callbackntMoveRoom(SocketIOEvent e)
	{
		ntMoveRoomData data = JsonUtility.FromJson<ntMoveRoomData>(e.data.Print());
		Debug.Log("ntMoveRoom : " + e.data.Print());
		GameManager.Instance.ObjGame.textDebug.AddMessage("ntMoveRoom : " + e.data.Print());
		fileLog.Get.Log("ntMoveRoom : " + e.data.Print());
		// The event refers either to the local user or, in the else branch, to the opponent.
		if (data.n_id == GameManager.Instance.ObjGame.myData.n_id)
		{
			if (data.b_is_move_room)
			{
				// A confirmed move rejoins through the lobby with the stored room uuid and stakes.
				// It then sets the out and move flags, resets the game and clears the chat.
				GameManager.Instance.ObjLobby.RoomJoin(RoomManager.Instance.str_uuid, RoomManager.Instance.n_stakes);
				GameManager.Instance.ObjGame.bMyUserOut = true;
				GameManager.Instance.ObjGame.bMoveRoom = true;
				GameManager.Instance.ObjGame.Init(false);
				GameManager.Instance.ObjGame.textChat.ResetMessage();
			}
			else
			{
				// An unconfirmed move only switches the move button state. responseCancelRvMoveOut
				// switches it back.
				GameManager.Instance.ObjGame.ChangeRoomMoveButton(true);
			}
		}
		else if (data.b_is_move_room)
		{
			GameManager.Instance.ObjGame.bEnemyGameOut = true;
			if (GameManager.Instance.ObjGame.textChat != null)
			{
				// The chat line reads the opponent's nickname, so it has to be built before
				// enemyData is set to null on the next line.
				GameManager.Instance.ObjGame.textChat.AddMessage("※ " + GameManager.Instance.ObjGame.enemyData.str_nickname + " 님이 방에서 퇴장하셨습니다.");
			}
			GameManager.Instance.ObjGame.enemyData = null;
		}
	}

	public void callbackResponseMoveRoom(SocketIOEvent e)
	{
		responseMoveRoomData data = JsonUtility.FromJson<responseMoveRoomData>(e.data.Print());
		Debug.Log("responseMoveRoom : " + e.data.Print());
		fileLog.Get.Log("responseMoveRoom : " + e.data.Print());
		GameManager.Instance.ObjGame.textDebug.AddMessage("responseMoveRoom : " + e.data.Print());
		// When the move is refused, nothing changes but the handler is still removed.
		if (data.b_is_move_room)
		{
			GameManager.Instance.ObjGame.Init(false);
			// Range(0, 10) returns an integer from 0 to 9. Values 0 to 3 create a new room and 4
			// to 9 rejoin, for example 2 creates and 7 rejoins, which is roughly a 40/60 split.
			if (UnityEngine.Random.Range(0, 10) < 4)
			{
				GameManager.Instance.ObjLobby.CreateRoom("즐겁게 게임해요", RoomManager.Instance.n_stakes);
			}
			else
			{
				GameManager.Instance.ObjLobby.RoomJoin(RoomManager.Instance.str_uuid, RoomManager.Instance.n_stakes);
			}
			GameManager.Instance.ObjGame.textChat.ResetMessage();
		}
		// Removes the one-shot subscription added by RequestMoveRoom, whether or not the move
		// happened.
		removeSocket("responseMoveRoom", callbackResponseMoveRoom);
	}

	public void RequestGameOut()
	{
		m_Socket.Emit("requestGameOut");
		Debug.Log("requestGameOut : ");
		fileLog.Get.Log("requestGameOut : ");
		GameManager.Instance.ObjGame.textDebug.AddMessage("requestGameOut : ");
		// Like RequestMoveRoom, this subscribes its reply after emitting, and the reply handler
		// removes itself.
		m_Socket.On("responseGameOut", callbackResponseGameOut);
	}

	public void callbackntGameOut(SocketIOEvent e)
	{
		ntGameOutData data = JsonUtility.FromJson<ntGameOutData>(e.data.Print());
		fileLog.Get.Log("ntGameOut :" + e.data.Print());
		Debug.Log("ntGameOut : " + e.data.Print());
		GameManager.Instance.ObjGame.textDebug.AddMessage("ntGameOut : " + e.data.Print());
		// Compares with myData's id. For the local user, b_is_game_out decides between leaving now
		// and switching the game-out button to its pending state.
		if (data.n_id == GameManager.Instance.ObjGame.myData.n_id)
		{
			if (data.b_is_game_out)
			{
				// Before leaving, hides the nagari icon, drops the opponent, returns to the lobby
				// and resets the game and chat.
				GameManager.Instance.ObjGame.Nagariicon.SetActive(false);
				GameManager.Instance.ObjGame.enemyData = null;
				GameManager.Instance.GoLobby();
				GameManager.Instance.ObjGame.Init(false);
				GameManager.Instance.ObjGame.textChat.ResetMessage();
			}
			else
			{
				GameManager.Instance.ObjGame.ChangeGameOutButton(true);
			}
		}
		else if (data.b_is_game_out)
		{
			// When the opponent leaves, the first-turn selection is hidden and a chat line is
			// added. enemyData is kept here, unlike in the opponent branch of ntMoveRoom.
			GameManager.Instance.ObjGame.Nagariicon.SetActive(false);
			GameManager.Instance.ObjGame.bEnemyGameOut = true;
			GameManager.Instance.ObjGame.ShowFirstSelect(false);
			if (GameManager.Instance.ObjGame.textChat != null)
			{
				GameManager.Instance.ObjGame.textChat.AddMessage("※ " + GameManager.Instance.ObjGame.enemyData.str_nickname + " 님이 방에서 퇴장하셨습니다.");
			}
		}
	}

	public void callbackResponseGameOut(SocketIOEvent e)
	{
		responseGameOutData data = JsonUtility.FromJson<responseGameOutData>(e.data.Print());
		fileLog.Get.Log("responseGameOut :" + e.data.Print());
		Debug.Log("responseGameOut : " + e.data.Print());
		GameManager.Instance.ObjGame.textDebug.AddMessage("responseGameOut : " + e.data.Print());
		// A confirmed exit returns to the lobby, resets the game, drops the opponent and clears
		// the chat.
		if (data.b_is_game_out)
		{
			GameManager.Instance.GoLobby();
			GameManager.Instance.ObjGame.Init(false);
			GameManager.Instance.ObjGame.enemyData = null;
			GameManager.Instance.ObjGame.textChat.ResetMessage();
		}
		// Removed in every case, so a refused exit also ends this subscription.
		removeSocket("responseGameOut", callbackResponseGameOut);
	}

	public void requestShowGameResult()
	{
		fileLog.Get.Log("requestShowGameResult");
		// Sends no payload and subscribes nothing. The ntShowGameResult handler registered in
		// Start has an empty body.
		m_Socket.Emit("requestShowGameResult");
	}

	public void callbackntShowGameResult(SocketIOEvent e)
	{
	}

	public void callbackbroadCastDeleteRoom(SocketIOEvent e)
	{
		// Parses the broadcast but only prints it to the in-game debug text.
		broadCastDeleteRoomData broadCastDeleteRoomData = JsonUtility.FromJson<broadCastDeleteRoomData>(e.data.Print());
		GameManager.Instance.ObjGame.textDebug.AddMessage("BroadCastDeleteRoom : " + e.data.Print());
	}

	public void requestCancelRvMoveOut()
	{
		// Sends no payload. The server's answer arrives on the responseCancelRvMoveOut handler
		// subscribed in Start.
		m_Socket.Emit("requestCancelRvMoveOut");
		fileLog.Get.Log("requestCancelRvMoveOut :");
		Debug.Log("requestCancelRvMoveOut");
		GameManager.Instance.ObjGame.textDebug.AddMessage("requestCancelRvMoveOut : ");
	}

	public void requestCancelRvGameOut()
	{
		m_Socket.Emit("requestCancelRvGameOut");
		fileLog.Get.Log("requestCancelRvGameOut :");
		Debug.Log("requestCancelRvGameOut");
		GameManager.Instance.ObjGame.textDebug.AddMessage("requestCancelRvGameOut : ");
	}

	public void responseCancelRvMoveOut(SocketIOEvent e)
	{
		// Switches the move button back from the pending state that an unconfirmed ntMoveRoom set.
		GameManager.Instance.ObjGame.ChangeRoomMoveButton(false);
		fileLog.Get.Log("responseCancelRvMoveOut");
		Debug.Log("responseCancelRvMoveOut");
		GameManager.Instance.ObjGame.textDebug.AddMessage("responseCancelRvMoveOut");
	}

	public void responseCancelRvGameOut(SocketIOEvent e)
	{
		// Switches the game-out button back from the pending state that an unconfirmed ntGameOut
		// set.
		GameManager.Instance.ObjGame.ChangeGameOutButton(false);
		fileLog.Get.Log("responseCancelRvGameOut");
		Debug.Log("responseCancelRvGameOut");
		GameManager.Instance.ObjGame.textDebug.AddMessage("responseCancelRvGameOut");
	}

	public void RequestntEndTrun()
	{
		ntEndTurn ntEndTurn = new ntEndTurn();
		// Sends a freshly constructed ntEndTurn as the JSON text from JsonUtility, not wrapped in
		// a JSONObject as the other requests are.
		m_Socket.Emit("requestEndTurn", JsonUtility.ToJson(ntEndTurn));
		Debug.Log("requestEndTurn");
		fileLog.Get.Log("requestEndTurn :" + ntEndTurn.ToString());
	}

	public void callbackntEndTurn(SocketIOEvent e)
	{
		ntEndTurn ntEndTurn = JsonUtility.FromJson<ntEndTurn>(e.data.Print());
		// The parsed object replaces the game's ntEndTurn reference and is used by code outside
		// this class.
		GameManager.Instance.ObjGame.ntEndTurn = ntEndTurn;
		Debug.Log("callbackntEndTurn :" + e.data.Print());
		fileLog.Get.Log("callbackntEndTurn :" + e.data.Print());
	}

	public void callbackresponseScore(SocketIOEvent e)
	{
	}

	public void callbackntUpdateGameMoney(SocketIOEvent e)
	{
		ntUpdateGameMoneyData gameUpdateGameMoney = JsonUtility.FromJson<ntUpdateGameMoneyData>(e.data.Print());
		fileLog.Get.Log("ntUpdateGameMoney :" + e.data.Print());
		Debug.Log("ntUpdateGameMoney: " + e.data.Print());
		GameManager.Instance.ObjGame.textDebug.AddMessage("ntUpdateGameMoney : " + e.data.Print());
		// Stored after logging. This handler does not update UserManager's money.
		GameManager.Instance.ObjGame.gameUpdateGameMoney = gameUpdateGameMoney;
	}

	public void callbackntWinnerNext(SocketIOEvent e)
	{
		ntWinnerNextData data = JsonUtility.FromJson<ntWinnerNextData>(e.data.Print());
		fileLog.Get.Log("ntWinnerNext :" + e.data.Print());
		Debug.Log("ntWinnerNext : " + e.data.Print());
		GameManager.Instance.ObjGame.textDebug.AddMessage("ntWinnerNext : " + e.data.Print());
		// Both winner handlers call the same display method. Only the enum value differs (NextGame
		// here, CurrentGame below), together with the grade from the event.
		GameManager.Instance.ObjGame.ShowWinWinGame((int)WinWinTurnType.NextGame, data.n_winner_grade);
	}

	public void callbackntWinnerCurrent(SocketIOEvent e)
	{
		ntWinnerCurrentData data = JsonUtility.FromJson<ntWinnerCurrentData>(e.data.Print());
		fileLog.Get.Log("ntWinnerCurrent :" + e.data.Print());
		Debug.Log("ntWinnerCurrent : " + e.data.Print());
		GameManager.Instance.ObjGame.textDebug.AddMessage("ntWinnerCurrent : " + e.data.Print());
		GameManager.Instance.ObjGame.ShowWinWinGame((int)WinWinTurnType.CurrentGame, data.n_winner_grade);
	}

	public void RequestSocketLogin()
	{
		// With more than two entries, entries 1 and 2 become the login fields. For example, three
		// entries use the second and third. With two or fewer, the fixed strings below are sent.
		string[] arguments = GlobalStaticData.arguments;
		requestSocketLoginData data;
		if (arguments.Length > 2)
		{
			data = new requestSocketLoginData(arguments[1], arguments[2], GlobalStaticData.roomtype);
		}
		else
		{
			data = new requestSocketLoginData("USER_ID_PLACEHOLDER", "PASSWORD_PLACEHOLDER", GlobalStaticData.roomtype);
		}
		fileLog.Get.Log("Start / RequestSocketLogin");
		Debug.Log("Start / RequestSocketLogin");
		m_Socket.Emit("requestSocketLogin", new JSONObject(JsonUtility.ToJson(data)));
		// Subscribed after the emit. The handler removes the subscription once the login response
		// arrives.
		m_Socket.On("responseSocketLogin", callbackResponseSocketLogin);
	}

	public void RequestCreateRoom(string _szRoomName, int _nStakes, int _nMoney)
	{
		requestCreateRoomData requestCreateRoomData = new requestCreateRoomData(GlobalStaticData.roomtype, _szRoomName, _nStakes, _nMoney);
		// The previous opponent is dropped before a new room is requested.
		GameManager.Instance.ObjGame.enemyData = null;
		Debug.Log("Start / requestCreateRoom" + JsonUtility.ToJson(requestCreateRoomData));
		fileLog.Get.Log("Start / requestCreateRoom" + JsonUtility.ToJson(requestCreateRoomData));
		m_Socket.Emit("requestCreateRoom", new JSONObject(JsonUtility.ToJson(requestCreateRoomData)));
		// The reply handler switches to the game view and then removes itself.
		m_Socket.On("responseCreateRoom", callbackresponseCreateRoom);
	}

	public void RequestJoinRoom(int _nRoomType, int _nStakes, string _str_uuid)
	{
		// The stakes and matching money are saved before joining, so that a FAIL_JOIN_ROOM error
		// can create a room with the same values.
		UserManager.Instance.nCreateStakes = _nStakes;
		switch (_nStakes)
		{
		// Each listed stakes value maps to an entry money. For example, 10 gives 30, 100 gives
		// 10000 and 3000 gives 300000. A value not listed leaves nCreateMoney as the previous call
		// set it.
		case 10:
			UserManager.Instance.nCreateMoney = 30;
			break;
		case 100:
			UserManager.Instance.nCreateMoney = 10000;
			break;
		case 200:
			UserManager.Instance.nCreateMoney = 20000;
			break;
		case 300:
			UserManager.Instance.nCreateMoney = 30000;
			break;
		case 500:
			UserManager.Instance.nCreateMoney = 50000;
			break;
		case 1000:
			UserManager.Instance.nCreateMoney = 100000;
			break;
		case 2000:
			UserManager.Instance.nCreateMoney = 200000;
			break;
		case 3000:
			UserManager.Instance.nCreateMoney = 300000;
			break;
		}
		requestJoinRoomData requestJoinRoomData = new requestJoinRoomData(_nRoomType, _nStakes, _str_uuid);
		fileLog.Get.Log("Start / RequestJoinRoom" + JsonUtility.ToJson(requestJoinRoomData));
		Debug.Log("Start / RequestJoinRoom" + JsonUtility.ToJson(requestJoinRoomData));
		// No reply handler is subscribed here. The outcome arrives as the ntJoinRoom push event or
		// as a responseError.
		m_Socket.Emit("requestJoinRoom", new JSONObject(JsonUtility.ToJson(requestJoinRoomData)));
	}

	public void RequestRoomList()
	{
		Debug.Log("Start / RequestRoomList");
		fileLog.Get.Log("Start / RequestRoomList");
		requestRoomListData requestRoomListData = new requestRoomListData(GlobalStaticData.roomtype);
		m_Socket.Emit("requestRoomList", new JSONObject(JsonUtility.ToJson(requestRoomListData)));
		// The reply handler only logs the room list and then removes itself.
		m_Socket.On("responseRoomList", callbackResponseRoomList);
	}

	public void RequestUserList()
	{
		// Unlike most requests here, this one subscribes the reply before it emits.
		m_Socket.On("responseUserList", callbackResponseUserList);
		Debug.Log("Start / RequestUserList");
		fileLog.Get.Log("Start / RequestUserList");
		m_Socket.Emit("requestUserList");
	}

	public void RequestCoffersDeposit(long _nAmount)
	{
		Debug.Log("Start / RequestCoffersDeposit" + _nAmount);
		fileLog.Get.Log("Start / RequestCoffersDeposit" + _nAmount);
		requestCoffersDepositData requestCoffersDepositData = new requestCoffersDepositData(_nAmount);
		// The reply is handled by callbackResponseCoffersDeposit, which is subscribed in Start.
		// Too large an amount comes back as FAIL_SHORTAGE_GAME_MONEY.
		m_Socket.Emit("requestCoffersDeposit", new JSONObject(JsonUtility.ToJson(requestCoffersDepositData)));
	}

	public void RequestCoffersWithDraw(long _nAmount)
	{
		Debug.Log("Start / RequestCoffersWithDraw" + _nAmount);
		fileLog.Get.Log("Start / RequestCoffersWithDraw" + _nAmount);
		requestCoffersWithDrawData requestCoffersWithDrawData = new requestCoffersWithDrawData(_nAmount);
		// Too large a withdrawal comes back as FAIL_SHORTAGE_COFFERS in callbackResponseError.
		m_Socket.Emit("requestCoffersWithDraw", new JSONObject(JsonUtility.ToJson(requestCoffersWithDrawData)));
	}

	public void RequestUseReward(long _nAmount)
	{
		fileLog.Get.Log("Start / RequestUseReward : " + _nAmount);
		Debug.Log("Start / RequestUseReward : " + _nAmount);
		requestUseRewardData requestUseRewardData = new requestUseRewardData(_nAmount);
		m_Socket.Emit("requestUseReward", new JSONObject(JsonUtility.ToJson(requestUseRewardData)));
		// The one-shot reply handler compares the new money with the stored money to show how much
		// was gained.
		m_Socket.On("responseUseReward", callbackResponseUseReward);
	}

	public void RequestExit()
	{
		fileLog.Get.Log("RequestExit");
		m_Socket.Emit("requestExit");
	}

	public void RequestConnectCoffer(string _szPW)
	{
		Debug.Log("requestConnectCoffer");
		fileLog.Get.Log("requestConnectCoffer");
		requestConnectCofferData requestConnectCofferData = new requestConnectCofferData(_szPW);
		m_Socket.Emit("requestConnectCoffer", new JSONObject(JsonUtility.ToJson(requestConnectCofferData)));
		// A wrong password never reaches this reply handler. callbackResponseError removes the
		// subscription in that case.
		m_Socket.On("responseConnectCoffer", callbackResponseConnectCoffer);
	}

	private void callbackResponseError(SocketIOEvent e)
	{
		Debug.Log("Socket : responseError : " + e.data.Print());
		responseErrorData responseErrorData = JsonUtility.FromJson<responseErrorData>(e.data.Print());
		fileLog.Get.Log("Socket : responseError : " + e.data.Print());
		// The checks are separate if statements rather than else-ifs, and each compares ret_code
		// with one retCode value.
		if (responseErrorData.ret_code == (int)retCode.FAIL_JOIN_ROOM)
		{
			// Creates a room with the stakes and money saved by the last RequestJoinRoom, then
			// copies those stakes into RoomManager.
			RequestCreateRoom("", UserManager.Instance.nCreateStakes, UserManager.Instance.nCreateMoney);
			RoomManager.Instance.n_stakes = UserManager.Instance.nCreateStakes;
		}
		if (responseErrorData.ret_code == (int)retCode.FAIL_USER_NOT_MONEY)
		{
			Instantiate(popupNotMoney, new Vector2(0f, 0f), Quaternion.identity);
		}
		if (responseErrorData.ret_code == (int)retCode.FAIL_NOT_MATCH_COFFER_PASSWORD)
		{
			// No responseConnectCoffer will follow this error, so the subscription added by
			// RequestConnectCoffer is removed here.
			removeSocket("responseConnectCoffer", callbackResponseConnectCoffer);
			GameManager.Instance.ObjLobby.ShowMessage("금고 비번이 틀립니다.");
		}
		if (responseErrorData.ret_code == (int)retCode.FAIL_SHORTAGE_GAME_MONEY)
		{
			GameManager.Instance.ObjLobby.ShowMessage("입금 하려는 금액이 게임 머니보다 많습니다.");
		}
		if (responseErrorData.ret_code == (int)retCode.FAIL_SHORTAGE_COFFERS)
		{
			GameManager.Instance.ObjLobby.ShowMessage("출금 하려는 금액이 금고 머니보다 많습니다.");
		}
		if (responseErrorData.ret_code == (int)retCode.CHECK_SERVER)
		{
			// The CHECK_SERVER code quits the application.
			Application.Quit();
		}
	}

	private void callbackResponseSocketLogin(SocketIOEvent e)
	{
		fileLog.Get.Log("Socket : responseSocketLogin : " + e.data.Print());
		Debug.Log("Socket : responseSocketLogin : " + e.data.Print());
		responseSocketLoginData data = JsonUtility.FromJson<responseSocketLoginData>(e.data.Print());
		// The handler removes itself first, so later login responses are ignored once those two
		// frames have passed.
		removeSocket("responseSocketLogin", callbackResponseSocketLogin);
		UserManager.Instance.n_id = data.n_id;
		UserManager.Instance.str_userid = data.str_userid;
		UserManager.Instance.str_nickname = data.str_nickname;
		UserManager.Instance.n_level = data.n_level;
		UserManager.Instance.n_star_level = data.n_star_level;
		UserManager.Instance.n_sex = data.n_sex;
		UserManager.Instance.n_win = data.n_win;
		UserManager.Instance.n_lose = data.n_lose;
		UserManager.Instance.n_coffers = data.n_coffers;
		UserManager.Instance.n_money = data.n_money;
		UserManager.Instance.n_reward = data.n_reward;
		UserManager.Instance.f_key_gauge = data.f_key_gauge;
		UserManager.Instance.f_star_gauge = data.f_star_gauge;
		UserManager.Instance.f_bell_gauge = data.f_bell_gauge;
		UserManager.Instance.n_avata = data.n_avata;
		UserManager.Instance.n_bell_count = data.n_bell_count;
		UserManager.Instance.b_is_take_key = data.b_is_take_key;
		// Clone copies the array itself, so UserManager does not share the array object with the
		// parsed response.
		UserManager.Instance.array_level_data = (responseSocketLoginData.levelData[])data.array_level_data.Clone();
		// The user is marked ready and the scene objects are set up before the follow-up requests
		// are sent.
		UserManager.Instance.bIsReady = true;
		GameManager.Instance.SettingObject();
		// The user list request is sent first. The jackpot reset handler is then subscribed before
		// the jackpot money request is emitted.
		RequestUserList();
		m_Socket.On("ntJackpotReset", callbackntJackpotReset);
		RequestJackpotMoney();
	}

	private void callbackresponseCreateRoom(SocketIOEvent e)
	{
		fileLog.Get.Log("Socket : responseCreateRoom = " + e.data.Print());
		Debug.Log("Socket : callbackresponseCreateRoom : " + e.data.Print());
		responseCreateRoomData data = JsonUtility.FromJson<responseCreateRoomData>(e.data.Print());
		// The room fields come from the create response, and their names differ from the
		// ntJoinRoom fields.
		RoomManager.Instance.str_uuid = data.uuid;
		RoomManager.Instance.n_stakes = data.stakes;
		RoomManager.Instance.n_admission_game_money = data.admission_game_money;
		RoomManager.Instance.str_name = data.name;
		RoomManager.Instance.n_room_type = data.room_type;
		// Resets the game and switches to it, shows the practice button and hides the first-turn
		// selection, because the creator starts alone.
		GameManager.Instance.ObjGame.Init(false);
		GameManager.Instance.GoGame();
		GameManager.Instance.ObjGame.ShowButtonPractics(true);
		GameManager.Instance.ObjGame.ShowFirstSelect(false);
		removeSocket("responseCreateRoom", callbackresponseCreateRoom);
	}

	private void callbackntJoinRoom(SocketIOEvent e)
	{
		fileLog.Get.Log("Socket : ntJoinRoom = " + e.data.Print());
		ntJoinRoomData data = JsonUtility.FromJson<ntJoinRoomData>(e.data.Print());
		Debug.Log("Socket : callbackntJoinRoom : " + e.data);
		// The game is reset before any room or user data is written. The view switches to the game
		// only when UserManager reports the lobby.
		GameManager.Instance.ObjGame.Init(false);
		if (UserManager.Instance.isLobby)
		{
			GameManager.Instance.GoGame();
		}
		GameManager.Instance.ObjGame.ShowButtonPractics(false);
		SoundManager.Instance.PlaySE(SoundManager.SE.enter);
		// The first-turn selection is shown only for these level pairs, checked on entries 0 and
		// 1: (20,1), (1,1) and (1,20). For example, levels 1 and 20 show it, while levels 5 and 1
		// do not.
		if ((data.userList[0].n_level == 20 && data.userList[1].n_level == 1) || (data.userList[0].n_level == 1 && data.userList[1].n_level == 1) || (data.userList[0].n_level == 1 && data.userList[1].n_level == 20))
		{
			GameManager.Instance.ObjGame.ShowFirstSelect(true);
		}
		GameManager.Instance.ObjGame.DestroyPopup();
		GameManager.Instance.ObjGame.bNewUserJoin = true;
		GameManager.Instance.ObjGame.StopAction();
		RoomManager.Instance.str_uuid = data.str_uuid;
		RoomManager.Instance.n_room_type = data.n_room_type;
		RoomManager.Instance.str_name = data.str_name;
		RoomManager.Instance.n_stakes = data.n_stakes;
		RoomManager.Instance.n_state = data.n_state;
		RoomManager.Instance.n_admission_game_money = data.n_admission_game_money;
		RoomManager.Instance.n_mission_data = data.n_mission_data;
		RoomManager.Instance.n_mission_multiple = data.n_mission_multiple;
		// Cloned and first-row-only handling is the same as in callbackntNewCardInfo.
		RoomManager.Instance.array_floor_cards = (string[])data.array_floor_cards.Clone();
		RoomManager.Instance.array_floor_bonus_cards = (string[])data.array_floor_bonus_cards.Clone();
		if (data.array_floor_chong_tong_cards.Length != 0)
		{
			RoomManager.Instance.array_floor_chong_tong_cards = data.array_floor_chong_tong_cards[0];
		}
		else
		{
			RoomManager.Instance.array_floor_chong_tong_cards = null;
		}
		for (int i = 0; i < data.userList.Length; i++)
		{
			// For the local user, both myData and UserManager's profile fields are filled.
			// continue skips the opponent code that follows.
			if (UserManager.Instance.n_id == data.userList[i].n_id)
			{
				GameManager.Instance.ObjGame.myData.str_user_id = data.userList[i].str_user_id;
				GameManager.Instance.ObjGame.myData.n_id = data.userList[i].n_id;
				GameManager.Instance.ObjGame.myData.str_nickname = data.userList[i].str_nickname;
				GameManager.Instance.ObjGame.myData.n_avata = data.userList[i].n_avata;
				GameManager.Instance.ObjGame.myData.n_level = data.userList[i].n_level;
				GameManager.Instance.ObjGame.myData.n_star_level = data.userList[i].n_star_level;
				GameManager.Instance.ObjGame.myData.f_star_gauge = data.userList[i].f_star_gauge;
				GameManager.Instance.ObjGame.myData.n_money = data.userList[i].n_money;
				GameManager.Instance.ObjGame.myData.n_state = data.userList[i].n_state;
				GameManager.Instance.ObjGame.myData.b_is_first = data.userList[i].b_is_first;
				GameManager.Instance.ObjGame.myData.str_select_card_id = data.userList[i].str_select_card_id;
				GameManager.Instance.ObjGame.myData.array_holding_cards.Clear();
				GameManager.Instance.ObjGame.myData.SetCardID(data.userList[i].array_holding_cards);
				UserManager.Instance.n_id = data.userList[i].n_id;
				UserManager.Instance.str_userid = data.userList[i].str_user_id;
				UserManager.Instance.str_nickname = data.userList[i].str_nickname;
				UserManager.Instance.n_level = data.userList[i].n_level;
				UserManager.Instance.n_star_level = data.userList[i].n_star_level;
				UserManager.Instance.n_money = data.userList[i].n_money;
				UserManager.Instance.f_star_gauge = data.userList[i].f_star_gauge;
				UserManager.Instance.n_avata = data.userList[i].n_avata;
				continue;
			}
			// Each user other than the local one gets a new UserData, so if there are several, the
			// last one becomes enemyData.
			GameManager.Instance.ObjGame.enemyData = new UserData();
			GameManager.Instance.ObjGame.enemyData.str_user_id = data.userList[i].str_user_id;
			GameManager.Instance.ObjGame.enemyData.n_id = data.userList[i].n_id;
			GameManager.Instance.ObjGame.enemyData.str_nickname = data.userList[i].str_nickname;
			GameManager.Instance.ObjGame.enemyData.n_avata = data.userList[i].n_avata;
			GameManager.Instance.ObjGame.enemyData.n_level = data.userList[i].n_level;
			GameManager.Instance.ObjGame.enemyData.n_star_level = data.userList[i].n_star_level;
			GameManager.Instance.ObjGame.enemyData.f_star_gauge = data.userList[i].f_star_gauge;
			GameManager.Instance.ObjGame.enemyData.n_money = data.userList[i].n_money;
			GameManager.Instance.ObjGame.enemyData.n_state = data.userList[i].n_state;
			GameManager.Instance.ObjGame.enemyData.b_is_first = data.userList[i].b_is_first;
			GameManager.Instance.ObjGame.enemyData.str_select_card_id = data.userList[i].str_select_card_id;
			GameManager.Instance.ObjGame.enemyData.array_holding_cards.Clear();
			GameManager.Instance.ObjGame.enemyData.SetCardID(data.userList[i].array_holding_cards);
			// Announces each arriving opponent in the chat. textChat must be non-null here,
			// because unlike other handlers this one does not check.
			GameManager.Instance.ObjGame.textChat.AddMessage("※ " + data.userList[i].str_nickname + "님이 방에 입장하셨습니다.");
		}
		// StartGame is called once for each user whose n_level is 10, so it runs twice when both
		// users have that level.
		for (int j = 0; j < data.userList.Length; j++)
		{
			if (data.userList[j].n_level == 10)
			{
				GameManager.Instance.ObjGame.StartGame();
			}
		}
	}

	private void callbackResponseUserList(SocketIOEvent e)
	{
		Debug.Log("Socket : callbackResponseUserList : " + e.data.Print());
		responseUserListData data = JsonUtility.FromJson<responseUserListData>(e.data.Print());
		// Hands the whole list to the lobby object and then removes the one-shot subscription.
		GameManager.Instance.ObjLobby.SetUser(data);
		removeSocket("responseUserList", callbackResponseUserList);
	}

	private void callbackResponseRoomList(SocketIOEvent e)
	{
		fileLog.Get.Log("Socket : responseRoomList = " + e.data.Print());
		Debug.Log("Socket : callbackResponseRoomList : " + e.data.Print());
		removeSocket("responseRoomList", callbackResponseRoomList);
	}

	private void callbackResponseCoffersDeposit(SocketIOEvent e)
	{
		fileLog.Get.Log("Socket : responseCoffersDeposit = " + e.data.Print());
		Debug.Log("Socket : callbackResponseCoffersDeposit : " + e.data.Print());
		responseCoffersDepositData data = JsonUtility.FromJson<responseCoffersDepositData>(e.data.Print());
		// The popup message gets the amount, and then UserManager's money and coffers take the
		// server totals.
		GameManager.Instance.ObjLobby.ShowPopupSafeDepositMessage(data.n_amount);
		UserManager.Instance.n_money = data.mem_money;
		UserManager.Instance.n_coffers = data.mem_coffers;
		// GameObject.Find returns only an active object named PopupSafe, so that popup must be
		// open when this reply arrives.
		GameObject.Find("PopupSafe").GetComponent<PopupSafe>().SetMoneyText();
	}

	private void callbackResponseCoffersWithDraw(SocketIOEvent e)
	{
		fileLog.Get.Log("Socket : responseCoffersWithDraw = " + e.data.Print());
		Debug.Log("Socket : callbackResponseCoffersWithDraw : " + e.data.Print());
		responseCoffersWithDrawData data = JsonUtility.FromJson<responseCoffersWithDrawData>(e.data.Print());
		GameManager.Instance.ObjLobby.ShowPopupSafeWithDrawMessage(data.n_amount);
		UserManager.Instance.n_money = data.mem_money;
		UserManager.Instance.n_coffers = data.mem_coffers;
		GameObject.Find("PopupSafe").GetComponent<PopupSafe>().SetMoneyText();
	}

	private void callbackResponseUseReward(SocketIOEvent e)
	{
		fileLog.Get.Log("Socket : responseUseReward = " + e.data.Print());
		Debug.Log("Socket : callbackResponseUseReward : " + e.data.Print());
		responseUseRewardData data = JsonUtility.FromJson<responseUseRewardData>(e.data.Print());
		// The gain is worked out before n_money is overwritten. For example, 1000 stored and 1500
		// returned shows 500 together with 1500.
		GameManager.Instance.ObjLobby.ShowPopupRewardMessage(data.mem_money - UserManager.Instance.n_money, data.mem_money);
		UserManager.Instance.n_money = data.mem_money;
		UserManager.Instance.n_reward = data.mem_reward;
		removeSocket("responseUseReward", callbackResponseUseReward);
	}

	private void callbackBroadCastCreateRoom(SocketIOEvent e)
	{
		broadCastCreateRoomData broadCastCreateRoomData = JsonUtility.FromJson<broadCastCreateRoomData>(e.data.Print());
	}

	private void callbackBroadCastJackPotMoney(SocketIOEvent e)
	{
		Debug.Log("Socket : callbackBroadCastJackPotMoney : " + e.data.Print());
	}

	private void callbackBroadCastNotice(SocketIOEvent e)
	{
		fileLog.Get.Log("Socket : BroadCastNotice = " + e.data.Print());
		Debug.Log("Socket : callbackBroadCastNotice : " + e.data.Print());
		// Only the message text is kept, in a global that is read outside this class.
		GlobalStaticData.NOTICE_TEXT = JsonUtility.FromJson<broadCastNoticeData>(e.data.Print()).message;
	}

	private void callbackResponseConnectCoffer(SocketIOEvent e)
	{
		fileLog.Get.Log("Socket : responseConnectCoffer = " + e.data.Print());
		Debug.Log("Socket : callbackResponseConnectCoffer : " + e.data.Print());
		responseConnectCofferData data = JsonUtility.FromJson<responseConnectCofferData>(e.data.Print());
		UserManager.Instance.n_coffers = data.mem_coffers;
		UserManager.Instance.n_money = data.mem_money;
		// The safe opens only after both balances have been updated from the response.
		GameManager.Instance.ObjLobby.ShowSafe();
		removeSocket("responseConnectCoffer", callbackResponseConnectCoffer);
	}

	private void callbackResponseDisconnectCoffer(SocketIOEvent e)
	{
		Debug.Log("Socket : callbackResponseDisconnectCoffer : " + e.data.Print());
	}

	public void RequestGetJackpot(int _ntype)
	{
		fileLog.Get.Log("requestGetJackpot = _ntype" + _ntype);
		Debug.Log("requestGetJackpot");
		requestGetJackpotData requestGetJackpotData = new requestGetJackpotData(_ntype);
		m_Socket.Emit("requestGetJackpot", new JSONObject(JsonUtility.ToJson(requestGetJackpotData)));
		// One-shot reply. n_type 0 and 1 are answered by separate branches in the handler.
		m_Socket.On("responseGetJackpot", callbackResponseGetJackpot);
	}

	private void callbackResponseGetJackpot(SocketIOEvent e)
	{
		fileLog.Get.Log("Socket : responseGetJackpot = " + e.data.Print());
		Debug.Log("Socket : responseGetJackpot : " + e.data.Print());
		responseGetJackpotData data = JsonUtility.FromJson<responseGetJackpotData>(e.data.Print());
		// Money is updated for every n_type, including values that match neither branch.
		UserManager.Instance.n_money = data.big_money;
		if (data.n_type == 0)
		{
			// Type 0 uses up one bell, takes the new bell gauge and plays the bell animation with
			// the amount taken.
			UserManager.Instance.n_bell_count--;
			UserManager.Instance.f_bell_gauge = data.f_bell_gauge;
			GameManager.Instance.ObjLobby.ShowAnimationBell(data.n_take_money);
		}
		else if (data.n_type == 1)
		{
			// Type 1 sets b_is_take_key to 0, takes the new key gauge and plays the key animation.
			UserManager.Instance.b_is_take_key = 0;
			UserManager.Instance.f_key_gauge = data.f_key_gauge;
			GameManager.Instance.ObjLobby.ShowAnimationKey(data.n_take_money);
		}
		removeSocket("responseGetJackpot", callbackResponseGetJackpot);
	}

	private void callbackntLevelUpJackpot(SocketIOEvent e)
	{
	}

	public void RequestPractice()
	{
		fileLog.Get.Log("RequestPractice = ");
		Debug.Log("Socket : requestPractice");
		m_Socket.Emit("requestPractice");
	}

	private void callbackbroadCastPracticeInfo(SocketIOEvent e)
	{
		fileLog.Get.Log("Socket : callbackbroadCastPracticeInfo = " + e.data.Print());
		Debug.Log("Socket : callbackbroadCastPracticeInfo");
		// Users whose n_level is not 10 stop here. The other path only logs one more line.
		if (UserManager.Instance.n_level != 10)
		{
			return;
		}
		Debug.Log("Socket : callbackbroadCastPracticeInfo Next");
	}

	public void RequestJackpotMoney()
	{
		// Sends no payload and subscribes nothing. The ntJackpotReset handler is subscribed by the
		// login response before this is called.
		m_Socket.Emit("requestJackpotMoney");
	}

	public void callbackntJackpotReset(SocketIOEvent e)
	{
		fileLog.Get.Log("Socket : callbackntJackpotReset = " + e.data.Print());
		Debug.Log("Socket : callbackntJackpotReset : " + e.data.Print());
		ntJackpotResetData data = JsonUtility.FromJson<ntJackpotResetData>(e.data.Print());
		// Taken together, the conditions add a line only when the name is not the fixed name
		// string and the amount is non-zero. For example, any other name with 5000 is added, while
		// that fixed name or an amount of 0 is skipped.
		if (data.str_jackpot_user_name != "컴퓨터" && (data.n_jackpot_money != 0 || !(data.str_jackpot_user_name == "")) && data.n_jackpot_money != 0)
		{
			JackpotManager.Instance.AddText(data.str_jackpot_user_name, data.n_jackpot_money);
		}
		if (!callbackntJackpotResetFirst)
		{
			callbackntJackpotResetFirst = true;
		}
	}

	public void requestCoffersLog()
	{
		fileLog.Get.Log("requestCoffersLog = ");
		Debug.Log("requestCoffersLog");
		m_Socket.Emit("requestCoffersLog");
		// Subscribed after the emit. The handler passes the log to the open PopupSafe and removes
		// itself.
		m_Socket.On("responseCoffersLog", responseCoffersLog);
	}

	public void responseCoffersLog(SocketIOEvent e)
	{
		fileLog.Get.Log("Socket : responseCoffersLog = " + e.data.Print());
		Debug.Log("Socket : responseCoffersLog : " + e.data.Print());
		responseCoffersLogData data = JsonUtility.FromJson<responseCoffersLogData>(e.data.Print());
		// As with the coffers replies, PopupSafe must be an active object in the scene when the
		// log arrives.
		GameObject.Find("PopupSafe").GetComponent<PopupSafe>().SetLog(data);
		removeSocket("responseCoffersLog", responseCoffersLog);
	}

	public void requestRewardLog()
	{
		fileLog.Get.Log("requestRewardLog = ");
		Debug.Log("requestRewardLog");
		m_Socket.Emit("requestRewardLog");
		m_Socket.On("responseRewardLog", responseRewardLog);
	}

	public void responseRewardLog(SocketIOEvent e)
	{
		fileLog.Get.Log("Socket : responseRewardLog = " + e.data.Print());
		Debug.Log("Socket : responseRewardLog : " + e.data.Print());
		responseRewardLogData data = JsonUtility.FromJson<responseRewardLogData>(e.data.Print());
		// PopupReward must be active for Find to return it.
		GameObject.Find("PopupReward").GetComponent<PopupReward>().SetLog(data);
		removeSocket("responseRewardLog", responseRewardLog);
	}

	public void callbackntPushGameMoney(SocketIOEvent e)
	{
		fileLog.Get.Log("Socket : ntPushGameMoney = " + e.data.Print());
		Debug.Log("Socket : ntPushGameMoney : " + e.data.Print());
		ntPushGameMoneyData data = JsonUtility.FromJson<ntPushGameMoneyData>(e.data.Print());
		// Each target is checked for null on its own, so the money is still copied to UserManager
		// when myData is missing.
		if (GameManager.Instance.ObjGame.myData != null)
		{
			GameManager.Instance.ObjGame.myData.n_money = data.n_game_money;
		}
		if (UserManager.Instance != null)
		{
			UserManager.Instance.n_money = data.n_game_money;
		}
	}

	public void callbackntCheckServer(SocketIOEvent e)
	{
		fileLog.Get.Log("Socket : ntCheckServer = " + e.data.Print());
		Debug.Log("Socket : callbackntCheckServer : " + e.data.Print());
		ntCheckServerData data = JsonUtility.FromJson<ntCheckServerData>(e.data.Print());
		// Only the remaining time from the event is passed to GameManager's server check popup.
		GameManager.Instance.PopupCheckServer(data.dt_remain_time);
	}
}
