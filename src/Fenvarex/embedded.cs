using System;
using System.Collections.Generic;

namespace Fenvarex
{
	public partial class EffectSystem
	{
		public partial class embedded
		{
			public partial class CurveFloat { public class KeyframeWithFrame { } }
			public partial class CurveVector3 { public class KeyframeWithFrame { } }
			public partial class CurveColor { public class KeyframeWithFrame { } }
			public partial class Texture { }
			public partial class UserData { }
		}
		public partial class TexturePattern { }
		public struct KeyframeElementInfo { }
		public partial class TextureCrop { }
	}
}
