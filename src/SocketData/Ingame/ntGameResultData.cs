/*
 * Receives a game's result: top-level win types and nagari count, then in userList each user's
 * score, money, win and lose counts, gauges and flags.
 */
using System;

namespace SocketData.Ingame
{
    [Serializable]
    public class ntGameResultData
    {
        /// <summary>
        /// The nested type must stay [Serializable], or JsonUtility skips the userList array.
        /// </summary>
        [Serializable]
        public class userData
        {
            public int    n_id;
            public string str_nickname;
            public int    n_score;
            public long   big_take_money;
            public long   big_money;
            public int    n_win;
            public int    n_lose;
            /// <summary>
            /// A long despite the n_ prefix, like n_take_winner_money and n_levelup_jp, so values
            /// above 2,147,483,647 fit; ntUpdateGameMoneyData uses the same types for these keys.
            /// </summary>
            public long   n_reward;
            public float  f_key_gauge;
            public float  f_star_gauge;
            public float  f_bell_gauge;
            public int    n_bell_count;
            public int    n_star_level;
            public bool   b_is_move_nine_ten;
            public long   n_take_winner_money;
            public long   n_levelup_jp;
            public int    n_winner_grade;
            public bool   b_is_game_out;
        }

        public int[]      array_win_types;
        public int        n_nagari_count;
        public userData[] userList;
    }
}
