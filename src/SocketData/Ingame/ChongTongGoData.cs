using System;

namespace SocketData.Ingame
{
    /// <summary>
    /// card_id_array is sent back as ntChonTongGameEndData gave it.
    /// </summary>
    [Serializable]
    public class requestChogTongGoData
    {
        public string[] card_id_array;
        public bool     is_go;

        public requestChogTongGoData()
        {
        }

        public requestChogTongGoData(string[] _card_id_array, bool _is_go)
        {
            card_id_array = _card_id_array;
            is_go = _is_go;
        }
    }

    [Serializable]
    public class ntChongTongGoData
    {
        /// <summary>
        /// The key is is_go, not b_is_go as in ntGoData.
        /// </summary>
        public bool is_go;
    }
}
