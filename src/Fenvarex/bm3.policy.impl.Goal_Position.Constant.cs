/*
 * Gives a goal field constant-position Update and Prepare steps that both do nothing. Neither the
 * field nor the FieldInfo passed by ref to Prepare is changed here.
 */
namespace Fenvarex
{
public partial class EffectSystem 
{
public partial class policy 
{
    public partial class Implementations 
    {
        public partial class Goal_Position_Constant
        {
            public static void Update(
              EffectSystem.field.goal.Field  field
            , EffectSystem.fileformat.BinaryFormat.EffectField_Goal res
            , EffectSystem.UpdateInfo update_info
            )
            {
            }

            public static void Prepare(
              ref EffectSystem.field.FieldInfo dst
            , EffectSystem.DrawInfo draw_info
            , EffectSystem.field.goal.Field field
            , EffectSystem.fileformat.BinaryFormat.EffectField_Goal res
            , MathUtil.matrix44 m
            )
            {
            }
        }
    }
}
}
}
