/*
 * Holds the shading state for a render device policy: material, light, fog and texture-scroll
 * values, a feature bitmask in function_, and a second bitmask, function_mask_, that limits which
 * features can be turned on. Each value setter stores its argument and passes the matching
 * Register bit to EnableParamChange. Feature switches set or clear Function bits and then assert
 * the result with IsValidFunction. The mask is applied only when a feature is enabled, so the mask
 * should be set before the Enable calls. PreBeginRenderBase marks every register as changed and
 * resets the world matrix at the start of a render.
 */
namespace Fenvarex
{
	public partial class EffectSystem
	{
		public partial class RenderDevicePolicyBase
		{
			/// <summary>
			/// Groups the three lighting values that GetDirectionalLight and SetDirectionalLight
			/// copy in one step.
			/// </summary>
			public struct DirectionalLight
			{
				public MathUtil.vector3d direction_;
				public MathUtil.color_rgba color_;
				public MathUtil.color_rgba ambient_color_;
			}
			
			/// <summary>
			/// Each name is the sum of its feature bits from Future: COL=1, SPC=2, LGT=4, SFT=8,
			/// TEX=16, SFTN=32, FOG=64. For example, COL_LGT_TEX is 1+4+16=21. Every SPC name also
			/// includes LGT, and every SFTN name also includes SFT. Flag values that match no name,
			/// such as SPC alone, can still be held in function_.
			/// </summary>
			public enum Function
			{
				COL				= 1 << 0,	
				COL_LGT			= (1 << 0) + (1 << 2),
				COL_SPC_LGT		= (1 << 0) + (1 << 1) + (1 << 2),
				COL_TEX			= (1 << 0) + (1 << 4),
				COL_LGT_TEX		= (1 << 0) + (1 << 2) + (1 << 4),
				COL_SPC_LGT_TEX	= (1 << 0) + (1 << 1) + (1 << 2) + (1 << 4),
				
				LGT				= (1 << 2),
				SPC_LGT			= (1 << 1) + (1 << 2),
				TEX				= (1 << 4),
				LGT_TEX			= (1 << 2) + (1 << 4),
				SPC_LGT_TEX		= (1 << 1) + (1 << 2) + (1 << 4),
				
				COL_FOG			= (1 << 0) + (1 << 6),
				COL_LGT_FOG		= (1 << 0) + (1 << 2) + (1 << 6),
				COL_SPC_LGT_FOG	= (1 << 0) + (1 << 1) + (1 << 2) + (1 << 6),
				COL_FOG_TEX			= (1 << 0) + (1 << 4) + (1 << 6),
				COL_LGT_FOG_TEX		= (1 << 0) + (1 << 2) + (1 << 4) + (1 << 6),
				COL_SPC_LGT_FOG_TEX	= (1 << 0) + (1 << 1) + (1 << 2) + (1 << 4) + (1 << 6),
				
				LGT_FOG			= (1 << 2) + (1 << 6),
				SPC_LGT_FOG		= (1 << 1) + (1 << 2) + (1 << 6),
				FOG_TEX			= (1 << 4) + (1 << 6),
				LGT_FOG_TEX		= (1 << 2) + (1 << 4) + (1 << 6),
				SPC_LGT_FOG_TEX	= (1 << 1) + (1 << 2) + (1 << 4) + (1 << 6),
				
				COL_SFT			= (1 << 0) + (1 << 3),
				COL_LGT_SFT		= (1 << 0) + (1 << 2) + (1 << 3),
				COL_SPC_LGT_SFT	= (1 << 0) + (1 << 1) + (1 << 2) + (1 << 3),
				COL_SFT_TEX			= (1 << 0) + (1 << 3) + (1 << 4),
				COL_LGT_SFT_TEX		= (1 << 0) + (1 << 2) + (1 << 3) + (1 << 4),
				COL_SPC_LGT_SFT_TEX	= (1 << 0) + (1 << 1) + (1 << 2) + (1 << 3) + (1 << 4),
				
				LGT_SFT			= (1 << 2) + (1 << 3),
				SPC_LGT_SFT		= (1 << 1) + (1 << 2) + (1 << 3),
				SFT_TEX				= (1 << 3) + (1 << 4),
				LGT_SFT_TEX			= (1 << 2) + (1 << 3) + (1 << 4),
				SPC_LGT_SFT_TEX		= (1 << 1) + (1 << 2) + (1 << 3) + (1 << 4),
				
				COL_SFT_FOG			= (1 << 0) + (1 << 3) + (1 << 6),
				COL_LGT_SFT_FOG		= (1 << 0) + (1 << 2) + (1 << 3) + (1 << 6),
				COL_SPC_LGT_SFT_FOG	= (1 << 0) + (1 << 1) + (1 << 2) + (1 << 3) + (1 << 6),
				COL_SFT_FOG_TEX			= (1 << 0) + (1 << 3) + (1 << 4) + (1 << 6),
				COL_LGT_SFT_FOG_TEX		= (1 << 0) + (1 << 2) + (1 << 3) + (1 << 4) + (1 << 6),
				COL_SPC_LGT_SFT_FOG_TEX	= (1 << 0) + (1 << 1) + (1 << 2) + (1 << 3) + (1 << 4) + (1 << 6),
				
				LGT_SFT_FOG			= (1 << 2) + (1 << 3) + (1 << 6),
				SPC_LGT_SFT_FOG		= (1 << 1) + (1 << 2) + (1 << 3) + (1 << 6),
				SFT_FOG_TEX			= (1 << 3) + (1 << 4) + (1 << 6),
				LGT_SFT_FOG_TEX		= (1 << 2) + (1 << 3) + (1 << 4) + (1 << 6),
				SPC_LGT_SFT_FOG_TEX	= (1 << 1) + (1 << 2) + (1 << 3) + (1 << 4) + (1 << 6),
				
				COL_SFTN			= (1 << 0) + (1 << 3) + (1 << 5),
				COL_LGT_SFTN		= (1 << 0) + (1 << 2) + (1 << 3) + (1 << 5),
				COL_SPC_LGT_SFTN	= (1 << 0) + (1 << 1) + (1 << 2) + (1 << 3) + (1 << 5),
				COL_SFTN_TEX			= (1 << 0) + (1 << 3) + (1 << 4) + (1 << 5),
				COL_LGT_SFTN_TEX		= (1 << 0) + (1 << 2) + (1 << 3) + (1 << 4) + (1 << 5),
				COL_SPC_LGT_SFTN_TEX	= (1 << 0) + (1 << 1) + (1 << 2) + (1 << 3) + (1 << 4) + (1 << 5),
				
				LGT_SFTN			= (1 << 2) + (1 << 3) + (1 << 5),
				SPC_LGT_SFTN		= (1 << 1) + (1 << 2) + (1 << 3) + (1 << 5),
				SFTN_TEX				= (1 << 3) + (1 << 4) + (1 << 5),
				LGT_SFTN_TEX			= (1 << 2) + (1 << 3) + (1 << 4) + (1 << 5),
				SPC_LGT_SFTN_TEX		= (1 << 1) + (1 << 2) + (1 << 3) + (1 << 4) + (1 << 5),
				
				COL_SFTN_FOG			= (1 << 0) + (1 << 3) + (1 << 5) + (1 << 6),
				COL_LGT_SFTN_FOG		= (1 << 0) + (1 << 2) + (1 << 3) + (1 << 5) + (1 << 6),
				COL_SPC_LGT_SFTN_FOG	= (1 << 0) + (1 << 1) + (1 << 2) + (1 << 3) + (1 << 5) + (1 << 6),
				COL_SFTN_FOG_TEX			= (1 << 0) + (1 << 3) + (1 << 4) + (1 << 5) + (1 << 6),
				COL_LGT_SFTN_FOG_TEX		= (1 << 0) + (1 << 2) + (1 << 3) + (1 << 4) + (1 << 5) + (1 << 6),
				COL_SPC_LGT_SFTN_FOG_TEX	= (1 << 0) + (1 << 1) + (1 << 2) + (1 << 3) + (1 << 4) + (1 << 5) + (1 << 6),
				
				LGT_SFTN_FOG			= (1 << 2) + (1 << 3) + (1 << 5) + (1 << 6),
				SPC_LGT_SFTN_FOG		= (1 << 1) + (1 << 2) + (1 << 3) + (1 << 5) + (1 << 6),
				SFTN_FOG_TEX			= (1 << 3) + (1 << 4) + (1 << 5) + (1 << 6),
				LGT_SFTN_FOG_TEX		= (1 << 2) + (1 << 3) + (1 << 4) + (1 << 5) + (1 << 6),
				SPC_LGT_SFTN_FOG_TEX	= (1 << 1) + (1 << 2) + (1 << 3) + (1 << 4) + (1 << 5) + (1 << 6),
				
				/// <summary>
				/// Basic (0) means no features are on. Undefined uses bit 7, the first bit above
				/// the feature bits, so it never collides with a combination.
				/// </summary>
				Basic = 0,
				Undefined = 1 << 7,
				Max = int.MaxValue,
			};
			
			/// <summary>
			/// These are single-bit forms of the same flags, cast to Function by the feature
			/// switches for the features Function has no single name for. Max is the count of flag
			/// bits (0 to 6), and All takes the next bit, 128, the same value as
			/// Function.Undefined.
			/// </summary>
			public enum Future
			{
				COL = 1 << 0,
				SPC = 1 << 1,
				LGT = 1 << 2,
				SFT = 1 << 3,
				TEX = 1 << 4,
				SFTN = 1 << 5,
				FOG = 1 << 6,
				
				Max = 7,
				All = 1 << 7,
			};
			
			/// <summary>
			/// These are bit flags that name which parameter a setter changed. PreBeginRenderBase
			/// sets All (every bit but the sign bit) to flag every parameter at once.
			/// </summary>
			public enum Register
			{
				Matrix = 1 << 0,
				DiffuseColor = 1 << 1,
				EmissionColor = 1 << 2,
				SpecularColorAndPower = 1 << 3,
				ColorScale = 1 << 4,
				OffsetPosition = 1 << 5,
				AmbientLightColor = 1 << 6,
				LightColor = 1 << 7,
				LightDirection = 1 << 8,
				Texture0Scroll = 1 << 9,
				Texture1Scroll = 1 << 10,
				CameraDirection = 1 << 11,
				SoftThreshold = 1 << 12,
				ModelVertexCount = 1 << 13,
				/// <summary>
				/// Shares bit 13 with ModelVertexCount, so a change to either one sets the same
				/// flag.
				/// </summary>
				PointSpriteScale = 1 << 13,
				FogColor = 1 << 14,
				FogArea = 1 << 15,
				FogDensity = 1 << 16,
				
				All = 0x7fffffff,
			};
			
			protected enum ApplyMassType
			{
				ApplyMass_Setup,
				ApplyMass_Render,
				ApplyMass_Update,
			};
			
			protected enum ApplyType
			{
				ApplyTypeConst_No,
				ApplyTypeConst_Basic,
				ApplyTypeConst_InstancingModel,
				ApplyTypeConst_SimpleParticle,
				ApplyTypeConst_MassParticle,
			};
			
			public void SetDiffuseColor(Microsoft.Xna.Framework.Vector4 c)
			{
				diffuse_color_.set(c.X, c.Y, c.Z, c.W);
				EnableParamChange(Register.DiffuseColor);
			}
			
			public void SetEmissionColor(Microsoft.Xna.Framework.Vector4 c)
			{
				emission_color_.set(c.X, c.Y, c.Z, c.W);
				EnableParamChange(Register.EmissionColor);
			}

			/// <summary>
			/// Only R, G and B are written. The alpha channel keeps whatever value it already had.
			/// </summary>
			public void SetSpecularColor(Microsoft.Xna.Framework.Vector4 c)
			{
				specular_color_and_power_.R = c.X;
				specular_color_and_power_.G = c.Y;
				specular_color_and_power_.B = c.Z;
				// alpha is material_specular power value.
				
				EnableParamChange(Register.SpecularColorAndPower);
			}
			
			public void SetTexture0Scroll(Microsoft.Xna.Framework.Vector4 v)
			{
				texture0_scroll_.set(ref v);
				EnableParamChange(Register.Texture0Scroll);
			}
			
			public void SetTexture1Scroll(Microsoft.Xna.Framework.Vector4 v)
			{
				texture1_scroll_.set(ref v);
				EnableParamChange(Register.Texture1Scroll);
			}
			
			public void SetColorScale(Microsoft.Xna.Framework.Vector4 c)
			{
				color_scale_.set(c.X, c.Y, c.Z, c.W);
				EnableParamChange(Register.ColorScale);
			}
			
			public void SetOffsetPosition(Microsoft.Xna.Framework.Vector4 p)
			{
				offset_position_.set(ref p);
				EnableParamChange(Register.OffsetPosition);
			}
			
			public void SetAmbientLightColor(Microsoft.Xna.Framework.Vector4 c)
			{
				ambient_light_color_.set(c.X, c.Y, c.Z, c.W);
				EnableParamChange(Register.AmbientLightColor);
			}
			
			public void SetLightDirection(Microsoft.Xna.Framework.Vector4 v)
			{
				light_direction_.set(ref v);
				EnableParamChange(Register.LightDirection);
			}
			
			public void SetLightColor(Microsoft.Xna.Framework.Vector4 c)
			{
				light_color_.set(c.X, c.Y, c.Z, c.W);
				EnableParamChange(Register.LightColor);
			}
			
			public void SetCameraDirection(Microsoft.Xna.Framework.Vector4 v)
			{
				camera_direction_.set(ref v);
				EnableParamChange(Register.CameraDirection);
			}
			
			public void SetFogColor(Microsoft.Xna.Framework.Vector4 c)
			{
				fog_color_.set(c.X, c.Y, c.Z, c.W);
				EnableParamChange(Register.FogColor);
			}
			
			public void SetFogArea(Microsoft.Xna.Framework.Vector4 d)
			{
				fog_area_.set(ref d);
				EnableParamChange(Register.FogArea);
			}

			public void EnableVertexColor()
			{
				// Adding the bit and then applying the mask means a feature missing from
				// function_mask_ stays off. The mask also clears any bits already set that the
				// mask disallows. Example: with function_=COL(1) and mask=COL|TEX(17), (1|4)&17
				// gives 1, so the light bit is dropped.
				function_ = (function_ | Function.COL) & function_mask_;
				MathUtil.ML_ASSERT(IsValidFunction(function_));
			}

			public void EnableTexture()
			{
				function_ = (function_ | Function.TEX) & function_mask_;
				MathUtil.ML_ASSERT(IsValidFunction(function_));
			}

			public void EnableSpecular()
			{
				// Future.SPC is cast because Function has no single specular-only value. Every
				// named specular combination also has LGT set.
				function_ = (function_ | (Function)Future.SPC) & function_mask_;
				MathUtil.ML_ASSERT(IsValidFunction(function_));
			}

			public void EnableLight()
			{
				function_ = (function_ | Function.LGT) & function_mask_;
				MathUtil.ML_ASSERT(IsValidFunction(function_));
			}

			public void EnableSoft()
			{
				function_ = (function_ | (Function)Future.SFT) & function_mask_;
				MathUtil.ML_ASSERT(IsValidFunction(function_));
			}

			public void EnableSoftN()
			{
				// This sets only the SFTN bit. Every named SFTN combination also contains SFT.
				function_ = (function_ | (Function)Future.SFTN) & function_mask_;
				MathUtil.ML_ASSERT(IsValidFunction(function_));
			}

			public void EnableFog()
			{
				function_ = (function_ | (Function)Future.FOG) & function_mask_;
				MathUtil.ML_ASSERT(IsValidFunction(function_));
			}

			public void DisableVertexColor()
			{
				// Disabling clears the bit without applying function_mask_, so other bits set
				// before a mask change are left as they were.
				function_ &= ~Function.COL;
				MathUtil.ML_ASSERT(IsValidFunction(function_));
			}

			public void DisableTexture()
			{
				function_ &= ~Function.TEX;
				MathUtil.ML_ASSERT(IsValidFunction(function_));
			}

			public void DisableSpecular()
			{
				function_ &= ~(Function)Future.SPC;
				MathUtil.ML_ASSERT(IsValidFunction(function_));
			}

			public void DisableLight()
			{
				function_ &= ~Function.LGT;
				MathUtil.ML_ASSERT(IsValidFunction(function_));
			}

			public void DisableSoft()
			{
				function_ &= ~(Function)Future.SFT;
				MathUtil.ML_ASSERT(IsValidFunction(function_));
			}

			public void DisableSoftN()
			{
				function_ &= ~(Function)Future.SFTN;
				MathUtil.ML_ASSERT(IsValidFunction(function_));
			}

			public void DisableFog()
			{
				function_ &= ~(Function)Future.FOG;
				MathUtil.ML_ASSERT(IsValidFunction(function_));
			}
			
			/// <summary>
			/// Returns to Basic (0) directly, with no mask step and no IsValidFunction assertion.
			/// </summary>
			public void DisableAllFuture()
			{
				function_ = Function.Basic;
			}

			public bool IsEnableVertexColor()
			{
				// Tests one bit, so it returns true for any combination that contains vertex
				// color, not only for Function.COL.
				return ((function_ & Function.COL) != 0);
			}

			public bool IsEnableTexture()
			{
				return ((function_ & Function.TEX) != 0);
			}

			public bool IsEnableSpecular()
			{
				return ((function_ & (Function)Future.SPC) != 0);
			}

			public bool IsEnableLight()
			{
				return ((function_ & Function.LGT) != 0);
			}

			public bool IsEnableSoft()
			{
				return ((function_ & (Function)Future.SFT) != 0);
			}

			public bool IsEnableSoftN()
			{
				return ((function_ & (Function)Future.SFTN) != 0);
			}

			public bool IsEnableFog()
			{
				return ((function_ & (Function)Future.FOG) != 0);
			}
			
			/// <summary>
			/// Changes only the mask. function_ keeps its current bits until the next Enable call
			/// applies the mask.
			/// </summary>
			public void FunctionMask_EnableVertexColor()
			{
				function_mask_ |= Function.COL;
			}

			public void FunctionMask_EnableTexture()
			{
				function_mask_ |= Function.TEX;
			}

			public void FunctionMask_EnableSpecular()
			{
				function_mask_ |= (Function)Future.SPC;
			}

			public void FunctionMask_EnableLight()
			{
				function_mask_ |= Function.LGT;
			}

			public void FunctionMask_EnableSoft()
			{
				function_mask_ |= (Function)Future.SFT;
			}

			public void FunctionMask_EnableSoftN()
			{
				function_mask_ |= (Function)Future.SFTN;
			}

			public void FunctionMask_EnableFog()
			{
				function_mask_ |= (Function)Future.FOG;
			}

			/// <summary>
			/// A feature that is already on stays on after its mask bit is cleared. It is only
			/// dropped when a later Enable call applies the mask again.
			/// </summary>
			public void FunctionMask_DisableVertexColor()
			{
				function_mask_ &= ~Function.COL;
			}

			public void FunctionMask_DisableTexture()
			{
				function_mask_ &= ~Function.TEX;
			}

			public void FunctionMask_DisableSpecular()
			{
				function_mask_ &= ~(Function)Future.SPC;
			}

			public void FunctionMask_DisableLight()
			{
				function_mask_ &= ~Function.LGT;
			}

			public void FunctionMask_DisableSoft()
			{
				function_mask_ &= ~(Function)Future.SFT;
			}

			public void FunctionMask_DisableSoftN()
			{
				function_mask_ &= ~(Function)Future.SFTN;
			}

			public void FunctionMask_DisableFog()
			{
				function_mask_ &= ~(Function)Future.FOG;
			}

			/// <summary>
			/// Reports whether the mask allows vertex color. It does not report whether the feature
			/// is currently on; IsEnableVertexColor does that.
			/// </summary>
			public bool FunctionMask_IsEnableVertexColor()
			{
				return ((function_mask_ & Function.COL) != 0);
			}

			public bool FunctionMask_IsEnableTexture()
			{
				return ((function_mask_ & Function.TEX) != 0);
			}

			public bool FunctionMask_IsEnableSpecular()
			{
				return ((function_mask_ & (Function)Future.SPC) != 0);
			}

			public bool FunctionMask_IsEnableLight()
			{
				return ((function_mask_ & Function.LGT) != 0);
			}

			public bool FunctionMask_IsEnableSoft()
			{
				return ((function_mask_ & (Function)Future.SFT) != 0);
			}

			public bool FunctionMask_IsEnableSoftN()
			{
				return ((function_mask_ & (Function)Future.SFTN) != 0);
			}

			public bool FunctionMask_IsEnableFog()
			{
				return ((function_mask_ & (Function)Future.FOG) != 0);
			}

			/// <summary>
			/// Copies the current light direction, light color and ambient color into the caller's
			/// struct, overwriting all three of its fields.
			/// </summary>
			public void GetDirectionalLight(ref DirectionalLight light)
			{
				light.direction_ = light_direction_;
				light.color_ = light_color_;
				light.ambient_color_ = ambient_light_color_;
			}

			/// <summary>
			/// Assigns the three fields directly. Unlike SetLightDirection, SetLightColor and
			/// SetAmbientLightColor, it does not call EnableParamChange.
			/// </summary>
			public void SetDirectionalLight(DirectionalLight light)
			{
				light_direction_ = light.direction_;
				light_color_ = light.color_;
				ambient_light_color_ = light.ambient_color_;
			}

			/// <summary>
			/// A zero direction and a black light color leave only the ambient term, set to white.
			/// No register is flagged here.
			/// </summary>
			public void NonDirectionalLight()
			{
				light_direction_.set(MathUtil.vector3d.Zero);
				light_color_.set(MathUtil.color_rgba.Black);
				ambient_light_color_.set(MathUtil.color_rgba.White);
			}
			
			public void PreBeginRenderBase(DrawInfo draw_info)
			{
				// Flags every register as changed before drawing starts, so all parameters count
				// as changed for the coming render, whatever happened in earlier frames.
				register_change_ = Register.All;
				// Resets the world matrix to the unit matrix, so a transform left over from the
				// previous render does not carry into this one.
				SetWorldMatrix(MathUtil.matrix44.Unit);
			}
			
			/// <summary>
			/// This hook does nothing here. It receives the same DrawInfo as PreBeginRenderBase.
			/// </summary>
			public void PostBeginRenderBase(DrawInfo draw_info)
			{
			}
			
			public void PostEndRenderBase(DrawInfo draw_info)
			{
			}

			/// <summary>
			/// This hook does nothing here, and neither does PostEndRenderBase. Calling either one
			/// changes no state.
			/// </summary>
			public void PreEndRenderBase(DrawInfo draw_info)
			{
			}
		}
	}
}
