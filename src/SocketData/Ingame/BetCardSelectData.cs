using System;

namespace SocketData.Ingame
{
    [Serializable]
    public class requestBetCardSelectData
    {
        public string card_id;

        public requestBetCardSelectData()
        {
        }

        public requestBetCardSelectData(string _card_id)
        {
            card_id = _card_id;
        }
    }

    /// <summary>
    /// No field is read: its arrival alone ends the wait for the choice.
    /// </summary>
    [Serializable]
    public class ntSelectBetCardData
    {
    }
}
