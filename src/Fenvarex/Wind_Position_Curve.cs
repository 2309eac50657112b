/*
 * Moves a wind field's position along a curve from the resource. Initialize samples the curve at
 * life rate 0, and Update samples it at the primitive's current life_rate_. Prepare does nothing.
 */
namespace Fenvarex
{
	partial class EffectSystem
	{
		partial class policy
		{
			partial class Implementations
			{
				public class Wind_Position_Curve
				{
					public static void 	Initialize(
						  EffectSystem.@field.wind.Field field
						, EffectSystem.fileformat.BinaryFormat.EffectField_Wind res
						, MathUtil.random random
					)
					{
						field.position_.set( res.Field_Position_Curve().Value(ref tempVector, 0) );
					}

					/// <summary>
					/// Static scratch vector that both Initialize and Update hand to the curve.
					/// Every wind field using this policy shares it.
					/// </summary>
					private static MathUtil.vector3d tempVector = new MathUtil.vector3d();
					public static void 	Update(
						  EffectSystem.@field.wind.Field field
						, EffectSystem.fileformat.BinaryFormat.EffectField_Wind res
						, EffectSystem.UpdateInfo update_info
						, EffectSystem.PrimitiveUpdateInfo pui
					)
					{
						field.position_.set( res.Field_Position_Curve().Value(ref tempVector, pui.life_rate_) );
					}

                    public static void Prepare(
						  EffectSystem.@field.FieldInfo dst
						, EffectSystem.DrawInfo draw_info
						, EffectSystem.@field.wind.Field field
						, EffectSystem.fileformat.BinaryFormat.EffectField_Wind res
						, MathUtil.matrix44 m
					)
					{
					}
				}
			}
		}
	}
}
