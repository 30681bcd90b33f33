/*
 * Drives Spin through its tilt sensor, whose readings come from a temporary file that each test
 * rewrites. The tests check which tilts spin the bottle, in which direction and with what delay,
 * and that closing the window stops the readings and ends the program. The last test expects the
 * factory to return null where no sensor is present.
 */
using System;
using System.IO;
using SELDAZO.WM.GSensor;
using SELDAZO.WM.SpinTheBottle;
using Xunit;

namespace SpinTheBottle.Tests
{
	public class SensorTests : IDisposable
	{
		/// <summary>Shows Spin with the sensor stand-in reading a file that holds "X Y Z".</summary>
		static Spin ShowSpinWithSensor(string file)
		{
			// This vector becomes the base, so only later writes are compared against it.
			File.WriteAllText(file, "0 0 9.8");
			Environment.SetEnvironmentVariable("GSENSOR_FILE", file);
			Spin spin = Ui.ShowSpin();
			Ui.Pump(() => false, 300);
			return spin;
		}

		/// <summary>
		/// xUnit builds a new instance for each test and disposes it afterwards, so the variable is
		/// cleared between tests.
		/// </summary>
		public void Dispose()
		{
			Environment.SetEnvironmentVariable("GSENSOR_FILE", null);
		}

		static void Tilt(string file, string vector)
		{
			File.WriteAllText(file, vector);
			Ui.Pump(() => false, 400);
		}

		[Fact]
		public void FlickThePhoneSpinsTheBottleByItsY()
		{
			string file = Path.GetTempFileName();
			Spin spin = ShowSpinWithSensor(file);
			Animation bottle = Ui.Bottle(spin);

			// Less than Offset (10 m/s²) apart: nothing.
			Tilt(file, "0 5 9.8");
			Assert.False(bottle.Running);

			// √(7² + 9.8²) ≈ 12.04 from the previous reading, which is more than 10. The expected
			// delay is 21 minus Y.
			Tilt(file, "0 12 0");
			Assert.True(bottle.Running);
			Assert.True(bottle.LeftToRight);
			Assert.Equal(21 - 12, bottle.Delay);

			// While it spins, a reading is ignored.
			Tilt(file, "0 -12 0");
			Assert.True(bottle.LeftToRight);

			Ui.Stop(spin);
			// The ignored reading at (0, -12, 0) still became the base, so the distance here is
			// √(10² + 9.8²) ≈ 14.0.
			Tilt(file, "0 -2 9.8");
			Assert.True(bottle.Running);
			Assert.False(bottle.LeftToRight);
			Assert.Equal(21 - 2, bottle.Delay);

			// While the window is hidden, a reading is ignored.
			Ui.Stop(spin);
			spin.Hide();
			// That is about 17.1 from the previous reading, so the sensor reports it, and the
			// bottle must stay still only because the window is hidden.
			Tilt(file, "0 12 0");
			Assert.False(bottle.Running);
			spin.Dispose();
		}

		[Fact]
		public void CloseReleasesTheSensorAndEndsTheProgram()
		{
			string file = Path.GetTempFileName();
			Spin spin = ShowSpinWithSensor(file);
			int readings = 0;
			Ui.Field<IGSensor>(spin, "tiltSensor").VectorChanged += (sender, vector) => readings++;
			Tilt(file, "0 12 0");
			Assert.Equal(1, readings);

			// Menu, then its second item, Close.
			Ui.MenuItem(spin, 1, 1).PerformClick();
			// This reading is 24 from the last one, so it would be counted if the sensor were
			// still attached.
			Tilt(file, "0 -12 0");

			Assert.Equal(1, readings);
			Assert.True(spin.IsDisposed);
			Assert.Empty(System.Windows.Forms.Application.OpenForms);
		}

		[Fact]
		public void WithoutASensorTheFactoryGivesNull()
		{
			Assert.Null(GSensorFactory.CreateGSensor());
		}
	}
}
