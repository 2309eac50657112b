/*
 * Wraps the XNA GraphicsDevice handed to render-state setup, which can only be read back through
 * Device after construction.
 */
using Microsoft.Xna.Framework.Graphics;

namespace Fenvarex
{
    public partial class EffectSystem
    {
        public class RenderStateInitializeInfo
        {
            private GraphicsDevice device_ = null;

            public RenderStateInitializeInfo(GraphicsDevice device)
            {
                device_ = device;
            }

            public GraphicsDevice Device { get { return device_; } }
        }
    }
}
