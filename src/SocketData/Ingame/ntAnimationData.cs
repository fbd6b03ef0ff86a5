/*
 * Receives one bet type number under the key n_bet_type.
 */
using System;

namespace SocketData.Ingame
{
    [Serializable]
    public class ntAnimationData
    {
        public int n_bet_type;
    }
}
