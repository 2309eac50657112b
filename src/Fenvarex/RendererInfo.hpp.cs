/*
 * Holds the graphics device; reading Device asserts that SetDevice ran first, and RendererInfo
 * adds nothing to it.
 */
using Microsoft.Xna.Framework.Graphics;
namespace Fenvarex {
	public partial class EffectSystem {
		public class RendererInfoPlatformDependency {
			public void SetDevice(GraphicsDevice device) {
				device_ = device;
			}

			public GraphicsDevice Device {
				get {
					MathUtil.ML_ASSERT(device_ != null);
					return device_;
				}
			}
			private GraphicsDevice device_;
		}

		public class RendererInfo:RendererInfoPlatformDependency {
		}
	}
}
