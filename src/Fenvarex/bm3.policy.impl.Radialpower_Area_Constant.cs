/*
 * Gives a radial power field a constant area, copied from the resource at Initialize; Update and
 * Prepare leave it unchanged. SwitchResource handles a resource swap. It acts only when the old
 * resource's area type was Constant, and then re-reads the area from the new resource only if that
 * one is also Constant.
 */
namespace Fenvarex
{
	public partial class EffectSystem 
	{
		public partial class policy 
		{
			public partial class Implementations 
			{
				public class Radialpower_Area_Constant {
					public static void Initialize(
						  EffectSystem.@field.radialpower.Field field
						, EffectSystem.fileformat.BinaryFormat.EffectField_Radialpower res
						, MathUtil.random random
					)
					{
						field.area_ = res.Field_Area_Initial();
					}

					public static void Update(
						  EffectSystem.@field.radialpower.Field field
						, EffectSystem.fileformat.BinaryFormat.EffectField_Radialpower res
						, EffectSystem.UpdateInfo update_info
					)
					{
					}

					public static void Prepare(
						  EffectSystem.@field.FieldInfo dst
						, EffectSystem.DrawInfo draw_info
						, EffectSystem.@field.radialpower.Field field
						, EffectSystem.fileformat.BinaryFormat.EffectField_Radialpower res
						, MathUtil.matrix44 m
					)
					{
					}

					public static void SwitchResource(
						  EffectSystem.@field.radialpower.Field field
						, EffectSystem.fileformat.BinaryFormat.EffectField_Radialpower res
						, EffectSystem.fileformat.BinaryFormat.EffectField_Radialpower old_res
						, MathUtil.random random
					)
					{
						// A swap from an old type other than Constant falls through and leaves
						// area_ unchanged.
						if ( old_res.Field_Area_FieldAreaType() == EffectSystem.FieldAreaTypeConst.FieldAreaTypeConst_Constant)
						{
							switch(res.Field_Area_FieldAreaType() )
							{
							// The other new types, Infinit, Curve, MAX and FORCE32, leave the old
							// constant area in place.
							case EffectSystem.FieldAreaTypeConst.FieldAreaTypeConst_Infinit:					break;
							case EffectSystem.FieldAreaTypeConst.FieldAreaTypeConst_Constant:  Initialize(field, res, random);		break;
							case EffectSystem.FieldAreaTypeConst.FieldAreaTypeConst_Curve:			break;
							case EffectSystem.FieldAreaTypeConst.FieldAreaTypeConst_MAX:				break;
							case EffectSystem.FieldAreaTypeConst.FieldAreaTypeConst_FORCE32:			break;
							}
						}
					}
				}
			}
		}
	}
}
