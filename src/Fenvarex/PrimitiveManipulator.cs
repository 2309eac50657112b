/*
 * Sets up and animates the primitives of a stripe effect, then turns them into per-frame drive
 * data and vertices. A range of primitives is first initialized from a Resources.Stripe. Each
 * resource setting picks a policy implementation that seeds the primitive's scale, rotation, spawn
 * shape, translation, alpha, vertex colors and up to two texture layers. Each frame, Update
 * advances life and the animated components, writes the indices of active primitives into a shared
 * list and returns their count. SetDriveMatrix and MakeVertex then walk that compacted index list
 * to build parent matrices and push vertices. All methods are static and share the static
 * temporaries declared below, so calls overwrite each other's intermediate values.
 */
using System.Collections.Generic;

namespace Fenvarex
{
    public partial class EffectSystem
    {
        public partial class Primitives
        {
            public partial class stripe
            {
                /// <summary>
                /// Static helper that every stripe primitive operation goes through; it holds no
                /// per-effect state, so callers pass in the primitive list, the resource and the
                /// index ranges each time.
                /// </summary>
                public class PrimitiveManipulator
                {
                    /// <summary>
                    /// Update refills life_rate_ and random_seed_ for each active primitive just
                    /// before the curve-based policies read it, so its contents are only valid for
                    /// the primitive currently being processed.
                    /// </summary>
                    static PrimitiveUpdateInfo tempPrimitiveUpdateInfo = new PrimitiveUpdateInfo();//更新用の一時変数.
                    /// <summary>
                    /// Reset to a unit matrix for every node in SetDriveMatrix; it becomes the
                    /// parent matrix unless the generate-time rotate mode swaps in the packet's own
                    /// matrix.
                    /// </summary>
                    static MathUtil.matrix44 tempMatrix = new MathUtil.matrix44();//更新用の一時変数.
                    /// <summary>
                    /// Reset per node in SetDriveMatrix; it receives the parent scale that is
                    /// finally copied into the primitive.
                    /// </summary>
                    static MathUtil.vector3d tempVector0 = new MathUtil.vector3d();//更新用の一時変数.
                    /// <summary>
                    /// Receives a translation pulled out of a matrix, both for the parent
                    /// translation in SetDriveMatrix and for the camera position in
                    /// SetFacingSetting.
                    /// </summary>
                    static MathUtil.vector3d tempVector1 = new MathUtil.vector3d();//更新用の一時変数.

                    /// <summary>
                    /// Initializes prim[start] up to but not including prim[end]. Each component is
                    /// seeded by the policy chosen by the resource type. The order matters: spawn
                    /// shape runs before translation, which reads its position and direction, and
                    /// alpha runs before color, which receives p.alpha_. Any random draws happen in
                    /// this call order, so reordering the switches can shift the values each
                    /// component gets. An unexpected type value reaches ML_ASSERT(false) and that
                    /// component is left as it was.
                    /// </summary>
                    public static void Initialize(List<Primitives.stripe.Primitive> prim, int start, int end, Resources.Stripe res, MathUtil.random random, uint random_seed)
                    {
                        // Number of texture layers to set up. A value of 1 enables only
                        // texture_[0], 2 or more also enables texture_[1], and 0 or less skips
                        // texture setup entirely. Update computes the same count, so both must see
                        // the same draw type.
                        int texture_ref_count = TextureReferenceCount(res.Texture_Basic_TextureDrawType());
                        for (int i = start; i < end; i++)
                        {
                            Primitives.stripe.Primitive p = prim[i];
                            // Each primitive gets its own seed. Update later passes it to the
                            // curve policies and to the blend and color Prepare calls, which keeps
                            // each primitive's curve variation tied to this value for its whole
                            // life.
                            p.random_seed_ = SceneObjects.RootNodeBase.RandomSeed();
                            // Only random_seed_ is filled in; the local is handed to the
                            // curve-value and curve-speed initializers below.
                            PrimitiveInitializeInfo info;
                            info.random_seed_ = p.random_seed_;

                            // Runs before the component switches so the per-component policies
                            // write on top of the primitive's base state.
                            p.Initialize(res, random);

                            // The scale mode selects the policy. Constant takes only a value and
                            // range, NewtonDynamics adds speed and acceleration, and the two curve
                            // modes also receive info with the seed.
                            switch (res.Scale_Basic_ScaleType())
                            {
                                case ScaleTypeConst.ScaleTypeConst_Constant: policy.Implementations.MatrixScale_Constant.Initialize(ref p.scale_, random, false, res.Scale_Value_Initial(), res.Scale_Value_Range()); break;
                                case ScaleTypeConst.ScaleTypeConst_NewtonDynamics: policy.Implementations.MatrixScale_Newtondynamics.Initialize(ref p.scale_, random, false, res.Scale_Value_Initial(), res.Scale_Value_Range(), res.Scale_Speed_Initial(), res.Scale_Speed_Range(), res.Scale_Acceleration_Initial(), res.Scale_Acceleration_Range()); break;
                                case ScaleTypeConst.ScaleTypeConst_CurveValue: policy.Implementations.MatrixScale_CurveValue.Initialize(ref p.scale_, random, false, res.Scale_Value_Range(), res.Scale_Value_Curve(), info); break;
                                case ScaleTypeConst.ScaleTypeConst_CurveSpeed: policy.Implementations.MatrixScale_CurveSpeed.Initialize(ref p.scale_, random, false, res.Scale_Value_Initial(), res.Scale_Value_Range(), res.Scale_Speed_Range(), res.Scale_Speed_Curve(), info); break;
                                default: MathUtil.ML_ASSERT(false); break;
                            }
                            // Rotation follows the same four-way scheme as scale, using the
                            // Rotate_* resource values.
                            switch (res.Rotate_Basic_RotateType())
                            {
                                case RotateTypeConst.RotateTypeConst_Constant: policy.Implementations.MatrixRotate_Constant.Initialize(ref p.rotate_, random, res.Rotate_Value_Initial(), res.Rotate_Value_Range()); break;
                                case RotateTypeConst.RotateTypeConst_NewtonDynamics: policy.Implementations.MatrixRotate_Newtondynamics.Initialize(ref p.rotate_, random, res.Rotate_Value_Initial(), res.Rotate_Value_Range(), res.Rotate_Speed_Initial(), res.Rotate_Speed_Range(), res.Rotate_Acceleration_Initial(), res.Rotate_Acceleration_Range()); break;
                                case RotateTypeConst.RotateTypeConst_CurveValue: policy.Implementations.MatrixRotate_CurveValue.Initialize(ref p.rotate_, random, res.Rotate_Value_Range(), res.Rotate_Value_Curve(), info); break;
                                case RotateTypeConst.RotateTypeConst_CurveSpeed: policy.Implementations.MatrixRotate_CurveSpeed.Initialize(ref p.rotate_, random, res.Rotate_Value_Initial(), res.Rotate_Value_Range(), res.Rotate_Speed_Range(), res.Rotate_Speed_Curve(), info); break;
                                default: MathUtil.ML_ASSERT(false); break;
                            }
                            // The spawn shape must be set up before translation, because the
                            // translate initializers read generate_shape_.position_ and, for
                            // NewtonDynamics, generate_shape_.direction_.
                            switch (res.GenerateShape_Basic_GenerateShapeType())
                            {
                                case GenerateShapeTypeConst.GenerateShapeTypeConst_Point: policy.Implementations.GenerateShape_Point.Initialize(ref p.generate_shape_, random); break;
                                case GenerateShapeTypeConst.GenerateShapeTypeConst_Sphere: policy.Implementations.GenerateShape_Sphere.Initialize(ref p.generate_shape_, random, res.GenerateShape_Area_Inside(), res.GenerateShape_Area_Outside(), res.GenerateShape_HorizontalArea_StartAngle(), res.GenerateShape_HorizontalArea_EndAngle(), res.GenerateShape_VerticalArea_StartAngle(), res.GenerateShape_VerticalArea_EndAngle(), res.GenerateShape_Area_Slope()); break;
                                case GenerateShapeTypeConst.GenerateShapeTypeConst_Cylinder: policy.Implementations.GenerateShape_Cylinder.Initialize(ref p.generate_shape_, random, res.GenerateShape_Area_Inside(), res.GenerateShape_Area_Outside(), res.GenerateShape_HorizontalArea_StartAngle(), res.GenerateShape_HorizontalArea_EndAngle(), res.GenerateShape_Area_Slope()); break;
                                case GenerateShapeTypeConst.GenerateShapeTypeConst_Cube: policy.Implementations.GenerateShape_Cube.Initialize(ref p.generate_shape_, random, res.GenerateShape_Area_Inside(), res.GenerateShape_Area_Outside(), res.GenerateShape_Area_Slope()); break;
                                case GenerateShapeTypeConst.GenerateShapeTypeConst_Model: policy.Implementations.GenerateShape_Model.Initialize(ref p.generate_shape_, random, res.GenerateShape_Basic_ModelName(), res.GenerateShape_Area_Scale()); break;
                                default: MathUtil.ML_ASSERT(false); break;
                            }
                            // Every translate mode starts from the spawn position computed just
                            // above. NewtonDynamics also uses the shape's direction and the
                            // resource's GenerateShape normal setting to orient its motion.
                            switch (res.Translate_Basic_TranslateType())
                            {
                                case TranslateTypeConst.TranslateTypeConst_Constant: policy.Implementations.MatrixTranslate_Constant.Initialize(ref p.translate_, random, res.Translate_Value_Initial(), res.Translate_Value_Range(), p.generate_shape_.position_); break;
                                case TranslateTypeConst.TranslateTypeConst_NewtonDynamics: policy.Implementations.MatrixTranslate_Newtondynamics.Initialize(ref p.translate_, random, res.Translate_Value_Initial(), res.Translate_Value_Range(), res.Translate_Speed_Initial(), res.Translate_Speed_Range(), res.Translate_Acceleration_Initial(), res.Translate_Acceleration_Range(), p.generate_shape_.position_, p.generate_shape_.direction_, res.GenerateShape_Basic_Normal()); break;
                                case TranslateTypeConst.TranslateTypeConst_CurveValue: policy.Implementations.MatrixTranslate_CurveValue.Initialize(ref p.translate_, random, res.Translate_Value_Range(), res.Translate_Value_Curve(), info, p.generate_shape_.position_); break;
                                case TranslateTypeConst.TranslateTypeConst_CurveSpeed: policy.Implementations.MatrixTranslate_CurveSpeed.Initialize(ref p.translate_, random, res.Translate_Value_Initial(), res.Translate_Value_Range(), res.Translate_Speed_Range(), res.Translate_Speed_Curve(), info, p.generate_shape_.position_); break;
                                default: MathUtil.ML_ASSERT(false); break;
                            }
                            // Alpha is set up before color because both color policies take
                            // p.alpha_ as an input.
                            switch (res.Blend_Basic_BlendAlphaType())
                            {
                                case BlendAlphaTypeConst.BlendAlphaTypeConst_Constant: policy.Implementations.Blend_Constant.Initialize(ref p.alpha_, random, res.Blend_Basic_Alpha(), res.Blend_Basic_Range()); break;
                                case BlendAlphaTypeConst.BlendAlphaTypeConst_Curve: policy.Implementations.Blend_Curve.Initialize(ref p.alpha_, random, res.Blend_Basic_Range(), res.Blend_Basic_Curve()); break;
                                default: MathUtil.ML_ASSERT(false); break;
                            }
                            // Flat coloring: only the left-top vertex color is computed, and its
                            // value_ is copied into the right-top color. Other fields of
                            // color_right_top_ are not touched on this path.
                            if (res.Color_Basic_Flat())
                            {
                                switch (res.Color_Basic_ColorType())
                                {
                                    case ColorTypeConst.ColorTypeConst_Constant: policy.Implementations.Color_Constant.Initialize(ref p.color_left_top_, random, res.Color_VertexLeftTop_Value(), res.Color_VertexLeftTop_Range(), res.Color_VertexLeftTop_RandomChannelSync(), p.alpha_); break;
                                    case ColorTypeConst.ColorTypeConst_Curve: policy.Implementations.Color_Curve.Initialize(ref p.color_left_top_, random, res.Color_VertexLeftTop_Value(), res.Color_VertexLeftTop_Range(), p.alpha_); break;
                                    default: MathUtil.ML_ASSERT(false); break;
                                }
                                // Only value_ is copied, so both top vertices start with the same
                                // color.
                                p.color_right_top_.value_.set(p.color_left_top_.value_);
                            }
                            else
                            {
                                // Non-flat coloring initializes the left-top and right-top colors
                                // separately from their own value and range settings, left first.
                                switch (res.Color_Basic_ColorType())
                                {
                                    case ColorTypeConst.ColorTypeConst_Constant: policy.Implementations.Color_Constant.Initialize(ref p.color_left_top_, random, res.Color_VertexLeftTop_Value(), res.Color_VertexLeftTop_Range(), res.Color_VertexLeftTop_RandomChannelSync(), p.alpha_); policy.Implementations.Color_Constant.Initialize(ref p.color_right_top_, random, res.Color_VertexRightTop_Value(), res.Color_VertexRightTop_Range(), res.Color_VertexRightTop_RandomChannelSync(), p.alpha_); break;
                                    case ColorTypeConst.ColorTypeConst_Curve: policy.Implementations.Color_Curve.Initialize(ref p.color_left_top_, random, res.Color_VertexLeftTop_Value(), res.Color_VertexLeftTop_Range(), p.alpha_); policy.Implementations.Color_Curve.Initialize(ref p.color_right_top_, random, res.Color_VertexRightTop_Value(), res.Color_VertexRightTop_Range(), p.alpha_); break;
                                    default: MathUtil.ML_ASSERT(false); break;
                                }
                            }
                            // The first texture layer is allocated only when it is missing. A
                            // primitive that is initialized again keeps its TextureParam object
                            // and only has it re-seeded by the policy.
                            if (1 <= texture_ref_count)
                            {
                                if (null == p.texture_[0]) p.texture_[0] = new Primitives.TextureParam();
                                switch (res.Texture_Layer1_TextureAnimationType())
                                {
                                    case TextureAnimationTypeConst.TextureAnimationTypeConst_Nothing: policy.Implementations.Texture_Nothing.Initialize(ref p.texture_[0], random); break;
                                    case TextureAnimationTypeConst.TextureAnimationTypeConst_Crop: policy.Implementations.Texture_Crop.Initialize(ref p.texture_[0], random, res.Texture_Layer1_CropRandom(), res.Texture_Layer1_AnimationSpeed(), res.Texture_Layer1_TextureCropAnimationType()); break;
                                    case TextureAnimationTypeConst.TextureAnimationTypeConst_Scroll: policy.Implementations.Texture_Scroll.Initialize(ref p.texture_[0], random); break;
                                    case TextureAnimationTypeConst.TextureAnimationTypeConst_Pattern: policy.Implementations.Texture_Pattern.Initialize(ref p.texture_[0], random, res.Texture_Layer1_CropRandom(), res.Texture_Layer1_AnimationSpeed(), res.Texture_Layer1_Pattern()); break;
                                    case TextureAnimationTypeConst.TextureAnimationTypeConst_Transform: policy.Implementations.Texture_Transform.Initialize(ref p.texture_[0], random); break;
                                    default: MathUtil.ML_ASSERT(false); break;
                                }
                            }
                            // The second layer works like the first but reads the Layer2 settings
                            // and uses texture_[1].
                            if (2 <= texture_ref_count)
                            {
                                if (null == p.texture_[1]) p.texture_[1] = new Primitives.TextureParam();
                                switch (res.Texture_Layer2_TextureAnimationType())
                                {
                                    case TextureAnimationTypeConst.TextureAnimationTypeConst_Nothing: policy.Implementations.Texture_Nothing.Initialize(ref p.texture_[1], random); break;
                                    case TextureAnimationTypeConst.TextureAnimationTypeConst_Crop: policy.Implementations.Texture_Crop.Initialize(ref p.texture_[1], random, res.Texture_Layer2_CropRandom(), res.Texture_Layer2_AnimationSpeed(), res.Texture_Layer2_TextureCropAnimationType()); break;
                                    case TextureAnimationTypeConst.TextureAnimationTypeConst_Scroll: policy.Implementations.Texture_Scroll.Initialize(ref p.texture_[1], random); break;
                                    case TextureAnimationTypeConst.TextureAnimationTypeConst_Pattern: policy.Implementations.Texture_Pattern.Initialize(ref p.texture_[1], random, res.Texture_Layer2_CropRandom(), res.Texture_Layer2_AnimationSpeed(), res.Texture_Layer2_Pattern()); break;
                                    case TextureAnimationTypeConst.TextureAnimationTypeConst_Transform: policy.Implementations.Texture_Transform.Initialize(ref p.texture_[1], random); break;
                                    default: MathUtil.ML_ASSERT(false); break;
                                }
                            }
                            // Field state is cleared last, after every component of this primitive
                            // has been set.
                            p.field_info_.Reset();
                        }
                    }

                    /// <summary>
                    /// Builds the parent matrix and parent scale for each active primitive. Steps
                    /// run in a fixed order: rotation picks the base matrix, scale then rescales
                    /// its x, y and z rows, and translation finally overwrites its translation. The
                    /// results are copied into the primitive. Indices come from the first
                    /// active_node_count entries of active_node_index_array and index prim,
                    /// packet_array and parent_param in parallel.
                    /// </summary>
                    public static void SetDriveMatrix(List<Primitives.Packet> packet_array, List<Primitives.stripe.Primitive> prim, int active_node_count, List<int> active_node_index_array, Resources.Stripe res, List<Primitives.ParentParam> parent_param)
                    {
                        MathUtil.ML_STATIC_ASSERT(true);
                        MathUtil.ML_STATIC_ASSERT(true);
                        MathUtil.ML_STATIC_ASSERT(true);
                        MathUtil.ML_STATIC_ASSERT(true);
                        MathUtil.ML_STATIC_ASSERT(true);
                        MathUtil.ML_STATIC_ASSERT(true);
                        MathUtil.ML_STATIC_ASSERT(true);
                        MathUtil.ML_STATIC_ASSERT(true);
                        MathUtil.ML_STATIC_ASSERT(true);
                        MathUtil.ML_STATIC_ASSERT(true);
                        MathUtil.ML_STATIC_ASSERT(true);

                        // The three influence modes come from the resource and apply equally to
                        // all nodes, so they are read once outside the loop.
                        TranslateParentNodeInfluenceTypeConst translate_parent_node_influence = res.Basic_ParentNodeInfluence_TranslateParentNodeInfluenceType();
                        RotateParentNodeInfluenceTypeConst rotate_parent_node_influence = res.Basic_ParentNodeInfluence_RotateParentNodeInfluenceType();
                        ScaleParentNodeInfluenceTypeConst scale_parent_node_influence = res.Basic_ParentNodeInfluence_ScaleParentNodeInfluenceType();

                        for (int i = 0; i < active_node_count; ++i)
                        {
                            // The stored index is the position in prim and in the parallel packet
                            // and parent lists, as written by Update.
                            uint node_index = (uint)active_node_index_array[i];
                            Primitives.stripe.Primitive p = prim[(int)node_index];
                            Primitives.Packet d = packet_array[(int)node_index];
                            Primitives.ParentParam pp = parent_param[(int)node_index];

                            // Both temporaries are reset for every node, so nothing from the
                            // previous node carries into this one.
                            tempMatrix.set_unit();
                            tempVector0.set_unit();
                            MathUtil.matrix44 r = tempMatrix;
                            MathUtil.vector3d s = tempVector0;
                            // g is the parent's current hierarchy matrix and gsc the lengths of
                            // its rows, which is the parent's current scale on each axis.
                            MathUtil.matrix44 g = pp.Base().HierarchyMatrix();
                            MathUtil.vector3d gsc = pp.Base().HierarchyMatrixRowLength();

                            // Chooses the rotation base. Off uses identity, On uses the parent's
                            // current matrix, and OnGenerateTime uses the parent matrix the
                            // primitive stored when it was generated.
                            switch (rotate_parent_node_influence)
                            {
                                case RotateParentNodeInfluenceTypeConst.RotateParentNodeInfluenceTypeConst_Off:
                                    {
                                        r.set_unit();
                                    }
                                    break;
                                case RotateParentNodeInfluenceTypeConst.RotateParentNodeInfluenceTypeConst_On:
                                    {
                                        r.set(g);
                                    }
                                    break;
                                case RotateParentNodeInfluenceTypeConst.RotateParentNodeInfluenceTypeConst_OnGenerateTime:
                                    {
                                        // From here r refers to the packet's generate-time matrix,
                                        // so the scale and translate steps below write into that
                                        // packet field, not into tempMatrix.
                                        r = d.generate_time_hierarchy_parent_matrix_;
                                        r.set(p.GetGenerateTimeParentMatrix());
                                    }
                                    break;
                                default: MathUtil.ML_ASSERT(false); break;
                            }

                            // Adjusts the row lengths of the matrix picked above and sets s to the
                            // scale that is reported alongside it.
                            switch (scale_parent_node_influence)
                            {
                                // Off removes the parent's scale. If the parent rows already have
                                // unit length, the scale is simply forced to 1. Otherwise each row
                                // is normalized. In both cases s ends up as (1, 1, 1, 1).
                                case ScaleParentNodeInfluenceTypeConst.ScaleParentNodeInfluenceTypeConst_Off:
                                    {
                                        if (gsc.is_unit())
                                        {
                                            r.set_scale(1.0f, 1.0f, 1.0f);
                                        }
                                        else
                                        {
                                            r.normalize_row(ref s, MathUtil.matrix44.row.x);
                                            r.normalize_row(ref s, MathUtil.matrix44.row.y);
                                            r.normalize_row(ref s, MathUtil.matrix44.row.z);
                                        }
                                        s.set(1.0f, 1.0f, 1.0f, 1.0f);
                                    }
                                    break;
                                // On sets each row of r to the parent's current axis length. For
                                // example, gsc = (2, 1, 0.5) stretches x by 2, leaves y and halves
                                // z, and s then becomes gsc.
                                case ScaleParentNodeInfluenceTypeConst.ScaleParentNodeInfluenceTypeConst_On:
                                    {
                                        r.set_row_length(ref s, MathUtil.matrix44.row.x, gsc.X);
                                        r.set_row_length(ref s, MathUtil.matrix44.row.y, gsc.Y);
                                        r.set_row_length(ref s, MathUtil.matrix44.row.z, gsc.Z);
                                        s = gsc;
                                    }
                                    break;
                                // OnGenerateTime writes into the packet's generate-time row-length
                                // field. The rows are set to the scale the primitive stored at
                                // generation, and s ends up holding that same scale.
                                case ScaleParentNodeInfluenceTypeConst.ScaleParentNodeInfluenceTypeConst_OnGenerateTime:
                                    {
                                        s = d.generate_time_hierarchy_parent_matrix_row_length_;
                                        r.set_row_length(ref s, MathUtil.matrix44.row.x, p.GetGenerateTimeParentScale().X);
                                        r.set_row_length(ref s, MathUtil.matrix44.row.y, p.GetGenerateTimeParentScale().Y);
                                        r.set_row_length(ref s, MathUtil.matrix44.row.z, p.GetGenerateTimeParentScale().Z);
                                        s.set(p.GetGenerateTimeParentScale());
                                    }
                                    break;
                                default: MathUtil.ML_ASSERT(false); break;
                            }
                            // The translation comes from the parent's current matrix (On) or from
                            // the stored generate-time matrix (OnGenerateTime), and it replaces
                            // whatever translation r had. Only these two values are handled here.
                            // Any other value reaches the assertion and leaves r's translation as
                            // the rotate step set it.
                            switch (translate_parent_node_influence)
                            {
                                case TranslateParentNodeInfluenceTypeConst.TranslateParentNodeInfluenceTypeConst_On:
                                    {
                                        g.translate(ref tempVector1);
                                        r.set_translate(tempVector1);
                                    }
                                    break;
                                case TranslateParentNodeInfluenceTypeConst.TranslateParentNodeInfluenceTypeConst_OnGenerateTime:
                                    {
                                        p.GetGenerateTimeParentMatrix().translate(ref tempVector1);
                                        r.set_translate(tempVector1);
                                    }
                                    break;
                                default: MathUtil.ML_ASSERT(false); break;
                            }
                            // Both results are handed to the primitive only after all three steps,
                            // so the primitive sees a finished matrix and scale.
                            p.SetParentMatrixCopy(r);
                            p.SetParentScaleCopy(s);
                        }
                    }

                    /// <summary>
                    /// Advances prim[start] up to but not including prim[end] by one frame. Each
                    /// active primitive has its index written into active_node_index, starting at
                    /// offset_index, and the number written is returned. For example, with start =
                    /// 0, end = 4, offset_index = 10 and only primitives 1 and 3 active, it writes
                    /// 1 to slot 10 and 3 to slot 11 and returns 2. The list is written through its
                    /// indexer, so those slots must already exist.
                    /// </summary>
                    public static int Update(List<Primitives.stripe.Primitive> prim, int start, int end, List<int> active_node_index, int offset_index, UpdateInfo update_info, Resources.Stripe res, MathUtil.random random)
                    {
                        int texture_ref_count = TextureReferenceCount(res.Texture_Basic_TextureDrawType());
                        int prim_active_count = 0;
                        for (int i = start; i < end; i++)
                        {
                            Primitives.stripe.Primitive p = prim[i];
                            // Read before the life update, because life_.Update can change the
                            // primitive's frame state; this keeps the first-frame check tied to
                            // the state the primitive entered this frame with.
                            bool is_first_frame = p.IsFirstFrame();

                            // Life advances for every primitive in the range, active or not; only
                            // active ones are recorded and animated further.
                            p.life_.Update(update_info);
                            if (p.IsActive())
                            {
                                // Active primitives are packed one after another from
                                // offset_index, in the same order as prim.
                                active_node_index[offset_index + prim_active_count] = i;
                                uint seed = p.random_seed_;
                                // Loads the shared update info with this primitive's life rate and
                                // seed before any curve policy reads it below.
                                tempPrimitiveUpdateInfo.life_rate_ = p.LifeRate();
                                tempPrimitiveUpdateInfo.random_seed_ = seed;
                                // On a primitive's first frame, motion and texture animation are
                                // skipped, so it is drawn with the values Initialize gave it. From
                                // the next active frame they advance by update_info.
                                if (!is_first_frame)
                                {
                                    switch (res.Scale_Basic_ScaleType())
                                    {
                                        // Scale, rotation and translation use the same mode enums
                                        // as Initialize. The curve modes re-read their range and
                                        // curve each frame, together with the life rate and seed
                                        // in tempPrimitiveUpdateInfo.
                                        case ScaleTypeConst.ScaleTypeConst_Constant: policy.Implementations.MatrixScale_Constant.Update(ref p.scale_, update_info, false); break;
                                        case ScaleTypeConst.ScaleTypeConst_NewtonDynamics: policy.Implementations.MatrixScale_Newtondynamics.Update(ref p.scale_, update_info, false); break;
                                        case ScaleTypeConst.ScaleTypeConst_CurveValue: policy.Implementations.MatrixScale_CurveValue.Update(ref p.scale_, update_info, false, res.Scale_Value_Range(), res.Scale_Value_Curve(), tempPrimitiveUpdateInfo); break;
                                        case ScaleTypeConst.ScaleTypeConst_CurveSpeed: policy.Implementations.MatrixScale_CurveSpeed.Update(ref p.scale_, update_info, false, res.Scale_Speed_Range(), res.Scale_Speed_Curve(), tempPrimitiveUpdateInfo); break;
                                        default: MathUtil.ML_ASSERT(false); break;
                                    }
                                    switch (res.Rotate_Basic_RotateType())
                                    {
                                        case RotateTypeConst.RotateTypeConst_Constant: policy.Implementations.MatrixRotate_Constant.Update(ref p.rotate_, update_info); break;
                                        case RotateTypeConst.RotateTypeConst_NewtonDynamics: policy.Implementations.MatrixRotate_Newtondynamics.Update(ref p.rotate_, update_info); break;
                                        case RotateTypeConst.RotateTypeConst_CurveValue: policy.Implementations.MatrixRotate_CurveValue.Update(ref p.rotate_, update_info, res.Rotate_Value_Range(), res.Rotate_Value_Curve(), tempPrimitiveUpdateInfo); break;
                                        case RotateTypeConst.RotateTypeConst_CurveSpeed: policy.Implementations.MatrixRotate_CurveSpeed.Update(ref p.rotate_, update_info, res.Rotate_Speed_Range(), res.Rotate_Speed_Curve(), tempPrimitiveUpdateInfo); break;
                                        default: MathUtil.ML_ASSERT(false); break;
                                    }
                                    switch (res.Translate_Basic_TranslateType())
                                    {
                                        case TranslateTypeConst.TranslateTypeConst_Constant: policy.Implementations.MatrixTranslate_Constant.Update(ref p.translate_, update_info); break;
                                        case TranslateTypeConst.TranslateTypeConst_NewtonDynamics: policy.Implementations.MatrixTranslate_Newtondynamics.Update(ref p.translate_, update_info); break;
                                        case TranslateTypeConst.TranslateTypeConst_CurveValue: policy.Implementations.MatrixTranslate_CurveValue.Update(ref p.translate_, update_info, res.Translate_Value_Range(), res.Translate_Value_Curve(), tempPrimitiveUpdateInfo); break;
                                        case TranslateTypeConst.TranslateTypeConst_CurveSpeed: policy.Implementations.MatrixTranslate_CurveSpeed.Update(ref p.translate_, update_info, res.Translate_Speed_Range(), res.Translate_Speed_Curve(), tempPrimitiveUpdateInfo); break;
                                        default: MathUtil.ML_ASSERT(false); break;
                                    }
                                    // The texture layers rely on Initialize having allocated
                                    // texture_[0] and texture_[1] for the same texture reference
                                    // count. Crop and Pattern also receive the shared random
                                    // generator, and Scroll receives the V and H scroll speeds.
                                    if (1 <= texture_ref_count)
                                    {
                                        switch (res.Texture_Layer1_TextureAnimationType())
                                        {
                                            case TextureAnimationTypeConst.TextureAnimationTypeConst_Nothing: policy.Implementations.Texture_Nothing.Update(ref p.texture_[0], update_info); break;
                                            case TextureAnimationTypeConst.TextureAnimationTypeConst_Crop: policy.Implementations.Texture_Crop.Update(ref p.texture_[0], update_info, random, res.Texture_Layer1_CropRandom(), res.Texture_Layer1_AnimationSpeed(), res.Texture_Layer1_TextureCropAnimationType()); break;
                                            case TextureAnimationTypeConst.TextureAnimationTypeConst_Scroll: policy.Implementations.Texture_Scroll.Update(ref p.texture_[0], update_info, res.Texture_Layer1_VScrollSpeed(), res.Texture_Layer1_HScrollSpeed()); break;
                                            case TextureAnimationTypeConst.TextureAnimationTypeConst_Pattern: policy.Implementations.Texture_Pattern.Update(ref p.texture_[0], update_info, random, res.Texture_Layer1_CropRandom(), res.Texture_Layer1_AnimationSpeed(), res.Texture_Layer1_Pattern()); break;
                                            case TextureAnimationTypeConst.TextureAnimationTypeConst_Transform: policy.Implementations.Texture_Transform.Update(ref p.texture_[0], update_info); break;
                                            default: MathUtil.ML_ASSERT(false); break;
                                        }
                                    }
                                    if (2 <= texture_ref_count)
                                    {
                                        switch (res.Texture_Layer2_TextureAnimationType())
                                        {
                                            case TextureAnimationTypeConst.TextureAnimationTypeConst_Nothing: policy.Implementations.Texture_Nothing.Update(ref p.texture_[1], update_info); break;
                                            case TextureAnimationTypeConst.TextureAnimationTypeConst_Crop: policy.Implementations.Texture_Crop.Update(ref p.texture_[1], update_info, random, res.Texture_Layer2_CropRandom(), res.Texture_Layer2_AnimationSpeed(), res.Texture_Layer2_TextureCropAnimationType()); break;
                                            case TextureAnimationTypeConst.TextureAnimationTypeConst_Scroll: policy.Implementations.Texture_Scroll.Update(ref p.texture_[1], update_info, res.Texture_Layer2_VScrollSpeed(), res.Texture_Layer2_HScrollSpeed()); break;
                                            case TextureAnimationTypeConst.TextureAnimationTypeConst_Pattern: policy.Implementations.Texture_Pattern.Update(ref p.texture_[1], update_info, random, res.Texture_Layer2_CropRandom(), res.Texture_Layer2_AnimationSpeed(), res.Texture_Layer2_Pattern()); break;
                                            case TextureAnimationTypeConst.TextureAnimationTypeConst_Transform: policy.Implementations.Texture_Transform.Update(ref p.texture_[1], update_info); break;
                                            default: MathUtil.ML_ASSERT(false); break;
                                        }
                                    }
                                }
                                // Alpha and color are prepared on every active frame, the first
                                // one included, so a primitive is never drawn with unprepared
                                // colors. Constant alpha needs no work; Curve alpha is sampled at
                                // the current life rate with the primitive's seed.
                                switch (res.Blend_Basic_BlendAlphaType())
                                {
                                    case BlendAlphaTypeConst.BlendAlphaTypeConst_Constant: break;
                                    case BlendAlphaTypeConst.BlendAlphaTypeConst_Curve: policy.Implementations.Blend_Curve.Prepare(ref p.alpha_, res.Blend_Basic_Range(), res.Blend_Basic_Curve(), p.LifeRate(), seed); break;
                                    default: MathUtil.ML_ASSERT(false); break;
                                }
                                // Color comes after alpha because the color Prepare calls take
                                // p.alpha_. Flat mode prepares the left-top color and copies its
                                // value_ to the right top, as Initialize does.
                                if (res.Color_Basic_Flat())
                                {
                                    switch (res.Color_Basic_ColorType())
                                    {
                                        case ColorTypeConst.ColorTypeConst_Constant: policy.Implementations.Color_Constant.Prepare(ref p.color_left_top_, p.alpha_); break;
                                        case ColorTypeConst.ColorTypeConst_Curve: policy.Implementations.Color_Curve.Prepare(ref p.color_left_top_, res.Color_VertexLeftTop_Range(), res.Color_VertexLeftTop_Curve(), res.Color_VertexLeftTop_RandomChannelSync(), p.LifeRate(), seed, p.alpha_); break;
                                        default: MathUtil.ML_ASSERT(false); break;
                                    }
                                    p.color_right_top_.value_.set(p.color_left_top_.value_);
                                }
                                else
                                {
                                    // Non-flat mode prepares each top vertex from its own range,
                                    // curve and channel-sync settings, but with the same life
                                    // rate, seed and alpha.
                                    switch (res.Color_Basic_ColorType())
                                    {
                                        case ColorTypeConst.ColorTypeConst_Constant: policy.Implementations.Color_Constant.Prepare(ref p.color_left_top_, p.alpha_); policy.Implementations.Color_Constant.Prepare(ref p.color_right_top_, p.alpha_); break;
                                        case ColorTypeConst.ColorTypeConst_Curve: policy.Implementations.Color_Curve.Prepare(ref p.color_left_top_, res.Color_VertexLeftTop_Range(), res.Color_VertexLeftTop_Curve(), res.Color_VertexLeftTop_RandomChannelSync(), p.LifeRate(), seed, p.alpha_); policy.Implementations.Color_Curve.Prepare(ref p.color_right_top_, res.Color_VertexRightTop_Range(), res.Color_VertexRightTop_Curve(), res.Color_VertexRightTop_RandomChannelSync(), p.LifeRate(), seed, p.alpha_); break;
                                    default: MathUtil.ML_ASSERT(false); break;
                                    }
                                }
                                // Only counted after its index has been stored, so the count
                                // always equals the number of slots written from offset_index.
                                ++prim_active_count;
                            }
                        }
                        // The caller can add this count to offset_index to continue filling the
                        // same index list from the next range.
                        return prim_active_count;
                    }

                    /// <summary>
                    /// Pushes vertices for the active primitives into dst, then records each active
                    /// primitive's parent matrix as its previous position when a collision field is
                    /// attached. The position is recorded after the vertices are pushed, so the
                    /// recorded value is the one used for this frame's vertices.
                    /// </summary>
                    public static void MakeVertex(Drawing.Stripe dst, List<Primitives.stripe.Primitive> prim, int active_node_count, List<int> active_node_index_array, int index_begin, DrawInfo draw_info, PacketDrawInfo packet_draw_info, Resources.Stripe res, int vertex_offset, bool is_interchanged_bm2)
                    {
                        dst.PushRange(prim, active_node_count, active_node_index_array, index_begin, draw_info, packet_draw_info, res, vertex_offset, is_interchanged_bm2);

                        // Turns true if any direct child of the resource is a FieldCollision node.
                        // The scan does not stop at the first match, but the result is the same.
                        bool use_force_field = false;
                        List<fileformat.BinaryFormat.Base> child = res.ChildArray();
                        foreach (fileformat.BinaryFormat.Base it in child)
                        {
                            if (NodeTypeConst.NodeTypeConst_FieldCollision == it.NodeType)
                            {
                                use_force_field = true;
                            }
                        }

                        // Without a collision child, previous positions are not updated at all.
                        if (use_force_field)
                        {
                            for (int i = 0; i < active_node_count; ++i)
                            {
                                // Uses the same compacted index list that was passed to PushRange,
                                // so exactly the primitives that got vertices are updated.
                                uint node_index = (uint)active_node_index_array[i];
                                Primitives.stripe.Primitive p = prim[(int)node_index];

                                p.SetPreviousPosition(p.GetParentMatrix());
                            }
                        }
                    }

                    /// <summary>
                    /// Fills the packet draw info's facing position for Facing stripes. Other
                    /// stripe types have no case here and leave pdi unchanged.
                    /// </summary>
                    public static void SetFacingSetting(PacketDrawInfo pdi, DrawInfo draw_info, Resources.Stripe res)
                    {
                        switch (res.Detail_Basic_StripeType())
                        {
                            case StripeTypeConst.StripeTypeConst_Facing:
                                {
                                    switch (res.Detail_Basic_FacingType())
                                    {
                                        // Root needs no position here, so facing_position_ keeps
                                        // whatever value it already had.
                                        case FacingTypeConst.FacingTypeConst_Root:
                                            {
                                            }
                                            break;
                                        case FacingTypeConst.FacingTypeConst_Camera:
                                            {
                                                // The translation of the inverse view matrix is the
                                                // camera's world position, so Camera mode faces the
                                                // stripe toward the viewer.
                                                draw_info.InverseViewMatrix().translate(ref tempVector1);
                                                pdi.facing_position_.set(tempVector1);
                                            }
                                            break;
                                        case FacingTypeConst.FacingTypeConst_User:
                                            {
                                                // User mode takes the position supplied by the
                                                // caller through draw_info.
                                                pdi.facing_position_.set(draw_info.FacingPosition());
                                            }
                                            break;
                                        default: MathUtil.ML_ASSERT(false); break;
                                    }
                                }
                                break;
                        }
                    }
                }
            }
        }
    }
}
