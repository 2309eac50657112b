/*
 * Advances one control's transform and color for a single update inside EffectSystem.
 * SetUpdateFunction packs a Resources.Null's rotate, scale and translate type settings into one
 * integer key and returns the matching Update_X_Y_Z handler as an UpdateFunctionHandler. Update
 * calls p.UpdateFunction with the same six arguments these handlers take, then writes alpha and
 * prepares color. It reads one random seed from SceneObjects.RootNodeBase.RandomSeed and shares it
 * with the transform step, the blend curve and the color curve. The handlers shown step
 * Newton-dynamics channels speed first and value second, rebuild curve-value channels each frame
 * and derive curve-speed channels from a curve each frame, all through the static tempVector
 * scratch.
 */
namespace Fenvarex
{
    public partial class EffectSystem
    {
        public partial class ControlManipulator
        {
            //--------------------------------------------------
            /// @brief コントロール1個の更新
            public static void Update(EffectSystem.UpdateInfo update_info, EffectSystem.Resources.Null res, EffectSystem.ControlParam p, PrimitiveUpdateInfo primitive_update_info, MathUtil.random random)
            {
                // The seed is read once per call and reused by every step below, so the transform
                // handler, the alpha curve and the color curve in this update all sample with the
                // same value.
                uint random_seed = SceneObjects.RootNodeBase.RandomSeed();

                // The transform runs first. The handlers shown write only p's rotate_, scale_ and
                // translate_ fields, so they neither read nor disturb the color work that follows.
                p.UpdateFunction(random_seed, update_info, res, p, primitive_update_info, random);

                // Alpha starts at 1.0f and stays there for every blend alpha type other than
                // Curve.
                float v = 1.0f;
                // Only the Curve blend alpha type gets a sampled alpha. Every other type skips
                // Prepare and keeps the 1.0f default.
                if (res.Blend_Basic_BlendAlphaType() == EffectSystem.BlendAlphaTypeConst.BlendAlphaTypeConst_Curve)
                {
                    // v is passed by ref, so Blend_Curve.Prepare can replace the default with the
                    // blend curve sampled at p.LifeRate() within Blend_Basic_Range, using the
                    // shared seed.
                    policy.Implementations.Blend_Curve.Prepare(ref v, res.Blend_Basic_Range(), res.Blend_Basic_Curve(), p.LifeRate(), random_seed);
                }
                // Alpha must be stored before the color switch because both color branches pass
                // p.color_.value_.a_ as their alpha argument. Moving this line below the switch
                // would hand them whatever alpha was left in p.color_ beforehand.
                p.color_.value_.a_ = v;

                // The color type picks how p.color_ is filled. Both branches take p.color_ by ref
                // and receive the alpha just written.
                switch (res.Color_Basic_ColorType())
                {
                    // The Constant color path takes only the color and the alpha.
                    case EffectSystem.ColorTypeConst.ColorTypeConst_Constant:
                        policy.Implementations.Color_Constant.Prepare(ref p.color_, p.color_.value_.a_);
                        break;
                    // The Curve color path also takes the center curve, its range, the random
                    // channel sync flag, p.LifeRate() and the same seed used for alpha and
                    // transform.
                    case EffectSystem.ColorTypeConst.ColorTypeConst_Curve:
                        policy.Implementations.Color_Curve.Prepare(ref p.color_, res.Color_Center_Range(), res.Color_Center_Curve(), res.Color_Center_RandomChannelSync(), p.LifeRate(), random_seed, p.color_.value_.a_);
                        break;
                    // Any other color type trips the assertion. p.color_ is then left with only
                    // the alpha set above.
                    default:
                        MathUtil.ML_ASSERT(false);
                        break;
                }
            }
            /// <summary>
            /// Picks the transform handler for one resource from its three type settings. This is a
            /// pure lookup on res and touches no ControlParam.
            /// </summary>
            public static UpdateFunctionHandler SetUpdateFunction(EffectSystem.Resources.Null res)
            {
                // The key is the rotate type shifted left by 4, OR the scale type shifted left by
                // 2, OR the translate type in the low bits. Shifts bind tighter than | in C#. Keys
                // stay distinct only while the scale and translate constants each fit in two bits.
                // Example: rotate 1, scale 2, translate 3 give 16 | 8 | 3 = 27.
                switch ((int)(res.Rotate_Basic_RotateType()) << 4 | (int)(res.Scale_Basic_ScaleType()) << 2 | (int)(res.Translate_Basic_TranslateType()))
                {
                    // Each case rebuilds its key with the same shifts as the switch expression.
                    // The returned handler's name lists the rotate, scale and translate types in
                    // that order.
                    case (int)(EffectSystem.RotateTypeConst.RotateTypeConst_Constant) << 4 | (int)(EffectSystem.ScaleTypeConst.ScaleTypeConst_Constant) << 2 | (int)(EffectSystem.TranslateTypeConst.TranslateTypeConst_Constant):
                        return Update_Const_Const_Const;
                    case (int)(EffectSystem.RotateTypeConst.RotateTypeConst_Constant) << 4 | (int)(EffectSystem.ScaleTypeConst.ScaleTypeConst_Constant) << 2 | (int)(EffectSystem.TranslateTypeConst.TranslateTypeConst_NewtonDynamics):
                        return Update_Const_Const_NewtonDynamics;
                    case (int)(EffectSystem.RotateTypeConst.RotateTypeConst_Constant) << 4 | (int)(EffectSystem.ScaleTypeConst.ScaleTypeConst_Constant) << 2 | (int)(EffectSystem.TranslateTypeConst.TranslateTypeConst_CurveValue):
                        return Update_Const_Const_CurveValue;
                    case (int)(EffectSystem.RotateTypeConst.RotateTypeConst_Constant) << 4 | (int)(EffectSystem.ScaleTypeConst.ScaleTypeConst_Constant) << 2 | (int)(EffectSystem.TranslateTypeConst.TranslateTypeConst_CurveSpeed):
                        return Update_Const_Const_CurveSpeed;
                    case (int)(EffectSystem.RotateTypeConst.RotateTypeConst_Constant) << 4 | (int)(EffectSystem.ScaleTypeConst.ScaleTypeConst_NewtonDynamics) << 2 | (int)(EffectSystem.TranslateTypeConst.TranslateTypeConst_Constant):
                        return Update_Const_NewtonDynamics_Const;
                    case (int)(EffectSystem.RotateTypeConst.RotateTypeConst_Constant) << 4 | (int)(EffectSystem.ScaleTypeConst.ScaleTypeConst_NewtonDynamics) << 2 | (int)(EffectSystem.TranslateTypeConst.TranslateTypeConst_NewtonDynamics):
                        return Update_Const_NewtonDynamics_NewtonDynamics;
                    case (int)(EffectSystem.RotateTypeConst.RotateTypeConst_Constant) << 4 | (int)(EffectSystem.ScaleTypeConst.ScaleTypeConst_NewtonDynamics) << 2 | (int)(EffectSystem.TranslateTypeConst.TranslateTypeConst_CurveValue):
                        return Update_Const_NewtonDynamics_CurveValue;
                    case (int)(EffectSystem.RotateTypeConst.RotateTypeConst_Constant) << 4 | (int)(EffectSystem.ScaleTypeConst.ScaleTypeConst_NewtonDynamics) << 2 | (int)(EffectSystem.TranslateTypeConst.TranslateTypeConst_CurveSpeed):
                        return Update_Const_NewtonDynamics_CurveSpeed;
                    case (int)(EffectSystem.RotateTypeConst.RotateTypeConst_Constant) << 4 | (int)(EffectSystem.ScaleTypeConst.ScaleTypeConst_CurveValue) << 2 | (int)(EffectSystem.TranslateTypeConst.TranslateTypeConst_Constant):
                        return Update_Const_CurveValue_Const;
                    case (int)(EffectSystem.RotateTypeConst.RotateTypeConst_Constant) << 4 | (int)(EffectSystem.ScaleTypeConst.ScaleTypeConst_CurveValue) << 2 | (int)(EffectSystem.TranslateTypeConst.TranslateTypeConst_NewtonDynamics):
                        return Update_Const_CurveValue_NewtonDynamics;
                    case (int)(EffectSystem.RotateTypeConst.RotateTypeConst_Constant) << 4 | (int)(EffectSystem.ScaleTypeConst.ScaleTypeConst_CurveValue) << 2 | (int)(EffectSystem.TranslateTypeConst.TranslateTypeConst_CurveValue):
                        return Update_Const_CurveValue_CurveValue;
                    case (int)(EffectSystem.RotateTypeConst.RotateTypeConst_Constant) << 4 | (int)(EffectSystem.ScaleTypeConst.ScaleTypeConst_CurveValue) << 2 | (int)(EffectSystem.TranslateTypeConst.TranslateTypeConst_CurveSpeed):
                        return Update_Const_CurveValue_CurveSpeed;
                    case (int)(EffectSystem.RotateTypeConst.RotateTypeConst_Constant) << 4 | (int)(EffectSystem.ScaleTypeConst.ScaleTypeConst_CurveSpeed) << 2 | (int)(EffectSystem.TranslateTypeConst.TranslateTypeConst_Constant):
                        return Update_Const_CurveSpeed_Const;
                    case (int)(EffectSystem.RotateTypeConst.RotateTypeConst_Constant) << 4 | (int)(EffectSystem.ScaleTypeConst.ScaleTypeConst_CurveSpeed) << 2 | (int)(EffectSystem.TranslateTypeConst.TranslateTypeConst_NewtonDynamics):
                        return Update_Const_CurveSpeed_NewtonDynamics;
                    case (int)(EffectSystem.RotateTypeConst.RotateTypeConst_Constant) << 4 | (int)(EffectSystem.ScaleTypeConst.ScaleTypeConst_CurveSpeed) << 2 | (int)(EffectSystem.TranslateTypeConst.TranslateTypeConst_CurveValue):
                        return Update_Const_CurveSpeed_CurveValue;
                    case (int)(EffectSystem.RotateTypeConst.RotateTypeConst_Constant) << 4 | (int)(EffectSystem.ScaleTypeConst.ScaleTypeConst_CurveSpeed) << 2 | (int)(EffectSystem.TranslateTypeConst.TranslateTypeConst_CurveSpeed):
                        return Update_Const_CurveSpeed_CurveSpeed;
                    // From here the rotate type is NewtonDynamics. The handler names spell the
                    // constant type as Const or Constant interchangeably, so look them up by the
                    // case, not by the spelling.
                    case (int)(EffectSystem.RotateTypeConst.RotateTypeConst_NewtonDynamics) << 4 | (int)(EffectSystem.ScaleTypeConst.ScaleTypeConst_Constant) << 2 | (int)(EffectSystem.TranslateTypeConst.TranslateTypeConst_Constant):
                        return Update_NewtonDynamics_Const_Const;
                    case (int)(EffectSystem.RotateTypeConst.RotateTypeConst_NewtonDynamics) << 4 | (int)(EffectSystem.ScaleTypeConst.ScaleTypeConst_Constant) << 2 | (int)(EffectSystem.TranslateTypeConst.TranslateTypeConst_NewtonDynamics):
                        return Update_NewtonDynamics_Const_NewtonDynamics;
                    case (int)(EffectSystem.RotateTypeConst.RotateTypeConst_NewtonDynamics) << 4 | (int)(EffectSystem.ScaleTypeConst.ScaleTypeConst_Constant) << 2 | (int)(EffectSystem.TranslateTypeConst.TranslateTypeConst_CurveValue):
                        return Update_NewtonDynamics_Const_CurveValue;
                    case (int)(EffectSystem.RotateTypeConst.RotateTypeConst_NewtonDynamics) << 4 | (int)(EffectSystem.ScaleTypeConst.ScaleTypeConst_Constant) << 2 | (int)(EffectSystem.TranslateTypeConst.TranslateTypeConst_CurveSpeed):
                        return Update_NewtonDynamics_Const_CurveSpeed;
                    case (int)(EffectSystem.RotateTypeConst.RotateTypeConst_NewtonDynamics) << 4 | (int)(EffectSystem.ScaleTypeConst.ScaleTypeConst_NewtonDynamics) << 2 | (int)(EffectSystem.TranslateTypeConst.TranslateTypeConst_Constant):
                        return Update_NewtonDynamics_NewtonDynamics_Constant;
                    case (int)(EffectSystem.RotateTypeConst.RotateTypeConst_NewtonDynamics) << 4 | (int)(EffectSystem.ScaleTypeConst.ScaleTypeConst_NewtonDynamics) << 2 | (int)(EffectSystem.TranslateTypeConst.TranslateTypeConst_NewtonDynamics):
                        return Update_NewtonDynamics_NewtonDynamics_NewtonDynamics;
                    case (int)(EffectSystem.RotateTypeConst.RotateTypeConst_NewtonDynamics) << 4 | (int)(EffectSystem.ScaleTypeConst.ScaleTypeConst_NewtonDynamics) << 2 | (int)(EffectSystem.TranslateTypeConst.TranslateTypeConst_CurveValue):
                        return Update_NewtonDynamics_NewtonDynamics_CurveValue;
                    case (int)(EffectSystem.RotateTypeConst.RotateTypeConst_NewtonDynamics) << 4 | (int)(EffectSystem.ScaleTypeConst.ScaleTypeConst_NewtonDynamics) << 2 | (int)(EffectSystem.TranslateTypeConst.TranslateTypeConst_CurveSpeed):
                        return Update_NewtonDynamics_NewtonDynamics_CurveSpeed;
                    case (int)(EffectSystem.RotateTypeConst.RotateTypeConst_NewtonDynamics) << 4 | (int)(EffectSystem.ScaleTypeConst.ScaleTypeConst_CurveValue) << 2 | (int)(EffectSystem.TranslateTypeConst.TranslateTypeConst_Constant):
                        return Update_NewtonDynamics_CurveValue_Constant;
                    case (int)(EffectSystem.RotateTypeConst.RotateTypeConst_NewtonDynamics) << 4 | (int)(EffectSystem.ScaleTypeConst.ScaleTypeConst_CurveValue) << 2 | (int)(EffectSystem.TranslateTypeConst.TranslateTypeConst_NewtonDynamics):
                        return Update_NewtonDynamics_CurveValue_NewtonDynamics;
                    case (int)(EffectSystem.RotateTypeConst.RotateTypeConst_NewtonDynamics) << 4 | (int)(EffectSystem.ScaleTypeConst.ScaleTypeConst_CurveValue) << 2 | (int)(EffectSystem.TranslateTypeConst.TranslateTypeConst_CurveValue):
                        return Update_NewtonDynamics_CurveValue_CurveValue;
                    case (int)(EffectSystem.RotateTypeConst.RotateTypeConst_NewtonDynamics) << 4 | (int)(EffectSystem.ScaleTypeConst.ScaleTypeConst_CurveValue) << 2 | (int)(EffectSystem.TranslateTypeConst.TranslateTypeConst_CurveSpeed):
                        return Update_NewtonDynamics_CurveValue_CurveSpeed;
                    case (int)(EffectSystem.RotateTypeConst.RotateTypeConst_NewtonDynamics) << 4 | (int)(EffectSystem.ScaleTypeConst.ScaleTypeConst_CurveSpeed) << 2 | (int)(EffectSystem.TranslateTypeConst.TranslateTypeConst_Constant):
                        return Update_NewtonDynamics_CurveSpeed_Constant;
                    case (int)(EffectSystem.RotateTypeConst.RotateTypeConst_NewtonDynamics) << 4 | (int)(EffectSystem.ScaleTypeConst.ScaleTypeConst_CurveSpeed) << 2 | (int)(EffectSystem.TranslateTypeConst.TranslateTypeConst_NewtonDynamics):
                        return Update_NewtonDynamics_CurveSpeed_NewtonDynamics;
                    case (int)(EffectSystem.RotateTypeConst.RotateTypeConst_NewtonDynamics) << 4 | (int)(EffectSystem.ScaleTypeConst.ScaleTypeConst_CurveSpeed) << 2 | (int)(EffectSystem.TranslateTypeConst.TranslateTypeConst_CurveValue):
                        return Update_NewtonDynamics_CurveSpeed_CurveValue;
                    case (int)(EffectSystem.RotateTypeConst.RotateTypeConst_NewtonDynamics) << 4 | (int)(EffectSystem.ScaleTypeConst.ScaleTypeConst_CurveSpeed) << 2 | (int)(EffectSystem.TranslateTypeConst.TranslateTypeConst_CurveSpeed):
                        return Update_NewtonDynamics_CurveSpeed_CurveSpeed;
                    // From here the rotate type is CurveValue. The scale and translate parts cycle
                    // through the same four values in the same order as above.
                    case (int)(EffectSystem.RotateTypeConst.RotateTypeConst_CurveValue) << 4 | (int)(EffectSystem.ScaleTypeConst.ScaleTypeConst_Constant) << 2 | (int)(EffectSystem.TranslateTypeConst.TranslateTypeConst_Constant):
                        return Update_CurveValue_Constant_Constant;
                    case (int)(EffectSystem.RotateTypeConst.RotateTypeConst_CurveValue) << 4 | (int)(EffectSystem.ScaleTypeConst.ScaleTypeConst_Constant) << 2 | (int)(EffectSystem.TranslateTypeConst.TranslateTypeConst_NewtonDynamics):
                        return Update_CurveValue_Constant_NewtonDynamics;
                    case (int)(EffectSystem.RotateTypeConst.RotateTypeConst_CurveValue) << 4 | (int)(EffectSystem.ScaleTypeConst.ScaleTypeConst_Constant) << 2 | (int)(EffectSystem.TranslateTypeConst.TranslateTypeConst_CurveValue):
                        return Update_CurveValue_Constant_CurveValue;
                    case (int)(EffectSystem.RotateTypeConst.RotateTypeConst_CurveValue) << 4 | (int)(EffectSystem.ScaleTypeConst.ScaleTypeConst_Constant) << 2 | (int)(EffectSystem.TranslateTypeConst.TranslateTypeConst_CurveSpeed):
                        return Update_CurveValue_Constant_CurveSpeed;
                    case (int)(EffectSystem.RotateTypeConst.RotateTypeConst_CurveValue) << 4 | (int)(EffectSystem.ScaleTypeConst.ScaleTypeConst_NewtonDynamics) << 2 | (int)(EffectSystem.TranslateTypeConst.TranslateTypeConst_Constant):
                        return Update_CurveValue_NewtonDynamics_Const;
                    case (int)(EffectSystem.RotateTypeConst.RotateTypeConst_CurveValue) << 4 | (int)(EffectSystem.ScaleTypeConst.ScaleTypeConst_NewtonDynamics) << 2 | (int)(EffectSystem.TranslateTypeConst.TranslateTypeConst_NewtonDynamics):
                        return Update_CurveValue_NewtonDynamics_NewtonDynamics;
                    case (int)(EffectSystem.RotateTypeConst.RotateTypeConst_CurveValue) << 4 | (int)(EffectSystem.ScaleTypeConst.ScaleTypeConst_NewtonDynamics) << 2 | (int)(EffectSystem.TranslateTypeConst.TranslateTypeConst_CurveValue):
                        return Update_CurveValue_NewtonDynamics_CurveValue;
                    case (int)(EffectSystem.RotateTypeConst.RotateTypeConst_CurveValue) << 4 | (int)(EffectSystem.ScaleTypeConst.ScaleTypeConst_NewtonDynamics) << 2 | (int)(EffectSystem.TranslateTypeConst.TranslateTypeConst_CurveSpeed):
                        return Update_CurveValue_NewtonDynamics_CurveSpeed;
                    case (int)(EffectSystem.RotateTypeConst.RotateTypeConst_CurveValue) << 4 | (int)(EffectSystem.ScaleTypeConst.ScaleTypeConst_CurveValue) << 2 | (int)(EffectSystem.TranslateTypeConst.TranslateTypeConst_Constant):
                        return Update_CurveValue_CurveValue_Const;
                    case (int)(EffectSystem.RotateTypeConst.RotateTypeConst_CurveValue) << 4 | (int)(EffectSystem.ScaleTypeConst.ScaleTypeConst_CurveValue) << 2 | (int)(EffectSystem.TranslateTypeConst.TranslateTypeConst_NewtonDynamics):
                        return Update_CurveValue_CurveValue_NewtonDynamics;
                    case (int)(EffectSystem.RotateTypeConst.RotateTypeConst_CurveValue) << 4 | (int)(EffectSystem.ScaleTypeConst.ScaleTypeConst_CurveValue) << 2 | (int)(EffectSystem.TranslateTypeConst.TranslateTypeConst_CurveValue):
                        return Update_CurveValue_CurveValue_CurveValue;
                    case (int)(EffectSystem.RotateTypeConst.RotateTypeConst_CurveValue) << 4 | (int)(EffectSystem.ScaleTypeConst.ScaleTypeConst_CurveValue) << 2 | (int)(EffectSystem.TranslateTypeConst.TranslateTypeConst_CurveSpeed):
                        return Update_CurveValue_CurveValue_CurveSpeed;
                    case (int)(EffectSystem.RotateTypeConst.RotateTypeConst_CurveValue) << 4 | (int)(EffectSystem.ScaleTypeConst.ScaleTypeConst_CurveSpeed) << 2 | (int)(EffectSystem.TranslateTypeConst.TranslateTypeConst_Constant):
                        return Update_CurveValue_CurveSpeed_Constant;
                    case (int)(EffectSystem.RotateTypeConst.RotateTypeConst_CurveValue) << 4 | (int)(EffectSystem.ScaleTypeConst.ScaleTypeConst_CurveSpeed) << 2 | (int)(EffectSystem.TranslateTypeConst.TranslateTypeConst_NewtonDynamics):
                        return Update_CurveValue_CurveSpeed_NewtonDynamics;
                    case (int)(EffectSystem.RotateTypeConst.RotateTypeConst_CurveValue) << 4 | (int)(EffectSystem.ScaleTypeConst.ScaleTypeConst_CurveSpeed) << 2 | (int)(EffectSystem.TranslateTypeConst.TranslateTypeConst_CurveValue):
                        return Update_CurveValue_CurveSpeed_CurveValue;
                    case (int)(EffectSystem.RotateTypeConst.RotateTypeConst_CurveValue) << 4 | (int)(EffectSystem.ScaleTypeConst.ScaleTypeConst_CurveSpeed) << 2 | (int)(EffectSystem.TranslateTypeConst.TranslateTypeConst_CurveSpeed):
                        return Update_CurveValue_CurveSpeed_CurveSpeed;
                    // From here the rotate type is CurveSpeed, again cycling scale and translate
                    // through the same four values.
                    case (int)(EffectSystem.RotateTypeConst.RotateTypeConst_CurveSpeed) << 4 | (int)(EffectSystem.ScaleTypeConst.ScaleTypeConst_Constant) << 2 | (int)(EffectSystem.TranslateTypeConst.TranslateTypeConst_Constant):
                        return Update_CurveSpeed_Constant_Constant;
                    case (int)(EffectSystem.RotateTypeConst.RotateTypeConst_CurveSpeed) << 4 | (int)(EffectSystem.ScaleTypeConst.ScaleTypeConst_Constant) << 2 | (int)(EffectSystem.TranslateTypeConst.TranslateTypeConst_NewtonDynamics):
                        return Update_CurveSpeed_Constant_NewtonDynamics;
                    case (int)(EffectSystem.RotateTypeConst.RotateTypeConst_CurveSpeed) << 4 | (int)(EffectSystem.ScaleTypeConst.ScaleTypeConst_Constant) << 2 | (int)(EffectSystem.TranslateTypeConst.TranslateTypeConst_CurveValue):
                        return Update_CurveSpeed_Constant_CurveValue;
                    case (int)(EffectSystem.RotateTypeConst.RotateTypeConst_CurveSpeed) << 4 | (int)(EffectSystem.ScaleTypeConst.ScaleTypeConst_Constant) << 2 | (int)(EffectSystem.TranslateTypeConst.TranslateTypeConst_CurveSpeed):
                        return Update_CurveSpeed_Constant_CurveSpeed;
                    case (int)(EffectSystem.RotateTypeConst.RotateTypeConst_CurveSpeed) << 4 | (int)(EffectSystem.ScaleTypeConst.ScaleTypeConst_NewtonDynamics) << 2 | (int)(EffectSystem.TranslateTypeConst.TranslateTypeConst_Constant):
                        return Update_CurveSpeed_NewtonDynamics_Constant;
                    case (int)(EffectSystem.RotateTypeConst.RotateTypeConst_CurveSpeed) << 4 | (int)(EffectSystem.ScaleTypeConst.ScaleTypeConst_NewtonDynamics) << 2 | (int)(EffectSystem.TranslateTypeConst.TranslateTypeConst_NewtonDynamics):
                        return Update_CurveSpeed_NewtonDynamics_NewtonDynamics;
                    case (int)(EffectSystem.RotateTypeConst.RotateTypeConst_CurveSpeed) << 4 | (int)(EffectSystem.ScaleTypeConst.ScaleTypeConst_NewtonDynamics) << 2 | (int)(EffectSystem.TranslateTypeConst.TranslateTypeConst_CurveValue):
                        return Update_CurveSpeed_NewtonDynamics_CurveValue;
                    case (int)(EffectSystem.RotateTypeConst.RotateTypeConst_CurveSpeed) << 4 | (int)(EffectSystem.ScaleTypeConst.ScaleTypeConst_NewtonDynamics) << 2 | (int)(EffectSystem.TranslateTypeConst.TranslateTypeConst_CurveSpeed):
                        return Update_CurveSpeed_NewtonDynamics_CurveSpeed;
                    case (int)(EffectSystem.RotateTypeConst.RotateTypeConst_CurveSpeed) << 4 | (int)(EffectSystem.ScaleTypeConst.ScaleTypeConst_CurveValue) << 2 | (int)(EffectSystem.TranslateTypeConst.TranslateTypeConst_Constant):
                        return Update_CurveSpeed_CurveValue_Constant;
                    case (int)(EffectSystem.RotateTypeConst.RotateTypeConst_CurveSpeed) << 4 | (int)(EffectSystem.ScaleTypeConst.ScaleTypeConst_CurveValue) << 2 | (int)(EffectSystem.TranslateTypeConst.TranslateTypeConst_NewtonDynamics):
                        return Update_CurveSpeed_CurveValue_NewtonDynamics;
                    case (int)(EffectSystem.RotateTypeConst.RotateTypeConst_CurveSpeed) << 4 | (int)(EffectSystem.ScaleTypeConst.ScaleTypeConst_CurveValue) << 2 | (int)(EffectSystem.TranslateTypeConst.TranslateTypeConst_CurveValue):
                        return Update_CurveSpeed_CurveValue_CurveValue;
                    case (int)(EffectSystem.RotateTypeConst.RotateTypeConst_CurveSpeed) << 4 | (int)(EffectSystem.ScaleTypeConst.ScaleTypeConst_CurveValue) << 2 | (int)(EffectSystem.TranslateTypeConst.TranslateTypeConst_CurveSpeed):
                        return Update_CurveSpeed_CurveValue_CurveSpeed;
                    case (int)(EffectSystem.RotateTypeConst.RotateTypeConst_CurveSpeed) << 4 | (int)(EffectSystem.ScaleTypeConst.ScaleTypeConst_CurveSpeed) << 2 | (int)(EffectSystem.TranslateTypeConst.TranslateTypeConst_Constant):
                        return Update_CurveSpeed_CurveSpeed_Constant;
                    case (int)(EffectSystem.RotateTypeConst.RotateTypeConst_CurveSpeed) << 4 | (int)(EffectSystem.ScaleTypeConst.ScaleTypeConst_CurveSpeed) << 2 | (int)(EffectSystem.TranslateTypeConst.TranslateTypeConst_NewtonDynamics):
                        return Update_CurveSpeed_CurveSpeed_NewtonDynamics;
                    case (int)(EffectSystem.RotateTypeConst.RotateTypeConst_CurveSpeed) << 4 | (int)(EffectSystem.ScaleTypeConst.ScaleTypeConst_CurveSpeed) << 2 | (int)(EffectSystem.TranslateTypeConst.TranslateTypeConst_CurveValue):
                        return Update_CurveSpeed_CurveSpeed_CurveValue;
                    case (int)(EffectSystem.RotateTypeConst.RotateTypeConst_CurveSpeed) << 4 | (int)(EffectSystem.ScaleTypeConst.ScaleTypeConst_CurveSpeed) << 2 | (int)(EffectSystem.TranslateTypeConst.TranslateTypeConst_CurveSpeed):
                        return Update_CurveSpeed_CurveSpeed_CurveSpeed;
                }

                // A key with no case, such as any type value outside the four per channel listed
                // above, falls back to Update_Const_Const_Const. That handler leaves rotate, scale
                // and translate untouched.
                return Update_Const_Const_Const;
            }

            /// <summary>
            /// Handler for all-constant transforms. The body is empty, so whatever rotate, scale
            /// and translate values p already holds stay the same every frame. It still takes the
            /// full parameter list so it fits UpdateFunctionHandler.
            /// </summary>
            private static void Update_Const_Const_Const(uint random_seed, EffectSystem.UpdateInfo update_info, EffectSystem.Resources.Null res, EffectSystem.ControlParam p, PrimitiveUpdateInfo primitive_update_info, MathUtil.random random)
            {
            }
            /// <summary>
            /// Newton-dynamics translation uses two mac calls, each scaled by
            /// update_info.GetUpdateFrame().
            /// </summary>
            private static void Update_Const_Const_NewtonDynamics(uint random_seed, EffectSystem.UpdateInfo update_info, EffectSystem.Resources.Null res, EffectSystem.ControlParam p, PrimitiveUpdateInfo primitive_update_info, MathUtil.random random)
            {
                // Speed is updated from acceleration first.
                p.translate_.speed_.mac(p.translate_.acceleration_, update_info.GetUpdateFrame());
                // Position is then stepped from the already updated speed, so this frame's
                // acceleration reaches the position in the same frame rather than one frame later.
                p.translate_.value_.mac(p.translate_.speed_, update_info.GetUpdateFrame());
            }
            /// <summary>
            /// Curve-value translation overwrites the position each frame instead of accumulating
            /// it. No earlier speed, acceleration or position carries over.
            /// </summary>
            private static void Update_Const_Const_CurveValue(uint random_seed, EffectSystem.UpdateInfo update_info, EffectSystem.Resources.Null res, EffectSystem.ControlParam p, PrimitiveUpdateInfo primitive_update_info, MathUtil.random random)
            {
                // The translate value curve is sampled at p.LifeRate() with the shared seed and
                // Translate_Value_Range, passing the static tempVector by ref.
                p.translate_.value_.set(res.Translate_Value_Curve().Value(ref tempVector, p.LifeRate(), random_seed, res.Translate_Value_Range()));
                // Adding generate_shape_.position_ makes the curve an offset from the generated
                // position. Example: a curve result of (0, 2, 0) with position (5, 0, 0) gives (5,
                // 2, 0).
                p.translate_.value_.add(p.generate_shape_.position_);
            }
            /// <summary>
            /// Curve-speed translation rebuilds speed from the curve every frame, so any stored
            /// translate acceleration is ignored. Only the position accumulates across frames.
            /// </summary>
            private static void Update_Const_Const_CurveSpeed(uint random_seed, EffectSystem.UpdateInfo update_info, EffectSystem.Resources.Null res, EffectSystem.ControlParam p, PrimitiveUpdateInfo primitive_update_info, MathUtil.random random)
            {
                // With the generate-shape normal flag set, the curve result is combined with
                // generate_shape_.direction_ through mul so motion follows the generated
                // direction. Otherwise the curve result becomes the speed as is.
                if (res.GenerateShape_Basic_Normal())
                {
                    // The return of Value is discarded here and tempVector is handed to mul on the
                    // next line. This path therefore relies on Value leaving the curve result in
                    // tempVector.
                    res.Translate_Speed_Curve().Value(ref tempVector, p.LifeRate(), random_seed, res.Translate_Speed_Range());
                    p.translate_.speed_.mul(p.generate_shape_.direction_, tempVector);
                    // Position is stepped with the freshly built speed and the frame count.
                    p.translate_.value_.mac(p.translate_.speed_, update_info.GetUpdateFrame());
                }
                else
                {
                    // Without the normal flag the curve result is copied into speed directly,
                    // ignoring the generated direction.
                    p.translate_.speed_.set(res.Translate_Speed_Curve().Value(ref tempVector, p.LifeRate(), random_seed, res.Translate_Speed_Range()));
                    p.translate_.value_.mac(p.translate_.speed_, update_info.GetUpdateFrame());
                }
            }
            /// <summary>
            /// Newton-dynamics scale follows the same speed-then-value order as translation, plus a
            /// clamp.
            /// </summary>
            private static void Update_Const_NewtonDynamics_Const(uint random_seed, EffectSystem.UpdateInfo update_info, EffectSystem.Resources.Null res, EffectSystem.ControlParam p, PrimitiveUpdateInfo primitive_update_info, MathUtil.random random)
            {
                p.scale_.speed_.mac(p.scale_.acceleration_, update_info.GetUpdateFrame());
                p.scale_.value_.mac(p.scale_.speed_, update_info.GetUpdateFrame());
                // maximum0 runs after integration, so the clamp applies to this frame's result.
                // The rotate and translate values in the other handlers get no such call.
                p.scale_.value_.maximum0();
            }
            /// <summary>
            /// Combined Newton handlers update every speed before any value. The channels never
            /// read each other's fields, so the interleaving only matters within a channel.
            /// </summary>
            private static void Update_Const_NewtonDynamics_NewtonDynamics(uint random_seed, EffectSystem.UpdateInfo update_info, EffectSystem.Resources.Null res, EffectSystem.ControlParam p, PrimitiveUpdateInfo primitive_update_info, MathUtil.random random)
            {
                // Both accelerations are folded into their speeds first.
                p.scale_.speed_.mac(p.scale_.acceleration_, update_info.GetUpdateFrame());
                p.translate_.speed_.mac(p.translate_.acceleration_, update_info.GetUpdateFrame());

                // The scale value is stepped and clamped before translation moves, though the two
                // are independent.
                p.scale_.value_.mac(p.scale_.speed_, update_info.GetUpdateFrame());
                p.scale_.value_.maximum0();
                p.translate_.value_.mac(p.translate_.speed_, update_info.GetUpdateFrame());
            }
            /// <summary>
            /// Mixes Newton scale with curve-value translation.
            /// </summary>
            private static void Update_Const_NewtonDynamics_CurveValue(uint random_seed, EffectSystem.UpdateInfo update_info, EffectSystem.Resources.Null res, EffectSystem.ControlParam p, PrimitiveUpdateInfo primitive_update_info, MathUtil.random random)
            {
                // Scale speed is updated from its acceleration before the translation curve is
                // sampled.
                p.scale_.speed_.mac(p.scale_.acceleration_, update_info.GetUpdateFrame());
                // The translation curve result is set into translate_.value_ here, but the
                // generated position is only added at the end of the method. That split is
                // equivalent because the scale lines in between touch only scale_.
                p.translate_.value_.set(res.Translate_Value_Curve().Value(ref tempVector, p.LifeRate(), random_seed, res.Translate_Value_Range()));

                p.scale_.value_.mac(p.scale_.speed_, update_info.GetUpdateFrame());
                p.scale_.value_.maximum0();
                // The generated-position offset is applied last, completing the curve-value
                // translation.
                p.translate_.value_.add(p.generate_shape_.position_);
            }
            /// <summary>
            /// Newton scale with curve-speed translation.
            /// </summary>
            private static void Update_Const_NewtonDynamics_CurveSpeed(uint random_seed, EffectSystem.UpdateInfo update_info, EffectSystem.Resources.Null res, EffectSystem.ControlParam p, PrimitiveUpdateInfo primitive_update_info, MathUtil.random random)
            {
                // Scale speed is updated before the translation work and its value is stepped only
                // at the end.
                p.scale_.speed_.mac(p.scale_.acceleration_, update_info.GetUpdateFrame());

                if (res.GenerateShape_Basic_Normal())
                {
                    // Unlike Update_Const_Const_CurveSpeed, the curve result goes straight into
                    // mul rather than being read back from tempVector.
                    p.translate_.speed_.mul(p.generate_shape_.direction_, res.Translate_Speed_Curve().Value(ref tempVector, p.LifeRate(), random_seed, res.Translate_Speed_Range()));
                    p.translate_.value_.mac(p.translate_.speed_, update_info.GetUpdateFrame());
                }
                else
                {
                    // Without the normal flag the curve result becomes the translation speed
                    // unchanged.
                    p.translate_.speed_.set(res.Translate_Speed_Curve().Value(ref tempVector, p.LifeRate(), random_seed, res.Translate_Speed_Range()));
                    p.translate_.value_.mac(p.translate_.speed_, update_info.GetUpdateFrame());
                }

                // Scale value is stepped from the speed updated at the top, then clamped.
                p.scale_.value_.mac(p.scale_.speed_, update_info.GetUpdateFrame());
                p.scale_.value_.maximum0();
            }
            /// <summary>
            /// Curve-value scale replaces the whole scale vector from the scale curve each frame,
            /// with no dependence on earlier scale speed or value.
            /// </summary>
            private static void Update_Const_CurveValue_Const(uint random_seed, EffectSystem.UpdateInfo update_info, EffectSystem.Resources.Null res, EffectSystem.ControlParam p, PrimitiveUpdateInfo primitive_update_info, MathUtil.random random)
            {
                p.scale_.value_.set(res.Scale_Value_Curve().Value(ref tempVector, p.LifeRate(), random_seed, res.Scale_Value_Range()));

                // In square mode only the curve's X matters. X is taken through MathUtil.maximum
                // against 0.0f and copied to Y and Z, so all three axes match. Example: a result
                // of (1.5, 3, 4) becomes (1.5, 1.5, 1.5), and (-0.5, 3, 4) becomes (0, 0, 0).
                if (res.Scale_Basic_Square())
                {
                    p.scale_.value_.X = MathUtil.maximum(p.scale_.value_.X, 0.0f);
                    p.scale_.value_.Y = p.scale_.value_.X;
                    p.scale_.value_.Z = p.scale_.value_.X;
                }
                else
                {
                    // In non-square mode each axis keeps its own curve value, and maximum0 is
                    // applied to the whole vector.
                    p.scale_.value_.maximum0();
                }
            }
            /// <summary>
            /// Curve-value scale followed by Newton translation. The scale block matches
            /// Update_Const_CurveValue_Const.
            /// </summary>
            private static void Update_Const_CurveValue_NewtonDynamics(uint random_seed, EffectSystem.UpdateInfo update_info, EffectSystem.Resources.Null res, EffectSystem.ControlParam p, PrimitiveUpdateInfo primitive_update_info, MathUtil.random random)
            {
                p.scale_.value_.set(res.Scale_Value_Curve().Value(ref tempVector, p.LifeRate(), random_seed, res.Scale_Value_Range()));

                // Square mode collapses the scale to the clamped X on all three axes.
                if (res.Scale_Basic_Square())
                {
                    p.scale_.value_.X = MathUtil.maximum(p.scale_.value_.X, 0.0f);
                    p.scale_.value_.Y = p.scale_.value_.X;
                    p.scale_.value_.Z = p.scale_.value_.X;
                }
                else
                {
                    p.scale_.value_.maximum0();
                }

                // Translation speed is updated from acceleration before the position step, as in
                // the other Newton paths.
                p.translate_.speed_.mac(p.translate_.acceleration_, update_info.GetUpdateFrame());

                // The position uses the speed just updated, scaled by the frame count.
                p.translate_.value_.mac(p.translate_.speed_, update_info.GetUpdateFrame());
            }
            /// <summary>
            /// Both scale and translation come from curves here, so no rotate_, scale_ or
            /// translate_ value from the previous frame is read.
            /// </summary>
            private static void Update_Const_CurveValue_CurveValue(uint random_seed, EffectSystem.UpdateInfo update_info, EffectSystem.Resources.Null res, EffectSystem.ControlParam p, PrimitiveUpdateInfo primitive_update_info, MathUtil.random random)
            {
                // The scale curve is sampled and shaped first.
                p.scale_.value_.set(res.Scale_Value_Curve().Value(ref tempVector, p.LifeRate(), random_seed, res.Scale_Value_Range()));

                if (res.Scale_Basic_Square())
                {
                    p.scale_.value_.X = MathUtil.maximum(p.scale_.value_.X, 0.0f);
                    p.scale_.value_.Y = p.scale_.value_.X;
                    p.scale_.value_.Z = p.scale_.value_.X;
                }
                else
                {
                    p.scale_.value_.maximum0();
                }

                // The translation curve is sampled only after the scale block has finished with
                // tempVector, so the two samples use the shared scratch one after the other.
                p.translate_.value_.set(res.Translate_Value_Curve().Value(ref tempVector, p.LifeRate(), random_seed, res.Translate_Value_Range()));
                // The generated position offsets the translation curve, as in the other
                // curve-value translation paths.
                p.translate_.value_.add(p.generate_shape_.position_);
            }
            /// <summary>
            /// Curve-value scale with curve-speed translation. Translation speed is replaced each
            /// frame and only the translation value accumulates.
            /// </summary>
            private static void Update_Const_CurveValue_CurveSpeed(uint random_seed, EffectSystem.UpdateInfo update_info, EffectSystem.Resources.Null res, EffectSystem.ControlParam p, PrimitiveUpdateInfo primitive_update_info, MathUtil.random random)
            {
                p.scale_.value_.set(res.Scale_Value_Curve().Value(ref tempVector, p.LifeRate(), random_seed, res.Scale_Value_Range()));

                if (res.Scale_Basic_Square())
                {
                    p.scale_.value_.X = MathUtil.maximum(p.scale_.value_.X, 0.0f);
                    p.scale_.value_.Y = p.scale_.value_.X;
                    p.scale_.value_.Z = p.scale_.value_.X;
                }
                else
                {
                    p.scale_.value_.maximum0();
                }

                // The translation branches match the other curve-speed paths: along
                // generate_shape_.direction_ with the normal flag, the raw curve result without
                // it.
                if (res.GenerateShape_Basic_Normal())
                {
                    p.translate_.speed_.mul(p.generate_shape_.direction_, res.Translate_Speed_Curve().Value(ref tempVector, p.LifeRate(), random_seed, res.Translate_Speed_Range()));
                    p.translate_.value_.mac(p.translate_.speed_, update_info.GetUpdateFrame());
                }
                else
                {
                    p.translate_.speed_.set(res.Translate_Speed_Curve().Value(ref tempVector, p.LifeRate(), random_seed, res.Translate_Speed_Range()));
                    p.translate_.value_.mac(p.translate_.speed_, update_info.GetUpdateFrame());
                }

            }
            /// <summary>
            /// Curve-speed scale replaces the scale speed from the curve each frame, ignoring
            /// scale_.acceleration_, and then integrates it into the value.
            /// </summary>
            private static void Update_Const_CurveSpeed_Const(uint random_seed, EffectSystem.UpdateInfo update_info, EffectSystem.Resources.Null res, EffectSystem.ControlParam p, PrimitiveUpdateInfo primitive_update_info, MathUtil.random random)
            {
                // The scale speed curve is sampled at p.LifeRate() with the shared seed and
                // Scale_Speed_Range.
                p.scale_.speed_.set(res.Scale_Speed_Curve().Value(ref tempVector, p.LifeRate(), random_seed, res.Scale_Speed_Range()));

                // In square mode, X of the speed is copied to Y and Z without any clamp, so a
                // negative speed is allowed and only the resulting value is clamped. Only the
                // speed is synced, not the value, so the axes stay equal only if they were already
                // equal.
                if (res.Scale_Basic_Square())
                {
                    p.scale_.speed_.Y = p.scale_.speed_.X;
                    p.scale_.speed_.Z = p.scale_.speed_.X;
                }

                // The value is stepped with the synced speed and then clamped with maximum0.
                p.scale_.value_.mac(p.scale_.speed_, update_info.GetUpdateFrame());
                p.scale_.value_.maximum0();
            }
            /// <summary>
            /// Curve-speed scale with Newton translation.
            /// </summary>
            private static void Update_Const_CurveSpeed_NewtonDynamics(uint random_seed, EffectSystem.UpdateInfo update_info, EffectSystem.Resources.Null res, EffectSystem.ControlParam p, PrimitiveUpdateInfo primitive_update_info, MathUtil.random random)
            {
                // Scale speed comes from the curve, while translation speed comes from its
                // acceleration further down.
                p.scale_.speed_.set(res.Scale_Speed_Curve().Value(ref tempVector, p.LifeRate(), random_seed, res.Scale_Speed_Range()));

                if (res.Scale_Basic_Square())
                {
                    p.scale_.speed_.Y = p.scale_.speed_.X;
                    p.scale_.speed_.Z = p.scale_.speed_.X;
                }

                // Translation speed is updated before either value is stepped.
                p.translate_.speed_.mac(p.translate_.acceleration_, update_info.GetUpdateFrame());

                // Scale is stepped and clamped, then translation moves by its updated speed.
                p.scale_.value_.mac(p.scale_.speed_, update_info.GetUpdateFrame());
                p.scale_.value_.maximum0();

                p.translate_.value_.mac(p.translate_.speed_, update_info.GetUpdateFrame());
            }
            /// <summary>
            /// Curve-speed scale with curve-value translation.
            /// </summary>
            private static void Update_Const_CurveSpeed_CurveValue(uint random_seed, EffectSystem.UpdateInfo update_info, EffectSystem.Resources.Null res, EffectSystem.ControlParam p, PrimitiveUpdateInfo primitive_update_info, MathUtil.random random)
            {
                // Scale speed is sampled from the curve and synced in square mode.
                p.scale_.speed_.set(res.Scale_Speed_Curve().Value(ref tempVector, p.LifeRate(), random_seed, res.Scale_Speed_Range()));

                if (res.Scale_Basic_Square())
                {
                    p.scale_.speed_.Y = p.scale_.speed_.X;
                    p.scale_.speed_.Z = p.scale_.speed_.X;
                }

                // The translation curve result is written here, before the scale integration. The
                // generated position is added only at the end, which is equivalent because the
                // scale lines in between touch only scale_.
                p.translate_.value_.set(res.Translate_Value_Curve().Value(ref tempVector, p.LifeRate(), random_seed, res.Translate_Value_Range()));

                // The scale value steps with the curve speed and is clamped.
                p.scale_.value_.mac(p.scale_.speed_, update_info.GetUpdateFrame());
                p.scale_.value_.maximum0();

                // Adding the generated position finishes the curve-value translation.
                p.translate_.value_.add(p.generate_shape_.position_);
            }
            /// <summary>
            /// Both scale and translation speeds come from curves. Scale speed is sampled and
            /// synced first, and only then does translation sample its own curve through
            /// tempVector.
            /// </summary>
            private static void Update_Const_CurveSpeed_CurveSpeed(uint random_seed, EffectSystem.UpdateInfo update_info, EffectSystem.Resources.Null res, EffectSystem.ControlParam p, PrimitiveUpdateInfo primitive_update_info, MathUtil.random random)
            {
                p.scale_.speed_.set(res.Scale_Speed_Curve().Value(ref tempVector, p.LifeRate(), random_seed, res.Scale_Speed_Range()));

                if (res.Scale_Basic_Square())
                {
                    p.scale_.speed_.Y = p.scale_.speed_.X;
                    p.scale_.speed_.Z = p.scale_.speed_.X;
                }

                // Translation follows the generated direction only when the normal flag is set.
                if (res.GenerateShape_Basic_Normal())
                {
                    p.translate_.speed_.mul(p.generate_shape_.direction_, res.Translate_Speed_Curve().Value(ref tempVector, p.LifeRate(), random_seed, res.Translate_Speed_Range()));
                    p.translate_.value_.mac(p.translate_.speed_, update_info.GetUpdateFrame());
                }
                else
                {
                    p.translate_.speed_.set(res.Translate_Speed_Curve().Value(ref tempVector, p.LifeRate(), random_seed, res.Translate_Speed_Range()));
                    p.translate_.value_.mac(p.translate_.speed_, update_info.GetUpdateFrame());
                }

                // Scale value is stepped last from the curve-derived speed and clamped with
                // maximum0.
                p.scale_.value_.mac(p.scale_.speed_, update_info.GetUpdateFrame());
                p.scale_.value_.maximum0();
            }
            /// <summary>
            /// Newton-dynamics rotation: speed is updated from acceleration, then value from speed.
            /// Unlike scale, no clamp is applied.
            /// </summary>
            private static void Update_NewtonDynamics_Const_Const(uint random_seed, EffectSystem.UpdateInfo update_info, EffectSystem.Resources.Null res, EffectSystem.ControlParam p, PrimitiveUpdateInfo primitive_update_info, MathUtil.random random)
            {
                p.rotate_.speed_.mac(p.rotate_.acceleration_, update_info.GetUpdateFrame());
                p.rotate_.value_.mac(p.rotate_.speed_, update_info.GetUpdateFrame());
            }
            /// <summary>
            /// Newton rotation and translation: both speeds are updated before both values, and
            /// neither value is clamped.
            /// </summary>
            private static void Update_NewtonDynamics_Const_NewtonDynamics(uint random_seed, EffectSystem.UpdateInfo update_info, EffectSystem.Resources.Null res, EffectSystem.ControlParam p, PrimitiveUpdateInfo primitive_update_info, MathUtil.random random)
            {
                p.rotate_.speed_.mac(p.rotate_.acceleration_, update_info.GetUpdateFrame());
                p.translate_.speed_.mac(p.translate_.acceleration_, update_info.GetUpdateFrame());

                p.rotate_.value_.mac(p.rotate_.speed_, update_info.GetUpdateFrame());
                p.translate_.value_.mac(p.translate_.speed_, update_info.GetUpdateFrame());
            }
            /// <summary>
            /// Newton rotation with curve-value translation. Translation is rebuilt from the curve
            /// plus generate_shape_.position_ each frame while rotation accumulates.
            /// </summary>
            private static void Update_NewtonDynamics_Const_CurveValue(uint random_seed, EffectSystem.UpdateInfo update_info, EffectSystem.Resources.Null res, EffectSystem.ControlParam p, PrimitiveUpdateInfo primitive_update_info, MathUtil.random random)
            {
                p.rotate_.speed_.mac(p.rotate_.acceleration_, update_info.GetUpdateFrame());
                // The translation curve result is set between the rotation speed and value steps.
                // The order is harmless since the two channels share no fields.
                p.translate_.value_.set(res.Translate_Value_Curve().Value(ref tempVector, p.LifeRate(), random_seed, res.Translate_Value_Range()));

                p.rotate_.value_.mac(p.rotate_.speed_, update_info.GetUpdateFrame());
                p.translate_.value_.add(p.generate_shape_.position_);
            }
            /// <summary>
            /// Newton rotation with curve-speed translation.
            /// </summary>
            private static void Update_NewtonDynamics_Const_CurveSpeed(uint random_seed, EffectSystem.UpdateInfo update_info, EffectSystem.Resources.Null res, EffectSystem.ControlParam p, PrimitiveUpdateInfo primitive_update_info, MathUtil.random random)
            {
                // Rotation speed is updated first, while its value is stepped only after
                // translation is done.
                p.rotate_.speed_.mac(p.rotate_.acceleration_, update_info.GetUpdateFrame());

                if (res.GenerateShape_Basic_Normal())
                {
                    p.translate_.speed_.mul(p.generate_shape_.direction_, res.Translate_Speed_Curve().Value(ref tempVector, p.LifeRate(), random_seed, res.Translate_Speed_Range()));
                    p.translate_.value_.mac(p.translate_.speed_, update_info.GetUpdateFrame());
                }
                else
                {
                    p.translate_.speed_.set(res.Translate_Speed_Curve().Value(ref tempVector, p.LifeRate(), random_seed, res.Translate_Speed_Range()));
                    p.translate_.value_.mac(p.translate_.speed_, update_info.GetUpdateFrame());
                }

                // Rotation value uses the speed updated at the top of the method.
                p.rotate_.value_.mac(p.rotate_.speed_, update_info.GetUpdateFrame());
            }
            /// <summary>
            /// Newton rotation and scale with constant translation. The scale value is clamped with
            /// maximum0 and the rotation value is not.
            /// </summary>
            private static void Update_NewtonDynamics_NewtonDynamics_Constant(uint random_seed, EffectSystem.UpdateInfo update_info, EffectSystem.Resources.Null res, EffectSystem.ControlParam p, PrimitiveUpdateInfo primitive_update_info, MathUtil.random random)
            {
                p.scale_.speed_.mac(p.scale_.acceleration_, update_info.GetUpdateFrame());
                p.rotate_.speed_.mac(p.rotate_.acceleration_, update_info.GetUpdateFrame());

                p.scale_.value_.mac(p.scale_.speed_, update_info.GetUpdateFrame());
                // Scale is clamped right after its own step, before rotation moves.
                p.scale_.value_.maximum0();
                p.rotate_.value_.mac(p.rotate_.speed_, update_info.GetUpdateFrame());
            }
            /// <summary>
            /// All three channels use Newton dynamics: every speed is updated before any value, and
            /// only scale is clamped.
            /// </summary>
            private static void Update_NewtonDynamics_NewtonDynamics_NewtonDynamics(uint random_seed, EffectSystem.UpdateInfo update_info, EffectSystem.Resources.Null res, EffectSystem.ControlParam p, PrimitiveUpdateInfo primitive_update_info, MathUtil.random random)
            {
                p.scale_.speed_.mac(p.scale_.acceleration_, update_info.GetUpdateFrame());
                p.rotate_.speed_.mac(p.rotate_.acceleration_, update_info.GetUpdateFrame());
                p.translate_.speed_.mac(p.translate_.acceleration_, update_info.GetUpdateFrame());

                p.scale_.value_.mac(p.scale_.speed_, update_info.GetUpdateFrame());
                p.scale_.value_.maximum0();
                p.rotate_.value_.mac(p.rotate_.speed_, update_info.GetUpdateFrame());
                p.translate_.value_.mac(p.translate_.speed_, update_info.GetUpdateFrame());
            }
            /// <summary>
            /// Newton rotation and scale with curve-value translation.
            /// </summary>
            private static void Update_NewtonDynamics_NewtonDynamics_CurveValue(uint random_seed, EffectSystem.UpdateInfo update_info, EffectSystem.Resources.Null res, EffectSystem.ControlParam p, PrimitiveUpdateInfo primitive_update_info, MathUtil.random random)
            {
                p.scale_.speed_.mac(p.scale_.acceleration_, update_info.GetUpdateFrame());
                p.rotate_.speed_.mac(p.rotate_.acceleration_, update_info.GetUpdateFrame());

                // The translation curve result is stored before the Newton values are stepped, and
                // its generated-position offset is added last.
                p.translate_.value_.set(res.Translate_Value_Curve().Value(ref tempVector, p.LifeRate(), random_seed, res.Translate_Value_Range()));

                p.scale_.value_.mac(p.scale_.speed_, update_info.GetUpdateFrame());
                p.scale_.value_.maximum0();
                p.rotate_.value_.mac(p.rotate_.speed_, update_info.GetUpdateFrame());
                p.translate_.value_.add(p.generate_shape_.position_);
            }
            /// <summary>
            /// Newton rotation and scale with curve-speed translation. The translation speed comes
            /// from the curve, along generate_shape_.direction_ when the normal flag is set.
            /// </summary>
            private static void Update_NewtonDynamics_NewtonDynamics_CurveSpeed(uint random_seed, EffectSystem.UpdateInfo update_info, EffectSystem.Resources.Null res, EffectSystem.ControlParam p, PrimitiveUpdateInfo primitive_update_info, MathUtil.random random)
            {
                p.scale_.speed_.mac(p.scale_.acceleration_, update_info.GetUpdateFrame());
                p.rotate_.speed_.mac(p.rotate_.acceleration_, update_info.GetUpdateFrame());

                // The translation branches are the same as in the other curve-speed paths. Only
                // the surrounding Newton steps differ.
                if (res.GenerateShape_Basic_Normal())
                {
                    p.translate_.speed_.mul(p.generate_shape_.direction_, res.Translate_Speed_Curve().Value(ref tempVector, p.LifeRate(), random_seed, res.Translate_Speed_Range()));
                    p.translate_.value_.mac(p.translate_.speed_, update_info.GetUpdateFrame());
                }
                else
                {
                    p.translate_.speed_.set(res.Translate_Speed_Curve().Value(ref tempVector, p.LifeRate(), random_seed, res.Translate_Speed_Range()));
                    p.translate_.value_.mac(p.translate_.speed_, update_info.GetUpdateFrame());
                }
                // Scale and rotation values are stepped from the speeds updated at the top, after
                // translation has finished. Only scale is then clamped.
                p.scale_.value_.mac(p.scale_.speed_, update_info.GetUpdateFrame());
                p.scale_.value_.maximum0();
                p.rotate_.value_.mac(p.rotate_.speed_, update_info.GetUpdateFrame());
            }
        }
    }
}
