/*
 * Makes a wind field's 3D area follow a curve. Initialize takes the curve value at life rate 0 and
 * the field-based Update takes it at the primitive's current life rate, replacing the area on each
 * call. The generic Update overload and Prepare do nothing with their arguments.
 */
namespace Fenvarex
{
	public partial class EffectSystem 
	{
		public partial class policy 
		{
			public partial class Implementations 
			{
				public class Wind_Area_Curve {
					public static void Initialize(
						  EffectSystem.@field.wind.Field  field
						, EffectSystem.fileformat.BinaryFormat.EffectField_Wind res
						, MathUtil.random random
					)
					{
						field.area_.set( res.Field_Area_Curve3d().Value(ref tempVector, 0) );
					}

					/// <summary>
					/// Static scratch vector passed by ref to every curve evaluation in this class.
					/// </summary>
					private static MathUtil.vector3d tempVector = new MathUtil.vector3d();
					public static void Update(
						  EffectSystem.@field.wind.Field field
						, EffectSystem.fileformat.BinaryFormat.EffectField_Wind res
						, EffectSystem.UpdateInfo update_info
						, EffectSystem.PrimitiveUpdateInfo pui
					)
					{
						// The area is recomputed from the curve rather than accumulated, so it
						// depends only on the life rate and not on how many calls came before.
						field.area_.set( res.Field_Area_Curve3d().Value(ref tempVector, pui.life_rate_) );
					}

					public static void Update<ResourceType, UpdateInfo>(
						  UpdateInfo update_info
						, ResourceType res
						, float magnitude
						, MathUtil.vector3d direction
						, MathUtil.vector3d pre_direction
                        , EffectSystem.PrimitiveUpdateInfo primitive_update_info
					)
					{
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
