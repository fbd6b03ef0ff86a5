/*
 * Receives card state under the mission and floor keys of ntJoinRoomData, plus n_nagari_count, and
 * for each user only n_id, b_is_first, str_select_card_id and the hand.
 */
using System;

namespace SocketData.Ingame
{
    [Serializable]
    public class ntNewCardInfoData
    {
        [Serializable]
        public class userData
        {
            public int      n_id;
            public bool     b_is_first;
            public string   str_select_card_id;
            public string[] array_holding_cards;
        }

        public int                  n_mission_data;
        public int                  n_mission_multiple;
        public string[]             array_floor_cards;
        public string[]             array_floor_bonus_cards;
        public FloorChongTongData[] array_floor_chong_tong_cards;
        public int                  n_nagari_count;
        /// <summary>
        /// Named array_users, unlike userList in the other messages; the key must match exactly.
        /// </summary>
        public userData[]           array_users;
    }
}
