/*
 * Holds per-packet values for vertex generation and two lists for depth sorting. PrimZList owns a
 * fixed pool of PrimZInfo objects and hands them out through Push. PrimZPList only collects
 * references to such objects, so entries from several pools can be merged and read in one pass.
 * Both lists are read through an internal pointer that Begin or ResetPointer rewinds.
 */
using System.Collections.Generic;

namespace Fenvarex
{
	public partial class EffectSystem
	{
		/// パケット描画時に頂点生成へ渡す情報
		public partial class PacketDrawInfo
		{
			public MathUtil.color_rgba parent_color_ = new MathUtil.color_rgba();	// 親の色
			public int index_ = 0;													// ジェネレータ内での番号
			public MathUtil.color_rgba color_scale_ = new MathUtil.color_rgba();		// ルートのカラースケール
			public MathUtil.vector3d offset_position_ = new MathUtil.vector3d();	// ルートのオフセット位置
			public MathUtil.vector3d facing_position_ = new MathUtil.vector3d();	// 追従(ビルボード)の基準位置
			public int all_active_child_count_ = 0;									// ジェネレータのアクティブな子の数

			public void Initialize()
			{
				// Restores neutral values: a black parent color, a unit color scale, and both
				// positions at the origin with w = 1.
				parent_color_.@set(MathUtil.color_rgba.Black);
				index_ = 0;
				color_scale_.@set(1, 1, 1, 1);
				offset_position_.set(0, 0, 0, 1);
				facing_position_.set(0, 0, 0, 1);
				all_active_child_count_ = 0;
			}
		}

		/// 全体Ｚソート用のプリミティブ情報
		public partial class PrimZInfo
		{
			public float z_value_ = 0;		// Ｚ値
			public int emitter_index_ = 0;	// エミッタ番号
			public int draw_count_ = 0;		// 連続して描くプリミティブ数
			public int vertex_buffer_ = 0;	// 頂点バッファ内の位置
		}

		/// エミッタごとのＺ値リスト(PrimZInfo の実体を持つ)
		public partial class PrimZList
		{
			List<PrimZInfo> list_ = new List<PrimZInfo>();
			int count_ = 0;
			int pointer_ = 0;

			public void Initialize(int count)
			{
				// Every slot is created up front, so Push never allocates; count caps how many
				// Push calls can follow each Reset.
				list_ = new List<PrimZInfo>(count);
				for (int i = 0; i < count; ++i)
				{
					list_.Add(new PrimZInfo());
				}
				Reset();
			}

			public void Reset()
			{
				// Reset keeps the pooled objects and their old values, so whoever calls Push must
				// overwrite every field it relies on.
				count_ = 0;
				pointer_ = 0;
			}

			public int Count()
			{
				return count_;
			}

			// 読み出し位置を先頭へ
			public void ResetPointer()
			{
				pointer_ = 0;
			}

			// 先頭を返し、読み出し位置をその次へ
			public PrimZInfo Begin()
			{
				pointer_ = 0;
				return Next();
			}

			// 読み出し位置の要素を返して進める(末尾を越えたら null)
			public PrimZInfo Next()
			{
				return (pointer_ < count_) ? list_[pointer_++] : null;
			}

			// 空き要素を１つ取り出して返す
			public PrimZInfo Push()
			{
				// A Push beyond the Initialize count indexes past the pool and throws
				// ArgumentOutOfRangeException.
				return list_[count_++];
			}
		}

		/// Ｚ値リストの参照を並べたリスト(全体Ｚソートのマージ先)
		public partial class PrimZPList
		{
			List<PrimZInfo> list_ = new List<PrimZInfo>();
			int pointer_ = 0;

			public void Initialize(int count)
			{
				// Only the capacity is set here; Add grows the list as needed.
				list_ = new List<PrimZInfo>(count);
				Reset();
			}

			public void Reset()
			{
				list_.Clear();
				pointer_ = 0;
			}

			public int Count()
			{
				return list_.Count;
			}

			// 読み出し位置を先頭へ
			public void ResetPointer()
			{
				pointer_ = 0;
			}

			// 先頭を返し、読み出し位置をその次へ
			public PrimZInfo Begin()
			{
				pointer_ = 0;
				return Next();
			}

			// 読み出し位置の要素を返して進める(末尾を越えたら End())
			public PrimZInfo Next()
			{
				return (pointer_ < list_.Count) ? list_[pointer_++] : End();
			}

			// 末尾の次を表す
			public PrimZInfo End()
			{
				return null;
			}

			public void Add(PrimZInfo info)
			{
				list_.Add(info);
			}
		}
	}
}
