using System;

namespace SocketData.Ingame
{
    /// <summary>
    /// The same type is sent as requestEndTurn and received as ntEndTurn. It has no fields, and
    /// only its arrival is checked.
    /// </summary>
    [Serializable]
    public class ntEndTurn
    {
    }
}
