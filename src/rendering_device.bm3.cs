/*
 * Turns effect resource settings into XNA Framework graphics device state, and forwards lighting,
 * material, shader and texture calls to device_policy_. OnRenderState stages blend, depth test,
 * culling, depth write and alpha test settings with is_direct false, then ApplyRenderState pushes
 * the rasterizer, blend, depth-stencil and two sampler states to the device. Depth-stencil and
 * sampler states are looked up in static lists by their field values, and a new object is created
 * only when no entry matches, so equal combinations share one state object across all managers.
 * The texture helpers ask the policy to bind the named texture first, and set address and filter
 * modes only when binding succeeds.
 */
using Microsoft.Xna.Framework.Graphics;
namespace Fenvarex;

public partial class EffectSystem {
    public partial class RenderStateManager : System.IDisposable {
        /// <summary>
        /// A static slot for a shared instance. It starts as null.
        /// </summary>
        private static RenderStateManager instance_ = null;
        /// <summary>
        /// Static state-object lists shared by every manager, not by one instance.
        /// </summary>
        private static System.Collections.Generic.List<RasterizerState> m_listRasterizerState = new System.Collections.Generic.List<RasterizerState>();
        private static System.Collections.Generic.List<BlendState> m_listBlendState = new System.Collections.Generic.List<BlendState>();

        /// <summary>
        /// UpdateDepthStencilState and UpdateSamplerState search these two lists before creating a
        /// new state object, and add each new object they create.
        /// </summary>
        private static System.Collections.Generic.List<DepthStencilState> m_listDepthStencilState = new System.Collections.Generic.List<DepthStencilState>();
        private static System.Collections.Generic.List<SamplerState> m_listSamplerState = new System.Collections.Generic.List<SamplerState>();

        /// <summary>
        /// Maps the engine's alpha-test enum to an XNA CompareFunction and passes both to the
        /// overload that takes the enum first. For example, AlphaTestTypeConst_GreaterEqual (3)
        /// becomes CompareFunction.GreaterEqual.
        /// </summary>
        public void SetAlphaTestType(DrawInfo draw_info, AlphaTestTypeConst t, float _ref, bool is_direct) {
            // These assertions pin the enum to the values 0 through 7, so a reordered or
            // renumbered enum fails here rather than producing a wrong comparison.
            MathUtil.ML_STATIC_ASSERT(EffectSystem.AlphaTestTypeConst.AlphaTestTypeConst_Less == 0);
            MathUtil.ML_STATIC_ASSERT((int)EffectSystem.AlphaTestTypeConst.AlphaTestTypeConst_LessEqual == 1);
            MathUtil.ML_STATIC_ASSERT((int)EffectSystem.AlphaTestTypeConst.AlphaTestTypeConst_Greater == 2);
            MathUtil.ML_STATIC_ASSERT((int)EffectSystem.AlphaTestTypeConst.AlphaTestTypeConst_GreaterEqual == 3);
            MathUtil.ML_STATIC_ASSERT((int)EffectSystem.AlphaTestTypeConst.AlphaTestTypeConst_Equal == 4);
            MathUtil.ML_STATIC_ASSERT((int)EffectSystem.AlphaTestTypeConst.AlphaTestTypeConst_NotEqual == 5);
            MathUtil.ML_STATIC_ASSERT((int)EffectSystem.AlphaTestTypeConst.AlphaTestTypeConst_Never == 6);
            MathUtil.ML_STATIC_ASSERT((int)EffectSystem.AlphaTestTypeConst.AlphaTestTypeConst_Always == 7);
            MathUtil.ML_STATIC_ASSERT(0 == (int)EffectSystem.AlphaTestTypeConst.AlphaTestTypeConst_Less);
            switch (t) {
            case EffectSystem.AlphaTestTypeConst.AlphaTestTypeConst_Less:        SetAlphaTestType(EffectSystem.AlphaTestTypeConst.AlphaTestTypeConst_Less, draw_info, _ref, is_direct, CompareFunction.Less); break;
            case EffectSystem.AlphaTestTypeConst.AlphaTestTypeConst_LessEqual:    SetAlphaTestType(EffectSystem.AlphaTestTypeConst.AlphaTestTypeConst_LessEqual, draw_info, _ref, is_direct, CompareFunction.LessEqual); break;
            case EffectSystem.AlphaTestTypeConst.AlphaTestTypeConst_Greater:        SetAlphaTestType(EffectSystem.AlphaTestTypeConst.AlphaTestTypeConst_Greater, draw_info, _ref, is_direct, CompareFunction.Greater); break;
            case EffectSystem.AlphaTestTypeConst.AlphaTestTypeConst_GreaterEqual:SetAlphaTestType(EffectSystem.AlphaTestTypeConst.AlphaTestTypeConst_GreaterEqual, draw_info, _ref, is_direct, CompareFunction.GreaterEqual); break;
            case EffectSystem.AlphaTestTypeConst.AlphaTestTypeConst_Equal:        SetAlphaTestType(EffectSystem.AlphaTestTypeConst.AlphaTestTypeConst_Equal, draw_info, _ref, is_direct, CompareFunction.Equal); break;
            case EffectSystem.AlphaTestTypeConst.AlphaTestTypeConst_NotEqual:    SetAlphaTestType(EffectSystem.AlphaTestTypeConst.AlphaTestTypeConst_NotEqual, draw_info, _ref, is_direct, CompareFunction.NotEqual); break;
            case EffectSystem.AlphaTestTypeConst.AlphaTestTypeConst_Never:        SetAlphaTestType(EffectSystem.AlphaTestTypeConst.AlphaTestTypeConst_Never, draw_info, _ref, is_direct, CompareFunction.Never); break;
            case EffectSystem.AlphaTestTypeConst.AlphaTestTypeConst_Always:        SetAlphaTestType(EffectSystem.AlphaTestTypeConst.AlphaTestTypeConst_Always, draw_info, _ref, is_direct, CompareFunction.Always); break;
            // An unknown value fails the assertion and changes no state.
            default: MathUtil.ML_ASSERT(false); break;
            }
        }
        /// <summary>
        /// Maps address types to TextureAddressMode for one layer. Repeat becomes Wrap, while Clamp
        /// and Mirror keep their names.
        /// </summary>
        public void SetTextureAddressType(DrawInfo draw_info, TextureLayer layer, TextureAddressTypeConst t, bool is_direct) {
            MathUtil.ML_STATIC_ASSERT(TextureAddressTypeConst.TextureAddressTypeConst_Clamp == 0);
            MathUtil.ML_STATIC_ASSERT((int)TextureAddressTypeConst.TextureAddressTypeConst_Repeat == 1);
            MathUtil.ML_STATIC_ASSERT((int)TextureAddressTypeConst.TextureAddressTypeConst_Mirror == 2);
            MathUtil.ML_STATIC_ASSERT(0 == (int)TextureAddressTypeConst.TextureAddressTypeConst_Clamp);
            switch (t) {
            case TextureAddressTypeConst.TextureAddressTypeConst_Clamp:    SetTextureAddressType(TextureAddressTypeConst.TextureAddressTypeConst_Clamp, draw_info, layer, is_direct, TextureAddressMode.Clamp); break;
            case TextureAddressTypeConst.TextureAddressTypeConst_Repeat:SetTextureAddressType(TextureAddressTypeConst.TextureAddressTypeConst_Repeat, draw_info, layer, is_direct, TextureAddressMode.Wrap); break;
            case TextureAddressTypeConst.TextureAddressTypeConst_Mirror:SetTextureAddressType(TextureAddressTypeConst.TextureAddressTypeConst_Mirror, draw_info, layer, is_direct, TextureAddressMode.Mirror); break;
            default: MathUtil.ML_ASSERT(false); break;
            }
        }
        /// <summary>
        /// Nearest becomes TextureFilter.Point and Linear becomes TextureFilter.Linear. Any other
        /// value asserts and sets nothing.
        /// </summary>
        public void SetTextureFilterType(DrawInfo draw_info, TextureLayer layer, TextureFilterTypeConst t, bool is_direct) {
            MathUtil.ML_STATIC_ASSERT(TextureFilterTypeConst.TextureFilterTypeConst_Nearest == 0);
            MathUtil.ML_STATIC_ASSERT((int)TextureFilterTypeConst.TextureFilterTypeConst_Linear == 1);
            MathUtil.ML_STATIC_ASSERT(0 == (int)TextureFilterTypeConst.TextureFilterTypeConst_Nearest);
            switch (t) {
            case TextureFilterTypeConst.TextureFilterTypeConst_Nearest:    SetTextureFilterType(TextureFilterTypeConst.TextureFilterTypeConst_Nearest, draw_info, layer, is_direct, TextureFilter.Point); break;
            case TextureFilterTypeConst.TextureFilterTypeConst_Linear:    SetTextureFilterType(TextureFilterTypeConst.TextureFilterTypeConst_Linear, draw_info, layer, is_direct, TextureFilter.Linear); break;
            default: MathUtil.ML_ASSERT(false); break;
            }
        }

        /// <summary>
        /// Overloads taking the engine's math types. Each forwards its argument unchanged to the
        /// device policy.
        /// </summary>
        public void SetAmbientLightColor(MathUtil.color_rgba c) { device_policy_.SetAmbientLightColor(c); }
        public void SetLightDirection(MathUtil.vector3d v) { device_policy_.SetLightDirection(v); }
        public void SetLightColor(MathUtil.color_rgba c) { device_policy_.SetLightColor(c); }
        public void SetCameraDirection(MathUtil.vector3d v) { device_policy_.SetCameraDirection(v); }
        public void SetWorldMatrix(MathUtil.matrix44 m) { device_policy_.SetWorldMatrix(m); }
        public void SetTexture0Scroll(MathUtil.vector3d v) { device_policy_.SetTexture0Scroll(v); }
        public void SetDiffuseColor(MathUtil.color_rgba c) { device_policy_.SetDiffuseColor(c); }
        public void SetSpecularColor(MathUtil.color_rgba c) { device_policy_.SetSpecularColor(c); }
        public void SetEmissionColor(MathUtil.color_rgba c) { device_policy_.SetEmissionColor(c); }
        public void SetSpecularPower(float c) { device_policy_.SetSpecularPower(c); }
        public void SetColorScale(MathUtil.color_rgba c) { device_policy_.SetColorScale(c); }
        public void SetOffsetPosition(MathUtil.vector3d c) { device_policy_.SetOffsetPosition(c); }
        public void SetFogColor(MathUtil.color_rgba c) { device_policy_.SetFogColor(c); }
        public void SetFogArea(MathUtil.vector3d c) { device_policy_.SetFogArea(c); }
        public void SetFogDensity(float c) { device_policy_.SetFogDensity(c); }

        /// <summary>
        /// The same setters taking XNA Vector4. SetSpecularPower and SetFogDensity have no Vector4
        /// form.
        /// </summary>
        public void SetAmbientLightColor(Microsoft.Xna.Framework.Vector4 c) { device_policy_.SetAmbientLightColor(c); }
        public void SetLightDirection(Microsoft.Xna.Framework.Vector4 v) { device_policy_.SetLightDirection(v); }
        public void SetLightColor(Microsoft.Xna.Framework.Vector4 c) { device_policy_.SetLightColor(c); }
        public void SetCameraDirection(Microsoft.Xna.Framework.Vector4 v) { device_policy_.SetCameraDirection(v); }
        /// <summary>
        /// Takes the Matrix by ref and passes it on by ref.
        /// </summary>
        public void SetWorldMatrix(ref Microsoft.Xna.Framework.Matrix m) { device_policy_.SetWorldMatrix(ref m); }
        public void SetTexture0Scroll(Microsoft.Xna.Framework.Vector4 v) { device_policy_.SetTexture0Scroll(v); }
        public void SetDiffuseColor(Microsoft.Xna.Framework.Vector4 c) { device_policy_.SetDiffuseColor(c); }
        public void SetSpecularColor(Microsoft.Xna.Framework.Vector4 c) { device_policy_.SetSpecularColor(c); }
        public void SetEmissionColor(Microsoft.Xna.Framework.Vector4 c) { device_policy_.SetEmissionColor(c); }
        public void SetColorScale(Microsoft.Xna.Framework.Vector4 c) { device_policy_.SetColorScale(c); }
        public void SetOffsetPosition(Microsoft.Xna.Framework.Vector4 c) { device_policy_.SetOffsetPosition(c); }
        public void SetFogColor(Microsoft.Xna.Framework.Vector4 c) { device_policy_.SetFogColor(c); }
        public void SetFogArea(Microsoft.Xna.Framework.Vector4 c) { device_policy_.SetFogArea(c); }

        /// <summary>
        /// Fills the caller's light struct through the ref parameter.
        /// </summary>
        public void GetDirectionalLight(ref RenderDevicePolicyBase.DirectionalLight light) { device_policy_.GetDirectionalLight(ref light); }
        public void SetDirectionalLight(RenderDevicePolicyBase.DirectionalLight light) { device_policy_.SetDirectionalLight(light); }
        public void NonDirectionalLight() { device_policy_.NonDirectionalLight(); }

        /// <summary>
        /// The disable and enable calls are forwarded as they are. Their effect depends entirely on
        /// device_policy_.
        /// </summary>
        public void DisableAllFuture() { device_policy_.DisableAllFuture(); }
        public void EnableLight() { device_policy_.EnableLight(); }
        public void EnableVertexColor() { device_policy_.EnableVertexColor(); }
        public void EnableTexture() { device_policy_.EnableTexture(); }
        public void EnableFog() { device_policy_.EnableFog(); }

        /// <summary>
        /// Each resource overload reads the same seven blend and draw-control fields and funnels
        /// them into the general overload below. The Quad, Particle, SimpleParticle, Model and
        /// Stripe resources differ only in the resource type they accept.
        /// </summary>
        public void OnRenderState(DrawInfo draw_info, EffectSystem.Resources.Quad res) {
            OnRenderState(draw_info, res.Blend_Basic_BlendType(), res.Material_DrawControl_DepthTestType(), res.Material_DrawControl_Culling(), res.Material_DrawControl_DepthWrite(), res.Blend_Basic_AlphaTest(), res.Blend_Basic_AlphaTestType(), res.Blend_Basic_AlphaRef());
        }
        public void OnRenderState(DrawInfo draw_info, EffectSystem.Resources.Particle res) {
            OnRenderState(draw_info, res.Blend_Basic_BlendType(), res.Material_DrawControl_DepthTestType(), res.Material_DrawControl_Culling(), res.Material_DrawControl_DepthWrite(), res.Blend_Basic_AlphaTest(), res.Blend_Basic_AlphaTestType(), res.Blend_Basic_AlphaRef());
        }
        public void OnRenderState(DrawInfo draw_info, EffectSystem.Resources.SimpleParticle res) {
            OnRenderState(draw_info, res.Blend_Basic_BlendType(), res.Material_DrawControl_DepthTestType(), res.Material_DrawControl_Culling(), res.Material_DrawControl_DepthWrite(), res.Blend_Basic_AlphaTest(), res.Blend_Basic_AlphaTestType(), res.Blend_Basic_AlphaRef());
        }
        public void OnRenderState(DrawInfo draw_info, EffectSystem.Resources.Model res) {
            OnRenderState(draw_info, res.Blend_Basic_BlendType(), res.Material_DrawControl_DepthTestType(), res.Material_DrawControl_Culling(), res.Material_DrawControl_DepthWrite(), res.Blend_Basic_AlphaTest(), res.Blend_Basic_AlphaTestType(), res.Blend_Basic_AlphaRef());
        }
        public void OnRenderState(DrawInfo draw_info, EffectSystem.Resources.Stripe res) {
            OnRenderState(draw_info, res.Blend_Basic_BlendType(), res.Material_DrawControl_DepthTestType(), res.Material_DrawControl_Culling(), res.Material_DrawControl_DepthWrite(), res.Blend_Basic_AlphaTest(), res.Blend_Basic_AlphaTestType(), res.Blend_Basic_AlphaRef());
        }
        /// <summary>
        /// Every setter is called with is_direct false, and the device is touched only by the final
        /// ApplyRenderState. Reordering is harmless among the setters, but ApplyRenderState must
        /// remain last.
        /// </summary>
        public void OnRenderState(DrawInfo draw_info, BlendTypeConst blend_type, DepthTestTypeConst depthtype, bool cull, bool depthwrite, bool alphatest, AlphaTestTypeConst alphatesttype, float alpharef) {
            SetBlendType(draw_info, blend_type, false);
            SetDepthTestType(draw_info, depthtype, false);
            SetEnableCulling(draw_info, cull, false);
            SetEnableDepthWrite(draw_info, depthwrite, false);
            SetEnableAlphaTest(draw_info, alphatest, false);
            SetAlphaTestType(draw_info, alphatesttype, alpharef, false);
            // Pushes everything staged above, plus the current sampler settings, to the device.
            ApplyRenderState(draw_info);
        }

        /// <summary>
        /// The shader forwarders exist for Quad, Particle, SimpleParticle and Stripe resources.
        /// Model has no overload here.
        /// </summary>
        public void SetShaderType(EffectSystem.DrawInfo draw_info, EffectSystem.Resources.Quad res) { device_policy_.SetShaderType(draw_info, res); }
        public void SetShaderType(EffectSystem.DrawInfo draw_info, EffectSystem.Resources.Particle res) { device_policy_.SetShaderType(draw_info, res); }
        public void SetShaderType(EffectSystem.DrawInfo draw_info, EffectSystem.Resources.SimpleParticle res) { device_policy_.SetShaderType(draw_info, res); }
        public void SetShaderType(EffectSystem.DrawInfo draw_info, EffectSystem.Resources.Stripe res) { device_policy_.SetShaderType(draw_info, res); }
        public void SetShaderValue(EffectSystem.DrawInfo draw_info, EffectSystem.ShaderInfo shader_info, EffectSystem.Resources.Quad res) { device_policy_.SetShaderValue(draw_info, shader_info, res); }
        public void SetShaderValue(EffectSystem.DrawInfo draw_info, EffectSystem.ShaderInfo shader_info, EffectSystem.Resources.Particle res) { device_policy_.SetShaderValue(draw_info, shader_info, res); }
        public void SetShaderValue(EffectSystem.DrawInfo draw_info, EffectSystem.ShaderInfo shader_info, EffectSystem.Resources.SimpleParticle res) { device_policy_.SetShaderValue(draw_info, shader_info, res); }
        public void SetShaderValue(EffectSystem.DrawInfo draw_info, EffectSystem.ShaderInfo shader_info, EffectSystem.Resources.Stripe res) { device_policy_.SetShaderValue(draw_info, shader_info, res); }

        public void SetTextureDrawType(EffectSystem.TextureDrawTypeConst t) { device_policy_.SetTextureDrawType(t); }

        /// <summary>
        /// Layer1 and Layer2 read the matching picture name, animation, address and filter fields
        /// of the resource and target TextureLayer.First or Second.
        /// </summary>
        public bool SetTextureLayer1(DrawInfo draw_info, EffectSystem.Resources.Quad res) { return SetTexture(draw_info, res.Texture_Layer1_PictureName(), res.Texture_Layer1_TextureAnimationType(), res.Texture_Layer1_TextureAddressType(), res.Texture_Layer1_TextureFilterType(), TextureLayer.First); }
        public bool SetTextureLayer1(DrawInfo draw_info, EffectSystem.Resources.Particle res) { return SetTexture(draw_info, res.Texture_Layer1_PictureName(), res.Texture_Layer1_TextureAnimationType(), res.Texture_Layer1_TextureAddressType(), res.Texture_Layer1_TextureFilterType(), TextureLayer.First); }
        public bool SetTextureLayer1(DrawInfo draw_info, EffectSystem.Resources.Stripe res) { return SetTexture(draw_info, res.Texture_Layer1_PictureName(), res.Texture_Layer1_TextureAnimationType(), res.Texture_Layer1_TextureAddressType(), res.Texture_Layer1_TextureFilterType(), TextureLayer.First); }
        public bool SetTextureLayer2(DrawInfo draw_info, EffectSystem.Resources.Quad res) { return SetTexture(draw_info, res.Texture_Layer2_PictureName(), res.Texture_Layer2_TextureAnimationType(), res.Texture_Layer2_TextureAddressType(), res.Texture_Layer2_TextureFilterType(), TextureLayer.Second); }
        public bool SetTextureLayer2(DrawInfo draw_info, EffectSystem.Resources.Particle res) { return SetTexture(draw_info, res.Texture_Layer2_PictureName(), res.Texture_Layer2_TextureAnimationType(), res.Texture_Layer2_TextureAddressType(), res.Texture_Layer2_TextureFilterType(), TextureLayer.Second); }
        public bool SetTextureLayer2(DrawInfo draw_info, EffectSystem.Resources.Stripe res) { return SetTexture(draw_info, res.Texture_Layer2_PictureName(), res.Texture_Layer2_TextureAnimationType(), res.Texture_Layer2_TextureAddressType(), res.Texture_Layer2_TextureFilterType(), TextureLayer.Second); }

        /// <summary>
        /// Returns false when the policy fails to bind the texture. In that case the address and
        /// filter of the layer are left as they were.
        /// </summary>
        public bool SetTexture(DrawInfo draw_info, string name,
            TextureAnimationTypeConst type,
            TextureAddressTypeConst address,
            TextureFilterTypeConst filter,
            TextureLayer layer
            ) {
            if (device_policy_.SetTexture(draw_info, name, type, layer) != true)
                return false;
            // Address and filter are staged with is_direct false, the same way OnRenderState
            // stages its settings.
            SetTextureAddressType(draw_info, layer, address, false);
            SetTextureFilterType(draw_info, layer, filter, false);
            return true;
        }

        /// <summary>
        /// SimpleParticle resources supply only a picture name and a filter, so they use the
        /// shorter overload below.
        /// </summary>
        public bool SetTextureLayer1(DrawInfo draw_info, EffectSystem.Resources.SimpleParticle res) { return SetTexture(draw_info, res.Texture_Layer1_PictureName(), res.Texture_Layer1_TextureFilterType(), TextureLayer.First); }
        public bool SetTexture(DrawInfo draw_info, string name,
            TextureFilterTypeConst filter,
            TextureLayer layer
            ) {
            // Always binds with the Crop animation type and sets no address mode, so the layer
            // keeps whatever address mode was staged before.
            if (device_policy_.SetTexture(draw_info, name, TextureAnimationTypeConst.TextureAnimationTypeConst_Crop, layer) != true)
                return false;
            SetTextureFilterType(draw_info, layer, filter, false);
            return true;
        }

        /// <summary>
        /// Binds an already loaded Texture2D through the policy, without touching the address or
        /// filter settings.
        /// </summary>
        public void SetTexture(Microsoft.Xna.Framework.Graphics.Texture2D texture, TextureLayer layer) {
            device_policy_.SetTexture(texture, layer);
        }

        /// <summary>
        /// Performs a linear search for a cached state whose enable, write and compare function all
        /// equal the current fields. If none matches, it creates one and adds it to the list. For
        /// example, the first call with enable true, write false and LessEqual creates an entry,
        /// and a later call with the same three values reuses that entry.
        /// </summary>
        void UpdateDepthStencilState() {
            DepthStencilState ds = null;
            foreach (DepthStencilState dss in m_listDepthStencilState) {
                if (dss.DepthBufferEnable == depth_enable_
                && dss.DepthBufferWriteEnable == depth_write_
                && dss.DepthBufferFunction == depth_func_) {
                    ds = dss;
                    break;
                }
            }
            if (null == ds) {
                ds = new DepthStencilState();
                ds.DepthBufferEnable = depth_enable_;
                ds.DepthBufferWriteEnable = depth_write_;
                ds.DepthBufferFunction = depth_func_;
                m_listDepthStencilState.Add(ds);
            }
            // The chosen state is only stored here. ApplyRenderState assigns it to the device.
            m_DepthStencilState = ds;
        }
        /// <summary>
        /// Runs once for each of the two sampler slots. Both AddressU and AddressV are matched and
        /// set to the same address_mode_[i], so a layer never gets different U and V modes.
        /// </summary>
        void UpdateSamplerState() {
            for (int i = 0; i < 2; i++) {
                SamplerState ss = null;
                foreach (SamplerState sss in m_listSamplerState) {
                    if (sss.AddressU == address_mode_[i]
                    && sss.AddressV == address_mode_[i]
                    && sss.Filter == filter_type_[i]) {
                        ss = sss;
                        break;
                    }
                }
                if (null == ss) {
                    ss = new SamplerState();
                    ss.AddressU = address_mode_[i];
                    ss.AddressV = address_mode_[i];
                    ss.Filter = filter_type_[i];
                    m_listSamplerState.Add(ss);
                }
                // For example, slot 0 with Wrap and Linear and slot 1 with Clamp and Point end up
                // as two distinct cached entries, stored at index 0 and index 1.
                m_SamplerStates[i] = ss;
            }
        }
        /// <summary>
        /// Rasterizer and blend states are assigned only when non-null. Depth-stencil and sampler
        /// states are rebuilt from the current fields on every call before they are assigned.
        /// </summary>
        public void ApplyRenderState(EffectSystem.DrawInfo draw_info) {
            if (null != m_RasterizerState)
                draw_info.Renderer().Device.RasterizerState = m_RasterizerState;
            if (null != m_BlendState)
                draw_info.Renderer().Device.BlendState = m_BlendState;
            // Recomputing here is what lets depth settings changed since the last call reach the
            // device.
            UpdateDepthStencilState();
            if (null != m_DepthStencilState)
                draw_info.Renderer().Device.DepthStencilState = m_DepthStencilState;
            UpdateSamplerState();
            // Device sampler slots 0 and 1 receive m_SamplerStates at the same index. A null entry
            // leaves that device slot unchanged.
            for (int i = 0; i < 2; i++) {
                if (null != m_SamplerStates[i])
                    draw_info.Renderer().Device.SamplerStates[i] = m_SamplerStates[i];
            }
        }

        /// <summary>
        /// These only forward to the policy, which decides what is applied.
        /// </summary>
        public void Apply() { device_policy_.Apply(); }
        public void ApplySimpleParticle() { device_policy_.ApplySimpleParticle(); }
        /// <summary>
        /// Reads and writes the graphicsDevice field directly, with no checks.
        /// </summary>
        public GraphicsDevice Device { get { return graphicsDevice; } set { graphicsDevice = value; } }
    }
}
