/*
 * Advances a particle's scale, rotation and translation each frame, then writes that state into a
 * matrix. Each Update_CurveSpeed_* method samples the rotation speed from a curve at the
 * particle's life rate, random seed and range. In each method name, the part after CurveSpeed is
 * the scale mode and the last part is the translation mode; these choose accumulated Newtonian
 * motion, a curve for the value, a curve for the speed, or (Constant translation) no change.
 * Prepare and PrepareBm2 pass the speed and value fields that these methods write in ControlParam
 * to matrix policy implementations chosen by resource type, in the order scale, rotate, translate.
 * The two static fields are scratch storage shared by every call.
 */
namespace Fenvarex
{
    public partial class EffectSystem
    {
        public partial class ControlManipulator
        {
            /// <summary>
            /// Scratch vector passed by ref into every curve Value call in this class. Because it
            /// is static, one instance serves all methods and all particles, so nothing should
            /// expect it to keep a sample between curve evaluations.
            /// </summary>
            private static MathUtil.vector3d tempVector = new MathUtil.vector3d();
            /// <summary>
            /// Receives the rotation speed after to_radian and is then copied back into the rotate
            /// speed by set. Like tempVector, it is static scratch shared by every call.
            /// </summary>
            private static Microsoft.Xna.Framework.Vector4 radianV;

            // NewtonDynamics
            private static void Update_CurveSpeed_NewtonDynamics_Constant(uint random_seed, UpdateInfo update_info,
                Resources.Null res, ControlParam p, PrimitiveUpdateInfo primitive_update_info, MathUtil.random random)
            {
                // Scale in NewtonDynamics mode: the speed first gains acceleration times the
                // update frame, and the value step below uses this updated speed. With speed 1,
                // acceleration 0.5 and a frame of 2, the speed becomes 2 and the value grows by 4.
                p.scale_.speed_.mac(p.scale_.acceleration_, update_info.GetUpdateFrame());
                // Rotation speed is sampled again from the curve on every update at the current
                // life rate, with random_seed and the range giving each particle its variation, so
                // the previous frame's rotation speed is replaced rather than built on.
                p.rotate_.speed_ = res.Rotate_Speed_Curve().Value(ref tempVector, p.LifeRate(),
                    random_seed, res.Rotate_Speed_Range());
                // The curve sample is converted into radianV and written back before integration,
                // so the rotate value accumulates the converted speed rather than the raw curve
                // output.
                p.rotate_.speed_.to_radian(ref radianV);

                p.rotate_.speed_.@set(ref radianV);

                // Values are integrated only after every speed is final for this frame. maximum0
                // runs after the integration, so its limit applies to the stored scale that the
                // next frame starts from.
                p.scale_.value_.mac(p.scale_.speed_, update_info.GetUpdateFrame());
                p.scale_.value_.maximum0();
                // Translation is not touched in this Constant-translate variant, so it keeps
                // whatever value it already had.
                p.rotate_.value_.mac(p.rotate_.speed_, update_info.GetUpdateFrame());
            }

            /// <summary>
            /// NewtonDynamics scale with NewtonDynamics translation: both channels add acceleration
            /// into speed and then speed into value, and rotation follows its speed curve.
            /// </summary>
            private static void Update_CurveSpeed_NewtonDynamics_NewtonDynamics(uint random_seed, UpdateInfo update_info,
                Resources.Null res, ControlParam p, PrimitiveUpdateInfo primitive_update_info, MathUtil.random random)
            {
                p.scale_.speed_.mac(p.scale_.acceleration_, update_info.GetUpdateFrame());
                p.rotate_.speed_ = res.Rotate_Speed_Curve().Value(ref tempVector, p.LifeRate(),
                    random_seed, res.Rotate_Speed_Range());
                p.rotate_.speed_.to_radian(ref radianV);

                p.rotate_.speed_.@set(ref radianV);

                // Translation uses the same speed-then-value order as scale, so acceleration
                // changes position in the same frame it is applied.
                p.translate_.speed_.mac(p.translate_.acceleration_, update_info.GetUpdateFrame());
                p.scale_.value_.mac(p.scale_.speed_, update_info.GetUpdateFrame());
                p.scale_.value_.maximum0();
                p.rotate_.value_.mac(p.rotate_.speed_, update_info.GetUpdateFrame());
                // Position grows by the updated translate speed times the frame, with no limiting
                // step such as the maximum0 applied to scale.
                p.translate_.value_.mac(p.translate_.speed_, update_info.GetUpdateFrame());
            }

            /// <summary>
            /// NewtonDynamics scale with a translation curve that sets the position directly.
            /// </summary>
            private static void Update_CurveSpeed_NewtonDynamics_CurveValue(uint random_seed, UpdateInfo update_info,
                Resources.Null res, ControlParam p, PrimitiveUpdateInfo primitive_update_info, MathUtil.random random)
            {
                p.scale_.speed_.mac(p.scale_.acceleration_, update_info.GetUpdateFrame());
                p.rotate_.speed_ = res.Rotate_Speed_Curve().Value(ref tempVector, p.LifeRate(),
                    random_seed, res.Rotate_Speed_Range());
                p.rotate_.speed_.to_radian(ref radianV);

                p.rotate_.speed_.@set(ref radianV);

                // The translate value is overwritten from the curve every frame instead of being
                // integrated, so translate speed and acceleration play no part in this variant.
                p.translate_.value_.@set(res.Translate_Value_Curve().Value(ref tempVector, p.LifeRate(),
                        random_seed, res.Translate_Value_Range()));

                p.scale_.value_.mac(p.scale_.speed_, update_info.GetUpdateFrame());
                p.scale_.value_.maximum0();
                p.rotate_.value_.mac(p.rotate_.speed_, update_info.GetUpdateFrame());
                // The curve gives an offset from the generation position. Because the value was
                // overwritten above, adding generate_shape_ position here does not pile up across
                // frames. A curve sample of (0, 1, 0) with a generation position of (5, 0, 0)
                // yields a translate value of (5, 1, 0).
                p.translate_.value_.add(p.generate_shape_.position_);
            }

            /// <summary>
            /// NewtonDynamics scale with translation driven by a speed curve that is sampled every
            /// frame and then integrated.
            /// </summary>
            private static void Update_CurveSpeed_NewtonDynamics_CurveSpeed(uint random_seed, UpdateInfo update_info,
                Resources.Null res, ControlParam p, PrimitiveUpdateInfo primitive_update_info, MathUtil.random random)
            {
                p.scale_.speed_.mac(p.scale_.acceleration_, update_info.GetUpdateFrame());
                p.rotate_.speed_ = res.Rotate_Speed_Curve().Value(ref tempVector, p.LifeRate(),
                    random_seed, res.Rotate_Speed_Range());
                p.rotate_.speed_.to_radian(ref radianV);

                p.rotate_.speed_.@set(ref radianV);

                // This flag decides whether the speed curve sample is combined with the
                // generate-shape direction or used as the translate speed itself.
                if (res.GenerateShape_Basic_Normal())
                {
                    // The speed comes from mul of the particle's generation direction and the
                    // curve sample, so the direction fixed at generation shapes the motion and the
                    // curve shapes it over the particle's life.
                    p.translate_.speed_.mul(p.generate_shape_.direction_, res.Translate_Speed_Curve().Value(ref tempVector, p.LifeRate(),
                        random_seed, res.Translate_Speed_Range()));

                    p.translate_.value_.mac(p.translate_.speed_, update_info.GetUpdateFrame());
                }
                else
                {
                    // Without the direction, the curve sample for this seed becomes the translate
                    // speed directly, whatever direction the particle was generated with.
                    p.translate_.speed_ = res.Translate_Speed_Curve().Value(ref tempVector, p.LifeRate(),
                        random_seed, res.Translate_Speed_Range());

                    // Both branches move the position the same way; they differ only in how the
                    // speed is formed.
                    p.translate_.value_.mac(p.translate_.speed_, update_info.GetUpdateFrame());
                }

                p.scale_.value_.mac(p.scale_.speed_, update_info.GetUpdateFrame());
                p.scale_.value_.maximum0();
                p.rotate_.value_.mac(p.rotate_.speed_, update_info.GetUpdateFrame());
            }

            // CurveValue
            private static void Update_CurveSpeed_CurveValue_Constant(uint random_seed, UpdateInfo update_info,
                Resources.Null res, ControlParam p, PrimitiveUpdateInfo primitive_update_info, MathUtil.random random)
            {
                // In CurveValue scale mode the value is overwritten from the curve every frame,
                // and neither scale speed nor scale acceleration is read.
                p.scale_.value_.@set(res.Scale_Value_Curve().Value(ref tempVector, p.LifeRate(), random_seed, res.Scale_Value_Range()));

                // Square mode uses only X: it is raised to at least zero and copied into Y and Z,
                // which gives a uniform scale. A sample of (-0.5, 2, 3) becomes (0, 0, 0), and
                // (1.5, 2, 3) becomes (1.5, 1.5, 1.5).
                if(res.Scale_Basic_Square())
                {
                    p.scale_.value_.X = MathUtil.maximum(p.scale_.value_.X, 0.0f);
                    p.scale_.value_.Y = p.scale_.value_.X;
                    p.scale_.value_.Z = p.scale_.value_.X;
                }
                else
                {
                    // Outside square mode, the whole vector goes through maximum0 instead of X
                    // alone.
                    p.scale_.value_.maximum0();
                }

                p.rotate_.speed_ = res.Rotate_Speed_Curve().Value(ref tempVector, p.LifeRate(),
                    random_seed, res.Rotate_Speed_Range());
                p.rotate_.speed_.to_radian(ref radianV);

                p.rotate_.speed_.@set(ref radianV);

                // Only rotation is integrated here. Scale was set directly and Constant
                // translation is left alone.
                p.rotate_.value_.mac(p.rotate_.speed_, update_info.GetUpdateFrame());
            }

            /// <summary>
            /// CurveValue scale with NewtonDynamics translation: scale and rotation speed come from
            /// curves, while translation integrates its acceleration.
            /// </summary>
            private static void Update_CurveSpeed_CurveValue_NewtonDynamics(uint random_seed, UpdateInfo update_info,
                Resources.Null res, ControlParam p, PrimitiveUpdateInfo primitive_update_info, MathUtil.random random)
            {
                p.scale_.value_.@set(res.Scale_Value_Curve().Value(ref tempVector, p.LifeRate(), random_seed,
                    res.Scale_Value_Range()));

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

                p.rotate_.speed_ = res.Rotate_Speed_Curve().Value(ref tempVector, p.LifeRate(), random_seed,
                        res.Rotate_Speed_Range());
                p.rotate_.speed_.to_radian(ref radianV);

                p.rotate_.speed_.@set(ref radianV);

                // Translate speed is updated before either value is integrated. Scale has no
                // integration step because it was set directly above.
                p.translate_.speed_.mac(p.translate_.acceleration_, update_info.GetUpdateFrame());

                p.rotate_.value_.mac(p.rotate_.speed_, update_info.GetUpdateFrame());
                p.translate_.value_.mac(p.translate_.speed_, update_info.GetUpdateFrame());
            }

            /// <summary>
            /// Scale, rotation speed and translation all come from curves here, so rotate value is
            /// the only state carried from frame to frame.
            /// </summary>
            private static void Update_CurveSpeed_CurveValue_CurveValue(uint random_seed, UpdateInfo update_info,
                Resources.Null res, ControlParam p, PrimitiveUpdateInfo primitive_update_info, MathUtil.random random)
            {
                p.scale_.value_.@set(res.Scale_Value_Curve().Value(ref tempVector, p.LifeRate(), random_seed,
                    res.Scale_Value_Range()));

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

                p.rotate_.speed_ = res.Rotate_Speed_Curve().Value(ref tempVector, p.LifeRate(), random_seed,
               res.Rotate_Speed_Range());
                p.rotate_.speed_.to_radian(ref radianV);

                p.rotate_.speed_.@set(ref radianV);

                p.translate_.value_.@set(res.Translate_Value_Curve().Value(ref tempVector, p.LifeRate(), random_seed,
                        res.Translate_Value_Range()));

                p.rotate_.value_.mac(p.rotate_.speed_, update_info.GetUpdateFrame());
                // Adding the generation position after the overwrite keeps the translation curve
                // relative to where the particle was generated.
                p.translate_.value_.add(p.generate_shape_.position_);
            }

            /// <summary>
            /// CurveValue scale with translation from a speed curve, which is the only translation
            /// mode here whose position builds up over frames.
            /// </summary>
            private static void Update_CurveSpeed_CurveValue_CurveSpeed(uint random_seed, UpdateInfo update_info,
                Resources.Null res, ControlParam p, PrimitiveUpdateInfo primitive_update_info, MathUtil.random random)
            {
                p.scale_.value_.@set(res.Scale_Value_Curve().Value(ref tempVector, p.LifeRate(),
                    random_seed, res.Scale_Value_Range()));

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

                p.rotate_.speed_ = res.Rotate_Speed_Curve().Value(ref tempVector, p.LifeRate(),
               random_seed, res.Rotate_Speed_Range());
                p.rotate_.speed_.to_radian(ref radianV);

                p.rotate_.speed_.@set(ref radianV);

                // The same direction choice as in the NewtonDynamics-scale speed-curve variant: a
                // generation direction combined with the sample, or the sample alone.
                if (res.GenerateShape_Basic_Normal())
                {
                    p.translate_.speed_.mul(p.generate_shape_.direction_, res.Translate_Speed_Curve().Value(ref tempVector, p.LifeRate(),
                        random_seed, res.Translate_Speed_Range()));

                    p.translate_.value_.mac(p.translate_.speed_, update_info.GetUpdateFrame());
                }
                else
                {
                    p.translate_.speed_ = res.Translate_Speed_Curve().Value(ref tempVector, p.LifeRate(),
                        random_seed, res.Translate_Speed_Range());

                    p.translate_.value_.mac(p.translate_.speed_, update_info.GetUpdateFrame());
                }

                // Rotation is integrated last; scale needs no integration because it came straight
                // from its curve.
                p.rotate_.value_.mac(p.rotate_.speed_, update_info.GetUpdateFrame());
            }

            // CurveSpeed
            private static void Update_CurveSpeed_CurveSpeed_Constant(uint random_seed, UpdateInfo update_info,
                Resources.Null res, ControlParam p, PrimitiveUpdateInfo primitive_update_info, MathUtil.random random)
            {
                // In CurveSpeed scale mode the curve supplies the scale speed, not the scale, and
                // the value changes only through the integration below.
                p.scale_.speed_ = res.Scale_Speed_Curve().Value(ref tempVector, p.LifeRate(), random_seed,
                    res.Scale_Speed_Range());

                // Square mode copies the X speed into Y and Z but does not raise it to zero,
                // unlike the CurveValue branch. A speed of (-1, 4, 4) becomes (-1, -1, -1), so a
                // square scale can shrink; maximum0 later acts on the value, not the speed.
                if(res.Scale_Basic_Square())
                {
                    p.scale_.speed_.Y = p.scale_.speed_.X;
                    p.scale_.speed_.Z = p.scale_.speed_.X;
                }

                p.rotate_.speed_ = res.Rotate_Speed_Curve().Value(ref tempVector, p.LifeRate(),
                    random_seed, res.Rotate_Speed_Range());
                p.rotate_.speed_.to_radian(ref radianV);

                p.rotate_.speed_.@set(ref radianV);

                // With scale 0.5, speed -1 and a frame of 1, the value becomes -0.5 before
                // maximum0 is applied.
                p.scale_.value_.mac(p.scale_.speed_, update_info.GetUpdateFrame());
                p.scale_.value_.maximum0();
                p.rotate_.value_.mac(p.rotate_.speed_, update_info.GetUpdateFrame());
            }

            /// <summary>
            /// CurveSpeed scale with NewtonDynamics translation: scale speed comes from a curve,
            /// while translation speed builds up from acceleration.
            /// </summary>
            private static void Update_CurveSpeed_CurveSpeed_NewtonDynamics(uint random_seed, UpdateInfo update_info,
                Resources.Null res, ControlParam p, PrimitiveUpdateInfo primitive_update_info, MathUtil.random random)
            {
                p.scale_.speed_ = res.Scale_Speed_Curve().Value(ref tempVector, p.LifeRate(), random_seed,
                    res.Scale_Speed_Range());

                if(res.Scale_Basic_Square())
                {
                    p.scale_.speed_.Y = p.scale_.speed_.X;
                    p.scale_.speed_.Z = p.scale_.speed_.X;
                }

                p.rotate_.speed_ = res.Rotate_Speed_Curve().Value(ref tempVector, p.LifeRate(), random_seed,
                    res.Rotate_Speed_Range());
                p.rotate_.speed_.to_radian(ref radianV);

                p.rotate_.speed_.@set(ref radianV);

                // Only translation reads its acceleration in this variant. Scale acceleration is
                // unused because the scale speed was replaced by the curve.
                p.translate_.speed_.mac(p.translate_.acceleration_, update_info.GetUpdateFrame());

                p.scale_.value_.mac(p.scale_.speed_, update_info.GetUpdateFrame());
                p.scale_.value_.maximum0();
                p.rotate_.value_.mac(p.rotate_.speed_, update_info.GetUpdateFrame());
                p.translate_.value_.mac(p.translate_.speed_, update_info.GetUpdateFrame());
            }

            /// <summary>
            /// CurveSpeed scale with CurveValue translation: scale is integrated from a sampled
            /// speed, and position is set from a curve relative to the generation position.
            /// </summary>
            private static void Update_CurveSpeed_CurveSpeed_CurveValue(uint random_seed, UpdateInfo update_info,
                Resources.Null res, ControlParam p, PrimitiveUpdateInfo primitive_update_info, MathUtil.random random)
            {
                p.scale_.speed_ = res.Scale_Speed_Curve().Value(ref tempVector, p.LifeRate(), random_seed,
                    res.Scale_Speed_Range());

                if(res.Scale_Basic_Square())
                {
                    p.scale_.speed_.Y = p.scale_.speed_.X;
                    p.scale_.speed_.Z = p.scale_.speed_.X;
                }

                 p.rotate_.speed_ = res.Rotate_Speed_Curve().Value(ref tempVector, p.LifeRate(), random_seed,
                    res.Rotate_Speed_Range());
                p.rotate_.speed_.to_radian(ref radianV);

                p.rotate_.speed_.@set(ref radianV);

                // The translate value is overwritten here and has the generation position added at
                // the end of the method, so the position does not accumulate.
                p.translate_.value_.@set(res.Translate_Value_Curve().Value(ref tempVector, p.LifeRate(), random_seed,
                        res.Translate_Value_Range()));

                p.scale_.value_.mac(p.scale_.speed_, update_info.GetUpdateFrame());
                p.scale_.value_.maximum0();
                p.rotate_.value_.mac(p.rotate_.speed_, update_info.GetUpdateFrame());
                p.translate_.value_.add(p.generate_shape_.position_);
            }

            /// <summary>
            /// Every channel is speed-curve driven: scale, rotation and translation each take a
            /// sampled speed and integrate it by the update frame.
            /// </summary>
            private static void Update_CurveSpeed_CurveSpeed_CurveSpeed(uint random_seed, UpdateInfo update_info,
                Resources.Null res, ControlParam p, PrimitiveUpdateInfo primitive_update_info, MathUtil.random random)
            {
                p.scale_.speed_ = res.Scale_Speed_Curve().Value(ref tempVector, p.LifeRate(), random_seed,
                    res.Scale_Speed_Range());

                if(res.Scale_Basic_Square())
                {
                    p.scale_.speed_.Y = p.scale_.speed_.X;
                    p.scale_.speed_.Z = p.scale_.speed_.X;
                }

                p.rotate_.speed_ = res.Rotate_Speed_Curve().Value(ref tempVector, p.LifeRate(), random_seed,
                    res.Rotate_Speed_Range());
                p.rotate_.speed_.to_radian(ref radianV);

                p.rotate_.speed_.@set(ref radianV);

                if (res.GenerateShape_Basic_Normal())
                {
                    p.translate_.speed_.mul(p.generate_shape_.direction_, res.Translate_Speed_Curve().Value(ref tempVector, p.LifeRate(),
                        random_seed, res.Translate_Speed_Range()));

                    p.translate_.value_.mac(p.translate_.speed_, update_info.GetUpdateFrame());
                }
                else
                {
                    // Unlike the other speed-curve translation branches, this one copies the curve
                    // sample into the existing translate speed through set instead of assigning
                    // the result to the field.
                    p.translate_.speed_.@set(res.Translate_Speed_Curve().Value(ref tempVector, p.LifeRate(),
                       random_seed, res.Translate_Speed_Range()));

                    p.translate_.value_.mac(p.translate_.speed_, update_info.GetUpdateFrame());
                }

                p.scale_.value_.mac(p.scale_.speed_, update_info.GetUpdateFrame());
                p.scale_.value_.maximum0();
                p.rotate_.value_.mac(p.rotate_.speed_, update_info.GetUpdateFrame());
            }

            /// <summary>
            /// Writes particle state into matrix m in three stages, scale then rotate then
            /// translate, and each stage picks its policy implementation from the resource's type
            /// for that channel. Every stage takes m by ref, so each one works on the matrix as the
            /// previous stage left it. Only the CurveValue and CurveSpeed policies also receive
            /// primitive_Prepare_info.
            /// </summary>
            public static void Prepare(Resources.Null res, ControlParam p, MathUtil.matrix44 m, PrimitivePrepareInfo primitive_Prepare_info)
            {
                // Every scale policy receives the same square flag that the update methods use to
                // copy X into Y and Z.
                switch (res.Scale_Basic_ScaleType())
                {
                    case ScaleTypeConst.ScaleTypeConst_Constant:
                        policy.Implementations.MatrixScale_Constant.Prepare(ref m, p.scale_, res.Scale_Basic_Square());
                        break;
                    case ScaleTypeConst.ScaleTypeConst_NewtonDynamics:
                        policy.Implementations.MatrixScale_Newtondynamics.Prepare(ref m, p.scale_, res.Scale_Basic_Square());
                        break;
                    case ScaleTypeConst.ScaleTypeConst_CurveValue:
                        policy.Implementations.MatrixScale_CurveValue.Prepare(ref m, p.scale_, res.Scale_Basic_Square(), primitive_Prepare_info);
                        break;
                    case ScaleTypeConst.ScaleTypeConst_CurveSpeed:
                        policy.Implementations.MatrixScale_CurveSpeed.Prepare(ref m, p.scale_, res.Scale_Basic_Square(), primitive_Prepare_info);
                        break;
                    // An unknown type reaches ML_ASSERT(false) and then break. If the assert does
                    // not stop execution, this stage leaves m as it was and the next stage still
                    // runs.
                    default: MathUtil.ML_ASSERT(false); break;
                }

                // Rotation is applied to the matrix after scale, using the radian-based rotate
                // state that the update methods accumulated.
                switch (res.Rotate_Basic_RotateType())
                {
                    case RotateTypeConst.RotateTypeConst_Constant:
                        policy.Implementations.MatrixRotate_Constant.Prepare(ref m, p.rotate_);
                        break;
                    case RotateTypeConst.RotateTypeConst_NewtonDynamics:
                        policy.Implementations.MatrixRotate_Newtondynamics.Prepare(ref m, p.rotate_);
                        break;
                    case RotateTypeConst.RotateTypeConst_CurveValue:
                        policy.Implementations.MatrixRotate_CurveValue.Prepare(ref m, p.rotate_, primitive_Prepare_info);
                        break;
                    case RotateTypeConst.RotateTypeConst_CurveSpeed:
                        policy.Implementations.MatrixRotate_CurveSpeed.Prepare(ref m, p.rotate_, primitive_Prepare_info);
                        break;
                    default: MathUtil.ML_ASSERT(false); break;
                }

                // Translation is the final stage and uses the translate value, which in CurveValue
                // mode already includes the generation position.
                switch (res.Translate_Basic_TranslateType())
                {
                    case TranslateTypeConst.TranslateTypeConst_Constant:
                        policy.Implementations.MatrixTranslate_Constant.Prepare(ref m, p.translate_);
                        break;
                    case TranslateTypeConst.TranslateTypeConst_NewtonDynamics:
                        policy.Implementations.MatrixTranslate_Newtondynamics.Prepare(ref m, p.translate_);
                        break;
                    case TranslateTypeConst.TranslateTypeConst_CurveValue:
                        policy.Implementations.MatrixTranslate_CurveValue.Prepare(ref m, p.translate_, primitive_Prepare_info);
                        break;
                    case TranslateTypeConst.TranslateTypeConst_CurveSpeed:
                        policy.Implementations.MatrixTranslate_CurveSpeed.Prepare(ref m, p.translate_, primitive_Prepare_info);
                        break;
                    default: MathUtil.ML_ASSERT(false); break;
                }
            }

            /// <summary>
            /// Identical to Prepare except that the rotation stage calls each rotate policy's
            /// PrepareBm2 entry point. Any change to scale or translate dispatch has to be made in
            /// both methods to keep them matching.
            /// </summary>
            public static void PrepareBm2(Resources.Null res, ControlParam p, MathUtil.matrix44 m, PrimitivePrepareInfo primitive_Prepare_info)
            {
                switch (res.Scale_Basic_ScaleType())
                {
                    case ScaleTypeConst.ScaleTypeConst_Constant:
                        policy.Implementations.MatrixScale_Constant.Prepare(ref m, p.scale_, res.Scale_Basic_Square());
                        break;
                    case ScaleTypeConst.ScaleTypeConst_NewtonDynamics:
                        policy.Implementations.MatrixScale_Newtondynamics.Prepare(ref m, p.scale_, res.Scale_Basic_Square());
                        break;
                    case ScaleTypeConst.ScaleTypeConst_CurveValue:
                        policy.Implementations.MatrixScale_CurveValue.Prepare(ref m, p.scale_, res.Scale_Basic_Square(), primitive_Prepare_info);
                        break;
                    case ScaleTypeConst.ScaleTypeConst_CurveSpeed:
                        policy.Implementations.MatrixScale_CurveSpeed.Prepare(ref m, p.scale_, res.Scale_Basic_Square(), primitive_Prepare_info);
                        break;
                    default: MathUtil.ML_ASSERT(false); break;
                }

                switch (res.Rotate_Basic_RotateType())
                {
                    case RotateTypeConst.RotateTypeConst_Constant:
                        // Each rotate type gets the same arguments here as in Prepare, including
                        // primitive_Prepare_info for the curve modes; only the method called on
                        // the policy differs.
                        policy.Implementations.MatrixRotate_Constant.PrepareBm2(ref m, p.rotate_);
                        break;
                    case RotateTypeConst.RotateTypeConst_NewtonDynamics:
                        policy.Implementations.MatrixRotate_Newtondynamics.PrepareBm2(ref m, p.rotate_);
                        break;
                    case RotateTypeConst.RotateTypeConst_CurveValue:
                        policy.Implementations.MatrixRotate_CurveValue.PrepareBm2(ref m, p.rotate_, primitive_Prepare_info);
                        break;
                    case RotateTypeConst.RotateTypeConst_CurveSpeed:
                        policy.Implementations.MatrixRotate_CurveSpeed.PrepareBm2(ref m, p.rotate_, primitive_Prepare_info);
                        break;
                    default: MathUtil.ML_ASSERT(false); break;
                }

                switch (res.Translate_Basic_TranslateType())
                {
                    case TranslateTypeConst.TranslateTypeConst_Constant:
                        policy.Implementations.MatrixTranslate_Constant.Prepare(ref m, p.translate_);
                        break;
                    case TranslateTypeConst.TranslateTypeConst_NewtonDynamics:
                        policy.Implementations.MatrixTranslate_Newtondynamics.Prepare(ref m, p.translate_);
                        break;
                    case TranslateTypeConst.TranslateTypeConst_CurveValue:
                        policy.Implementations.MatrixTranslate_CurveValue.Prepare(ref m, p.translate_, primitive_Prepare_info);
                        break;
                    case TranslateTypeConst.TranslateTypeConst_CurveSpeed:
                        policy.Implementations.MatrixTranslate_CurveSpeed.Prepare(ref m, p.translate_, primitive_Prepare_info);
                        break;
                    default: MathUtil.ML_ASSERT(false); break;
                }
            }

            private static void SwitchResource(Resources.Null res, Resources.Null old_res, MathUtil.random random, ControlParam p, PrimitiveInitializeInfo pii)
            {
            }

            private static int Update(UpdateInfo update_info, Resources.Null res, ControlParam control_begin, int active_index_array, int active_node_count,
                PrimitiveUpdateInfo pui, int begin_count)
            {
                return 0;
            }
        }
    }
}
