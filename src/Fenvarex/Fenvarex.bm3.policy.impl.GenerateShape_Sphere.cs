/*
 * Places a spawned primitive on a sphere, tilts it by the resource slope, and aims it outward from
 * the origin.
 */
namespace Fenvarex
{
	public partial class EffectSystem 
	{
		public partial class policy 
		{
			public partial class Implementations 
			{
				public class GenerateShape_Sphere {
					public static void Initialize(
						  ref EffectSystem.Primitives.GenerateShape param
						, MathUtil.random random
						, float res_inside
						, MathUtil.vector3d res_outside
						, float res_start_h
						, float res_end_h
						, float res_start_v
						, float res_end_v
						, MathUtil.vector3d res_slope
					)
					{
						EffectSystem.policy.Implementations.PositionMaker.Sphere(ref param.position_, random, res_inside, res_outside, res_start_h, res_end_h, res_start_v, res_end_v);
						// slope is a static matrix that keeps its state from the previous call, so
						// it is reset to unit first; otherwise the rotations would pile up.
						slope.set_unit();
						slope.mul_rot_xyz(res_slope);
						param.position_.mul(slope);
						param.direction_.set(param.position_);
						// The direction is the tilted position made unit length, so it points from
						// the origin through the spawn point.
						param.direction_.normalize();
					}

					private static MathUtil.matrix44 slope = new MathUtil.matrix44();
				}
			}
		}
	}
}
