/*
 * Tracks vertex space across several round-robin buffer slots without writing vertex data.
 * Initialize splits max_vertex_size into vertex_buffer_count equal slots and records where each
 * slot starts; Alloc then reserves space in the slot chosen by SetMakeVertexIndex and returns its
 * absolute position, while Alloc(int) and Free track a fixed reservation that counts against the
 * same per-slot limit. Initialize must run before Alloc, and ResetCurrentPointer clears the
 * per-frame reservations.
 */
using Microsoft.Xna.Framework.Graphics;

namespace Fenvarex {
	public partial class EffectSystem {
		public class SequentialVertex:EffectSystem.VertexManagerInterface {
			public SequentialVertex() {
			}

			public void Release() {
				for (int i = 0; i < buffer_switch_count_; i++) {
					buffer_array_[i] = null;
					buffer_head_array_[i] = 0;
				}
			}

			public void BeginEffect(EffectSystem.BeginVertexInfo info) {
			}
			public void EndEffect(EffectSystem.EndVertexInfo info) {
			}

			//! 今より後ろにadd()した場合の頂点バッファの位置を取得
			//! @param[in] info  確保する頂点メモリ情報
			//! @return 後ろに確保出来た場合の頂点バッファ上の位置。確保が出来なかった場合は -1 を返す
			//! @attention
			//! この関数は実際には頂点バッファを確保しません
			public int Alloc(VertexMemoryInfo info) {
				// A size of zero or less reserves nothing and returns -1, the same as a failed
				// reservation.
				if (info.Size() > 0) {
					// 確保出来るかチェック
					int idx = buffer_head_array_[make_vertex_index_];
					if (Allocable(info.Size())) {
						// 今回の確保終了した時点の次の頂点頭
						int current_head = current_size_;
						// 頂点容量をついか
						current_size_ += info.Size();
						// Example: slot heads 0 and 2048, make index 1, current_size_ 0; an Alloc
						// of 100 returns 2048 and the next Alloc of 100 returns 2148.
						return idx + current_head;
					} else {
						MathUtil.ML_DEBUG_MESSAGE("頂点バッファを確保出来ませんでした\t_n");
					}
				}
				return -1;
			}

			//! 固定分の頂点サイズを確保
			//! @param[in] size  確保するサイズ
			//! @return 確保出来た場合は true、出来なかった場合は false を返す
			//! @attention
			//! この関数は実際には頂点バッファを確保しません
			public bool Alloc(int size) {
				if (Allocable(size)) {
					current_fix_size_ += size;
					return true;
				} else {
					MathUtil.ML_DEBUG_MESSAGE("頂点バッファを確保出来ませんでした\t_n");
					return false;
				}
			}

			public void Free(int size) {
				current_fix_size_ -= size;
			}

			// 最大頂点サイズ
			public void Initialize(GraphicsDevice device, int max_vertex_size, int vertex_buffer_count) {
				MathUtil.ML_ASSERT(max_vertex_size > 0);
				// ラウンドロビン方式の頂点バッファ頭は確保して初期化する
				buffer_head_array_ = new int[vertex_buffer_count];
				buffer_switch_count_ = vertex_buffer_count;
				// Example: max_vertex_size 4096 with 2 buffers gives a slot size of 2048 and slot
				// heads 0 and 2048.
				buffer_size_ = MathUtil.align(max_vertex_size / vertex_buffer_count, 4);
				make_vertex_index_ = 0;
				draw_index_ = 0;
				// 実際に確保しているのは最大限界型数
				buffer_ = new float[(max_vertex_size / 4)];
				buffer_array_ = new DynamicVertexBuffer[buffer_switch_count_];
				// 頂点バッファリングするための頭を作る
				for (int i = 0; i < buffer_switch_count_; i++) {
					buffer_head_array_[i] = buffer_size_ * i;
				}
			}
			public void BeginMakeVertex() {
				// Records where this batch of vertices starts; EndMakeVertex sets it back to zero.
				begin_size_ = current_size_;
			}
			public void EndMakeVertex() {
				begin_size_ = 0;
			}

			public void BeginMakeVertex(EffectSystem.DrawInfo draw_info, EffectSystem.VertexMemoryInfo vertex_info) {
			}

			public void EndMakeVertex(EffectSystem.DrawInfo draw_info, EffectSystem.VertexMemoryInfo vertex_info) {
			}

			public void PrepareDrawPrimitive(EffectSystem.DrawInfo draw_info, VertexContext ctx) {
			}

			//! 頂点変更、描画してなかったら貯まっているデータを描画する（ここでDrawPrimitiveする）
			public void DrawPrimitive(EffectSystem.DrawInfo draw_info, EffectSystem.VertexContext ctx) {
			}

			//! 描画を当たってDrawIndex()で呼ばれるインスタンスの変更
			public void SetMakeVertexIndex(int index) {
				MathUtil.ML_ASSERT(index <= buffer_switch_count_);
				make_vertex_index_ = index;
			}

			//! 描画に当たって使われているインスタンスの変更
			public void SetDrawIndex(int index) {
				MathUtil.ML_ASSERT(index <= buffer_switch_count_);
				draw_index_ = index;
			}


			public int MakeVertexIndex() {
				return make_vertex_index_;
			}
			public int DrawIndex() {
				return draw_index_;
			}

			public int VertexBufferCount() {
				return buffer_switch_count_;
			}

			//! 必要な頂点サイズ取得関数
			public int CurrentSize() {
				return current_size_ + current_fix_size_;
			}

			/// <summary>
			/// Only the per-frame size goes back to zero; fixed reservations from Alloc(int) stay
			/// until Free.
			/// </summary>
			public void ResetCurrentPointer() {
				current_size_ = 0;
			}

			//! 頂点用バッファポインタを渡します
			public float[] VertexBuffer() {
				return buffer_;
			}

		private int VertexBufferIndex(int buffer) {
			// Turns an absolute position from Alloc back into an offset inside the slot now being
			// drawn.
			return buffer - buffer_head_array_[draw_index_];
		}

			//! 今より後ろまで確保できるならtrue
			private bool Allocable(int size) {
				// The limit is one slot's size, so fixed and per-frame reservations together can't
				// run into the next slot.
				return current_fix_size_ + current_size_ + size <= buffer_size_;
			}
			private int current_size_ = 0;
			private int current_fix_size_ = 0;
			private int make_vertex_index_ = 0; //  頂点を作っているパスのindex
			private int draw_index_ = 0;    //  頂点を使って処理しているパスのindex
			private int buffer_size_ = 0;   //  一つインスタンスあたりの致死限界サイズ
			private int buffer_switch_count_ = 0;
			private float[] buffer_ = null;   //  複数確保されているラウンドロビン方式を目指す頂点バッファ
			private DynamicVertexBuffer[] buffer_array_ = null;   //  複数確保されているラウンドロビン方式を目指す頂点バッファ
			private int[] buffer_head_array_ = null;   //  リングバッファの頭の位置を記録しておく配列
			private int begin_size_ = 0;  //  頂点の開始点
		}
	}
}
