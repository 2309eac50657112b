/*
 * Builds a quad's four corners from a size curve. Initialize and Update do nothing. Prepare
 * evaluates the curve at the life rate and uses its X and Y as the half-width and half-height of a
 * rectangle centered on the origin, with z 0 and w 1.
 */
namespace Fenvarex
{
public partial class EffectSystem 
{
public partial class policy 
{
    public partial class Implementations 
    {
        public class Transform_Curve
        {
            public static void Initialize(ref EffectSystem.Primitives.TransformParam param, MathUtil.random random)
            {
            }

            public static void Update(ref EffectSystem.Primitives.TransformParam param, EffectSystem.UpdateInfo update_info)
            {
            }

            private static MathUtil.vector3d tempVector = new MathUtil.vector3d();
            public static void Prepare(
                ref EffectSystem.Primitives.TransformParam param
                , EffectSystem.embedded.CurveVector3 curve
                , float life_rate
                , uint random_seed
            )
            {
                var pos = curve.Value(ref tempVector, life_rate);
                var x = pos.X;
                var y = pos.Y;
                // Y grows upward. X of 2 and Y of 1 give a left top of (-2, 1) and a right bottom
                // of (2, -1).
                param.left_top_.set(-x, +y, 0, 1f);
                param.right_top_.set(+x, +y, 0, 1f);
                param.left_bottom_.set(-x, -y, 0, 1f);
                param.right_bottom_.set(+x, -y, 0, 1f);
            }
        }
    }
}
}
}
