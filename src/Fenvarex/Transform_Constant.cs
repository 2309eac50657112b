/*
 * Fixes a quad's four corners once at creation. Update and Prepare do nothing, so the corners stay
 * where Initialize put them.
 */
using mr = Fenvarex.EffectSystem.fileformat.BinaryFormat;

namespace Fenvarex
{
    partial class EffectSystem
    {
        partial class policy
        {
            partial class Implementations
            {
                public class Transform_Constant
                {
                    public static void Initialize(
                        ref Primitives.TransformParam param,
                        Fenvarex.MathUtil.random random,
                        Fenvarex.MathUtil.vector3d size)
                    {
                        // size.X and size.Y are half extents: the corners sit at plus and minus
                        // each value, in the Z = 0 plane with W = 1. So size (2, 1) spans 4 by 2,
                        // and left_top is (-2, 1).
                        float s0 = size.X;
                        float s1 = size.Y;
                        param.left_top_.set(-s0, s1, 0, 1);
                        param.right_top_.set(s0, s1, 0, 1);
                        param.left_bottom_.set(-s0, -s1, 0, 1);
                        param.right_bottom_.set(s0, -s1, 0, 1);
                    }
                    public static void Update(
                        ref Primitives.TransformParam param, 
                        Fenvarex.EffectSystem.UpdateInfo update_info)
                    {
                        // NOP
                    }
                    public static void Prepare(
                        ref Primitives.TransformParam param)
                    {
                        // NOP
                    }
                }
            }
        }
    }

}
