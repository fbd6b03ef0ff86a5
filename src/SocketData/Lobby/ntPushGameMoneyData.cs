/*
 * Carries one game money amount, n_game_money, as a 64-bit integer.
 */
using System;

namespace SocketData.Lobby
{
    [Serializable]
    public class ntPushGameMoneyData
    {
		public long n_game_money;
	}
}
