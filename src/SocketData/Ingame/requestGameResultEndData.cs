/*
 * Sends mem_id to the server; the empty constructor leaves it 0.
 */
using System;

namespace SocketData.Ingame
{
    [Serializable]
    public class requestGameResultEndData
    {
        public int mem_id;

        public requestGameResultEndData()
        {
        }

        public requestGameResultEndData(int _mem_id)
        {
            mem_id = _mem_id;
        }
    }
}
