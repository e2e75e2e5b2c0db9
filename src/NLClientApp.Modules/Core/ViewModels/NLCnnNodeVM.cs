/*
 * Tree node for one connection, shown as its two addresses and its byte counts in each direction.
 */
using NetLimiter.Service;

namespace NLClientApp.Core.ViewModels
{
	public class NLCnnNodeVM : NLNodeVM
	{
		public NLCnnNodeVM(ConnectionInfo cnn) => Connection = cnn;

		public ConnectionInfo Connection { get; }

		public override string ToString()
		{
			return $"{Connection.LocalAddress} - {Connection.RemoteAddress}, in {Connection.BytesIn} B, out {Connection.BytesOut} B";
		}
	}
}
