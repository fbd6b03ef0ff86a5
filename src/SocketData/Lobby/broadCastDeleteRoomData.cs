/*
 * Empty like broadCastCreateRoomData, so no key is read from it.
 */
using System;

namespace SocketData.Lobby
{
    [Serializable]
    public class broadCastDeleteRoomData
    {
    }
}
