/*
 * Drives a rotation whose angular speed comes from a vector or float curve. Initialize draws a
 * start angle around init within init_range, converts it to radians, and seeds speed from the
 * curve at life rate 0. Each Update re-reads speed from the curve at the primitive's current life
 * rate, converts it to radians and adds it to the angle, so the angle accumulates once per call.
 * Prepare multiplies the rotation into a matrix in X-Y-Z order, and PrepareBm2 uses Z-X-Y order.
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
        public class MatrixRotate_CurveSpeed
        {
            public static void Initialize(
                ref EffectSystem.Primitives.MatrixParam param
                , MathUtil.random random
                , MathUtil.vector3d init
                , MathUtil.vector3d init_range
                , MathUtil.vector3d speed_range
                , EffectSystem.embedded.CurveVector3 curve
                , EffectSystem.PrimitiveInitializeInfo primitive_initialize_info
            )
            {
                // Speed is read at life rate 0 and kept in curve units here. Update replaces it
                // with a converted value before it is added to the angle.
                param.speed_.set(
                    curve.Value(
                        ref tempVector
                        , 0
                        , primitive_initialize_info.random_seed_
                        , speed_range
                    )
                );

                param.value_.random_range(random, init, init_range);
                // The conversion goes through the static radianV scratch and is then copied back
                // into value_.
                param.value_.to_radian(ref radianV);
                param.value_.set(ref radianV);
            }

            public static void Initialize(
              ref EffectSystem.Primitives.ScalarParam param
              , MathUtil.random random
              , float init
              , float init_range
              , float speed_range
              , EffectSystem.embedded.CurveFloat curve
              , EffectSystem.PrimitiveInitializeInfo primitive_initialize_info
            )
            {
                // Scalar path: the speed taken from the curve at life rate 0 is left unconverted,
                // while the start angle is converted to radians below.
                param.speed_ = curve.Value(
                    0.0f
                    , primitive_initialize_info.random_seed_
                    , speed_range
                );

                param.value_ = random.f32_range(init, init_range);
                param.value_ = MathUtil.to_radian(param.value_);
            }

            private static MathUtil.vector3d tempVector = new MathUtil.vector3d();
            private static Vector4 radianV;

            public static void Update(
                ref EffectSystem.Primitives.MatrixParam param
                , EffectSystem.UpdateInfo update_info
                , MathUtil.vector3d speed_range
                , EffectSystem.embedded.CurveVector3 curve
                , EffectSystem.PrimitiveUpdateInfo primitive_update_info
            )
            {
                param.speed_.set(
                    curve.Value(
                        ref tempVector
                        , primitive_update_info.life_rate_
                        , primitive_update_info.random_seed_
                        , speed_range
                    )
                );
                param.speed_.to_radian(ref radianV);
                param.speed_.set(ref radianV);
                // The angle accumulates. With a curve speed of 2 degrees on each call, three
                // Updates add about 6 degrees, in radians, to the angle.
                param.value_.add(param.speed_);
            }

            public static void Prepare(ref MathUtil.matrix44 m, EffectSystem.Primitives.MatrixParam param, EffectSystem.PrimitivePrepareInfo primitive_prepare_info)
            {
                m.mul_rot_xyz(param.value_.X, param.value_.Y, param.value_.Z);
            }
            public static void PrepareBm2(ref MathUtil.matrix44 m, EffectSystem.Primitives.MatrixParam param, EffectSystem.PrimitivePrepareInfo primitive_prepare_info)
            {
                m.mul_rot_zxy(param.value_.X, param.value_.Y, param.value_.Z);
            }
        }
    }
}
}
}
