/*
 * The main form holds a docked Animation of the bottle and starts a spin from a finger drag, or
 * from tilt readings when a sensor is created. Both paths turn the input into a direction and a
 * force from 0 up to offset. SpinBottle turns that force into a starting frame delay of offset + 1
 * - force, so stronger input gives faster frames. While a spin runs, the idle timer keeps the
 * device from idling.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using System.Runtime.InteropServices;
using SELDAZO.WM.GSensor;

namespace SELDAZO.WM.SpinTheBottle
{
	public partial class Spin : Form
	{
		[DllImport("coredll.dll", EntryPoint = "SystemIdleTimerReset")]
		private static extern void SystemIdleTimerReset();

		private Point startPoint;
		/// <summary>
		/// This sets how many force steps there are. With 20, force runs 0–20 and the starting
		/// delay runs 21 down to 1 ms.
		/// </summary>
		private int offset = 20;
		private IGSensor tiltSensor = null;
		private bool clockwise = true;
		private int longSide = 0;
		Animation animation = new Animation();

		public Spin()
		{
			InitializeComponent();

			this.Controls.Add(animation);
            animation.Dock = DockStyle.Fill;
			animation.Bitmap = global::SELDAZO.WM.SpinTheBottle.Properties.Resources.Animation6;

			animation.FrameWidth = 200;
			
			animation.MouseDown += new MouseEventHandler(Spin_MouseDown);
			animation.MouseUp += new MouseEventHandler(Spin_MouseUp);

			tiltSensor = GSensorFactory.CreateGSensor();
			if (tiltSensor != null)
			{
				tiltSensor.ReadingInterval = 100;
				tiltSensor.Offset = 10;
				tiltSensor.VectorChanged += new VectorChangedHandler(tiltSensor_VectorChanged);
			}

			// The longer side of the form at construction is the cap on the size of any input.
			longSide = this.Height;
			if (this.Width > longSide)
				longSide = this.Width;
		}

		private void tiltSensor_VectorChanged(IGSensor sender, GVector vector)
		{
			if (this.Visible)
			{
				// Readings are ignored during a spin, so only a still bottle can be pushed.
				if (!animation.Running)
				{
					clockwise = vector.Y > 0;

					// Example: longSide 320 gives a step of 16. A Y of 2.5 becomes 40, which gives
					// force 40/16 = 2.
					int i = Math.Abs(Convert.ToInt32(vector.Y * (longSide / offset)));
					if (i > longSide)
						i = longSide;

					this.SpinBottle(i / (longSide / offset));
				}
			}
		}

		private void StopBottle()
		{
			idleTimer.Enabled = false;
			animation.StopAnimation();
		}

		private void SpinBottle(int force)
		{
			idleTimer.Enabled = true;
			animation.LeftToRight = clockwise;

			// Force 20 gives a 1 ms delay, and force 0 gives 21 ms.
			animation.StartAnimation(animation.FrameWidth, offset + 1 - force);
		}

		private void SetDirection(double direction)
		{
			// The quadrant of the drag start, relative to the centre, decides which range of
			// angles counts as clockwise. A start exactly on a centre line matches no quadrant and
			// stays clockwise.
			Point panelCenter = new Point(this.Width / 2, this.Height / 2);
			clockwise = true;

			if (startPoint.X < panelCenter.X && startPoint.Y < panelCenter.Y)
				clockwise = direction < 0.5 && direction > -2.5;

			if (startPoint.X < panelCenter.X && startPoint.Y > panelCenter.Y)
				clockwise = direction > -0.5 && direction < 2.5;

			if (startPoint.X > panelCenter.X && startPoint.Y < panelCenter.Y)
				clockwise = direction < -0.5 || direction > 2.5;

			if (startPoint.X > panelCenter.X && startPoint.Y > panelCenter.Y)
				clockwise = direction > 0.5;
		}

		private double CalcDistance(Point from, Point to)
		{
			return Math.Pow(Math.Pow(from.X - to.X, 2) + Math.Pow(from.Y - to.Y, 2), 0.5);
		}

		private double GetDirectionAngle(Point from, Point to)
		{
			// The X difference is passed first, so the angle is measured from the Y axis, in
			// radians from -π to π, from the end point towards the start.
			return Math.Atan2(from.X - to.X, from.Y - to.Y);
		}

		private void miStop_Click(object sender, EventArgs e)
		{
			StopBottle();
		}

		private void Spin_Closing(object sender, CancelEventArgs e)
		{
			if (tiltSensor != null)
				((IDisposable)tiltSensor).Dispose();

			// Mono's Application.Exit raises Closing again on this form: unhook first, or it recurses.
			this.Closing -= new CancelEventHandler(this.Spin_Closing);
			Application.Exit();
		}

		private void idleTimer_Tick(object sender, EventArgs e)
		{
			// The bottle may have stopped by itself.
			if (animation.Running)
				SystemIdleTimerReset();
			else
				idleTimer.Enabled = false;
		}

		private void Spin_MouseDown(object sender, MouseEventArgs e)
		{
			startPoint = new Point(e.X, e.Y);
		}

		private void Spin_MouseUp(object sender, MouseEventArgs e)
		{
			Point endPoint = new Point(e.X, e.Y);

			// calculate direction
			SetDirection(GetDirectionAngle(startPoint, endPoint));

			//calculate force
			int iForce = Convert.ToInt32(CalcDistance(startPoint, endPoint));
			if (iForce > longSide)
				iForce = longSide;

			// Example: longSide 320, drag 200 px: 200/16 = 12, so the starting delay is 9 ms.
			iForce = iForce / (longSide / offset);

			this.SpinBottle(iForce);
		}

		private void miClose_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		private void miAbout_Click(object sender, EventArgs e)
		{
			new SELDAZO.WM.Splash.AboutBox().ShowDialog();
		}
	}
}
