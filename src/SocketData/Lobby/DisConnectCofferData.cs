/*
 * The request and the response each carry only the coffer connection flag, which defaults to
 * false.
 */
using System;

namespace SocketData.Lobby
{
    [Serializable]
    public class requestDisconnectCofferData
    {
        public bool mem_conn_coffer;
    }

    [Serializable]
    public class responseDisconnectCofferData
    {
        public bool mem_conn_coffer;
    }

}
