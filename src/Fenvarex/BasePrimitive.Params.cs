/*
 * Holds the state shared by effect primitives and the small parameter holders they carry.
 * BasePrimitive keeps the current parent matrix and scale, a second pair captured at generation
 * time, a depth value, alpha, a random seed and a user value; quad and stripe primitives derive
 * from it. The parameter classes bundle value, speed and acceleration for animated properties,
 * colors, texture layer state, corner deformation and the spawn position and direction.
 * ParentParam holds the scene node a primitive follows.
 */
namespace Fenvarex
{ 
	public partial class EffectSystem
	{
		public partial class Primitives
		{
			public class BasePrimitive
			{
				/// <summary>
				/// Stores the argument itself; the Copy variant instead writes the argument's
				/// contents into the already held matrix through set.
				/// </summary>
				public void SetParentMatrix(MathUtil.matrix44 m)
				{
					parent_matrix_ = m;
				}
				public void SetParentScale(MathUtil.vector3d v)
				{
					parent_scale_ = v;
				}
				public void SetParentMatrixCopy(MathUtil.matrix44 m)
				{
					parent_matrix_.set(m);
				}
				public void SetParentScaleCopy(MathUtil.vector3d v)
				{
					parent_scale_.set(v);
				}
				public MathUtil.matrix44 GetParentMatrix()
				{
					return parent_matrix_;
				}
				public MathUtil.vector3d GetParentScale()
				{
					return parent_scale_;
				}
				
				/// <summary>
				/// Generation-time pair, read by the quad drive-matrix step when an influence mode
				/// is OnGenerateTime; its setters follow the same store-versus-copy split as the
				/// parent pair.
				/// </summary>
				public void SetGenerateTimeParentMatrix(MathUtil.matrix44 m)
				{
					generate_time_parent_matrix_ = m;
				}
				public void SetGenerateTimeParentScale(MathUtil.vector3d v)
				{
					generate_time_parent_scale_ = v;
				}
				public void SetGenerateTimeParentMatrixCopy(MathUtil.matrix44 m)
				{
					generate_time_parent_matrix_.set(m);
				}
				public void SetGenerateTimeParentScaleCopy(MathUtil.vector3d v)
				{
					generate_time_parent_scale_.set(v);
				}
				public MathUtil.matrix44 GetGenerateTimeParentMatrix()
				{
					return generate_time_parent_matrix_;
				}
				public MathUtil.vector3d GetGenerateTimeParentScale()
				{
					return generate_time_parent_scale_;
				}
				
				public void SetZ( float z )
				{
					z_value_ = z;
				}
				/// ゲッタ
				public float GetZ()
				{
					return z_value_;
				}
				
				protected MathUtil.matrix44 parent_matrix_ = new MathUtil.matrix44();
				protected MathUtil.vector3d parent_scale_ = new MathUtil.vector3d();
				protected MathUtil.matrix44 generate_time_parent_matrix_ = new MathUtil.matrix44();
				protected MathUtil.vector3d generate_time_parent_scale_ = new MathUtil.vector3d();

				/// 透明度
				public float alpha_ = 0.0f;
				public uint random_seed_ = 0;
				public int user_object_;
				protected float z_value_;
				/// <summary>
				/// Static, so one vector is shared by all primitives; SetPreviousPosition
				/// overwrites it on each call and reads it only within that call.
				/// </summary>
				protected static MathUtil.vector3d ScratchVector = new MathUtil.vector3d();
			}//class BasePrimitive
			
			public class MatrixParam
			{
				public MathUtil.vector3d value_ = new MathUtil.vector3d();
				/// 速度
				public MathUtil.vector3d speed_ = new MathUtil.vector3d();
				/// 加速度
				public MathUtil.vector3d acceleration_ = new MathUtil.vector3d();
				
				/// 初期化
				public void Initialize0()
				{
					// Resets each vector through set_unit, whereas ScalarParam.Initialize0 assigns
					// 0.0f to its floats.
					value_.set_unit();
					speed_.set_unit();
					acceleration_.set_unit();
				}

				/// 値
				public float ValueX()
				{
					return value_.X;
				}
				/// ゲッタ
				public float ValueY()
				{
					return value_.Y;
				}
				/// 値
				public float ValueZ()
				{
					return value_.Z;
				}
			}//class MatrixParam
			
			public class ScalarParam
			{
				public float value_ = 0.0f;
				/// 速度
				public float speed_ = 0.0f;
				/// 加速度
				public float acceleration_ = 0.0f;
				
				/// 初期化
				public void Initialize0()
				{
					value_ = 0.0f;
					speed_ = 0.0f;
					acceleration_ = 0.0f;
				}

				/// 値
				public float ValueX()
				{
					// All three accessors return the one scalar, so code using MatrixParam-style
					// per-axis reads sees the same value on every axis.
					return value_;
				}
				/// ゲッタ
				public float ValueY()
				{
					return value_;
				}
				/// 値
				public float ValueZ()
				{
					return value_;
				}
			}
			
			public class ColorParam
			{
				public MathUtil.color_rgba value_ = new MathUtil.color_rgba();
			}
			
			public class TextureParam
			{
				/// フレーム
				public int frame_ = 0;
				/// ステップ
				public float step_ = 0.0f;
				/// 水平スクロール
				public float h_scroll_ = 0.0f;
				/// 垂直スクロール
				public float v_scroll_ = 0.0f;
				public TextureCrop value_ = new TextureCrop();
			}
			
			public class ModelTextureParam
			{
				/// 水平スクロール
				public float h_scroll_ = 0.0f;
				/// 垂直スクロール
				public float v_scroll_ = 0.0f;
			}
			
			public class TransformParam
			{
				/// 左上
				public MathUtil.vector3d left_top_ = new MathUtil.vector3d();
				/// 右上
				public MathUtil.vector3d right_top_ = new MathUtil.vector3d();
				/// 左下
				public MathUtil.vector3d left_bottom_ = new MathUtil.vector3d();
				/// 右下
				public MathUtil.vector3d right_bottom_ = new MathUtil.vector3d();
			}
			
			/// <summary>
			/// Filled by the generate-shape initializers and then passed to the translate
			/// initializers, so shape setup has to run first.
			/// </summary>
			public class GenerateShape
			{
				/// 位置
				public MathUtil.vector3d position_ = new MathUtil.vector3d();
				/// 方向
				public MathUtil.vector3d direction_ = new MathUtil.vector3d();
			}
			
			public class ParentParam
			{
				/// ベース
				private SceneObjects.NodeBase base_ = null;
				
				public void SetBase( SceneObjects.NodeBase base__ )
				{
					base_ = base__;
				}
				
				public SceneObjects.NodeBase Base()
				{
					return base_;
				}
				
				public MathUtil.color_rgba ParentColor()
				{
					// base_ starts null, so SetBase must be given a node before ParentColor or
					// Base is relied on.
					return base_.BlendColor();
				}
			}
			
		}//prim
	}//bm3	
}
