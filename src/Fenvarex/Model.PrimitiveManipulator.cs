/*
 * Per-frame driving of model-type effect primitives. Update advances each primitive's life and
 * skips those that are not active. It writes the indices of active ones into an index list, then
 * advances scale, rotation, translation, texture scroll, alpha and color from the resource's
 * settings. SetDriveMatrix, MakeVertex and ZSort work only on the first active_node_count entries
 * of such an index list, each entry indexing into prim. SetFacingSetting chooses the facing point
 * for facing models. ZSort orders the active indices by view-space depth and can emit
 * per-primitive Z records. Every call reuses the same static scratch matrix, vectors, update info
 * and comparer.
 */
using System;
using System.Collections.Generic;
using matrix44 = Fenvarex.MathUtil.matrix44;
using vector3d = Fenvarex.MathUtil.vector3d;
using random = Fenvarex.MathUtil.random;

namespace Fenvarex
{
public partial class EffectSystem
{
	public partial class Primitives
	{
		public partial class model
		{


			public partial class PrimitiveManipulator
			{
				/// <summary>
				/// All operations are static; the constructor does nothing.
				/// </summary>
				public PrimitiveManipulator()
				{
				}
				/// <summary>
				/// For each active model primitive, builds the parent matrix from the hierarchy
				/// matrix of the matching ParentParam. The packet and the ParentParam are picked by
				/// the same index as the primitive. Like the common SetDriveMatrix, it applies
				/// rotation, then row lengths, then translation, but the current parent comes from
				/// pp rather than from an argument.
				/// </summary>
				public static void SetDriveMatrix(List<Packet> packet_array,
					List<Primitive> prim,
					int active_node_count,
					List<int> active_node_index_array,
					EffectSystem.Resources.Model res,
					List<ParentParam> parent_param)
				{
					// Checks at every call that the influence enums keep their members in
					// increasing order and below their _MAX member.
					MathUtil.ML_STATIC_ASSERT(TranslateParentNodeInfluenceTypeConst.TranslateParentNodeInfluenceTypeConst_On < TranslateParentNodeInfluenceTypeConst.TranslateParentNodeInfluenceTypeConst_OnGenerateTime);
					MathUtil.ML_STATIC_ASSERT(TranslateParentNodeInfluenceTypeConst.TranslateParentNodeInfluenceTypeConst_OnGenerateTime < TranslateParentNodeInfluenceTypeConst.TranslateParentNodeInfluenceTypeConst_MAX);
					MathUtil.ML_STATIC_ASSERT(RotateParentNodeInfluenceTypeConst.RotateParentNodeInfluenceTypeConst_Off < RotateParentNodeInfluenceTypeConst.RotateParentNodeInfluenceTypeConst_On);
					MathUtil.ML_STATIC_ASSERT(RotateParentNodeInfluenceTypeConst.RotateParentNodeInfluenceTypeConst_On < RotateParentNodeInfluenceTypeConst.RotateParentNodeInfluenceTypeConst_OnGenerateTime);
					MathUtil.ML_STATIC_ASSERT(RotateParentNodeInfluenceTypeConst.RotateParentNodeInfluenceTypeConst_OnGenerateTime < RotateParentNodeInfluenceTypeConst.RotateParentNodeInfluenceTypeConst_MAX);
					MathUtil.ML_STATIC_ASSERT(ScaleParentNodeInfluenceTypeConst.ScaleParentNodeInfluenceTypeConst_Off < ScaleParentNodeInfluenceTypeConst.ScaleParentNodeInfluenceTypeConst_On);
					MathUtil.ML_STATIC_ASSERT(ScaleParentNodeInfluenceTypeConst.ScaleParentNodeInfluenceTypeConst_On < ScaleParentNodeInfluenceTypeConst.ScaleParentNodeInfluenceTypeConst_OnGenerateTime);
					MathUtil.ML_STATIC_ASSERT(ScaleParentNodeInfluenceTypeConst.ScaleParentNodeInfluenceTypeConst_OnGenerateTime < ScaleParentNodeInfluenceTypeConst.ScaleParentNodeInfluenceTypeConst_MAX);
					MathUtil.ML_STATIC_ASSERT(TranslateParentNodeInfluenceTypeConst.TranslateParentNodeInfluenceTypeConst_On < TranslateParentNodeInfluenceTypeConst.TranslateParentNodeInfluenceTypeConst_MAX);
					MathUtil.ML_STATIC_ASSERT(RotateParentNodeInfluenceTypeConst.RotateParentNodeInfluenceTypeConst_Off < RotateParentNodeInfluenceTypeConst.RotateParentNodeInfluenceTypeConst_MAX);
					MathUtil.ML_STATIC_ASSERT(ScaleParentNodeInfluenceTypeConst.ScaleParentNodeInfluenceTypeConst_Off < ScaleParentNodeInfluenceTypeConst.ScaleParentNodeInfluenceTypeConst_MAX);

					// The three influence options are read from the resource once and apply to
					// every active primitive.
					EffectSystem.TranslateParentNodeInfluenceTypeConst t_type = res.Basic_ParentNodeInfluence_TranslateParentNodeInfluenceType();
					EffectSystem.RotateParentNodeInfluenceTypeConst r_type = res.Basic_ParentNodeInfluence_RotateParentNodeInfluenceType();
					EffectSystem.ScaleParentNodeInfluenceTypeConst s_type = res.Basic_ParentNodeInfluence_ScaleParentNodeInfluenceType();

					for (int i = 0; i < active_node_count; i++)
					{
						// i walks the compacted active list. index is the primitive's real slot in
						// prim, packet_array and parent_param.
						int index = active_node_index_array[i];
						EffectSystem.Primitives.model.Primitive p = prim[index];
						EffectSystem.Primitives.Packet packet = packet_array[index];

						ParentParam pp = parent_param[index];

						// Resets the shared scratch objects before each primitive, because m and
						// temp_v0 start out referring to them.
						scratchMatrix.set_unit();
						scratchRowLength.set_unit();
						// INLINE記述
						matrix44 m = scratchMatrix;
						vector3d temp_v0 = scratchRowLength;
						// hm and hm_row_length are the current parent's matrix and row lengths.
						// They are used by the On branches and by the scale Off unit test.
						matrix44 hm = pp.Base().HierarchyMatrix();
						vector3d hm_row_length = pp.Base().HierarchyMatrixRowLength();

						// Off gives identity, On copies hm, and OnGenerateTime takes the matrix
						// stored on the primitive at generation time.
						switch (r_type)
						{
							case RotateParentNodeInfluenceTypeConst.RotateParentNodeInfluenceTypeConst_Off:
								m.set_unit();
								break;
							case RotateParentNodeInfluenceTypeConst.RotateParentNodeInfluenceTypeConst_On:
								m.set(hm);
								break;
							// This branch rebinds m to the packet's generate-time matrix and then
							// fills it from the primitive. Later steps work on that object rather
							// than on scratchMatrix.
							case RotateParentNodeInfluenceTypeConst.RotateParentNodeInfluenceTypeConst_OnGenerateTime:
								// 生成時にファイル側からパーティクル側へセット
								m = packet.generate_time_hierarchy_parent_matrix_;
								m.set(p.GetGenerateTimeParentMatrix());
								break;
							default:
								MathUtil.ML_ASSERT(false);
								break;
						}
						switch (s_type)
						{
							case ScaleParentNodeInfluenceTypeConst.ScaleParentNodeInfluenceTypeConst_Off:
								// If the parent's rows already have length 1, set_scale is enough.
								// Otherwise each row is normalized so only direction is kept.
								if (hm_row_length.is_unit())
								{
									// 辺の長さ率が(1.0, 1.0, 1.0)なら、辺の長さを測る必要がない
									// 行列の基底を使うだけ
									m.set_scale(1f, 1f, 1f);
								}
								else
								{
									m.normalize_row(ref temp_v0, matrix44.row.x);
									m.normalize_row(ref temp_v0, matrix44.row.y);
									m.normalize_row(ref temp_v0, matrix44.row.z);
								}
								// Scale Off always yields a stored scale of (1,1,1). The fourth
								// component is also set to 1.
								temp_v0.set(1f, 1f, 1f, 1f);
								break;
							case ScaleParentNodeInfluenceTypeConst.ScaleParentNodeInfluenceTypeConst_On:
								// temp_v0 serves as scratch for the row operation. For example,
								// hm_row_length (3,3,3) stretches each basis row of m to length 3.
								m.set_row_length(ref temp_v0, matrix44.row.x, hm_row_length.X);
								m.set_row_length(ref temp_v0, matrix44.row.y, hm_row_length.Y);
								m.set_row_length(ref temp_v0, matrix44.row.z, hm_row_length.Z);
								// After the rows are sized, temp_v0 is rebound to hm_row_length,
								// and that becomes the stored scale.
								temp_v0 = hm_row_length;
								break;
							// temp_v0 is rebound to the packet's generate-time row-length vector.
							// It serves as scratch for the row resizing and is then overwritten
							// with the generate-time scale.
							case ScaleParentNodeInfluenceTypeConst.ScaleParentNodeInfluenceTypeConst_OnGenerateTime:
								// 生成時にファイル側からパーティクル側へセットしている
								temp_v0 = packet.generate_time_hierarchy_parent_matrix_row_length_;// 親のスケール
					
								vector3d temp_g_scale = p.GetGenerateTimeParentScale();
								m.set_row_length(ref temp_v0, matrix44.row.x, temp_g_scale.X);
								m.set_row_length(ref temp_v0, matrix44.row.y, temp_g_scale.Y);
								m.set_row_length(ref temp_v0, matrix44.row.z, temp_g_scale.Z);
								temp_v0.set(temp_g_scale);
								break;
							default:
								MathUtil.ML_ASSERT(false);
								break;
						}
						// Runs last, so it replaces any translation copied in by the rotate step.
						// The translation is read into scratchTranslate first and then written
						// into m.
						switch (t_type)
						{
							case TranslateParentNodeInfluenceTypeConst.TranslateParentNodeInfluenceTypeConst_On:
								hm.translate(ref scratchTranslate);
								m.set_translate(scratchTranslate);
								break;
							case TranslateParentNodeInfluenceTypeConst.TranslateParentNodeInfluenceTypeConst_OnGenerateTime:
								// 生成時にファイル側からパーティクル側へセットしている
								p.GetGenerateTimeParentMatrix().translate(ref scratchTranslate);
								m.set_translate(scratchTranslate);
								break;
							default:
								MathUtil.ML_ASSERT(false);
								break;
						}


						// Matrix and scale are stored in the same pass, so they describe the same
						// row lengths.
						p.SetParentMatrixCopy(m);

						p.SetParentScaleCopy(temp_v0);
					}
				}

				/// <summary>
				/// Advances every primitive in prim[start..end). It writes the indices of those
				/// that remain active into active_node_index, starting at offset_index, and returns
				/// how many it wrote. For example, with start 0, end 4, offset_index 10 and only
				/// slots 1 and 3 active, entries 10 and 11 become 1 and 3, and the result is 2.
				/// </summary>
				public static int Update(List<Primitive> prim,
					int start,
					int end,
					List<int> active_node_index,
					int offset_index,
					EffectSystem.UpdateInfo update_info,
					EffectSystem.Resources.Model res,
					random random
					)
				{
					int ret = 0;
					for (int i = start; i < end; i++)
					{
						Primitive p = prim[i];
						// Read before life_.Update, so it reflects the state at the start of this
						// call.
						bool is_first = p.IsFirstFrame();

						// Life advances for every primitive in the range, including ones that then
						// turn out inactive and are skipped.
						p.life_.Update(update_info);

						// ノードが未生成ならば処理しない
						// 消滅も同様
						if (!p.IsActive())
						{
							// ノード未生成や、処理が終わっていればならば、処理しない
							continue;
						}
						// The target slot must already exist in active_node_index, because List's
						// indexer does not grow the list.
						active_node_index[offset_index + ret] = i;

						// The same seed drives the curve-based transform updates through
						// scratchUpdateInfo, as well as the alpha and color curves below.
						uint rs = p.random_seed_;


						// scratchUpdateInfo is shared static state. It is refilled for each
						// primitive before any policy that takes it is called.
						scratchUpdateInfo.life_rate_ = p.LifeRate();
						scratchUpdateInfo.random_seed_ = rs;


						// On a primitive's first frame, scale, rotation, translation and texture
						// scroll are left as they are. Alpha and color are still prepared below.
						if (!is_first)
						{
							// The resource's scale type picks the policy that advances p.scale_ in
							// place through ref. Only the curve policies receive the range, the
							// curve and the per-primitive life rate and seed.
							switch (res.Scale_Basic_ScaleType())
							{
								case ScaleTypeConst.ScaleTypeConst_Constant:
									EffectSystem.policy.Implementations.MatrixScale_Constant.Update(ref p.scale_,
										update_info,
										res.Scale_Basic_Square()
										);
									break;
								case ScaleTypeConst.ScaleTypeConst_NewtonDynamics:
									EffectSystem.policy.Implementations.MatrixScale_Newtondynamics.Update(ref p.scale_,
										update_info,
										res.Scale_Basic_Square()
										);
									break;
								case ScaleTypeConst.ScaleTypeConst_CurveValue:
									EffectSystem.policy.Implementations.MatrixScale_CurveValue.Update(ref p.scale_,
										update_info,
										res.Scale_Basic_Square(),
										res.Scale_Value_Range(),
										res.Scale_Value_Curve(),
										scratchUpdateInfo);
									break;
								case ScaleTypeConst.ScaleTypeConst_CurveSpeed:
									EffectSystem.policy.Implementations.MatrixScale_CurveSpeed.Update(ref p.scale_,
										update_info,
										res.Scale_Basic_Square(),
										res.Scale_Speed_Range(),
										res.Scale_Speed_Curve(),
										scratchUpdateInfo);
									break;
								default:
									MathUtil.ML_ASSERT(false);
									break;
							}
							// Rotation follows the same pattern. The Constant and NewtonDynamics
							// policies take only update_info.
							switch (res.Rotate_Basic_RotateType())
							{
								case RotateTypeConst.RotateTypeConst_Constant:
									EffectSystem.policy.Implementations.MatrixRotate_Constant.Update(ref p.rotate_,
										update_info);
									break;
								case RotateTypeConst.RotateTypeConst_NewtonDynamics:
									EffectSystem.policy.Implementations.MatrixRotate_Newtondynamics.Update(ref p.rotate_,
										update_info);
									break;
								case RotateTypeConst.RotateTypeConst_CurveValue:
									EffectSystem.policy.Implementations.MatrixRotate_CurveValue.Update(ref p.rotate_,
										update_info,
										res.Rotate_Value_Range(),
										res.Rotate_Value_Curve(),
										scratchUpdateInfo);
									break;
								case RotateTypeConst.RotateTypeConst_CurveSpeed:
									EffectSystem.policy.Implementations.MatrixRotate_CurveSpeed.Update(ref p.rotate_,
										update_info,
										res.Rotate_Speed_Range(),
										res.Rotate_Speed_Curve(),
										scratchUpdateInfo);
									break;
								default:
									MathUtil.ML_ASSERT(false);
									break;
							}
							// Translation also follows the same pattern and advances p.translate_
							// in place.
							switch (res.Translate_Basic_TranslateType())
							{
								case TranslateTypeConst.TranslateTypeConst_Constant:
									EffectSystem.policy.Implementations.MatrixTranslate_Constant.Update(ref p.translate_,
										update_info);
									break;
								case TranslateTypeConst.TranslateTypeConst_NewtonDynamics:
									EffectSystem.policy.Implementations.MatrixTranslate_Newtondynamics.Update(ref p.translate_,
										update_info);
									break;
								case TranslateTypeConst.TranslateTypeConst_CurveValue:
									EffectSystem.policy.Implementations.MatrixTranslate_CurveValue.Update(ref p.translate_,
										update_info,
										res.Translate_Value_Range(),
										res.Translate_Value_Curve(),
										scratchUpdateInfo);
									break;
								case TranslateTypeConst.TranslateTypeConst_CurveSpeed:
									EffectSystem.policy.Implementations.MatrixTranslate_CurveSpeed.Update(ref p.translate_,
										update_info,
										res.Translate_Speed_Range(),
										res.Translate_Speed_Curve(),
										scratchUpdateInfo);
									break;
								default:
									MathUtil.ML_ASSERT(false);
									break;
							}
							// テクスチャスクロール(レイヤー0のみ)
							EffectSystem.policy.Implementations.ModelTexture_Scroll.Update(ref p.texture_[0],
								update_info,
								res.Model_TextureLayer1_VScrollSpeed(),
								res.Model_TextureLayer1_HScrollSpeed()
								);
						}
						// Constant alpha leaves p.alpha_ unchanged. Curve alpha recomputes it from
						// the life rate and seed.
						switch (res.Blend_Basic_BlendAlphaType())
						{
							case BlendAlphaTypeConst.BlendAlphaTypeConst_Constant:
								break;
							case BlendAlphaTypeConst.BlendAlphaTypeConst_Curve:
								EffectSystem.policy.Implementations.Blend_Curve.Prepare(ref p.alpha_,
									res.Blend_Basic_Range(),
									res.Blend_Basic_Curve(),
									p.LifeRate(),
									rs);
								break;
							default:
								MathUtil.ML_ASSERT(false);
								break;
						}
						// Color is prepared after alpha because both color policies take the
						// p.alpha_ just computed.
						switch (res.Color_Basic_ColorType())
						{
							case ColorTypeConst.ColorTypeConst_Constant:
								EffectSystem.policy.Implementations.Color_Constant.Prepare(
									ref p.color_center_,
									p.alpha_
									);
								break;
							case ColorTypeConst.ColorTypeConst_Curve:
								EffectSystem.policy.Implementations.Color_Curve.Prepare(
									ref p.color_center_,
									res.Color_Center_Range(),
									res.Color_Center_Curve(),
									res.Color_Center_RandomChannelSync(),
									p.LifeRate(),
									rs,
									p.alpha_
									);
								break;
							default:
								MathUtil.ML_ASSERT(false);
								break;
						}
						// Counts only primitives that passed the active check. This also advances
						// the next write position in active_node_index.
						++ret;
					}
					return ret;
				}

				/// <summary>
				/// Only acts when the model type is Facing. For other model types, and for
				/// FacingTypeConst_Root, pdi.facing_position_ is not touched.
				/// </summary>
				public static void SetFacingSetting(EffectSystem.PacketDrawInfo pdi,
					EffectSystem.DrawInfo draw_info,
					EffectSystem.Resources.Model res)
				{
					if (res.Detail_Basic_ModelType() == ModelTypeConst.ModelTypeConst_Facing)
					{
						switch (res.Detail_Basic_FacingType())
						{
							case FacingTypeConst.FacingTypeConst_Root:
								break;
							case FacingTypeConst.FacingTypeConst_Camera:
								// The translation of the inverse view matrix is the camera's world
								// position, so Camera facing targets the viewer.
								draw_info.InverseViewMatrix().translate(ref scratchTranslate);
								pdi.facing_position_.set(scratchTranslate);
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
				/// Writes the vertices of all active primitives into dst, then refreshes each
				/// primitive's previous position if the model needs it. PushRange runs first, so it
				/// still sees the previous position stored on an earlier call.
				/// </summary>
				public static void MakeVertex(EffectSystem.Drawing.Model dst, 
					List<Primitive> prim,
					int active_node_count,
					List<int> active_node_index_array,
					int index_begin,
					DrawInfo draw_info,
					PacketDrawInfo packet_draw_info,
					EffectSystem.Resources.Model res,
					int vertex_offset,
					bool is_interchanged_bm2
					)
				{
					dst.PushRange(prim,
						 active_node_count,
						 active_node_index_array,
						index_begin,
						draw_info,
						packet_draw_info,
						res,
						vertex_offset,
						is_interchanged_bm2
						);


					// 前のフレームの位置を使用しているノードがあれば
					bool use_previous_position = false;
					// Directional and DirectionalPolyline models always need the previous
					// position.
					if (res.Detail_Basic_ModelType() == ModelTypeConst.ModelTypeConst_Directional
						|| res.Detail_Basic_ModelType() == ModelTypeConst.ModelTypeConst_DirectionalPolyline)
						use_previous_position = true;
					else
					{
						// Other model types need it only when some child node is a FieldCollision
						// node. The loop checks every child, and one match is enough.
						List<EffectSystem.fileformat.BinaryFormat.Base> children = res.ChildArray();
						for (int i = 0; i < children.Count; i++)
						{
							if (children[i].NodeType == NodeTypeConst.NodeTypeConst_FieldCollision)
								use_previous_position = true;
						}
					}
					if (use_previous_position == true)
					{
						// 前のフレームの行列を利用して計算する
						// 現在より前の変数は全部1フレーム古い
						for (int i = 0; i < active_node_count; i++)
						{
							int index = active_node_index_array[i];
							EffectSystem.Primitives.model.Primitive p = prim[index];
							// Stores the current parent matrix as the previous position for the
							// next call, after this call's vertices are already built.
							p.SetPreviousPosition(p.GetParentMatrix());
						}
					}
				}

				/// <summary>
				/// Sorts the active indices by depth when Z info is enabled or the resource asks
				/// for Z sorting. If neither is set, the index order from Update is kept. With Z
				/// info enabled, it also pushes one Z record per active primitive, in sorted order.
				/// </summary>
				public static void ZSort(List<Primitive> prim_list,
					int active_node_count,
					List<int> active_node_index_array,
					DrawInfo draw_info,
					EffectSystem.Resources.Model res,
					WholeZInfo z_info,
					PrimZList z_list)
				{
					if (z_info.is_enabled_)
					{
						ZSort(prim_list,
							 active_node_count,
							 active_node_index_array,
							 draw_info
							);
						MakeZInfoList(prim_list,
							 active_node_count,
							 active_node_index_array,
							 z_list,
							z_info);
					}
					else if (res.Basic_Basic_ZSort())
					{
						ZSort(prim_list,
							 active_node_count,
							 active_node_index_array,
							 draw_info
							);
					}
				}

				/// <summary>
				/// Gives each active primitive a view-space depth, then sorts the first
				/// active_node_count entries of the index array by that depth. Entries past
				/// active_node_count are left in place.
				/// </summary>
				private static void ZSort(List<Primitive> prim_list,
					int active_node_count,
					List<int> active_node_index_array,
					DrawInfo draw_info)
				{
					vector3d temp_v0 = new vector3d();
					// The translation of the inverse view matrix gives the camera position, used
					// below as the depth origin.
					draw_info.InverseViewMatrix().translate(ref scratchTranslate);
					vector3d view_position = scratchTranslate;
					for (int i = 0; i < active_node_count; i++)
					{
						int index = active_node_index_array[i];
						Primitive p = prim_list[index];
						// Uses the primitive's center, built from its translation, field info and
						// parent matrix, and then moved into view space.
						EffectSystem.Drawing.policy.MakeCenterPosition(ref temp_v0,
							p.translate_,
							p.field_info_,
							p.GetParentMatrix());
						temp_v0.mul(draw_info.ViewMatrix());
						// Depth is the view-space Z of the center minus the camera's Z.
						p.SetZ(temp_v0.Z - view_position.Z);
					}
					// The shared comparer is pointed at this list before sorting, because it looks
					// up Z through the indices being sorted.
					z_comparer.SetList(prim_list);
					active_node_index_array.Sort(
							0,
							active_node_count,
							z_comparer);
				}


				/// <summary>
				/// Pushes one PrimZInfo for each active primitive, in the current order of the
				/// index array. Each entry has a draw count of 1 and the primitive's Z.
				/// </summary>
				static void MakeZInfoList(List<Primitive> prim_list,
					int active_node_count,
					List<int> active_node_index_array,
					PrimZList z_list,
					WholeZInfo z_info)
				{
					for (int i = 0; i < active_node_count; i++)
					{
						int index = active_node_index_array[i];
						Primitive p = prim_list[index];
						PrimZInfo z_info2 = z_list.Push();
						z_info2.emitter_index_ = z_info.emitter_index_;
						// The offset comes from the position in the array, not from the primitive
						// index. For example, vertex_head_ 100 and prim_vtx_size_ 24 give 148 for
						// i = 2.
						z_info2.vertex_buffer_ = z_info.vertex_head_ + i * z_info.prim_vtx_size_;
						z_info2.draw_count_ = 1;
						z_info2.z_value_ = p.GetZ();
					}
				}


				/// <summary>
				/// Static scratch objects shared by every call. Each method resets or overwrites
				/// them before reading.
				/// </summary>
				static EffectSystem.PrimitiveUpdateInfo scratchUpdateInfo = new EffectSystem.PrimitiveUpdateInfo();


				static matrix44 scratchMatrix = new matrix44();
				static vector3d scratchRowLength = new vector3d();
				static vector3d scratchTranslate = new vector3d();


				/// <summary>
				/// Orders integer indices by the Z of the primitives they point to. The list must
				/// be set before use, because the static instance is created with null.
				/// </summary>
				public class ZComparer : IComparer<int>
				{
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
						// Ascending by Z. Equal Z values also return 1, since the method never
						// returns 0.
						return (list_[x].GetZ() < list_[y].GetZ()) ? -1 : 1;
					}
					private List<Primitive> list_;
				};
				/// <summary>
				/// Single shared comparer; the private ZSort points it at the current list before
				/// each sort.
				/// </summary>
				static ZComparer z_comparer = new ZComparer(null);

			};
		}
	}
}
}
