/*
 * Builds the parent transform that drives each effect primitive, and implements the gravity,
 * deceleration and goal force fields plus the wind field's setup. The three SetDriveMatrix
 * overloads each walk a slice of a primitive list. For each primitive they build a parent matrix
 * and a parent scale vector from a rotate mode, then a scale mode, then a translate mode, and
 * store both on the primitive. Each field type follows the same cycle: Initialize and Update pass
 * to policy implementations chosen by the resource's magnitude, direction, area or position type.
 * Prepare then adds that field's displacement into FieldInfo.position_. All of them share static
 * scratch vectors and matrices instead of allocating per call.
 */
namespace Fenvarex
{
    using System.Collections.Generic;

    public partial class EffectSystem
    {
        //===========================================================================
        //
        //	Primitives
        //
        //===========================================================================
        public partial class Primitives
        {
            //===========================================================================
            //
            //	Primitives::CommonPrimitiveManipulator
            //
            //===========================================================================
            public partial class CommonPrimitiveManipulator
            {
                /// <summary>
                /// Visits prim[start] up to prim[end - 1], so an empty range (start == end) does
                /// nothing. Each primitive starts from the packet's generate-time hierarchy matrix
                /// and row lengths. Three steps then edit that matrix in a fixed order: rotation,
                /// then scale, then translation. The result goes into the primitive's parent matrix
                /// and parent scale. parent_matrix and parent_scale are the parent's current
                /// values; the OnGenerateTime modes instead read what the primitive recorded when
                /// it was generated.
                /// </summary>
                public static void SetDriveMatrix(Packet packet, List<simpleparticle.Primitive> prim, int start, int end, TranslateParentNodeInfluenceTypeConst translate_type, RotateParentNodeInfluenceTypeConst rotate_type, ScaleParentNodeInfluenceTypeConst scale_type, MathUtil.matrix44 parent_matrix, MathUtil.vector3d parent_scale)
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

                    // The influence modes are read once into locals; the loop only reads them, so
                    // every primitive in the slice uses the same three modes.
                    TranslateParentNodeInfluenceTypeConst translate_type_ = translate_type;
                    RotateParentNodeInfluenceTypeConst rotate_type_ = rotate_type;
                    ScaleParentNodeInfluenceTypeConst scale_type_ = scale_type;

                    // end is exclusive. Both bounds must lie within prim, because prim[i] is
                    // indexed with no range check here.
                    for(int i=start; i<end; ++i)
                    {
                        simpleparticle.Primitive p = prim[i];

                        // Seeds the working matrix and row-length vector from the packet. The
                        // rotate and scale switches below may then overwrite them or edit them in
                        // place.
                        MathUtil.matrix44 prim_parent_mat = packet.generate_time_hierarchy_parent_matrix_;
                        MathUtil.vector3d prim_parent_row = packet.generate_time_hierarchy_parent_matrix_row_length_;

                        // Rotation runs first because set_unit and set replace the matrix
                        // contents. Running it after the scale or translate step would throw away
                        // that step's work.
                        switch(rotate_type_)
                        {
                            // Off ignores the parent's orientation entirely: the matrix becomes
                            // the identity, so the rows that the scale step adjusts are plain unit
                            // axes.
                            case RotateParentNodeInfluenceTypeConst.RotateParentNodeInfluenceTypeConst_Off:
                                prim_parent_mat.set_unit();
                                break;
                            // On follows the parent as it is now, so the primitive keeps turning
                            // with its parent after it has been emitted.
                            case RotateParentNodeInfluenceTypeConst.RotateParentNodeInfluenceTypeConst_On:
                                prim_parent_mat.set(parent_matrix);
                                break;
                            // OnGenerateTime uses the parent matrix that this primitive stored at
                            // its own generation, so its orientation is frozen at the moment of
                            // emission.
                            case RotateParentNodeInfluenceTypeConst.RotateParentNodeInfluenceTypeConst_OnGenerateTime:
                                prim_parent_mat.set(p.GetGenerateTimeParentMatrix());
                                break;
                            default:
                                MathUtil.ML_ASSERT(false);
                                break;
                        }

                        // Scale is applied by editing the lengths of the x, y and z rows of the
                        // matrix the rotate step left behind, so rotation must already be in
                        // place.
                        switch(scale_type_)
                        {
                            // Off removes the parent's scale from the matrix and reports a row
                            // length of one on every axis.
                            case ScaleParentNodeInfluenceTypeConst.ScaleParentNodeInfluenceTypeConst_Off:
                            {
                                // When the parent scale is unit, set_scale(1, 1, 1) is used
                                // directly. Otherwise each axis row is normalized, which keeps the
                                // row's direction and sets its length to 1. Example: a row of
                                // length 2 pointing along +y becomes (0, 1, 0).
                                if(parent_scale.is_unit())
                                {
                                    prim_parent_mat.set_scale(1.0f, 1.0f, 1.0f);
                                }
                                else
                                {
                                    prim_parent_mat.normalize_row(ref TempVector, MathUtil.matrix44.row.x);
                                    prim_parent_mat.normalize_row(ref TempVector, MathUtil.matrix44.row.y);
                                    prim_parent_mat.normalize_row(ref TempVector, MathUtil.matrix44.row.z);
                                }
                                // Whichever branch ran, the stored parent scale is reset to unit,
                                // so later code sees no inherited scale.
                                prim_parent_row.set_unit();
                                break;
                            }
                            // On sets each axis row to exactly the current parent scale component.
                            // Example: parent_scale (1, 3, 1) makes the y row length 3 and leaves
                            // x and z at length 1, keeping each row's direction.
                            case ScaleParentNodeInfluenceTypeConst.ScaleParentNodeInfluenceTypeConst_On:
                                prim_parent_mat.set_row_length(ref TempVector, MathUtil.matrix44.row.x, parent_scale.X);
                                prim_parent_mat.set_row_length(ref TempVector, MathUtil.matrix44.row.y, parent_scale.Y);
                                prim_parent_mat.set_row_length(ref TempVector, MathUtil.matrix44.row.z, parent_scale.Z);
                                // The row-length vector handed to the primitive matches the scale
                                // just written into the matrix.
                                prim_parent_row = parent_scale;
                                break;
                            // OnGenerateTime applies the scale the primitive recorded at
                            // generation, both to the matrix rows and to the stored row lengths,
                            // so later changes to the parent's scale do not reach it.
                            case ScaleParentNodeInfluenceTypeConst.ScaleParentNodeInfluenceTypeConst_OnGenerateTime:
                                prim_parent_mat.set_row_length(ref TempVector, MathUtil.matrix44.row.x, p.GetGenerateTimeParentScale().X);
                                prim_parent_mat.set_row_length(ref TempVector, MathUtil.matrix44.row.y, p.GetGenerateTimeParentScale().Y);
                                prim_parent_mat.set_row_length(ref TempVector, MathUtil.matrix44.row.z, p.GetGenerateTimeParentScale().Z);
                                prim_parent_row.set(p.GetGenerateTimeParentScale());
                                break;

                            default:
                                MathUtil.ML_ASSERT(false);
                                break;
                        }

                        // Translation is written last, into the matrix already shaped by the
                        // rotate and scale steps. Only On and OnGenerateTime set a translation
                        // here; any other value reaches the assertion and keeps whatever
                        // translation the earlier steps left.
                        switch(translate_type_)
                        {
                            // The current parent position is extracted into the shared TempVector
                            // and then copied into the working matrix's translation.
                            case TranslateParentNodeInfluenceTypeConst.TranslateParentNodeInfluenceTypeConst_On:
                                parent_matrix.translate(ref TempVector);
                                prim_parent_mat.set_translate(TempVector);
                                break;
                            // Uses the position from the parent matrix stored at this primitive's
                            // generation, so the primitive stays where its parent was when it was
                            // emitted.
                            case TranslateParentNodeInfluenceTypeConst.TranslateParentNodeInfluenceTypeConst_OnGenerateTime:
                                p.GetGenerateTimeParentMatrix().translate(ref TempVector);
                                prim_parent_mat.set_translate(TempVector);
                                break;
                            default:
                                MathUtil.ML_ASSERT(false);
                                break;
                        }

                        // The matrix and the row-length vector are written together so the
                        // primitive's parent transform and parent scale describe the same state.
                        p.SetParentMatrix(prim_parent_mat);
                        p.SetParentScale(prim_parent_row);
                    }
                }
                /// <summary>
                /// Same rotate, scale and translate construction as the simpleparticle overload,
                /// applied to model primitives in prim[start] up to prim[end - 1].
                /// </summary>
                public static void SetDriveMatrix(Packet packet, List<model.Primitive> prim, int start, int end, TranslateParentNodeInfluenceTypeConst translate_type, RotateParentNodeInfluenceTypeConst rotate_type, ScaleParentNodeInfluenceTypeConst scale_type, MathUtil.matrix44 parent_matrix, MathUtil.vector3d parent_scale)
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

                    TranslateParentNodeInfluenceTypeConst translate_type_ = translate_type;
                    RotateParentNodeInfluenceTypeConst rotate_type_ = rotate_type;
                    ScaleParentNodeInfluenceTypeConst scale_type_ = scale_type;

                    // end is exclusive, and both bounds must be valid indexes into prim.
                    for(int i=start; i<end; ++i)
                    {
                        model.Primitive p = prim[i];

                        MathUtil.matrix44 prim_parent_mat = packet.generate_time_hierarchy_parent_matrix_;
                        MathUtil.vector3d prim_parent_row = packet.generate_time_hierarchy_parent_matrix_row_length_;

                        // Rotation first, because set_unit and set replace the matrix that the
                        // scale and translate steps then edit.
                        switch(rotate_type_)
                        {
                            case RotateParentNodeInfluenceTypeConst.RotateParentNodeInfluenceTypeConst_Off:
                                prim_parent_mat.set_unit();
                                break;
                            case RotateParentNodeInfluenceTypeConst.RotateParentNodeInfluenceTypeConst_On:
                                prim_parent_mat.set(parent_matrix);
                                break;
                            case RotateParentNodeInfluenceTypeConst.RotateParentNodeInfluenceTypeConst_OnGenerateTime:
                                prim_parent_mat.set(p.GetGenerateTimeParentMatrix());
                                break;
                            default:
                                MathUtil.ML_ASSERT(false);
                                break;
                        }

                        // Off normalizes or unit-scales the rows and reports unit row lengths. On
                        // and OnGenerateTime set the row lengths to the current or generation-time
                        // parent scale.
                        switch(scale_type_)
                        {
                            case ScaleParentNodeInfluenceTypeConst.ScaleParentNodeInfluenceTypeConst_Off:
                            {
                                if(parent_scale.is_unit())
                                {
                                    prim_parent_mat.set_scale(1.0f, 1.0f, 1.0f);
                                }
                                else
                                {
                                    prim_parent_mat.normalize_row(ref TempVector, MathUtil.matrix44.row.x);
                                    prim_parent_mat.normalize_row(ref TempVector, MathUtil.matrix44.row.y);
                                    prim_parent_mat.normalize_row(ref TempVector, MathUtil.matrix44.row.z);
                                }
                                prim_parent_row.set_unit();
                                break;
                            }
                            case ScaleParentNodeInfluenceTypeConst.ScaleParentNodeInfluenceTypeConst_On:
                                prim_parent_mat.set_row_length(ref TempVector, MathUtil.matrix44.row.x, parent_scale.X);
                                prim_parent_mat.set_row_length(ref TempVector, MathUtil.matrix44.row.y, parent_scale.Y);
                                prim_parent_mat.set_row_length(ref TempVector, MathUtil.matrix44.row.z, parent_scale.Z);
                                prim_parent_row = parent_scale;
                                break;
                            case ScaleParentNodeInfluenceTypeConst.ScaleParentNodeInfluenceTypeConst_OnGenerateTime:
                                prim_parent_mat.set_row_length(ref TempVector, MathUtil.matrix44.row.x, p.GetGenerateTimeParentScale().X);
                                prim_parent_mat.set_row_length(ref TempVector, MathUtil.matrix44.row.y, p.GetGenerateTimeParentScale().Y);
                                prim_parent_mat.set_row_length(ref TempVector, MathUtil.matrix44.row.z, p.GetGenerateTimeParentScale().Z);
                                prim_parent_row.set(p.GetGenerateTimeParentScale());
                                break;

                            default:
                                MathUtil.ML_ASSERT(false);
                                break;
                        }

                        // Only On and OnGenerateTime write a translation: from the current parent
                        // matrix or from the parent matrix stored at generation.
                        switch(translate_type_)
                        {
                            case TranslateParentNodeInfluenceTypeConst.TranslateParentNodeInfluenceTypeConst_On:
                                parent_matrix.translate(ref TempVector);
                                prim_parent_mat.set_translate(TempVector);
                                break;
                            case TranslateParentNodeInfluenceTypeConst.TranslateParentNodeInfluenceTypeConst_OnGenerateTime:
                                p.GetGenerateTimeParentMatrix().translate(ref TempVector);
                                prim_parent_mat.set_translate(TempVector);
                                break;
                            default:
                                MathUtil.ML_ASSERT(false);
                                break;
                        }
                        // Stores the finished matrix and its matching row lengths on the model
                        // primitive.
                        p.SetParentMatrix(prim_parent_mat);
                        p.SetParentScale(prim_parent_row);
                    }
                }
                /// <summary>
                /// Same construction again for stripe primitives. Rotation mode picks identity, the
                /// current parent or the generation-time parent. Scale mode picks unit, the current
                /// parent scale or the generation-time scale. Translation comes from the current or
                /// generation-time parent position.
                /// </summary>
                public static void SetDriveMatrix(Packet packet, List<stripe.Primitive> prim, int start, int end, TranslateParentNodeInfluenceTypeConst translate_type, RotateParentNodeInfluenceTypeConst rotate_type, ScaleParentNodeInfluenceTypeConst scale_type, MathUtil.matrix44 parent_matrix, MathUtil.vector3d parent_scale)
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

                    TranslateParentNodeInfluenceTypeConst translate_type_ = translate_type;
                    RotateParentNodeInfluenceTypeConst rotate_type_ = rotate_type;
                    ScaleParentNodeInfluenceTypeConst scale_type_ = scale_type;

                    // Processes prim[start] up to prim[end - 1]; start == end leaves every stripe
                    // untouched.
                    for(int i=start; i<end; ++i)
                    {
                        stripe.Primitive p = prim[i];

                        MathUtil.matrix44 prim_parent_mat = packet.generate_time_hierarchy_parent_matrix_;
                        MathUtil.vector3d prim_parent_row = packet.generate_time_hierarchy_parent_matrix_row_length_;

                        switch(rotate_type_)
                        {
                            case RotateParentNodeInfluenceTypeConst.RotateParentNodeInfluenceTypeConst_Off:
                                prim_parent_mat.set_unit();
                                break;
                            case RotateParentNodeInfluenceTypeConst.RotateParentNodeInfluenceTypeConst_On:
                                prim_parent_mat.set(parent_matrix);
                                break;
                            case RotateParentNodeInfluenceTypeConst.RotateParentNodeInfluenceTypeConst_OnGenerateTime:
                                prim_parent_mat.set(p.GetGenerateTimeParentMatrix());
                                break;
                            default:
                                MathUtil.ML_ASSERT(false);
                                break;
                        }

                        // The scale edits act on the rows of the matrix chosen by the rotate
                        // switch, so the two switches must stay in this order.
                        switch(scale_type_)
                        {
                            case ScaleParentNodeInfluenceTypeConst.ScaleParentNodeInfluenceTypeConst_Off:
                            {
                                if(parent_scale.is_unit())
                                {
                                    prim_parent_mat.set_scale(1.0f, 1.0f, 1.0f);
                                }
                                else
                                {
                                    prim_parent_mat.normalize_row(ref TempVector, MathUtil.matrix44.row.x);
                                    prim_parent_mat.normalize_row(ref TempVector, MathUtil.matrix44.row.y);
                                    prim_parent_mat.normalize_row(ref TempVector, MathUtil.matrix44.row.z);
                                }
                                prim_parent_row.set_unit();
                                break;
                            }
                            case ScaleParentNodeInfluenceTypeConst.ScaleParentNodeInfluenceTypeConst_On:
                                prim_parent_mat.set_row_length(ref TempVector, MathUtil.matrix44.row.x, parent_scale.X);
                                prim_parent_mat.set_row_length(ref TempVector, MathUtil.matrix44.row.y, parent_scale.Y);
                                prim_parent_mat.set_row_length(ref TempVector, MathUtil.matrix44.row.z, parent_scale.Z);
                                prim_parent_row = parent_scale;
                                break;
                            case ScaleParentNodeInfluenceTypeConst.ScaleParentNodeInfluenceTypeConst_OnGenerateTime:
                                prim_parent_mat.set_row_length(ref TempVector, MathUtil.matrix44.row.x, p.GetGenerateTimeParentScale().X);
                                prim_parent_mat.set_row_length(ref TempVector, MathUtil.matrix44.row.y, p.GetGenerateTimeParentScale().Y);
                                prim_parent_mat.set_row_length(ref TempVector, MathUtil.matrix44.row.z, p.GetGenerateTimeParentScale().Z);
                                prim_parent_row.set(p.GetGenerateTimeParentScale());
                                break;

                            default:
                                MathUtil.ML_ASSERT(false);
                                break;
                        }

                        // Translation is set last so the row-length edits above do not interact
                        // with it.
                        switch(translate_type_)
                        {
                            case TranslateParentNodeInfluenceTypeConst.TranslateParentNodeInfluenceTypeConst_On:
                                parent_matrix.translate(ref TempVector);
                                prim_parent_mat.set_translate(TempVector);
                                break;
                            case TranslateParentNodeInfluenceTypeConst.TranslateParentNodeInfluenceTypeConst_OnGenerateTime:
                                p.GetGenerateTimeParentMatrix().translate(ref TempVector);
                                prim_parent_mat.set_translate(TempVector);
                                break;
                            default:
                                MathUtil.ML_ASSERT(false);
                                break;
                        }
                        // The matrix and the row lengths are handed over as a pair for each
                        // stripe.
                        p.SetParentMatrix(prim_parent_mat);
                        p.SetParentScale(prim_parent_row);
                    }
                }

                /// <summary>
                /// Static scratch matrix shared by every caller of this class.
                /// </summary>
                static MathUtil.matrix44 TempMatrix = new MathUtil.matrix44();
                /// <summary>
                /// Static scratch vector shared by all three overloads. It is passed by ref to the
                /// row helpers and carries the extracted translation from translate() to
                /// set_translate(), so its contents only matter between those paired calls.
                /// </summary>
                static MathUtil.vector3d TempVector = new MathUtil.vector3d();
            }
        }

        //===========================================================================
        //
        //	field
        //
        //===========================================================================
        public partial class field
        {
            //===========================================================================
            //
            //	field::gravity
            //
            //===========================================================================
            public class gravity
            {
                //===========================================================================
                //
                //	field::gravity::Field
                //
                //===========================================================================
                public class Field : Base
                {
                    /// <summary>
                    /// Field strength. It is set by the chosen magnitude policy and multiplied into
                    /// the direction in Prepare.
                    /// </summary>
                    public float magnitude_ = 0.0f;
                    /// <summary>
                    /// Speed value. It is public so the policy implementations can write it.
                    /// </summary>
                    public float speed_ = 0.0f;
                    /// <summary>
                    /// Pull direction. It is set by the chosen direction policy and scaled by
                    /// magnitude_ in Prepare.
                    /// </summary>
                    public MathUtil.vector3d direction_ = new MathUtil.vector3d();

                    /// <summary>
                    /// Expects a gravity resource; the cast below fails for any other node type. It
                    /// picks one magnitude policy and one direction policy from the resource's
                    /// types. An unrecognized type skips that policy silently, leaving the field's
                    /// zero-initialized value.
                    /// </summary>
                    public void Initialize(fileformat.BinaryFormat.Base res_b, MathUtil.random random)
                    {
                        // The node-type assertion guards the cast on the next line, which would
                        // throw if given another field's resource.
                        MathUtil.ML_ASSERT(res_b.NodeType == NodeTypeConst.NodeTypeConst_FieldGravity);
                        fileformat.BinaryFormat.EffectField_Gravity gravity = (fileformat.BinaryFormat.EffectField_Gravity)res_b;
                        switch(gravity.Field_Magnitude_FieldMagnitudeType())
                        {
                            case FieldMagnitudeTypeConst.FieldMagnitudeTypeConst_Constant:
                                policy.Implementations.Gravity_Magnitude_Constant.Initialize(this, gravity, random);
                                break;
                            case FieldMagnitudeTypeConst.FieldMagnitudeTypeConst_Curve:
                                policy.Implementations.Gravity_Magnitude_Curve.Initialize(this, gravity, random);
                                break;
                            default:
                                break;
                        }

                        // The direction policy runs after the magnitude policy, and the two set
                        // different members.
                        switch(gravity.Field_Direction_FieldDirectionType())
                        {
                            case FieldDirectionTypeConst.FieldDirectionTypeConst_Constant:
                                policy.Implementations.Gravity_Direction_Constant.Initialize(this, gravity, random);
                                break;
                            case FieldDirectionTypeConst.FieldDirectionTypeConst_Curve:
                                policy.Implementations.Gravity_Direction_Curve.Initialize(this, gravity, random);
                                break;
                            default:
                                break;
                        }
                    }

                    /// <summary>
                    /// Per-frame refresh of magnitude and direction. The curve policies also
                    /// receive the primitive update info, while the constant ones get only the
                    /// update info. An unrecognized type leaves the previous value in place.
                    /// </summary>
                    public void Update(UpdateInfo update_info, fileformat.BinaryFormat.Base res_b, PrimitiveUpdateInfo pui)
                    {
                        MathUtil.ML_ASSERT(res_b.NodeType == NodeTypeConst.NodeTypeConst_FieldGravity);
                        fileformat.BinaryFormat.EffectField_Gravity gravity = (fileformat.BinaryFormat.EffectField_Gravity)res_b;
                        switch(gravity.Field_Magnitude_FieldMagnitudeType())
                        {
                            case FieldMagnitudeTypeConst.FieldMagnitudeTypeConst_Constant:
                                policy.Implementations.Gravity_Magnitude_Constant.Update(this, gravity, update_info);
                                break;
                            case FieldMagnitudeTypeConst.FieldMagnitudeTypeConst_Curve:
                                policy.Implementations.Gravity_Magnitude_Curve.Update(this, gravity, update_info, pui);
                                break;
                            default:
                                break;
                        }
                        // This switch has no default, so an unknown direction type simply does
                        // nothing.
                        switch(gravity.Field_Direction_FieldDirectionType())
                        {
                            case FieldDirectionTypeConst.FieldDirectionTypeConst_Constant:
                                policy.Implementations.Gravity_Direction_Constant.Update(this, gravity, update_info);
                                break;
                            case FieldDirectionTypeConst.FieldDirectionTypeConst_Curve:
                                policy.Implementations.Gravity_Direction_Curve.Update(this, gravity, update_info, pui);
                                break;
                        }
                    }


                    /// <summary>
                    /// Static scratch shared across all gravity fields: TempVector receives the
                    /// parent row lengths and ScaledDirection holds the displacement.
                    /// </summary>
                    static MathUtil.vector3d TempVector = new MathUtil.vector3d();
                    static MathUtil.vector3d ScaledDirection = new MathUtil.vector3d();
                    /// <summary>
                    /// Adds a gravity step to field_info.position_, scaled by the parent's row
                    /// lengths so the pull grows with the parent's scale. It returns with nothing
                    /// changed when the resource is disabled. Example: direction_ (0, -1, 0),
                    /// magnitude_ 0.5 and a parent scale of 2 on every axis add (0, -1, 0).
                    /// </summary>
                    public void Prepare(ref FieldInfo field_info, fileformat.BinaryFormat.Base res_b, UpdateInfo update_info, SceneObjects.RootNodeBase root, MathUtil.matrix44 parent_matrix, Primitives.MatrixParam translate, float scale, float life_rate, MathUtil.vector3d prev_position)
                    {
                        MathUtil.ML_ASSERT(res_b.NodeType == NodeTypeConst.NodeTypeConst_FieldGravity);
                        fileformat.BinaryFormat.EffectField_Gravity gravity = (fileformat.BinaryFormat.EffectField_Gravity)res_b;

                        // A disabled resource leaves field_info untouched.
                        if(gravity.Basic_Meta_Enable() == false)
                        {
                        }
                        else
                        {
                            // row is the length of each of the parent matrix's axis rows, which is
                            // the parent's scale per axis.
                            MathUtil.vector3d row = parent_matrix.row_length(ref TempVector);
                            // The direction times the scalar magnitude gives the unscaled
                            // displacement.
                            ScaledDirection.mul(direction_, magnitude_);
                            ScaledDirection.mul(row);
                            // The displacement is added to whatever the other fields have already
                            // accumulated in position_; it does not replace it.
                            field_info.position_.add(ScaledDirection);
                        }
                    }


                    /// <summary>
                    /// Passes a resource swap to both direction policies, each given the new and
                    /// the old resource, whatever direction type the new resource uses. No
                    /// magnitude policy is called here.
                    /// </summary>
                    public void SwitchResource(fileformat.BinaryFormat.Base res_b, fileformat.BinaryFormat.Base old_res_b, MathUtil.random random)
                    {
                        MathUtil.ML_ASSERT(res_b.NodeType == NodeTypeConst.NodeTypeConst_FieldGravity);
                        fileformat.BinaryFormat.EffectField_Gravity gravity = (fileformat.BinaryFormat.EffectField_Gravity)res_b;
                        fileformat.BinaryFormat.EffectField_Gravity old_gravity = (fileformat.BinaryFormat.EffectField_Gravity)old_res_b;

                        policy.Implementations.Gravity_Direction_Constant.SwitchResource(this, gravity, old_gravity, random);
                        policy.Implementations.Gravity_Direction_Curve.SwitchResource(this, gravity, old_gravity, random);
                    }
                }
            }

            //===========================================================================
            //
            //	field::deceleration
            //
            //===========================================================================
            public class deceleration
            {
                //===========================================================================
                //
                //	field::deceleration::Field
                //
                //===========================================================================
                public class Field : Base
                {
                    /// <summary>
                    /// Deceleration strength per frame. It is set by the magnitude policy and
                    /// multiplied by the frame count in Prepare.
                    /// </summary>
                    public float magnitude_ = 0.0f;
                    /// <summary>
                    /// Running sum of the deceleration applied so far. Prepare adds to it on every
                    /// enabled call, and only Initialize resets it.
                    /// </summary>
                    public MathUtil.vector3d total_dec_value_ = new MathUtil.vector3d();

                    /// <summary>
                    /// Expects a deceleration resource. It resets the running total, then lets the
                    /// magnitude policy chosen by the resource's magnitude type set magnitude_. An
                    /// unknown type trips the assertion.
                    /// </summary>
                    public  void Initialize(fileformat.BinaryFormat.Base res_b, MathUtil.random random)
                    {
                        MathUtil.ML_ASSERT(res_b.NodeType == NodeTypeConst.NodeTypeConst_FieldDeceleration);
                        fileformat.BinaryFormat.EffectField_Deceleration deceleration = (fileformat.BinaryFormat.EffectField_Deceleration)res_b;

                        // Resetting here is the only place the accumulated deceleration goes back
                        // to its starting state, so calling Initialize again restarts the
                        // slowdown.
                        total_dec_value_.set_unit();

                        switch(deceleration.Field_Magnitude_FieldMagnitudeType())
                        {
                            case FieldMagnitudeTypeConst.FieldMagnitudeTypeConst_Constant:
                                policy.Implementations.Deceleration_Magnitude_Constant.Initialize(this, deceleration, random);
                                break;
                            case FieldMagnitudeTypeConst.FieldMagnitudeTypeConst_Curve:
                                policy.Implementations.Deceleration_Magnitude_Curve.Initialize(this, deceleration, random);
                                break;
                            default:
                                MathUtil.ML_ASSERT(false);
                                break;
                        }
                    }

                    /// <summary>
                    /// Per-frame magnitude refresh. The curve policy also gets the primitive update
                    /// info. An unknown type asserts.
                    /// </summary>
                    public  void Update(UpdateInfo update_info, fileformat.BinaryFormat.Base res_b, PrimitiveUpdateInfo pui)
                    {
                        MathUtil.ML_ASSERT(res_b.NodeType == NodeTypeConst.NodeTypeConst_FieldDeceleration);
                        fileformat.BinaryFormat.EffectField_Deceleration deceleration = (fileformat.BinaryFormat.EffectField_Deceleration)res_b;

                        switch(deceleration.Field_Magnitude_FieldMagnitudeType())
                        {
                            case FieldMagnitudeTypeConst.FieldMagnitudeTypeConst_Constant:
                                policy.Implementations.Deceleration_Magnitude_Constant.Update(this, deceleration, update_info);
                                break;
                            case FieldMagnitudeTypeConst.FieldMagnitudeTypeConst_Curve:
                                policy.Implementations.Deceleration_Magnitude_Curve.Update(this, deceleration, update_info, pui);
                                break;
                            default:
                                MathUtil.ML_ASSERT(false);
                                break;
                        }
                    }


                    /// <summary>
                    /// Static scratch shared by every deceleration field: TempMatrix is the
                    /// normalized parent matrix, TempVector is for row helpers, and now_speed is
                    /// the step being built.
                    /// </summary>
                    static MathUtil.matrix44 TempMatrix = new MathUtil.matrix44();
                    static MathUtil.vector3d TempVector = new MathUtil.vector3d();
                    static MathUtil.vector3d now_speed = new MathUtil.vector3d();
                    /// <summary>
                    /// Pulls field_info.position_ back against the primitive's speed. The step is
                    /// speed_ × magnitude_ × update frames. That step is added to total_dec_value_,
                    /// and the whole running total, rotated into the parent's orientation without
                    /// its scale, is subtracted from position_. Example: speed_ (10, 0, 0),
                    /// magnitude_ 0.1 and one frame give a step of (1, 0, 0), which grows the total
                    /// on every call.
                    /// </summary>
                    public void Prepare(ref FieldInfo field_info, fileformat.BinaryFormat.Base res_b, UpdateInfo update_info, SceneObjects.RootNodeBase root, MathUtil.matrix44 parent_matrix, Primitives.MatrixParam translate, float scale, float life_rate, MathUtil.vector3d prev_position)
                    {
                        MathUtil.ML_ASSERT(res_b.NodeType == NodeTypeConst.NodeTypeConst_FieldDeceleration);
                        fileformat.BinaryFormat.EffectField_Deceleration deceleration = (fileformat.BinaryFormat.EffectField_Deceleration)res_b;

                        if(false == deceleration.Basic_Meta_Enable())
                        {
                        }
                        else
                        {
                            // Scaling by GetUpdateFrame() keeps the slowdown proportional to
                            // elapsed frames, so a two-frame update removes twice the speed
                            // fraction.
                            now_speed.mul(translate.speed_, magnitude_ * update_info.GetUpdateFrame());

                            // A copy of the parent matrix is taken so normalizing its rows does
                            // not disturb the caller's matrix. With all three rows at unit length
                            // it carries rotation only.
                            TempMatrix.set(parent_matrix);
                            TempMatrix.normalize_row(ref TempVector, MathUtil.matrix44.row.x);
                            TempMatrix.normalize_row(ref TempVector, MathUtil.matrix44.row.y);
                            TempMatrix.normalize_row(ref TempVector, MathUtil.matrix44.row.z);

                            // Adds the new step into the running total, then copies that total
                            // back into now_speed. From here on now_speed holds the total, not
                            // just this frame's step.
                            now_speed.set(total_dec_value_.add(now_speed));

                            // mul33 uses the 3x3 part of the matrix, so the total is rotated into
                            // the parent's orientation with no translation added.
                            now_speed.mul33(now_speed, TempMatrix);
                            // Subtracts the rotated total, moving the position opposite to the
                            // travel direction.
                            field_info.position_.sub(now_speed);
                        }
                    }


                    /// <summary>
                    /// Hands the new and old resources to both magnitude policies, constant and
                    /// curve, whatever magnitude type the new resource uses.
                    /// </summary>
                    public void SwitchResource(fileformat.BinaryFormat.Base res_b, fileformat.BinaryFormat.Base old_res_b, MathUtil.random random)
                    {
                        MathUtil.ML_ASSERT(res_b.NodeType == NodeTypeConst.NodeTypeConst_FieldDeceleration);
                        fileformat.BinaryFormat.EffectField_Deceleration deceleration = (fileformat.BinaryFormat.EffectField_Deceleration)res_b;
                        fileformat.BinaryFormat.EffectField_Deceleration old_deceleration = (fileformat.BinaryFormat.EffectField_Deceleration)old_res_b;

                        policy.Implementations.Deceleration_Magnitude_Constant.SwitchResource(this, deceleration, old_deceleration, random);
                        policy.Implementations.Deceleration_Magnitude_Curve.SwitchResource(this, deceleration, old_deceleration, random);
                    }
                }
            }


            //===========================================================================
            //
            //	field::goal
            //
            //===========================================================================
            public class goal
            {
                //===========================================================================
                //
                //	field::goal::Field
                //
                //===========================================================================
                public class Field : Base
                {
                    /// <summary>
                    /// Goal point. It is set by the position policy and taken into world space
                    /// through the root's hierarchy matrix in Prepare.
                    /// </summary>
                    public MathUtil.vector3d position_ = new MathUtil.vector3d();
                    /// <summary>
                    /// Random offset inside the goal shape, produced once per Initialize by
                    /// PositionMaker.
                    /// </summary>
                    public MathUtil.vector3d offset_position_ = new MathUtil.vector3d();


                    /// <summary>
                    /// Receives the direction that PositionMaker.Model also produces; this field
                    /// reads only the position.
                    /// </summary>
                    static MathUtil.vector3d dummy_dir = new MathUtil.vector3d();
                    /// <summary>
                    /// Static tilt matrix shared across goal fields. It is reset to the identity at
                    /// the start of every Initialize, so tilt from an earlier field does not carry
                    /// over.
                    /// </summary>
                    static MathUtil.matrix44 slope = new MathUtil.matrix44();
                    /// <summary>
                    /// Expects a goal resource. It first picks a random offset within the
                    /// configured shape, then lets the position policy chosen by the position type
                    /// set up position_. Unknown shape or position types trip the assertion.
                    /// </summary>
                    public void Initialize(fileformat.BinaryFormat.Base res_b, MathUtil.random random)
                    {
                        MathUtil.ML_ASSERT(res_b.NodeType == NodeTypeConst.NodeTypeConst_FieldGoal);
                        fileformat.BinaryFormat.EffectField_Goal goal = (fileformat.BinaryFormat.EffectField_Goal)res_b;

                        slope.set_unit();
                        // ゴールの場所
                        switch(goal.Field_Basic_FieldGoalShapeType())
                        {
                            // A point shape gets no area parameters and no tilt.
                            case FieldGoalShapeTypeConst.FieldGoalShapeTypeConst_Point:
                            {
                                policy.Implementations.PositionMaker.Point(ref offset_position_, random);
                                break;
                            }
                            // Sphere, cylinder and cube sample between the inner and outer area
                            // bounds, then rotate the sample by the resource's slope angles so the
                            // area can be tilted.
                            case FieldGoalShapeTypeConst.FieldGoalShapeTypeConst_Sphere:
                            {
                                policy.Implementations.PositionMaker.Sphere(ref offset_position_, random, goal.Field_Area_Inside(), goal.Field_Area_Outside(), goal.Field_HorizontalArea_StartAngle(), goal.Field_HorizontalArea_EndAngle(), goal.Field_VerticalArea_StartAngle(), goal.Field_VerticalArea_EndAngle());
                                // mul_rot_xyz applies the slope rotation to the identity set
                                // above, so slope holds only this resource's tilt.
                                slope.mul_rot_xyz(goal.Field_Area_Slope());
                                offset_position_.mul(slope);
                                break;
                            }
                            case FieldGoalShapeTypeConst.FieldGoalShapeTypeConst_Cylinder:
                            {
                                policy.Implementations.PositionMaker.Cylinder(ref offset_position_, random, goal.Field_Area_Inside(), goal.Field_Area_Outside(), goal.Field_HorizontalArea_StartAngle(), goal.Field_HorizontalArea_EndAngle());
                                slope.mul_rot_xyz(goal.Field_Area_Slope());
                                offset_position_.mul(slope);
                                break;
                            }
                            case FieldGoalShapeTypeConst.FieldGoalShapeTypeConst_Cube:
                            {
                                policy.Implementations.PositionMaker.Cube(ref offset_position_, random, goal.Field_Area_Inside(), goal.Field_Area_Outside());
                                slope.mul_rot_xyz(goal.Field_Area_Slope());
                                offset_position_.mul(slope);
                                break;
                            }
                            // A model shape samples from the named model with the area scale. No
                            // slope rotation is applied, unlike the three geometric shapes.
                            case FieldGoalShapeTypeConst.FieldGoalShapeTypeConst_Model:
                            {
                                policy.Implementations.PositionMaker.Model(ref offset_position_, ref dummy_dir, random, goal.Field_Basic_ModelName(), goal.Field_Area_Scale());
                                break;
                            }
                            default:
                                MathUtil.ML_ASSERT(false);
                                break;
                        }

                        // The position policy runs after the offset is chosen, so anything it
                        // derives from offset_position_ already sees the sampled value.
                        switch(goal.Field_Position_FieldPosType())
                        {
                            case FieldPosTypeConst.FieldPosTypeConst_Constant:
                                policy.Implementations.Goal_Position_Constant.Initialize(this, goal, random);
                                break;
                            case FieldPosTypeConst.FieldPosTypeConst_Curve:
                                policy.Implementations.Goal_Position_Curve.Initialize(this, goal, random);
                                break;
                            default:
                                MathUtil.ML_ASSERT(false);
                                break;
                        }
                    }

                    /// <summary>
                    /// Only a curve-driven goal position changes per frame. A constant position is
                    /// left as Initialize set it.
                    /// </summary>
                    public void Update(UpdateInfo update_info, fileformat.BinaryFormat.Base res_b, PrimitiveUpdateInfo pui)
                    {
                        MathUtil.ML_ASSERT(res_b.NodeType == NodeTypeConst.NodeTypeConst_FieldGoal);
                        fileformat.BinaryFormat.EffectField_Goal field_goal = (fileformat.BinaryFormat.EffectField_Goal)res_b;

                        if(field_goal.Field_Position_FieldPosType() == FieldPosTypeConst.FieldPosTypeConst_Curve)
                        {
                            policy.Implementations.Goal_Position_Curve.Update(this, field_goal, update_info, pui);
                        }

                    }

                    /// <summary>
                    /// Static scratch: pos is the primitive's current world position and field_pos
                    /// is the goal in world space.
                    /// </summary>
                    static MathUtil.vector3d pos = new MathUtil.vector3d();
                    static MathUtil.vector3d field_pos = new MathUtil.vector3d();
                    /// <summary>
                    /// Pulls field_info.position_ toward the goal over the life interval from
                    /// Field_Term_Start to Field_Term_End, with life_rate as the primitive's life
                    /// fraction. Before the start it does nothing. After the end it adds the full
                    /// gap so the primitive lands on the goal. In between it adds the gap scaled by
                    /// progress through the term. Example: start 0.2, end 0.6, life_rate 0.4 gives
                    /// rate 0.5, halfway.
                    /// </summary>
                    public void Prepare(ref FieldInfo field_info, fileformat.BinaryFormat.Base res_b, UpdateInfo update_info, SceneObjects.RootNodeBase root, MathUtil.matrix44 parent_matrix, Primitives.MatrixParam translate, float scale, float life_rate, MathUtil.vector3d prev_position)
                    {
                        MathUtil.ML_ASSERT(res_b.NodeType == NodeTypeConst.NodeTypeConst_FieldGoal);
                        fileformat.BinaryFormat.EffectField_Goal field_goal = (fileformat.BinaryFormat.EffectField_Goal)res_b;

                        if(field_goal.Basic_Meta_Enable() == false)
                        {
                            return;
                        }
                        // Before the term starts, the goal has no influence at all.
                        if(field_goal.Field_Term_Start() > life_rate)
                        {
                            return;
                        }

                        // The primitive's translation is taken through the parent matrix, and the
                        // displacement already gathered in field_info is added, so the pull is
                        // measured from where the primitive would be this frame.
                        pos.mul(translate.value_, parent_matrix);
                        pos.add(field_info.position_);

                        // The goal is placed in world space with the root node's hierarchy matrix,
                        // not the parent matrix, so it follows the effect root rather than the
                        // emitting node.
                        field_pos.mul(position_, root.HierarchyMatrix());

                        // Strictly past the end, the whole difference is added. At life_rate
                        // exactly equal to the end, the else branch runs with rate 1, which gives
                        // the same result.
                        if(field_goal.Field_Term_End() < life_rate)
                        {
                            field_info.position_.add(field_pos - pos);
                        }
                        else
                        {
                            MathUtil.vector3d v = field_pos - pos;
                            // The inverse of the term length turns the elapsed life into a 0 to 1
                            // fraction with a multiply. Example: term 0.2 to 0.6 gives 1 / 0.4 =
                            // 2.5.
                            float divide_term = MathUtil.inverse(field_goal.Field_Term_End() - field_goal.Field_Term_Start());
                            // Elapsed life since the start times that inverse. Example: (0.4 -
                            // 0.2) × 2.5 = 0.5.
                            float rate = (life_rate - field_goal.Field_Term_Start()) * divide_term;
                            v.mul(rate);
                            field_info.position_.add(v);
                        }
                    }


                    /// <summary>
                    /// Casts the new and old goal resources but changes no state, so the sampled
                    /// offset and the goal position stay as they were across a swap.
                    /// </summary>
                    public void SwitchResource(fileformat.BinaryFormat.Base res_b, fileformat.BinaryFormat.Base old_res_b, MathUtil.random random)
                    {
                        MathUtil.ML_ASSERT(res_b.NodeType == NodeTypeConst.NodeTypeConst_FieldGoal);
                        fileformat.BinaryFormat.EffectField_Goal goal = (fileformat.BinaryFormat.EffectField_Goal)res_b;
                        fileformat.BinaryFormat.EffectField_Goal old_goal = (fileformat.BinaryFormat.EffectField_Goal)old_res_b;


                    }
                }
            }

            //===========================================================================
            //
            //	field::wind
            //
            //===========================================================================
            public partial class wind
            {
                //===========================================================================
                //
                //	field::wind::Field
                //
                //===========================================================================
                public partial class Field : Base
                {
                    /// <summary>
                    /// Expects a wind resource. It resets value_ and speed_, then lets four
                    /// policies, chosen by the resource's magnitude, direction, area and position
                    /// types, set up the field in that order. Any unrecognized type skips its
                    /// policy with no assertion.
                    /// </summary>
                    public void Initialize(fileformat.BinaryFormat.Base res_b, MathUtil.random random)
                    {
                        MathUtil.ML_ASSERT(res_b.NodeType == NodeTypeConst.NodeTypeConst_FieldWind);
                        fileformat.BinaryFormat.EffectField_Wind wind = (fileformat.BinaryFormat.EffectField_Wind)res_b;

                        // Both vectors are reset before the policies run, so values from an
                        // earlier Initialize do not leak into a field that is reinitialized.
                        value_.set_unit();
                        speed_.set_unit();

                        switch(wind.Field_Magnitude_FieldMagnitudeType())
                        {
                            case FieldMagnitudeTypeConst.FieldMagnitudeTypeConst_Constant:
                                policy.Implementations.Wind_Magnitude_Constant.Initialize(this, wind, random);
                                break;
                            case FieldMagnitudeTypeConst.FieldMagnitudeTypeConst_Curve:
                                policy.Implementations.Wind_Magnitude_Curve.Initialize(this, wind, random);
                                break;
                            default:
                                break;
                        }

                        switch(wind.Field_Direction_FieldDirectionType())
                        {
                            case FieldDirectionTypeConst.FieldDirectionTypeConst_Constant:
                                policy.Implementations.Wind_Direction_Constant.Initialize(this, wind, random);
                                break;
                            case FieldDirectionTypeConst.FieldDirectionTypeConst_Curve:
                                policy.Implementations.Wind_Direction_Curve.Initialize(this, wind, random);
                                break;
                            default:
                                break;
                        }

                        // The area policy is picked by the area type, separately from magnitude
                        // and direction, so each aspect can be constant or curve on its own.
                        switch(wind.Field_Area_FieldAreaType())
                        {
                            case FieldAreaTypeConst.FieldAreaTypeConst_Constant:
                                policy.Implementations.Wind_Area_Constant.Initialize(this, wind, random);
                                break;
                            case FieldAreaTypeConst.FieldAreaTypeConst_Curve:
                                policy.Implementations.Wind_Area_Curve.Initialize(this, wind, random);
                                break;
                            default:
                                break;
                        }

                        // The position policy runs last and is likewise picked by its own constant
                        // or curve type.
                        switch(wind.Field_Position_FieldPosType())
                        {
                            case FieldPosTypeConst.FieldPosTypeConst_Constant:
                                policy.Implementations.Wind_Position_Constant.Initialize(this, wind, random);
                                break;
                            case FieldPosTypeConst.FieldPosTypeConst_Curve:
                                policy.Implementations.Wind_Position_Curve.Initialize(this, wind, random);
                                break;
                            default:
                                break;
                        }
                    }
                }
            }
        }
    }
}
