/*
 * Sends the coffer password and receives the connection flag along with the coffer and money
 * balances.
 */
using System;

namespace SocketData.Lobby
{
    [Serializable]
    public class requestConnectCofferData
    {
        public string mem_coffer_password;

        /// <summary>
        /// There is no parameterless constructor, so every instance is built with a password, which
        /// may be null.
        /// </summary>
        public requestConnectCofferData(string _mem_coffer_password)
        {
            mem_coffer_password = _mem_coffer_password;
        }
    }

    [Serializable]
    public class responseConnectCofferData
    {
        public bool   mem_conn_coffer;
        public long   mem_coffers;
        public long   mem_money;
    }
}
