/*
 * Gives a vortex field a constant position. Initialize copies the resource's initial position into
 * the field, and Update and Prepare make no change, so the position stays as first set for the
 * field's life.
 */
namespace Fenvarex
{
	public partial class EffectSystem 
	{
		public partial class policy 
		{
			public partial class Implementations 
			{

				public class Vortex_Position_Constant {
					public static void Initialize(
						  EffectSystem.@field.vortex.Field field
						, EffectSystem.fileformat.BinaryFormat.EffectField_Vortex res
						, MathUtil.random random
					)
					{
                        field.position_.set(res.Field_Position_Initial());
					}

					public static void Update(
						  EffectSystem.@field.vortex.Field field
						, EffectSystem.fileformat.BinaryFormat.EffectField_Vortex res
						, EffectSystem.UpdateInfo udpate_info
					)
					{
					}

					public static void Prepare(
						  EffectSystem.@field.FieldInfo dst
						, EffectSystem.DrawInfo draw_info
						, EffectSystem.@field.vortex.Field field
						, EffectSystem.fileformat.BinaryFormat.EffectField_Vortex res
						, MathUtil.matrix44 matrix
					)
					{
					}
				}
			}
		}
	}
}
