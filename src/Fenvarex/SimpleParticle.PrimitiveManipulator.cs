/*
 * Runs the per-frame work for simple particles: advancing life and animated properties, building
 * each active particle's parent transform, pushing vertices and sorting by depth. Update fills an
 * active-index array with the indices of live particles and returns how many it wrote.
 * SetDriveMatrix, MakeVertex and ZSort take such an array and read only its first
 * active_node_count entries. ZSort reorders those entries by a Z value stored on each particle. It
 * can also emit one depth entry per particle into a list that spans emitters. The static scratch
 * objects are shared by all of these methods, so their contents are meaningful only within a
 * single call.
 */
using System;
using System.Collections.Generic;

namespace Fenvarex
{
    public partial class EffectSystem
    {
        public partial class Primitives
        {
            public partial class simpleparticle
            {
                public partial class PrimitiveManipulator
                {
                    /// <summary>
                    /// Orders active-index entries by the Z that each particle stored through SetZ,
                    /// smallest first. SetList must be called before sorting, because the
                    /// parameterless constructor leaves list_ null.
                    /// </summary>
                    public class ZComparer : IComparer<int>
                    {
                        private List<Primitive> list_;

                        public ZComparer()
                        {

                        }

                        public ZComparer(List<Primitive> list)
                        {
                            SetList(list);
                        }

                        public void SetList(List<Primitive> list)
                        {
                            list_ = list;
                        }

                        public int Compare(int x, int y)
                        {
                            // x and y are indices into list_, not Z values. Example: Z values of 5
                            // and 2 give 1, so the index whose Z is 2 sorts first. Equal Z values
                            // also give 1.
                            return list_[x].GetZ() < list_[y].GetZ() ? -1 : 1;
                        }
                    }
                
                    /// <summary>
                    /// Scratch objects used by every method in this class. Each use overwrites them
                    /// before reading, so values do not carry over from one particle to the next.
                    /// </summary>
                    static PrimitiveUpdateInfo t_pui = new PrimitiveUpdateInfo();
                    static MathUtil.matrix44 t_m = new MathUtil.matrix44();
                    static MathUtil.vector3d t_v0 = new MathUtil.vector3d();
                    static MathUtil.vector3d t_v1 = new MathUtil.vector3d();
                    static MathUtil.vector3d pos = new MathUtil.vector3d();

                    /// <summary>
                    /// A single comparer reused by every sort. SetList rebinds it to the list being
                    /// sorted each time.
                    /// </summary>
                    static ZComparer s_ZComparer = new ZComparer();

                    /// <summary>
                    /// For each active particle, builds the matrix and scale that represent its
                    /// parent transform and hands them to the particle. The resource chooses how
                    /// rotation, scale and translation are inherited. Rotation is chosen first,
                    /// because the scale and translation steps then modify that same matrix.
                    /// packet_array, prim and parent_param must all be indexed by the same
                    /// primitive index.
                    /// </summary>
                    public static void SetDriveMatrix(List<EffectSystem.Primitives.Packet> packet_array, List<Primitive> prim, int active_node_count, List<int> active_node_index_array, Resources.SimpleParticle res, List<ParentParam> parent_param)
                    {
                        // Pins the three influence enums to Off = 0, On = 1 and OnGenerateTime =
                        // 2.
                        MathUtil.ML_STATIC_ASSERT((int)TranslateParentNodeInfluenceTypeConst.TranslateParentNodeInfluenceTypeConst_Off == 0);
                        MathUtil.ML_STATIC_ASSERT((int)TranslateParentNodeInfluenceTypeConst.TranslateParentNodeInfluenceTypeConst_On == 1);
                        MathUtil.ML_STATIC_ASSERT((int)TranslateParentNodeInfluenceTypeConst.TranslateParentNodeInfluenceTypeConst_OnGenerateTime == 2);
                        MathUtil.ML_STATIC_ASSERT((int)RotateParentNodeInfluenceTypeConst.RotateParentNodeInfluenceTypeConst_Off == 0);
                        MathUtil.ML_STATIC_ASSERT((int)RotateParentNodeInfluenceTypeConst.RotateParentNodeInfluenceTypeConst_On == 1);
                        MathUtil.ML_STATIC_ASSERT((int)RotateParentNodeInfluenceTypeConst.RotateParentNodeInfluenceTypeConst_OnGenerateTime == 2);
                        MathUtil.ML_STATIC_ASSERT((int)ScaleParentNodeInfluenceTypeConst.ScaleParentNodeInfluenceTypeConst_Off == 0);
                        MathUtil.ML_STATIC_ASSERT((int)ScaleParentNodeInfluenceTypeConst.ScaleParentNodeInfluenceTypeConst_On == 1);
                        MathUtil.ML_STATIC_ASSERT((int)ScaleParentNodeInfluenceTypeConst.ScaleParentNodeInfluenceTypeConst_OnGenerateTime == 2);

                        TranslateParentNodeInfluenceTypeConst translate_influence_type = res.Basic_ParentNodeInfluence_TranslateParentNodeInfluenceType();
                        RotateParentNodeInfluenceTypeConst rotate_influence_type = res.Basic_ParentNodeInfluence_RotateParentNodeInfluenceType();
                        ScaleParentNodeInfluenceTypeConst scale_influence_type = res.Basic_ParentNodeInfluence_ScaleParentNodeInfluenceType();

                        for (int i = 0; i < active_node_count; i++)
                        {
                            int index = active_node_index_array[i];
                            Primitive p = prim[index];
                            Packet packet = packet_array[index];
                            ParentParam pp = parent_param[index];

                            // Resets the scratch matrix and scale so that the previous particle's
                            // values cannot leak in.
                            t_m.set_unit();
                            t_v0.set_unit();
                            MathUtil.matrix44 m44 = t_m;
                            MathUtil.vector3d scale = t_v0;
                            MathUtil.matrix44 parent_matrix = pp.Base().HierarchyMatrix();
                            MathUtil.vector3d parent_matrix_row_length = pp.Base().HierarchyMatrixRowLength();

                            // Off leaves an identity rotation. On copies the current parent
                            // hierarchy matrix. OnGenerateTime points m44 at the packet's matrix
                            // and fills it with the parent matrix captured when the particle was
                            // generated.
                            switch (rotate_influence_type)
                            {
                                case RotateParentNodeInfluenceTypeConst.RotateParentNodeInfluenceTypeConst_Off:
                                    m44.set_unit();
                                    break;
                                case RotateParentNodeInfluenceTypeConst.RotateParentNodeInfluenceTypeConst_On:
                                    m44.set(parent_matrix);
                                    break;
                                case RotateParentNodeInfluenceTypeConst.RotateParentNodeInfluenceTypeConst_OnGenerateTime:
                                    m44 = packet.generate_time_hierarchy_parent_matrix_;
                                    m44.set(p.GetGenerateTimeParentMatrix());
                                    break;
                                default:
                                    MathUtil.ML_ASSERT(false);
                                    break;
                            }

                            // On scales each axis row to the parent's current row length and
                            // reports those lengths as the scale. OnGenerateTime does the same
                            // using the parent scale captured at generation.
                            switch (scale_influence_type)
                            {
                                case ScaleParentNodeInfluenceTypeConst.ScaleParentNodeInfluenceTypeConst_Off:
                                    // Off: if the parent's row lengths are all unit, the scale is
                                    // simply set to 1. Otherwise each axis row is normalized to
                                    // length 1; normalize_row also writes into scale.
                                    if (parent_matrix_row_length.is_unit())
                                    {
                                        m44.set_scale(1.0f, 1.0f, 1.0f);
                                    }
                                    else
                                    {
                                        m44.normalize_row(ref scale, MathUtil.matrix44.row.x);
                                        m44.normalize_row(ref scale, MathUtil.matrix44.row.y);
                                        m44.normalize_row(ref scale, MathUtil.matrix44.row.z);
                                    }
                                    // Whatever normalize_row wrote, the scale reported for Off is
                                    // 1 on every component.
                                    scale.set(1.0f, 1.0f, 1.0f, 1.0f);
                                    break;
                                case ScaleParentNodeInfluenceTypeConst.ScaleParentNodeInfluenceTypeConst_On:
                                    m44.set_row_length(ref scale, MathUtil.matrix44.row.x, parent_matrix_row_length.X);
                                    m44.set_row_length(ref scale, MathUtil.matrix44.row.y, parent_matrix_row_length.Y);
                                    m44.set_row_length(ref scale, MathUtil.matrix44.row.z, parent_matrix_row_length.Z);
                                    scale = parent_matrix_row_length;
                                    break;
                                case ScaleParentNodeInfluenceTypeConst.ScaleParentNodeInfluenceTypeConst_OnGenerateTime:
                                    scale = packet.generate_time_hierarchy_parent_matrix_row_length_;
                                    m44.set_row_length(ref scale, MathUtil.matrix44.row.x, p.GetGenerateTimeParentScale().X);
                                    m44.set_row_length(ref scale, MathUtil.matrix44.row.y, p.GetGenerateTimeParentScale().Y);
                                    m44.set_row_length(ref scale, MathUtil.matrix44.row.z, p.GetGenerateTimeParentScale().Z);
                                    scale.set(p.GetGenerateTimeParentScale());
                                    break;
                                default:
                                    MathUtil.ML_ASSERT(false);
                                    break;
                            }

                            // Translation comes either from the current parent matrix or from the
                            // one captured at generation. t_v1 receives it before it is written
                            // into m44.
                            switch (translate_influence_type)
                            {
                                case TranslateParentNodeInfluenceTypeConst.TranslateParentNodeInfluenceTypeConst_On:
                                    parent_matrix.translate(ref t_v1);
                                    m44.set_translate(t_v1);
                                    break;
                                case TranslateParentNodeInfluenceTypeConst.TranslateParentNodeInfluenceTypeConst_OnGenerateTime:
                                    p.GetGenerateTimeParentMatrix().translate(ref t_v1);
                                    m44.set_translate(t_v1);
                                    break;
                                default:
                                    MathUtil.ML_ASSERT(false);
                                    break;
                            }

                            // Hands the finished matrix and scale to the particle.
                            p.SetParentMatrixCopy(m44);
                            p.SetParentScaleCopy(scale);

                        }
                    }

                    /// <summary>
                    /// Advances life for prim[start..end-1]. For each particle still active, it
                    /// writes the index at active_node_index[offset_index + n] and updates the
                    /// particle's animated properties; it returns n. Example: start 0, end 4,
                    /// offset_index 10, with particles 1 and 3 active, writes 1 at slot 10 and 3 at
                    /// slot 11 and returns 2. The list must already hold those slots, because the
                    /// List indexer cannot grow it.
                    /// </summary>
                    public static int Update(List<Primitive> prim, int start, int end, List<int> active_node_index, int offset_index, EffectSystem.UpdateInfo update_info, Resources.SimpleParticle res, MathUtil.random random)
                    {
                        int active_node_count = 0;

                        for (int index = start; index < end; ++index)
                        {
                            Primitive p = prim[index];

                            // Read before life_.Update, so it reflects the state before this
                            // frame's advance.
                            bool is_first_frame = p.IsFirstFrame();

                            p.life_.Update(update_info);

                            if (p.IsActive() == true)
                            {
                                active_node_index[offset_index + active_node_count] = index;

                                uint random_seed = p.random_seed_;

                                // Shared curve-sampling input for this particle: its current life
                                // rate and its own seed.
                                t_pui.life_rate_ = p.LifeRate();
                                t_pui.random_seed_ = random_seed;

                                // On the first frame, scale and translation keep their initialized
                                // values; from the next frame on they are advanced. Rotation is
                                // not advanced here.
                                if (is_first_frame == false)
                                {
                                    // The curve variants sample only the X-channel range and curve
                                    // from the resource.
                                    switch (res.Scale_Basic_ScaleType())
                                    {
                                        case ScaleTypeConst.ScaleTypeConst_Constant:
                                            policy.Implementations.MatrixScale_Constant.Update(ref p.scale_, update_info);
                                            break;
                                        case ScaleTypeConst.ScaleTypeConst_NewtonDynamics:
                                            policy.Implementations.MatrixScale_Newtondynamics.Update(ref p.scale_, update_info);
                                            break;
                                        case ScaleTypeConst.ScaleTypeConst_CurveValue:
                                            policy.Implementations.MatrixScale_CurveValue.Update(ref p.scale_, update_info
                                                , res.Scale_Value_RangeX()
                                                , res.Scale_Value_CurveX()
                                                , t_pui
                                                );
                                            break;
                                        case ScaleTypeConst.ScaleTypeConst_CurveSpeed:
                                            policy.Implementations.MatrixScale_CurveSpeed.Update(ref p.scale_, update_info
                                                , res.Scale_Speed_RangeX()
                                                , res.Scale_Speed_CurveX()
                                                , t_pui
                                                );
                                            break;
                                        default:
                                            MathUtil.ML_ASSERT(false);
                                            break;
                                    }

                                    switch (res.Translate_Basic_TranslateType())
                                    {
                                        case TranslateTypeConst.TranslateTypeConst_Constant:
                                            policy.Implementations.MatrixTranslate_Constant.Update(ref p.translate_, update_info);
                                            break;
                                        case TranslateTypeConst.TranslateTypeConst_NewtonDynamics:
                                            policy.Implementations.MatrixTranslate_Newtondynamics.Update(ref p.translate_, update_info);
                                            break;
                                        case TranslateTypeConst.TranslateTypeConst_CurveValue:
                                            policy.Implementations.MatrixTranslate_CurveValue.Update(ref p.translate_, update_info
                                                , res.Translate_Value_Range()
                                                , res.Translate_Value_Curve()
                                                , t_pui
                                                );
                                            break;
                                        case TranslateTypeConst.TranslateTypeConst_CurveSpeed:
                                            policy.Implementations.MatrixTranslate_CurveSpeed.Update(ref p.translate_, update_info
                                                , res.Translate_Speed_Range()
                                                , res.Translate_Speed_Curve()
                                                , t_pui
                                                );
                                            break;
                                        default:
                                            MathUtil.ML_ASSERT(false);
                                            break;
                                    }
                                }

                                // Constant alpha keeps its initialized value. Curve recomputes it
                                // from the life rate and the seed. This step runs before color
                                // because the color step takes alpha_ as an input.
                                switch (res.Blend_Basic_BlendAlphaType())
                                {
                                    case BlendAlphaTypeConst.BlendAlphaTypeConst_Constant:
                                        break;
                                    case BlendAlphaTypeConst.BlendAlphaTypeConst_Curve:
                                        policy.Implementations.Blend_Curve.Prepare(ref p.alpha_
                                            , res.Blend_Basic_Range()
                                            , res.Blend_Basic_Curve()
                                            , p.LifeRate()
                                            , random_seed
                                            );
                                        break;
                                    default:
                                        MathUtil.ML_ASSERT(false);
                                        break;
                                }

                                // Both color variants blend in the alpha just computed. Curve also
                                // samples by life rate and seed, honoring the channel-sync flag.
                                switch (res.Color_Basic_ColorType())
                                {
                                    case ColorTypeConst.ColorTypeConst_Constant:
                                        policy.Implementations.Color_Constant.Prepare(ref p.color_center_, p.alpha_);
                                        break;
                                    case ColorTypeConst.ColorTypeConst_Curve:
                                        policy.Implementations.Color_Curve.Prepare(ref p.color_center_
                                            , res.Color_Center_Range()
                                            , res.Color_Center_Curve()
                                            , res.Color_Center_RandomChannelSync()
                                            , p.LifeRate()
                                            , random_seed
                                            , p.alpha_
                                            );
                                        break;
                                    default:
                                        MathUtil.ML_ASSERT(false);
                                        break;
                                }

                                // Counted only after the index is written, so slots stay
                                // contiguous from offset_index.
                                active_node_count++;
                            }
                        }

                        return active_node_count;
                    }

                    public static void MakeVertex(
                        Drawing.SimpleParticle dst,
                        List<Primitive> prim,
                        int active_node_count,
                        List<int> active_node_index_array,
                        int index_begin,
                        EffectSystem.DrawInfo draw_info, EffectSystem.PacketDrawInfo packet_draw_info, Resources.SimpleParticle res, int vertex_offset, bool is_interchanged_bm2)
                    {
                        // Vertex generation for the active entries is done by the drawing object.
                        dst.PushRange(prim, active_node_count, active_node_index_array, index_begin, draw_info, packet_draw_info, res, vertex_offset, is_interchanged_bm2);

                        // Scans every child node. A single field-collision child is enough to turn
                        // on position tracking.
                        bool is_enabled_field_collision = false;
                        List<EffectSystem.fileformat.BinaryFormat.Base> ca = res.ChildArray();
                        for (int i = 0; i < ca.Count; ++i)
                        {
                            if (ca[i].NodeType == NodeTypeConst.NodeTypeConst_FieldCollision)
                            {
                                is_enabled_field_collision = true;
                            }
                        }


                        if (is_enabled_field_collision == true)
                        {
                            //field collisionがある時はMakeVertex時のワールド座標位置最新にしておく

                            for (int i = 0; i < active_node_count; ++i)
                            {
                                // Walks only the active prefix and passes each particle's parent
                                // matrix to SetPreviousPosition.
                                int index = active_node_index_array[i];
                                Primitive p = prim[index];
                                p.SetPreviousPosition(p.GetParentMatrix());
                            }
                        }

                    }

                    public static void SetFacingSetting(EffectSystem.PacketDrawInfo pdi, EffectSystem.DrawInfo draw_info, Resources.SimpleParticle res)
                    {

                    }

                    /// <summary>
                    /// Sorts only when depth order is needed. With whole-scene Z info enabled, it
                    /// sorts and also adds one entry per particle to z_list. Otherwise it sorts
                    /// only if the resource's ZSort flag is set. If neither applies, the active
                    /// array keeps the order Update produced.
                    /// </summary>
                    public static void ZSort(List<Primitive> prim_list, int active_node_count, List<int> active_node_index_array, EffectSystem.DrawInfo draw_info, Resources.SimpleParticle res, EffectSystem.WholeZInfo z_info, EffectSystem.PrimZList z_list)
                    {
                        if (z_info.is_enabled_ == true)
                        {
                            ZSort(prim_list, active_node_count, active_node_index_array, draw_info);

                            MakeZInfoList(prim_list, active_node_count, active_node_index_array, z_list, z_info);
                        }
                        else if (res.Basic_Basic_ZSort() == true)
                        {
                            ZSort(prim_list, active_node_count, active_node_index_array, draw_info);
                        }
                    }

                    /// <summary>
                    /// Computes and stores each active particle's Z, then sorts the first
                    /// active_node_count entries of the index array by that Z, smallest first. Z is
                    /// the view-space Z of the particle's center minus the Z of the camera
                    /// position, which is taken from the translation of the inverse view matrix.
                    /// </summary>
                    private static void ZSort(List<Primitive> prim_list, int active_node_count, List<int> active_node_index_array, EffectSystem.DrawInfo draw_info)
                    {
                        draw_info.InverseViewMatrix().translate(ref t_v1);
                        MathUtil.vector3d camera_position = t_v1;
                        for (int i = 0; i < active_node_count; i++)
                        {
                            int index = active_node_index_array[i];
                            Primitive p = prim_list[index];
                            // The center is built from translation and field info under the parent
                            // matrix set by SetDriveMatrix, then moved into view space.
                            EffectSystem.Drawing.policy.MakeCenterPosition(ref pos, p.translate_, p.field_info_, p.GetParentMatrix());
                            pos.mul(draw_info.ViewMatrix());
                            p.SetZ(pos.Z - camera_position.Z);
                        }

                        s_ZComparer.SetList(prim_list);
                        // Only the active prefix is sorted; entries past active_node_count stay
                        // where they are.
                        active_node_index_array.Sort(0, active_node_count, s_ZComparer);
                    }

                    /// <summary>
                    /// Adds one depth entry per active particle, in sorted order. Each particle's
                    /// vertex block is taken to start at vertex_head_ + i * prim_vtx_size_, so
                    /// vertices must have been laid out in this same order. Example: head 100, size
                    /// 4 and i 2 give 108.
                    /// </summary>
                    private static void MakeZInfoList(List<Primitive> prim_list, int active_node_count, List<int> active_node_index_array, PrimZList z_list, WholeZInfo z_info)
                    {
                        for (int i = 0; i < active_node_count; i++)
                        {
                            int index = active_node_index_array[i];
                            Primitive p = prim_list[index];

                            PrimZInfo pzi = z_list.Push();
                            pzi.emitter_index_ = z_info.emitter_index_;
                            pzi.vertex_buffer_ = z_info.vertex_head_ + (i * z_info.prim_vtx_size_);
                            // Each entry draws exactly one particle.
                            pzi.draw_count_ = 1;
                            pzi.z_value_ = p.GetZ();
                        }

                    }

                }
            }
        }
    }
}
