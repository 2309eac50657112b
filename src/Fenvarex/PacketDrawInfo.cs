namespace Fenvarex
{
	public partial class EffectSystem
	{
		public partial class PacketDrawInfo { }
		public partial class PrimZInfo { }
		public partial class PrimZList { }
		public partial class PrimZPList { }
	}
}
