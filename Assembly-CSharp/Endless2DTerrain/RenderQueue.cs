/*
 * Integer constants naming three render layers, from background at 0 up to detail at 2.
 */
namespace Endless2DTerrain
{
	public static class RenderQueue
	{
		public const int Background = 0;
		public const int FrontPlane = 1;
		public const int DetailPlane = 2;
	}
}
