/*
 * Receives, under a bettingType code, per-user money, reward, gauge, bell count, star level and
 * n_levelup_jp values, each entry tagged with n_id.
 */
using System;

namespace SocketData.Ingame
{
    [Serializable]
    public class ntUpdateGameMoneyData
    {
        [Serializable]
        public class userData
        {
            public int   n_id;
            /// <summary>
            /// The money keys here are longs with the same names and types as in
            /// ntGameResultData.userData.
            /// </summary>
            public long  big_money;
            public long  n_reward;
            public float f_key_gauge;
            public float f_star_gauge;
            public float f_bell_gauge;
            public int   n_bell_count;
            public int   n_star_level;
            public long  big_take_money;
            public long  n_levelup_jp;
        }

        /// <summary>
        /// Game switches on this with the BettingType values.
        /// </summary>
        public int        bettingType;
        public userData[] userList;
    }
}
