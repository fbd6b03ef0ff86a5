/*
 * Runs the client side of a two-player card round. It resets the board, animates the opening deal,
 * turns hand-card clicks into bet requests, and replays each turn the server reports as animation
 * before passing the turn on. Server replies are stored in the nt* fields, either directly or
 * through the setters. The coroutines poll those fields each frame, so routineStartGame and
 * routineAction only move past a wait once the matching field is non-null. Update fires the
 * actionTimeOver hook when my timer runs out, and each step that asks for a choice installs its
 * default answer there. Init, InitServerData and StartAction null the reply fields, so a stale
 * reply cannot release a later wait.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SocketData.Ingame;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// A MonoBehaviour, so the flow coroutines, Update and the Instantiate/Destroy calls all run on the
/// scene object that holds this component. Almost all game progress lives in two coroutines. The
/// rest of the class sets flags, builds popups, and sends requests through SocketManager.Instance.
/// </summary>
public class Game : MonoBehaviour
{
    #region :: Variable
    public TextChat                 textChat;               // 채팅 텍스트
    public TextDebug                textDebug;              // 디버그용 채팅 텍스트
    public GameObject               objButtonPractics;      // 연습하기 버튼 오브젝트
    public ObjectMission            objMission;             // 미션 오브젝트
    public CardBack                 objCardBack;            // 더미패
    public ObjectFieldList          objFieldList;           // 바닥 패 리스트
    /// <summary>
    /// Created when the component is built, so its id, nickname and first-player flag can be read
    /// before any container is bound. StartGame later attaches the hand list and captured-card list
    /// found in the scene.
    /// </summary>
    [SerializeField]
    public UserData                 myData = new UserData();           // 나 자신 정보
    [SerializeField]
    public UserData                 enemyData;              // 상대 정보
    public GameObject               objMyTurnBar;           // 내 턴일 때 활성화 되는 바
    public GameObject               objEnemyTurnBar;        // 적 턴일 때 활성화 되는 바
    public GameObject               objMyFirstTurn;         // 선일때 활성화 되는 내 표시
    public GameObject               objEnemyFirstTurn;      // 적이 선일때 활성화 되는 적 표시
    public GameObject[]             Go;                     // 나타나는 Go 버튼
    public GameObject               Nagariicon;             // 나가리 아이콘

    [HideInInspector]   public RoomState     eRoomState;           // 현재 방 상태
    [HideInInspector]   public GameState     eGameState;           // 현재 게임 상태

    public ObjectEffect             parentEffect;           // 이펙트 들어가는 부모
    public GameObject               parentPopup;            // 팝업 들어가는 부모
    /// <summary>
    /// Moves Init → FirstSelect (ShowFirstSelect(true)) → Start (StartGame) → Game (end of
    /// routineStartGame). Init and ShowFirstSelect set it back to an earlier state.
    /// </summary>
    public enum RoomState
    {
        Init,                   // 초기화 상태
        FirstSelect,            // 선 정하기 상태
        Start,                  // 시작 상태
        Game,                   // 게임 진행중 상태
    }
    /// <summary>
    /// SelectingCard is the only state in which ButtonCard and the number-key shortcuts do
    /// anything. ButtonCard and routineAction switch to Action, and a finished round switches to
    /// Result.
    /// </summary>
    public enum GameState
    {
        Init,                   // 초기화 상태
        SelectingCard,          // 내 턴이고, 손에 카드중 낼 카드를 선택하는 상태
        Action,                 // 레이어들에게 손패중 낼 카드를 선택했을 때 할 카드 이벤트들이 일어나는 상태
        Result,                 // 승리함o, 승리함x
    }

    public ObjectTurnTimer          objMyTimer;             // 내 타이머
    public ObjectTurnTimer          objEnemyTimer;          // 적 타이머
    /// <summary>
    /// Kept so Init can stop a pending two-second room-move wait when the board is reset
    /// mid-countdown.
    /// </summary>
    public Coroutine                coroutineMoveRoom;      // 룸무브 코루틴
    /// <summary>
    /// Kept so Init can stop a pending result-end request. It is started both by the special-end
    /// win path in routineStartGame and by the round-end path in routineAction.
    /// </summary>
    public Coroutine                coroutineGameResultEnd; // 게임 끝

    /// <summary>
    /// Each reply field from here down is null until the matching server reply is stored. The flow
    /// coroutines spin on these with yield return null, so a field that never arrives stalls the
    /// flow at that wait indefinitely.
    /// </summary>
    public ntCardBetData            gameCardBetData;        // 받은 카드베팅 정보
    public ntAnimationData          gameAnimationData;      // 카드 베팅시 나오는 패의 정보
    /// <summary>
    /// Private; written only by SetGameCardBetResultData and cleared by Init and InitServerData.
    /// routineAction waits on it after any floor or bet-card choice has been resolved.
    /// </summary>
    ntCardBetResultData             gameCardBetResultData;  // 받은 카드베팅 결과 정보

    public ntTakeBetCardSelectData  gameTakeBetCardSelectData;      // 카드베팅이 가져간 카드 중에 선택한 카드 정보
    public ntSelectBetCardData      gameSelectBetCard;              // 서버에서 받는 가져간 카드중에 선택한 카드 정보

    public ntTakeFloorCardSelectData gameTakeFloorCardSelectData;   // 받은 바닥 카드에서 값을 가져가면 일어날 이벤트 정보들
    public ntSelectFloorCardData    gameSelectFloorCardData;        // 바닥 패중에서 여러가지 값을 가져갈 수 있을때 선택한 카드 정보

    public ntMoveNineData           gameMoveNineData;               // 9 옮기기 선택 정보
    public ntGoData                 gameGoData;                     // 고 정보
    public ntGameResultData         gameResultData;                 // 받은 게임 끝났을 때 결과 정보
    /// <summary>
    /// Private; written by SetChoTonGameEndData. routineStartGame checks it once, after the deal,
    /// to decide whether the go/stop popup flow runs.
    /// </summary>
    ntChonTongGameEndData           gameChonTongGameEndData;        // 받은 총통 선언 정보
    public ntChongTongGoData        gameChongTongGoData;            // 총통 고 정보
    /// <summary>
    /// Read by routineAction after the turn's animations. When present with at least two user
    /// entries, it updates balances, gauges and star levels, and adds a chat line.
    /// </summary>
    [HideInInspector]
    public ntUpdateGameMoneyData    gameUpdateGameMoney;            // 잭팟, 보너스포인트 정보
    /// <summary>
    /// Only tested for null. routineAction sends the end-of-turn request and then waits here before
    /// handing the turn to the next side.
    /// </summary>
    public ntEndTurn                ntEndTurn;                      // EndTurn 서버에서 올 때 체크

    public UpdaterDisplay           updaterDisplay;         // 화면에 뜨는 점수, 고, 흔들기, 폭탄, 와일드카드 정보
    /// <summary>
    /// Seeded from myData.b_is_first when the deal starts, and flipped after each EndTurn reply
    /// unless the turn's take types include SpecialDestroyAult. ButtonCard ignores clicks while it
    /// is false.
    /// </summary>
    [HideInInspector]   public bool  bMyTurn;                // 나의 턴인가
    /// <summary>
    /// While true, Update invokes actionTimeOver every frame as if my timer had run out.
    /// ShowFirstSelect clears it on both show and hide.
    /// </summary>
    [HideInInspector]   public bool  bNewUserJoin;           // 새로운 사람이 들어왔는가
    /// <summary>
    /// Polled and consumed by Update. When it is raised, enemyData is dropped and the board goes
    /// back to the practice-button state.
    /// </summary>
    [HideInInspector]   public bool  bEnemyGameOut;          // 상대방이 나갔는가
    [HideInInspector]   public bool  bMyUserOut;             // 내가 나갔는가
    [HideInInspector]   public bool  bMoveRoom;              // Room무브시
    /// <summary>
    /// True after the plain game-out button is pressed; cleared by the game-out reservation button
    /// and by Init.
    /// </summary>
    [HideInInspector]   public bool  bRoomOut;               // 나가기시 true , 다른방 이동시는 false

    /// <summary>
    /// Set when the round cannot continue: a stop answer, a go reply that is not a go by the acting
    /// player, a hand list whose GetCount is 0 where a go would be offered, or a game-result reply.
    /// Once set, routineAction shows results and exits instead of requesting the next turn.
    /// </summary>
    bool            bIsGameEnd;         // 게임 끝!
    bool            bResultPopup;       // 결과 팝업창
    /// <summary>
    /// Gate for the win-result path. waitRoomMove sets it two seconds after starting, and
    /// routineAction spins on it before writing the winner line to chat. Init and StartGame reset
    /// it.
    /// </summary>
    private bool    GameEndResultRoomMove;

    /// <summary>
    /// A single slot holding the default action for when my timer runs out. Each step that asks me
    /// something overwrites it, and most answers null it. So only the most recently installed
    /// action can run, and it runs from Update, not from the coroutine.
    /// </summary>
    Action          actionTimeOver;     // 턴 끝났을 시 액션
    /// <summary>
    /// The running flow coroutine, either the deal or a turn. StartGame and StartAction overwrite
    /// it; StopAction and Init stop it. The result-timer coroutines are tracked separately.
    /// </summary>
    public Coroutine coroutineAction;

    [SerializeField]    GameObject      objGameOut;             // 게임 나가기 버튼
    [SerializeField]    GameObject      objGameOutReservation;  // 게임 나가기 예약 버튼
    [SerializeField]    GameObject      objRoomMove;            // 방 이동 버튼
    [SerializeField]    GameObject      objRoomMoveReservation; // 방 이동 예약 버튼
    [SerializeField]    GameObject      objSoundOn;             // 소리 켜기 버튼
    [SerializeField]    GameObject      objSoundOff;            // 소리 끄기 버튼
    [SerializeField]    TrashManager    objTrash;               // 그냥 놓은 패가 가는 곳
    public GameObject   Misslon;
    public bool         NoEv;                                   // 윈윈 애니메이션 생략
    [HideInInspector]   public FirstTurn objFirstTurn;          // 선 정하기 오브젝트
    /// <summary>
    /// Grows by Time.deltaTime in Update and is reset to zero by each accepted room button. A click
    /// is ignored until at least BUTTON_DELAY (0.02 s) has passed since the last accepted one. For
    /// example, two clicks 0.01 s apart let only the first through.
    /// </summary>
    float               ButtonDelayTimer;                       // 버튼 연타 방지 타이머
    const float         BUTTON_DELAY = 0.02f;
    #endregion



    #region :: Game Set Function
    // 받은 패 정보 셋팅
    public void SetGameCardBetResultData(ntCardBetResultData _gameCardBetResultData)
    {
        // Storing a non-null value here releases routineAction's wait for the bet result.
        gameCardBetResultData = _gameCardBetResultData;
    }

    // 뜯은 바닥패 중 선택한 패 선택
    public void SetgameTakeFloorCardSelectData(ntTakeFloorCardSelectData _gameTakeFloorCardSelectData)
    {
        // routineAction reads this once per turn, right after the bet-card choice. So it has to be
        // stored before that point for the floor-choice popup to appear on this turn.
        gameTakeFloorCardSelectData = _gameTakeFloorCardSelectData;
    }
    // 총통 정보 셋팅
    public void SetChoTonGameEndData(ntChonTongGameEndData _gameChonTongGameEndData)
    {
        // routineStartGame reads this once, after the whole deal has been animated. A value that
        // arrives later than that check does not trigger the go/stop popup for this round.
        gameChonTongGameEndData = _gameChonTongGameEndData;
    }
    #endregion

    private void Start()
    {
    }

    // 초기화
    public void Init(bool _bNagari = false)
    {
        // Brings the board back to a clean pre-round state. It may run while a turn or a result
        // countdown is in progress, so it stops those first.
        fileLog.Get.Log("Game.cs Init");

        // Stops the flow coroutine before anything is cleared, so a half-finished turn cannot keep
        // moving cards or reading the fields reset below.
        StopAction();
        // Pending end-of-round timers are stopped too. Otherwise one could still send the
        // result-end request, or open the room-move gate, after the reset.
        if (coroutineMoveRoom != null)
        {
            fileLog.Get.Log("Stop RoomMove coroutine!!!!!!!!!!!!!!!!");
            StopCoroutine(coroutineMoveRoom);
        }
        if (coroutineGameResultEnd != null)
        {
            fileLog.Get.Log("Stop GameResultEnd coroutine!!!!!!!!!!!!!!!!");
            StopCoroutine(coroutineGameResultEnd);

        }
        // Flags and the per-turn reply fields are cleared so every later wait blocks until fresh
        // data arrives. gameResultData, gameChongTongGoData and gameUpdateGameMoney are left for
        // StartGame and InitServerData to clear.
        NoEv = false;
        bEnemyGameOut = false;
        GameEndResultRoomMove = false;
        ButtonDelayTimer = 0;
        // Re-enables ButtonCard's immediate bet send for the next round.
        UserManager.Instance.bRequestBetDoubleCheck = false;
        eRoomState = RoomState.Init;
        eGameState = GameState.Init;
        ntEndTurn = null;
        gameCardBetData = null;
        gameCardBetResultData = null;
        gameTakeBetCardSelectData = null;
        gameSelectBetCard = null;
        gameTakeFloorCardSelectData = null;
        gameSelectFloorCardData = null;
        gameAnimationData = null;
        gameChonTongGameEndData = null;
        gameMoveNineData = null;
        gameGoData = null;

        // Popups go first. The nagari icon then follows the caller's flag: Init(true) leaves it
        // visible, and the default call hides it.
        DestroyPopup();
        Nagariicon.SetActive(_bNagari);
        
        // Hiding the first-turn selection also clears actionTimeOver and destroys the first-turn
        // object if one exists.
        GameManager.Instance.ObjGame.ShowFirstSelect(false);

        objMission.gameObject.SetActive(false);
        objMyTurnBar.SetActive(false);
        objEnemyTurnBar.SetActive(false);
        objMyFirstTurn.SetActive(false);
        objEnemyFirstTurn.SetActive(false);
        updaterDisplay.HideDisplay();
        updaterDisplay.SetMyDisplay(0,0,0,0);
        updaterDisplay.SetEnemyDisplay(0,0,0,0);

        // 게임 나가기버튼, 방이동 버튼 예약 바꾸기
        ChangeGameOutButton(false);
        // Both the game-out and room-move controls return to their plain (non-reservation)
        // buttons, and the leave flag is cleared.
        ChangeRoomMoveButton(false);
        ChangeGameOutButton(false);
        ChangeRoomMoveButton(false);
        bRoomOut = false;

        // 이펙트 부모 초기화
        parentEffect.Init();

        // 손패들 초기화
        if (GameObject.Find("ObjCard_My") != null)
        {
            // The hand and captured-card containers are looked up by scene name and each is reset
            // only if found. This lets Init run before those match objects exist.
            GameObject.Find("ObjCard_My").GetComponent<ObjectHandCardList>().Init();
            GameObject.Find("ObjCard_My").GetComponent<ObjectHandCardList>().HideArrowList();
        }
        if (GameObject.Find("ObjCard_Enemy") != null)
        {
            GameObject.Find("ObjCard_Enemy").GetComponent<ObjectHandCardList>().Init();
        }
        if (GameObject.Find("ObjCard_MyPoint") != null)
            GameObject.Find("ObjCard_MyPoint").GetComponent<ObjectPoint>().Init();
        if (GameObject.Find("ObjCard_EnemyPoint") != null)
            GameObject.Find("ObjCard_EnemyPoint").GetComponent<ObjectPoint>().Init();

        // 바닥패와 더미 패 초기화
        objFieldList.Init();
        objCardBack.Init();

        // 게임을 다시 시작했을 때 타이머 팝업창 끄기
        if (actionTimeOver == null)
            objMyTimer.EndTimer();
        objEnemyTimer.EndTimer();

        // 게임을 초기화할시에 나타나고 있던 족보를 없앰
        updaterDisplay.objMyWinType.Init();
        // Clears both hand-combination panels and the hover highlight on the four corner buttons,
        // so nothing from the last round stays shown.
        updaterDisplay.objEnemyWinType.Init();
        objRoomMove.GetComponent<MouseOverSprite>().Init();
        objGameOut.GetComponent<MouseOverSprite>().Init();
        objSoundOn.GetComponent<MouseOverSprite>().Init();
        objSoundOff.GetComponent<MouseOverSprite>().Init();

    }

    // 업데이트
    void Update()
    {
        // Asserted every frame while this component is active, so anything reading isLobby sees
        // the player as in a game.
        UserManager.Instance.isLobby = false;

        // Drives the click throttle used by the room buttons.
        ButtonDelayTimer += Time.deltaTime;

        // The opponent leaving is handled here, on the main thread. The flag is consumed, the
        // opponent data dropped, and the board reset to the practice-button state with first-turn
        // selection hidden.
        if (bEnemyGameOut)
        {
            bEnemyGameOut = false;
            enemyData = null;
            GameManager.Instance.ObjGame.Init();
            GameManager.Instance.ObjGame.ShowButtonPractics(true);
            GameManager.Instance.ObjGame.ShowFirstSelect(false);
        }

        // With no opponent seated, both combination panels are kept empty every frame.
        if (enemyData == null)
        {
            updaterDisplay.objMyWinType.Init();
            updaterDisplay.objEnemyWinType.Init();
        }

        // 선일 때 캐릭터 옆에 선 표시
        if (eGameState == GameState.SelectingCard)
        {
            // Turn bars and first-player markers show only while a card is being chosen. The
            // markers are only switched on here; Init is what hides them again.
            if (bMyTurn) { objMyTurnBar.SetActive(true); }
            else { objEnemyTurnBar.SetActive(true); }
            if (myData.b_is_first)
            { objMyFirstTurn.SetActive(true); }
            else { objEnemyFirstTurn.SetActive(true); }
        }
        else
        {
            objMyTurnBar.SetActive(false);
            objEnemyTurnBar.SetActive(false);
        }

        // 내 턴일 때
        if (objMyTimer.IsTimeOver() || bNewUserJoin)
        {
            // Runs each frame the condition holds. ButtonTimerOver and most popup defaults null
            // actionTimeOver themselves, so they act once.
            actionTimeOver?.Invoke();
        }

        //--------------Test Code---------

        // 손패 클릭
        if (eGameState == GameState.SelectingCard && bMyTurn)
        {
            // Number-key shortcut for hand slots: keys 1–9 choose slots 0–8 and key 0 chooses slot
            // 9. For example, pressing 3 calls ButtonCard(2). KeyCode.Alpha0 + i relies on the
            // digit key codes being consecutive, for both the top row and the keypad.
            for (int i = 0; i < 10; ++i)
            {
                if (Input.GetKeyDown(KeyCode.Alpha0 + i) || Input.GetKeyDown(KeyCode.Keypad0 + i))
                {
                    if(i == 0)
                    {
                        ButtonCard(9);
                        continue;
                    }
                    ButtonCard(i - 1);
                }
            }
        }
    }

    // 소리켜기
    public void ButtonSoundOn()
    {
        // The hover sprite is reset before the button is hidden, so it is not highlighted when
        // shown again. Then the two buttons swap visibility, so only the opposite toggle is
        // offered.
        objSoundOn.GetComponent<MouseOverSprite>().Init();
        SoundManager.Instance.SoundOn();
        objSoundOn.gameObject.SetActive(false);
        objSoundOff.gameObject.SetActive(true);
    }

    // 소리 끄기
    public void ButtonSoundOff()
    {
        objSoundOff.GetComponent<MouseOverSprite>().Init();
        SoundManager.Instance.SoundOff();
        objSoundOn.gameObject.SetActive(true);
        objSoundOff.gameObject.SetActive(false);
    }

    // 팝업창 삭제
    public void DestroyPopup()
    {
        // Destroys every child of the popup parent, walking from last to first. Popups parented
        // elsewhere are not touched, such as my shake popup, which is created under this object.
        // Unity's Destroy is deferred to the end of the frame.
        if (parentPopup.transform.childCount > 0)
        {
            fileLog.Get.Log("DestroyPopup() DestoryPopup");
            Debug.Log("popupcount : " + parentPopup.transform.childCount);
            for (int i = parentPopup.transform.childCount - 1; i >= 0; --i)
            {
                Debug.Log("name : " + parentPopup.transform.GetChild(i).gameObject);
                Destroy(parentPopup.transform.GetChild(i).gameObject);
            }
        }
    }

    // 연습하기 버튼 눌렀을 때, 연습하기 실행
    public void ButtonPractics()
    {
        // Only sends the practice request; nothing on the board changes here.
        SocketManager.Instance.RequestPractice();
    }

    // 연습하기 버튼 보여주기
    public void ShowButtonPractics(bool _bShow)
    {
        objButtonPractics.SetActive(_bShow);
        // Showing the button also clears both combination panels, since no round is in progress.
        if (_bShow)
        {
            updaterDisplay.objMyWinType.Init();
            updaterDisplay.objEnemyWinType.Init();
        }
    }


    // 선 정하기 시작
    public void ShowFirstSelect(bool _bShow)
    {
        bNewUserJoin = false; // 선 다시 정하기를 요청하면 bNewUserJoin 다시 체크

        // Showing spawns a fresh first-turn object from Resources under this transform, moves the
        // states to FirstSelect/Init, and zeroes both score displays. Hiding clears the timeout
        // hook and destroys the object if one exists.
        if (_bShow)
        {
            updaterDisplay.objMyWinType.Init();
            updaterDisplay.objEnemyWinType.Init();
            objFirstTurn = Instantiate(Resources.Load<GameObject>("Prefabs/Object/ObjFirstTurn"), transform).GetComponent<FirstTurn>();
            objFirstTurn.Init();
            eRoomState = RoomState.FirstSelect;
            eGameState = GameState.Init;
            updaterDisplay.HideDisplay();
            updaterDisplay.SetMyDisplay(0, 0, 0, 0);
            updaterDisplay.SetEnemyDisplay(0,0, 0, 0);

        }
        else
        {
            actionTimeOver = null;
            if (objFirstTurn != null)
            {
                objFirstTurn.Init();
                Destroy(objFirstTurn.gameObject);
            }
        }
    }

    // 게임 시작.
    // 2인 게임 기본 시작 함수
    // 바닥패 2장씩 깔아주고, 손패 2장씩 나눠주기
    public void StartGame()
    {
        // Clears the previous round's end replies, so the special-end check and the result waits
        // in routineStartGame start empty.
        gameResultData = null;
        gameChonTongGameEndData = null;
        gameChongTongGoData = null;
        GameEndResultRoomMove = false;

        // Binds the scene's hand and captured-card containers to both players. GameObject.Find
        // must succeed and enemyData must be set, so this is only valid with an opponent seated.
        eRoomState = RoomState.Start;
        //내 정보 셋팅
        myData.objHandCardList = GameObject.Find("ObjCard_My").GetComponent<ObjectHandCardList>();
        myData.objPoint = GameObject.Find("ObjCard_MyPoint").GetComponent<ObjectPoint>();

        // 적 정보 셋팅
        enemyData.objHandCardList = GameObject.Find("ObjCard_Enemy").GetComponent<ObjectHandCardList>();
        enemyData.objPoint = GameObject.Find("ObjCard_EnemyPoint").GetComponent<ObjectPoint>();

        // 게임 시작 코루틴
        coroutineAction = null;
        // Stored so Init and StopAction can stop the deal. The coroutine runs synchronously up to
        // its first yield before this assignment completes.
        coroutineAction = StartCoroutine(routineStartGame());
        bIsGameEnd = false;
    }

    // 데이터 값 모두 초기화
    public void InitServerData()
    {
        // Clears every reply slot, including the end-of-round ones Init leaves alone. A reply
        // stored before this call is lost, so it must run before the server answers the new turn;
        // StartAction calls it first.
        ntEndTurn = null;
        gameCardBetData = null;
        gameCardBetResultData = null;
        gameTakeBetCardSelectData = null;
        gameSelectBetCard = null;
        gameTakeFloorCardSelectData = null;                 // 여러장 흔들기 일때 바닥에 카드를 몇장 가져갈지 선택
        gameSelectFloorCardData = null;                     // 가져갈 카드 장수 몇장인지 최척한 정보
        gameAnimationData = null;
        gameMoveNineData = null;
        gameGoData = null;
        gameResultData = null;
        gameChonTongGameEndData = null;                     // 총통 상대가 언마하면!
        gameChongTongGoData = null;
        gameUpdateGameMoney = null;
    }

    /// <summary>
    /// 방 나가기버튼, 게임 나가기버튼, 방이동 버튼
    /// </summary>
    public void ButtonGameOut()
    {
        // Throttled like the other room buttons: too soon after the last accepted click, the press
        // is ignored.
        if(ButtonDelayTimer < BUTTON_DELAY)
        {
            return;
        }

        // true marks that the player asked to leave the game, as opposed to moving rooms.
        bRoomOut = true;
        Debug.Log("ButtonGameOut");
        ButtonDelayTimer = 0;
        SocketManager.Instance.RequestGameOut();
    }

    public void ButtonRoomMove()
    {
        if (ButtonDelayTimer < BUTTON_DELAY)
        {
            return;
        }

        Debug.Log("ButtonRoomMove");
        ButtonDelayTimer = 0;
        SocketManager.Instance.RequestMoveRoom();
        
    }
    /// <summary>
    /// Pressing the reservation button cancels a pending game-out request. It sends the cancel and
    /// clears the leave flag; it does not leave.
    /// </summary>
    public void ButtonGameOutReservation()
    {
        if (ButtonDelayTimer < BUTTON_DELAY)
        {
            return;
        }

        Debug.Log("ButtonGameOutReservation");
        bRoomOut = false;
        ButtonDelayTimer = 0;
        objGameOut.GetComponent<MouseOverSprite>().Init();
        SocketManager.Instance.requestCancelRvGameOut();
    }

    /// <summary>
    /// Pressing the room-move reservation button sends the cancel for a pending move. The hover
    /// sprite is reset first, as for the other buttons.
    /// </summary>
    public void ButtonRoomMoveReservation()
    {
        if (ButtonDelayTimer < BUTTON_DELAY)
        {
            return;
        }

        Debug.Log("ButtonRoomMoveReservation");
        ButtonDelayTimer = 0;
        objRoomMove.GetComponent<MouseOverSprite>().Init();
        SocketManager.Instance.requestCancelRvMoveOut();
    }

    /// <summary>
    /// Exactly one of the plain and reservation buttons is active: true shows the reservation
    /// button and hides the plain one.
    /// </summary>
    public void ChangeGameOutButton(bool _bReservation)
    {
        if (_bReservation)
        {
            objGameOut.SetActive(false);
            objGameOutReservation.SetActive(true);
        }
        else
        {
            objGameOut.SetActive(true);
            objGameOutReservation.SetActive(false);
        }

    }

    /// <summary>
    /// Same toggle as ChangeGameOutButton, for the room-move pair.
    /// </summary>
    public void ChangeRoomMoveButton(bool _bReservation)
    {
        if (_bReservation)
        {
            objRoomMove.SetActive(false);
            objRoomMoveReservation.SetActive(true);
        }
        else
        {
            objRoomMove.SetActive(true);
            objRoomMoveReservation.SetActive(false);
        }
    }

    /// <summary>
    /// Any non-zero turn value sets NoEv, which later suppresses the win-win reward animation in
    /// routineAction's result step. The prefab is chosen by turn type and a grade of 1–3; other
    /// grades play only the sound. For example, CurrentGame with grade 2 loads WinWinSilverCurrent
    /// under the popup parent, where DestroyPopup can remove it.
    /// </summary>
    public void ShowWinWinGame(int _nTurn, int _nGrade)
    {
        if(_nTurn != 0)
        {
            NoEv = true;
        }
        SoundManager.Instance.PlaySE(SoundManager.SE.eventOn);
        if (_nTurn == (int)WinWinTurnType.NextGame)
        {
            if (_nGrade == 1)
            {
                Instantiate(Resources.Load("Prefabs/Animation/WinWinBronzeNext"), parentPopup.transform);
            }
            else if (_nGrade == 2)
            {
                Instantiate(Resources.Load("Prefabs/Animation/WinWinSilverNext"), parentPopup.transform);
            }
            else if (_nGrade == 3)
            {
                Instantiate(Resources.Load("Prefabs/Animation/WinWinGoldNext"), parentPopup.transform);
            }
        }
        else if(_nTurn == (int)WinWinTurnType.CurrentGame)
        {
            if (_nGrade == 1)
            {
                Instantiate(Resources.Load("Prefabs/Animation/WinWinBronzeCurrent"), parentPopup.transform);
            }
            else if (_nGrade == 2)
            {
                Instantiate(Resources.Load("Prefabs/Animation/WinWinSilverCurrent"), parentPopup.transform);
            }
            else if (_nGrade == 3)
            {
                Instantiate(Resources.Load("Prefabs/Animation/WinWinGoldCurrent"), parentPopup.transform);
            }
        }
    }

    #region :: Game Coroutine

    // 실전 시작
    IEnumerator routineStartGame()
    {
        //선잡기 보여줌
        if (enemyData.n_level == 20 || enemyData.n_level == 1)
        {
            //선 보여주고, 
            objFirstTurn.ShowFirstTurn();
            // Reached only when the opponent's level is 20 or 1. For any other level, the
            // first-turn reveal and its 1.5 s pause are skipped, and the game starts at once.
            textChat.AddMessage("※ " + (myData.b_is_first ? myData.str_nickname: enemyData.str_nickname) + "님이 선입니다.");
            yield return new WaitForSeconds(1.5f);
        }
        textChat.AddMessage("※ 게임 시작합니다.");
        SoundManager.Instance.PlaySE(SoundManager.SE.start);
        // 선기 할때 바닥 선택창
        ShowFirstSelect(false);

        // 카드 더미 보여주기
        objCardBack.Init();
        // The first player also moves first, and that same flag later decides deal order and who
        // takes bonus cards.
        fileLog.Get.Log("routineStartGame() myData.b_is_first :" + myData.b_is_first.ToString());
        // 담에 선 체크
        bMyTurn = myData.b_is_first;

        // objMission.InitMission runs after this pause, with the room's mission data.
        yield return new WaitForSeconds(0.3f);

        // 미션 보여주기
        objMission.InitMission(RoomManager.Instance.n_mission_data);

        //바닥에 깔리는 카드 정렬 - 보너스패 제외 + 뒤집어졌는데 총통인 패 우선으로 깔아줌
        List<string> listFloorCard = new List<string>();
        // listFloorCard collects the bonus floor cards, then the regular floor cards except the
        // first N (N = bonus count), then any special four-card set. The held-back N cards go to
        // listBonusAfterCard. For example, 2 bonus and 8 floor cards give listFloorCard = 2 bonus
        // + floor[2..7] (8 entries) and listBonusAfterCard = floor[0..1].
        List<string> listBonusAfterCard = new List<string>();
        for (int i = 0; i < RoomManager.Instance.array_floor_bonus_cards.Length; ++i)
        {
            listFloorCard.Add(RoomManager.Instance.array_floor_bonus_cards[i]);
        }
        for (int i = 0; i < RoomManager.Instance.array_floor_cards.Length; ++ i)
        {
            if(i < RoomManager.Instance.array_floor_bonus_cards.Length)
            {
                listBonusAfterCard.Add(RoomManager.Instance.array_floor_cards[i]);
                continue;
            }
            listFloorCard.Add(RoomManager.Instance.array_floor_cards[i]);
        }

        // The special four-card set may be absent, so it is added only when the room provides it.
        if (RoomManager.Instance.array_floor_chong_tong_cards != null)
        {
            for (int i = 0; i < RoomManager.Instance.array_floor_chong_tong_cards.mem_array_cards.Length; ++i)
            {
                listFloorCard.Add(RoomManager.Instance.array_floor_chong_tong_cards.mem_array_cards[i]);
            }
        }

        // Shuffled in place, so which of these cards lands in which floor slot is random. The deal
        // below lays only entries 0–7.
        ExtraFunction.ShuffleList(listFloorCard);

        // 바닥 카드 4장씩 시작
        for (int i = 0; i < 2; ++ i) // 두번
        {
            // Two rounds of four floor cards. Round i lays entries 4i to 4i+3; for example, round
            // 1 lays entries 4–7.
            for(int j = i * 4; j < 4 + (i * 4); ++ j) // 4장씩 깔기
            {
                // Each floor deal takes the last card of the draw-pile list, sets it to this card
                // id, moves it to the field slot for its month, and removes it from the pile list.
                // GetIndex gets true here and false during play.
                objCardBack.GetObjectCardList().SetCard(objCardBack.GetObjectCardList().GetCardCount() - 1, listFloorCard[j], true);       // 더미패 중 가져옴
                int index = objFieldList.GetIndex(GlobalStaticData.GetCardStringToMonth(listFloorCard[j]), true);                           // 깔리는 자리 인덱스

                ObjectCard objC = objCardBack.GetObjectCardList().GetObjectCard(objCardBack.GetObjectCardList().GetCardCount() - 1);          // 자리에 카드 옮기기
                objC.SetParent(objFieldList.GetField(index).transform);
                objC.MovePosition(objFieldList.GetPositionOffset(index), GlobalStaticData.fStartMoveField, false);
                objCardBack.GetObjectCardList().RemoveCardList(objC);
                // 정렬
                objFieldList.GetField(index).SetCardMonth(GlobalStaticData.GetCardStringToMonth(listFloorCard[j]));
                SoundManager.Instance.PlaySE(SoundManager.SE.card2);
                yield return new WaitForSeconds(GlobalStaticData.fStartMoveDelay);
            }
            yield return new WaitForSeconds(0.1f);

            // 선이면 적이랑 나랑 받기, 선이 아니면 나랑 적이랑 카드 주기
            if (myData.b_is_first)
            {
                for (int j = i * 5; j < 5 + (i * 5); ++ j) // 카드 한장씩!
                {
                    //적
                    objCardBack.GetObjectCardList().SetCard(objCardBack.GetObjectCardList().GetCardCount() - 1, enemyData.array_holding_cards[j], false);     // 더미패 중 가져옴

                    ObjectCard objC = objCardBack.GetObjectCardList().GetObjectCard(objCardBack.GetObjectCardList().GetCardCount() - 1);                        // 자리에 카드 옮기기
                    // Each dealt card is parented to the first blank slot of that hand, then moved
                    // to the slot's origin.
                    objC.SetParent(enemyData.objHandCardList.GetField(enemyData.objHandCardList.GetIndexBlank()).transform);                                    // 카드 인덱스 속자리에 놓기
                    objC.MovePosition(Vector3.zero, GlobalStaticData.fStartMoveSpeed, false);

                    objCardBack.GetObjectCardList().RemoveCardList(objC);
                    SoundManager.Instance.PlaySE(SoundManager.SE.card1);
                    yield return new WaitForSeconds(GlobalStaticData.fStartMoveDelay);
                }
                yield return new WaitForSeconds(0.1f);

                //나
                for (int j = i * 5; j < 5 + (i * 5); ++ j)
                {
                    // My cards are moved with the last MovePosition argument true; the enemy's get
                    // false.
                    objCardBack.GetObjectCardList().SetCard(objCardBack.GetObjectCardList().GetCardCount() - 1, myData.array_holding_cards[j], false);
                    ObjectCard objC = objCardBack.GetObjectCardList().GetObjectCard(objCardBack.GetObjectCardList().GetCardCount() - 1);
                    objC.SetParent(myData.objHandCardList.GetField(myData.objHandCardList.GetIndexBlank()).transform);
                    objC.MovePosition(Vector3.zero, GlobalStaticData.fStartMoveSpeed, true);

                    objCardBack.GetObjectCardList().RemoveCardList(objC);
                    SoundManager.Instance.PlaySE(SoundManager.SE.card1);
                    yield return new WaitForSeconds(GlobalStaticData.fStartMoveDelay);

                }
                yield return new WaitForSeconds(0.1f);
            }
            else
            {
                //나
                for (int j = i * 5; j < 5 + (i * 5); ++j) // 카드 한장씩!
                {
                    objCardBack.GetObjectCardList().SetCard(objCardBack.GetObjectCardList().GetCardCount() - 1, myData.array_holding_cards[j], false);     // 더미패 중 가져옴
                    ObjectCard objC = objCardBack.GetObjectCardList().GetObjectCard(objCardBack.GetObjectCardList().GetCardCount() - 1);                        // 자리에 카드 옮기기
                    objC.SetParent(myData.objHandCardList.GetField(myData.objHandCardList.GetIndexBlank()).transform);                                         // 카드 인덱스 속자리에 놓기
                    objC.MovePosition(Vector3.zero, GlobalStaticData.fStartMoveSpeed, true);

                    objCardBack.GetObjectCardList().RemoveCardList(objC);
                    SoundManager.Instance.PlaySE(SoundManager.SE.card1);
                    yield return new WaitForSeconds(GlobalStaticData.fStartMoveDelay);
                }
                yield return new WaitForSeconds(0.1f);

                //적
                for (int j = i * 5; j < 5 + (i * 5); ++j)
                {
                    objCardBack.GetObjectCardList().SetCard(objCardBack.GetObjectCardList().GetCardCount() - 1, enemyData.array_holding_cards[j], false);
                    ObjectCard objC = objCardBack.GetObjectCardList().GetObjectCard(objCardBack.GetObjectCardList().GetCardCount() - 1);
                    objC.SetParent(enemyData.objHandCardList.GetField(enemyData.objHandCardList.GetIndexBlank()).transform);
                    objC.MovePosition(Vector3.zero, GlobalStaticData.fStartMoveSpeed, false);

                    objCardBack.GetObjectCardList().RemoveCardList(objC);
                    SoundManager.Instance.PlaySE(SoundManager.SE.card1);
                    yield return new WaitForSeconds(GlobalStaticData.fStartMoveDelay);
                }
                yield return new WaitForSeconds(0.1f);
            }
        }

        // Bonus floor cards, already dealt onto the field from the shuffled list, are found by id.
        // Each is moved to the first player's captured pile, in the group returned by
        // GetCardStringToPoint.
        yield return new WaitForSeconds(0.2f);

        // 보너스 카드 바닥에 깔기
        for(int i = 0; i < RoomManager.Instance.array_floor_bonus_cards.Length; ++ i)
        {
            ObjectCard objC = objFieldList.FindObjectCard(RoomManager.Instance.array_floor_bonus_cards[i]);
            // 나 선이면
            if (myData.b_is_first)
            {
                myData.objPoint.SetMovePoint(objC, myData.objPoint.GetParent(GlobalStaticData.GetCardStringToPoint(RoomManager.Instance.array_floor_bonus_cards[i])));
            }
            // 적 선이면
            else
            {
                enemyData.objPoint.SetMovePoint(objC, enemyData.objPoint.GetParent(GlobalStaticData.GetCardStringToPoint(RoomManager.Instance.array_floor_bonus_cards[i])));
            }

            SoundManager.Instance.PlaySE(SoundManager.SE.card1);
            yield return new WaitForSeconds(GlobalStaticData.fStartMoveDelay);
        }
        // The extra pause is taken only when there were bonus cards.
        if (RoomManager.Instance.array_floor_bonus_cards.Length != 0)
            yield return new WaitForSeconds(0.1f);

        // 보너스카드 이후 바닥에 카드 깔기
        for(int i = 0; i < RoomManager.Instance.array_floor_bonus_cards.Length; ++ i)
        {
            // One replacement card per bonus card is dealt from listBonusAfterCard, so the floor
            // gets back as many cards as the bonus step removed. For example, two bonus cards lead
            // to floor[0] and floor[1] being laid here.
            objCardBack.GetObjectCardList().SetCard(objCardBack.GetObjectCardList().GetCardCount() - 1, listBonusAfterCard[i], true);           // 더미패 중 가져옴

            int index = objFieldList.GetIndex(GlobalStaticData.GetCardStringToMonth(listBonusAfterCard[i]), false);                       // 깔리는 자리 인덱스
            ObjectCard objC = objCardBack.GetObjectCardList().GetObjectCard(objCardBack.GetObjectCardList().GetCardCount() - 1);                      // 자리에 카드 옮기기
            objC.SetParent(objFieldList.GetField(index).transform);
            objC.MovePosition(objFieldList.GetPositionOffset(index), GlobalStaticData.fStartMoveField, false);
            objCardBack.GetObjectCardList().RemoveCardList(objC);

            // 정렬
            objFieldList.GetField(index).SetCardMonth(GlobalStaticData.GetCardStringToMonth(listBonusAfterCard[i]));

            SoundManager.Instance.PlaySE(SoundManager.SE.card1);
            yield return new WaitForSeconds(GlobalStaticData.fStartMoveDelay);
        }

        // My hand is sorted only after the floor is settled.
        myData.objHandCardList.SortCardPosition(true);

        yield return new WaitForSeconds(0.3f);

        // 총통시 총통 팝업창 띄우기
        if (gameChonTongGameEndData != null)
        {
            // Only the player named in the special-end reply gets the choice popup and a timer;
            // the other side just waits below. Both answers stop my timer, clear the hook, send
            // the decision with the same card ids, and close the popup.
            if (gameChonTongGameEndData.mem_id == myData.n_id)
            {
                PopupChongTongMy popup = Instantiate(Resources.Load<GameObject>("Prefabs/PopupUI/PopupChongTongMy"), parentPopup.transform).GetComponent<PopupChongTongMy>();
                popup.Set(GlobalStaticData.GetCardStringToMonth(gameChonTongGameEndData.card_id_array[0]));
                popup.SetAction(() =>
                {
                    objMyTimer.EndTimer();
                    actionTimeOver = null;
                    SocketManager.Instance.RequestChogTongGo(gameChonTongGameEndData.card_id_array, true);
                    Destroy(popup.gameObject);
                },
                () =>
                {
                    objMyTimer.EndTimer();
                    actionTimeOver = null;
                    SocketManager.Instance.RequestChogTongGo(gameChonTongGameEndData.card_id_array, false);
                    Destroy(popup.gameObject);
                });
                // On timeout, the popup's stop button is pressed on my behalf.
                actionTimeOver = () =>
                {
                    popup.ButtonStop();
                };

                objMyTimer.InitTimer();
                objMyTimer.StartTimer();
            }

            // Both sides wait here for the go/stop decision, whichever player made it.
            while (gameChongTongGoData == null)
            {
                yield return null;
            }

            // 승리함 o
            if (gameChongTongGoData != null)
            {
                // A stop ends the round here: wait for the result, show the win popup, and leave
                // without laying the special set or starting the first turn. A go falls through to
                // take the four cards and play on.
                if (!gameChongTongGoData.is_go)
                {
                    while (gameResultData == null)
                    {
                        yield return null;
                    }

                    bResultPopup = true;

                    PopupChongTongWin popupResult = Instantiate(Resources.Load<GameObject>("Prefabs/PopupUI/PopupChongTongWin"), parentPopup.transform).GetComponent<PopupChongTongWin>();
                    // 승리 데이터를 받으면 게임이 끝났다고, popup은 뜨지만, 승리팝업까지 뜬 뒤에 끝낸다
                    coroutineGameResultEnd = StartCoroutine(waitGameResultEnd());

                    // waitGameResultEnd was started just above, so the result-end request goes out
                    // two seconds from now whether or not this popup has been closed.
                    string szNick = "";
                    long nWinMoney = 0;

                    // 총통 승리시
                    // 돈 딴 사람은 userList[0]
                    if (gameResultData.userList[0].n_score == 0)
                    {
                        if (gameResultData.userList[0].n_id == myData.n_id)
                        {
                            szNick = gameResultData.userList[1].str_nickname;
                            nWinMoney = gameResultData.userList[1].big_take_money;
                            UserManager.Instance.n_lose = gameResultData.userList[0].n_lose;
                        }
                        else
                        {
                            szNick = gameResultData.userList[1].str_nickname;
                            nWinMoney = gameResultData.userList[1].big_take_money;
                        }
                    }
                    else
                    {
                        if (gameResultData.userList[0].n_id == myData.n_id)
                        {
                            szNick = gameResultData.userList[0].str_nickname;
                            nWinMoney = gameResultData.userList[0].big_take_money;
                            UserManager.Instance.n_win = gameResultData.userList[0].n_win;
                            SoundManager.Instance.PlaySE(SoundManager.SE.win);
                        }
                        else
                        {
                            szNick = gameResultData.userList[0].str_nickname;
                            nWinMoney = gameResultData.userList[0].big_take_money;
                        }
                    }

                    if (gameResultData.userList[0].n_id == myData.n_id)
                    {
                        // The "#,###" format adds thousands separators, so 1234567 becomes
                        // 1,234,567; a value of 0 formats as an empty string.
                        popupResult.Set(szNick, nWinMoney.ToString("#,###"), GlobalStaticData.GetCardStringToMonth(gameChonTongGameEndData.card_id_array[0]));
                        UserManager.Instance.n_money = gameResultData.userList[0].big_money;
                        enemyData.n_money = gameResultData.userList[1].big_money;
                    }
                    else
                    {
                        popupResult.Set(szNick, nWinMoney.ToString("#,###"), GlobalStaticData.GetCardStringToMonth(gameChonTongGameEndData.card_id_array[0]));
                        UserManager.Instance.n_money = gameResultData.userList[1].big_money;
                        enemyData.n_money = gameResultData.userList[0].big_money;
                    }

                    // 다른 플레이어가 확인버튼을 누르기전에 게임이 시작될 수 있으므로, 값 초기화는 뒤로 미룸
                    SocketManager.Instance.requestShowGameResult();
                    // Closing the popup clears the three end-of-round fields, clears the hook and
                    // stops my timer. These resets happen only on close, per the note above.
                    popupResult.SetAction(() =>
                    {
                        gameChonTongGameEndData = null;
                        gameChongTongGoData = null;
                        gameResultData = null;

                        bResultPopup = false;

                        objMyTimer.EndTimer();
                        actionTimeOver = null;
                    });

                    // On timeout, OK is pressed for me.
                    actionTimeOver = () =>
                    {
                        popupResult.ButtonOK();
                    };

                    textChat.AddMessage("※ " + szNick + "님 총통승");
                    objMyTimer.InitTimer();
                    objMyTimer.StartTimer();

                    // yield break here skips laying the special set, the EndTurn request and the
                    // first turn timer, so eRoomState stays Start.
                    yield break;
                }
            }
        }

        //총통 시 총통 카드 4장 털기.
        if (RoomManager.Instance.array_floor_chong_tong_cards != null &&
           RoomManager.Instance.array_floor_chong_tong_cards.mem_array_cards.Length != 0)
        {
            // The special four-card set on the floor goes to whoever moves first, since bMyTurn
            // was just set from b_is_first. Its cards are moved to that player's captured pile.
            if (bMyTurn)
            {
                for (int i = 0; i < RoomManager.Instance.array_floor_chong_tong_cards.mem_array_cards.Length; ++i)
                {
                    ObjectCard objC = objFieldList.FindObjectCard(RoomManager.Instance.array_floor_chong_tong_cards.mem_array_cards[i]);
                    myData.objPoint.SetMovePoint(objC, myData.objPoint.GetParent(GlobalStaticData.GetCardStringToPoint(RoomManager.Instance.array_floor_chong_tong_cards.mem_array_cards[i])));

                    SoundManager.Instance.PlaySE(SoundManager.SE.card1);
                    yield return new WaitForSeconds(0.05f);
                }
            }
            else
            {
                for (int i = 0; i < RoomManager.Instance.array_floor_chong_tong_cards.mem_array_cards.Length; ++i)
                {
                    ObjectCard objC = objFieldList.FindObjectCard(RoomManager.Instance.array_floor_chong_tong_cards.mem_array_cards[i]);
                    enemyData.objPoint.SetMovePoint(objC, enemyData.objPoint.GetParent(GlobalStaticData.GetCardStringToPoint(RoomManager.Instance.array_floor_chong_tong_cards.mem_array_cards[i])));

                    SoundManager.Instance.PlaySE(SoundManager.SE.card1);
                    yield return new WaitForSeconds(0.05f);
                }
            }
            yield return new WaitForSeconds(0.1f);
        }


        // Endturn!
        SocketManager.Instance.RequestntEndTrun();
        // The deal ends with an EndTurn request. Card selection opens only after this pause, in
        // the next line.
        yield return new WaitForSeconds(0.2f);

        // From here ButtonCard accepts clicks, as long as bMyTurn is true.
        eGameState = GameState.SelectingCard;

        updaterDisplay.ShowDisplay();
        updaterDisplay.SetMyDisplay(0, 0, 0, 0);              // 바닥패 보여지는 정보 초기화
        updaterDisplay.SetEnemyDisplay(0, 0, 0, 0);           // 바닥패 보여지는 정보 초기화

        // 내 턴일 때 타이머
        if (bMyTurn)
        {
            // Only the side to move gets its timer started. On my side, arrows are shown and the
            // timeout hook auto-plays a card through ButtonTimerOver.
            SoundManager.Instance.PlaySE(SoundManager.SE.myturn);
            myData.objHandCardList.ShowArrow();
            objMyTimer.InitTimer();
            objMyTimer.StartTimer();
            actionTimeOver = () =>
            {
                // 9> 8> 7> 6> 5> 4> 3> 2> 1num 순으로 시간 이내에 바닥에 놓을 패가 있으면 놓고,
                // 짝이 맞지 않으면 11> 12 > 13 순서로 버려야됨, 없으면 10놓기
                ButtonTimerOver();
            };
        }
        else
        {
            objEnemyTimer.InitTimer();
            objEnemyTimer.StartTimer();
        }
        // The room counts as in play only after the whole deal has finished.
        eRoomState = RoomState.Game;
    }

    // 시간제한 이후 버튼 선택
    private void ButtonTimerOver()
    {
        // The hook is cleared first, so Update does not call this again while the chosen card is
        // being sent.
        actionTimeOver = null;

        // First choice: the first hand slot, in slot order, whose card month already has a match
        // on the floor. For example, hand months [5, 13, 2] with a 2 on the floor select slot 2.
        for(int i = 0; i < myData.objHandCardList.GetCount(); ++ i)
        {
            if(myData.objHandCardList.GetField(i).transform.GetChild(0) != null)
            {
                ObjectCard obj = myData.objHandCardList.GetField(i).transform.GetChild(0).GetComponent<ObjectCard>();
                if (objFieldList.FindCardMonth(obj.GetCardMonth()))
                {
                    ButtonCard(i);
                    return;
                }
            }
        }

        // Second choice: the first card of month 13 in slot order. Failing both, slot 0 is played.
        for(int i = 0; i < myData.objHandCardList.GetCount(); ++ i)
        {
            if(myData.objHandCardList.GetField(i).transform.GetChild(0) != null)
            {
                ObjectCard obj = myData.objHandCardList.GetField(i).transform.GetChild(0).GetComponent<ObjectCard>();
                if(obj.GetCardMonth() == 13)
                {
                    ButtonCard(i);
                    return;
                }
            }
        }
        ButtonCard(0);
    }

    // 내 카드 클릭했을 때!
    public void ButtonCard(int _nIdx)
    {
        // 내 턴이 아니면 클릭 안되게
        if (eGameState != GameState.SelectingCard)
        {
            // Clicks outside SelectingCard are ignored, including those made during animations and
            // result screens.
            return;
        }

        if (!bMyTurn)
        {
            return;
        }

        // 자리에 카드가 유무확인
        if (myData.objHandCardList.GetField(_nIdx).transform.childCount <= 0)
        {
            // An empty slot does nothing and leaves the state unchanged, so another click can
            // follow.
            return;
        }

        // 이벤트 시작
        eGameState = GameState.Action;

        // The state was just switched to Action, so further clicks this turn fail the first guard.
        // cardState starts as just the clicked card's id.
        string[] cardState = new string[]{ myData.objHandCardList.GetField(_nIdx).transform.GetChild(0).GetComponent<ObjectCard>().GetCardState() };
        // Stays basic unless one of the special cases below changes it.
        int nBetType = (int)BetType.basic;                                                                              //쌌어전송
        int nSameCount = 0;                                                                                             //3흔들기 갯수 확인용 변수
        int nSameMonth = GlobalStaticData.GetCardStringToMonth(myData.objHandCardList.GetField(_nIdx).transform.GetChild(0).GetComponent<ObjectCard>().GetCardState());       // 각 패의 월

        // nSameCount counts the cards in all ten slots that share the clicked card's month, the
        // clicked card included. For example, three cards of month 4 give 3.
        for (int i = 0; i < 10; ++i)
        {
            if (myData.objHandCardList.GetField(i).transform.childCount == 0)
                continue;

            if (nSameMonth == GlobalStaticData.GetCardStringToMonth(myData.objHandCardList.GetField(i).transform.GetChild(0).GetComponent<ObjectCard>().GetCardState()))
            {
                ++nSameCount;
            }
        }

        // 1. 뭐 제출할 거인지 판단해서 타입을 몇으로 둘 지 정함

        if (GlobalStaticData.GetCardStringToMonth(cardState[0]) == 13)
        {
            //뒤집기
            nBetType = (int)BetType.bonus;
        }

        // Month 13 selects the bonus type. Month 14 selects bombback and sends an empty card id in
        // place of the card.
        if (GlobalStaticData.GetCardStringToMonth(cardState[0]) == 14)
        {
            //트래쉬
            nBetType = (int)BetType.bombback;
            cardState[0] = "";
        }

        // 자리에 카드 3장 이상일 때 3흔들기 타입으로 바꾸고 선택해서 보냄
        if (nBetType == (int)BetType.basic && nSameCount >= 3)
        {
            // With three or more cards of one month, the floor decides the action. If the floor
            // already holds that month, every matching hand card is sent together as a bomb;
            // otherwise a shake is offered.
            if (objFieldList.FindCardMonth(nSameMonth))
            {
                //그냥 놓기 흔들기 한장 제출
                nBetType = (int)BetType.bomb;
                // Filled in slot order with every matching card, so the clicked card is not
                // necessarily first.
                cardState = new string[3];
                // 3흔들기 처리
                int nIdx = 0;
                for (int i = 0; i < 10; ++i)
                {
                    if (myData.objHandCardList.GetField(i).transform.childCount == 0)
                        continue;

                    if (nSameMonth == GlobalStaticData.GetCardStringToMonth(myData.objHandCardList.GetField(i).transform.GetChild(0).GetComponent<ObjectCard>().GetCardState()))
                    {
                        cardState[nIdx] = myData.objHandCardList.GetField(i).transform.GetChild(0).GetComponent<ObjectCard>().GetCardState();
                        ++nIdx;
                    }
                }
            }
            else
            {
                // 흔들기 팝업창이 나오기전에 타이머를 1초 남겨놓고, 
                // 팝업창이 3초부터 시작한다.
                if (objMyTimer.fTime < 3)
                    StartCoroutine(objMyTimer.WaitForfOneSecond());

                // With under three seconds left, the timer's WaitForfOneSecond coroutine is
                // started first, per the note above. objCard holds the clicked card, then up to
                // two other cards of that month found in slot order.
                ObjectCard[] objCard = new ObjectCard[3];
                objCard[0] = myData.objHandCardList.GetField(_nIdx).transform.GetChild(0).GetComponent<ObjectCard>();
                int nIdx = 1;
                for (int i = 0; i < 10; ++i)
                {
                    if (myData.objHandCardList.GetField(i).transform.childCount == 0)
                        continue;
                    // 3흔들기 처리
                    if (nSameMonth == GlobalStaticData.GetCardStringToMonth(myData.objHandCardList.GetField(i).transform.GetChild(0).GetComponent<ObjectCard>().GetCardState()))
                    {
                        if (myData.objHandCardList.GetField(i).transform.GetChild(0).GetComponent<ObjectCard>() != objCard[0])
                        {
                            objCard[nIdx] = myData.objHandCardList.GetField(i).transform.GetChild(0).GetComponent<ObjectCard>();
                            ++nIdx;
                            if (nIdx == 3)
                            {
                                break;
                            }
                        }
                    }
                }

                // If time is already up, a single-card shake is sent at once without a popup.
                if (objMyTimer.IsTimeOver())
                {
                    //그냥 놓기 흔들기 한장 제출
                    nBetType = (int)BetType.shake;
                    SocketManager.Instance.RequestCardBet(cardState, nBetType);
                    actionTimeOver = null;
                }
                else
                {
                    PopupShakeSelect popup = Instantiate(Resources.Load<GameObject>("Prefabs/PopupUI/PopupShakeSelect"), parentPopup.transform).GetComponent<PopupShakeSelect>();
                    popup.Set(objCard[0].GetCardStateFull(), objCard[1].GetCardStateFull(), objCard[2].GetCardStateFull());
                    // Each of the five popup answers sends one card and clears the hook. Only the
                    // no-shake answer sends basic. The last two answers replace the sent card with
                    // the second or third matched card.
                    popup.SetAction(() =>
                    {
                        //1개는 낼거야 -> 그냥놓기
                        nBetType = (int)BetType.shake;
                        SocketManager.Instance.RequestCardBet(cardState, nBetType);
                        actionTimeOver = null;
                    }, () =>
                    {
                        //흔들지 않을게
                        nBetType = (int)BetType.basic;
                        SocketManager.Instance.RequestCardBet(cardState, nBetType);
                        actionTimeOver = null;
                    }, () =>
                    {
                        //1장 냄 ->그냥 놓기
                        nBetType = (int)BetType.shake;
                        SocketManager.Instance.RequestCardBet(cardState, nBetType);
                        actionTimeOver = null;
                    }, () =>
                    {
                        //2장 냄-> 그냥 놓기
                        cardState[0] = objCard[1].GetCardState();
                        nBetType = (int)BetType.shake;
                        SocketManager.Instance.RequestCardBet(cardState, nBetType);
                        actionTimeOver = null;
                    }, () =>
                    {
                        //3장 냄-> 그냥 놓기
                        cardState[0] = objCard[2].GetCardState();
                        nBetType = (int)BetType.shake;
                        SocketManager.Instance.RequestCardBet(cardState, nBetType);
                        actionTimeOver = null;
                    });

                    // On timeout the popup's yes answer is chosen and my timer is ended.
                    actionTimeOver = () =>
                    {
                        popup.ButtonYes();
                        objMyTimer.EndTimer();
                    };
                }
            }
        }

        // The immediate send is skipped only when three or more cards matched and nBetType equals
        // 1. Bonus, bombback, bomb, and plain plays go out here.
        if (nSameCount < 3 || nBetType != 1)
        {
            // While bRequestBetDoubleCheck is true, no bet is sent from here. Init and the start
            // of my turn set it back to false.
            if (!UserManager.Instance.bRequestBetDoubleCheck)
            {
                
                SocketManager.Instance.RequestCardBet(cardState, nBetType);
                objMyTimer.EndTimer();
            }
        }
    }

    public void StartAction()
    {
        // Order matters: the reply slots are cleared before routineAction starts waiting on them,
        // so each wait takes only this turn's data.
        InitServerData();
        coroutineAction = null;
        coroutineAction = StartCoroutine(routineAction());
    }
    public void StopAction()
    {
        // Stops only the flow coroutine and keeps the handle. The two result-timer coroutines keep
        // running.
        if(coroutineAction!= null)
        {
            StopCoroutine(coroutineAction);
        }
    }

    // 실제 게임 진행
    IEnumerator routineAction()
    {
        //업데이트 할 쌍피, 보너스 포인트, 쌍스톱, star, bell
        GameObject objStarAnimationTop = null;
        // The animation objects are kept as locals so the flow can wait until each one has
        // destroyed itself; a destroyed Unity object compares equal to null.
        GameObject objStarAnimationBottom = null;
        GameObject objWinWinAnimation = null;

        // Both countdowns stop while the turn is replayed. Each popup below restarts the one it
        // needs.
        objMyTimer.EndTimer();
        objEnemyTimer.EndTimer();


        // 카드 베팅
        eGameState = GameState.Action;
        // My hand arrows are hidden during the action, for either player's turn.
        myData.objHandCardList.HideArrowList();
        Debug.Log(" <color=red> === GameState.Action </color> ");
        // 베팅시 받은 카드 값이 올때까지 대기
        while (gameCardBetData == null)
        {
            yield return null;
        }
        // Everything below is driven by the bet reply: mem_id says who played and bet_type says
        // how.
        Debug.Log(" <color=yellow> === ID ===</color> " + gameCardBetData.mem_id);

        // A shake only shows three same-month cards from the player's hand; no card moves here.
        // The first is the played card, and the other two are the next matches found in slot
        // order.
        if (gameCardBetData.bet_type == (int)BetType.shake) //흔들기
        {
            ObjectCard[] objCard = new ObjectCard[3];
            int nIdx = 1;
            SoundManager.Instance.PlaySE(SoundManager.SE.shake);
            if (gameCardBetData.mem_id == myData.n_id)
            {
                objCard[0] = myData.objHandCardList.FindHandCard(gameCardBetData.card_id_array[0]);
                for (int i = 0; i < 10; ++i)
                {
                    if (myData.objHandCardList.GetField(i).transform.childCount == 0)
                        continue;
                    if (objCard[0].GetCardMonth() == GlobalStaticData.GetCardStringToMonth(myData.objHandCardList.GetField(i).transform.GetChild(0).GetComponent<ObjectCard>().GetCardState()))
                    {
                        if (myData.objHandCardList.GetField(i).transform.GetChild(0).GetComponent<ObjectCard>() != objCard[0])
                        {
                            objCard[nIdx] = myData.objHandCardList.GetField(i).transform.GetChild(0).GetComponent<ObjectCard>();
                            ++nIdx;
                            if (nIdx == 3)
                            {
                                break;
                            }
                        }
                    }
                }
                // My shake popup is parented to this object and the enemy's to the popup parent,
                // so DestroyPopup clears only the enemy's.
                Instantiate(Resources.Load<GameObject>("Prefabs/PopupUI/PopupShake_Bottom"), transform).GetComponent<PopupShake>().Set(objCard[0].GetCardStateFull(), objCard[1].GetCardStateFull(), objCard[2].GetCardStateFull(), true);
            }
            else
            {
                objCard[0] = enemyData.objHandCardList.FindHandCard(gameCardBetData.card_id_array[0]);
                for (int i = 0; i < 10; ++i)
                {
                    if (enemyData.objHandCardList.GetField(i).transform.childCount == 0)
                        continue;
                    if (objCard[0].GetCardMonth() == GlobalStaticData.GetCardStringToMonth(enemyData.objHandCardList.GetField(i).transform.GetChild(0).GetComponent<ObjectCard>().GetCardState()))
                    {
                        if (enemyData.objHandCardList.GetField(i).transform.GetChild(0).GetComponent<ObjectCard>() != objCard[0])
                        {
                            objCard[nIdx] = enemyData.objHandCardList.GetField(i).transform.GetChild(0).GetComponent<ObjectCard>();
                            ++nIdx;
                            if (nIdx == 3)
                            {
                                break;
                            }
                        }
                    }
                }
                Instantiate(Resources.Load<GameObject>("Prefabs/PopupUI/PopupShake_Top"), parentPopup.transform).GetComponent<PopupShake>().Set(objCard[0].GetCardStateFull(), objCard[1].GetCardStateFull(), objCard[2].GetCardStateFull(), false);
            }
        }

        // 뒤집기
        if(gameCardBetData.bet_type == (int)BetType.bonus)
        {
            // A bonus card goes straight from the hand to the player's captured pile. For the
            // enemy, EnemyCardSwitchPosition runs first, and the card is then turned face up and
            // the hand re-sorted.
            if(gameCardBetData.mem_id == myData.n_id)
            {
                ObjectCard objTemp = myData.objHandCardList.FindHandCard(gameCardBetData.card_id_array[0]);

                myData.objPoint.SetMovePoint(objTemp, myData.objPoint.GetParent(GlobalStaticData.GetCardStringToPoint(gameCardBetData.card_id_array[0])));

                SoundManager.Instance.PlaySE(SoundManager.SE.card1);
            }
            else
            {
                enemyData.objHandCardList.EnemyCardSwitchPosition(gameCardBetData.card_id_array[0]);
                ObjectCard objTemp = enemyData.objHandCardList.FindHandCard(gameCardBetData.card_id_array[0]);

                enemyData.objPoint.SetMovePoint(objTemp, enemyData.objPoint.GetParent(GlobalStaticData.GetCardStringToPoint(gameCardBetData.card_id_array[0])));
                objTemp.SetOpen(true);
                enemyData.objHandCardList.SortCardPosition(false);
                SoundManager.Instance.PlaySE(SoundManager.SE.card1);
            }
            yield return new WaitForSeconds(0.1f);
        }
        // 그냥놓기
        else if(gameCardBetData.bet_type == (int)BetType.bombback)
        {
            // The hand card with id "14" is reparented to the trash object instead of a field
            // slot.
            if(gameCardBetData.mem_id == myData.n_id)
            {
                myData.objHandCardList.FindHandCard("14").SetParent(objTrash.transform);
                yield return null;
            }
            else
            {
                enemyData.objHandCardList.EnemyCardSwitchPosition("14");
                enemyData.objHandCardList.FindHandCard("14").SetParent(objTrash.transform);
                yield return null;
            }
        }
        else
        {
            // 카드 보내기!
            for (int i = 0; i < gameCardBetData.card_id_array.Length; ++ i)
            {
                // Every other type moves each sent card to the field slot for its month. A bomb
                // plays a cannon effect on that slot before its first card, and uses sound card4
                // instead of card3.
                int nIdx = objFieldList.GetIndex(GlobalStaticData.GetCardStringToMonth(gameCardBetData.card_id_array[i]), false);

                // 흔들기 일때 포탄 치는 거
                if (gameCardBetData.bet_type == (int)BetType.bomb && i == 0)
                {
                    // soundeffect : 펑.
                    SoundManager.Instance.PlaySE(SoundManager.SE.bomb);
                    Instantiate(Resources.Load<GameObject>("Prefabs/Animation/cannon"), parentEffect.transform).transform.position = objFieldList.GetField(nIdx).transform.position;
                    yield return new WaitForSeconds(0.05f);
                }

                if (gameCardBetData.mem_id == myData.n_id)
                {
                    ObjectCard objC = myData.objHandCardList.FindHandCard(gameCardBetData.card_id_array[i]);
                    objC.SetParent(objFieldList.GetField(nIdx).transform);
                    // 흔들기, 그냥놓기
                    if(gameCardBetData.bet_type == (int)BetType.bomb)
                        objC.BetMovePosition(objFieldList.GetPositionOffset(nIdx), SoundManager.SE.card4);
                    else
                        objC.BetMovePosition(objFieldList.GetPositionOffset(nIdx), SoundManager.SE.card3);

                    // When the animation reply names jabbuk, the card gets that animation as it
                    // lands.
                    if(gameAnimationData != null && gameAnimationData.n_bet_type == (int)BetType.jabbuk)
                    {
                        objC.SetAnimation((int)BetType.jabbuk);
                    }
                }
                else
                {
                    // Opponent cards are repositioned by EnemyCardSwitchPosition, turned face up
                    // once placed, and the enemy hand is re-sorted after each card.
                    enemyData.objHandCardList.EnemyCardSwitchPosition(gameCardBetData.card_id_array[i]);
                    //영 처리
                    ObjectCard objC = enemyData.objHandCardList.FindHandCard(gameCardBetData.card_id_array[i]);
                    objC.SetParent(objFieldList.GetField(nIdx).transform);
                    if (gameCardBetData.bet_type == (int)BetType.bomb)
                        objC.BetMovePosition(objFieldList.GetPositionOffset(nIdx), SoundManager.SE.card4);
                    else
                        objC.BetMovePosition(objFieldList.GetPositionOffset(nIdx), SoundManager.SE.card3);

                    if (gameAnimationData != null && gameAnimationData.n_bet_type == (int)BetType.jabbuk)
                    {
                        objC.SetAnimation((int)BetType.jabbuk);
                    }
                    objC.SetOpen(true);
                    enemyData.objHandCardList.SortCardPosition(false);
                }

                yield return new WaitForSeconds(0.05f);
            }
        }


        // Both hands are re-sorted after the play, whichever side acted.
        myData.objHandCardList.SortCardPosition(true);
        enemyData.objHandCardList.SortCardPosition(false);

        // A jabbuk animation gets an extra second before the flow continues.
        if (gameAnimationData != null && gameAnimationData.n_bet_type == (int)BetType.jabbuk)
        {
            yield return new WaitForSeconds(1f);
        }

        //순서의 중요성... ntCardBet에서 뻑, 쪽 확인 후 ntCardBetResult에서는 자폭카드 돌리기, ntCardBetResult 총통일 경우 하나 돌리기
        //3뻑의 경우는 낸 까드 신경 X 해당 위치에 2장 있기만 하면 됨, 다른 경우 3장 이상 있으면 안됨!
        if (gameCardBetData.bet_type == (int)BetType.bomb)
        {
            Instantiate(Resources.Load<GameObject>("Prefabs/Animation/cannon"), parentEffect.transform).SetActive(false);
            yield return new WaitForSeconds(0.2f);
        }


        //흔들기 돌리고 -> 뒤집어진 패 돌리는 거
        if (gameCardBetData.bet_type == (int)BetType.bomb)
        {
            //자폭 무료패
            if (gameCardBetData.mem_id == myData.n_id)
            {
                // After a bomb, the bomber receives two new cards with id "14", placed in the
                // first blank slots of that player's hand.
                for (int i = 0; i < 2; ++i)
                {
                    ObjectCard objFreeCard = Instantiate(Resources.Load<GameObject>("Prefabs/Object/ObjCard"), myData.objHandCardList.GetField(myData.objHandCardList.GetIndexBlank()).transform).GetComponent<ObjectCard>();
                    objFreeCard.transform.localPosition = new Vector3(0, 0, 0);
                    objFreeCard.Set("14", true);
                }
            }
            else
            {
                for (int i = 0; i < 2; ++i)
                {
                    ObjectCard objFreeCard = Instantiate(Resources.Load<GameObject>("Prefabs/Object/ObjCard"), enemyData.objHandCardList.GetField(enemyData.objHandCardList.GetIndexBlank()).transform).GetComponent<ObjectCard>();
                    objFreeCard.transform.localPosition = new Vector3(0, 0, 0);
                    objFreeCard.Set("14", true);
                }
            }
        }

        yield return new WaitForSeconds(0.3f);



        // 1-2. 1장에 2장 짝 맞춰서 가져 갈 수 있을 때
        PopupCardSelectMy mySelectObj = null;
        PopupCardSelectEnemy_New enemySelectObj = null;
        // If one card could take either of two cards, the taker gets a two-card popup with a
        // timer, and the other side sees a waiting popup. Both sides then wait for the server's
        // choice.
        if (gameTakeBetCardSelectData != null)
        {
            yield return new WaitForSeconds(0.1f);
            // 자리의 enum 값은 처음 제출자 : top, 두번째 제출자 : bottom
            if (gameTakeBetCardSelectData.mem_id == myData.n_id)
            {
                mySelectObj = Instantiate(Resources.Load<GameObject>("Prefabs/PopupUI/PopupCardSelectMy"), parentPopup.transform).GetComponent<PopupCardSelectMy>();
                mySelectObj.Set(gameTakeBetCardSelectData.card_id_array[0], gameTakeBetCardSelectData.card_id_array[1], true);

                objMyTimer.InitTimer();
                objMyTimer.StartTimer();

                // On timeout the first card is chosen.
                actionTimeOver = () =>
                {
                    mySelectObj.ButtonCard1();
                    actionTimeOver = null;
                };
            }
            else
            {
                enemySelectObj = Instantiate(Resources.Load<GameObject>("Prefabs/PopupUI/PopupCardSelectEnemy_New"), parentPopup.transform).GetComponent<PopupCardSelectEnemy_New>();

                objEnemyTimer.InitTimer();
                objEnemyTimer.StartTimer();
            }
            
            // 선택한 값 대기
            while (gameSelectBetCard == null)
            {
                yield return null;
            }

            // Once the choice arrives, both timers stop, the hook is cleared, and whichever popup
            // exists is destroyed.
            objMyTimer.EndTimer();
            objEnemyTimer.EndTimer();
            actionTimeOver = null;
            if (gameSelectBetCard != null)
            {
                if (mySelectObj != null)
                {
                    Destroy(mySelectObj.gameObject);
                }
                if (enemySelectObj != null)
                {
                    Destroy(enemySelectObj.gameObject);
                }
            }

            yield return new WaitForSeconds(0.1f);

            //폭탄후 가져가기 !(폭탄이 끝나고, 매치맞추기 이므로 순서에 문제x)
            //폭탄, 4뻑 == ntCardBetResult , 폭탄, 5개 매치 ==  기존의 Bomb2 == ntAnimationData
            //폭탄과 3뻑의 경우, 같은 위치에 4장 카드 존재 -> ntCardBetResult에서
            //그 중 2장만 가져감
            //그 두장 가져갔을 때 쌓일 경우 선택 창을 짝 맞춰서 쌓기
            //바닥 선택창이 뜨는 경우 : 최대 3장(보너스 제외), 바닥 최대 9장, 손에서 먹어도 9장을 못 넘김.
            //바닥에 정리될 때 match 맞추기
        }


        bool bTakeFloor = false;
        // For a floor choice, flipped cards from the pile are laid first, then the taker picks
        // between two floor cards. A month-13 flipped card is placed on the slot of the first
        // selectable card instead of its own month.
        if (gameTakeFloorCardSelectData != null && gameTakeFloorCardSelectData.array_flipped_cards != null)
        {
            bTakeFloor = true;
            // 가져간 카드인데 필드에 놓기
            for (int i = 0; i < gameTakeFloorCardSelectData.array_flipped_cards.Length; ++i)
            {
                // 뒤집혀진 카드인데 그 패와 같은 자리에 안놓고, 될 패 중에 낸 카드와 같은 뻑 위치에 놓기
                int index = objFieldList.GetIndex(GlobalStaticData.GetCardStringToMonth(gameTakeFloorCardSelectData.array_flipped_cards[i]), false);
                if (GlobalStaticData.GetCardStringToMonth(gameTakeFloorCardSelectData.array_flipped_cards[i]) == 13)
                {
                    index = objFieldList.GetIndex(GlobalStaticData.GetCardStringToMonth(gameTakeFloorCardSelectData.array_select_cards[0]), false);
                }

                objCardBack.GetObjectCardList().SetCard(objCardBack.GetObjectCardList().GetCardCount() - 1, gameTakeFloorCardSelectData.array_flipped_cards[i], true);       // 더미패 중 가져옴

                ObjectCard objC = objCardBack.GetObjectCardList().GetObjectCard(objCardBack.GetObjectCardList().GetCardCount() - 1);                // 자리에 카드 옮기기
                objC.SetParent(objFieldList.GetField(index).transform);
                objC.BetMovePosition(objFieldList.GetPositionOffset(index), SoundManager.SE.card6);
                objCardBack.GetObjectCardList().RemoveCardList(objC);

                // 두장 가져가는 경우 제외
                if (gameTakeFloorCardSelectData.array_flipped_cards.Length > 1 && i + 1 != gameTakeFloorCardSelectData.array_flipped_cards.Length)
                {
                    // The pause comes only between cards, not after the last. For example, two
                    // flipped cards give one 0.3 s pause here plus the 0.3 s after the loop.
                    yield return new WaitForSeconds(0.3f);
                }
            }
            yield return new WaitForSeconds(0.3f);
            // 바닥 카드 가져갈올 때 이벤트 처리 
            // 최선택 할 때
            if (gameTakeFloorCardSelectData.n_id == myData.n_id)
            {
                // The taker's popup shows array_select_cards[0] and [1], with false as the third
                // argument where the bet-card choice passed true.
                mySelectObj = Instantiate(Resources.Load<GameObject>("Prefabs/PopupUI/PopupCardSelectMy"), parentPopup.transform).GetComponent<PopupCardSelectMy>();
                mySelectObj.Set(gameTakeFloorCardSelectData.array_select_cards[0], gameTakeFloorCardSelectData.array_select_cards[1], false);

                objMyTimer.InitTimer();
                objMyTimer.StartTimer();

                actionTimeOver = () =>
                {
                    mySelectObj.ButtonCard1();
                    actionTimeOver = null;
                };
            }
            else
            {
                enemySelectObj = Instantiate(Resources.Load<GameObject>("Prefabs/PopupUI/PopupCardSelectEnemy_New"), parentPopup.transform).GetComponent<PopupCardSelectEnemy_New>();

                objEnemyTimer.InitTimer();
                objEnemyTimer.StartTimer();
            }
            // 선택한 값 대기
            while (gameSelectFloorCardData == null)
            {
                yield return null;
            }
            // The same cleanup as the bet-card choice: stop timers, clear the hook, destroy either
            // popup.
            objMyTimer.EndTimer();
            objEnemyTimer.EndTimer();
            actionTimeOver = null;
            if (gameSelectFloorCardData != null)
            {

                if (mySelectObj != null)
                {
                    Destroy(mySelectObj.gameObject);
                }
                if (enemySelectObj != null)
                {
                    Destroy(enemySelectObj.gameObject);
                }
            }
            yield return new WaitForSeconds(0.1f);
        }

        // Logs to the console and to the debug text every frame until the bet result arrives.
        while (gameCardBetResultData == null)
        {
            Debug.Log("ntCardBetResult 값 서버에서 전송 대기중");
            textDebug.AddMessage("ntCardBetResult 값 서버에서 전송 대기중");

            yield return null;
        }

        // Stores the acting player's go count on the matching side. The result popup later reads
        // these counts.
        if (gameCardBetResultData.mem_id == UserManager.Instance.n_id)
        {
            myData.n_go_count = gameCardBetResultData.n_go_count;
        }
        else
        {
            enemyData.n_go_count = gameCardBetResultData.n_go_count;
        }

        // 자폭 돌리기
        if (gameCardBetResultData.take_type_array.Length != 0 && gameCardBetResultData.take_type_array[0] == (int)TakeType.SpecialDestroyAult)
        {
            // 더미 가져오기
            if (gameCardBetResultData.mem_id == myData.n_id)
            {
                //눈내림 처리
                for (int i = 0; i < gameCardBetResultData.flipped_card_id_array.Length; ++i)
                {
                    // When the first take type is SpecialDestroyAult, the acting player draws the
                    // flipped cards into their own hand instead of onto the floor, then takes
                    // bonus cards from the opponent's pile. This type also keeps the turn: the
                    // EndTurn step does not flip bMyTurn.
                    objCardBack.GetObjectCardList().SetCard(objCardBack.GetObjectCardList().GetCardCount() - 1, gameCardBetResultData.flipped_card_id_array[i], true);       // 더미패 중 가져옴
                    ObjectCard objC = objCardBack.GetObjectCardList().GetObjectCard(objCardBack.GetObjectCardList().GetCardCount() - 1);                                            // 자리에 카드 옮기기
                    objC.SetParent(myData.objHandCardList.GetField(myData.objHandCardList.GetIndexBlank()).transform);
                    objC.MovePosition(new Vector3(0, 0, 0), GlobalStaticData.fGetMoveSpeed, false);
                    objCardBack.GetObjectCardList().RemoveCardList(objC);

                    SoundManager.Instance.PlaySE(SoundManager.SE.card1);
                    yield return new WaitForSeconds(0.3f);
                }

                // The bonus sound depends on the count: more than one plays twopi, exactly one
                // plays onepi, and none plays nothing.
                if (gameCardBetResultData.bonus_card_id_array.Length > 1)
                {
                    //SSAUK2
                    SoundManager.Instance.PlaySE(SoundManager.SE.twopi);
                }
                else if (gameCardBetResultData.bonus_card_id_array.Length == 1)
                {
                    //SSAUK1
                    SoundManager.Instance.PlaySE(SoundManager.SE.onepi);
                }

                myData.objHandCardList.SortCardPosition(true);
                enemyData.objHandCardList.SortCardPosition(false);

                // 보너스 피 자리 이동
                for (int i = 0; i < gameCardBetResultData.bonus_card_id_array.Length; ++i)
                {
                    // Each bonus card is found in the opponent's captured pile and moved into
                    // mine, and the opponent's pile is repositioned. n_score is the acting
                    // player's score and n_other_score the other's, so they go to my and enemy
                    // displays here.
                    ObjectCard objTemp = enemyData.objPoint.FindCard(gameCardBetResultData.bonus_card_id_array[i]);
                    myData.objPoint.SetMovePoint(objTemp, myData.objPoint.GetParent(GlobalStaticData.GetCardStringToPoint(objTemp.GetCardState())));
                    enemyData.objPoint.SetReposition();

                    SoundManager.Instance.PlaySE(SoundManager.SE.card1);

                    // 고 스코어 변경
                    GameManager.Instance.ObjGame.updaterDisplay.SetEnemyScore(gameCardBetResultData.n_other_score);
                    GameManager.Instance.ObjGame.updaterDisplay.SetMyScore(gameCardBetResultData.n_score);

                    //족보
                    updaterDisplay.objMyWinType.Init();
                    if (gameCardBetResultData.array_win_types != null && gameCardBetResultData.array_ohter_win_types != null)
                    {
                        updaterDisplay.objMyWinType.Set(gameCardBetResultData.array_win_types, gameCardBetResultData.array_ohter_win_types);
                        updaterDisplay.objEnemyWinType.Set(gameCardBetResultData.array_ohter_win_types, gameCardBetResultData.array_win_types);
                    }

                    yield return new WaitForSeconds(0.05f);
                }
            }
            else
            {
                //눈내림 처리
                for (int i = 0; i < gameCardBetResultData.flipped_card_id_array.Length; ++i)
                {
                    // The enemy's draw waits 0.05 s per card where mine waits 0.3 s. The scores
                    // and combination panels are mirrored, because the acting player is the enemy.
                    objCardBack.GetObjectCardList().SetCard(objCardBack.GetObjectCardList().GetCardCount() - 1, gameCardBetResultData.flipped_card_id_array[i], false);       // 더미패 중 가져옴
                    ObjectCard objC = objCardBack.GetObjectCardList().GetObjectCard(objCardBack.GetObjectCardList().GetCardCount() - 1);                                           // 자리에 카드 옮기기
                    objC.SetParent(enemyData.objHandCardList.GetField(enemyData.objHandCardList.GetIndexBlank()).transform);
                    objC.MovePosition(new Vector3(0, 0, 0), GlobalStaticData.fGetMoveSpeed, false);
                    objCardBack.GetObjectCardList().RemoveCardList(objC);

                    SoundManager.Instance.PlaySE(SoundManager.SE.card1);
                    yield return new WaitForSeconds(0.05f);
                }

                if (gameCardBetResultData.bonus_card_id_array.Length > 1)
                {
                    SoundManager.Instance.PlaySE(SoundManager.SE.twopi);
                }
                else if (gameCardBetResultData.bonus_card_id_array.Length == 1)
                {
                    SoundManager.Instance.PlaySE(SoundManager.SE.onepi);
                }

                // 보너스 피 자리 이동
                for (int i = 0; i < gameCardBetResultData.bonus_card_id_array.Length; ++i)
                {
                    ObjectCard objTemp = myData.objPoint.FindCard(gameCardBetResultData.bonus_card_id_array[i]);
                    enemyData.objPoint.SetMovePoint(objTemp, enemyData.objPoint.GetParent(GlobalStaticData.GetCardStringToPoint(objTemp.GetCardState())));
                    myData.objPoint.SetReposition();

                    SoundManager.Instance.PlaySE(SoundManager.SE.card1);

                    // 고 스코어 변경
                    GameManager.Instance.ObjGame.updaterDisplay.SetEnemyScore(gameCardBetResultData.n_score);
                    GameManager.Instance.ObjGame.updaterDisplay.SetMyScore(gameCardBetResultData.n_other_score);

                    //족보
                    updaterDisplay.objMyWinType.Init();
                    if (gameCardBetResultData.array_win_types != null && gameCardBetResultData.array_ohter_win_types != null)
                    {
                        updaterDisplay.objEnemyWinType.Set(gameCardBetResultData.array_win_types, gameCardBetResultData.array_ohter_win_types);
                        updaterDisplay.objMyWinType.Set(gameCardBetResultData.array_ohter_win_types, gameCardBetResultData.array_win_types);
                    }
                    yield return new WaitForSeconds(0.05f);
                }
            }
        }
        else
        {
            // 뒤집어진 플레이어바닥에 깔기 눈내림
            if (bTakeFloor)
            {
                // On a floor-choice turn the flipped cards were already laid before the choice
                // popup, so nothing is laid here.
                Debug.Log("bTakeFloor :" + bTakeFloor);
            }
            else
            {
                // Lays each flipped card on its month's slot. A month-13 card goes to the slot of
                // the first card played instead, unless the bet type is 5 or no card was played.
                bool bFirstFlip = true;
                for (int i = 0; i < gameCardBetResultData.flipped_card_id_array.Length; ++i)
                {
                    // 뒤집혀진 카드인데 그 패와 같은 자리에 안놓고, 될 패 중에 낸 카드와 같은 뻑 위치에 놓기
                    int index = objFieldList.GetIndex(GlobalStaticData.GetCardStringToMonth(gameCardBetResultData.flipped_card_id_array[i]), false);
                    if (GlobalStaticData.GetCardStringToMonth(gameCardBetResultData.flipped_card_id_array[i]) == 13 && gameCardBetData.bet_type != 5 && gameCardBetData.card_id_array.Length != 0)
                    {
                        index = objFieldList.GetIndex(GlobalStaticData.GetCardStringToMonth(gameCardBetData.card_id_array[0]), false);
                    }

                    objCardBack.GetObjectCardList().SetCard(objCardBack.GetObjectCardList().GetCardCount() - 1, gameCardBetResultData.flipped_card_id_array[i], true);       // 더미패 중 가져옴

                    ObjectCard objC = objCardBack.GetObjectCardList().GetObjectCard(objCardBack.GetObjectCardList().GetCardCount() - 1);                        // 자리에 카드 옮기기
                    objC.SetParent(objFieldList.GetField(index).transform);

                    SoundManager.SE soundEffect = SoundManager.SE.card3;

                    // Only the first flipped card can get the stronger sound. The cards taken this
                    // turn are counted per category with the
                    // IsChoDan/IsHongDan/IsChungDan/IsGwang3 string checks. If the int overloads
                    // accept any count, card6 replaces card3.
                    if (bFirstFlip)
                    {
                        bFirstFlip = false;
                        int nChoDan = 0;
                        int nHongdan = 0;
                        int nChungdan = 0;
                        int nGwang3 = 0;
                        if (gameCardBetResultData.mem_id == myData.n_id)
                        {
                            for (int j = 0; j < gameCardBetResultData.taken_card_id_array.Length; ++j)
                            {
                                if (myData.objPoint.IsChoDan(gameCardBetResultData.taken_card_id_array[j]))
                                {
                                    ++nChoDan;
                                }
                                else if (myData.objPoint.IsHongDan(gameCardBetResultData.taken_card_id_array[j]))
                                {
                                    ++nHongdan;
                                }
                                else if (myData.objPoint.IsChungDan(gameCardBetResultData.taken_card_id_array[j]))
                                {
                                    ++nChungdan;
                                }
                                else if (myData.objPoint.IsGwang3(gameCardBetResultData.taken_card_id_array[j]))
                                {
                                    ++nGwang3;
                                }
                            }
                            if (myData.objPoint.IsChoDan(nChoDan) || myData.objPoint.IsChungDan(nChungdan) || myData.objPoint.IsHongDan(nHongdan) || myData.objPoint.IsGwang3(nGwang3))
                            {
                                soundEffect = SoundManager.SE.card6;
                            }
                        }
                        else
                        {
                            for (int j = 0; j < gameCardBetResultData.taken_card_id_array.Length; ++j)
                            {
                                if (enemyData.objPoint.IsChoDan(gameCardBetResultData.taken_card_id_array[j]))
                                {
                                    ++nChoDan;
                                }
                                else if (enemyData.objPoint.IsHongDan(gameCardBetResultData.taken_card_id_array[j]))
                                {
                                    ++nHongdan;
                                }
                                else if (enemyData.objPoint.IsChungDan(gameCardBetResultData.taken_card_id_array[j]))
                                {
                                    ++nChungdan;
                                }
                                else if (enemyData.objPoint.IsGwang3(gameCardBetResultData.taken_card_id_array[j]))
                                {
                                    ++nGwang3;
                                }
                            }
                            if (enemyData.objPoint.IsChoDan(nChoDan) || enemyData.objPoint.IsChungDan(nChungdan) || enemyData.objPoint.IsHongDan(nHongdan) || enemyData.objPoint.IsGwang3(nGwang3))
                            {
                                soundEffect = SoundManager.SE.card6;
                            }
                        }
                    }



                    objC.BetMovePosition(objFieldList.GetPositionOffset(index), soundEffect);

                    objCardBack.GetObjectCardList().RemoveCardList(objC);


                    // 뒤집어 지는 패 중에 3 7 16이 none 이 아니면, 확인 , 확률이지만 16이 있음
                    if (gameCardBetResultData.take_type_array.Length != 0)
                    {

                        // Animations go only on the last flipped card, one for each matching take
                        // type: jjok, bbuk, daddak, and jabbuk_back shown as jabbuk.
                        for (int j = 0; j < gameCardBetResultData.take_type_array.Length; ++j)
                        {
                            // 마지막으로 뒤집힌 패에 애니메이션
                            if (i == gameCardBetResultData.flipped_card_id_array.Length - 1)
                            {
                                if (gameCardBetResultData.take_type_array[j] == (int)BetType.jjok)
                                {
                                    objC.SetAnimation((int)BetType.jjok);
                                }
                                if (gameCardBetResultData.take_type_array[j] == (int)BetType.bbuk)
                                {
                                    objC.SetAnimation((int)BetType.bbuk);
                                }
                                if (gameCardBetResultData.take_type_array[j] == (int)BetType.jabbuk_back)
                                {
                                    objC.SetAnimation((int)BetType.jabbuk);
                                }
                                if (gameCardBetResultData.take_type_array[j] == (int)BetType.daddak)
                                {
                                    objC.SetAnimation((int)BetType.daddak);
                                }
                            }
                        }
                    }

                    yield return new WaitForSeconds(0.3f);
                }
            }
            yield return new WaitForSeconds(0.05f);

            // 후처리 - 자 폭탄
            for (int i = 0; i < gameCardBetResultData.take_type_array.Length; ++i)
            {
                // Extra pauses per take type: jjok 0.7 s, bbuk 0.8 s, daddak 1 s, and
                // SpecialDestroyThreeAultAndPush 1 s when the last flipped card's slot holds more
                // than three cards. SweepNight only plays a sound.
                if (gameCardBetResultData.take_type_array[i] == (int)BetType.jjok)
                {
                    yield return new WaitForSeconds(0.7f);
                }

                if (gameCardBetResultData.take_type_array[i] == (int)BetType.bbuk)
                {
                    yield return new WaitForSeconds(0.8f);
                }

                if (gameCardBetResultData.take_type_array[i] == (int)TakeType.SpecialDestroyThreeAultAndPush)
                {
                    // 3뻑
                    if (objFieldList.GetField(objFieldList.GetIndex(GlobalStaticData.GetCardStringToMonth(gameCardBetResultData.flipped_card_id_array[gameCardBetResultData.flipped_card_id_array.Length - 1]), false)).transform.childCount > 3)
                    {
                        yield return new WaitForSeconds(1f);
                    }
                }

                // 4뻑, 폭탄
                if (gameCardBetResultData.take_type_array[i] == (int)BetType.daddak)
                {
                    yield return new WaitForSeconds(1f);
                }

                if (gameCardBetResultData.take_type_array[i] == (int)TakeType.SweepNight)
                {
                    // 쓸사운드
                    SoundManager.Instance.PlaySE(SoundManager.SE.pan);
                }
            }

            // 가져간 패 움직일 패에 놓기
            List<ObjectCard> listCardMoveCheck = new List<ObjectCard>();
            // Taken cards move from the field to the acting player's captured pile. Each is
            // collected so the flow can wait for all movement to finish below.
            if (gameCardBetResultData.mem_id == myData.n_id)
            {
                for (int i = 0; i < gameCardBetResultData.taken_card_id_array.Length; ++ i)
                {
                    ObjectCard objTemp = objFieldList.FindObjectCard(gameCardBetResultData.taken_card_id_array[i]);
                    myData.objPoint.SetMovePoint(objTemp, myData.objPoint.GetParent(GlobalStaticData.GetCardStringToPoint(gameCardBetResultData.taken_card_id_array[i])));
                    listCardMoveCheck.Add(objTemp);
                    SoundManager.Instance.PlaySE(SoundManager.SE.card1);
                    yield return new WaitForSeconds(0.05f);
                }

                if (gameCardBetResultData.bonus_card_id_array.Length > 1)
                {
                    //SSAUK2
                    SoundManager.Instance.PlaySE(SoundManager.SE.twopi);
                }
                else if (gameCardBetResultData.bonus_card_id_array.Length == 1)
                {
                    //SSAUK1
                    SoundManager.Instance.PlaySE(SoundManager.SE.onepi);
                }

                // 보너스 카드 놓기
                // 보너스 피 자리 이동
                for (int i = 0; i < gameCardBetResultData.bonus_card_id_array.Length; ++i)
                {
                    // Bonus cards move from the opponent's pile into the actor's, with scores and
                    // combination panels refreshed after each one.
                    ObjectCard objTemp = enemyData.objPoint.FindCard(gameCardBetResultData.bonus_card_id_array[i]);
                    myData.objPoint.SetMovePoint(objTemp, myData.objPoint.GetParent(GlobalStaticData.GetCardStringToPoint(objTemp.GetCardState())));
                    enemyData.objPoint.SetReposition();
                    listCardMoveCheck.Add(objTemp);
                    SoundManager.Instance.PlaySE(SoundManager.SE.card1);

                    // 고 스코어 변경
                    GameManager.Instance.ObjGame.updaterDisplay.SetEnemyScore(gameCardBetResultData.n_other_score);
                    GameManager.Instance.ObjGame.updaterDisplay.SetMyScore(gameCardBetResultData.n_score);

                    //족보
                    updaterDisplay.objMyWinType.Init();
                    updaterDisplay.objMyWinType.Set(gameCardBetResultData.array_win_types,gameCardBetResultData.array_ohter_win_types);
                    updaterDisplay.objEnemyWinType.Set(gameCardBetResultData.array_ohter_win_types,gameCardBetResultData.array_win_types);

                    yield return new WaitForSeconds(0.05f);
                }
            }
            else
            {
                for (int i = 0; i < gameCardBetResultData.taken_card_id_array.Length; ++i)
                {
                    ObjectCard objTemp = objFieldList.FindObjectCard(gameCardBetResultData.taken_card_id_array[i]);
                    enemyData.objPoint.SetMovePoint(objTemp, enemyData.objPoint.GetParent(GlobalStaticData.GetCardStringToPoint(gameCardBetResultData.taken_card_id_array[i])));
                    listCardMoveCheck.Add(objTemp);
                    SoundManager.Instance.PlaySE(SoundManager.SE.card1);
                    yield return new WaitForSeconds(0.05f);
                }

                if(gameCardBetResultData.bonus_card_id_array.Length > 1)
                {
                    //SSAUK2
                    SoundManager.Instance.PlaySE(SoundManager.SE.twopi);
                }
                else if(gameCardBetResultData.bonus_card_id_array.Length == 1)
                {
                    //SSAUK1
                    SoundManager.Instance.PlaySE(SoundManager.SE.onepi);
                }

                // 보너스 피 자리 이동
                for (int i = 0; i < gameCardBetResultData.bonus_card_id_array.Length; ++i)
                {
                    ObjectCard objTemp = myData.objPoint.FindCard(gameCardBetResultData.bonus_card_id_array[i]);
                    enemyData.objPoint.SetMovePoint(objTemp, enemyData.objPoint.GetParent(GlobalStaticData.GetCardStringToPoint(objTemp.GetCardState())));
                    myData.objPoint.SetReposition();
                    listCardMoveCheck.Add(objTemp);
                    SoundManager.Instance.PlaySE(SoundManager.SE.card1);

                    // 고 스코어 변경
                    GameManager.Instance.ObjGame.updaterDisplay.SetMyScore(gameCardBetResultData.n_other_score);
                    GameManager.Instance.ObjGame.updaterDisplay.SetEnemyScore(gameCardBetResultData.n_score);

                    //족보
                    updaterDisplay.objEnemyWinType.Init();
                    updaterDisplay.objEnemyWinType.Set(gameCardBetResultData.array_win_types, gameCardBetResultData.array_ohter_win_types);
                    updaterDisplay.objMyWinType.Set(gameCardBetResultData.array_ohter_win_types, gameCardBetResultData.array_win_types);

                    yield return new WaitForSeconds(0.05f);
                }
            }

            // 옮긴 카드의 위치가 완료될 때까지 대기
            for (int i = 0; i < listCardMoveCheck.Count; ++i)
            {
                // Waits on each moved card in list order; a card still moving holds the flow.
                while (listCardMoveCheck[i].IsMove())
                {
                    yield return null;
                }
            }

            yield return new WaitForSeconds(0.1f);

            // 콤보처리
            if (gameCardBetResultData.mem_id == myData.n_id)
            {
                // Combination effects are chosen from the acting player's captured pile;
                // ShowMungdda gets true for me and false for the enemy.
                parentEffect.ShowChoDan(myData.objPoint.CheckChoDanSet());
                parentEffect.ShowChungDan(myData.objPoint.IsChungDan());
                parentEffect.ShowHongDan(myData.objPoint.IsHongDan());
                parentEffect.ShowGodori(myData.objPoint.IsGodori());
                //콤보 이펙트

                parentEffect.ShowGwang5(myData.objPoint.IsGwang5());

                
                parentEffect.ShowGwang4(myData.objPoint.IsGwang4());
                
                parentEffect.ShowGwang3(myData.objPoint.IsGwang3());
                parentEffect.ShowMungdda(myData.objPoint.IsMungdda(),true);
            }
            else
            {
                parentEffect.ShowChoDan(enemyData.objPoint.CheckChoDanSet());
                parentEffect.ShowChungDan(enemyData.objPoint.IsChungDan());
                parentEffect.ShowHongDan(enemyData.objPoint.IsHongDan());
                parentEffect.ShowGodori(enemyData.objPoint.IsGodori());

                //콤보 이펙트
                parentEffect.ShowGwang5(enemyData.objPoint.IsGwang5());

                parentEffect.ShowGwang4(enemyData.objPoint.IsGwang4());

                parentEffect.ShowGwang3(enemyData.objPoint.IsGwang3());
                parentEffect.ShowMungdda(enemyData.objPoint.IsMungdda(), false);
            }
            
            // 족보계산      
            if (gameCardBetResultData.mem_id == UserManager.Instance.n_id)
            {
                // The fourth display value is the bomb count plus the wave count. For example, 1
                // bomb and 2 waves show 3.
                GameManager.Instance.ObjGame.updaterDisplay.SetMyDisplay(gameCardBetResultData.n_score, gameCardBetResultData.n_go_count, gameCardBetResultData.n_stiff_count, gameCardBetResultData.n_bomb_count + gameCardBetResultData.n_wave_count);
                updaterDisplay.objMyWinType.Init();
                updaterDisplay.objEnemyWinType.Init();
                updaterDisplay.objMyWinType.Set(gameCardBetResultData.array_win_types, gameCardBetResultData.array_ohter_win_types);
                updaterDisplay.objEnemyWinType.Set(gameCardBetResultData.array_ohter_win_types, gameCardBetResultData.array_win_types);
            }
            else
            {
                GameManager.Instance.ObjGame.updaterDisplay.SetEnemyDisplay(gameCardBetResultData.n_score, gameCardBetResultData.n_go_count, gameCardBetResultData.n_stiff_count, gameCardBetResultData.n_bomb_count + gameCardBetResultData.n_wave_count);
                updaterDisplay.objMyWinType.Init();
                updaterDisplay.objEnemyWinType.Init();
                updaterDisplay.objEnemyWinType.Set(gameCardBetResultData.array_win_types, gameCardBetResultData.array_ohter_win_types);
                updaterDisplay.objMyWinType.Set(gameCardBetResultData.array_ohter_win_types, gameCardBetResultData.array_win_types);
            }

            // 족보계산 예외처리
            for (int i = 0; i < gameCardBetResultData.take_type_array.Length; ++i)
            {
                // 9
                if (gameCardBetResultData.take_type_array[i] == (int)TakeType.Move9)
                {
                    // On Move9, the acting player decides whether to move the card "9_10", and on
                    // timeout the answer is yes. Only the first Move9 entry is handled, since both
                    // outcomes leave the loop with break.
                    PopupNineEnemy popupNineEnemy = null;
                    if(gameCardBetResultData.mem_id == myData.n_id)
                    {
                        PopupNine popup = Instantiate(Resources.Load<GameObject>("Prefabs/PopupUI/PopupNine"), parentPopup.transform).GetComponent<PopupNine>();
                        popup.SetAction(() =>
                        {
                            SocketManager.Instance.RequestMoveNine(true);
                        }, () =>
                        {
                            SocketManager.Instance.RequestMoveNine(false);
                        });

                        objMyTimer.InitTimer();
                        objMyTimer.StartTimer();
                        actionTimeOver = () =>
                        {
                            popup.ButtonYes();
                            actionTimeOver = null;
                        };
                    }
                    else
                    {
                        popupNineEnemy = Instantiate(Resources.Load<GameObject>("Prefabs/PopupUI/PopupNineEnemy"), parentPopup.transform).GetComponent<PopupNineEnemy>();

                        objEnemyTimer.InitTimer();
                        objEnemyTimer.StartTimer();
                    }

                    // 9선택 창 기다리는 중
                    while(gameMoveNineData == null)
                    {
                        // Waits for the Move9 answer, logging each frame; then the enemy waiting
                        // popup is removed and both timers stop.
                        Debug.Log("ntMoveNine값 서버에서 전송 대기중");
                        textDebug.AddMessage("ntMoveNine값 서버에서 전송 대기중");

                        yield return null;
                    }

                    if(popupNineEnemy != null)
                    {
                        Destroy(popupNineEnemy.gameObject);
                    }
                    objMyTimer.EndTimer();
                    objEnemyTimer.EndTimer();
                    actionTimeOver = null;
                    // 이펙트
                    if(gameMoveNineData.n_id == myData.n_id)
                    {
                        // 내가 옮겼다.
                        if (gameMoveNineData.b_is_move)
                        {
                            // On a move, "9_10" goes to point group 1, the pile is repositioned
                            // and the card's state is changed; without a move, only its image is
                            // changed.
                            ObjectCard card = myData.objPoint.FindCard("9_10");
                            if(card != null)
                            {
                                myData.objPoint.SetMovePoint(card, myData.objPoint.GetParent(1));
                                myData.objPoint.SetReposition();
                                card.ChangeCardState9_10To9_2();
                            }
                            SoundManager.Instance.PlaySE(SoundManager.SE.card1);
                        }
                        else
                        {
                            myData.objPoint.FindCard("9_10").ChageMoveNineImage();
                        }
                    }
                    else
                    {
                        // 상대가 옮겼다.
                        if (gameMoveNineData.b_is_move)
                        {
                            ObjectCard card = enemyData.objPoint.FindCard("9_10");
                            if (card != null)
                            {
                                enemyData.objPoint.SetMovePoint(card, enemyData.objPoint.GetParent(1));
                                enemyData.objPoint.SetReposition();
                                card.ChangeCardState9_10To9_2();
                            }
                            SoundManager.Instance.PlaySE(SoundManager.SE.card1);
                        }
                        else
                        {
                            enemyData.objPoint.FindCard("9_10").ChageMoveNineImage();
                        }
                    }

                    // 9을 옮기지 않았을 때 위에 족보계산을 패스 해줌, 옮겼다면 족보 계산
                    if(!gameMoveNineData.b_is_move)
                    {

                        // Without a move, the scores shown earlier stand and the loop ends here.
                        break;
                    }
                    // With a move, the display is recomputed from the Move9 reply's score and win
                    // types, while the go, stiff, bomb and wave counts still come from the bet
                    // result.
                    if (gameCardBetResultData.mem_id == UserManager.Instance.n_id)
                    {
                        GameManager.Instance.ObjGame.updaterDisplay.SetMyDisplay(gameMoveNineData.n_score, gameCardBetResultData.n_go_count, gameCardBetResultData.n_stiff_count, gameCardBetResultData.n_bomb_count + gameCardBetResultData.n_wave_count);
                        updaterDisplay.objMyWinType.Init();
                        updaterDisplay.objEnemyWinType.Init();
                        updaterDisplay.objMyWinType.Set(gameMoveNineData.array_win_types, gameMoveNineData.array_other_win_types);
                        updaterDisplay.objEnemyWinType.Set(gameMoveNineData.array_other_win_types, gameMoveNineData.array_win_types);
                    }
                    else
                    {
                        GameManager.Instance.ObjGame.updaterDisplay.SetEnemyDisplay(gameMoveNineData.n_score, gameCardBetResultData.n_go_count, gameCardBetResultData.n_stiff_count, gameCardBetResultData.n_bomb_count + gameCardBetResultData.n_wave_count);
                        updaterDisplay.objMyWinType.Init();
                        updaterDisplay.objEnemyWinType.Init();
                        updaterDisplay.objEnemyWinType.Set(gameMoveNineData.array_win_types, gameMoveNineData.array_other_win_types);
                        updaterDisplay.objMyWinType.Set(gameMoveNineData.array_other_win_types, gameMoveNineData.array_win_types);
                    }

                    break;
                }
            }

            // GO or STOP 대기하는 중
            bool bIsGO = false;

            // A go is offered from two sources: the Move9 reply's b_is_go, and a ThirtyPoint take
            // type, which forces it. Either way, if the actor's hand list reports GetCount 0, no
            // go is offered and the round ends.
            if (gameMoveNineData != null)
            {
                bIsGO = gameMoveNineData.b_is_go;
                // 고가 뜰 수 없으므로 게임 끝
                if (gameCardBetResultData.mem_id == myData.n_id)
                {
                    if (myData.objHandCardList.GetCount() == 0)
                    {
                        bIsGO = false;
                        bIsGameEnd = true;
                    }
                }
                else
                {
                    if (enemyData.objHandCardList.GetCount() == 0)
                    {
                        bIsGO = false;
                        bIsGameEnd = true;
                    }
                }
            }

            // 피박때문에 1턴만 하고 그만두기
            for (int i = 0; i < gameCardBetResultData.take_type_array.Length; ++i)
            {
                if (gameCardBetResultData.take_type_array[i] == (int)TakeType.ThirtyPoint)
                {
                    bIsGO = true;
                    // 고가 뜰 수 없으므로 게임 끝
                    if (gameCardBetResultData.mem_id == myData.n_id)
                    {
                        if (myData.objHandCardList.GetCount() == 0)
                        {
                            bIsGO = false;
                            bIsGameEnd = true;
                        }
                    }
                    else
                    {
                        if (enemyData.objHandCardList.GetCount() == 0)
                        {
                            bIsGO = false;
                            bIsGameEnd = true;
                        }
                    }
                }
            }

            // Go판정
            if (bIsGO)
            {
                PopupGoEnemy popupEnemy = null;
                if (gameCardBetResultData.mem_id == myData.n_id)
                {
                    // The popup shows the Move9 reply's final score, money and win types when the
                    // 9 was moved; otherwise it shows those from the bet result.
                    PopupGoMy popupMy = Instantiate(Resources.Load<GameObject>("Prefabs/PopupUI/PopupGoMy"), parentPopup.transform).GetComponent<PopupGoMy>();

                    // 9 이동
                    if (gameMoveNineData != null)
                    {
                        if (gameMoveNineData.b_is_move)
                        {
                            popupMy.Set(gameMoveNineData.n_final_score, gameCardBetResultData.n_go_count, gameMoveNineData.big_take_money, gameMoveNineData.array_win_types);
                        }
                        else
                        {
                            popupMy.Set(gameCardBetResultData.n_final_score, gameCardBetResultData.n_go_count, gameCardBetResultData.big_take_money, gameCardBetResultData.array_win_types);
                        }
                    }
                    else
                    {
                        popupMy.Set(gameCardBetResultData.n_final_score, gameCardBetResultData.n_go_count, gameCardBetResultData.big_take_money, gameCardBetResultData.array_win_types);
                    }

                    // Choosing stop also ends the round locally, through bIsGameEnd.
                    popupMy.SetAction(() =>
                    {
                        SocketManager.Instance.RequestGo(true);
                        actionTimeOver = null;
                    }, () =>
                    {
                        SocketManager.Instance.RequestGo(false);
                        actionTimeOver = null;
                        bIsGameEnd = true;
                    });

                    objMyTimer.InitTimer();
                    objMyTimer.StartTimer();
                    // On timeout, go is chosen.
                    actionTimeOver = () =>
                    {
                        popupMy.ButtonGo();
                        actionTimeOver = null;
                    };
                }
                else
                {
                    popupEnemy = Instantiate(Resources.Load<GameObject>("Prefabs/PopupUI/PopupGoEnemy"), parentPopup.transform).GetComponent<PopupGoEnemy>();

                    objEnemyTimer.InitTimer();
                    objEnemyTimer.StartTimer();
                }

                while (gameGoData == null)
                {
                    // Waits for the go reply, logging each frame; then the timers stop, the hook
                    // is cleared, and the enemy's waiting popup is removed.
                    Debug.Log("ntGo 값 서버에서 전송 대기중");
                    textDebug.AddMessage("ntGo 값 서버에서 전송 대기중");
                    yield return null;
                }

                objMyTimer.EndTimer();
                objEnemyTimer.EndTimer();
                actionTimeOver = null;
                if(popupEnemy != null)
                {
                    Destroy(popupEnemy.gameObject);
                }

                // 만약 고 했다면
                if (gameGoData.b_is_go && gameGoData.n_id == gameCardBetResultData.mem_id)
                {
                    // 클라-서버 간 게임 정보 GO 횟수를 상대가 값을 전송 해줌
                    int go = gameCardBetResultData.n_go_count + 1;
                    // The new go number is the count before this turn plus one. The sound is
                    // offset from Go_1 and the prefab is named go1 to go9, so counts above nine
                    // get no effect. For example, n_go_count 2 gives go 3, which plays Go_1 + 2
                    // and loads go3.
                    if (go >= 1 && go <= 9)
                    {
                        // Go 이펙트 표시
                        SoundManager.Instance.PlaySE(SoundManager.SE.Go_1 + (go - 1));
                        Instantiate(Resources.Load("Prefabs/Animation/go" + go), parentEffect.transform);
                        Debug.Log("Go" + go);
                    }

                    // 고 스코어 변경
                    if (gameGoData.n_id == UserManager.Instance.n_id)
                    {
                        // The display takes the score and go count from the go reply.
                        GameManager.Instance.ObjGame.updaterDisplay.SetMyDisplay(gameGoData.n_score, gameGoData.n_go_count, gameCardBetResultData.n_stiff_count, gameCardBetResultData.n_bomb_count + gameCardBetResultData.n_wave_count);
                    }
                    else
                    {
                        GameManager.Instance.ObjGame.updaterDisplay.SetEnemyDisplay(gameGoData.n_score, gameGoData.n_go_count, gameCardBetResultData.n_stiff_count, gameCardBetResultData.n_bomb_count + gameCardBetResultData.n_wave_count);
                    }
                }
                else
                {
                    // Any other go reply ends the round, including a stop or a reply naming the
                    // other player.
                    bIsGameEnd = true;
                }
            }

            // 미션 파괴 횟수 체크
            objMission.AddTurnCount();
        }

        // The go reply is cleared after this pause so the next turn's go wait blocks again. The
        // mission turn count above is added only on turns that took the normal branch.
        yield return new WaitForSeconds(0.1f);
        //나가리 체크
        gameGoData = null;
        myData.objHandCardList.SortCardPosition(true);

        // 잭팟 체크 
        // 보너스 정산
        if (gameUpdateGameMoney != null)
        {
            // At least two entries are needed. Whichever entry has my id updates UserManager and
            // myData; the other updates enemyData's money and star data when an opponent is
            // present.
            if (gameUpdateGameMoney.userList != null)
            {
                if (gameUpdateGameMoney.userList.Length >= 2)
                {
                    string nickName = "";
                    string result = string.Empty;
                    // userlist array 0 == me
                    if (gameUpdateGameMoney.userList[0].n_id == myData.n_id)
                    {
                        nickName = GameManager.Instance.ObjGame.myData.str_nickname;
                        UserManager.Instance.n_money = gameUpdateGameMoney.userList[0].big_money;
                        UserManager.Instance.n_reward = gameUpdateGameMoney.userList[0].n_reward;
                        UserManager.Instance.f_key_gauge = gameUpdateGameMoney.userList[0].f_key_gauge;
                        UserManager.Instance.f_star_gauge = gameUpdateGameMoney.userList[0].f_star_gauge;
                        UserManager.Instance.f_bell_gauge = gameUpdateGameMoney.userList[0].f_bell_gauge;
                        UserManager.Instance.n_bell_count = gameUpdateGameMoney.userList[0].n_bell_count;
                        UserManager.Instance.n_star_level = gameUpdateGameMoney.userList[0].n_star_level;

                        myData.n_money = gameUpdateGameMoney.userList[0].big_money;

                        if (enemyData != null)
                        {
                            enemyData.n_money = gameUpdateGameMoney.userList[1].big_money;
                            enemyData.f_star_gauge = gameUpdateGameMoney.userList[1].f_star_gauge;
                            enemyData.n_star_level = gameUpdateGameMoney.userList[1].n_star_level;
                        }
                    }
                    else
                    {
                        nickName = GameManager.Instance.ObjGame.enemyData.str_nickname;
                        UserManager.Instance.n_money = gameUpdateGameMoney.userList[1].big_money;
                        UserManager.Instance.n_reward = gameUpdateGameMoney.userList[1].n_reward;
                        UserManager.Instance.f_key_gauge = gameUpdateGameMoney.userList[1].f_key_gauge;
                        UserManager.Instance.f_star_gauge = gameUpdateGameMoney.userList[1].f_star_gauge;
                        UserManager.Instance.f_bell_gauge = gameUpdateGameMoney.userList[1].f_bell_gauge;
                        UserManager.Instance.n_bell_count = gameUpdateGameMoney.userList[1].n_bell_count;
                        UserManager.Instance.n_star_level = gameUpdateGameMoney.userList[1].n_star_level;

                        myData.n_money = gameUpdateGameMoney.userList[1].big_money;
                        if (enemyData != null)
                        {
                            enemyData.n_money = gameUpdateGameMoney.userList[0].big_money;
                            enemyData.f_star_gauge = gameUpdateGameMoney.userList[0].f_star_gauge;
                            enemyData.n_star_level = gameUpdateGameMoney.userList[0].n_star_level;
                        }
                    }
                    // The chat line is chosen by betting type. For Ppuk, the amount userList[0]
                    // took is compared with the stakes: 5 × stakes gives the first message and 10
                    // × stakes the second. For example, stakes 100 and a take of 1000 give the
                    // second.
                    switch (gameUpdateGameMoney.bettingType)
                    {
                        case (int)BettingType.Ppuk:         // 뻑
                            if(RoomManager.Instance.n_stakes * 5 == gameUpdateGameMoney.userList[0].big_take_money)
                            {
                                result = "※ 첫 뻑";
                            }
                            else if(RoomManager.Instance.n_stakes * 10 == gameUpdateGameMoney.userList[0].big_take_money)
                            {
                                result = "※ 이연 뻑";
                            }
                            break;
                        case (int)BettingType.TkaDak:       // 따닥
                            result = "※ 첫 따닥";
                            break;
                        case (int)BettingType.Ssuck:        // 쓸
                            result = "※ 첫 쪽";
                            break;
                    }
                    textChat.AddMessage(result);
                    textChat.AddMessage("※ " + nickName + "님 : +" + gameUpdateGameMoney.userList[0].big_take_money.ToString() + "백만알");

                    // Star 애니메이션
                    int nMy = (gameUpdateGameMoney.userList[0].n_id == myData.n_id) ? 0 : 1;
                    // nMy is my index in the list and 1 - nMy the opponent's. My star animation
                    // plays at the bottom and theirs at the top, and the flow waits until both
                    // have destroyed themselves.
                    if (gameUpdateGameMoney.userList[nMy].n_levelup_jp > 0)
                    {
                        objStarAnimationBottom = Instantiate(Resources.Load("Prefabs/Animation/Animation_StarBottom"), parentEffect.transform) as GameObject;
                        objStarAnimationBottom.GetComponent<ObjectAnimationStar>().Set(gameUpdateGameMoney.userList[nMy].n_levelup_jp);
                    }
                    
                    if(gameUpdateGameMoney.userList[1 - nMy].n_levelup_jp > 0)
                    {
                        objStarAnimationTop = Instantiate(Resources.Load("Prefabs/Animation/Animation_StarTop"), parentEffect.transform) as GameObject;
                        objStarAnimationTop.GetComponent<ObjectAnimationStar>().Set(gameUpdateGameMoney.userList[1 - nMy].n_levelup_jp);
                    }

                    while (objStarAnimationTop != null || objStarAnimationBottom != null)
                    {
                        yield return null;
                    }
                }
            }
        }

        // A result reply ends the round even if no step above set bIsGameEnd.
        if(gameResultData != null)
        {
            fileLog.Get.Log("gameResultData :" + gameResultData);
            bIsGameEnd = true;
        }

        // 게임 끝났을 때
        if (bIsGameEnd)
        {
            fileLog.Get.Log("게임 종료 bIsGameEnd :" + bIsGameEnd.ToString());
            fileLog.Get.Log("gameResultData :" + JsonUtility.ToJson(gameResultData));

            // 족보계산       
            if (gameCardBetResultData.mem_id == UserManager.Instance.n_id)
            {
                // The final combination panels are redrawn from the last bet result, with the
                // acting side first.
                updaterDisplay.objMyWinType.Init();
                if (gameCardBetResultData.array_ohter_win_types != null)
                {
                    updaterDisplay.objMyWinType.Set(gameCardBetResultData.array_win_types, gameCardBetResultData.array_ohter_win_types);
                    updaterDisplay.objEnemyWinType.Set(gameCardBetResultData.array_ohter_win_types, gameCardBetResultData.array_win_types);
                }
            }
            // 적이라면
            else
            {
                updaterDisplay.objEnemyWinType.Init();
                if (gameCardBetResultData.array_ohter_win_types != null)
                {
                    updaterDisplay.objEnemyWinType.Set(gameCardBetResultData.array_win_types, gameCardBetResultData.array_ohter_win_types);
                    updaterDisplay.objMyWinType.Set(gameCardBetResultData.array_ohter_win_types, gameCardBetResultData.array_win_types);
                }
            }

            // 내가 나라면 적패 오픈
            GameObject.Find("ObjCard_Enemy").GetComponent<ObjectHandCardList>().ShowHandCard();
            // 더미 카드 개별 뒤집기 표시
            if (objCardBack.transform.GetChild(0).childCount > 0)
            {
                // At round end the opponent's hand is revealed. If the draw pile still holds
                // cards, ShowRandomCard runs on it.
                objCardBack.transform.GetChild(0).GetComponent<ObjectCardList>().ShowRandomCard();
            }
            // Result state keeps ButtonCard and the key shortcuts inactive.
            eGameState = GameState.Result;

            // 게임 끝 결과값을 받는 게 올 때 까지 기다림.
            while (gameResultData == null)
            {
                // Waits for the game result, logging each frame.
                Debug.Log("ntGameResult 값 서버에서 전송 대기중");
                textDebug.AddMessage("ntGameResult 값 서버에서 전송 대기중");
                yield return null;
            }
            yield return new WaitForSeconds(0.05f);

            // 나가리 체크
            bool bNagari = false;
            // The round is nagari when any win type in the result equals WinType.nagari.
            for (int i = 0; i < gameResultData.array_win_types.Length; ++i)
            {
                if (gameResultData.array_win_types[i] == (int)WinType.nagari) { bNagari = true; }
            }
            if (!bNagari)
            {
                // 9>10으로 바뀐 케이스
                for (int i = 0; i < gameResultData.userList.Length; ++ i)
                {
                    // Outside nagari, each player flagged b_is_move_nine_ten has "9_10" moved to
                    // group 1, as in the Move9 step. Here the pile is repositioned before the move
                    // rather than after.
                    if (gameResultData.userList[i].b_is_move_nine_ten)
                    {
                        if (gameResultData.userList[i].n_id == myData.n_id)
                        {
                            ObjectCard card = myData.objPoint.FindCard("9_10");
                            if (card != null)
                            {
                                myData.objPoint.SetReposition();
                                myData.objPoint.SetMovePoint(card, myData.objPoint.GetParent(1));
                                card.ChangeCardState9_10To9_2();
                            }
                        }
                        else
                        {
                            ObjectCard card = enemyData.objPoint.FindCard("9_10");
                            if (card != null)
                            {
                                enemyData.objPoint.SetReposition();
                                enemyData.objPoint.SetMovePoint(card, enemyData.objPoint.GetParent(1));
                                card.ChangeCardState9_10To9_2();
                            }
                        }
                    }
                }
            }
            yield return new WaitForSeconds(0.1f);

            // 게임 끝나고 2초 후에, 방이동이 되게 코루틴 돌림
            coroutineMoveRoom = StartCoroutine(waitRoomMove());
            // Both two-second timers start here. waitRoomMove opens the gate that the win path
            // waits on, and waitGameResultEnd sends the result-end request. Init stops both.
            coroutineGameResultEnd = StartCoroutine(waitGameResultEnd());

            //게임 끝
            fileLog.Get.Log("Show GameEndPupop");

            // 나가리 팝업 보여주기
            // 값을 다 받으면, 팝업창 뜸
            if (bNagari)
            {
                // The nagari path does not wait on the gate. Its popup shows n_nagari_count,
                // closes on OK or timeout, and the show-result request is sent at once.
                bResultPopup = true;

                SoundManager.Instance.PlaySE(SoundManager.SE.drop);
                SoundManager.Instance.PlaySE(SoundManager.SE.nagari);
                Nagariicon.SetActive(true); // 나가리 아이콘

                PopupNagari popup = Instantiate(Resources.Load<GameObject>("Prefabs/PopupUI/PopupNagari"), parentPopup.transform).GetComponent<PopupNagari>();
                popup.Set(gameResultData.n_nagari_count);

                popup.SetAction(() =>
                {
                    objMyTimer.EndTimer();
                    actionTimeOver = null;
                    bResultPopup = false;
                });

                actionTimeOver = () =>
                {
                    popup.ButtonOK();
                };
                objMyTimer.InitTimer();
                objMyTimer.StartTimer();
                SocketManager.Instance.requestShowGameResult();
            }
            else
            {
                bResultPopup = true;
                Nagariicon.SetActive(false);
                PopupResult popupResult = Instantiate(Resources.Load<GameObject>("Prefabs/PopupUI/PopupResult"), parentPopup.transform).GetComponent<PopupResult>();
                string szNick = "";
                long nGetMoney = 0;
                int nScore = 0;
                // The three-bbuk mark is off by default and is switched on below only if a result
                // win type asks for it.
                popupResult.SetThreeBbuk(false);
                // Balances, rewards, gauges and star data come from whichever list entry is me.
                // The opponent's money goes to enemyData.
                if (gameResultData.userList[0].n_id == myData.n_id)
                {
                    UserManager.Instance.n_money = gameResultData.userList[0].big_money;
                    UserManager.Instance.n_reward = gameResultData.userList[0].n_reward;
                    UserManager.Instance.f_key_gauge = gameResultData.userList[0].f_key_gauge;
                    UserManager.Instance.f_star_gauge = gameResultData.userList[0].f_star_gauge;
                    UserManager.Instance.f_bell_gauge = gameResultData.userList[0].f_bell_gauge;
                    UserManager.Instance.n_bell_count = gameResultData.userList[0].n_bell_count;
                    UserManager.Instance.n_star_level = gameResultData.userList[0].n_star_level;
                    myData.n_money = gameResultData.userList[0].big_money;
                    enemyData.n_money = gameResultData.userList[1].big_money;
                }
                else
                {
                    UserManager.Instance.n_money = gameResultData.userList[1].big_money;
                    UserManager.Instance.n_reward = gameResultData.userList[1].n_reward;
                    UserManager.Instance.f_key_gauge = gameResultData.userList[1].f_key_gauge;
                    UserManager.Instance.f_star_gauge = gameResultData.userList[1].f_star_gauge;
                    UserManager.Instance.f_bell_gauge = gameResultData.userList[1].f_bell_gauge;
                    UserManager.Instance.n_bell_count = gameResultData.userList[1].n_bell_count;
                    UserManager.Instance.n_star_level = gameResultData.userList[1].n_star_level;
                    myData.n_money = gameResultData.userList[1].big_money;
                    enemyData.n_money = gameResultData.userList[0].big_money;
                }
                
                // 쓰리뻑이 있으면 쓰리뻑 표시	
                for (int i = 0; i < gameResultData.array_win_types.Length; ++i)
                {
                    // For a threebbuk win type, bbuk count 3 goes on my display if userList[0]
                    // scored 0, and on the enemy's display otherwise.
                    if (gameResultData.array_win_types[i] == (int)WinType.threebbuk)
                    {
                        // 쓰리 뻑 횟수 쓰리뻑으로 띄우기
                        if (gameResultData.userList[0].n_score == 0)
                        {
                            updaterDisplay.SetMyBbukCount(3);
                        }
                        else
                        {
                            updaterDisplay.SetEnemyBbukCount(3);
                        }
                        // 쓰리뻑!	
                        popupResult.SetThreeBbuk(true);
                    }
                }


                int nGoCount = 0;
                // 나가리가 되면 n_score = 0
                if (gameResultData.userList[0].n_score == 0)
                {
                    if (gameResultData.userList[0].n_id == myData.n_id)
                    {
                        szNick = enemyData.str_nickname;
                        nGetMoney = gameResultData.userList[1].big_take_money;
                        UserManager.Instance.n_lose = gameResultData.userList[0].n_lose;
                        nScore = gameResultData.userList[1].n_score;
                        nGoCount = enemyData.n_go_count;
                    }
                    else
                    {
                        szNick = myData.str_nickname;
                        nGetMoney = gameResultData.userList[1].big_take_money;
                        nScore = gameResultData.userList[1].n_score;
                        nGoCount = myData.n_go_count;
                    }
                }
                else
                {
                    if (gameResultData.userList[0].n_id == myData.n_id)
                    {
                        nScore = gameResultData.userList[0].n_score;
                        nGetMoney = gameResultData.userList[0].big_take_money;
                        szNick = myData.str_nickname;
                        UserManager.Instance.n_win = gameResultData.userList[0].n_win;
                        SoundManager.Instance.PlaySE(SoundManager.SE.win);
                        nGoCount = myData.n_go_count;
                    }
                    else
                    {
                        nScore = gameResultData.userList[0].n_score;
                        nGetMoney = gameResultData.userList[0].big_take_money;
                        szNick = enemyData.str_nickname;
                        nGoCount = enemyData.n_go_count;
                    }
                }
                fileLog.Get.Log("팝업창 세팅 popupResult 객체" + popupResult);
                if(popupResult == null)
                {
                    fileLog.Get.Log("popupResult 객체 Null!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
                }
                // All three branches pass the same values to the popup; only the log line differs.
                if (gameResultData.userList[0].n_id == myData.n_id)
                {
                    fileLog.Get.Log("내 팝업창 세팅 nScore :" + nScore + " nGoCount :" + nGoCount + " szNick :" + szNick + " nWinMoney :" + nGetMoney.ToString("#,###") + "  gameResultData.array_win_types :" + gameResultData.array_win_types);
                    popupResult.Set(nScore, nGoCount, szNick, nGetMoney.ToString("#,###"), gameResultData.array_win_types);
                }
                else if (gameResultData.userList[0].n_id == enemyData.n_id)
                {
                    fileLog.Get.Log("적 팝업창 세팅 nScore :" + nScore + " nGoCount :" + nGoCount + " szNick :" + szNick + " nWinMoney :" + nGetMoney.ToString("#,###") + "  gameResultData.array_win_types :" + gameResultData.array_win_types);

                    popupResult.Set(nScore, nGoCount, szNick, nGetMoney.ToString("#,###"), gameResultData.array_win_types);
                }
                else
                {
                    popupResult.Set(nScore, nGoCount, szNick, nGetMoney.ToString("#,###"), gameResultData.array_win_types);
                }

                // 다른 플레이어가 확인버튼을 누르기전에 게임이 시작될 수 있으므로, 값 초기화는 뒤로 미룸
                popupResult.SetAction(() =>
                {
                    actionTimeOver = null;
                    bResultPopup = false;
                });

                // After asking the server to show the result, the flow waits for waitRoomMove's
                // gate, two seconds after it started, before writing the chat line. yield return
                // false waits one frame, just like null.
                SocketManager.Instance.requestShowGameResult();
                // 팝업창 정리하는 시간이 필요해서 몇초 후에 방에 가게 방 이동
                while (!GameEndResultRoomMove)
                {
                    Debug.Log("GameEndResultRoomMove : " + GameEndResultRoomMove);
                    fileLog.Get.Log("GameEndResultRoomMove Is Not true");
                    yield return false;
                }
                textChat.AddMessage(szNick + " : " + nScore.ToString() + "점 승리");

                // bRewardEvent is true if any player won winner money or jackpot levels. A player
                // who is leaving the game has the panel hidden only when there is no reward to
                // show.
                bool bRewardEvent = false;
                // 돈 획득
                for (int i = 0; i < gameResultData.userList.Length; ++i)
                {
                    if (gameResultData.userList[i].n_take_winner_money > 0)
                    {
                        bRewardEvent = true;
                    }
                    if(gameResultData.userList[i].n_levelup_jp > 0)
                    {
                        bRewardEvent = true;
                    }
                }

                for (int i = 0; i < gameResultData.userList.Length; ++i)
                {

                    //게임 나가는 경우 결과 패널 숨기기
                    if (gameResultData.userList[i].b_is_game_out && gameResultData.userList[i].n_id == UserManager.Instance.n_id)
                    {
                        if (!bRewardEvent)
                        {
                            popupResult.HidePanel();
                        }
                    }
                }

                for (int i = 0; i < gameResultData.userList.Length; ++i)
                {
                    // A win-win animation plays for each player with winner money, unless
                    // ShowWinWinGame set NoEv. The grade (1–3) picks the prefab, at the bottom for
                    // me and the top for the opponent.
                    if (gameResultData.userList[i].n_take_winner_money > 0 && !NoEv)
                    {
                        // 내 / 적인 위너
                        if (gameResultData.userList[i].n_id == myData.n_id)
                        {
                            //10승 1로비
                            if (gameResultData.userList[i].n_winner_grade == 1)
                            {
                                // 블론즈
                                objWinWinAnimation = Instantiate(Resources.Load("Prefabs/Animation/Animation_WinWinBrozenBottom"), parentEffect.transform) as GameObject;
                            }
                            else if (gameResultData.userList[i].n_winner_grade == 2)
                            {
                                // 실버
                                objWinWinAnimation = Instantiate(Resources.Load("Prefabs/Animation/Animation_WinWinSilverBottom"), parentEffect.transform) as GameObject;
                            }
                            else if (gameResultData.userList[i].n_winner_grade == 3)
                            {
                                // 골드
                                objWinWinAnimation = Instantiate(Resources.Load("Prefabs/Animation/Animation_WinWinGoldBottom"), parentEffect.transform) as GameObject;
                            }
                            if (objWinWinAnimation != null)
                            {
                                objWinWinAnimation.GetComponent<ObjectAnimationWinWin>().Set(gameResultData.userList[i].n_take_winner_money);
                            }
                        }
                        else
                        {
                            //10승 1로비
                            if (gameResultData.userList[i].n_winner_grade == 1)
                            {
                                // 블론즈
                                objWinWinAnimation = Instantiate(Resources.Load("Prefabs/Animation/Animation_WinWinBrozenTop"), parentEffect.transform) as GameObject;
                            }
                            else if (gameResultData.userList[i].n_winner_grade == 2)
                            {
                                // 실버
                                objWinWinAnimation = Instantiate(Resources.Load("Prefabs/Animation/Animation_WinWinSilverTop"), parentEffect.transform) as GameObject;
                            }
                            else if (gameResultData.userList[i].n_winner_grade == 3)
                            {
                                // 골드
                                objWinWinAnimation = Instantiate(Resources.Load("Prefabs/Animation/Animation_WinWinGoldTop"), parentEffect.transform) as GameObject;
                            }
                            if (objWinWinAnimation != null)
                            {
                                objWinWinAnimation.GetComponent<ObjectAnimationWinWin>().Set(gameResultData.userList[i].n_take_winner_money);
                            }
                        }
                    }
                }

                // Star 애니메이션
                for (int i = 0; i < gameResultData.userList.Length; ++i)
                {
                    // Star animations for any player with jackpot levels, at the bottom for me and
                    // the top for the opponent.
                    if (gameResultData.userList[i].n_levelup_jp > 0)
                    {
                        if (gameResultData.userList[i].n_id == myData.n_id)
                        {
                            objStarAnimationBottom = Instantiate(Resources.Load("Prefabs/Animation/Animation_StarBottom"), parentEffect.transform) as GameObject;
                            objStarAnimationBottom.GetComponent<ObjectAnimationStar>().Set(gameResultData.userList[i].n_levelup_jp);
                        }
                        else
                        {
                            objStarAnimationTop = Instantiate(Resources.Load("Prefabs/Animation/Animation_StarTop"), parentEffect.transform) as GameObject;
                            objStarAnimationTop.GetComponent<ObjectAnimationStar>().Set(gameResultData.userList[i].n_levelup_jp);
                        }
                    }
                }

                while (objStarAnimationTop != null || objStarAnimationBottom != null || objWinWinAnimation != null)
                {
                    yield return null;
                }
                for (int i = 0; i < gameResultData.userList.Length; ++i)
                {
                    if (gameResultData.userList[i].b_is_game_out && gameResultData.userList[i].n_id == UserManager.Instance.n_id)
                    {
                        popupResult.ButtonOK();
                    }
                }
            }
        }

        // 나가리 체크 끝나고 보너스 포인트
        while (objStarAnimationTop != null || objStarAnimationBottom != null )
        {
            // Also covers the bonus star animations when the round did not end.
            yield return null;
        }

        // 승패가 없으면 다음 판 진행
        if (!bIsGameEnd)
        {
            // With no end, the flow pauses, requests EndTurn and waits for the reply. At an end,
            // the coroutine stops here and the two result timers take over.
            yield return new WaitForSeconds(0.5f);
            // Endturn!
            SocketManager.Instance.RequestntEndTrun();
            yield return new WaitForSeconds(0.1f);
        }
        else
        {
            yield break;
        }



        // EndTurn 기다림
        while (ntEndTurn == null)
        {
            // Waits for the end-of-turn reply before the turn changes hands.
            yield return null;
        }

        // Endturn 받으면 my turn 처리

        Debug.Log(" bMyTurn Change : " + bMyTurn);

        if (!bIsGameEnd)
        {
            // The turn passes to the other side unless a take type was SpecialDestroyAult, which
            // lets the same player move again.
            bool bKeepTurn = false;
            for (int i = 0; i < gameCardBetResultData.take_type_array.Length; ++i)
            {
                if (gameCardBetResultData.take_type_array[i] == (int)TakeType.SpecialDestroyAult)
                {
                    bKeepTurn = true;
                }
            }
            if (!bKeepTurn)
            {
                bMyTurn = !bMyTurn;
            }
            if (bMyTurn)
            {
                // Reset so ButtonCard can send a bet again on my new turn. My timer then starts,
                // with ButtonTimerOver as the default.
                UserManager.Instance.bRequestBetDoubleCheck = false;
                // soundeffect, fieldeffect, choeffect : 내 차례입니다.
                SoundManager.Instance.PlaySE(SoundManager.SE.myturn);
                myData.objHandCardList.ShowArrow();

                objMyTimer.InitTimer();
                objMyTimer.StartTimer();
                actionTimeOver = () =>
                {
                    // 9> 8> 7> 6> 5> 4> 3> 2> 1num 순으로 시간 이내에 바닥에 놓을 패가 있으면 놓고,
                    // 짝이 맞지 않으면 11> 12 > 13 순서로 버려야됨, 없으면 10놓기
                    ButtonTimerOver();
                };
            }
            else
            {
                objEnemyTimer.InitTimer();
                objEnemyTimer.StartTimer();
            }

            // SelectingCard is set last, after the timers and the hook, so clicks are accepted
            // only once the turn is ready.
            eGameState = GameState.SelectingCard;
        }
        Debug.Log(" <color=red> === GameState.SelectingCard </color> ");
    }

    /// <summary>
    /// Opens the GameEndResultRoomMove gate two seconds after it starts. If Init stops it before
    /// then, the gate stays closed.
    /// </summary>
    IEnumerator waitRoomMove()
    {
        Debug.Log("waitRoomMove()");
        fileLog.Get.Log("waitRoomMove()");

        yield return new WaitForSeconds(2f);

        GameEndResultRoomMove = true;
        Debug.Log("waitRoomMove() GameEndResultRoomMove :" + GameEndResultRoomMove);
        fileLog.Get.Log("waitRoomMove() GameEndResultRoomMove :" + GameEndResultRoomMove);


    }

    /// <summary>
    /// Sends the result-end request with my id two seconds after it starts, per the note below.
    /// Init stops it if the board is reset first.
    /// </summary>
    IEnumerator waitGameResultEnd()
    {
        fileLog.Get.Log("waitGameResultEnd");
        yield return new WaitForSeconds(2f);
        // 팝업창 초기화를 하기 전에 다음판이 시작되면 안되기 떄문에, 초기화 패킷인 ResultEnd를 보냄
        SocketManager.Instance.RequestGameResultEnd(myData.n_id);

    }
    #endregion
}
