/*
 * Holds the shading state a render device policy supplies to an effect: transform matrices,
 * material and light colors, fog, texture scroll, soft-sprite and point-sprite values. Each setter
 * copies its argument into a protected field, then ORs the matching Register bit into a private
 * change mask. The mask starts as Register.All, and setters only ever add bits. Derived classes
 * read it through IsParamChange and clear it through DisableParamChange. IsValidFunction is a
 * standalone static check of which Function combinations are accepted.
 */
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

namespace Fenvarex {
	public partial class EffectSystem {
		public partial class RenderDevicePolicyBase {
			/// <summary>
			/// Field initializers run before this body, so several of them are overwritten here.
			/// For example, light_color_ starts as (1,1,1,1) and ends as (0.7,0.7,0.7,0).
			/// </summary>
			public RenderDevicePolicyBase() {
				function_ = Function.Basic;
				old_function_ = Function.Undefined;
				function_mask_ = Function.Max;
				// Alpha of this color is the specular power, so the field initializer's power of 0
				// becomes 1 here.
				specular_color_and_power_ = new MathUtil.color_rgba(1, 1, 1, 1);  // 光沢色を白に
				color_scale_ = new MathUtil.color_rgba(1, 1, 1, 1);  // 基本的に加算はスルー
				// SetDefaultColor at the end of the constructor replaces this zero offset with
				// vector3d.Unit, so the object is left holding Unit, not zero.
				offset_position_ = new MathUtil.vector3d(0, 0, 0, 0);   // 位置のオフセットもスルー
				light_direction_ = new MathUtil.vector3d(0, -1, 0, 0);  // 光源は上から
				light_color_ = new MathUtil.color_rgba(0.7f, 0.7f, 0.7f, 0);  // 光源の色
				ambient_light_color_ = new MathUtil.color_rgba(0, 0, 0, 0);   // 環境光がない
				texture_draw_type_ = TextureDrawTypeConst.TextureDrawTypeConst_Basic;
				old_texture_draw_type_ = TextureDrawTypeConst.TextureDrawTypeConst_MAX;
				camera_direction_ = new MathUtil.vector3d(0.57f, 0.57f, 0.57f, 0);    // カメラのベクトル
				soft_threshold_ = 1.0f;
				model_vertex_count_ = 0.0f;
				point_sprite_scale_ = 0.0f;

				// Every bit is raised before any setter runs. The bits that SetDefaultColor ORs in
				// therefore change nothing, and the first reader sees all parameters as changed.
				register_change_ = Register.All;
				// This rewrites diffuse color and color scale to White and offset to Unit, through
				// the setters that mark their bits.
				SetDefaultColor();
			}

			//! プロジェクション行列の設定
			/*!
				@param[in] m    設定したいプロジェクション行列
			*/
			public void SetProjectionMatrix(MathUtil.matrix44 m) {
				// All three matrices share the single Register.Matrix bit, so a reader of the mask
				// cannot tell which of projection, view or world changed.
				projection_matrix_.set(m);
				EnableParamChange(Register.Matrix);
			}

			//! プロジェクション行列の設定
			/*!
				@param[in] m    設定したいプロジェクション行列
			*/
			public void SetProjectionMatrix(ref Matrix m) {
				// This overload takes the framework Matrix struct by reference and copies it into
				// the existing matrix44 instance.
				projection_matrix_.set(ref m);
				EnableParamChange(Register.Matrix);
			}

			//! ビュー行列の設定
			/*!
				@param[in] m    設定したいビュー行列
			*/
			public void SetViewMatrix(MathUtil.matrix44 m) {
				view_matrix_.set(m);
				EnableParamChange(Register.Matrix);
			}

			//! ビュー行列の設定
			/*!
				@param[in] m    設定したいビュー行列
			*/
			public void SetViewMatrix(ref Matrix m) {
				view_matrix_.set(ref m);
				EnableParamChange(Register.Matrix);
			}

			//! ワールド行列の設定
			/*!
				@param[in] m    設定したいワールド行列
			*/
			public void SetWorldMatrix(MathUtil.matrix44 m) {
				world_matrix_.set(m);
				EnableParamChange(Register.Matrix);
			}

			//! ワールド行列の設定
			/*!
				@param[in] m    設定したいワールド行列
			*/
			public void SetWorldMatrix(ref Matrix m) {
				world_matrix_.set(ref m);
				EnableParamChange(Register.Matrix);
			}

			//! 描画色の設定
			/*!
				@param[in] c    設定したい描画色
			*/
			public void SetDiffuseColor(MathUtil.color_rgba c) {
				diffuse_color_.set(c);
				EnableParamChange(Register.DiffuseColor);
			}

			//! エミッション色の設定
			/*!
				@param[in] c    設定したいエミッション色
			*/
			public void SetEmissionColor(MathUtil.color_rgba c) {
				emission_color_.set(c);
				EnableParamChange(Register.EmissionColor);
			}

			//! 光沢色の設定　１以上すると白飛びがしていまいます
			/*!
				@param[in] c    設定したい光沢色
			*/
			public void SetSpecularColor(MathUtil.color_rgba c) {
				// Only R, G and B are copied and c.A is ignored, because this color's alpha slot
				// carries the specular power that SetSpecularPower writes.
				specular_color_and_power_.R = c.R;
				specular_color_and_power_.G = c.G;
				specular_color_and_power_.B = c.B;
				EnableParamChange(Register.SpecularColorAndPower);
			}

			//! 光沢度をセット
			public void SetSpecularPower(float pow) {
				// The power goes into Values[3] of the same color object, and it shares the
				// SpecularColorAndPower bit with the color setter.
				MathUtil.ML_ASSERT(pow >= 0);
				specular_color_and_power_.Values[3] = pow;
				EnableParamChange(Register.SpecularColorAndPower);
			}

			//! テクスチャ描画方法の設定
			/*!
				@param[in] t    設定したいテクスチャ描画方法
			*/
			public void SetTextureDrawType(TextureDrawTypeConst t) {
				// Only the field is written here, and no change bit is raised.
				texture_draw_type_ = t;
			}

			//! テクスチャスクロール（１）値
			/*!
				@param[in] v    設定したい値
			*/
			public void SetTexture0Scroll(MathUtil.vector3d v) {
				texture0_scroll_.set(v);
				EnableParamChange(Register.Texture0Scroll);
			}

			//! テクスチャスクロール（２）値
			/*!
				@param[in] v    設定したい値
			*/
			public void SetTexture1Scroll(MathUtil.vector3d v) {
				texture1_scroll_.set(v);
				EnableParamChange(Register.Texture1Scroll);
			}
			//! 色加算値の設定
			/*!
				@param[in] c    設定したい色加算値
			*/
			public void SetColorScale(MathUtil.color_rgba c) {
				color_scale_.set(c);
				EnableParamChange(Register.ColorScale);
			}

			//! 位置オフセットの設定
			/*!
				@param[in] p    設定したい位置オフセット
			*/
			public void SetOffsetPosition(MathUtil.vector3d p) {
				offset_position_.set(p);
				EnableParamChange(Register.OffsetPosition);
			}

			//! 環境光の設定
			/*!
				@param[in] c    設定したい環境光の色
			*/
			public void SetAmbientLightColor(MathUtil.color_rgba c) {
				ambient_light_color_.set(c);
				EnableParamChange(Register.AmbientLightColor);
			}

			//! 光源の方向を設定
			/*!
				@param[in] v    設定したい光の方向
			*/
			public void SetLightDirection(MathUtil.vector3d v) {
				light_direction_.set(v);
				EnableParamChange(Register.LightDirection);
			}

			//! 光源の色を設定　１以上すると白飛びがしていまいます
			/*!
				@param[in] c    設定したい光源の色
			*/
			public void SetLightColor(MathUtil.color_rgba c) {
				light_color_.set(c);
				EnableParamChange(Register.LightColor);
			}

			//! 描画色と色加算値を白に、位置オフセットを既定値に設定
			public void SetDefaultColor() {
				// Besides the two colors, this resets the position offset to vector3d.Unit, and
				// each call raises its own change bit.
				SetDiffuseColor(MathUtil.color_rgba.White);
				SetColorScale(MathUtil.color_rgba.White);
				SetOffsetPosition(MathUtil.vector3d.Unit);
			}

			//! カメラの方向をセットする
			/*!
				@param[in] v    カメラの位置ベクトル
			*/
			public void SetCameraDirection(MathUtil.vector3d v) {
				camera_direction_.set(v);
				EnableParamChange(Register.CameraDirection);
			}

			//! ソフトウェアスプライトが消えるope値をセットする
			/*!
				@param[in] t    ope値
			*/
			public void SetSoftThreshold(float t) {
				soft_threshold_ = t;
				EnableParamChange(Register.SoftThreshold);
			}

			//! モデルの頂点数をセット
			/*!
				@param[in] c    頂点数
				@attention
				なしの場合は0
			*/
			public void SetModelVertexCount(float c) {
				// A float is used for the count. With no model the value is 0, as the default in
				// the constructor shows.
				model_vertex_count_ = c;
				EnableParamChange(Register.ModelVertexCount);
			}

			//! 点スプライトのスケールをセット
			/*!
				@param[in] s    スケール
			*/
			public void SetPointSpriteScale(float s) {
				point_sprite_scale_ = s;
				EnableParamChange(Register.PointSpriteScale);
			}

			//! フォグ色をセット
			/*!
				@param[in] c    フォグ色
			*/
			public void SetFogColor(MathUtil.color_rgba c) {
				fog_color_.set(c);
				EnableParamChange(Register.FogColor);
			}

			//! フォグの範囲をセット
			/*!
				@param[in] d    フォグの範囲（開始、終了、1.0/終了-開始）
			*/
			public void SetFogArea(MathUtil.vector3d d) {
				// The vector is stored as given, so the caller computes the third component. For
				// example, start 10 and end 50 need a third value of 1/(50-10) = 0.025.
				fog_area_.set(d);
				EnableParamChange(Register.FogArea);
			}

			//! フォグの密度をセット
			/*!
				@param[in] d    フォグの密度
			*/
			public void SetFogDensity(float d) {
				fog_density_ = d;
				EnableParamChange(Register.FogDensity);
			}

			//! プラットフォーム毎に必要な各関数が書かれています
			public static bool IsValidFunction(Function function) {
				// Returns true for 67 members: Basic, plus 11 combinations of COL, LGT, SPC and
				// TEX in each of six groups. The groups are none, FOG, SFT, SFT_FOG, SFTN and
				// SFTN_FOG. SPC only appears together with LGT, and SFT and SFTN never appear
				// together. Undefined, Max and any unlisted value fall to default and return
				// false.
				switch (function) {
					case Function.Basic:
					case Function.COL:
					case Function.COL_LGT:
					case Function.COL_SPC_LGT:
					case Function.COL_TEX:
					case Function.COL_LGT_TEX:
					case Function.COL_SPC_LGT_TEX:
					case Function.LGT:
					case Function.SPC_LGT:
					case Function.TEX:
					case Function.LGT_TEX:
					case Function.SPC_LGT_TEX:
					case Function.COL_FOG:
					case Function.COL_LGT_FOG:
					case Function.COL_SPC_LGT_FOG:
					case Function.COL_FOG_TEX:
					case Function.COL_LGT_FOG_TEX:
					case Function.COL_SPC_LGT_FOG_TEX:
					case Function.LGT_FOG:
					case Function.SPC_LGT_FOG:
					case Function.FOG_TEX:
					case Function.LGT_FOG_TEX:
					case Function.SPC_LGT_FOG_TEX:
					case Function.COL_SFT:
					case Function.COL_LGT_SFT:
					case Function.COL_SPC_LGT_SFT:
					case Function.COL_SFT_TEX:
					case Function.COL_LGT_SFT_TEX:
					case Function.COL_SPC_LGT_SFT_TEX:
					case Function.LGT_SFT:
					case Function.SPC_LGT_SFT:
					case Function.SFT_TEX:
					case Function.LGT_SFT_TEX:
					case Function.SPC_LGT_SFT_TEX:
					case Function.COL_SFT_FOG:
					case Function.COL_LGT_SFT_FOG:
					case Function.COL_SPC_LGT_SFT_FOG:
					case Function.COL_SFT_FOG_TEX:
					case Function.COL_LGT_SFT_FOG_TEX:
					case Function.COL_SPC_LGT_SFT_FOG_TEX:
					case Function.LGT_SFT_FOG:
					case Function.SPC_LGT_SFT_FOG:
					case Function.SFT_FOG_TEX:
					case Function.LGT_SFT_FOG_TEX:
					case Function.SPC_LGT_SFT_FOG_TEX:
					case Function.COL_SFTN:
					case Function.COL_LGT_SFTN:
					case Function.COL_SPC_LGT_SFTN:
					case Function.COL_SFTN_TEX:
					case Function.COL_LGT_SFTN_TEX:
					case Function.COL_SPC_LGT_SFTN_TEX:
					case Function.LGT_SFTN:
					case Function.SPC_LGT_SFTN:
					case Function.SFTN_TEX:
					case Function.LGT_SFTN_TEX:
					case Function.SPC_LGT_SFTN_TEX:
					case Function.COL_SFTN_FOG:
					case Function.COL_LGT_SFTN_FOG:
					case Function.COL_SPC_LGT_SFTN_FOG:
					case Function.COL_SFTN_FOG_TEX:
					case Function.COL_LGT_SFTN_FOG_TEX:
					case Function.COL_SPC_LGT_SFTN_FOG_TEX:
					case Function.LGT_SFTN_FOG:
					case Function.SPC_LGT_SFTN_FOG:
					case Function.SFTN_FOG_TEX:
					case Function.LGT_SFTN_FOG_TEX:
					case Function.SPC_LGT_SFTN_FOG_TEX:
						return true;
					default:
						break;
				}
				return false;
			}

			protected bool IsParamChange(Register f) {
				// When f holds several bits, the result is true if any one of them is set. For
				// example, asking with Matrix|FogColor after only SetFogColor still returns true.
				return (register_change_ & f) != 0;
			}

			protected void EnableParamChange(Register f) {
				// OR leaves bits raised by earlier setters in place, so changes accumulate until a
				// derived class clears them.
				register_change_ |= f;
			}

			protected void DisableParamChange(Register f) {
				// Only the bits in f are cleared. For example, clearing Matrix after
				// SetWorldMatrix and SetFogColor leaves FogColor still marked.
				register_change_ = register_change_ & ~f;
			}

			protected Function function_;
			protected Function old_function_;
			/// <summary>
			/// Set to Function.Max in the constructor and otherwise only read by derived code.
			/// </summary>
			protected Function function_mask_;
			protected MathUtil.matrix44 ide_effect_matrix_;
			protected MathUtil.matrix44 projection_matrix_ = new MathUtil.matrix44();
			protected MathUtil.matrix44 view_matrix_ = new MathUtil.matrix44();
			protected MathUtil.matrix44 world_matrix_ = new MathUtil.matrix44();
			protected MathUtil.color_rgba diffuse_color_ = new MathUtil.color_rgba(1, 1, 1, 1);
			protected MathUtil.color_rgba emission_color_ = new MathUtil.color_rgba(1, 1, 1, 1);
			protected MathUtil.color_rgba specular_color_and_power_ = new MathUtil.color_rgba(1, 1, 1, 0);
			protected MathUtil.color_rgba color_scale_ = new MathUtil.color_rgba(1, 1, 1, 1);
			protected MathUtil.vector3d offset_position_ = new MathUtil.vector3d();
			protected MathUtil.vector3d light_direction_ = new MathUtil.vector3d();   //< 光源の方向
			protected MathUtil.color_rgba light_color_ = new MathUtil.color_rgba(1, 1, 1, 1); //< 光源の強さ
			protected MathUtil.color_rgba ambient_light_color_ = new MathUtil.color_rgba(); //< 環境光
			protected MathUtil.vector3d texture0_scroll_ = new MathUtil.vector3d();   //< テクスチャスクロール１
			protected MathUtil.vector3d texture1_scroll_ = new MathUtil.vector3d();   //< テクスチャスクロール２
			protected TextureDrawTypeConst texture_draw_type_;    //< テクスチャの描画方法
			/// <summary>
			/// Starts at TextureDrawTypeConst_MAX while the current type starts at Basic.
			/// </summary>
			protected TextureDrawTypeConst old_texture_draw_type_;   //< 記録しておく以前のテクスチャ調整方法
			protected MathUtil.vector3d camera_direction_ = new MathUtil.vector3d();  //< カメラベクトル
			protected MathUtil.color_rgba fog_color_ = new MathUtil.color_rgba();     //< フォグ色
			protected MathUtil.vector3d fog_area_ = new MathUtil.vector3d();          //< フォグ範囲
			protected float soft_threshold_;          //< ソフトスプライトの境目
			protected float model_vertex_count_;      //< モデルの頂点数
			protected float point_sprite_scale_;      //< 点スプライトのスケール
			protected float fog_density_;             //< フォグの密度
			/// <summary>
			/// Private, so derived classes touch the mask only through the three protected helpers
			/// above.
			/// </summary>
			private Register register_change_;         //!< そのレジスタが変更しているかのフラグ
		}
	}
}
