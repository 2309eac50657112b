/*
 * Gives a collision field a constant slope. Initialize copies the resource's initial slope and
 * converts it to radians, and Update and Prepare leave it unchanged.
 */
using Microsoft.Xna.Framework;

namespace Fenvarex
{
public partial class EffectSystem 
{
public partial class policy 
{
	public partial class Implementations 
	{
		public class Collision_Slope_Constant {
			public static void Initialize(
				  EffectSystem.@field.collision.Field field
				, EffectSystem.fileformat.BinaryFormat.EffectField_Collision res
				, MathUtil.random random
			)
			{
			    field.slope_.set(res.Field_Slope_Initial());
                // The conversion goes through the static radianV scratch and is copied back, so
                // slope_ holds radians after Initialize.
                field.slope_.to_radian(ref radianV);
				field.slope_.set(ref radianV);
			}

			public static void Update(
				  EffectSystem.@field.collision.Field field
				, EffectSystem.fileformat.BinaryFormat.EffectField_Collision res
				, EffectSystem.UpdateInfo update_info
			)
			{
			}

			public static void Prepare(
				  EffectSystem.@field.FieldInfo dst
				, EffectSystem.@field.collision.Field field
				, EffectSystem.fileformat.BinaryFormat.EffectField_Collision res
				, MathUtil.matrix44 m
			)
			{
			}

            private static Vector4 radianV;
		}
	}
}
}
}
