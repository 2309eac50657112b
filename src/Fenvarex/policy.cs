/*
 * Builds the per-vertex data that draws effect primitives: it places quads, particles and stripes
 * in world space, blends their colours with a parent's, and writes texture coordinates and colour
 * or position values into an interleaved float vertex buffer. It also declares the fixed header
 * layout and magic values of the binary effect file format. Vertex writers take `dst`, a starting
 * `vertex_offset` and a `stride` (floats per vertex) and write vertex k at `vertex_offset + stride
 * * k`. The matrix helpers keep their work vectors in shared static fields, so their calls must
 * not overlap.
 */
using System;


namespace Fenvarex
{
	public partial class EffectSystem
	{
		/// @ingroup io
		public partial class fileformat
		{
			/// @ingroup io_bmb
			public partial class BinaryFormat
			{
				// Binary Model Binary : ヘッダ
				public struct Header
				{
					/// <summary>
					/// Byte position of `data_flag_`: `sign_` (4 bytes) plus `version_` (4 bytes)
					/// puts it at 8, so the flag can be read before the rest of the header is
					/// decoded.
					/// </summary>
					public const int IndexOfDataFlag = 8;

					public enum MagicId
					{
						/// <summary>
						/// Packs the characters I, B, M, B into one uint with 'I' in the lowest
						/// byte, so a file starting with those four bytes reads as Sign when read
						/// little-endian.
						/// </summary>
						Sign = (((byte)('I')) | (((byte)('B')) << 8) | (((byte)('M')) << 16) | (((byte)('B')) << 24)),
						/// <summary>
						/// The same four characters in reverse byte order, which is how Sign reads
						/// when the bytes are decoded with the opposite endianness, so comparing
						/// with both tells a byte-order mismatch from a foreign file.
						/// </summary>
						ReverseSign = (((byte)('B')) | (((byte)('M')) << 8) | (((byte)('B')) << 16) | (((byte)('I')) << 24)),
						Version = 0x37,

						/// <summary>
						/// Both flags are bit 0, but they test different bytes: this one
						/// `data_flag_` and the next one `runtime_flag_`.
						/// </summary>
						DataFlag_is_little_endian = (1 << 0),
						RuntimeFlag_is_mapped = (1 << 0),
					}

					public uint sign_;
					public uint version_;
					public byte data_flag_;
					public byte runtime_flag_;
					/// <summary>
					/// Pads the 8 + 1 + 1 bytes so far out to 12, keeping the following uint
					/// offsets 4-byte aligned.
					/// </summary>
					public short Padding16;
			
					public uint node_offset_;
					public uint texture_count_;
					public uint texture_path_offset_;
					public uint texture_name_offset_;

					public uint Padding1;
					public uint model_count_;
					public uint model_path_offset_;
					public uint model_name_offset_;
			
					public uint Padding2;
					public uint model_texture_count_;
					public uint model_texture_path_offset_;
					public uint model_texture_name_offset_;

					public uint Padding3;
					public uint bmsln_count_;
					public uint bmsln_path_offset_;
					public uint bmsln_name_offset_;
			
					public uint Padding4;
					public uint emitter_count_;
					public uint emitter_offset_;

					public uint Padding5;
					public uint Padding6;
			
					public uint root_userdata_offset_;
					public uint root_advanced_frame_offset_;
					public Int32 root_total_lifetime_offset_;
					public Int32 root_whole_z_sort_offset_;
					public uint root_version1_5_offset_;
					public uint root_life_offset_;
					public uint string_offset_;
					public uint binary_offset_;
	
					public Int32 root_advanced_frame_value_;
					public Int32 root_total_lifetime_value_;
					public bool root_whole_z_sort_value_;
					public bool root_version1_5_value_;
					public Int32 root_life_value_;
				}

				/// <summary>
				/// Callback with a single `Update` method that receives a uint and a node type.
				/// </summary>
				public interface UpdateBmbInfo
				{
					void Update(uint res, NodeTypeConst node_type);
				}
			}
		}

		/// @ingroup drawing
		public partial class Drawing
		{
			public partial class policy
			{
				/// <summary>
				/// Shared scratch instances reused by every call of the matrix helpers below; each
				/// call overwrites them, so their contents mean nothing between calls.
				/// </summary>
				static MathUtil.vector3d cameraPosition = new MathUtil.vector3d();
				static MathUtil.matrix44 rotationMatrix = new MathUtil.matrix44();
				static MathUtil.vector3d t_direction = new MathUtil.vector3d();
				static MathUtil.vector3d t_axis = new MathUtil.vector3d();
				static MathUtil.matrix44 t_billboard = new MathUtil.matrix44();
				static MathUtil.vector3d upVector = new MathUtil.vector3d();
				static MathUtil.vector3d t_z_sub = new MathUtil.vector3d();
				static MathUtil.vector3d t_c_sub = new MathUtil.vector3d();
				static MathUtil.vector3d t_cam_dir = new MathUtil.vector3d();

				/// <summary>
				/// Computes a primitive's world-space centre: the translate value is transformed by
				/// `matrix`, and the field position is then added unchanged, so it is not affected
				/// by the matrix rotation or scale.
				/// </summary>
				public static void MakeCenterPosition(ref MathUtil.vector3d dst, EffectSystem.Primitives.MatrixParam translate, EffectSystem.field.FieldInfo field_info, MathUtil.matrix44 matrix)
				{
					dst.mul(translate.value_, matrix);
					dst.add(field_info.position_);
				}

				/// <summary>
				/// Same placement as MakeCenterPosition, but as a matrix. The translation is set
				/// before multiplying by `matrix` so the offset is transformed along with it. The
				/// field position is added afterwards as a plain world-space shift. The existing
				/// rotation part of `dst` is kept.
				/// </summary>
				public static void MakeMatrixTranslate(ref MathUtil.matrix44 dst, EffectSystem.Primitives.MatrixParam translate, EffectSystem.field.FieldInfo field_info, MathUtil.matrix44 matrix)
				{
					dst.set_translate(translate.value_);
					dst.mul(matrix);
					dst.add_translate(field_info.position_);
				}

				/// <summary>
				/// Rotates `dst` so its local +Y axis points along the primitive's direction of
				/// motion, given by the step from its previous position to its current one.
				/// </summary>
				public static void MakeDirectionalMatrix(ref MathUtil.matrix44 dst, MathUtil.vector3d position, MathUtil.vector3d prim_privious_position, MathUtil.vector3d prim_direction)
				{
					// 方向ビルボード建造
					t_direction.set(position);

					// With no movement since the last frame the difference would be a zero vector
					// that cannot be normalized, so the primitive's stored direction is used
					// instead.
					if (t_direction.is_equal(prim_privious_position) == true)
					{
						t_direction.set(prim_direction);
					}

					else
					{
						t_direction.sub(prim_privious_position);
					}

					t_direction.normalize();

					// The rotation axis is Y × direction and the angle is acos(Y · direction). For
					// a direction of (1, 0, 0) this gives axis (0, 0, -1) and angle π/2.
					MathUtil.vector3d unit_y = MathUtil.vector3d.UnitY;
					unit_y.cross(ref t_axis, t_direction);

					float angle = MathUtil.acosf(unit_y.dot(t_direction));

					// A zero cross product means the direction is parallel to Y and gives no axis
					// to rotate about.
					if (t_axis.length_sq() != 0)
					{
						rotationMatrix.set_unit();
						rotationMatrix.set_rot_axis(angle, t_axis.normalize());
						dst.mul(rotationMatrix);
					}

                    // 上方向と長さ方向が同じなとき、回転面が決まらないので適当な面で回す
                    else
					{
						// In that case the angle is 0 for +Y or π for -Y, and Z is any axis
						// perpendicular to Y, so turning about it still gives the right result.
						rotationMatrix.set_unit();
						rotationMatrix.set_rot_axis(angle, MathUtil.vector3d.UnitZ);
						dst.mul(rotationMatrix);
					}
				}

				/// <summary>
				/// Does the same direction rotation as MakeDirectionalMatrix, then twists `dst`
				/// about the direction so the strip's flat side faces the camera. Both the
				/// direction and the camera position are taken in world space.
				/// </summary>
				public static void MakeDierctionalPolylineMatrix(ref MathUtil.matrix44 dst, MathUtil.vector3d position, EffectSystem.DrawInfo draw_info, MathUtil.vector3d prim_privious_position, MathUtil.vector3d prim_direction)
				{
					t_direction.set(position);

					if (t_direction.is_equal(prim_privious_position) == true)
					{
						t_direction.set(prim_direction);
					}

					else
					{
						t_direction.sub(prim_privious_position);
					}

					t_direction.normalize();

					float angle;
					MathUtil.vector3d unit_y = MathUtil.vector3d.UnitY;
					unit_y.cross(ref t_axis, t_direction);

					angle = MathUtil.acosf(unit_y.dot(t_direction));

					if (t_axis.length_sq() != 0)
					{
						rotationMatrix.set_unit();
						rotationMatrix.set_rot_axis(angle, t_axis.normalize());
						dst.mul(rotationMatrix);
					}

                    // 上方向と長さ方向が同じなとき、回転面が決まらないので適当な面で回す
                    else
					{
						rotationMatrix.set_unit();
						rotationMatrix.set_rot_axis(angle, MathUtil.vector3d.UnitZ);
						dst.mul(rotationMatrix);
					}

					// Projects the rotated local Z into the plane perpendicular to the direction:
					// up -= dir · (up · dir). For dir (0, 1, 0) and up (0, 0.6, 0.8), subtracting
					// (0, 0.6, 0) and normalizing gives (0, 0, 1).
					upVector.set(MathUtil.vector3d.UnitZ);
					upVector.mul33(upVector, dst).normalize();
					t_z_sub.set(t_direction);
					t_z_sub.mul((upVector.dot(t_direction)));
					upVector.sub(t_z_sub).normalize();
					// The translation of the inverse view matrix is the camera's world position.
					draw_info.InverseViewMatrix().translate(ref cameraPosition);
					{
						// The vector from the primitive to the camera, flattened into the same
						// plane as `upVector`, so the angle between the two measures only the
						// twist around the direction.
						t_cam_dir.set(cameraPosition);
						t_cam_dir.sub(position).normalize();
						t_c_sub.set(t_direction);
						t_c_sub.mul((t_cam_dir.dot(t_direction)));
						t_cam_dir.sub(t_c_sub).normalize();
					}

					// acos returns 0 to π and loses the side, so the sign is chosen below.
					angle = MathUtil.acosf(upVector.dot(t_cam_dir));

					// `cameraPosition` is reused as scratch for camdir × up and no longer holds
					// the camera position. When that cross product points along the direction, the
					// twist is taken the other way.
					t_cam_dir.cross(ref cameraPosition, upVector);
					if (t_direction.dot(cameraPosition) > 0)
					{
						angle = -angle;
					}

					// The translation is cleared and only the 3×3 part is multiplied in, so the
					// twist changes the orientation of `dst` but not its position.
					t_billboard.set_unit();
					t_billboard.set_rot_axis(angle, t_direction);
					t_billboard.set_translate(0, 0, 0);
					dst.mul33(t_billboard);
				}

				/// <summary>
				/// Linear blend of RGB toward the parent: rate 0 keeps the child and rate 1 takes
				/// the parent. For child 0.2, parent 1.0 and rate 0.25 the result is 0.75·0.2 +
				/// 0.25·1.0 = 0.4. dst[3] is not written.
				/// </summary>
				public static void BlendParentColor(ref float[] dst, float[] child, float[] parent, float rate)
				{
					// テクスチャ数が増える事が有り得るので関数指定のアプローチに変更
					{
                        dst[0] = (1 - rate) * child[0] + rate * parent[0];
                        dst[1] = (1 - rate) * child[1] + rate * parent[1];
                        dst[2] = (1 - rate) * child[2] + rate * parent[2];
					}
				}

				/// <summary>
				/// Writes only the alpha in dst[3]; the `On` type multiplies, and any other type
				/// blends linearly like the colour.
				/// </summary>
				public static void BlendParentAlpha(ref float[] dst, float[] child, float[] parent, float rate, AlphaParentNodeInfluenceTypeConst type)
				{
					// テクスチャ数が増える事が有り得るので関数指定のアプローチに変更
					{
						if (type == AlphaParentNodeInfluenceTypeConst.AlphaParentNodeInfluenceTypeConst_On)
						{
							// For child 0.8, parent 0.5 and rate 1 this gives 0.4, and rate 0.5
							// gives 0.2. Rate 0 returns the child alpha untouched instead of zero.
							dst[3] = (rate == 0) ? child[3] : child[3] * parent[3] * rate;
						}
						else
						{
							// Linear blend: child 0.8, parent 0.4 and rate 0.5 give 0.6.
							dst[3] = (1 - rate) * child[3] + rate * parent[3];
						}
					}
				}

				// 描画情報を BM2 相当に適応させる
				public static void Bm2Blend(ref float[] color)
				{
					// Premultiplies RGB by alpha in place, leaving alpha unchanged: (1, 0.5, 0,
					// 0.5) becomes (0.5, 0.25, 0, 0.5).
					color[0] *= color[3];
					color[1] *= color[3];
					color[2] *= color[3];
				}

				/// <summary>
				/// Texture-coordinate writers for four-vertex quads. Each writes a u,v pair into
				/// the first two floats of vertices 0 to 3, in the order top-left, bottom-left,
				/// bottom-right, top-right, where bottom is top plus height. The QuadPrimitives and
				/// particle overloads pick layer `tl` from `prim.texture_` and forward to the
				/// TextureParam overload.
				/// </summary>
				public struct Texture4
				{
					/// <summary>
					/// Writes nothing, so the buffer keeps whatever UVs were already there.
					/// </summary>
					public static void PushNothing(float[] dst, int vertex_offset, EffectSystem.Primitives.QuadPrimitives.Primitive prim, EffectSystem.DrawInfo draw_info, EffectSystem.PacketDrawInfo pdi, int stride)
					{}

					public static void PushNothing(float[] dst, int vertex_offset, EffectSystem.Primitives.particle.Primitive prim, EffectSystem.DrawInfo draw_info, EffectSystem.PacketDrawInfo pdi, int stride)
					{}

					public static void PushNothing(float[] dst, int vertex_offset, EffectSystem.Primitives.TextureParam param, EffectSystem.DrawInfo draw_info, EffectSystem.PacketDrawInfo pdi, int stride)
					{}

					public static void PushCrop(float[] dst, int vertex_offset, EffectSystem.Primitives.QuadPrimitives.Primitive prim, EffectSystem.DrawInfo draw_info, EffectSystem.PacketDrawInfo pdi, int stride, EffectSystem.TextureLayer tl, EffectSystem.TextureCropAnimationTypeConst type)
					{
						Texture4.PushCrop(dst, vertex_offset, prim.texture_[(int)tl], draw_info, pdi, stride, type);
					}

					public static void PushCrop(float[] dst, int vertex_offset, EffectSystem.Primitives.particle.Primitive prim, EffectSystem.DrawInfo draw_info, EffectSystem.PacketDrawInfo pdi, int stride, EffectSystem.TextureLayer tl, EffectSystem.TextureCropAnimationTypeConst type)
					{
						Texture4.PushCrop(dst, vertex_offset, prim.texture_[(int)tl], draw_info, pdi, stride, type);
					}

					public static void PushCrop(float[] dst, int vertex_offset, EffectSystem.Primitives.TextureParam param, EffectSystem.DrawInfo draw_info, EffectSystem.PacketDrawInfo pdi, int stride, EffectSystem.TextureCropAnimationTypeConst type)
					{
						// The frame is masked by count_ - 1, which wraps it into range only when
						// count_ is a power of two. For count 4 and frame 6 the index is 2. With
						// origin (0.5, 0) and size (0.25, 0.5) the corners become (0.5, 0), (0.5,
						// 0.5), (0.75, 0.5) and (0.75, 0).
						AnimCrop anim = Texture_Layer_AnimCrop(type);
						int index = param.frame_ & (anim.count_ - 1);

						float left = anim.origin_[index].u_;
						float top = anim.origin_[index].v_;
						float width = anim.size_.u_;
						float height = anim.size_.v_;

						dst[vertex_offset + 0] = left;
						dst[vertex_offset + 1] = top;

						dst[vertex_offset + stride + 0] = left;
						dst[vertex_offset + stride + 1] = top + height;

						dst[vertex_offset + stride * 2 + 0] = left + width;
						dst[vertex_offset + stride * 2 + 1] = top + height;

						dst[vertex_offset + stride * 3 + 0] = left + width;
						dst[vertex_offset + stride * 3 + 1] = top;
					}

					public static void PushPattern(float[] dst, int vertex_offset, EffectSystem.Primitives.QuadPrimitives.Primitive prim, EffectSystem.DrawInfo draw_info, EffectSystem.PacketDrawInfo pdi, int stride, EffectSystem.TextureLayer tl, EffectSystem.embedded.Texture pattern)
					{
						Texture4.PushPattern(dst, vertex_offset, prim.texture_[(int)tl], draw_info, pdi, stride, pattern);
					}

					public static void PushPattern(float[] dst, int vertex_offset, EffectSystem.Primitives.particle.Primitive prim, EffectSystem.DrawInfo draw_info, EffectSystem.PacketDrawInfo pdi, int stride, EffectSystem.TextureLayer tl, EffectSystem.embedded.Texture pattern)
					{
						Texture4.PushPattern(dst, vertex_offset, prim.texture_[(int)tl], draw_info, pdi, stride, pattern);
					}
				
					public static void PushPattern(float[] dst, int vertex_offset, EffectSystem.Primitives.TextureParam param, EffectSystem.DrawInfo draw_info, EffectSystem.PacketDrawInfo pdi, int stride, EffectSystem.embedded.Texture pattern)
					{
						// With no patterns the UVs are left as they were.
						if (pattern.PatternCount() > 0)
						{
							// The crop rectangle comes from the pattern for the current frame.
							TexturePattern p = pattern.Pattern(param.frame_);

							dst[vertex_offset + 0] = p.crop_.left_;
							dst[vertex_offset + 1] = p.crop_.top_;

							dst[vertex_offset + stride + 0] = p.crop_.left_;
							dst[vertex_offset + stride + 1] = p.crop_.top_ + p.crop_.height_;

							dst[vertex_offset + stride * 2 + 0] = p.crop_.left_ + p.crop_.width_;
							dst[vertex_offset + stride * 2 + 1] = p.crop_.top_ + p.crop_.height_;

							dst[vertex_offset + stride * 3 + 0] = p.crop_.left_ + p.crop_.width_;
							dst[vertex_offset + stride * 3 + 1] = p.crop_.top_;
						}
					}
				
					public static void PushScroll(float[] dst, int vertex_offset, EffectSystem.Primitives.QuadPrimitives.Primitive prim, EffectSystem.DrawInfo draw_info, EffectSystem.PacketDrawInfo pdi, int stride, EffectSystem.TextureLayer tl, EffectSystem.embedded.Texture pattern, EffectSystem.TextureCropAnimationTypeConst type)
					{
						Texture4.PushScroll(dst, vertex_offset, prim.texture_[(int)tl], draw_info, pdi, stride, pattern, type);
					}

					public static void PushScroll(float[] dst, int vertex_offset, EffectSystem.Primitives.particle.Primitive prim, EffectSystem.DrawInfo draw_info, EffectSystem.PacketDrawInfo pdi, int stride, EffectSystem.TextureLayer tl, EffectSystem.embedded.Texture pattern, EffectSystem.TextureCropAnimationTypeConst type)
					{
						Texture4.PushScroll(dst, vertex_offset, prim.texture_[(int)tl], draw_info, pdi, stride, pattern, type);
					}
				
					public static void PushScroll(float[] dst, int vertex_offset, EffectSystem.Primitives.TextureParam param, EffectSystem.DrawInfo draw_info, EffectSystem.PacketDrawInfo pdi, int stride, EffectSystem.embedded.Texture pattern, EffectSystem.TextureCropAnimationTypeConst type)
					{
						MathUtil.ML_STATIC_ASSERT(true);
                        MathUtil.ML_STATIC_ASSERT(true);
						MathUtil.ML_STATIC_ASSERT(true);
						MathUtil.ML_STATIC_ASSERT(true);
						MathUtil.ML_STATIC_ASSERT(true);
						MathUtil.ML_STATIC_ASSERT(true);
						MathUtil.ML_STATIC_ASSERT(true);
						// The scroll values become the top-left UV, and the rectangle is extended
						// by a crop width and height.
						float scroll_u = param.h_scroll_;
						float scroll_v = param.v_scroll_;
						// パターンなしでスクロールの使い方をした時に、クロップサイズが未設定になる問題を修正
						float crop_width = EffectSystem.crop_size[(int)type].u_;
						float crop_height = EffectSystem.crop_size[(int)type].v_;

						// Unlike PushPattern this checks for null. Only the size of the first
						// pattern's crop is used; its left and top are ignored.
						if (pattern != null && pattern.PatternCount() > 0)
						{
							TexturePattern p = pattern.Pattern(0);

							dst[vertex_offset + 0] = scroll_u;
							dst[vertex_offset + 1] = scroll_v;

							dst[vertex_offset + stride + 0] = scroll_u;
							dst[vertex_offset + stride + 1] = scroll_v + p.crop_.height_;

							dst[vertex_offset + stride * 2 + 0] = scroll_u + p.crop_.width_;
							dst[vertex_offset + stride * 2 + 1] = scroll_v + p.crop_.height_;

							dst[vertex_offset + stride * 3 + 0] = scroll_u + p.crop_.width_;
							dst[vertex_offset + stride * 3 + 1] = scroll_v;
						}

						else
						{
							// Without patterns the rectangle size falls back to the crop-type
							// default: scroll (0.1, 0.2) with size (0.25, 0.25) gives corners from
							// (0.1, 0.2) to (0.35, 0.45).
							dst[vertex_offset + 0] = scroll_u;
							dst[vertex_offset + 1] = scroll_v;
		
							dst[vertex_offset + stride + 0] = scroll_u;
							dst[vertex_offset + stride + 1] = scroll_v + crop_height;
		
							dst[vertex_offset + stride * 2 + 0] = scroll_u + crop_width;
							dst[vertex_offset + stride * 2 + 1] = scroll_v + crop_height;
		
							dst[vertex_offset + stride * 3 + 0] = scroll_u + crop_width;
							dst[vertex_offset + stride * 3 + 1] = scroll_v;
						}
					}

					public static void PushTransform(float[] dst, int vertex_offset, EffectSystem.Primitives.QuadPrimitives.Primitive prim, EffectSystem.DrawInfo draw_info, EffectSystem.PacketDrawInfo pdi, int stride, EffectSystem.TextureLayer tl)
					{
						Texture4.PushTransform(dst, vertex_offset, prim.texture_[(int)tl], draw_info, pdi, stride);
					}

					public static void PushTransform(float[] dst, int vertex_offset, EffectSystem.Primitives.particle.Primitive prim, EffectSystem.DrawInfo draw_info, EffectSystem.PacketDrawInfo pdi, int stride, EffectSystem.TextureLayer tl)
					{
						Texture4.PushTransform(dst, vertex_offset, prim.texture_[(int)tl], draw_info, pdi, stride);
					}

					/// <summary>
					/// Writes the full unit square from (0, 0) to (1, 1) in the standard corner
					/// order.
					/// </summary>
					public static void PushTransform(float[] dst, int vertex_offset, EffectSystem.Primitives.TextureParam param, EffectSystem.DrawInfo draw_info, EffectSystem.PacketDrawInfo pdi, int stride)
					{
						dst[vertex_offset + 0] = 0;
						dst[vertex_offset + 1] = 0;
		
						dst[vertex_offset + stride + 0] = 0;
						dst[vertex_offset + stride + 1] = 1;
		
						dst[vertex_offset + stride * 2 + 0] = 1;
						dst[vertex_offset + stride * 2 + 1] = 1;
		
						dst[vertex_offset + stride * 3 + 0] = 1;
						dst[vertex_offset + stride * 3 + 1] = 0;
					}

					/// <summary>
					/// Simple particles always get the full unit square.
					/// </summary>
					public static void Push(float[] dst, int vertex_offset, EffectSystem.Primitives.simpleparticle.Primitive prim, EffectSystem.DrawInfo draw_info, EffectSystem.PacketDrawInfo pdi, int stride)
					{
						dst[vertex_offset + 0] = 0;
						dst[vertex_offset + 1] = 0;
		
						dst[vertex_offset + stride + 0] = 0;
						dst[vertex_offset + stride + 1] = 1;
		
						dst[vertex_offset + stride * 2 + 0] = 1;
						dst[vertex_offset + stride * 2 + 1] = 1;
		
						dst[vertex_offset + stride * 3 + 0] = 1;
						dst[vertex_offset + stride * 3 + 1] = 0;
					}
				}
			
				/// <summary>
				/// Texture-coordinate writers for stripes. Each call fills one row of two vertices,
				/// the left edge at `vertex_offset` and the right edge one stride later. `v` is the
				/// row's position along the strip. The numbered variants read layer 0 (suffix 1) or
				/// layer 1 (suffix 2) and take that layer's crop type or pattern from `res`.
				/// </summary>
				public struct Texture2
				{
					/// <summary>
					/// Matches every numbered variant below, so a caller can choose one per layer
					/// and call it for each row.
					/// </summary>
					public delegate void TexturePush(float[] dst, int vertex_offset, EffectSystem.Primitives.stripe.Primitive prim, EffectSystem.DrawInfo draw_info, EffectSystem.Resources.Stripe res, EffectSystem.PacketDrawInfo pdi, int stride, float v);

					public static void PushNothing1(float[] dst, int vertex_offset, EffectSystem.Primitives.stripe.Primitive prim, EffectSystem.DrawInfo draw_info, EffectSystem.Resources.Stripe res, EffectSystem.PacketDrawInfo pdi, int stride, float v)
					{}

					public static void PushNothing2(float[] dst, int vertex_offset, EffectSystem.Primitives.stripe.Primitive prim, EffectSystem.DrawInfo draw_info, EffectSystem.Resources.Stripe res, EffectSystem.PacketDrawInfo pdi, int stride, float v)
					{}

					public static void PushNothing(float[] dst, int vertex_offset, EffectSystem.Primitives.TextureParam param, EffectSystem.DrawInfo draw_info, EffectSystem.PacketDrawInfo pdi, int stride)
					{}

					public static void PushCrop1(float[] dst, int vertex_offset, EffectSystem.Primitives.stripe.Primitive prim, EffectSystem.DrawInfo draw_info, EffectSystem.Resources.Stripe res, EffectSystem.PacketDrawInfo pdi, int stride, float v)
					{
						Texture2.PushCrop(dst, vertex_offset, prim.texture_[0], draw_info, pdi, stride, v, res.Texture_Layer1_TextureCropAnimationType());
					}

					public static void PushCrop2(float[] dst, int vertex_offset, EffectSystem.Primitives.stripe.Primitive prim, EffectSystem.DrawInfo draw_info, EffectSystem.Resources.Stripe res, EffectSystem.PacketDrawInfo pdi, int stride, float v)
					{
						Texture2.PushCrop(dst, vertex_offset, prim.texture_[1], draw_info, pdi, stride, v, res.Texture_Layer2_TextureCropAnimationType());
					}

					public static void PushCrop(float[] dst, int vertex_offset, EffectSystem.Primitives.TextureParam param, EffectSystem.DrawInfo draw_info, EffectSystem.PacketDrawInfo pdi, int stride, float v, EffectSystem.TextureCropAnimationTypeConst type)
					{
						// Same frame masking as the quad version. Here `v` is scaled by the crop
						// height: top 0.25, height 0.5 and v 0.5 put both vertices at v = 0.5.
						AnimCrop anim = Texture_Layer_AnimCrop(type);
						int index = param.frame_ & (anim.count_ - 1);

						float left = anim.origin_[index].u_;
						float top = anim.origin_[index].v_;
						float width = anim.size_.u_;
						float height = anim.size_.v_;

						dst[vertex_offset + 0] = left;
						dst[vertex_offset + 1] = top + v * height;

						dst[vertex_offset + stride + 0] = left + width;
						dst[vertex_offset + stride + 1] = top + v * height;
					}

					public static void PushPattern1(float[] dst, int vertex_offset, EffectSystem.Primitives.stripe.Primitive prim, EffectSystem.DrawInfo draw_info, EffectSystem.Resources.Stripe res, EffectSystem.PacketDrawInfo pdi, int stride, float v)
					{
						Texture2.PushPattern(dst, vertex_offset, prim.texture_[0], draw_info, pdi, stride, v, res.Texture_Layer1_Pattern());
					}

					public static void PushPattern2(float[] dst, int vertex_offset, EffectSystem.Primitives.stripe.Primitive prim, EffectSystem.DrawInfo draw_info, EffectSystem.Resources.Stripe res, EffectSystem.PacketDrawInfo pdi, int stride, float v)
					{
						Texture2.PushPattern(dst, vertex_offset, prim.texture_[1], draw_info, pdi, stride, v, res.Texture_Layer2_Pattern());
					}

					public static void PushPattern(float[] dst, int vertex_offset, EffectSystem.Primitives.TextureParam param, EffectSystem.DrawInfo draw_info, EffectSystem.PacketDrawInfo pdi, int stride, float v, EffectSystem.embedded.Texture pattern)
					{
						// As with quads, the row is left unwritten when there are no patterns.
						// Otherwise v is scaled by the pattern crop height.
						if (pattern.PatternCount() > 0)
						{
							TexturePattern p = pattern.Pattern(param.frame_);

							dst[vertex_offset + 0] = p.crop_.left_;
							dst[vertex_offset + 1] = p.crop_.top_ + v * p.crop_.height_;

							dst[vertex_offset + stride + 0] = p.crop_.left_ + p.crop_.width_;
							dst[vertex_offset + stride + 1] = p.crop_.top_ + v * p.crop_.height_;
						}
					}

					public static void PushScroll1(float[] dst, int vertex_offset, EffectSystem.Primitives.stripe.Primitive prim, EffectSystem.DrawInfo draw_info, EffectSystem.Resources.Stripe res, EffectSystem.PacketDrawInfo pdi, int stride, float v)
					{
						Texture2.PushScroll(dst, vertex_offset, prim.texture_[0], draw_info, pdi, stride, v, res.Texture_Layer1_Pattern(), res.Texture_Layer1_TextureCropAnimationType());
					}

					public static void PushScroll2(float[] dst, int vertex_offset, EffectSystem.Primitives.stripe.Primitive prim, EffectSystem.DrawInfo draw_info, EffectSystem.Resources.Stripe res, EffectSystem.PacketDrawInfo pdi, int stride, float v)
					{
						Texture2.PushScroll(dst, vertex_offset, prim.texture_[1], draw_info, pdi, stride, v, res.Texture_Layer2_Pattern(), res.Texture_Layer2_TextureCropAnimationType());
					}

					public static void PushScroll(float[] dst, int vertex_offset, EffectSystem.Primitives.TextureParam param, EffectSystem.DrawInfo draw_info, EffectSystem.PacketDrawInfo pdi, int stride, float v, EffectSystem.embedded.Texture pattern, EffectSystem.TextureCropAnimationTypeConst type)
					{
						MathUtil.ML_STATIC_ASSERT(true);
                        MathUtil.ML_STATIC_ASSERT(true);
						MathUtil.ML_STATIC_ASSERT(true);
						MathUtil.ML_STATIC_ASSERT(true);
						MathUtil.ML_STATIC_ASSERT(true);
						MathUtil.ML_STATIC_ASSERT(true);
						MathUtil.ML_STATIC_ASSERT(true);
						// Here `v` is added to the scroll offset directly rather than scaled by a
						// crop height. Only the width comes from the crop-type default.
						float scroll_u = param.h_scroll_;
						float scroll_v = param.v_scroll_;
						float width = EffectSystem.crop_size[(int)type].u_;

						dst[vertex_offset + 0] = scroll_u;
						dst[vertex_offset + 1] = scroll_v + v;

						dst[vertex_offset + stride + 0] = scroll_u + width;
						dst[vertex_offset + stride + 1] = scroll_v + v;
					}

					public static void PushTransform1(float[] dst, int vertex_offset, EffectSystem.Primitives.stripe.Primitive prim, EffectSystem.DrawInfo draw_info, EffectSystem.Resources.Stripe res, EffectSystem.PacketDrawInfo pdi, int stride, float v)
					{
						Texture2.PushTransform(dst, vertex_offset, prim.texture_[0], draw_info, pdi, stride, v);
					}

					public static void PushTransform2(float[] dst, int vertex_offset, EffectSystem.Primitives.stripe.Primitive prim, EffectSystem.DrawInfo draw_info, EffectSystem.Resources.Stripe res, EffectSystem.PacketDrawInfo pdi, int stride, float v)
					{
						Texture2.PushTransform(dst, vertex_offset, prim.texture_[1], draw_info, pdi, stride, v);
					}

					/// <summary>
					/// Writes u = 0 for the left vertex and u = 1 for the right vertex, shifting
					/// the v values by the given v.
					/// </summary>
					public static void PushTransform(float[] dst, int vertex_offset, EffectSystem.Primitives.TextureParam param, EffectSystem.DrawInfo draw_info, EffectSystem.PacketDrawInfo pdi, int stride, float v)
					{
						dst[vertex_offset + 0] = 0;
						dst[vertex_offset + 1] = 0 + v;
		
						dst[vertex_offset + stride + 0] = 1;
						dst[vertex_offset + stride + 1] = 1 + v;
					}
				}

				public struct ModelTexture1
				{
					/// <summary>
					/// Writes one UV pair only: layer 0's scroll offsets at `vertex_offset`.
					/// </summary>
					public static void Push(float[] dst, int vertex_offset, EffectSystem.Primitives.model.Primitive prim, EffectSystem.DrawInfo draw_info, EffectSystem.Resources.Model res, EffectSystem.PacketDrawInfo pdi, int stride)
					{
						dst[vertex_offset + 0] = prim.texture_[0].h_scroll_;
						dst[vertex_offset + 1] = prim.texture_[0].v_scroll_;
					}
				}

				/// <summary>
				/// Expands a quad's four colours into six vertices. Color4 fills vertices 0 to 3
				/// first, then Set copies vertex 0 into slot 4 and vertex 2 into slot 5, so
				/// vertices 3, 4 and 5 form a second triangle sharing the 0–2 edge with 0, 1, 2.
				/// Each Push and PushBm2 pair differs only in which Color4 routine it calls. `dst`
				/// must hold six strides from `vertex_offset`.
				/// </summary>
				public struct Color6
				{
					/// <summary>
					/// Each delegate in this struct matches the Push and PushBm2 overloads for one
					/// primitive kind, so either can be selected per draw.
					/// </summary>
					public delegate void PushQuad(float[] dst, int vertex_offset, EffectSystem.Primitives.QuadPrimitives.Primitive prim, EffectSystem.DrawInfo draw_info, EffectSystem.Resources.Quad res, EffectSystem.PacketDrawInfo pdi, int stride);
					public static void Push(float[] dst, int vertex_offset, EffectSystem.Primitives.QuadPrimitives.Primitive prim, EffectSystem.DrawInfo draw_info, EffectSystem.Resources.Quad res, EffectSystem.PacketDrawInfo pdi, int stride)
					{
						Drawing.policy.Color4.Push(dst, vertex_offset, prim, draw_info, res, pdi, stride);
						Set(dst, vertex_offset, stride);
					}

					public static void PushBm2(float[] dst, int vertex_offset, EffectSystem.Primitives.QuadPrimitives.Primitive prim, EffectSystem.DrawInfo draw_info, EffectSystem.Resources.Quad res, EffectSystem.PacketDrawInfo pdi, int stride)
					{
						Drawing.policy.Color4.PushBm2(dst, vertex_offset, prim, draw_info, res, pdi, stride);
						Set(dst, vertex_offset, stride);
					}
					
					public delegate void PushParticle(float[] dst, int vertex_offset, EffectSystem.Primitives.particle.Primitive prim, EffectSystem.DrawInfo draw_info, EffectSystem.Resources.Particle res, EffectSystem.PacketDrawInfo pdi, int stride);
					public static void Push(float[] dst, int vertex_offset, EffectSystem.Primitives.particle.Primitive prim, EffectSystem.DrawInfo draw_info, EffectSystem.Resources.Particle res, EffectSystem.PacketDrawInfo pdi, int stride)
					{
						Drawing.policy.Color4.Push(dst, vertex_offset, prim, draw_info, res, pdi, stride);
						Set(dst, vertex_offset, stride);
					}

					public static void PushBm2(float[] dst, int vertex_offset, EffectSystem.Primitives.particle.Primitive prim, EffectSystem.DrawInfo draw_info, EffectSystem.Resources.Particle res, EffectSystem.PacketDrawInfo pdi, int stride)
					{
						Drawing.policy.Color4.PushBm2(dst, vertex_offset, prim, draw_info, res, pdi, stride);
						Set(dst, vertex_offset, stride);
					}
					
					public delegate void PushSimpleParticle(float[] dst, int vertex_offset, EffectSystem.Primitives.simpleparticle.Primitive prim, EffectSystem.DrawInfo draw_info, EffectSystem.Resources.SimpleParticle res, EffectSystem.PacketDrawInfo pdi, int stride);
					public static void Push(float[] dst, int vertex_offset, EffectSystem.Primitives.simpleparticle.Primitive prim, EffectSystem.DrawInfo draw_info, EffectSystem.Resources.SimpleParticle res, EffectSystem.PacketDrawInfo pdi, int stride)
					{
						Drawing.policy.Color4.Push(dst, vertex_offset, prim, draw_info, res, pdi, stride);
						Set(dst, vertex_offset, stride);
					}

					public static void PushBm2(float[] dst, int vertex_offset, EffectSystem.Primitives.simpleparticle.Primitive prim, EffectSystem.DrawInfo draw_info, EffectSystem.Resources.SimpleParticle res, EffectSystem.PacketDrawInfo pdi, int stride)
					{
						Drawing.policy.Color4.PushBm2(dst, vertex_offset, prim, draw_info, res, pdi, stride);
						Set(dst, vertex_offset, stride);
					}
					
					/// <summary>
					/// Must run after the four source vertices are written, since it copies them.
					/// It copies four floats per vertex (RGBA).
					/// </summary>
					static void Set(float[] dst, int vertex_offset, int stride)
					{
						dst[vertex_offset + stride * 4 + 0] = dst[vertex_offset + 0];
						dst[vertex_offset + stride * 4 + 1] = dst[vertex_offset + 1];
						dst[vertex_offset + stride * 4 + 2] = dst[vertex_offset + 2];
						dst[vertex_offset + stride * 4 + 3] = dst[vertex_offset + 3];
		
						dst[vertex_offset + stride * 5 + 0] = dst[vertex_offset + stride * 2 + 0];
						dst[vertex_offset + stride * 5 + 1] = dst[vertex_offset + stride * 2 + 1];
						dst[vertex_offset + stride * 5 + 2] = dst[vertex_offset + stride * 2 + 2];
						dst[vertex_offset + stride * 5 + 3] = dst[vertex_offset + stride * 2 + 3];
					}
				}

				public partial struct Position6
				{
					/// <summary>
					/// Same duplication as Color6.Set, but with three floats (x, y, z) per vertex.
					/// It has to follow the Position4 call that fills vertices 0 to 3.
					/// </summary>
					static void Set(float[] dst, int vertex_offset, int stride)
					{
						dst[vertex_offset + stride * 4 + 0] = dst[vertex_offset + 0];
						dst[vertex_offset + stride * 4 + 1] = dst[vertex_offset + 1];
						dst[vertex_offset + stride * 4 + 2] = dst[vertex_offset + 2];
		
						dst[vertex_offset + stride * 5 + 0] = dst[vertex_offset + stride * 2 + 0];
						dst[vertex_offset + stride * 5 + 1] = dst[vertex_offset + stride * 2 + 1];
						dst[vertex_offset + stride * 5 + 2] = dst[vertex_offset + stride * 2 + 2];
					}
				
					/// <summary>
					/// Billboard positions for particles, simple particles and quads: Position4
					/// writes the four corners, then Set adds the two repeated vertices.
					/// </summary>
					public struct Billboard
					{
						public static void Push(float[] dst, int vertex_offset, EffectSystem.Primitives.particle.Primitive prim, EffectSystem.DrawInfo draw_info, EffectSystem.Resources.Particle res, EffectSystem.PacketDrawInfo pdi, int stride)
						{
							Drawing.policy.Position4.Billboard.Push(dst, vertex_offset, prim, draw_info, res, pdi, stride);
							Drawing.policy.Position6.Set(dst, vertex_offset, stride);
						}

						public static void PushBm2(float[] dst, int vertex_offset, EffectSystem.Primitives.particle.Primitive prim, EffectSystem.DrawInfo draw_info, EffectSystem.Resources.Particle res, EffectSystem.PacketDrawInfo pdi, int stride)
						{
							Drawing.policy.Position4.Billboard.PushBm2(dst, vertex_offset, prim, draw_info, res, pdi, stride);
							Drawing.policy.Position6.Set(dst, vertex_offset, stride);
						}

						public static void Push(float[] dst, int vertex_offset, EffectSystem.Primitives.simpleparticle.Primitive prim, EffectSystem.DrawInfo draw_info, EffectSystem.Resources.SimpleParticle res, EffectSystem.PacketDrawInfo pdi, int stride)
						{
							Drawing.policy.Position4.Billboard.Push(dst, vertex_offset, prim, draw_info, res, pdi, stride);
							Drawing.policy.Position6.Set(dst, vertex_offset, stride);
						}

						public static void PushBm2(float[] dst, int vertex_offset, EffectSystem.Primitives.simpleparticle.Primitive prim, EffectSystem.DrawInfo draw_info, EffectSystem.Resources.SimpleParticle res, EffectSystem.PacketDrawInfo pdi, int stride)
						{
							Drawing.policy.Position4.Billboard.PushBm2(dst, vertex_offset, prim, draw_info, res, pdi, stride);
							Drawing.policy.Position6.Set(dst, vertex_offset, stride);
						}

						public static void Push(float[] dst, int vertex_offset, EffectSystem.Primitives.QuadPrimitives.Primitive prim, EffectSystem.DrawInfo draw_info, EffectSystem.Resources.Quad res, EffectSystem.PacketDrawInfo pdi, int stride)
						{
							Drawing.policy.Position4.Billboard.Push(dst, vertex_offset, prim, draw_info, res, pdi, stride);
							Drawing.policy.Position6.Set(dst, vertex_offset, stride);
						}

						public static void PushBm2(float[] dst, int vertex_offset, EffectSystem.Primitives.QuadPrimitives.Primitive prim, EffectSystem.DrawInfo draw_info, EffectSystem.Resources.Quad res, EffectSystem.PacketDrawInfo pdi, int stride)
						{
							Drawing.policy.Position4.Billboard.PushBm2(dst, vertex_offset, prim, draw_info, res, pdi, stride);
							Drawing.policy.Position6.Set(dst, vertex_offset, stride);
						}
					}

					/// <summary>
					/// Polygon-mode quads, expanded to six vertices the same way.
					/// </summary>
					public struct Polygon
					{
						public static void Push(float[] dst, int vertex_offset, EffectSystem.Primitives.QuadPrimitives.Primitive prim, EffectSystem.DrawInfo draw_info, EffectSystem.Resources.Quad res, EffectSystem.PacketDrawInfo pdi, int stride)
						{
							Drawing.policy.Position4.Polygon.Push(dst, vertex_offset, prim, draw_info, res, pdi, stride);
							Drawing.policy.Position6.Set(dst, vertex_offset, stride);
						}

						public static void PushBm2(float[] dst, int vertex_offset, EffectSystem.Primitives.QuadPrimitives.Primitive prim, EffectSystem.DrawInfo draw_info, EffectSystem.Resources.Quad res, EffectSystem.PacketDrawInfo pdi, int stride)
						{
							Drawing.policy.Position4.Polygon.PushBm2(dst, vertex_offset, prim, draw_info, res, pdi, stride);
							Drawing.policy.Position6.Set(dst, vertex_offset, stride);
						}
					}
	
					public partial struct Polyline
					{
						/// <summary>
						/// Polyline-mode quads: Position4 writes the corners and Set copies
						/// vertices 0 and 2 into slots 4 and 5.
						/// </summary>
						public static void Push(float[] dst, int vertex_offset, EffectSystem.Primitives.QuadPrimitives.Primitive prim, EffectSystem.DrawInfo draw_info, EffectSystem.Resources.Quad res, EffectSystem.PacketDrawInfo pdi, int stride)
						{
							Drawing.policy.Position4.Polyline.Push(dst, vertex_offset, prim, draw_info, res, pdi, stride);
							Drawing.policy.Position6.Set(dst, vertex_offset, stride);
						}
					}
				}
			}
		}
	}
}
