using System;

namespace SocketData.Lobby
{
    /// <summary>
    /// ret_code holds a retCode value.
    /// </summary>
    [Serializable]
    public class responseErrorData
    {
        public int ret_code;
    }
}
