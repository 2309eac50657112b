namespace Fenvarex
{
	public partial class EffectSystem
	{
		public partial class DrawInfoPlatformDependency { }
	}
}
