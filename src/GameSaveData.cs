/*
 * GameSaveData holds card move speeds. GlobalStaticData loads one copy of them from PlayerPrefs
 * JSON on first use and exposes each speed read-only. It also maps card strings to a number, a
 * point value and an index in 0–50 and back. Beside these it keeps the card sorting layers and
 * client settings, including connection arguments parsed from the command line when the class
 * initializes.
 */
using UnityEngine;

public class GameSaveData {
	public float fFirstMoveSpeed = 3000.0f;
	public float fStartMoveSpeed = 2000.0f;
	public float fStartMoveField = 2000.0f;
	public float fHandSwapMoveSpeed = 2000.0f;
	public float fGetMoveSpeed = 3500.0f;
	public float fBetMoveSpeed = 7000.0f;

	/// <summary>
	/// The constructor replaces every field initializer, so new GameSaveData(true) yields 5000,
	/// 4000, 3000, 3000, 5000 and 11000.
	/// </summary>
	public GameSaveData(bool isNew) {
		fFirstMoveSpeed = 5000.0f;
		fStartMoveSpeed = 4000.0f;
		fStartMoveField = 3000.0f;
		fHandSwapMoveSpeed = 3000.0f;
		fGetMoveSpeed = 5000.0f;
		fBetMoveSpeed = 11000.0f;
	}
}

public static class GlobalStaticData {
	public const int WINDOWSIZE_WIDTH = 1024;
	public const int WINDOWSIZE_HEIGHT = 768;

	public const int RoomMaxCount = 160;
	public const int RoomMinCount = 152;

	/// <summary>
	/// MouseObjectCard switches a card Canvas's sortingOrder between this value on hover and
	/// DOWN_CARD_LAYER_NUM on exit.
	/// </summary>
	public const int UP_CARD_LAYER_NUM = 22;    // 상단 카드 레이어 ( 20 보다 무조건 높아야 함 )
	public const int DOWN_CARD_LAYER_NUM = 20;  // 바닥 카드 레이어

	/// <summary>
	/// PlayerPrefs key under which the speeds are stored as JSON.
	/// </summary>
	private const string BASIC_DATA = "GameBasicSaveData";
	#region CardOperate
	static GameSaveData m_gameData;
	/// <summary>
	/// Loaded on first read. If the key is absent, the constructor's defaults are serialized to
	/// JSON and written under the key; otherwise the stored JSON is parsed. The setter only
	/// replaces the cached object and writes nothing to PlayerPrefs.
	/// </summary>
	public static GameSaveData m_GameData {
		get {
			if (m_gameData == null) {
				if (PlayerPrefs.HasKey (BASIC_DATA) == false) {
					m_gameData = new GameSaveData (true);
					string strBasicData = JsonUtility.ToJson (m_gameData);
					PlayerPrefs.SetString (BASIC_DATA, strBasicData);
				} else {
					m_gameData = JsonUtility.FromJson<GameSaveData> (PlayerPrefs.GetString (BASIC_DATA));
				}
			}
			return m_gameData;
		}
		set { 
			m_gameData = value;
		}
	}

	/// <summary>
	/// Each speed property reads through m_GameData, so the first access to any of them triggers
	/// the PlayerPrefs load.
	/// </summary>
	public static float fFirstMoveSpeed {
		get { return m_GameData.fFirstMoveSpeed; }
    }
	public static float fStartMoveSpeed {
		get { return m_GameData.fStartMoveSpeed; }
	}
	public static float fStartMoveField {
		get { return m_GameData.fStartMoveField; }
	}
	public static float fHandSwapMoveSpeed {
		get { return m_GameData.fHandSwapMoveSpeed; }
	}
	public static float fGetMoveSpeed {
		get { return m_GameData.fGetMoveSpeed; }
	}
	public static float fBetMoveSpeed {
		get { return m_GameData.fBetMoveSpeed; }
	}

	/// <summary>
	/// Returns the number before the first underscore for every listed string and 14 for "14".
	/// Anything else, including null, falls through the switch to -1.
	/// </summary>
	public static int GetCardStringToMonth(string _str) {
		switch (_str) {
			case "1_100": case "1_5": case "1_1": case "1_1_A": case "1_1_B": return 1;
			case "2_10": case "2_5": case "2_1": case "2_1_A": case "2_1_B": return 2;
			case "3_100": case "3_5": case "3_1": case "3_1_A": case "3_1_B": return 3;
			case "4_10": case "4_5": case "4_1": case "4_1_A": case "4_1_B": return 4;
			case "5_10": case "5_5": case "5_1": case "5_1_A": case "5_1_B": return 5;
			case "6_10": case "6_5": case "6_1": case "6_1_A": case "6_1_B": return 6;
			case "7_10": case "7_5": case "7_1": case "7_1_A": case "7_1_B": return 7;
			case "8_100": case "8_10": case "8_1": case "8_1_A": case "8_1_B": return 8;
			case "9_10": case "9_5": case "9_2": case "9_1": case "9_1_A": case "9_1_B": return 9;
			case "10_10": case "10_5": case "10_1": case "10_1_A": case "10_1_B": return 10;
			case "11_100": case "11_2": case "11_1": case "11_1_A": case "11_1_B": return 11;
			case "12_100": case "12_10": case "12_5": case "12_2": return 12;
			case "13_2": case "13_3": return 13;
			case "14": return 14;
		}
		return -1;
	}
	/// <summary>
	/// Returns 100, 10 or 5 for strings ending in that number. The _1, _1_A, _1_B, _2 and _3 forms
	/// give 1. Anything else gives -1, including "14", which has no case here.
	/// </summary>
	public static int GetCardStringToPoint(string _str) {
		switch (_str) {
			case "1_100": case "3_100": case "8_100": case "11_100": case "12_100": return 100;
			case "2_10": case "4_10": case "5_10": case "6_10": case "7_10": case "8_10": case "9_10": case "10_10": case "12_10": return 10;
			case "1_5": case "2_5": case "3_5": case "4_5": case "5_5": case "6_5": case "7_5": case "9_5": case "10_5": case "12_5": return 5;
			case "1_1": case "1_1_A": case "1_1_B":
			case "2_1": case "2_1_A": case "2_1_B":
			case "3_1": case "3_1_A": case "3_1_B":
			case "4_1": case "4_1_A": case "4_1_B":
			case "5_1": case "5_1_A": case "5_1_B":
			case "6_1": case "6_1_A": case "6_1_B":
			case "7_1": case "7_1_A": case "7_1_B":
			case "8_1": case "8_1_A": case "8_1_B":
			case "9_2": case "9_1": case "9_1_A": case "9_1_B":
			case "10_1": case "10_1_A": case "10_1_B":
			case "11_2": case "11_1": case "11_1_A": case "11_1_B":
			case "12_2":
			case "13_2": case "13_3":
				return 1;
			default: return -1;
		}
	}
	/// <summary>
	/// Maps the card strings onto 51 indices: four per leading number from 1 to 12 (0–47), then 48,
	/// 49 and 50. Aliases share an index: "X_1" and "X_1_A" give the same value, and "9_2" shares
	/// 32 with "9_10".
	/// </summary>
	public static int GetCardStringToIndex(string _str) {
		switch (_str) {
			case "1_100": return 0; case "1_5": return 1; case "1_1": case "1_1_A": return 2; case "1_1_B": return 3;
			case "2_10": return 4; case "2_5": return 5; case "2_1": case "2_1_A": return 6; case "2_1_B": return 7;
			case "3_100": return 8; case "3_5": return 9; case "3_1": case "3_1_A": return 10; case "3_1_B": return 11;
			case "4_10": return 12; case "4_5": return 13; case "4_1": case "4_1_A": return 14; case "4_1_B": return 15;
			case "5_10": return 16; case "5_5": return 17; case "5_1": case "5_1_A": return 18; case "5_1_B": return 19;
			case "6_10": return 20; case "6_5": return 21; case "6_1": case "6_1_A": return 22; case "6_1_B": return 23;
			case "7_10": return 24; case "7_5": return 25; case "7_1": case "7_1_A": return 26; case "7_1_B": return 27;
			case "8_100": return 28; case "8_10": return 29; case "8_1": case "8_1_A": return 30; case "8_1_B": return 31;
			case "9_10": case "9_2": return 32; case "9_5": return 33; case "9_1": case "9_1_A": return 34; case "9_1_B": return 35;
			case "10_10": return 36; case "10_5": return 37; case "10_1": case "10_1_A": return 38; case "10_1_B": return 39;
			case "11_100": return 40; case "11_2": return 41; case "11_1": case "11_1_A": return 42; case "11_1_B": return 43;
			case "12_100": return 44; case "12_10": return 45; case "12_5": return 46; case "12_2": return 47;
			case "13_2": return 48; case "13_3": return 49;
			case "14": return 50;
		}
		return -1;
	}
	/// <summary>
	/// Reverses GetCardStringToIndex for 0–50 and gives an empty string for any other int. Where
	/// strings share an index it returns the _A form and "9_10", so "1_1" → 2 → "1_1_A" does not
	/// give back the same text.
	/// </summary>
	public static string GetCardIndexToString(int _n) {
		switch (_n) {
			case 0: return "1_100"; case 1: return "1_5"; case 2: return "1_1_A"; case 3: return "1_1_B";
			case 4: return "2_10"; case 5: return "2_5"; case 6: return "2_1_A"; case 7: return "2_1_B";
			case 8: return "3_100"; case 9: return "3_5"; case 10: return "3_1_A"; case 11: return "3_1_B";
			case 12: return "4_10"; case 13: return "4_5"; case 14: return "4_1_A"; case 15: return "4_1_B";
			case 16: return "5_10"; case 17: return "5_5"; case 18: return "5_1_A"; case 19: return "5_1_B";
			case 20: return "6_10"; case 21: return "6_5"; case 22: return "6_1_A"; case 23: return "6_1_B";
			case 24: return "7_10"; case 25: return "7_5"; case 26: return "7_1_A"; case 27: return "7_1_B";
			case 28: return "8_100"; case 29: return "8_10"; case 30: return "8_1_A"; case 31: return "8_1_B";
			case 32: return "9_10"; case 33: return "9_5"; case 34: return "9_1_A"; case 35: return "9_1_B";
			case 36: return "10_10"; case 37: return "10_5"; case 38: return "10_1_A"; case 39: return "10_1_B";
			case 40: return "11_100"; case 41: return "11_2"; case 42: return "11_1_A"; case 43: return "11_1_B";
			case 44: return "12_100"; case 45: return "12_10"; case 46: return "12_5"; case 47: return "12_2";
			case 48: return "13_2"; case 49: return "13_3";
			case 50: return "14";
		}
		return "";
	}
	// 카드 덱 정렬에 사용한다  월 - 점수 - 단껍
	public static int GetCardOrder(string _str) {
		// This table is identical to GetCardStringToIndex, so ordering by it is ordering by index.
		switch (_str) {
			case "1_100": return 0; case "1_5": return 1; case "1_1": case "1_1_A": return 2; case "1_1_B": return 3;
			case "2_10": return 4; case "2_5": return 5; case "2_1": case "2_1_A": return 6; case "2_1_B": return 7;
			case "3_100": return 8; case "3_5": return 9; case "3_1": case "3_1_A": return 10; case "3_1_B": return 11;
			case "4_10": return 12; case "4_5": return 13; case "4_1": case "4_1_A": return 14; case "4_1_B": return 15;
			case "5_10": return 16; case "5_5": return 17; case "5_1": case "5_1_A": return 18; case "5_1_B": return 19;
			case "6_10": return 20; case "6_5": return 21; case "6_1": case "6_1_A": return 22; case "6_1_B": return 23;
			case "7_10": return 24; case "7_5": return 25; case "7_1": case "7_1_A": return 26; case "7_1_B": return 27;
			case "8_100": return 28; case "8_10": return 29; case "8_1": case "8_1_A": return 30; case "8_1_B": return 31;
			case "9_10": case "9_2": return 32; case "9_5": return 33; case "9_1": case "9_1_A": return 34; case "9_1_B": return 35;
			case "10_10": return 36; case "10_5": return 37; case "10_1": case "10_1_A": return 38; case "10_1_B": return 39;
			case "11_100": return 40; case "11_2": return 41; case "11_1": case "11_1_A": return 42; case "11_1_B": return 43;
			case "12_100": return 44; case "12_10": return 45; case "12_5": return 46; case "12_2": return 47;
			case "13_2": return 48; case "13_3": return 49;
			case "14": return 50;
		}
		return -1;
	}
	#endregion

	#region ClientInfo
	/// <summary>
	/// Runs during type initialization. It takes the first command-line argument after the
	/// executable path and splits it on ':'. With no such argument the [1] index throws, and the
	/// first access that runs the initializer gets a TypeInitializationException.
	/// </summary>
	public static string[] arguments = System.Environment.GetCommandLineArgs()[1].Split(':');   // 실행시 접속정보 - 서버IP, 포트번호, 유저아이디, 유저비밀번호

	public static int roomtype = 1;
	public static string NOTICE_TEXT = "즐거운 게임 되세요.";

	public static string[] ROOM_NAME = {
		"올인될때까지 한판"
		, "즐거운 게임 한판"
		, "타짜들 모두 모여라"
		, "아무나 환영 합니다"
		, "오늘도 게임 한판"
		, "어서오세요"
		, "한게임 하실래요?"
		, "즐겁게 게임해요"
	};
	public static float fCheckServerGamePopupTime = 7.0f;
	public static int nChangeJackpotCount = 500;
	public static float LogoutTime = 300.0f;
	#endregion

	public static string szHasuBotName = "T070-1234-5678";
	public static string szHasuBotMoney = "50000";
	public static float fStartMoveDelay = 0.035f;
}
