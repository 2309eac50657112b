/*
 * Advances quad primitives each frame, prepares them for drawing and orders them by depth. Update
 * walks a range of primitives, advances each life and records the indices of those still active
 * into a shared index list. For those it runs the per-attribute policy updates (skipped on a
 * particle's first frame), then alpha, per-corner color and deformation preparation. MakeVertex
 * hands the active set to the quad drawer and, when the quad type or a collision field child needs
 * it, stores each primitive's centre as its previous position. ZSort computes a view-relative Z
 * per active primitive, reorders the active index list by it, and can emit one Z record per
 * primitive.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Fenvarex {

public partial class EffectSystem {
public partial class Primitives {
public partial class QuadPrimitives {

public partial class PrimitiveManipulator {
 /// <summary>
 /// Scratch vectors shared across calls. SetFacingSetting and ZSort overwrite scratchVector1 with
 /// the camera position, and ZSort overwrites t_pos with each primitive's centre.
 /// </summary>
 static MathUtil.vector3d scratchVector0 = new MathUtil.vector3d(), scratchVector1 = new MathUtil.vector3d(),
                    t_pos = new MathUtil.vector3d();
 static MathUtil.matrix44 scratchMatrix = new MathUtil.matrix44();
 /// <summary>
 /// Created with no list; ZSort attaches the primitive list just before sorting.
 /// </summary>
 static ZComparer t_zcomparer = new ZComparer(null);

 /// <summary>
 /// Filled for each active primitive in Update with its life rate and seed before the curve-based
 /// updates read it. Because the object is static, it is refilled for every primitive.
 /// </summary>
 static PrimitiveUpdateInfo primitiveUpdateInfo = new PrimitiveUpdateInfo();
 /// <summary>
 /// Orders primitive indices by the Z held in each referenced primitive, smallest first. For
 /// example, indices 4 and 7 with Z values -3 and 5 sort as 4, 7.
 /// </summary>
 public class ZComparer : IComparer<int> {
  public ZComparer(List<Primitive> list) {
   SetList(list);
  }
  public void SetList(List<Primitive> list) {
   list_ = list;
  }
  public int Compare(int x, int y) {
   return list_[x].GetZ() < list_[y].GetZ() ? -1 : 1;
  }
  List<Primitive> list_;
 }

 /// <summary>
 /// Returns how many primitives in [start, end) are active after this frame's life update, and
 /// writes their indices in ascending order into active_node_index starting at offset_index.
 /// Example: start 0, end 4, offset_index 10, with primitives 1 and 3 active, gives
 /// active_node_index[10] = 1, [11] = 3 and a result of 2. The list is written by indexer, so it
 /// must already hold at least offset_index plus the active count entries. Inactive primitives are
 /// skipped and their attributes are left untouched.
 /// </summary>
 public static int Update(List<Primitive> prim, int start,
                          int end, List<int> active_node_index,
                          int offset_index, UpdateInfo update_info,
                          Resources.Quad res, MathUtil.random random)
 {
  // Layer count compared below against 1 and 2. It matches the count Initialize used to allocate
  // texture_ slots.
  int cnt_texref = TextureReferenceCount(res.Texture_Basic_TextureDrawType());

  int actived_indices_idx = 0;
  for (int i = start; i < end; ++i) {
   Primitive p = prim[i];
   // Read before life_.Update changes the life state; reading it after the call would see the
   // advanced state instead.
   bool is_first_frame = p.IsFirstFrame();
   p.life_.Update(update_info);
   if (p.IsActive()) {
    active_node_index[offset_index + actived_indices_idx] = i;
    primitiveUpdateInfo.life_rate_ = p.LifeRate();
    primitiveUpdateInfo.random_seed_ = p.random_seed_;
    // On a particle's first frame, scale, rotation, translation and texture keep the values
    // Initialize gave them. Alpha, color and deformation below are prepared on every active frame
    // regardless.
    if (!is_first_frame) {
     switch (res.Scale_Basic_ScaleType()) {
    case ScaleTypeConst.ScaleTypeConst_Constant:
     policy.Implementations.MatrixScale_Constant.Update(ref p.scale_,
                                             update_info,
                                             res.Scale_Basic_Square());
     break;
    case ScaleTypeConst.ScaleTypeConst_NewtonDynamics:
     policy.Implementations.MatrixScale_Newtondynamics.Update(ref p.scale_,
                                                   update_info,
                                                   res.Scale_Basic_Square());
     break;
    case ScaleTypeConst.ScaleTypeConst_CurveValue:
     policy.Implementations.MatrixScale_CurveValue.Update(ref p.scale_,
                                               update_info,
                                               res.Scale_Basic_Square(),
                                               res.Scale_Value_Range(),
                                               res.Scale_Value_Curve(), primitiveUpdateInfo);
     break;
    case ScaleTypeConst.ScaleTypeConst_CurveSpeed:
     policy.Implementations.MatrixScale_CurveSpeed.Update(ref p.scale_,
                                               update_info,
                                               res.Scale_Basic_Square(),
                                               res.Scale_Speed_Range(),
                                               res.Scale_Speed_Curve(), primitiveUpdateInfo);
     break;
    default:
     MathUtil.ML_ASSERT(false);
     break;
     }
     switch (res.Rotate_Basic_RotateType()) {
    case RotateTypeConst.RotateTypeConst_Constant:
     policy.Implementations.MatrixRotate_Constant.Update(ref p.rotate_, update_info);
     break;
    case RotateTypeConst.RotateTypeConst_NewtonDynamics:
     policy.Implementations.MatrixRotate_Newtondynamics.
      Update(ref p.rotate_, update_info);
     break;
    case RotateTypeConst.RotateTypeConst_CurveValue:
     policy.Implementations.MatrixRotate_CurveValue.
      Update(ref p.rotate_,
             update_info,
             res.Rotate_Value_Range(), res.Rotate_Value_Curve(), primitiveUpdateInfo);
     break;
    case RotateTypeConst.RotateTypeConst_CurveSpeed:
     policy.Implementations.MatrixRotate_CurveSpeed.
      Update(ref p.rotate_,
             update_info,
             res.Rotate_Speed_Range(), res.Rotate_Speed_Curve(), primitiveUpdateInfo);
     break;
    default:
     MathUtil.ML_ASSERT(false);
     break;
     }
     switch (res.Translate_Basic_TranslateType()) {
    case TranslateTypeConst.TranslateTypeConst_Constant:
     policy.Implementations.MatrixTranslate_Constant.
      Update(ref p.translate_, update_info);
     break;
    case TranslateTypeConst.TranslateTypeConst_NewtonDynamics:
     policy.Implementations.MatrixTranslate_Newtondynamics.
      Update(ref p.translate_, update_info);
     break;
    case TranslateTypeConst.TranslateTypeConst_CurveValue:
     policy.Implementations.MatrixTranslate_CurveValue.
      Update(ref p.translate_,
             update_info,
             res.Translate_Value_Range(),
             res.Translate_Value_Curve(), primitiveUpdateInfo);
     break;
    case TranslateTypeConst.TranslateTypeConst_CurveSpeed:
     policy.Implementations.MatrixTranslate_CurveSpeed.
      Update(ref p.translate_,
             update_info,
             res.Translate_Speed_Range(),
             res.Translate_Speed_Curve(), primitiveUpdateInfo);
     break;
    default:
     MathUtil.ML_ASSERT(false);
     break;
     }
     // Texture layers are updated only for as many layers as the draw type references; texture_[1]
     // is reached only when the count is at least 2.
     if (1 <= cnt_texref)
     {
      switch (res.Texture_Layer1_TextureAnimationType()) {
    case TextureAnimationTypeConst.TextureAnimationTypeConst_Nothing:
     policy.Implementations.Texture_Nothing.Update(ref p.texture_[0], update_info);
     break;
    case TextureAnimationTypeConst.TextureAnimationTypeConst_Crop:
     policy.Implementations.Texture_Crop.
      Update(ref p.texture_[0],
             update_info,
             random,
             res.Texture_Layer1_CropRandom(),
             res.Texture_Layer1_AnimationSpeed(),
             res.Texture_Layer1_TextureCropAnimationType());
     break;
    case TextureAnimationTypeConst.TextureAnimationTypeConst_Scroll:
     policy.Implementations.Texture_Scroll.
      Update(ref p.texture_[0],
             update_info,
             res.Texture_Layer1_VScrollSpeed(),
             res.Texture_Layer1_HScrollSpeed());
     break;
    case TextureAnimationTypeConst.TextureAnimationTypeConst_Pattern:
     policy.Implementations.Texture_Pattern.
      Update(ref p.texture_[0],
             update_info,
             random,
             res.Texture_Layer1_CropRandom(),
             res.Texture_Layer1_AnimationSpeed(),
             res.Texture_Layer1_Pattern());
     break;
    case TextureAnimationTypeConst.TextureAnimationTypeConst_Transform:
     policy.Implementations.Texture_Transform.Update(ref p.texture_[0], update_info);
     break;
    default:
     MathUtil.ML_ASSERT(false);
     break;
     }
     }
     if (2 <= cnt_texref)
     {
      switch (res.Texture_Layer2_TextureAnimationType()) {
    case TextureAnimationTypeConst.TextureAnimationTypeConst_Nothing:
     policy.Implementations.Texture_Nothing.Update(ref p.texture_[1], update_info);
     break;
    case TextureAnimationTypeConst.TextureAnimationTypeConst_Crop:
     policy.Implementations.Texture_Crop.
      Update(ref p.texture_[1],
             update_info,
             random,
             res.Texture_Layer2_CropRandom(),
             res.Texture_Layer2_AnimationSpeed(),
             res.Texture_Layer2_TextureCropAnimationType());
     break;
    case TextureAnimationTypeConst.TextureAnimationTypeConst_Scroll:
     policy.Implementations.Texture_Scroll.
      Update(ref p.texture_[1],
             update_info,
             res.Texture_Layer2_VScrollSpeed(),
             res.Texture_Layer2_HScrollSpeed());
     break;
    case TextureAnimationTypeConst.TextureAnimationTypeConst_Pattern:
     policy.Implementations.Texture_Pattern.
      Update(ref p.texture_[1],
             update_info,
             random,
             res.Texture_Layer2_CropRandom(),
             res.Texture_Layer2_AnimationSpeed(),
             res.Texture_Layer2_Pattern());
     break;
    case TextureAnimationTypeConst.TextureAnimationTypeConst_Transform:
     policy.Implementations.Texture_Transform.Update(ref p.texture_[1], update_info);
     break;
    default:
     MathUtil.ML_ASSERT(false);
     break;
     }
     }
    }

    // Constant alpha needs no per-frame work, while the curve variant recomputes alpha from life
    // rate and seed. Alpha is prepared before color because every color Prepare below reads
    // p.alpha_.
    switch (res.Blend_Basic_BlendAlphaType()) {
    case BlendAlphaTypeConst.BlendAlphaTypeConst_Constant:
     break;
    case BlendAlphaTypeConst.BlendAlphaTypeConst_Curve:
     policy.Implementations.Blend_Curve.
      Prepare(ref p.alpha_,
              res.Blend_Basic_Range(),
              res.Blend_Basic_Curve(),
              p.LifeRate(),
              p.random_seed_);
     break;
    default:
     MathUtil.ML_ASSERT(false);
     break;
    }

    // Flat color computes only the left-top corner and copies that value to the other three
    // corners, so all four match. Otherwise each corner is prepared from its own range, curve and
    // channel-sync settings.
    if (res.Color_Basic_Flat()) {
        switch (res.Color_Basic_ColorType()) {
    case ColorTypeConst.ColorTypeConst_Constant:
     policy.Implementations.Color_Constant.Prepare(ref p.color_left_top_, p.alpha_);
     break;
    case ColorTypeConst.ColorTypeConst_Curve:
     policy.Implementations.Color_Curve.
      Prepare(ref p.color_left_top_,
              res.Color_VertexLeftTop_Range(),
              res.Color_VertexLeftTop_Curve(),
              res.Color_VertexLeftTop_RandomChannelSync(),
              p.LifeRate(),
              p.random_seed_, p.alpha_);
     break;
    default:
     MathUtil.ML_ASSERT(false);
     break;
        }
        // Copies are taken after the switch so they pick up this frame's left-top value.
        p.color_right_top_.value_.set(p.color_left_top_.value_);
        p.color_left_bottom_.value_.set(p.color_left_top_.value_);
        p.color_right_bottom_.value_.set(p.color_left_top_.value_);
    } else {
        switch (res.Color_Basic_ColorType()) {
    case ColorTypeConst.ColorTypeConst_Constant:
     policy.Implementations.Color_Constant.Prepare(ref p.color_left_top_, p.alpha_);
     policy.Implementations.Color_Constant.Prepare(ref p.color_right_top_, p.alpha_);
     policy.Implementations.Color_Constant.Prepare(ref p.color_left_bottom_, p.alpha_);
     policy.Implementations.Color_Constant.Prepare(ref p.color_right_bottom_, p.alpha_);
     break;
    case ColorTypeConst.ColorTypeConst_Curve:
     policy.Implementations.Color_Curve.
      Prepare(ref p.color_left_top_,
              res.Color_VertexLeftTop_Range(),
              res.Color_VertexLeftTop_Curve(),
              res.Color_VertexLeftTop_RandomChannelSync(),
              p.LifeRate(),
              p.random_seed_, p.alpha_);
     policy.Implementations.Color_Curve.
      Prepare(ref p.color_right_top_,
              res.Color_VertexRightTop_Range(),
              res.Color_VertexRightTop_Curve(),
              res.Color_VertexRightTop_RandomChannelSync(),
              p.LifeRate(),
              p.random_seed_, p.alpha_);
     policy.Implementations.Color_Curve.
      Prepare(ref p.color_left_bottom_,
              res.Color_VertexLeftBottom_Range(),
              res.Color_VertexLeftBottom_Curve(),
              res.Color_VertexLeftBottom_RandomChannelSync(),
              p.LifeRate(),
              p.random_seed_, p.alpha_);
     policy.Implementations.Color_Curve.
      Prepare(ref p.color_right_bottom_,
              res.Color_VertexRightBottom_Range(),
              res.Color_VertexRightBottom_Curve(),
              res.Color_VertexRightBottom_RandomChannelSync(),
              p.LifeRate(),
              p.random_seed_, p.alpha_);
     break;
    default:
     MathUtil.ML_ASSERT(false);
     break;
        }
    }

    // Deformation is prepared on every active frame, including the first one. Only the curve
    // variant depends on life rate and seed.
    switch (res.Deformation_Basic_TransformType()) {
    case TransformTypeConst.TransformTypeConst_Constant:
     policy.Implementations.Transform_Constant.Prepare(ref p.transform_);
     break;
    case TransformTypeConst.TransformTypeConst_Curve:
     policy.Implementations.Transform_Curve.Prepare(ref p.transform_,
                                         res.Deformation_Size_Curve(),
                                         p.LifeRate(),
                                         p.random_seed_);
     break;
    case TransformTypeConst.TransformTypeConst_Vertex:
     policy.Implementations.Transform_Vertex.Prepare(ref p.transform_);
     break;
    default:
     MathUtil.ML_ASSERT(false);
     break;
    }

    // Advances only for active primitives, which keeps the written indices packed with no gaps.
    ++actived_indices_idx;
   }
  }
  return actived_indices_idx;
 }

 /// <summary>
 /// Sets the packet's facing position for facing quads. Root leaves it unchanged, Camera uses the
 /// translation of the inverse view matrix, and User takes the position supplied by draw_info.
 /// Other quad types leave pdi untouched.
 /// </summary>
 public static void
  SetFacingSetting(PacketDrawInfo pdi, DrawInfo draw_info, Resources.Quad res)
 {
  if (res.Detail_Basic_QuadType() == QuadTypeConst.QuadTypeConst_Facing) {
    switch (res.Detail_Basic_FacingType()) {
    case FacingTypeConst.FacingTypeConst_Root:
     break;
    case FacingTypeConst.FacingTypeConst_Camera:
     // The inverse view matrix maps view space back to world space, so its translation is the
     // camera position. It passes through the shared scratchVector1.
     draw_info.InverseViewMatrix().translate(ref scratchVector1);
     pdi.facing_position_.set(scratchVector1);
     break;
    case FacingTypeConst.FacingTypeConst_User:
     pdi.facing_position_.set(draw_info.FacingPosition());
     break;
    default:
     MathUtil.ML_ASSERT(false);
     break;
    }
  }
 }

 /// <summary>
 /// Pushes the active primitives to dst first. Then, only if previous positions are needed, it
 /// updates each active primitive's previous_position_ from its parent matrix. Because the push
 /// comes first, any previous position read during the push is the one stored by the earlier call.
 /// </summary>
 public static void MakeVertex(Drawing.Quad dst, List<Primitive> prim,
                               int active_node_count,
                               List<int> active_node_index_array,
                               int index_begin, DrawInfo draw_info,
                               PacketDrawInfo packet_draw_info,
                               Resources.Quad res, int vertex_offset,
                               bool is_interchanged_bm2)
 {
  dst.PushRange(prim, active_node_count, active_node_index_array,
                index_begin, draw_info, packet_draw_info, res,
                vertex_offset, is_interchanged_bm2);

  // Directional and directional-polyline quads set this directly. Other types set it only when any
  // child node of the resource is a collision field. The loop keeps scanning after a match, which
  // does not change the result.
  bool has_field = false;
  if (res.Detail_Basic_QuadType() == QuadTypeConst.QuadTypeConst_Directional ||
      res.Detail_Basic_QuadType() ==
      QuadTypeConst.QuadTypeConst_DirectionalPolyline)
  {
   has_field = true;
  } else {
   List<fileformat.BinaryFormat.Base> list = res.ChildArray();
   foreach (fileformat.BinaryFormat.Base b in list)
   {
    if (b.NodeType == NodeTypeConst.NodeTypeConst_FieldCollision)
     has_field = true;
   }
  }
  if (has_field) {
   for (int i = 0; i < active_node_count; ++i) {
    int active_node_index = active_node_index_array[i];
    Primitive p = prim[active_node_index];
    // Stored after the vertices are pushed, ready for the next call.
    p.SetPreviousPosition(p.GetParentMatrix());
   }
  }
 }

 /// <summary>
 /// With Z info enabled, the active indices are sorted and one Z record per primitive is appended
 /// to z_list. Otherwise they are sorted only if the resource asks for Z sorting, and they stay in
 /// update order if neither holds.
 /// </summary>
 public static void ZSort(List<Primitive> prim_list,
                          int active_node_count,
                          List<int> active_node_index_array,
                          DrawInfo draw_info, Resources.Quad res,
                          WholeZInfo z_info, PrimZList z_list)
 {
  if (z_info.is_enabled_) {
   ZSort(prim_list, active_node_count, active_node_index_array, draw_info);
   MakeZInfoList(prim_list, active_node_count,
                 active_node_index_array, z_list, z_info);
  } else if (res.Basic_Basic_ZSort()) {
   ZSort(prim_list, active_node_count, active_node_index_array, draw_info);
  }
 }

 /// <summary>
 /// Computes a Z for each active primitive and sorts only the first active_node_count entries of
 /// the index list. Entries past that count stay in place.
 /// </summary>
 static void ZSort(List<Primitive> prim_list,
                   int active_node_count,
                   List<int> active_node_index_array, DrawInfo draw_info)
 {
  draw_info.InverseViewMatrix().translate(ref scratchVector1);
  MathUtil.vector3d camerapos = scratchVector1;
  for (int i = 0; i < active_node_count; ++i) {
   int j = active_node_index_array[i];
   Primitive p = prim_list[j];
   // Centre position from translation and field state under the parent matrix, computed the same
   // way as in SetPreviousPosition.
   Drawing.policy.MakeCenterPosition(ref t_pos,
                                  p.translate_, p.field_info_,
                                  p.GetParentMatrix());
   // Transforms the centre into view space before its Z is taken.
   t_pos.mul(draw_info.ViewMatrix());
   // The stored Z is the view-space Z minus the camera Z. For example, a view-space Z of -12 with
   // the camera at Z 2 stores -14.
   p.SetZ(t_pos.Z - camerapos.Z);
  }
  // Points the shared comparer at this list so Compare reads Z from the primitives just updated.
  t_zcomparer.SetList(prim_list);
  active_node_index_array.Sort(0, active_node_count, t_zcomparer);
 }

 /// <summary>
 /// Appends one record per active primitive in their current, already sorted order. Each record
 /// carries the emitter index, a vertex buffer offset and the primitive's Z.
 /// </summary>
 static void MakeZInfoList(List<Primitive> prim_list,
                           int active_node_count,
                           List<int> active_node_index_array,
                           PrimZList z_list, WholeZInfo z_info)
 {
  for (int i = 0; i < active_node_count; ++i) {
   int j = active_node_index_array[i];
   Primitive p = prim_list[j];
   PrimZInfo data = z_list.Push();
   data.emitter_index_ = z_info.emitter_index_;
   // The offset follows the primitive's position in the sorted list. For example, vertex_head_
   // 100, prim_vtx_size_ 4 and i 2 give 108.
   data.vertex_buffer_ = z_info.vertex_head_ + i * z_info.prim_vtx_size_;
   // Each record draws exactly one primitive.
   data.draw_count_ = 1;
   data.z_value_ = p.GetZ();
  }
 }
}

}}}}
