/*
 * Places a spawned particle on a cylinder and aims it away from the axis. PositionMaker.Cylinder
 * picks the point from the inner, outer and height values. The direction is taken from the point's
 * horizontal part, and both direction and position are then rotated by the slope angles.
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
                public class GenerateShape_Cylinder
                {
                    /// <summary>
                    /// Shared scratch rotation, rebuilt from res_slope on each call.
                    /// </summary>
                    static MathUtil.matrix44 slope = new MathUtil.matrix44();

                    public static void Initialize(
                        ref Fenvarex.EffectSystem.Primitives.GenerateShape param,
                        Fenvarex.MathUtil.random random,
                        float res_inside, Fenvarex.MathUtil.vector3d res_outside,
                        float res_start_h, float res_end_h,
                        Fenvarex.MathUtil.vector3d res_slope)
                    {
                        Fenvarex.EffectSystem.policy.Implementations.PositionMaker.Cylinder(
                            ref param.position_, random, res_inside, res_outside, res_start_h, res_end_h);

                        slope.set_unit();
                        slope.mul_rot_xyz(res_slope);

                        // Dropping Y makes the direction point straight out from the cylinder's
                        // axis before tilting. It is built from the unrotated position, which is
                        // why position is rotated only afterwards.
                        param.direction_.set(param.position_.X, 0, param.position_.Z, 1.0f);
                        param.direction_.mul(slope);
                        param.direction_.normalize();
                        param.position_.mul(slope);
                    }
                }
            }
        }
    }

}
