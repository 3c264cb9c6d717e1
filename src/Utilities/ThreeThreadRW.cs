using System;
using System.Collections.Concurrent;
using System.IO.Ports;
using System.Threading;


namespace Utilities
{
	public enum ThreeThreadState
	{
		Stopped,
		Working,
		Stopping,
	}

	/// <summary>
	/// A serial port worked by three threads: the reader queues what arrives (Mono never raises
	/// SerialPort.DataReceived), the writer sends what SendBytesReq queues, and the worker hands
	/// the received bytes to DataReceived. The reader closes the port once the others have ended.
	/// </summary>
	public abstract class ThreeThreadRW
	{
		const int PortReadTimeout = 20;

		SerialPort _Port;
		BlockingCollection<byte[]> _TxQueue = new BlockingCollection<byte[]> ();
		CancellationTokenSource _Cancel;
		readonly ManualResetEvent _Stopped = new ManualResetEvent (true);
		volatile ThreeThreadState _State = ThreeThreadState.Stopped;

		public ThreeThreadState State {
			get { return _State; }
		}

		/// <summary>
		/// Opens the port and starts the threads; returns null, or the reason the port did not open.
		/// </summary>
		protected string Open (string portName, int baudrate)
		{
			WaitStopped ();
			var port = new SerialPort (portName, baudrate) { ReadTimeout = PortReadTimeout };
			try {
				port.Open ();
			} catch (Exception ex) {
				port.Dispose ();
				return ex.Message;
			}
			var tx = new BlockingCollection<byte[]> ();
			var rx = new BlockingCollection<byte[]> ();
			var cancel = new CancellationTokenSource ();
			_Port = port;
			_TxQueue = tx;
			_Cancel = cancel;
			_Stopped.Reset ();
			_State = ThreeThreadState.Working;

			var writer = StartThread (() => Consume (tx, cancel.Token, data => port.Write (data, 0, data.Length)));
			var worker = StartThread (() => Consume (rx, cancel.Token, DataReceived));
			StartThread (() => {
				var buf = new byte[4096];
				while (!cancel.IsCancellationRequested) {
					int count;
					try {
						count = port.Read (buf, 0, buf.Length);
					} catch (TimeoutException) {
						continue;
					} catch (Exception) {
						break;
					}
					var data = new byte[count];
					Array.Copy (buf, data, count);
					rx.Add (data);
				}
				writer.Join ();
				worker.Join ();
				port.Close ();
				_State = ThreeThreadState.Stopped;
				_Stopped.Set ();
			});
			return null;
		}

		static Thread StartThread (ThreadStart start)
		{
			var thread = new Thread (start) { IsBackground = true };
			thread.Start ();
			return thread;
		}

		static void Consume (BlockingCollection<byte[]> queue, CancellationToken token, Action<byte[]> action)
		{
			try {
				foreach (var data in queue.GetConsumingEnumerable (token)) {
					try {
						action (data);
					} catch (Exception) {
					}
				}
			} catch (OperationCanceledException) {
			}
		}

		protected void SendBytesReq (byte[] data)
		{
			_TxQueue.Add (data);
		}

		/// <summary>
		/// Drops what is queued and not yet sent.
		/// </summary>
		protected void TxFlush ()
		{
			byte[] dropped;
			while (_TxQueue.TryTake (out dropped)) {
			}
			try {
				_Port.DiscardOutBuffer ();
			} catch (Exception) {
			}
		}

		protected void SetBaudrate (int baudrate)
		{
			try {
				_Port.BaudRate = baudrate;
			} catch (Exception) {
			}
		}

		/// <summary>
		/// Asks the threads to end; safe to call from any thread, including the worker.
		/// </summary>
		protected void StopWorking ()
		{
			if (_State != ThreeThreadState.Working) {
				return;
			}
			_State = ThreeThreadState.Stopping;
			_Cancel.Cancel ();
		}

		protected void WaitStopped ()
		{
			_Stopped.WaitOne ();
		}

		protected abstract void DataReceived (byte[] data);
	}
}
