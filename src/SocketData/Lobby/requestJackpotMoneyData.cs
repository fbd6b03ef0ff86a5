/*
 * An empty request whose explicit parameterless constructor does nothing beyond the default.
 */
using System;

namespace SocketData.Lobby
{
	[Serializable]
	public class requestJackpotMoneyData
	{
		public requestJackpotMoneyData()
		{
		}
	}
}
