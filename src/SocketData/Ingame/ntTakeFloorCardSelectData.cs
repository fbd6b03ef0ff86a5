using System;

namespace SocketData.Ingame
{
    [Serializable]
    public class ntTakeFloorCardSelectData
    {
        /// <summary>
        /// The player is n_id here, while ntTakeBetCardSelectData calls it mem_id.
        /// </summary>
        public int      n_id;
        public string[] array_flipped_cards;
        public string[] array_select_cards;
    }
}
