namespace Fenvarex
{
	public partial class m3dg { public partial class fileformat { public partial class m3r { public partial class Header { } } } }
	public partial class EffectSystem { public partial class model { public partial class M3dgModelHandle { public partial class ModelBuffer { } } } }
}
