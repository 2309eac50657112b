/*
 * Sets a wind field's direction once from the resource's initial direction and keeps it, because
 * Update and Prepare do nothing.
 */
namespace Fenvarex
{
public partial class EffectSystem 
{
    public partial class policy 
    {
        public partial class Implementations 
        {
            public class Wind_Direction_Constant
            {
                public static void Initialize(
                  EffectSystem.@field.wind.Field  field
                , EffectSystem.fileformat.BinaryFormat.EffectField_Wind res
                , MathUtil.random random
                )
                {
                    field.direction_.set(res.Field_Direction_Initial());
                    // Normalizing here means any code that reads direction_ gets a unit vector,
                    // whatever length the resource stored; for example, (0, 0, 5) becomes (0, 0,
                    // 1).
                    field.direction_.normalize();
                }

                /// <summary>
                /// Leaves direction_ as Initialize set it.
                /// </summary>
                public static void Update(
                  EffectSystem.@field.wind.Field  field
                , EffectSystem.fileformat.BinaryFormat.EffectField_Wind res
                , EffectSystem.UpdateInfo update_info
                )
                {
                }

                public static void Prepare(
                  EffectSystem.@field.FieldInfo dst
                , EffectSystem.DrawInfo draw_info
                , EffectSystem.@field.wind.Field  field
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
