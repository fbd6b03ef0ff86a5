/*
 * Request and response shapes for fetching coffer log entries: the request has no fields, and the
 * response carries an array of entries.
 */
using System;

namespace SocketData.Lobby
{
    [Serializable]
    public class requestCoffersLogData
    {
    }

    [Serializable]
    public class responseCoffersLogData
    {
        [Serializable]
        public class data
        {
            public long mem_coffers;
            public long mem_is_input;
            public string mem_datetime;
		}

        public data[] logData;
    }
}
