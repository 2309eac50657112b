/*
 * Gives a gravity field a magnitude that grows under a curve-driven acceleration. Initialize sets
 * magnitude and speed to zero. Each Update adds the curve value at the current life rate, times
 * the update frame count, to speed, then adds speed to magnitude. Prepare and SwitchResource make
 * no change.
 */
namespace Fenvarex
{
	public partial class EffectSystem 
	{
		public partial class policy 
		{
			public partial class Implementations 
			{
				public class Gravity_Magnitude_Curve {
					public static void Initialize(
						  EffectSystem.@field.gravity.Field field
						, EffectSystem.fileformat.BinaryFormat.EffectField_Gravity res
						, MathUtil.random random
					)
					{
						field.magnitude_ = field.speed_ = 0;
					}

					public static void Update(
						  EffectSystem.@field.gravity.Field field
						, EffectSystem.fileformat.BinaryFormat.EffectField_Gravity res
						, EffectSystem.UpdateInfo update_info
						, EffectSystem.PrimitiveUpdateInfo pui
					)
					{
						// With a curve value of 0.1 and 2 frames per call, speed goes to 0.2 and
						// then 0.4, and magnitude goes to 0.2 and then 0.6.
						field.speed_ += res.Field_Magnitude_Curve().Value(pui.life_rate_) * update_info.GetUpdateFrame();
						field.magnitude_ += field.speed_;
					}

					public static void Prepare(
						  ref EffectSystem.@field.FieldInfo dst
						, EffectSystem.DrawInfo draw_info
						, EffectSystem.@field.gravity.Field field
						, EffectSystem.fileformat.BinaryFormat.EffectField_Gravity res
						, MathUtil.matrix44 m
					)
					{
					}

					public static void SwitchResource(
						  EffectSystem.@field.gravity.Field field
						, EffectSystem.fileformat.BinaryFormat.EffectField_Gravity res
						, EffectSystem.fileformat.BinaryFormat.EffectField_Gravity old_res
						, MathUtil.random random
					)
					{
					}
				}
			}
		}
	}
}
