/*
 * Runs a rotation under constant angular acceleration. Initialize draws the angle, speed and
 * acceleration, each around its base value within its range, and converts all three to radians;
 * the scalar overload does the same for floats. Update adds acceleration to speed and then speed
 * to the angle, once per call. Prepare and PrepareBm2 multiply the resulting rotation into a
 * matrix in X-Y-Z or Z-X-Y order.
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
        public class MatrixRotate_Newtondynamics
        {
            public static void Initialize(
                ref EffectSystem.Primitives.MatrixParam param
                , MathUtil.random random
                , MathUtil.vector3d init
                , MathUtil.vector3d init_range
                , MathUtil.vector3d speed
                , MathUtil.vector3d speed_range
                , MathUtil.vector3d acc
                , MathUtil.vector3d acc_range
            )
            {
                param.value_.random_range(random, init, init_range);
                param.speed_.random_range(random, speed, speed_range);
                param.acceleration_.random_range(random, acc, acc_range);

                // The static radianV is reused for all three conversions. Each result is copied
                // back before the next conversion overwrites the scratch.
                param.value_.to_radian(ref radianV);
                param.value_.set(ref radianV);

                param.speed_.to_radian(ref radianV);
                param.speed_.set(ref radianV);

                param.acceleration_.to_radian(ref radianV);
                param.acceleration_.set(ref radianV);
            }

            public static void Initialize(
              ref EffectSystem.Primitives.ScalarParam param
              , MathUtil.random random
              , float init
              , float init_range
              , float speed
              , float speed_range
              , float acc
              , float acc_range
            )
            {
                param.value_ = random.f32_range(init, init_range);
                param.speed_ = random.f32_range(speed, speed_range);
                param.acceleration_ = random.f32_range(acc, acc_range);

                param.value_ = MathUtil.to_radian(param.value_);
                param.speed_ = MathUtil.to_radian(param.speed_);
                param.acceleration_ = MathUtil.to_radian(param.acceleration_);
            }


            public static void Update(ref EffectSystem.Primitives.MatrixParam param, EffectSystem.UpdateInfo update_info)
            {
                // Speed is updated before the angle, so the new speed applies at once. From speed
                // 0 and acceleration a, two calls give angles a and then 3a.
                param.speed_.add(param.acceleration_);
                param.value_.add(param.speed_);
            }

            public static void Prepare(ref MathUtil.matrix44 m, EffectSystem.Primitives.MatrixParam param)
            {
                m.mul_rot_xyz(param.value_.X, param.value_.Y, param.value_.Z);
            }
            /// <summary>
            /// Uses the same angles as Prepare, applied in Z-X-Y order.
            /// </summary>
            public static void PrepareBm2(ref MathUtil.matrix44 m, EffectSystem.Primitives.MatrixParam param)
            {
                m.mul_rot_zxy(param.value_.X, param.value_.Y, param.value_.Z);
            }

            private static Vector4 radianV;
        }
    }
}
}
}
