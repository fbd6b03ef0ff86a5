/*
 * Same single n_winner_grade key as ntWinnerCurrentData and ntGameResultData.userData.
 */
using System;

namespace SocketData.Ingame
{
    [Serializable]
    public class ntWinnerNextData
    {
        public int n_winner_grade;
    }
}
