/*
 * Part of a mass-particle drawer that fulfills the drawing interface: its two prepare hooks do
 * nothing, and its visibility follows res_. The interface fixes the contract every drawer keeps:
 * set up from a resource with child, push and vertex-buffer counts, bracket each draw with Begin
 * and End, report vertex buffer sizes, and bracket vertex making per emitter with begin, end and
 * prepare calls.
 */
namespace Fenvarex {
	public partial class EffectSystem {
		public partial class Drawing {
			public partial class MassParticle:EffectSystem.Drawing.Interface {
				public void PrepareBeginMakeVertex(EffectSystem.SceneObjects.RootNodeBase root, int emitter_index) {
				}
				public void PrepareEndMakeVertex(EffectSystem.SceneObjects.RootNodeBase root, int emitter_index) {
				}
				public bool Visibility() {
					// Nothing is cached here, so each call reflects res_ at that moment.
					return res_.Basic_Meta_Display();
				}
			}
			public interface Interface {
				void Initialize(EffectSystem.InitializeInfo info, EffectSystem.fileformat.BinaryFormat.Base res, int max_child_count, int max_push_count, int vertex_buffer_count);
				void Begin(EffectSystem.DrawInfo draw_info);
				void End(EffectSystem.DrawInfo draw_info, EffectSystem.ShaderInfo si, EffectSystem.VertexContext ctx, int child_count, int push_count);
				int VertexBufferSize(int child_count);
				int VertexBufferSize(int child_count, int push_count);
				int TotalVertexBufferSize(int child_count, int push_count);
				void GetVertexInfo(EffectSystem.VertexInfo info, int child_count, int push_count);
				void BeginMakeVertex(EffectSystem.SceneObjects.RootNodeBase root, int emitter_index);
				void EndMakeVertex(EffectSystem.SceneObjects.RootNodeBase root, int emitter_index);
				void PrepareBeginMakeVertex(EffectSystem.SceneObjects.RootNodeBase root, int emitter_index);
				void PrepareEndMakeVertex(EffectSystem.SceneObjects.RootNodeBase root, int emitter_index);
				bool Visibility();
			}
		}
	}
}
