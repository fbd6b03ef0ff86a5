/*
 * The request is built with a type number. The response repeats n_type alongside the jackpot
 * amounts, a bell count and two float gauges.
 */
using System;

namespace SocketData.Lobby
{
	[Serializable]
	public class requestGetJackpotData
	{
		public int n_type;

		public requestGetJackpotData(int _n_type)
		{
			n_type = _n_type;
		}
	}

	[Serializable]
	public class responseGetJackpotData
	{
		public int   n_type;
		public long  big_money;
		public int   n_bell_count;
		public float f_key_gauge;
		public long  n_take_money;
        public float f_bell_gauge;
    }

}
