using System;
using System.Collections.Generic;
using System.Management;
using System.Threading;


namespace Utilities
{
	/// <summary>
	/// Polls WMI for serial ports. The events are raised on the thread that called Start (changes
	/// through its synchronization context), so a form's handlers run on its UI thread.
	/// </summary>
	public static class SerialPortMonitor
	{
		public static event Action<List<DeviceProperties>> PortInit;
		/// <summary>
		/// The flag is true when the port was removed.
		/// </summary>
		public static event Action<DeviceProperties, bool> PortChanged;

		static readonly object _Lock = new object ();
		static List<DeviceProperties> _Ports;
		static Timer _Timer;
		static SynchronizationContext _Context;

		public static List<DeviceProperties> WMI_QuerySerialPortProperties ()
		{
			var list = new List<DeviceProperties> ();
			using (var searcher = new ManagementObjectSearcher ("SELECT * FROM Win32_SerialPort")) {
				foreach (ManagementBaseObject port in searcher.Get ()) {
					list.Add (new DeviceProperties (port ["DeviceID"] as string, port ["Name"] as string, port ["PNPDeviceID"] as string));
				}
			}
			return list;
		}

		/// <summary>
		/// Queries once and raises PortInit on the caller's thread, then polls for changes.
		/// </summary>
		public static void Start (int periodMs)
		{
			List<DeviceProperties> found;
			try {
				found = WMI_QuerySerialPortProperties ();
			} catch (Exception) {
				found = null;
			}
			lock (_Lock) {
				_Context = SynchronizationContext.Current ?? new SynchronizationContext ();
				_Ports = found;
				_Timer?.Dispose ();
				_Timer = new Timer (Poll, null, periodMs, periodMs);
			}
			if (found != null) {
				PortInit?.Invoke (found);
			}
		}

		static void Poll (object state)
		{
			List<DeviceProperties> found;
			try {
				found = WMI_QuerySerialPortProperties ();
			} catch (Exception) {
				return;
			}
			lock (_Lock) {
				if (_Timer == null) {
					return;
				}
				var old = _Ports;
				_Ports = found;
				if (old == null) {
					_Context.Post (_ => PortInit?.Invoke (found), null);
					return;
				}
				foreach (var port in old) {
					if (!found.Exists (p => p.Name == port.Name)) {
						_Context.Post (_ => PortChanged?.Invoke (port, true), null);
					}
				}
				foreach (var port in found) {
					if (!old.Exists (p => p.Name == port.Name)) {
						_Context.Post (_ => PortChanged?.Invoke (port, false), null);
					}
				}
			}
		}

		/// <summary>
		/// The port of that name as last polled, or null.
		/// </summary>
		public static DeviceProperties GetPortProperties (string name)
		{
			lock (_Lock) {
				return _Ports?.Find (p => p.Name == name);
			}
		}

		public static void Dispose ()
		{
			lock (_Lock) {
				_Timer?.Dispose ();
				_Timer = null;
				_Ports = null;
			}
		}
	}
}
