/*
 * Holds the per-instance state of a model effect and the routine that sets up a range of instances
 * from resource data. Each Primitive keeps scale, rotation and translation parameters, a color,
 * one texture-scroll slot, a generation shape and field info. Its life queries go to a Life_Normal
 * that is forced active when the instance is initialized. PrimitiveManipulator.Initialize walks
 * [start, end) and gives each instance a fresh seed. For each property it then runs the policy
 * implementation named by the resource's type setting. The generation shape is set before
 * translation, and alpha before color, because the later steps read the earlier results.
 * SetPreviousPosition follows the world-space center from call to call to derive a movement
 * direction.
 */
using System.Collections.Generic;

namespace Fenvarex
{
    public partial class EffectSystem
    {
        public partial class Primitives
        {
            public unsafe partial class model
            {
                /// <summary>
                /// One model instance. alpha_ and random_seed_ are not declared here;
                /// PrimitiveManipulator.Initialize fills them for each instance.
                /// </summary>
                public class Primitive : BasePrimitive
                {
                    public policy.Life_Normal life_ = new EffectSystem.policy.Life_Normal();

                    public MatrixParam scale_ = new MatrixParam();
                    public MatrixParam rotate_ = new MatrixParam();
                    public MatrixParam translate_ = new MatrixParam();

                    public ColorParam color_center_ = new ColorParam();

                    /// <summary>
                    /// A one-element array, so that ModelTexture_Scroll.Initialize can receive the
                    /// slot by ref. The element starts out null and is created the first time the
                    /// instance is initialized.
                    /// </summary>
                    public ModelTextureParam[] texture_ = new ModelTextureParam[1];

                    /// <summary>
                    /// Set up before translation during initialization, because its position_ and
                    /// direction_ are inputs to the translation policies.
                    /// </summary>
                    public GenerateShape generate_shape_ = new GenerateShape();

                    /// <summary>
                    /// World-space center as of the last SetPreviousPosition call that saw a
                    /// change.
                    /// </summary>
                    public MathUtil.vector3d previous_position_ = new MathUtil.vector3d();
                    /// <summary>
                    /// Difference between the last two distinct centers recorded by
                    /// SetPreviousPosition. It stays unchanged while the center does not move.
                    /// </summary>
                    public MathUtil.vector3d directional_ = new MathUtil.vector3d();

                    /// <summary>
                    /// Reset on every initialization. It is passed to MakeCenterPosition when the
                    /// world-space center is computed.
                    /// </summary>
                    public EffectSystem.field.FieldInfo field_info_ = new EffectSystem.field.FieldInfo();

                    /// <summary>
                    /// life_ is rebuilt from the resource and then forced active, so the model
                    /// counts as active right after initialization. The stored previous position is
                    /// reset with set_unit.
                    /// </summary>
                    public void Initialize(Resources.Model res, MathUtil.random random)
                    {
                        life_.Initialize(res, random);
                        life_.ForceActive();
                        previous_position_.set_unit();
                    }

                    public bool IsActive()
                    {
                        return life_.IsActive();
                    }

                    public bool IsExpired()
                    {
                        return life_.IsExpired();
                    }

                    public float LifeRate()
                    {
                        return life_.LifeRate();
                    }

                    public bool IsFirstFrame()
                    {
                        return life_.IsFirstFrame();
                    }

                    /// <summary>
                    /// Returns the raw translation value. GetPreviousPosition and GetDirection
                    /// instead return the world-space values tracked by SetPreviousPosition.
                    /// </summary>
                    public MathUtil.vector3d GetTranslate()
                    {
                        return translate_.value_;
                    }

                    public MathUtil.vector3d GetPreviousPosition()
                    {
                        return previous_position_;
                    }

                    public MathUtil.vector3d GetDirection()
                    {
                        return directional_;
                    }

                    /// <summary>
                    /// Computes this model's world-space center from translate_, field_info_ and
                    /// the given matrix, using the scratch vector. Only when the center differs
                    /// from the stored position does it write the difference into directional_ and
                    /// store the new center. Example: stored (0,0,0) and new center (1,0,2) give a
                    /// direction that is the difference of the two, and (1,0,2) becomes the stored
                    /// center. A second call with the same matrix changes nothing, so a stationary
                    /// model keeps its last direction instead of getting zero.
                    /// </summary>
                    public void SetPreviousPosition(MathUtil.matrix44 matrix)
                    {
                        EffectSystem.Drawing.policy.MakeCenterPosition(ref ScratchVector, translate_, field_info_, matrix);

                        // Uses is_equal. When the center has not moved, both the direction and the
                        // stored position stay as they are.
                        if (ScratchVector.is_equal(previous_position_) == false)
                        {
                            directional_.sub(ScratchVector, previous_position_);
                            previous_position_.set(ScratchVector);
                        }
                    }

                }

                public partial class PrimitiveManipulator
                {
                    /// <summary>
                    /// Sets up prim[start..end-1] in place; end is exclusive, so start == end does
                    /// nothing. Each entry is rebuilt from res, which allows entries to be reused.
                    /// If a type setting is unknown, ML_ASSERT fires and that property is left as
                    /// it was.
                    /// </summary>
                    public static void Initialize(List<Primitive> prim, int start, int end, Resources.Model res, MathUtil.random random, uint random_seed)
                    {
                        for (int index = start; index < end; ++index)
                        {
                            Primitive p = prim[index];

                            // Each primitive gets its own seed. This makes the curve-based
                            // settings, which receive pii, differ between instances.
                            p.random_seed_ = EffectSystem.SceneObjects.RootNodeBase.RandomSeed();

                            // Carries the seed into the curve-based initializers below.
                            PrimitiveInitializeInfo pii;
                            pii.random_seed_ = p.random_seed_;

                            // Rebuilds and force-activates life_ before any property policy runs.
                            p.Initialize(res, random);

                            // Every scale variant receives Scale_Basic_Square. Constant takes the
                            // value and its range. NewtonDynamics also takes speed and
                            // acceleration, each with a range. CurveValue takes only the range,
                            // the curve and pii. CurveSpeed takes the initial value, its range,
                            // the speed range, the speed curve and pii.
                            switch (res.Scale_Basic_ScaleType())
                            {
                                case ScaleTypeConst.ScaleTypeConst_Constant:
                                    policy.Implementations.MatrixScale_Constant.Initialize(ref p.scale_, random
                                        , res.Scale_Basic_Square()
                                        , res.Scale_Value_Initial()
                                        , res.Scale_Value_Range()
                                        );
                                    break;
                                case ScaleTypeConst.ScaleTypeConst_NewtonDynamics:
                                    policy.Implementations.MatrixScale_Newtondynamics.Initialize(ref p.scale_, random
                                        , res.Scale_Basic_Square()
                                        , res.Scale_Value_Initial()
                                        , res.Scale_Value_Range()
                                        , res.Scale_Speed_Initial()
                                        , res.Scale_Speed_Range()
                                        , res.Scale_Acceleration_Initial()
                                        , res.Scale_Acceleration_Range()
                                        );
                                    break;
                                case ScaleTypeConst.ScaleTypeConst_CurveValue:
                                    policy.Implementations.MatrixScale_CurveValue.Initialize(ref p.scale_, random
                                        , res.Scale_Basic_Square()
                                        , res.Scale_Value_Range()
                                        , res.Scale_Value_Curve()
                                        , pii
                                        );
                                    break;
                                case ScaleTypeConst.ScaleTypeConst_CurveSpeed:
                                    policy.Implementations.MatrixScale_CurveSpeed.Initialize(ref p.scale_, random
                                        , res.Scale_Basic_Square()
                                        , res.Scale_Value_Initial()
                                        , res.Scale_Value_Range()
                                        , res.Scale_Speed_Range()
                                        , res.Scale_Speed_Curve()
                                        , pii
                                        );
                                    break;
                                default:
                                    MathUtil.ML_ASSERT(false);
                                    break;
                            }

                            // Rotation follows the same four variants as scale, without the square
                            // flag.
                            switch (res.Rotate_Basic_RotateType())
                            {
                                case RotateTypeConst.RotateTypeConst_Constant:
                                    policy.Implementations.MatrixRotate_Constant.Initialize(ref p.rotate_, random
                                        , res.Rotate_Value_Initial()
                                        , res.Rotate_Value_Range()
                                        );
                                    break;
                                case RotateTypeConst.RotateTypeConst_NewtonDynamics:
                                    policy.Implementations.MatrixRotate_Newtondynamics.Initialize(ref p.rotate_, random
                                        , res.Rotate_Value_Initial()
                                        , res.Rotate_Value_Range()
                                        , res.Rotate_Speed_Initial()
                                        , res.Rotate_Speed_Range()
                                        , res.Rotate_Acceleration_Initial()
                                        , res.Rotate_Acceleration_Range()
                                        );
                                    break;
                                case RotateTypeConst.RotateTypeConst_CurveValue:
                                    policy.Implementations.MatrixRotate_CurveValue.Initialize(ref p.rotate_, random
                                        , res.Rotate_Value_Range()
                                        , res.Rotate_Value_Curve()
                                        , pii
                                        );
                                    break;
                                case RotateTypeConst.RotateTypeConst_CurveSpeed:
                                    policy.Implementations.MatrixRotate_CurveSpeed.Initialize(ref p.rotate_, random
                                        , res.Rotate_Value_Initial()
                                        , res.Rotate_Value_Range()
                                        , res.Rotate_Speed_Range()
                                        , res.Rotate_Speed_Curve()
                                        , pii
                                        );
                                    break;
                                default:
                                    MathUtil.ML_ASSERT(false);
                                    break;
                            }

                            // Must run before the translation switch, because that switch reads
                            // the resulting position_ and direction_. Point reads no resource
                            // values. Sphere uses horizontal and vertical angle ranges, Cylinder
                            // only horizontal ones, Cube only inside, outside and slope, and Model
                            // a model name and a scale.
                            switch (res.GenerateShape_Basic_GenerateShapeType())
                            {
                                case GenerateShapeTypeConst.GenerateShapeTypeConst_Point:
                                    policy.Implementations.GenerateShape_Point.Initialize(ref p.generate_shape_, random
                                        );
                                    break;
                                case GenerateShapeTypeConst.GenerateShapeTypeConst_Sphere:
                                    policy.Implementations.GenerateShape_Sphere.Initialize(ref p.generate_shape_, random
                                        , res.GenerateShape_Area_Inside()
                                        , res.GenerateShape_Area_Outside()
                                        , res.GenerateShape_HorizontalArea_StartAngle()
                                        , res.GenerateShape_HorizontalArea_EndAngle()
                                        , res.GenerateShape_VerticalArea_StartAngle()
                                        , res.GenerateShape_VerticalArea_EndAngle()
                                        , res.GenerateShape_Area_Slope()
                                        );
                                    break;
                                case GenerateShapeTypeConst.GenerateShapeTypeConst_Cylinder:
                                    policy.Implementations.GenerateShape_Cylinder.Initialize(ref p.generate_shape_, random
                                        , res.GenerateShape_Area_Inside()
                                        , res.GenerateShape_Area_Outside()
                                        , res.GenerateShape_HorizontalArea_StartAngle()
                                        , res.GenerateShape_HorizontalArea_EndAngle()
                                        , res.GenerateShape_Area_Slope()
                                        );
                                    break;
                                case GenerateShapeTypeConst.GenerateShapeTypeConst_Cube:
                                    policy.Implementations.GenerateShape_Cube.Initialize(ref p.generate_shape_, random
                                        , res.GenerateShape_Area_Inside()
                                        , res.GenerateShape_Area_Outside()
                                        , res.GenerateShape_Area_Slope()
                                        );
                                    break;
                                case GenerateShapeTypeConst.GenerateShapeTypeConst_Model:
                                    policy.Implementations.GenerateShape_Model.Initialize(ref p.generate_shape_, random
                                        , res.GenerateShape_Basic_ModelName()
                                        , res.GenerateShape_Area_Scale()
                                        );
                                    break;
                                default:
                                    MathUtil.ML_ASSERT(false);
                                    break;
                            }
                            
                            // Every translation variant starts from generate_shape_.position_.
                            // NewtonDynamics also receives the shape's direction_ and the
                            // resource's normal setting.
                            switch (res.Translate_Basic_TranslateType())
                            {
                                case TranslateTypeConst.TranslateTypeConst_Constant:
                                    policy.Implementations.MatrixTranslate_Constant.Initialize(ref p.translate_, random
                                        , res.Translate_Value_Initial()
                                        , res.Translate_Value_Range()
                                        , p.generate_shape_.position_
                                        );
                                    break;
                                case TranslateTypeConst.TranslateTypeConst_NewtonDynamics:
                                    policy.Implementations.MatrixTranslate_Newtondynamics.Initialize(ref p.translate_, random
                                        , res.Translate_Value_Initial()
                                        , res.Translate_Value_Range()
                                        , res.Translate_Speed_Initial()
                                        , res.Translate_Speed_Range()
                                        , res.Translate_Acceleration_Initial()
                                        , res.Translate_Acceleration_Range()
                                        , p.generate_shape_.position_
                                        , p.generate_shape_.direction_
                                        , res.GenerateShape_Basic_Normal()
                                        );
                                    break;
                                case TranslateTypeConst.TranslateTypeConst_CurveValue:
                                    policy.Implementations.MatrixTranslate_CurveValue.Initialize(ref p.translate_, random
                                        , res.Translate_Value_Range()
                                        , res.Translate_Value_Curve()
                                        , pii
                                        , p.generate_shape_.position_
                                        );
                                    break;
                                case TranslateTypeConst.TranslateTypeConst_CurveSpeed:
                                    policy.Implementations.MatrixTranslate_CurveSpeed.Initialize(ref p.translate_, random
                                        , res.Translate_Value_Initial()
                                        , res.Translate_Value_Range()
                                        , res.Translate_Speed_Range()
                                        , res.Translate_Speed_Curve()
                                        , pii
                                        , p.generate_shape_.position_
                                        );
                                    break;
                                default:
                                    MathUtil.ML_ASSERT(false);
                                    break;
                            }

                            // Alpha is set here so that the color step below can take p.alpha_ as
                            // an input.
                            switch (res.Blend_Basic_BlendAlphaType())
                            {
                                case BlendAlphaTypeConst.BlendAlphaTypeConst_Constant:
                                    policy.Implementations.Blend_Constant.Initialize(ref p.alpha_, random
                                        , res.Blend_Basic_Alpha()
                                        , res.Blend_Basic_Range()
                                        );
                                    break;
                                case BlendAlphaTypeConst.BlendAlphaTypeConst_Curve:
                                    policy.Implementations.Blend_Curve.Initialize(ref p.alpha_, random
                                        , res.Blend_Basic_Range()
                                        , res.Blend_Basic_Curve()
                                        );
                                    break;
                                default:
                                    MathUtil.ML_ASSERT(false);
                                    break;
                            }

                            // Color_Constant also receives the random-channel-sync flag.
                            // Color_Curve receives only the value, the range and the alpha just
                            // computed.
                            switch (res.Color_Basic_ColorType())
                            {
                                case ColorTypeConst.ColorTypeConst_Constant:
                                    policy.Implementations.Color_Constant.Initialize(ref p.color_center_, random
                                        , res.Color_Center_Value()
                                        , res.Color_Center_Range()
                                        , res.Color_Center_RandomChannelSync()
                                        , p.alpha_
                                        );
                                    break;
                                case ColorTypeConst.ColorTypeConst_Curve:
                                    policy.Implementations.Color_Curve.Initialize(ref p.color_center_, random
                                        , res.Color_Center_Value()
                                        , res.Color_Center_Range()
                                        , p.alpha_
                                        );
                                    break;
                                default:
                                    MathUtil.ML_ASSERT(false);
                                    break;
                            }

                            // The texture slot object is created only once. Later initializations
                            // reuse it and hand it by ref to be refilled.
                            if (p.texture_[0] == null)
                            {
                                p.texture_[0] = new ModelTextureParam();
                            }
                            policy.Implementations.ModelTexture_Scroll.Initialize(ref p.texture_[0], random);
                            
                            // Cleared last, so field state from an earlier use of this primitive
                            // does not carry over.
                            p.field_info_.Reset();
                        }
                    }
                }
            }
        }
    }
}
