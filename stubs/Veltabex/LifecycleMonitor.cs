// Stand-in for Veltabex's lifecycle monitor: one instance per name (a named mutex); named events
// carry Signal and SignalConnectLocally to the first instance.
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Veltabex
{
	public class LifecycleMonitor : IDisposable
	{
		readonly Mutex mutex;
		readonly EventWaitHandle signal;
		readonly EventWaitHandle connectLocally;
		readonly ManualResetEvent stop = new ManualResetEvent(false);

		public LifecycleMonitor(string name)
		{
			mutex = new Mutex(true, name, out bool createdNew);
			IsAlreadyRunning = !createdNew;
			signal = new EventWaitHandle(false, EventResetMode.AutoReset, name + "Signal");
			connectLocally = new EventWaitHandle(false, EventResetMode.AutoReset, name + "ConnectLocally");
		}

		public bool IsAlreadyRunning { get; }

		public event EventHandler Signaled;
		public event EventHandler ConnectLocallySignal;

		public void Signal() => signal.Set();

		public void SignalConnectLocally() => connectLocally.Set();

		public Task MonitorAsync()
		{
			return Task.Run(() =>
			{
				var handles = new WaitHandle[] { signal, connectLocally, stop };
				int ix;
				while ((ix = WaitHandle.WaitAny(handles)) != 2)
				{
					(ix == 0 ? Signaled : ConnectLocallySignal)?.Invoke(this, EventArgs.Empty);
				}
			});
		}

		public void Dispose()
		{
			stop.Set();
			mutex.Dispose();
		}
	}
}
