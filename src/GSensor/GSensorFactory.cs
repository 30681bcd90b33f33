namespace SELDAZO.WM.GSensor
{
	public static class GSensorFactory
	{
		/// <summary>
		/// Returns the phone's acceleration sensor, or null where the device has none.
		/// </summary>
		public static IGSensor CreateGSensor()
		{
			if (!DriverGSensor.GSensorPresent())
				return null;
			return new DriverGSensor();
		}
	}
}
