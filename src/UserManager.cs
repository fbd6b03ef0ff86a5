/*
 * Singleton holding the user's data as public fields that other code fills in. Money and reward go
 * through properties whose setters also refresh the lobby info display whenever the lobby is
 * active in the hierarchy. GetStarLevelExp looks up the experience needed from array_level_data,
 * which must be set before it is called.
 */
using SocketData;
using SocketData.Lobby;
using UnityEngine;

public class UserManager : MonoBehaviour
{
    static UserManager s_Instance = null;
    public static UserManager Instance { get { return s_Instance; } }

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
    public bool bIsReady = false;

    [HideInInspector]
    public int n_id;
    [HideInInspector]
    public string str_userid;
    [HideInInspector]
    public string str_nickname;
    [HideInInspector]
    public int n_level;
    [HideInInspector]
    public int n_star_level;
    [HideInInspector]
    public int n_sex;
    [HideInInspector]
    public int n_win;
    [HideInInspector]
    public int n_lose;
    [HideInInspector]
    public long n_coffers;

    long money = 0;
    long reward = 0;

	[HideInInspector]
	public long n_money
	{
		get { return money; }
		set
		{
			money = value;

			// The setter needs GameManager.Instance and its ObjLobby, and, while the lobby is
			// active, a child named InfoUpdaterLobby with an InfoUpdaterLobby component.
			GameObject objLobby = GameManager.Instance.ObjLobby.gameObject;
			if (objLobby.activeInHierarchy == true)
			{
				objLobby.transform.Find("InfoUpdaterLobby").GetComponent<InfoUpdaterLobby>().SettingInfo();
			}
		}
	}

	[HideInInspector]
	public long n_reward
	{
		get { return reward; }
		set
		{
			reward = value;

			GameObject objLobby = GameManager.Instance.ObjLobby.gameObject;
			if (objLobby.activeInHierarchy == true)
			{
				objLobby.transform.Find("InfoUpdaterLobby").GetComponent<InfoUpdaterLobby>().SettingInfo();
			}
		}
	}

	[HideInInspector]
	public float f_key_gauge;
    [HideInInspector]
    public float f_star_gauge;
    [HideInInspector]
    public float f_bell_gauge;
    [HideInInspector]
    public int n_avata;
    [HideInInspector]
    public int n_bell_count;
    [HideInInspector]
    public int b_is_take_key;
    [HideInInspector]
    public responseSocketLoginData.levelData[] array_level_data;
	[HideInInspector]
    public bool isLobby;
    [HideInInspector]
    public int nCreateStakes = 10;
    [HideInInspector]
    public int nCreateMoney = 30;

    [HideInInspector]
    public bool bRequestBetDoubleCheck = false;

    public int GetStarLevelExp(int _nLevel)
    {
        for (int i = 0; i < array_level_data.Length; ++i)
        {
            // An entry matches when its level minus one equals _nLevel, so _nLevel 3 returns
            // next_exp of the level-4 entry; the first match wins.
            if (array_level_data[i].level - 1 == _nLevel)
                return array_level_data[i].next_exp;
        }

        // With no matching entry, the result is 1.
        return 1;
    }

    
}
