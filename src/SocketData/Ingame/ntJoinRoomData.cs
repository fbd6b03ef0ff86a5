/*
 * Receives the state of a joined room: its uuid, name, type, stakes and state, the mission values,
 * the floor, bonus and chong-tong cards, and each user in userList with level, money, state and
 * hand.
 */
using System;

namespace SocketData.Ingame
{
    [Serializable]
    public class ntJoinRoomData
    {
        /// <summary>
        /// Each field has the name and type of the UserData field it is copied into, except that
        /// the hand is an array here.
        /// </summary>
        [Serializable]
        public class userData
        {
            public string   str_user_id;
            public int      n_id;
            public string   str_nickname;
            public int      n_avata;
            public int      n_level;
            public int      n_star_level;
            public float    f_star_gauge;
            /// <summary>
            /// A long, while responseUserListData sends money as the text mem_money.
            /// </summary>
            public long     n_money;
            public int      n_state;
            public bool     b_is_first;
            public string   str_select_card_id;
            public string[] array_holding_cards;
        }

        public string               str_uuid;
        /// <summary>
        /// These keys carry the n_ prefix, while responseCreateRoomData names its room_type, stakes
        /// and admission_game_money without it; JsonUtility matches keys exactly, so neither side
        /// can be renamed alone.
        /// </summary>
        public int                  n_room_type;
        public string               str_name;
        public int                  n_stakes;
        public int                  n_state;
        public int                  n_admission_game_money;
        /// <summary>
        /// The mission keys and the floor arrays below also come in ntNewCardInfoData under the
        /// same names.
        /// </summary>
        public int                  n_mission_data;
        public int                  n_mission_multiple;
        public string[]             array_floor_cards;
        public string[]             array_floor_bonus_cards;
        public FloorChongTongData[] array_floor_chong_tong_cards;
        public userData[]           userList;
    }
}
