/*
 * Holds one winner grade number; ntWinnerNextData has the same single key.
 */
using System;

namespace SocketData.Ingame
{
    [Serializable]
    public class ntWinnerCurrentData
    {
        public int n_winner_grade;
    }
}
