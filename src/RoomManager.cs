/*
 * Singleton that holds the current room's data as public fields, hidden from the Inspector and
 * filled in by other code. Awake registers the instance and OnDestroy clears it, so IsInstance
 * tells whether a live instance exists.
 */
using UnityEngine;

public class RoomManager : MonoBehaviour
{
    static RoomManager s_Instance = null;
    public static RoomManager Instance { get { return s_Instance; } }

	public static bool IsInstance()
	{
		return s_Instance != null;
	}

	void Awake()
	{
		s_Instance = this;
	}

	void OnDestroy()
	{
		s_Instance = null;
	}

	[HideInInspector]
	public string str_uuid;
	[HideInInspector]
	public int n_room_type;
	[HideInInspector]
	public string str_name;
	[HideInInspector]
	public int n_stakes;
	[HideInInspector]
	public int n_state;
	[HideInInspector]
	public int n_admission_game_money;
	[HideInInspector]
	public int n_mission_data;
	[HideInInspector]
	public int n_mission_multiple;
	[HideInInspector]
	public string[] array_floor_cards;
	[HideInInspector]
	public string[] array_floor_bonus_cards;
    [HideInInspector]
    public SocketData.FloorChongTongData array_floor_chong_tong_cards;


}
