using System;

namespace SocketData.Ingame
{
    [Serializable]
    public class ntCardBetResultData
    {
        public int      mem_id;
        public int      n_go_count;
        public int[]    take_type_array;
        public string[] flipped_card_id_array;
        public string[] taken_card_id_array;
        public string[] bonus_card_id_array;
        public int      n_score;
        public int      n_other_score;
        public int[]    array_win_types;
        /// <summary>
        /// The key is spelled ohter here but other in ntMoveNineData, and each must keep its own
        /// spelling.
        /// </summary>
        public int[]    array_ohter_win_types;
        public int      n_stiff_count;
        public int      n_bomb_count;
        public int      n_wave_count;
        public int      n_final_score;
        public long     big_take_money;
    }
}
