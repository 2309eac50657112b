/*
 * Sets a scale parameter directly from a curve on each call rather than integrating it. Initialize
 * evaluates the curve at life rate 0 and Update at the primitive's current life rate, both with
 * the primitive's random seed and init_range. Negative results are cut to zero. With enable_square
 * the vector becomes uniform, using X for all three axes. Prepare multiplies a scale matrix built
 * from the three components into the caller's matrix.
 */
namespace Fenvarex
{
public partial class EffectSystem 
{
    public partial class policy 
    {
        public partial class Implementations 
        {
            public class MatrixScale_CurveValue
            {
                public static void Initialize(
                  ref EffectSystem.Primitives.MatrixParam param
                  , MathUtil.random random
                  , bool enable_square
                  , MathUtil.vector3d init_range
                  , EffectSystem.embedded.CurveVector3 curve
                  , EffectSystem.PrimitiveInitializeInfo primitive_initialize_info
              )
                {
                    param.value_.set(
                        curve.Value(
                            ref tempVector
                            , 0.0f
                            , primitive_initialize_info.random_seed_
                            , init_range)
                    );
                    // Square mode ignores the curve's Y and Z. A curve value of (-0.5, 2, 3)
                    // becomes (0, 0, 0), and (1.5, 2, 3) becomes (1.5, 1.5, 1.5).
                    if (enable_square)
                    {
                        param.value_.X = MathUtil.maximum(param.value_.X, 0.0f);
                        param.value_.Y = param.value_.X;
                        param.value_.Z = param.value_.X;
                    }
                    else
                    {
                        // Without square mode each axis keeps its own value and passes through
                        // maximum0.
                        param.value_.maximum0();
                    }
                }

                public static void Initialize(
                  ref EffectSystem.Primitives.ScalarParam param
                  , MathUtil.random random
                  , float init_range
                  , EffectSystem.embedded.CurveFloat curve
                  , EffectSystem.PrimitiveInitializeInfo primitive_initialize_info
                )
                {
                    param.value_ = curve.Value(
                      0.0f
                      , primitive_initialize_info.random_seed_
                      , init_range
                    );
                    // A negative curve result such as -0.2 gives a zero scale rather than a
                    // mirrored one.
                    param.value_ = MathUtil.maximum(param.value_, 0.0f);
                }

                /// <summary>
                /// Static scratch vector that the vector curve writes into, shared by Initialize
                /// and Update.
                /// </summary>
                private static MathUtil.vector3d tempVector = new MathUtil.vector3d();
                public static void Update(
              ref EffectSystem.Primitives.MatrixParam param
                  , EffectSystem.UpdateInfo update_info
                  , bool enable_square
                  , MathUtil.vector3d init_range
                  , EffectSystem.embedded.CurveVector3 curve
                  , EffectSystem.PrimitiveUpdateInfo primitive_update_info
              )
                {
                    // Applies the same rules as Initialize at the current life rate. The scale
                    // therefore follows the curve over the primitive's life, and earlier values
                    // are discarded.
                    param.value_.set(
                        curve.Value(
                            ref tempVector
                            , primitive_update_info.life_rate_
                            , primitive_update_info.random_seed_
                            , init_range)
                    );
                    if (enable_square)
                    {
                        param.value_.X = MathUtil.maximum(param.value_.X, 0.0f);
                        param.value_.Y = param.value_.X;
                        param.value_.Z = param.value_.X;
                    }
                    else
                    {
                        param.value_.maximum0();
                    }
                }

                public static void Update(
              ref EffectSystem.Primitives.ScalarParam param
                  , EffectSystem.UpdateInfo update_info
                  , float init_range
                  , EffectSystem.embedded.CurveFloat curve
                  , EffectSystem.PrimitiveUpdateInfo primitive_update_info
              )
                {
                    param.value_ = curve.Value(
                        primitive_update_info.life_rate_
                        , primitive_update_info.random_seed_
                        , init_range
                    );
                    // Scalar path: applies the same non-negative limit as the scalar Initialize,
                    // evaluated at the current life rate.
                    param.value_ = MathUtil.maximum(param.value_, 0.0f);
                }

                /// <summary>
                /// Static matrix reused by every Prepare call.
                /// </summary>
                private static MathUtil.matrix44 tempMatrix = new MathUtil.matrix44();
                public static void Prepare(ref MathUtil.matrix44 m, EffectSystem.Primitives.MatrixParam param, bool enable_square, EffectSystem.PrimitivePrepareInfo primitive_prepare_info)
                {
                    // tempMatrix is reset to unit first, so nothing from a previous call remains
                    // in it before the scale is written.
                    tempMatrix.set_unit();
                    tempMatrix.set_scale(param.value_.X, param.value_.Y, param.value_.Z);
                    m.mul(tempMatrix);
                }
            }
        }
    }
}
}
