// Part of the stand-in for the Atalasoft imaging SDK: the TWAIN scanner. A device's stand-in:
// each scan gives one blank white 1bpp letter-size page at the asked resolution.
using Atalasoft.Imaging;

namespace Atalasoft.Twain
{
	public class Acquisition
	{
		public AtalaImage Acquire(int Resolution)
		{
			AtalaImage page = new AtalaImage((int)(8.5 * Resolution), 11 * Resolution, PixelFormat.Pixel1bppIndexed);
			page.Resolution = new Dpi(Resolution, Resolution);
			return page;
		}
	}
}
