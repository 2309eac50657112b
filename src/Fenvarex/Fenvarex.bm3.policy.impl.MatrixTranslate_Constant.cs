/*
 * Places a primitive at a fixed offset. Initialize draws the offset around init within init_range,
 * and its second overload adds a position on top; Update leaves the offset unchanged. Prepare
 * multiplies a translation built from the offset into the caller's matrix.
 */
namespace Fenvarex
{
public partial class EffectSystem 
{
    public partial class policy 
    {
        public partial class Implementations 
        {
            public class MatrixTranslate_Constant
            {
                public static void Initialize(
                    ref EffectSystem.Primitives.MatrixParam param
                    , MathUtil.random random
                    , MathUtil.vector3d init
                    , MathUtil.vector3d init_range)
                {
                    param.value_.random_range(random, init, init_range);
                }
                public static void Initialize(
                    ref EffectSystem.Primitives.MatrixParam param
                    , MathUtil.random random
                    , MathUtil.vector3d init
                    , MathUtil.vector3d init_range
                    , MathUtil.vector3d position)
                {
                    param.value_.random_range(random, init, init_range);
                    // The offset is taken relative to position. For example, a drawn offset of (0,
                    // 1, 0) and a position of (5, 0, 0) give (5, 1, 0).
                    param.value_.add(position);
                }



                private static MathUtil.matrix44 tempMatrix = new MathUtil.matrix44();
                public static void Update(
                    ref EffectSystem.Primitives.MatrixParam param
                    , EffectSystem.UpdateInfo update_info
                    )
                {
                }

                public static void Prepare(ref MathUtil.matrix44 m, EffectSystem.Primitives.MatrixParam param)
                {
                    // tempMatrix is static and shared, so it is reset to unit before the
                    // translation is written.
                    tempMatrix.set_unit();
                    tempMatrix.set_translate(param.value_.X, param.value_.Y, param.value_.Z);
                    m.mul(tempMatrix);
                }
            }
        }
    }
}
}
