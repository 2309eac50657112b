/*
 * Forwards model draws to model handles through one lazily created shared instance. The overloads
 * that take a name first look the handle up in the ResourceManager instance and do nothing when
 * the name is not registered; the overloads that take a handle call straight into it.
 */
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

namespace Fenvarex {
	public partial class EffectSystem {
		public class ModelRenderer:System.IDisposable {
			/// <summary>
			/// Created on the first call; later calls get the same object until Dispose clears the
			/// static reference, after which the next call builds a new one.
			/// </summary>
			public static EffectSystem.ModelRenderer instance() {
				if (instance_ == null) {
					instance_ = new ModelRenderer();
				}
				return instance_;
			}

			public void initialize() {
			}

			private ModelRenderer() {
			}

			public void Dispose() {
				instance_ = null;
			}

			public void Draw(string name, EffectSystem.ModelDrawInfo mdi, EffectSystem.DrawInfo draw_info, EffectSystem.ShaderInfo shader_info) {
				// The renderer from draw_info is passed along to the lookup; a null handle means
				// the draw is skipped without any message.
				EffectSystem.model.HandleBase handle = EffectSystem.ResourceManager.instance().ModelHandleFromName(name, draw_info.Renderer());
				if (handle != null) {
					Draw(handle, mdi, draw_info, shader_info);
				}
			}

			public void Draw(EffectSystem.model.HandleBase model, EffectSystem.ModelDrawInfo mdi, EffectSystem.DrawInfo draw_info, EffectSystem.ShaderInfo shader_info) {
				model.Draw(mdi, draw_info, shader_info);
			}

			public void DebugDraw(string name, MathUtil.matrix44 m, EffectSystem.DrawInfo draw_info) {
				EffectSystem.model.HandleBase handle = EffectSystem.ResourceManager.instance().ModelHandleFromName(name, draw_info.Renderer());
				if (handle != null) {
					DebugDraw(handle, m, draw_info);
				}
			}

			public void DebugDraw(EffectSystem.model.HandleBase model, MathUtil.matrix44 m, EffectSystem.DrawInfo draw_info) {
				model.DebugDraw(m, draw_info);
			}

			public void InstanceDraw(EffectSystem.model.HandleBase model, EffectSystem.ModelDrawInfo mdi, EffectSystem.DrawInfo draw_info, int instance_count, EffectSystem.ShaderInfo shader_info) {
				model.InstanceDraw(mdi, draw_info, instance_count, shader_info);
			}

			public void SetRenderType(string name) {
				// A fresh RendererInfo is used because no draw_info is at hand here; its device is
				// never set.
				EffectSystem.RendererInfo renderer_info = new EffectSystem.RendererInfo();
				EffectSystem.model.HandleBase handle = EffectSystem.ResourceManager.instance().ModelHandleFromName(name, renderer_info);
				if (handle != null) {
					handle.SetRenderType();
				}
			}

			static private ModelRenderer instance_ = null;
		}
	}
}
