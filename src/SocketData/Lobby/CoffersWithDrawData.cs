/*
 * Carries a withdrawal amount to the server and gets the resulting coffer balance, money balance
 * and amount back.
 */
using System;

namespace SocketData.Lobby
{
    [Serializable]
    public class requestCoffersWithDrawData
    {
        public long amount;

        /// <summary>
        /// The parameterless constructor leaves amount at 0 until it is assigned.
        /// </summary>
        public requestCoffersWithDrawData()
        {
        }

        public requestCoffersWithDrawData(long _amount)
        {
            amount = _amount;
        }
    }

    [Serializable]
    public class responseCoffersWithDrawData
    {
        public long mem_coffers;
        public long mem_money;
        public long n_amount;
    }

}
