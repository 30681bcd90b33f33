/*
 * Plays one bitmap as a strip of equal-width frames, drawing each frame centred through a Graphics
 * object the control keeps. A frame timer steps to the next frame and draws it. A second timer
 * makes the frame interval longer every 700 ms, so playback slows down. The animation stops itself
 * once the interval goes past 80 ms.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SELDAZO.WM.SpinTheBottle
{
   class Animation : Control
    {
		public int Delay
		{
			get { return frameTimer.Interval; }
			set { frameTimer.Interval = value; }
		}

		public Bitmap Bitmap
		{
			get { return bitmap; }
			set { bitmap = value; }
		}

		public bool LeftToRight
		{
			get { return leftToRight; }
			set { leftToRight = value; }
		}

		public int FrameWidth
		{
			get { return frameWidth; }
			set
			{
				frameWidth = value;
				// Bitmap must be set before this, because its size is read here. Integer division
				// drops any partial frame: a 1200 px strip split into 200 px frames gives 6
				// frames.
				frameCount = bitmap.Width / FrameWidth;
				frameHeight = bitmap.Height;
			}
		}

		public bool Running
		{
			get { return this.running; }
		}

        #region Private Attributes
		private Bitmap bitmap;
		private bool leftToRight = true;
        /// <summary>
        /// Without System.Threading imported, this is the Windows Forms timer too, so both timers
        /// tick on the UI thread that draws.
        /// </summary>
        private Timer frameTimer = new Timer();
        private System.Windows.Forms.Timer gravityTimer = new System.Windows.Forms.Timer();
		private Graphics graphics = null;
		
		private int frameWidth = 0;
		private int frameHeight = 0;
		private int currentFrame = 0;
		private int frameCount = 0;
		private int gravityStep = 0;
        private bool running = false;

        #endregion

        #region Constructor
        public Animation()
        {
			graphics = this.CreateGraphics();
			
			this.frameTimer.Tick += new EventHandler(frameTimer_Tick);
			this.gravityTimer.Tick += new EventHandler(gravityTimer_Tick);

			this.gravityTimer.Interval = 700;
        }

        private void gravityTimer_Tick(object sender, EventArgs e)
        {
            gravityStep++;
            // Because StartAnimation sets gravityStep to -3, the added amounts are 2, 1, 0, 1, 2,
            // 3 and so on. A delay of 15 ms becomes 17, 18, 18, 19, 21, 24, and keeps growing.
            frameTimer.Interval += Math.Abs(gravityStep);
        }
		#endregion

		public void Draw(int iframe)
		{
			// Selects frame iframe from the strip: frame 3 of a 200 px strip starts at x 600.
			Rectangle srcRect = new Rectangle(iframe * this.FrameWidth, 0, frameWidth, frameHeight);

			graphics.DrawImage(bitmap, this.Width/2 - this.FrameWidth/2,
				this.Height/2 - frameHeight/2, srcRect, GraphicsUnit.Pixel);
		}

		public void StartAnimation(int frWidth, int DelayInterval)
		{
			running = true;

			// Each spin restarts the same slowing curve.
			this.gravityStep = -3;

			this.Size = new System.Drawing.Size(this.FrameWidth, frameHeight);
			frameTimer.Interval = DelayInterval;
			frameTimer.Enabled = true;
			gravityTimer.Enabled = true;
		}

		public void StopAnimation()
		{
			running = false;
			frameTimer.Enabled = false;
			gravityTimer.Enabled = false;
		}

		void frameTimer_Tick(object sender, EventArgs e)
		{
			DrawFrame();
			// The spin ends once the slowing has pushed the interval past 80 ms.
			if (frameTimer.Interval > 80)
				this.StopAnimation();
		}

		void DrawFrame()
		{
			// Moving forward, the last frame wraps to 0. Moving backward, the frame goes to -1 and
			// is then reset to the last frame. With 6 frames: 4→5→0 forward, and 0→5 backward.
			if (currentFrame < (frameCount - 1) || !leftToRight)
			{
				if (leftToRight)
					currentFrame++;
				else
					currentFrame--;
			}
			else
			{
				currentFrame = 0;
			}

			if (currentFrame < 0)
			{
				currentFrame = frameCount - 1;
			}

			Draw(currentFrame);
		}

		/// <summary>
		/// Takes a new Graphics for the new size; the constructor's own resize comes before it has one.
		/// </summary>
		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			if (graphics != null)
			{
				graphics.Dispose();
				graphics = this.CreateGraphics();
			}
		}

		protected override void OnPaintBackground(PaintEventArgs e)
		{
			base.OnPaintBackground(e);
			// Draws the current frame again so a repaint does not leave the control blank.
			Draw(currentFrame);
		}
    }
}
