/*
 * Configures shaders for effect drawing on an XNA-style GraphicsDevice.
 * InitializeRenderDevicePolicy loads the shader table, and PreBeginRenderDevice stores the device
 * before each batch. For each drawn resource, SetShaderType turns feature flags on, SetShaderValue
 * writes the values, and Apply or ApplySimpleParticle picks a shader and uploads only the dirty
 * parameters. The feature flags, dirty registers and value fields come from
 * RenderDevicePolicyBase. The static scratch vectors and the static shader table are shared by
 * every instance, so scratch contents only mean something within a single call.
 */
using System;
using System.Linq;

namespace Fenvarex
{
	public partial class EffectSystem
	{
		public partial class RenderDevicePolicy : RenderDevicePolicyBase
		{
			/// <summary>
			/// Scratch products that ApplyCore recomputes whenever the matrix register is dirty.
			/// They are kept as separate fields so that no product is written into one of its own
			/// inputs.
			/// </summary>
			MathUtil.matrix44 world_view = new MathUtil.matrix44();
			MathUtil.matrix44 world_view_proj = new MathUtil.matrix44();
			MathUtil.matrix44 world_view_proj_tex = new MathUtil.matrix44();
		
			Microsoft.Xna.Framework.Graphics.GraphicsDevice device_ = null;
			
			/// <summary>
			/// Holds two slots, indexed by TextureLayer cast to int. SetTexture sends any layer at
			/// index 2 or higher to depth_texture_ instead.
			/// </summary>
			Microsoft.Xna.Framework.Graphics.Texture2D[] texture_ = new Microsoft.Xna.Framework.Graphics.Texture2D[2];
			Microsoft.Xna.Framework.Graphics.Texture2D depth_texture_;
			/// <summary>
			/// Static scratch vectors. Their contents are overwritten by the light, soft,
			/// vertex-count, point-sprite and fog steps and by SetShaderValue, so no value survives
			/// between those uses.
			/// </summary>
			static MathUtil.vector3d t_v = new MathUtil.vector3d();
			static MathUtil.vector3d t_dir = new MathUtil.vector3d();
			/// <summary>
			/// Multiplied after world_view_proj to form world_view_proj_tex, but only when a soft
			/// effect is enabled.
			/// </summary>
			static MathUtil.matrix44 scale_translate = new MathUtil.matrix44();
		
			/// <summary>
			/// The shader table is indexed by [texture draw type, function flags]. It is static, so
			/// every instance looks up the same Shader objects.
			/// </summary>
			static Shaders shader_ = new Shaders();
			
	        public RenderDevicePolicy()
	        {
	        	depth_texture_ = null;
	        	for (int i = 0; i < 2; i++)
	        	{
		        	texture_[i] = null;
	        	}
	        }
	        
			public void FinalizeRenderDevicePolicy()
			{
			}
			
			public void PreBeginRenderDevice(DrawInfo draw_info)
			{
				// Runs the base pre-begin first, then caches the device that every later shader
				// call in ApplyCore receives.
				PreBeginRenderBase(draw_info);
	
	          	// Store
	          	device_ = draw_info.Renderer().Device;
	          	// setup point sprite scale value
	          	Microsoft.Xna.Framework.Graphics.Viewport vp = draw_info.Renderer().Device.Viewport;
				// The scale is twice the viewport height; for example, a 720-pixel viewport gives
				// 1440. It goes to the shader through the PointSpriteScale register.
				SetPointSpriteScale(vp.Height * 2.0f);
			}
			
			public void PostEndRenderDevice(DrawInfo draw_info)
			{
				PostEndRenderBase(draw_info);
			}

			public void SetTexture(Microsoft.Xna.Framework.Graphics.Texture2D texture, TextureLayer layer)
			{
				// Layers 0 and 1 fill texture slots. Any larger layer value replaces the depth
				// texture.
				if ((int)layer < texture_.Length)
				{
					texture_[(int)layer] = texture;
				}
				else
				{
					SetDepthTexture(texture);
				}
			}
			
			public void SetDepthTexture(Microsoft.Xna.Framework.Graphics.Texture2D texture)
			{
				depth_texture_ = texture;
			}
			
			public void GetVertexInfo(VertexInfo info)
			{
				// Uses the same lookup as Apply, so the vertex layout matches the shader Apply
				// will bind, as long as the draw type and function flags do not change between the
				// two calls. A combination with no shader falls back to entry [0, 1].
				Shader shader = shader_.hash_[(int)texture_draw_type_, (int)function_];
				if (shader == null)
				{
					// if shader is not find. can show only 1 color error.
					shader = shader_.hash_[0, 1];
				}
				
				Microsoft.Xna.Framework.Graphics.VertexElement[] el = shader.GetVertexElements();
				info.SetElements(el);
				info.SetElementNum(el.Length);
			}
			
			public void Apply()
			{
				Shader shader = shader_.hash_[(int)texture_draw_type_, (int)function_];
				if (shader == null)
				{
					// if shader is not find. can show only 1 color error.
					shader = shader_.hash_[0, 1];
				}
				// Checks that the fallback entry [0, 1] exists, because every later step
				// dereferences shader.
				MathUtil.ML_PTR_ASSERT(shader != null);
				
				ApplyCore(shader, ApplyType.ApplyTypeConst_Basic);
			}
			
			/// <summary>
			/// Uses the dedicated simple-particle shader directly, so there is no table lookup and
			/// no fallback.
			/// </summary>
			public void ApplySimpleParticle()
			{
				ApplyCore(shader_.simpleparticle_, ApplyType.ApplyTypeConst_SimpleParticle);
			}

			/// <summary>
			/// Tracks the last shader bound by this instance. When ApplyCore sees a different
			/// shader, it marks every register dirty so the new shader receives all values.
			/// </summary>
			Shader last_shader_ = null;
			void ApplyCore(Shader shader, ApplyType apply_type)
			{
				// MonoGame のエフェクトはパラメータを個別に持つので、切り替え時は全て設定し直す
				if (shader != last_shader_) { EnableParamChange(Register.All); last_shader_ = shader; }
				// Texture Set
				for (int i = 0; i < texture_.Length; i++)
				{
					// Textures are pushed on every call whatever the dirty flags say, and empty
					// slots pass null through.
					shader.SetTexture(device_, i, texture_[i]);
				}
				shader.SetDepthTexture(device_, depth_texture_);
				
				// Matrix Set
				if (IsParamChange(Register.Matrix))
				{
					// world_view = world × view, then world_view_proj = world_view × projection.
					world_view.mul_restrict(world_matrix_, view_matrix_);
					world_view_proj.mul_restrict(world_view, projection_matrix_);
					
					if (IsEnableSoft() || IsEnableSoftN())
					{
						world_view_proj_tex.mul_restrict(world_view_proj, scale_translate);
						shader.SetVertexMatrixParam(device_, MatrixParamType.MatrixParamTypeConst_world_view_proj_tex, world_view_proj_tex);

						// Works on a copy so that inverting leaves projection_matrix_ intact for
						// the next matrix upload. The inverse goes to the pixel shader only for
						// soft effects.
						MathUtil.matrix44 proj_inv = new MathUtil.matrix44(projection_matrix_);
						proj_inv.inverse();
						shader.SetPixelMatrixParam(device_, MatrixParamType.MatrixParamTypeConst_inverse_proj, proj_inv);
					}
					shader.SetVertexMatrixParam(device_, MatrixParamType.MatrixParamTypeConst_world_view, world_view);
					shader.SetVertexMatrixParam(device_, MatrixParamType.MatrixParamTypeConst_world_view_proj, world_view_proj);
					
					// Cleared with no condition, unlike the registers below, which stay dirty and
					// are retried on the next Apply whenever their setter returns false.
					DisableParamChange(Register.Matrix);
				}
				
				#region directional light
				if (IsParamChange(Register.LightDirection))
				{
					// lidir is the static t_dir, so the transformed direction is written into
					// shared scratch.
					MathUtil.vector3d lidir = t_dir;
					// The direction is negated and w is 0, so transforming it by view_matrix_
					// gives a view-space direction without the view translation.
					t_v.set(-light_direction_.X,
							-light_direction_.Y,
							-light_direction_.Z,
							0);
					lidir.mul(t_v, view_matrix_);
					
					if (shader.SetVertexVectorParam(device_, VectorParamType.VectorParamTypeConst_light_dir, lidir))
					{
						DisableParamChange(Register.LightDirection);
					}
				}
				#endregion
				
				#region color, position, direction
				if (IsParamChange(Register.DiffuseColor))
				{
					if (shader.SetVertexColorParam(device_, VectorParamType.VectorParamTypeConst_diffuse_color, diffuse_color_))
					{
						DisableParamChange(Register.DiffuseColor);
					}
				}
				
				if (IsParamChange(Register.EmissionColor))
				{
					if (shader.SetVertexColorParam(device_, VectorParamType.VectorParamTypeConst_emission_color, emission_color_))
					{
						DisableParamChange(Register.EmissionColor);
					}
				}
				
				if (IsParamChange(Register.SpecularColorAndPower))
				{
					if (shader.SetVertexColorParam(device_, VectorParamType.VectorParamTypeConst_specular_color_and_power, specular_color_and_power_))
					{
						DisableParamChange(Register.SpecularColorAndPower);
					}
				}
				
				if (IsParamChange(Register.ColorScale))
				{
					if (shader.SetVertexColorParam(device_, VectorParamType.VectorParamTypeConst_color_scale, color_scale_))
					{
						DisableParamChange(Register.ColorScale);
					}
				}
				
				if (IsParamChange(Register.OffsetPosition))
				{
					if (shader.SetVertexVectorParam(device_, VectorParamType.VectorParamTypeConst_offset_position, offset_position_))
					{
						DisableParamChange(Register.OffsetPosition);
					}
				}
				
				if (IsParamChange(Register.LightColor))
				{
					if (shader.SetVertexColorParam(device_, VectorParamType.VectorParamTypeConst_light_color, light_color_))
					{
						DisableParamChange(Register.LightColor);
					}
				}
				
				if (IsParamChange(Register.AmbientLightColor))
				{
					if (shader.SetVertexColorParam(device_, VectorParamType.VectorParamTypeConst_ambient_light_color, ambient_light_color_))
					{
						DisableParamChange(Register.AmbientLightColor);
					}
				}
				
				if (IsParamChange(Register.Texture0Scroll))
				{
					if (shader.SetVertexVectorParam(device_, VectorParamType.VectorParamTypeConst_texture0_scroll, texture0_scroll_))
					{
						DisableParamChange(Register.Texture0Scroll);
					}
				}

				if (IsParamChange(Register.Texture1Scroll))
				{
					if (shader.SetVertexVectorParam(device_, VectorParamType.VectorParamTypeConst_texture1_scroll, texture1_scroll_))
					{
						DisableParamChange(Register.Texture1Scroll);
					}
				}

				if (IsParamChange(Register.CameraDirection))
				{
					if (shader.SetVertexVectorParam(device_, VectorParamType.VectorParamTypeConst_camera_dir, camera_direction_))
					{
						DisableParamChange(Register.CameraDirection);
					}
				}

				#endregion
				
				#region detail
				if (IsParamChange(Register.SoftThreshold))
				{
					// The single threshold is copied into all four components, because the
					// parameter is uploaded as a vector. The same pattern is used for the vertex
					// count and the point sprite scale below.
					t_v.set(soft_threshold_,
	                    	soft_threshold_,
	                    	soft_threshold_,
	                    	soft_threshold_);
					if (shader.SetPixelVectorParam(device_, VectorParamType.VectorParamTypeConst_soft_threshold, t_v))
					{
						DisableParamChange(Register.SoftThreshold);
					}
				}
				
				if (IsParamChange(Register.ModelVertexCount))
				{
					t_v.set(model_vertex_count_,
	                    	model_vertex_count_,
	                    	model_vertex_count_,
	                    	model_vertex_count_);
					
					if (shader.SetVertexVectorParam(device_, VectorParamType.VectorParamTypeConst_model_vertex_count, t_v))
					{
						DisableParamChange(Register.ModelVertexCount);
					}
				}

				if (IsParamChange(Register.PointSpriteScale))
				{
					t_v.set(point_sprite_scale_,
	                    	point_sprite_scale_,
	                    	point_sprite_scale_,
	                    	point_sprite_scale_);
					if (shader.SetVertexVectorParam(device_, VectorParamType.VectorParamTypeConst_point_sprite_scale, t_v))
					{
						DisableParamChange(Register.PointSpriteScale);
					}
				}

				#endregion
				
				#region fog
				if (IsParamChange(Register.FogColor))
				{
					if (shader.SetPixelColorParam(device_, VectorParamType.VectorParamTypeConst_fog_color, fog_color_))
					{
						DisableParamChange(Register.FogColor);
					}
				}
				
				if (IsParamChange(Register.FogArea) ||
					IsParamChange(Register.FogDensity))
				{
					// The components are read as X = start fraction, Y = end fraction, Z = near, W
					// = far. For example, with (0, 1, 10, 110) and density 1: linear_z is 100, gap
					// is 0, near_z is 10 and far_z is 110, so t_v = (1.1, -0.01, 0, 0). At density
					// 0.5, gap is 50, so both ends move out to 60 and 160.
					float linear_z = fog_area_.W - fog_area_.Z;
					float gap = (fog_area_.Y - fog_area_.X) * (1.0f - fog_density_) * linear_z;
	                float near_z = fog_area_.Z + gap + linear_z * fog_area_.X;
	                float far_z = fog_area_.W + gap - linear_z * (1.0f - fog_area_.Y);
	
	            	float div = MathUtil.inverse(far_z - near_z);
	                t_v.set(far_z * div, -1.0f * div, 0, 0);
	                if (shader.SetPixelVectorParam(device_, VectorParamType.VectorParamTypeConst_fog_area, t_v))
	                {
						// The area and density registers feed one combined parameter, so both are
						// cleared together once the upload succeeds.
						DisableParamChange(Register.FogArea);
						DisableParamChange(Register.FogDensity);
	                }
				}
				#endregion
				
				// Bind comes last so that it follows every texture and parameter set above.
				shader.Bind(device_);
			}
			
			/// <summary>
			/// Set default texture
			/// </summary>
			public void SetDefaultTexture()
			{
				MathUtil.ML_STATIC_ASSERT(true);
				// Passing null clears both slots, and the draw type goes back to Basic. The depth
				// texture is left as it is.
				SetTexture(null, TextureLayer.First);
				SetTexture(null, TextureLayer.Second);
				SetTextureDrawType(TextureDrawTypeConst.TextureDrawTypeConst_Basic);
			}

			public void InitializeRenderDevicePolicy(RenderStateInitializeInfo info)
			{
				LoadShaders(info.Device);
			}
			
			public MathUtil.matrix44 GetWorldMatrix()
			{
				return world_matrix_;
			}

			#region set shader
			public void SetShaderType(DrawInfo draw_info, Resources.Quad res)
			{
				// The Quad, Particle and Stripe overloads read the same three resource settings
				// and forward them to the shared implementation.
				SetShaderType(draw_info, 
							  res.Detail_Soft_EnableSoft(),
							  res.Texture_Basic_TextureDrawType(),
							  res.Material_DrawControl_FogEffect());
			}
			
			public void SetShaderType(DrawInfo draw_info, Resources.Particle res)
			{
				SetShaderType(draw_info, 
							  res.Detail_Soft_EnableSoft(),
							  res.Texture_Basic_TextureDrawType(),
							  res.Material_DrawControl_FogEffect());
			}

			public void SetShaderType(DrawInfo draw_info, Resources.Stripe res)
			{
				SetShaderType(draw_info, 
							  res.Detail_Soft_EnableSoft(),
							  res.Texture_Basic_TextureDrawType(),
							  res.Material_DrawControl_FogEffect());
			}
			
			public void SetShaderType(DrawInfo draw_info,
									  bool enable_soft, 
									  TextureDrawTypeConst tex_type, 
									  float fog_effect)
			{
				// Clears the feature flags from the previous draw first, so each resource enables
				// only its own features.
				DisableAllFuture();
				#region Silhouette
				{
					// Setting function.
					// vertex color always use Particle and use Quad
					EnableVertexColor();
					
					// Setting soft effect function
					if (enable_soft)
					{
						EnableSoft();
						if (draw_info.IsEnabledSoftN())
						{
							// SoftN can be enabled only when soft is enabled as well.
							EnableSoftN();
						}
					}
				}
				#endregion
				
				#region Texture
				// Texture Drawing Type setting
				if (tex_type != TextureDrawTypeConst.TextureDrawTypeConst_Normalmapping)
				{
					// Basic
				}
				else
				{
					// NormalMapping.
					EnableLight();
					// Normal mapping is the only texture type that turns on lighting and specular.
					// Every other type keeps the basic path.
					EnableSpecular();
				}
				#endregion
				
				#region Fog
				if (draw_info.GetFogInfo() != null)
				{
					if (0 != fog_effect)
					{
						// Fog is enabled only when the draw has fog info and the resource's fog
						// effect is nonzero.
						EnableFog();
					}
				}
				else
				{
					// nop.
				}
				#endregion
			}
			
			public void SetShaderType(DrawInfo draw_info, Resources.SimpleParticle res)
			{
				// Simple particles get only vertex color and fog. They never get soft, light or
				// specular.
				DisableAllFuture();
				EnableVertexColor();
				if (draw_info.GetFogInfo() != null)
				{
					if (res.Material_DrawControl_FogEffect() != 0)
					{
						EnableFog();
					}
				}
			}
			#endregion

			#region set value
			public void SetShaderValue(DrawInfo draw_info, 
									   ShaderInfo shader_info, 
									   Resources.Quad res)
			{
				SetShaderValue(draw_info, 
							   shader_info,
							   res.Detail_Soft_EnableSoft(),
							   res.Detail_Soft_Threshold(),
							   res.Texture_Basic_TextureDrawType(),
							   res.Texture_Basic_SpecularColor(),
							   res.Texture_Basic_SpecularFactor(),
							   res.Material_DrawControl_FogEffect());
			}
			
			public void SetShaderValue(DrawInfo draw_info, 
									   ShaderInfo shader_info, 
									   Resources.Particle res)
			{
				SetShaderValue(draw_info, 
							   shader_info,
							   res.Detail_Soft_EnableSoft(),
							   res.Detail_Soft_Threshold(),
							   res.Texture_Basic_TextureDrawType(),
							   res.Texture_Basic_SpecularColor(),
							   res.Texture_Basic_SpecularFactor(),
							   res.Material_DrawControl_FogEffect());
			}

			public void SetShaderValue(DrawInfo draw_info, 
									   ShaderInfo shader_info, 
									   Resources.Stripe res)
			{
				SetShaderValue(draw_info, 
							   shader_info,
							   res.Detail_Soft_EnableSoft(),
							   res.Detail_Soft_Threshold(),
							   res.Texture_Basic_TextureDrawType(),
							   res.Texture_Basic_SpecularColor(),
							   res.Texture_Basic_SpecularFactor(),
							   res.Material_DrawControl_FogEffect());
			}
			
			/// <summary>
			/// Colors and textures are reset to their defaults before resource values are applied,
			/// so values from the previous resource do not carry over. The soft threshold is
			/// written only when soft is enabled, and otherwise keeps its previous value.
			/// </summary>
			public void SetShaderValue(DrawInfo draw_info, 
									   ShaderInfo shader_info,
									   bool enable_soft, 
									   float soft_threshold, 
									   TextureDrawTypeConst tex_type,
									   MathUtil.color_rgba specular,
									   float specular_factor,
									   float fog_effect)
			{
				#region Silhouette
				SetDefaultColor();
				SetDefaultTexture();
				
				// color
				SetColorScale(shader_info.color_scale_);
				SetOffsetPosition(shader_info.offset_position_);

				// soft
				if (enable_soft == true)
				{
					SetSoftThreshold(soft_threshold);
				}
				#endregion
				
				#region Texture
				// texture setting
				if (tex_type != TextureDrawTypeConst.TextureDrawTypeConst_Normalmapping)
				{
					// Basic
				}
				else
				{
					// mapping
					SetSpecularColor(specular);
					SetSpecularPower(specular_factor);
					// Normal mapping uses white ambient and diffuse, so the lighting result is
					// scaled only by the specular and light colors.
					SetAmbientLightColor(MathUtil.color_rgba.White);
					SetDiffuseColor(MathUtil.color_rgba.White);
				}
				#endregion
				
				#region Fog
				if (draw_info.GetFogInfo() != null)
				{
					FogInfo fog_info = draw_info.GetFogInfo();
					
					// fog color
					SetFogColor(fog_info.color_);
					
					// fog area
					t_dir.set(fog_info.start_, fog_info.end_, fog_info.near_, fog_info.far_);
					// The fog area is packed as (start, end, near, far) in the static t_dir, which
					// is the order the fog math in ApplyCore reads. The resource's fog effect
					// value becomes the fog density.
					SetFogArea(t_dir);
	
					// fog density
					SetFogDensity(fog_effect);
				}
				else
				{
					// nop.
				}
				#endregion
			}
			
			/// <summary>
			/// Same as the general overload except that there are no soft or texture-type branches,
			/// matching SetShaderType for simple particles.
			/// </summary>
			public void SetShaderValue(DrawInfo draw_info, ShaderInfo shader_info, Resources.SimpleParticle res)
			{
				#region Silhouette
				SetDefaultColor();
				SetDefaultTexture();
				
				// color
				SetColorScale(shader_info.color_scale_);
				SetOffsetPosition(shader_info.offset_position_);
				#endregion
				
				#region Fog
				if (draw_info.GetFogInfo() != null)
				{
					FogInfo fog_info = draw_info.GetFogInfo();
					
					// fog color
					SetFogColor(fog_info.color_);
					
					// fog area
					t_dir.set(fog_info.start_, fog_info.end_, fog_info.near_, fog_info.far_);
					SetFogArea(t_dir);
	
					// fog density
					SetFogDensity(res.Material_DrawControl_FogEffect());
				}
				else
				{
					// nop.
				}
				#endregion
			}
			#endregion
		};
	}
}
