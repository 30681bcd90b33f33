/*
 * Polls the acceleration driver on a WinForms timer, so each read and each VectorChanged call runs
 * on the UI thread. A reading is reported only when it lies more than Offset from the previous
 * reading. A failed read is skipped and leaves the base as it was.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace SELDAZO.WM.GSensor
{
	/// <summary>
	/// Reads the sensor through its driver, gsensor.dll, on the UI thread every ReadingInterval ms.
	/// </summary>
	class DriverGSensor : IGSensor, IDisposable
	{
		[DllImport("gsensor.dll", EntryPoint = "GSensorPresent")]
		internal static extern bool GSensorPresent();

		[DllImport("gsensor.dll", EntryPoint = "GSensorRead")]
		private static extern bool GSensorRead(out double x, out double y, out double z);

		public event VectorChangedHandler VectorChanged;

		public int ReadingInterval
		{
			get { return timer.Interval; }
			set { timer.Interval = value; }
		}

		public int Offset
		{
			get { return offset; }
			set { offset = value; }
		}

		private Timer timer = new Timer();
		private int offset = 0;
		// The first reading only sets the base.
		private GVector? last = null;

		public DriverGSensor()
		{
			timer.Tick += new EventHandler(timer_Tick);
			timer.Enabled = true;
		}

		private void timer_Tick(object sender, EventArgs e)
		{
			double x, y, z;
			if (!GSensorRead(out x, out y, out z))
				return;

			GVector vector = new GVector(x, y, z);
			// Euclidean distance from the previous reading. For example, (0, 5, 9.8) to (0, 12, 0)
			// gives √(49 + 96.04) ≈ 12.04, which passes an Offset of 10. Before any base exists,
			// changed stays false.
			bool changed = last.HasValue && Math.Sqrt(Math.Pow(x - last.Value.X, 2)
				+ Math.Pow(y - last.Value.Y, 2) + Math.Pow(z - last.Value.Z, 2)) > offset;
			// Set on every successful read, reported or not, so each step is measured from the
			// reading just before it and not from the last one reported.
			last = vector;

			if (changed && VectorChanged != null)
				VectorChanged(this, vector);
		}

		public void Dispose()
		{
			timer.Dispose();
		}
	}
}
