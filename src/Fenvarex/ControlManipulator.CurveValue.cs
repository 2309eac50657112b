/*
 * Advances one particle's scale, rotation and translation by one update. Each method handles one
 * fixed mix of modes, and the code shows rotation first, scale second and translation third in
 * each name. A curve mode samples a resource curve at p.LifeRate() with random_seed and that
 * channel's Range setting, and either replaces the value or replaces the speed, which is then
 * integrated over update_info.GetUpdateFrame(). Newton dynamics adds acceleration times frames to
 * speed and then speed times frames to value, and a Constant channel is not touched. Every curve
 * sample goes through the static scratch tempVector, and rotation samples go through radianV, so
 * each result is stored before the next curve call.
 */
namespace Fenvarex
{
    public partial class EffectSystem
    {
        public partial class ControlManipulator
        {
            /// <summary>
            /// Rotation by Newton dynamics, scale replaced by its value curve, translation left
            /// alone; because the scale is resampled every call, no earlier scale carries over.
            /// </summary>
            private static void Update_NewtonDynamics_CurveValue_Constant(uint random_seed, EffectSystem.UpdateInfo update_info, EffectSystem.Resources.Null res, EffectSystem.ControlParam p, PrimitiveUpdateInfo primitive_update_info, MathUtil.random random)
            {
                // The curve writes into the shared tempVector; handing it to set here, before any
                // other curve call, keeps the sample from being overwritten.
                p.scale_.value_.set(res.Scale_Value_Curve().Value(ref tempVector, p.LifeRate(), random_seed, res.Scale_Value_Range()));

                // Uniform scale: only the curve's X is used, floored at zero and copied to Y and
                // Z, so a sample of (1.5, 2, 3) gives (1.5, 1.5, 1.5) and (-0.5, 2, 3) gives (0,
                // 0, 0).
                if (res.Scale_Basic_Square())
                {
                    p.scale_.value_.X = MathUtil.maximum(p.scale_.value_.X, 0.0f);
                    p.scale_.value_.Y = p.scale_.value_.X;
                    p.scale_.value_.Z = p.scale_.value_.X;
                }
                else
                {
                    // Non-uniform scale keeps each axis's own sample and passes the whole vector
                    // to maximum0 instead of flooring X by hand.
                    p.scale_.value_.maximum0();
                }

                p.rotate_.speed_.mac(p.rotate_.acceleration_, update_info.GetUpdateFrame());

                p.rotate_.value_.mac(p.rotate_.speed_, update_info.GetUpdateFrame());
            }
            /// <summary>
            /// Rotation and translation both by Newton dynamics, scale replaced by its value curve.
            /// </summary>
            private static void Update_NewtonDynamics_CurveValue_NewtonDynamics(uint random_seed, EffectSystem.UpdateInfo update_info, EffectSystem.Resources.Null res, EffectSystem.ControlParam p, PrimitiveUpdateInfo primitive_update_info, MathUtil.random random)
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

                // Both speeds are advanced before either value, so each value step sees this
                // frame's speed; moving a speed update after its value update would make that
                // channel lag one step.
                p.rotate_.speed_.mac(p.rotate_.acceleration_, update_info.GetUpdateFrame());

                p.translate_.speed_.mac(p.translate_.acceleration_, update_info.GetUpdateFrame());

                p.rotate_.value_.mac(p.rotate_.speed_, update_info.GetUpdateFrame());
                p.translate_.value_.mac(p.translate_.speed_, update_info.GetUpdateFrame());
            }
            /// <summary>
            /// Rotation by Newton dynamics, scale and translation both replaced by their value
            /// curves; the two curve calls run one after the other through tempVector, each
            /// consumed by set at once.
            /// </summary>
            private static void Update_NewtonDynamics_CurveValue_CurveValue(uint random_seed, EffectSystem.UpdateInfo update_info, EffectSystem.Resources.Null res, EffectSystem.ControlParam p, PrimitiveUpdateInfo primitive_update_info, MathUtil.random random)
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

                p.rotate_.speed_.mac(p.rotate_.acceleration_, update_info.GetUpdateFrame());

                // The translation sample replaces the whole value; translate speed and
                // acceleration are neither read nor changed on this path.
                p.translate_.value_.set(res.Translate_Value_Curve().Value(ref tempVector, p.LifeRate(), random_seed, res.Translate_Value_Range()));

                p.rotate_.value_.mac(p.rotate_.speed_, update_info.GetUpdateFrame());
                // The generate-shape position is added after sampling, so the curve acts as an
                // offset from it: sample (0, 1, 0) with position (5, 0, 0) gives (5, 1, 0). The
                // value is overwritten each call, so this add does not build up over frames.
                p.translate_.value_.add(p.generate_shape_.position_);
            }
            /// <summary>
            /// Rotation by Newton dynamics, scale from its value curve, translation speed from its
            /// speed curve with the position integrated.
            /// </summary>
            private static void Update_NewtonDynamics_CurveValue_CurveSpeed(uint random_seed, EffectSystem.UpdateInfo update_info, EffectSystem.Resources.Null res, EffectSystem.ControlParam p, PrimitiveUpdateInfo primitive_update_info, MathUtil.random random)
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

                p.rotate_.speed_.mac(p.rotate_.acceleration_, update_info.GetUpdateFrame());

                // With GenerateShape_Basic_Normal the speed is built by mul from
                // generate_shape_.direction_ and the curve sample, so motion follows the spawn
                // direction. Otherwise the sample is the speed as it stands. In both branches the
                // speed is replaced each call, translate acceleration is not used, and only the
                // position accumulates.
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

                p.rotate_.value_.mac(p.rotate_.speed_, update_info.GetUpdateFrame());
            }
            /// <summary>
            /// Rotation by Newton dynamics, scale speed from its curve with the scale value
            /// integrated, translation left alone.
            /// </summary>
            private static void Update_NewtonDynamics_CurveSpeed_Constant(uint random_seed, EffectSystem.UpdateInfo update_info, EffectSystem.Resources.Null res, EffectSystem.ControlParam p, PrimitiveUpdateInfo primitive_update_info, MathUtil.random random)
            {
                // Only the scale speed is resampled, while the scale value persists and keeps
                // accumulating across updates.
                p.scale_.speed_.set(res.Scale_Speed_Curve().Value(ref tempVector, p.LifeRate(), random_seed, res.Scale_Speed_Range()));

                // Y and Z copy the X speed with no floor, so a negative speed can still shrink the
                // scale. Equal speeds keep the axes apart by whatever gap they started with, so
                // the scale stays uniform only if it started uniform.
                if (res.Scale_Basic_Square())
                {
                    p.scale_.speed_.Y = p.scale_.speed_.X;
                    p.scale_.speed_.Z = p.scale_.speed_.X;
                }

                p.rotate_.speed_.mac(p.rotate_.acceleration_, update_info.GetUpdateFrame());

                // The floor is applied to the integrated value, not the speed: value 0.2, speed
                // -0.1 and 3 frames give -0.1 before maximum0 runs.
                p.scale_.value_.mac(p.scale_.speed_, update_info.GetUpdateFrame());
                p.scale_.value_.maximum0();
                p.rotate_.value_.mac(p.rotate_.speed_, update_info.GetUpdateFrame());
            }
            /// <summary>
            /// Rotation and translation by Newton dynamics, scale speed from its curve with the
            /// scale value integrated.
            /// </summary>
            private static void Update_NewtonDynamics_CurveSpeed_NewtonDynamics(uint random_seed, EffectSystem.UpdateInfo update_info, EffectSystem.Resources.Null res, EffectSystem.ControlParam p, PrimitiveUpdateInfo primitive_update_info, MathUtil.random random)
            {
                p.scale_.speed_.set(res.Scale_Speed_Curve().Value(ref tempVector, p.LifeRate(), random_seed, res.Scale_Speed_Range()));

                if (res.Scale_Basic_Square())
                {
                    p.scale_.speed_.Y = p.scale_.speed_.X;
                    p.scale_.speed_.Z = p.scale_.speed_.X;
                }

                p.rotate_.speed_.mac(p.rotate_.acceleration_, update_info.GetUpdateFrame());

                // All three speeds are settled before any value is stepped, so each value step
                // uses this frame's speed.
                p.translate_.speed_.mac(p.translate_.acceleration_, update_info.GetUpdateFrame());

                p.scale_.value_.mac(p.scale_.speed_, update_info.GetUpdateFrame());
                p.scale_.value_.maximum0();
                p.rotate_.value_.mac(p.rotate_.speed_, update_info.GetUpdateFrame());
                p.translate_.value_.mac(p.translate_.speed_, update_info.GetUpdateFrame());
            }
            /// <summary>
            /// Rotation by Newton dynamics, scale speed from its curve and integrated, translation
            /// replaced by its value curve.
            /// </summary>
            private static void Update_NewtonDynamics_CurveSpeed_CurveValue(uint random_seed, EffectSystem.UpdateInfo update_info, EffectSystem.Resources.Null res, EffectSystem.ControlParam p, PrimitiveUpdateInfo primitive_update_info, MathUtil.random random)
            {
                p.scale_.speed_.set(res.Scale_Speed_Curve().Value(ref tempVector, p.LifeRate(), random_seed, res.Scale_Speed_Range()));

                if (res.Scale_Basic_Square())
                {
                    p.scale_.speed_.Y = p.scale_.speed_.X;
                    p.scale_.speed_.Z = p.scale_.speed_.X;
                }

                p.rotate_.speed_.mac(p.rotate_.acceleration_, update_info.GetUpdateFrame());

                // The translation sample sits between the scale speed sample and the integrations.
                // That order is safe because the scale speed was already taken out of tempVector
                // by set and the later steps make no curve call.
                p.translate_.value_.set(res.Translate_Value_Curve().Value(ref tempVector, p.LifeRate(), random_seed, res.Translate_Value_Range()));

                p.scale_.value_.mac(p.scale_.speed_, update_info.GetUpdateFrame());
                p.scale_.value_.maximum0();
                p.rotate_.value_.mac(p.rotate_.speed_, update_info.GetUpdateFrame());
                // The spawn position is added as the last step, after the translation value has
                // been replaced, which keeps the offset from piling up.
                p.translate_.value_.add(p.generate_shape_.position_);
            }
            /// <summary>
            /// Rotation by Newton dynamics, scale speed and translation speed both from their
            /// curves, with the scale value and position integrated.
            /// </summary>
            private static void Update_NewtonDynamics_CurveSpeed_CurveSpeed(uint random_seed, EffectSystem.UpdateInfo update_info, EffectSystem.Resources.Null res, EffectSystem.ControlParam p, PrimitiveUpdateInfo primitive_update_info, MathUtil.random random)
            {
                p.scale_.speed_.set(res.Scale_Speed_Curve().Value(ref tempVector, p.LifeRate(), random_seed, res.Scale_Speed_Range()));

                if (res.Scale_Basic_Square())
                {
                    p.scale_.speed_.Y = p.scale_.speed_.X;
                    p.scale_.speed_.Z = p.scale_.speed_.X;
                }

                p.rotate_.speed_.mac(p.rotate_.acceleration_, update_info.GetUpdateFrame());

                // The same direction-or-raw choice for translation speed as in the other
                // speed-curve paths, again with translate acceleration left unused.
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

                // The scale value is integrated and floored after translation, which has no effect
                // on translation because the two channels share no fields.
                p.scale_.value_.mac(p.scale_.speed_, update_info.GetUpdateFrame());
                p.scale_.value_.maximum0();
                p.rotate_.value_.mac(p.rotate_.speed_, update_info.GetUpdateFrame());
            }
            /// <summary>
            /// Rotation replaced by its value curve, with scale and translation left as they are.
            /// </summary>
            private static void Update_CurveValue_Constant_Constant(uint random_seed, EffectSystem.UpdateInfo update_info, EffectSystem.Resources.Null res, EffectSystem.ControlParam p, PrimitiveUpdateInfo primitive_update_info, MathUtil.random random)
            {
                // Three steps: the sample is stored in the rotation value, to_radian writes the
                // converted vector into the static radianV, and set copies it back. Skipping the
                // last step would leave the unconverted sample in place.
                p.rotate_.value_.set(res.Rotate_Value_Curve().Value(ref tempVector, p.LifeRate(), random_seed, res.Rotate_Value_Range()));
                p.rotate_.value_.to_radian(ref radianV);
                p.rotate_.value_.set(ref radianV);
            }
            /// <summary>
            /// Rotation from its value curve, scale left alone, translation by Newton dynamics.
            /// </summary>
            private static void Update_CurveValue_Constant_NewtonDynamics(uint random_seed, EffectSystem.UpdateInfo update_info, EffectSystem.Resources.Null res, EffectSystem.ControlParam p, PrimitiveUpdateInfo primitive_update_info, MathUtil.random random)
            {
                p.rotate_.value_.set(res.Rotate_Value_Curve().Value(ref tempVector, p.LifeRate(), random_seed, res.Rotate_Value_Range()));
                p.rotate_.value_.to_radian(ref radianV);
                p.rotate_.value_.set(ref radianV);

                // Translation speed is advanced before the position so the position step uses the
                // new speed; rotation needs no such order because it is fully replaced.
                p.translate_.speed_.mac(p.translate_.acceleration_, update_info.GetUpdateFrame());

                p.translate_.value_.mac(p.translate_.speed_, update_info.GetUpdateFrame());
            }
            /// <summary>
            /// Rotation and translation both replaced by value curves with the scale left alone.
            /// The frame count is not read, so the result depends only on p.LifeRate(), random_seed
            /// and the spawn position.
            /// </summary>
            private static void Update_CurveValue_Constant_CurveValue(uint random_seed, EffectSystem.UpdateInfo update_info, EffectSystem.Resources.Null res, EffectSystem.ControlParam p, PrimitiveUpdateInfo primitive_update_info, MathUtil.random random)
            {
                p.rotate_.value_.set(res.Rotate_Value_Curve().Value(ref tempVector, p.LifeRate(), random_seed, res.Rotate_Value_Range()));
                p.rotate_.value_.to_radian(ref radianV);
                p.rotate_.value_.set(ref radianV);

                p.translate_.value_.set(res.Translate_Value_Curve().Value(ref tempVector, p.LifeRate(), random_seed, res.Translate_Value_Range()));

                // Makes the translation curve an offset from generate_shape_.position_ rather than
                // an absolute position.
                p.translate_.value_.add(p.generate_shape_.position_);
            }
            /// <summary>
            /// Rotation from its value curve, scale left alone, translation speed from its curve
            /// with the position integrated by the frame count.
            /// </summary>
            private static void Update_CurveValue_Constant_CurveSpeed(uint random_seed, EffectSystem.UpdateInfo update_info, EffectSystem.Resources.Null res, EffectSystem.ControlParam p, PrimitiveUpdateInfo primitive_update_info, MathUtil.random random)
            {
                p.rotate_.value_.set(res.Rotate_Value_Curve().Value(ref tempVector, p.LifeRate(), random_seed, res.Rotate_Value_Range()));
                p.rotate_.value_.to_radian(ref radianV);
                p.rotate_.value_.set(ref radianV);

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
            /// Scale by Newton dynamics, rotation replaced by its value curve, translation left
            /// alone.
            /// </summary>
            private static void Update_CurveValue_NewtonDynamics_Const(uint random_seed, EffectSystem.UpdateInfo update_info, EffectSystem.Resources.Null res, EffectSystem.ControlParam p, PrimitiveUpdateInfo primitive_update_info, MathUtil.random random)
            {
                p.scale_.speed_.mac(p.scale_.acceleration_, update_info.GetUpdateFrame());

                p.rotate_.value_.set(res.Rotate_Value_Curve().Value(ref tempVector, p.LifeRate(), random_seed, res.Rotate_Value_Range()));
                p.rotate_.value_.to_radian(ref radianV);
                p.rotate_.value_.set(ref radianV);

                p.scale_.value_.mac(p.scale_.speed_, update_info.GetUpdateFrame());
                p.scale_.value_.maximum0();
            }
            /// <summary>
            /// Scale and translation by Newton dynamics, rotation from its value curve.
            /// </summary>
            private static void Update_CurveValue_NewtonDynamics_NewtonDynamics(uint random_seed, EffectSystem.UpdateInfo update_info, EffectSystem.Resources.Null res, EffectSystem.ControlParam p, PrimitiveUpdateInfo primitive_update_info, MathUtil.random random)
            {
                p.scale_.speed_.mac(p.scale_.acceleration_, update_info.GetUpdateFrame());

                p.rotate_.value_.set(res.Rotate_Value_Curve().Value(ref tempVector, p.LifeRate(), random_seed, res.Rotate_Value_Range()));
                p.rotate_.value_.to_radian(ref radianV);
                p.rotate_.value_.set(ref radianV);

                // Both speeds are updated here and both values further down, keeping speed ahead
                // of value for each Newton channel.
                p.translate_.speed_.mac(p.translate_.acceleration_, update_info.GetUpdateFrame());

                p.scale_.value_.mac(p.scale_.speed_, update_info.GetUpdateFrame());
                p.scale_.value_.maximum0();
                p.translate_.value_.mac(p.translate_.speed_, update_info.GetUpdateFrame());
            }
            /// <summary>
            /// Scale by Newton dynamics, rotation and translation replaced by their value curves.
            /// </summary>
            private static void Update_CurveValue_NewtonDynamics_CurveValue(uint random_seed, EffectSystem.UpdateInfo update_info, EffectSystem.Resources.Null res, EffectSystem.ControlParam p, PrimitiveUpdateInfo primitive_update_info, MathUtil.random random)
            {
                p.scale_.speed_.mac(p.scale_.acceleration_, update_info.GetUpdateFrame());

                p.rotate_.value_.set(res.Rotate_Value_Curve().Value(ref tempVector, p.LifeRate(), random_seed, res.Rotate_Value_Range()));
                p.rotate_.value_.to_radian(ref radianV);
                p.rotate_.value_.set(ref radianV);

                p.translate_.value_.set(res.Translate_Value_Curve().Value(ref tempVector, p.LifeRate(), random_seed, res.Translate_Value_Range()));

                p.scale_.value_.mac(p.scale_.speed_, update_info.GetUpdateFrame());
                p.scale_.value_.maximum0();
                // The spawn position is added after the curve sample replaced the translation
                // value, as in the other translation value-curve paths.
                p.translate_.value_.add(p.generate_shape_.position_);
            }
            /// <summary>
            /// Scale by Newton dynamics, rotation from its value curve, translation speed from its
            /// curve. The scale value is stepped last, after translation, which is safe because the
            /// channels are independent.
            /// </summary>
            private static void Update_CurveValue_NewtonDynamics_CurveSpeed(uint random_seed, EffectSystem.UpdateInfo update_info, EffectSystem.Resources.Null res, EffectSystem.ControlParam p, PrimitiveUpdateInfo primitive_update_info, MathUtil.random random)
            {
                p.scale_.speed_.mac(p.scale_.acceleration_, update_info.GetUpdateFrame());

                p.rotate_.value_.set(res.Rotate_Value_Curve().Value(ref tempVector, p.LifeRate(), random_seed, res.Rotate_Value_Range()));
                p.rotate_.value_.to_radian(ref radianV);
                p.rotate_.value_.set(ref radianV);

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

                p.scale_.value_.mac(p.scale_.speed_, update_info.GetUpdateFrame());
                p.scale_.value_.maximum0();
            }
            /// <summary>
            /// Scale and rotation replaced by their value curves with translation left alone; no
            /// frame count is read, so skipping updates gives the same scale and rotation as
            /// stepping through them.
            /// </summary>
            private static void Update_CurveValue_CurveValue_Const(uint random_seed, EffectSystem.UpdateInfo update_info, EffectSystem.Resources.Null res, EffectSystem.ControlParam p, PrimitiveUpdateInfo primitive_update_info, MathUtil.random random)
            {
                p.scale_.value_.set(res.Scale_Value_Curve().Value(ref tempVector, p.LifeRate(), random_seed, res.Scale_Value_Range()));

                // The same uniform scale handling as before, where only the X sample counts and it
                // is floored at zero before being copied to Y and Z.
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

                p.rotate_.value_.set(res.Rotate_Value_Curve().Value(ref tempVector, p.LifeRate(), random_seed, res.Rotate_Value_Range()));
                p.rotate_.value_.to_radian(ref radianV);
                p.rotate_.value_.set(ref radianV);
            }
            /// <summary>
            /// Scale and rotation from value curves, translation by Newton dynamics, which here is
            /// the only part that depends on the frame count.
            /// </summary>
            private static void Update_CurveValue_CurveValue_NewtonDynamics(uint random_seed, EffectSystem.UpdateInfo update_info, EffectSystem.Resources.Null res, EffectSystem.ControlParam p, PrimitiveUpdateInfo primitive_update_info, MathUtil.random random)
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

                p.rotate_.value_.set(res.Rotate_Value_Curve().Value(ref tempVector, p.LifeRate(), random_seed, res.Rotate_Value_Range()));
                p.rotate_.value_.to_radian(ref radianV);
                p.rotate_.value_.set(ref radianV);

                p.translate_.speed_.mac(p.translate_.acceleration_, update_info.GetUpdateFrame());

                p.translate_.value_.mac(p.translate_.speed_, update_info.GetUpdateFrame());
            }
            /// <summary>
            /// All three channels are replaced from their value curves, so the state is a pure
            /// function of p.LifeRate(), random_seed and generate_shape_.position_. There are three
            /// curve calls in a row, each consumed by set before the next.
            /// </summary>
            private static void Update_CurveValue_CurveValue_CurveValue(uint random_seed, EffectSystem.UpdateInfo update_info, EffectSystem.Resources.Null res, EffectSystem.ControlParam p, PrimitiveUpdateInfo primitive_update_info, MathUtil.random random)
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

                p.rotate_.value_.set(res.Rotate_Value_Curve().Value(ref tempVector, p.LifeRate(), random_seed, res.Rotate_Value_Range()));
                p.rotate_.value_.to_radian(ref radianV);
                p.rotate_.value_.set(ref radianV);

                p.translate_.value_.set(res.Translate_Value_Curve().Value(ref tempVector, p.LifeRate(), random_seed, res.Translate_Value_Range()));

                p.translate_.value_.add(p.generate_shape_.position_);
            }
            /// <summary>
            /// Scale and rotation from value curves, translation speed from its curve and
            /// integrated, so here only the position carries over between updates.
            /// </summary>
            private static void Update_CurveValue_CurveValue_CurveSpeed(uint random_seed, EffectSystem.UpdateInfo update_info, EffectSystem.Resources.Null res, EffectSystem.ControlParam p, PrimitiveUpdateInfo primitive_update_info, MathUtil.random random)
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

                p.rotate_.value_.set(res.Rotate_Value_Curve().Value(ref tempVector, p.LifeRate(), random_seed, res.Rotate_Value_Range()));
                p.rotate_.value_.to_radian(ref radianV);
                p.rotate_.value_.set(ref radianV);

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
            /// Scale speed from its curve and integrated, rotation replaced by its value curve,
            /// translation left alone.
            /// </summary>
            private static void Update_CurveValue_CurveSpeed_Constant(uint random_seed, EffectSystem.UpdateInfo update_info, EffectSystem.Resources.Null res, EffectSystem.ControlParam p, PrimitiveUpdateInfo primitive_update_info, MathUtil.random random)
            {
                p.scale_.speed_.set(res.Scale_Speed_Curve().Value(ref tempVector, p.LifeRate(), random_seed, res.Scale_Speed_Range()));

                if (res.Scale_Basic_Square())
                {
                    p.scale_.speed_.Y = p.scale_.speed_.X;
                    p.scale_.speed_.Z = p.scale_.speed_.X;
                }

                p.rotate_.value_.set(res.Rotate_Value_Curve().Value(ref tempVector, p.LifeRate(), random_seed, res.Rotate_Value_Range()));
                p.rotate_.value_.to_radian(ref radianV);
                p.rotate_.value_.set(ref radianV);

                // The scale value is integrated only after the rotation curve call; the scale
                // speed was already stored by set, so the reuse of tempVector does not affect it.
                p.scale_.value_.mac(p.scale_.speed_, update_info.GetUpdateFrame());
                p.scale_.value_.maximum0();
            }
            /// <summary>
            /// Scale speed from its curve, rotation from its value curve, translation by Newton
            /// dynamics.
            /// </summary>
            private static void Update_CurveValue_CurveSpeed_NewtonDynamics(uint random_seed, EffectSystem.UpdateInfo update_info, EffectSystem.Resources.Null res, EffectSystem.ControlParam p, PrimitiveUpdateInfo primitive_update_info, MathUtil.random random)
            {
                p.scale_.speed_.set(res.Scale_Speed_Curve().Value(ref tempVector, p.LifeRate(), random_seed, res.Scale_Speed_Range()));

                if (res.Scale_Basic_Square())
                {
                    p.scale_.speed_.Y = p.scale_.speed_.X;
                    p.scale_.speed_.Z = p.scale_.speed_.X;
                }

                p.rotate_.value_.set(res.Rotate_Value_Curve().Value(ref tempVector, p.LifeRate(), random_seed, res.Rotate_Value_Range()));
                p.rotate_.value_.to_radian(ref radianV);
                p.rotate_.value_.set(ref radianV);

                // The translation speed update must stay ahead of the position step, which comes
                // after the scale integration.
                p.translate_.speed_.mac(p.translate_.acceleration_, update_info.GetUpdateFrame());

                p.scale_.value_.mac(p.scale_.speed_, update_info.GetUpdateFrame());
                p.scale_.value_.maximum0();
                p.translate_.value_.mac(p.translate_.speed_, update_info.GetUpdateFrame());
            }
            /// <summary>
            /// Scale speed from its curve and integrated, rotation and translation replaced by
            /// their value curves.
            /// </summary>
            private static void Update_CurveValue_CurveSpeed_CurveValue(uint random_seed, EffectSystem.UpdateInfo update_info, EffectSystem.Resources.Null res, EffectSystem.ControlParam p, PrimitiveUpdateInfo primitive_update_info, MathUtil.random random)
            {
                p.scale_.speed_.set(res.Scale_Speed_Curve().Value(ref tempVector, p.LifeRate(), random_seed, res.Scale_Speed_Range()));

                if (res.Scale_Basic_Square())
                {
                    p.scale_.speed_.Y = p.scale_.speed_.X;
                    p.scale_.speed_.Z = p.scale_.speed_.X;
                }

                p.rotate_.value_.set(res.Rotate_Value_Curve().Value(ref tempVector, p.LifeRate(), random_seed, res.Rotate_Value_Range()));
                p.rotate_.value_.to_radian(ref radianV);
                p.rotate_.value_.set(ref radianV);

                p.translate_.value_.set(res.Translate_Value_Curve().Value(ref tempVector, p.LifeRate(), random_seed, res.Translate_Value_Range()));

                p.scale_.value_.mac(p.scale_.speed_, update_info.GetUpdateFrame());
                p.scale_.value_.maximum0();
                p.translate_.value_.add(p.generate_shape_.position_);
            }
            /// <summary>
            /// Scale speed and translation speed from their curves with both integrated, and
            /// rotation replaced by its value curve.
            /// </summary>
            private static void Update_CurveValue_CurveSpeed_CurveSpeed(uint random_seed, EffectSystem.UpdateInfo update_info, EffectSystem.Resources.Null res, EffectSystem.ControlParam p, PrimitiveUpdateInfo primitive_update_info, MathUtil.random random)
            {
                p.scale_.speed_.set(res.Scale_Speed_Curve().Value(ref tempVector, p.LifeRate(), random_seed, res.Scale_Speed_Range()));

                if (res.Scale_Basic_Square())
                {
                    p.scale_.speed_.Y = p.scale_.speed_.X;
                    p.scale_.speed_.Z = p.scale_.speed_.X;
                }

                p.rotate_.value_.set(res.Rotate_Value_Curve().Value(ref tempVector, p.LifeRate(), random_seed, res.Rotate_Value_Range()));
                p.rotate_.value_.to_radian(ref radianV);
                p.rotate_.value_.set(ref radianV);

                // This is the same direction-or-raw choice for translation speed; the scale
                // integration that follows is independent of it.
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

                p.scale_.value_.mac(p.scale_.speed_, update_info.GetUpdateFrame());
                p.scale_.value_.maximum0();
            }
            /// <summary>
            /// Rotation speed from its speed curve, converted with to_radian and integrated into
            /// the rotation value, with scale and translation left alone.
            /// </summary>
            private static void Update_CurveSpeed_Constant_Constant(uint random_seed, EffectSystem.UpdateInfo update_info, EffectSystem.Resources.Null res, EffectSystem.ControlParam p, PrimitiveUpdateInfo primitive_update_info, MathUtil.random random)
            {
                // The speed is resampled and converted every call, so the rotation value
                // accumulates converted speed times frames: a converted speed of 0.1 over 2 frames
                // adds 0.2.
                p.rotate_.speed_.set(res.Rotate_Speed_Curve().Value(ref tempVector, p.LifeRate(), random_seed, res.Rotate_Speed_Range()));
                p.rotate_.speed_.to_radian(ref radianV);
                p.rotate_.speed_.set(ref radianV);

                p.rotate_.value_.mac(p.rotate_.speed_, update_info.GetUpdateFrame());
            }
            /// <summary>
            /// Rotation speed from its curve, scale left alone, translation by Newton dynamics.
            /// </summary>
            private static void Update_CurveSpeed_Constant_NewtonDynamics(uint random_seed, EffectSystem.UpdateInfo update_info, EffectSystem.Resources.Null res, EffectSystem.ControlParam p, PrimitiveUpdateInfo primitive_update_info, MathUtil.random random)
            {
                p.rotate_.speed_.set(res.Rotate_Speed_Curve().Value(ref tempVector, p.LifeRate(), random_seed, res.Rotate_Speed_Range()));
                p.rotate_.speed_.to_radian(ref radianV);
                p.rotate_.speed_.set(ref radianV);

                p.translate_.speed_.mac(p.translate_.acceleration_, update_info.GetUpdateFrame());

                // Both values are stepped after both speeds are set, with the rotation speed from
                // this call's sample and the translation speed from this call's acceleration step.
                p.rotate_.value_.mac(p.rotate_.speed_, update_info.GetUpdateFrame());
                p.translate_.value_.mac(p.translate_.speed_, update_info.GetUpdateFrame());
            }
            /// <summary>
            /// Rotation speed from its curve and integrated, scale left alone, translation replaced
            /// by its value curve offset by the spawn position.
            /// </summary>
            private static void Update_CurveSpeed_Constant_CurveValue(uint random_seed, EffectSystem.UpdateInfo update_info, EffectSystem.Resources.Null res, EffectSystem.ControlParam p, PrimitiveUpdateInfo primitive_update_info, MathUtil.random random)
            {
                p.rotate_.speed_.set(res.Rotate_Speed_Curve().Value(ref tempVector, p.LifeRate(), random_seed, res.Rotate_Speed_Range()));
                p.rotate_.speed_.to_radian(ref radianV);
                p.rotate_.speed_.set(ref radianV);

                p.translate_.value_.set(res.Translate_Value_Curve().Value(ref tempVector, p.LifeRate(), random_seed, res.Translate_Value_Range()));

                p.rotate_.value_.mac(p.rotate_.speed_, update_info.GetUpdateFrame());
                p.translate_.value_.add(p.generate_shape_.position_);
            }
            /// <summary>
            /// Rotation speed and translation speed both from their curves, each integrated by the
            /// frame count, with the scale left alone.
            /// </summary>
            private static void Update_CurveSpeed_Constant_CurveSpeed(uint random_seed, EffectSystem.UpdateInfo update_info, EffectSystem.Resources.Null res, EffectSystem.ControlParam p, PrimitiveUpdateInfo primitive_update_info, MathUtil.random random)
            {
                p.rotate_.speed_.set(res.Rotate_Speed_Curve().Value(ref tempVector, p.LifeRate(), random_seed, res.Rotate_Speed_Range()));
                p.rotate_.speed_.to_radian(ref radianV);
                p.rotate_.speed_.set(ref radianV);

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

                // Rotation is integrated last, using the radian speed set at the top; the
                // translation curve call in between does not touch radianV.
                p.rotate_.value_.mac(p.rotate_.speed_, update_info.GetUpdateFrame());
            }
        }
    }
}
