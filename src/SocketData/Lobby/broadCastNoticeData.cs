/*
 * Carries a single notice message string, which stays null until assigned.
 */
using System;

namespace SocketData.Lobby
{
    [Serializable]
    public class broadCastNoticeData
    {
        public string message;
    }
}
