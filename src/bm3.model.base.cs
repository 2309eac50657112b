/*
 * Base for model handles: Draw does nothing unless overridden, while the debug draw, instanced
 * draw and render-type calls assert false, so any subclass on which these are called must override
 * them.
 */
namespace Fenvarex;
public partial class EffectSystem
{
    public partial class model
    {
        public class HandleBase
        {

            public virtual void Draw(EffectSystem.ModelDrawInfo mdi, EffectSystem.DrawInfo draw_info, EffectSystem.ShaderInfo shader_info) { }
            public virtual void DebugDraw(MathUtil.matrix44 m, EffectSystem.DrawInfo draw_info) { MathUtil.ML_ASSERT(false); }
            public virtual void InstanceDraw(EffectSystem.ModelDrawInfo mdi, EffectSystem.DrawInfo draw_info, int instance_count, EffectSystem.ShaderInfo shader_info) { MathUtil.ML_ASSERT(false); }
            public virtual void SetRenderType() { MathUtil.ML_ASSERT(false); }
        }
    }
}
