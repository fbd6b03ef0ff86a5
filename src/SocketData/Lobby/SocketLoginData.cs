/*
 * Logs in with user id, password and room type, and receives the profile: id, names, levels, sex,
 * record, money, coffers, gauges and the level table array_level_data.
 */
using System;

namespace SocketData.Lobby
{
    [Serializable]
    public class requestSocketLoginData
    {
        public string str_userid;
        public string str_password;
        public int    n_room_type;

        public requestSocketLoginData()
        {
        }

        public requestSocketLoginData(string _str_userid, string _str_password, int _n_room_type)
        {
            str_userid = _str_userid;
            str_password = _str_password;
            n_room_type = _n_room_type;
        }
    }

    [Serializable]
    public class responseSocketLoginData
    {
        /// <summary>
        /// Must stay [Serializable] like the other nested types, or JsonUtility leaves
        /// array_level_data unfilled; each entry pairs a level with next_exp.
        /// </summary>
        [Serializable]
        public class levelData
        {
            public int level;
            public int next_exp;
        }

        public int    n_id;
        public string str_userid;
        public string str_nickname;
        public int    n_level;
        public int    n_star_level;
        public int    n_sex;
        public int    n_win;
        public int    n_lose;
        /// <summary>
        /// n_coffers, n_money and n_reward are longs despite the n_ prefix, as are mem_coffers and
        /// mem_money in responseCoffersDepositData.
        /// </summary>
        public long   n_coffers;
        public long   n_money;
        public long   n_reward;
        public float  f_key_gauge;
        public float  f_star_gauge;
        public float  f_bell_gauge;
        public int    n_avata;
        public int    n_bell_count;
        /// <summary>
        /// This is an int despite the b_ prefix, because UserManager stores it as one.
        /// </summary>
        public int    b_is_take_key;
        public levelData[] array_level_data;
    }
}
