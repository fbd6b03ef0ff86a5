/*
 * Sends the b_is_move choice; ntMoveNineData echoes it with b_is_go, the scores, money and both
 * win-type arrays.
 */
using System;

namespace SocketData.Ingame
{
    [Serializable]
    public class requestMoveNineData
    {
        public bool b_is_move;

        public requestMoveNineData()
        {
        }

        public requestMoveNineData(bool _b_is_move)
        {
            b_is_move = _b_is_move;
        }
    }

    [Serializable]
    public class ntMoveNineData
    {
        public int   n_id;
        public bool  b_is_move;
        public bool  b_is_go;
        public int   n_score;
        public int   n_final_score;
        /// <summary>
        /// A long, so amounts above the int limit of 2,147,483,647 still fit.
        /// </summary>
        public long  big_take_money;
        public int[] array_win_types;
        public int[] array_other_win_types;
    }
}
