// Part of the stand-in for the Atalasoft imaging SDK: image commands (rotate, deskew, despeckle)
// done with System.Drawing and plain pixel work.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using Atalasoft.Imaging.ImageProcessing.Transform;

namespace Atalasoft.Imaging.ImageProcessing
{
	public abstract class ImageCommand
	{
		/// <summary>Returns a new image; the source is left as it was.</summary>
		public abstract AtalaImage Apply(AtalaImage Image);
	}
}

namespace Atalasoft.Imaging.ImageProcessing.Transform
{
	/// <summary>Rotates clockwise by Angle degrees; other than quarter turns, the corners are filled white.</summary>
	public class RotateCommand : ImageCommand
	{
		public RotateCommand(double Angle) { this.Angle = Angle; }
		public double Angle { get; set; }

		public override AtalaImage Apply(AtalaImage Image)
		{
			double a = ((Angle % 360) + 360) % 360;
			Bitmap result;
			Dpi dpi = new Dpi(Image.Resolution.X, Image.Resolution.Y);
			if (a % 90 == 0)
			{
				result = new Bitmap(Image.Bitmap);
				result.RotateFlip(a == 90 ? RotateFlipType.Rotate90FlipNone : a == 180 ? RotateFlipType.Rotate180FlipNone : a == 270 ? RotateFlipType.Rotate270FlipNone : RotateFlipType.RotateNoneFlipNone);
				if (a == 90 || a == 270)
					dpi = new Dpi(dpi.Y, dpi.X);
			}
			else
			{
				double r = a * Math.PI / 180, c = Math.Abs(Math.Cos(r)), s = Math.Abs(Math.Sin(r));
				result = new Bitmap((int)Math.Ceiling(Image.Width * c + Image.Height * s), (int)Math.Ceiling(Image.Width * s + Image.Height * c), System.Drawing.Imaging.PixelFormat.Format32bppArgb);
				using (Graphics g = Graphics.FromImage(result))
				{
					g.Clear(Color.White);
					g.InterpolationMode = InterpolationMode.Bilinear;
					g.TranslateTransform(result.Width / 2f, result.Height / 2f);
					g.RotateTransform((float)a);
					g.DrawImage(Image.Bitmap, -Image.Width / 2f, -Image.Height / 2f, Image.Width, Image.Height);
				}
			}
			AtalaImage img = AtalaImage.FromBitmap(result);
			result.Dispose();
			return AtalaImage.FromPixels(img.Width, img.Height, img.GetPixels(), Image.PixelFormat, dpi);
		}
	}
}

namespace Atalasoft.Imaging.ImageProcessing.Document
{
	/// <summary>Finds the skew of the page's text lines (within 10 degrees) and rotates it away.</summary>
	public class AutoDeskewCommand : ImageCommand
	{
		public override AtalaImage Apply(AtalaImage Image)
		{
			int[] px = Image.GetPixels();
			int w = Image.Width, h = Image.Height, step = Math.Max(1, Math.Max(w, h) / 800);
			System.Collections.Generic.List<Point> dark = new System.Collections.Generic.List<Point>();
			for (int y = 0; y < h; y += step)
				for (int x = 0; x < w; x += step)
					if (AtalaImage.Grey(px[y * w + x]) < 128)
						dark.Add(new Point(x, y));
			double best = 0, bestScore = -1;
			// The angle whose row profile of dark pixels is most peaked lines up with the text rows.
			for (double deg = -10; deg <= 10; deg += 0.25)
			{
				double t = Math.Tan(deg * Math.PI / 180);
				int[] rows = new int[(h + w) / step + 2];
				foreach (Point d in dark)
				{
					int row = (int)((d.Y - d.X * t) / step) + w / step;
					if (row >= 0 && row < rows.Length)
						rows[row]++;
				}
				double score = 0;
				foreach (int n in rows)
					score += (double)n * n;
				if (score > bestScore + 1e-9)
				{
					bestScore = score;
					best = deg;
				}
			}
			return new RotateCommand(-best).Apply(Image);
		}
	}

	/// <summary>Turns white each dark pixel that has no dark neighbour.</summary>
	public class DespeckleCommand : ImageCommand
	{
		public override AtalaImage Apply(AtalaImage Image)
		{
			int w = Image.Width, h = Image.Height;
			int[] px = Image.GetPixels(), result = (int[])px.Clone();
			for (int y = 0; y < h; y++)
				for (int x = 0; x < w; x++)
				{
					if (AtalaImage.Grey(px[y * w + x]) >= 128)
						continue;
					bool alone = true;
					for (int dy = -1; dy <= 1 && alone; dy++)
						for (int dx = -1; dx <= 1 && alone; dx++)
						{
							int nx = x + dx, ny = y + dy;
							if ((dx != 0 || dy != 0) && nx >= 0 && ny >= 0 && nx < w && ny < h && AtalaImage.Grey(px[ny * w + nx]) < 128)
								alone = false;
						}
					if (alone)
						result[y * w + x] = unchecked((int)0xFFFFFFFF);
				}
			return AtalaImage.FromPixels(w, h, result, Image.PixelFormat, Image.Resolution);
		}
	}
}
