namespace Utilities
{
	/// <summary>
	/// One serial port as WMI (Win32_SerialPort) describes it.
	/// </summary>
	public class DeviceProperties
	{
		/// <summary>
		/// Friendly name, ending in "(port)", e.g. "USB Serial Port (COM3)".
		/// </summary>
		public string Name { get; }
		public string PNPDeviceID { get; }
		/// <summary>
		/// What SerialPort opens: "COM3", or a device path elsewhere.
		/// </summary>
		public string PortName { get; }

		public DeviceProperties (string portName, string name, string pnpDeviceId)
		{
			PortName = portName;
			Name = name;
			PNPDeviceID = pnpDeviceId;
		}
	}
}
