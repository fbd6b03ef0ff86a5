using System;

namespace SocketData.Lobby
{
    /// <summary>
    /// Deposit has the same shape as withdraw, so both requests send the key amount.
    /// </summary>
    [Serializable]
    public class requestCoffersDepositData
    {
        public long amount;

        public requestCoffersDepositData()
        {
        }

        public requestCoffersDepositData(long _amount)
        {
            amount = _amount;
        }
    }

    [Serializable]
    public class responseCoffersDepositData
    {
        public long mem_coffers;
        public long mem_money;
        public long n_amount;
    }

}
