/*
 * Keeps draw-cost counters in a lazily created singleton. Draw code adds to them through the
 * Draw_Add methods, and initialize sets every counter back to zero. Dispose drops the instance, so
 * the next instance() call builds a fresh one with zeroed counters.
 */
namespace Fenvarex {
	public partial class EffectSystem {
		/// 描画の負荷計測用カウンタ
		public class ProfileManager : System.IDisposable {
			public static EffectSystem.ProfileManager instance() {
				if (instance_ == null) {
					instance_ = new ProfileManager();
				}
				return instance_;
			}

			private ProfileManager() {
			}

			public void initialize() {
				// Clears every element of the per-type array in place.
				System.Array.Clear(primitive_process_count_);
				shader_switch_count_ = 0;
				texture_switch_count_ = 0;
				vertex_array_draw_count_ = 0;
				vertex_process_count_ = 0;
			}

			public void Dispose() {
				instance_ = null;
			}

			/// <summary>
			/// type indexes the per-emitter-type array, so it must lie below EmitterTypeConst_MAX.
			/// </summary>
			public void Draw_AddPrimitiveProcessCount(EmitterTypeConst type, int count) { primitive_process_count_[(int)type] += count; }
			public void Draw_AddShaderSwitchCount(int count) { shader_switch_count_ += count; }
			public void Draw_AddTextureSwitchCount(int count) { texture_switch_count_ += count; }
			public void Draw_AddVertexArrayDrawCount(int count) { vertex_array_draw_count_ += count; }
			public void Draw_AddVertexProcessCount(int count) { vertex_process_count_ += count; }

			public int[] primitive_process_count_ = new int[(int)EmitterTypeConst.EmitterTypeConst_MAX];	// エミッタ種類ごとのプリミティブ処理数
			public int shader_switch_count_ = 0;		// シェーダ切り替え回数
			public int texture_switch_count_ = 0;		// テクスチャ切り替え回数
			public int vertex_array_draw_count_ = 0;	// 描画呼び出し回数
			public int vertex_process_count_ = 0;		// 頂点処理数

			static private ProfileManager instance_ = null;
		}
	}
}
