/*
 * Gives a collision field a constant size. Initialize copies the resource's initial size into the
 * field once, and Update and Prepare leave it unchanged, so the size stays fixed for the field's
 * life.
 */
namespace Fenvarex
{
public partial class EffectSystem 
{
public partial class policy 
{
	public partial class Implementations 
	{
		public class Collision_Size_Constant {
			public static void Initialize(
				  EffectSystem.@field.collision.Field field
				, EffectSystem.fileformat.BinaryFormat.EffectField_Collision res
				, MathUtil.random random
			)
			{
				field.size_.set(res.Field_Size_Initial());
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
		}
		}
	}
}
}
