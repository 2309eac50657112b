/*
 * Static helpers that push a parent transform into a range of effect primitives. The SetAllDrive
 * overloads write one matrix and one scale into every primitive in a half-open index range. They
 * either set the live parent values or the generate-time parent values. SetDriveMatrix builds a
 * separate parent matrix for each primitive in three steps: rotation, then row lengths (scale),
 * then translation. Each step takes its source from a resource option: identity, the current
 * parent, or the generate-time values held on the primitive. All of the row and translation work
 * goes through the shared TempVector scratch.
 */
using System.Collections.Generic;
using matrix44 = Fenvarex.MathUtil.matrix44;
using vector3d = Fenvarex.MathUtil.vector3d;

namespace Fenvarex
{
	public partial class EffectSystem
	{
		public partial class Primitives
		{
			public partial class CommonPrimitiveManipulator
			{
				/// <summary>
				/// Copies parent_matrix and parent_scale into each primitive of prim[start..end) as
				/// its current parent transform. Every primitive in the range gets the same values.
				/// The overloads differ only in the primitive list type they accept.
				/// </summary>
				public static void SetAllDriveParentMatrix(List<EffectSystem.Primitives.QuadPrimitives.Primitive> prim,
					int start,
					int end,
					matrix44 parent_matrix,
					vector3d parent_scale)
				{
					// The range is half-open, so start == end touches nothing. Both bounds must
					// lie within prim, because List's indexer throws for an index outside
					// 0..Count-1.
					for (int i = start; i < end; i++)
					{
						prim[i].SetParentMatrix(parent_matrix);
						prim[i].SetParentScale(parent_scale);
					}
				}
				/// <summary>
				/// Same loop as the QuadPrimitives overload, for particle primitives.
				/// </summary>
				public static void SetAllDriveParentMatrix(List<EffectSystem.Primitives.particle.Primitive> prim,
					int start,
					int end,
					matrix44 parent_matrix,
					vector3d parent_scale)
				{
					for (int i = start; i < end; i++)
					{
						prim[i].SetParentMatrix(parent_matrix);
						prim[i].SetParentScale(parent_scale);
					}
				}
				/// <summary>
				/// Same loop for simpleparticle primitives.
				/// </summary>
				public static void SetAllDriveParentMatrix(List<EffectSystem.Primitives.simpleparticle.Primitive> prim,
					int start,
					int end,
					matrix44 parent_matrix,
					vector3d parent_scale)
				{
					for (int i = start; i < end; i++)
					{
						prim[i].SetParentMatrix(parent_matrix);
						prim[i].SetParentScale(parent_scale);
					}
				}
				/// <summary>
				/// Same loop for model primitives.
				/// </summary>
				public static void SetAllDriveParentMatrix(List<EffectSystem.Primitives.model.Primitive> prim,
					int start,
					int end,
					matrix44 parent_matrix, 
					vector3d parent_scale)
				{
					for (int i = start; i < end; i++)
					{
						prim[i].SetParentMatrix(parent_matrix);
						prim[i].SetParentScale(parent_scale);
					}
				}
				/// <summary>
				/// Same loop for stripe primitives.
				/// </summary>
				public static void SetAllDriveParentMatrix(List<EffectSystem.Primitives.stripe.Primitive> prim,
					int start,
					int end,
					matrix44 parent_matrix,
					vector3d 
						parent_scale)
				{
					for (int i = start; i < end; i++)
					{
						prim[i].SetParentMatrix(parent_matrix);
						prim[i].SetParentScale(parent_scale);
					}
				}

				/// <summary>
				/// Stores the transform as the generate-time parent rather than the live one.
				/// SetDriveMatrix's OnGenerateTime branches read these values back through
				/// GetGenerateTimeParentMatrix and GetGenerateTimeParentScale.
				/// </summary>
				public static void SetAllDriveGenerateTimeParentMatrix(List<EffectSystem.Primitives.QuadPrimitives.Primitive> prim,
					int start,
					int end,
					matrix44 parent_matrix,
					vector3d parent_scale)
				{
					// Same half-open range rule as SetAllDriveParentMatrix.
					for (int i = start; i < end; i++)
					{
						prim[i].SetGenerateTimeParentMatrix(parent_matrix);
						prim[i].SetGenerateTimeParentScale(parent_scale);
					}
				}
				public static void SetAllDriveGenerateTimeParentMatrix(List<EffectSystem.Primitives.particle.Primitive> prim,
					int start,
					int end,
					matrix44 parent_matrix,
					vector3d parent_scale)
				{
					for (int i = start; i < end; i++)
					{
						prim[i].SetGenerateTimeParentMatrix(parent_matrix);
						prim[i].SetGenerateTimeParentScale(parent_scale);
					}
				}
				/// <summary>
				/// Same generate-time loop for simpleparticle primitives.
				/// </summary>
				public static void SetAllDriveGenerateTimeParentMatrix(List<EffectSystem.Primitives.simpleparticle.Primitive> prim,
					int start,
					int end,
					matrix44 parent_matrix,
					vector3d parent_scale)
				{
					for (int i = start; i < end; i++)
					{
						prim[i].SetGenerateTimeParentMatrix(parent_matrix);
						prim[i].SetGenerateTimeParentScale(parent_scale);
					}
				}
				public static void SetAllDriveGenerateTimeParentMatrix(List<EffectSystem.Primitives.model.Primitive> prim,
					int start,
					int end,
					matrix44 parent_matrix,
					vector3d parent_scale)
				{
					for (int i = start; i < end; i++)
					{
						prim[i].SetGenerateTimeParentMatrix(parent_matrix);
						prim[i].SetGenerateTimeParentScale(parent_scale);
					}
				}
				/// <summary>
				/// Same generate-time loop for stripe primitives.
				/// </summary>
				public static void SetAllDriveGenerateTimeParentMatrix(List<EffectSystem.Primitives.stripe.Primitive> prim,
					int start,
					int end,
					matrix44 parent_matrix,
					vector3d parent_scale)
				{
					for (int i = start; i < end; i++)
					{
						prim[i].SetGenerateTimeParentMatrix(parent_matrix);
						prim[i].SetGenerateTimeParentScale(parent_scale);
					}
				}

				/// <summary>
				/// Computes a separate parent matrix and scale for each quad primitive in
				/// prim[start..end). Rotation, scale and translation are each taken from their own
				/// source. rotate_type picks the base matrix. scale_type then fixes the lengths of
				/// the x, y and z rows. translate_type finally overwrites the translation. The
				/// result is written back with SetParentMatrix and SetParentScale.
				/// </summary>
				public static void SetDriveMatrix(
					Packet packet,
					List<EffectSystem.Primitives.QuadPrimitives.Primitive> prim,
					int start,
					int end,
					TranslateParentNodeInfluenceTypeConst translate_type,
					RotateParentNodeInfluenceTypeConst rotate_type,
					ScaleParentNodeInfluenceTypeConst scale_type,
					matrix44 parent_matrix,
					vector3d parent_scale)
				{
					// Checks at every call that the three influence enums keep their members in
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

					// The options are fixed for the whole range, so every primitive goes through
					// the same switch branches.
					EffectSystem.TranslateParentNodeInfluenceTypeConst t_type = translate_type;
					EffectSystem.RotateParentNodeInfluenceTypeConst r_type = rotate_type;
					EffectSystem.ScaleParentNodeInfluenceTypeConst s_type = scale_type;

					for (int i = start; i < end; i++)
					{
						EffectSystem.Primitives.QuadPrimitives.Primitive p = prim[i];

						// m and scale start from the packet's generate-time hierarchy values. Each
						// valid branch below then replaces them.
						matrix44 m = packet.generate_time_hierarchy_parent_matrix_;
						vector3d scale = packet.generate_time_hierarchy_parent_matrix_row_length_;

						// Off starts from identity, which drops the parent's rotation and scale.
						// On copies parent_matrix whole, including its translation. OnGenerateTime
						// copies the matrix stored on the primitive when it was generated.
						switch (r_type)
						{
							case RotateParentNodeInfluenceTypeConst.RotateParentNodeInfluenceTypeConst_Off:
								m.set_unit();
								break;
							case RotateParentNodeInfluenceTypeConst.RotateParentNodeInfluenceTypeConst_On:
								m.set(parent_matrix);
								break;
							case RotateParentNodeInfluenceTypeConst.RotateParentNodeInfluenceTypeConst_OnGenerateTime:
								// 生成時にファイル側からパーティクル側へセット
								m.set(p.GetGenerateTimeParentMatrix());
								break;
							// An unexpected enum value trips the assertion and leaves m as the
							// packet's matrix.
							default:
								MathUtil.ML_ASSERT(false);
								break;
						}
						switch (s_type)
						{
							case ScaleParentNodeInfluenceTypeConst.ScaleParentNodeInfluenceTypeConst_Off:
								// The unit test looks at parent_scale even when the rotation came
								// from the generate-time matrix.
								if (parent_scale.is_unit())
								{
									// 辺の長さ率が(1.0, 1.0, 1.0)なら、辺の長さを測る必要がない
									// 行列の基底を使うだけ
									m.set_scale(1f, 1f, 1f);
								}
								else
								{
									// Rescales each basis row to length 1 and keeps its direction.
									// For example, an x row of (2,0,0) becomes (1,0,0). This
									// strips scaling from the parent while keeping its rotation.
									m.normalize_row(ref TempVector, matrix44.row.x);
									m.normalize_row(ref TempVector, matrix44.row.y);
									m.normalize_row(ref TempVector, matrix44.row.z);
								}
								// With scale Off, the stored parent scale is always (1,1,1),
								// whichever branch ran above.
								scale.set_unit();
								break;
							case ScaleParentNodeInfluenceTypeConst.ScaleParentNodeInfluenceTypeConst_On:
								// Sets each row to exactly the matching parent_scale component.
								// For example, parent_scale (2,1,0.5) gives x, y and z rows of
								// length 2, 1 and 0.5, still pointing in their directions from the
								// rotate step.
								m.set_row_length(ref TempVector, matrix44.row.x, parent_scale.X);
								m.set_row_length(ref TempVector, matrix44.row.y, parent_scale.Y);
								m.set_row_length(ref TempVector, matrix44.row.z, parent_scale.Z);
								scale = parent_scale;
								break;
							// Same as On, but the lengths come from the scale stored on the
							// primitive at generation time.
							case ScaleParentNodeInfluenceTypeConst.ScaleParentNodeInfluenceTypeConst_OnGenerateTime:
								// 生成時にファイル側からパーティクル側へセットしている
								m.set_row_length(ref TempVector, matrix44.row.x, p.GetGenerateTimeParentScale().X);
								m.set_row_length(ref TempVector, matrix44.row.y, p.GetGenerateTimeParentScale().Y);
								m.set_row_length(ref TempVector, matrix44.row.z, p.GetGenerateTimeParentScale().Z);
								scale.set(p.GetGenerateTimeParentScale());
								break;
							default:
								MathUtil.ML_ASSERT(false);
								break;
						}
						// Runs last, so it replaces any translation the rotate step copied in.
						// Only On and OnGenerateTime are handled. For example, with rotate Off and
						// translate On and a parent translation of (5,0,-2), m ends up as identity
						// rows with translation (5,0,-2).
						switch (t_type)
						{
							case TranslateParentNodeInfluenceTypeConst.TranslateParentNodeInfluenceTypeConst_On:
								// translate writes the matrix's translation into TempVector, which
								// set_translate then copies into m.
								parent_matrix.translate(ref TempVector);
								m.set_translate(TempVector);
								break;
							case TranslateParentNodeInfluenceTypeConst.TranslateParentNodeInfluenceTypeConst_OnGenerateTime:
								// 生成時にファイル側からパーティクル側へセットしている
								p.GetGenerateTimeParentMatrix().translate(ref TempVector);
								m.set_translate(TempVector);
								break;
							default:
								MathUtil.ML_ASSERT(false);
								break;
						}

						// Matrix and scale are stored together, so the scale always matches the
						// row lengths the scale step produced.
						p.SetParentMatrix(m);

						p.SetParentScale(scale);
					}

				}
				/// <summary>
				/// Identical to the QuadPrimitives overload, step for step, but for particle
				/// primitives.
				/// </summary>
				public static void SetDriveMatrix(
					Packet packet,
					List<EffectSystem.Primitives.particle.Primitive> prim,
					int start,
					int end,
					TranslateParentNodeInfluenceTypeConst translate_type,
					RotateParentNodeInfluenceTypeConst rotate_type,
					ScaleParentNodeInfluenceTypeConst scale_type,
					matrix44 parent_matrix,
					vector3d parent_scale)
				{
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

					EffectSystem.TranslateParentNodeInfluenceTypeConst t_type = translate_type;
					EffectSystem.RotateParentNodeInfluenceTypeConst r_type = rotate_type;
					EffectSystem.ScaleParentNodeInfluenceTypeConst s_type = scale_type;

					for (int i = start; i < end; i++)
					{
						EffectSystem.Primitives.particle.Primitive p = prim[i];

						matrix44 m = packet.generate_time_hierarchy_parent_matrix_;
						vector3d scale = packet.generate_time_hierarchy_parent_matrix_row_length_;

						switch (r_type)
						{
							case RotateParentNodeInfluenceTypeConst.RotateParentNodeInfluenceTypeConst_Off:
								m.set_unit();
								break;
							case RotateParentNodeInfluenceTypeConst.RotateParentNodeInfluenceTypeConst_On:
								m.set(parent_matrix);
								break;
							case RotateParentNodeInfluenceTypeConst.RotateParentNodeInfluenceTypeConst_OnGenerateTime:
								// 生成時にファイル側からパーティクル側へセット
								m.set(p.GetGenerateTimeParentMatrix());
								break;
							default:
								MathUtil.ML_ASSERT(false);
								break;
						}
						switch (s_type)
						{
							case ScaleParentNodeInfluenceTypeConst.ScaleParentNodeInfluenceTypeConst_Off:
								if (parent_scale.is_unit())
								{
									// 辺の長さ率が(1.0, 1.0, 1.0)なら、辺の長さを測る必要がない
									// 行列の基底を使うだけ
									m.set_scale(1f, 1f, 1f);
								}
								else
								{
									m.normalize_row(ref TempVector, matrix44.row.x);
									m.normalize_row(ref TempVector, matrix44.row.y);
									m.normalize_row(ref TempVector, matrix44.row.z);
								}
								scale.set_unit();
								break;
							case ScaleParentNodeInfluenceTypeConst.ScaleParentNodeInfluenceTypeConst_On:
								m.set_row_length(ref TempVector, matrix44.row.x, parent_scale.X);
								m.set_row_length(ref TempVector, matrix44.row.y, parent_scale.Y);
								m.set_row_length(ref TempVector, matrix44.row.z, parent_scale.Z);
								scale = parent_scale;
								break;
							case ScaleParentNodeInfluenceTypeConst.ScaleParentNodeInfluenceTypeConst_OnGenerateTime:
								// 生成時にファイル側からパーティクル側へセットしている
								m.set_row_length(ref TempVector, matrix44.row.x, p.GetGenerateTimeParentScale().X);
								m.set_row_length(ref TempVector, matrix44.row.y, p.GetGenerateTimeParentScale().Y);
								m.set_row_length(ref TempVector, matrix44.row.z, p.GetGenerateTimeParentScale().Z);
								scale.set(p.GetGenerateTimeParentScale());
								break;
							default:
								MathUtil.ML_ASSERT(false);
								break;
						}
						switch (t_type)
						{
							case TranslateParentNodeInfluenceTypeConst.TranslateParentNodeInfluenceTypeConst_On:
								parent_matrix.translate(ref TempVector);
								m.set_translate(TempVector);
								break;
							case TranslateParentNodeInfluenceTypeConst.TranslateParentNodeInfluenceTypeConst_OnGenerateTime:
								// 生成時にファイル側からパーティクル側へセットしている
								p.GetGenerateTimeParentMatrix().translate(ref TempVector);
								m.set_translate(TempVector);
								break;
							default:
								MathUtil.ML_ASSERT(false);
								break;
						}

						p.SetParentMatrix(m);

						p.SetParentScale(scale);
					}

				}
			};
		}
	}
}
