/*
 * Gives a radial power field a magnitude that starts at the resource's initial value. Each Update
 * then adds that same value times the update frame count, so the magnitude rises linearly with
 * time. Prepare makes no change. SwitchResource re-runs Initialize from the new resource only when
 * both the old and new magnitude types are Constant.
 */
namespace Fenvarex
{
	public partial class EffectSystem 
	{
		public partial class policy 
		{
			public partial class Implementations 
			{
				public class Radialpower_Magnitude_Constant {
					public static void Initialize(
						  EffectSystem.@field.radialpower.Field field
						, EffectSystem.fileformat.BinaryFormat.EffectField_Radialpower res
						, MathUtil.random random
					)
					{
						field.magnitude_ = res.Field_Magnitude_Initial();
					}

					public static void Update(
						  EffectSystem.@field.radialpower.Field field
						, EffectSystem.fileformat.BinaryFormat.EffectField_Radialpower res
						, EffectSystem.UpdateInfo update_info
					)
					{
						// With an initial value of 2 and 1 frame per call, the magnitude is 2
						// after Initialize, then 4 and 6 after two Updates.
						field.magnitude_ += res.Field_Magnitude_Initial() * update_info.GetUpdateFrame();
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
						if ( old_res.Field_Magnitude_FieldMagnitudeType() == EffectSystem.FieldMagnitudeTypeConst.FieldMagnitudeTypeConst_Constant)
						{
							// A new Curve, MAX or FORCE32 type leaves the magnitude as it was. So
							// does any old type other than Constant, which never reaches this
							// switch.
							switch(res.Field_Magnitude_FieldMagnitudeType() )
							{
							case EffectSystem.FieldMagnitudeTypeConst.FieldMagnitudeTypeConst_Constant:		Initialize(field, res, random);		break;
							case EffectSystem.FieldMagnitudeTypeConst.FieldMagnitudeTypeConst_Curve:			break;
							case EffectSystem.FieldMagnitudeTypeConst.FieldMagnitudeTypeConst_MAX:				break;
							case EffectSystem.FieldMagnitudeTypeConst.FieldMagnitudeTypeConst_FORCE32:			break;
							}
						}
					}
				}
			}
		}
	}
}
