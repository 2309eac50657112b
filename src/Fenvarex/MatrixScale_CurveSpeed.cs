/*
 * Animates scale as a value plus a curve-driven speed, for either a 3D matrix scale or a scalar.
 * Initialize draws the starting value and takes the speed from the curve at life 0. Each Update
 * re-evaluates the speed at the current life rate with the primitive's random seed and adds it to
 * the value once. Prepare turns the vector value into a scale matrix and composes it into m. The
 * scalar overloads floor the value at 0 with maximum, and the vector overloads call maximum0 at
 * the same points.
 */
using mr = Fenvarex.EffectSystem.fileformat.BinaryFormat;

namespace Fenvarex
{
    partial class EffectSystem
    {
        partial class policy
        {
            partial class Implementations
            {
                public class MatrixScale_CurveSpeed
                {
                    /// <summary>
                    /// The scratch vector and matrix are static and shared by every call of this
                    /// class. Value writes into tempVector, and Prepare rebuilds tempMatrix on each
                    /// call.
                    /// </summary>
                    static MathUtil.vector3d tempVector = new MathUtil.vector3d();
                    static MathUtil.matrix44 tempMatrix = new MathUtil.matrix44();
                    public static void Initialize(
                        ref Primitives.MatrixParam param,
                        Fenvarex.MathUtil.random random,
                        bool enable_square,
                        Fenvarex.MathUtil.vector3d init,
                        Fenvarex.MathUtil.vector3d init_range,
                        Fenvarex.MathUtil.vector3d speed_range,
                        Fenvarex.EffectSystem.embedded.CurveVector3 curve,
                        PrimitiveInitializeInfo primitive_initialize_info)
                    {
                        // Speed at life 0, taken from the curve and varied by the primitive's
                        // random seed and speed_range.
                        param.speed_.set(curve.Value(ref tempVector, 0, primitive_initialize_info.random_seed_, speed_range));
                        param.value_.random_range(enable_square, random, init, init_range);
                        param.value_.maximum0();
                    }

                    public static void Initialize(
                        ref Primitives.ScalarParam param,
                        Fenvarex.MathUtil.random random,
                        float init,
                        float init_range,
                        float speed_range,
                        Fenvarex.EffectSystem.embedded.CurveFloat curve,
                        PrimitiveInitializeInfo primitive_initialize_info)
                    {
                        // Same order as the vector overload: speed from the curve at life 0, then
                        // a random starting value floored at 0.
                        param.speed_ = curve.Value(0, primitive_initialize_info.random_seed_, speed_range);
                        param.value_ = random.f32_range(init, init_range);
                        param.value_ = MathUtil.maximum(param.value_, 0.0f);
                    }
                    public static void Update(
                        ref Primitives.MatrixParam param, 
                        Fenvarex.EffectSystem.UpdateInfo update_info, 
                        bool enable_square,
                        Fenvarex.MathUtil.vector3d speed_range,
                        Fenvarex.EffectSystem.embedded.CurveVector3 curve, 
                        PrimitiveUpdateInfo primitive_update_info)
                    {
                        // The speed is replaced, not accumulated, on every call; only the value
                        // integrates it.
                        param.speed_.set(
                            curve.Value(ref tempVector, primitive_update_info.life_rate_, primitive_update_info.random_seed_, speed_range));
                        if (enable_square)
                        {
                            // Square mode copies X into Y and Z so the scaling stays uniform. For
                            // example, a curve speed of (0.2, 0.5, 0.9) becomes (0.2, 0.2, 0.2).
                            param.speed_.Y = param.speed_.X;
                            param.speed_.Z = param.speed_.X;
                        }
                        param.value_.add(param.speed_);
                        param.value_.maximum0();
                    }

                    public static void Update(
                        ref Primitives.ScalarParam param,
                        Fenvarex.EffectSystem.UpdateInfo update_info,
                        float speed_range,
                        Fenvarex.EffectSystem.embedded.CurveFloat curve,
                        PrimitiveUpdateInfo primitive_update_info)
                    {
                        param.speed_ = 
                            curve.Value(primitive_update_info.life_rate_, primitive_update_info.random_seed_, speed_range);
                        // Example: value 1.0 and speed -1.5 give -0.5, which the next line raises
                        // to 0.
                        param.value_ += param.speed_;
                        param.value_ = MathUtil.maximum(param.value_, 0.0f);
                    }
                    public static void Prepare(
                        ref MathUtil.matrix44 m,
                        Fenvarex.EffectSystem.Primitives.MatrixParam param, 
                        bool enable_square,
                        PrimitivePrepareInfo primitive_prepare_info)
                    {
                        // Resets the shared matrix with set_unit before setting the scale, so
                        // nothing from an earlier call remains.
                        tempMatrix.set_unit();
                        tempMatrix.set_scale(param.value_.X, param.value_.Y, param.value_.Z);
                        // The scale uses whatever X, Y and Z the value currently holds.
                        m.mul(tempMatrix);
                    }
                }
            }
        }
    }

}
