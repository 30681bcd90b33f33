namespace SELDAZO.WM.GSensor
{
	/// <summary>
	/// An acceleration in m/s², along the phone's X, Y and Z axes.
	/// </summary>
	public struct GVector
	{
		public double X;
		public double Y;
		public double Z;

		public GVector(double x, double y, double z)
		{
			X = x;
			Y = y;
			Z = z;
		}
	}
}
