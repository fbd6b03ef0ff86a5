using System;

namespace SocketData
{
    /// <summary>
    /// One entry of array_floor_chong_tong_cards in ntJoinRoom and ntNewCardInfo. RoomManager keeps
    /// only the first entry.
    /// </summary>
    [Serializable]
    public class FloorChongTongData
    {
        public string[] mem_array_cards;
    }
}
