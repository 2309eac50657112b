/*
 * Gives runtime names to node classes of the binary file format and adds behavior only where
 * needed. Root reads the file header: Mapping fills the header fields one by one through a shared
 * read position, then reads five root values stored at binary_offset_ plus each value's own
 * offset. Particle and SimpleParticle expose the same corner indices, with the second forwarding
 * the first's constants. HandleBase gives handles an Image method whose base version returns null.
 */
using System;

namespace Fenvarex
{
	public partial class EffectSystem
	{
		/// ランタイムが使うファイルフォーマットのノード名
		/// (fileformat.BinaryFormat のノードクラスそのもの)
		public partial class Resources
		{
			/// ルート : ヘッダとプロジェクトノード
			public class Root : fileformat.BinaryFormat.EffectProject
			{
				public fileformat.BinaryFormat.Header header_;
				public fileformat.BinaryFormat.Header BmbHeader { get { return header_; } }
				public byte[] Stream { get; set; }

				/// <summary>
				/// position is passed by ref through every call, so the order of these calls must
				/// follow the header's byte layout; moving or dropping one, padding fields
				/// included, shifts every later field.
				/// </summary>
				public void Mapping( ref int position, byte[] stream, ref fileformat.BinaryFormat.Header header )
				{
					Mapping( ref position, stream, ref header.sign_, header );
					Mapping( ref position, stream, ref header.version_, header );
					Mapping( ref position, stream, ref header.data_flag_, header );
					Mapping( ref position, stream, ref header.runtime_flag_, header );
					Mapping( ref position, stream, ref header.Padding16, header );
					Mapping( ref position, stream, ref header.node_offset_, header );
					Mapping( ref position, stream, ref header.texture_count_, header );
					Mapping( ref position, stream, ref header.texture_path_offset_, header );
					Mapping( ref position, stream, ref header.texture_name_offset_, header );
					Mapping( ref position, stream, ref header.Padding1, header );
					Mapping( ref position, stream, ref header.model_count_, header );
					Mapping( ref position, stream, ref header.model_path_offset_, header );
					Mapping( ref position, stream, ref header.model_name_offset_, header );
					Mapping( ref position, stream, ref header.Padding2, header );
					Mapping( ref position, stream, ref header.model_texture_count_, header );
					Mapping( ref position, stream, ref header.model_texture_path_offset_, header );
					Mapping( ref position, stream, ref header.model_texture_name_offset_, header );
					Mapping( ref position, stream, ref header.Padding3, header );
					Mapping( ref position, stream, ref header.bmsln_count_, header );
					Mapping( ref position, stream, ref header.bmsln_path_offset_, header );
					Mapping( ref position, stream, ref header.bmsln_name_offset_, header );
					Mapping( ref position, stream, ref header.Padding4, header );
					Mapping( ref position, stream, ref header.emitter_count_, header );
					Mapping( ref position, stream, ref header.emitter_offset_, header );
					Mapping( ref position, stream, ref header.Padding5, header );
					Mapping( ref position, stream, ref header.Padding6, header );
					Mapping( ref position, stream, ref header.root_userdata_offset_, header );
					Mapping( ref position, stream, ref header.root_advanced_frame_offset_, header );
					Mapping( ref position, stream, ref header.root_total_lifetime_offset_, header );
					Mapping( ref position, stream, ref header.root_whole_z_sort_offset_, header );
					Mapping( ref position, stream, ref header.root_version1_5_offset_, header );
					Mapping( ref position, stream, ref header.root_life_offset_, header );
					Mapping( ref position, stream, ref header.string_offset_, header );
					Mapping( ref position, stream, ref header.binary_offset_, header );
					// These reads use absolute positions rather than position, for example
					// binary_offset_ 256 and root_advanced_frame_offset_ 8 read the Int32 at byte
					// 264, so they need the offsets mapped above.
					header.root_advanced_frame_value_ = BinaryReader.ReadInt32( stream, ( int )( header.binary_offset_ + header.root_advanced_frame_offset_ ) );
					header.root_total_lifetime_value_ = BinaryReader.ReadInt32( stream, ( int )( header.binary_offset_ + header.root_total_lifetime_offset_ ) );
					// Convert.ToBoolean on an int is true for any nonzero value, so only 0 means
					// false.
					header.root_whole_z_sort_value_ = Convert.ToBoolean( BinaryReader.ReadInt32( stream, ( int )( header.binary_offset_ + header.root_whole_z_sort_offset_ ) ) );
					header.root_version1_5_value_ = Convert.ToBoolean( BinaryReader.ReadInt32( stream, ( int )( header.binary_offset_ + header.root_version1_5_offset_ ) ) );
					header.root_life_value_ = BinaryReader.ReadInt32( stream, ( int )( header.binary_offset_ + header.root_life_offset_ ) );
				}
			}
			/// <summary>
			/// These classes add no members; they only name the format's node classes.
			/// </summary>
			public class Null : fileformat.BinaryFormat.EffectNull { }
			public class Quad : fileformat.BinaryFormat.EffectEmitter_Quad { }
			public class Particle : fileformat.BinaryFormat.EffectEmitter_Particle
			{
				public static class SizeConst
				{
					/// <summary>
					/// Polygon1 uses four indices, 0 to 3, with the center first.
					/// </summary>
					public const int SizeConst_Polygon1Center = 0;
					public const int SizeConst_Polygon1LeftBottom = 1;
					public const int SizeConst_Polygon1RightBottom = 2;
					public const int SizeConst_Polygon1RightTop = 3;
					/// <summary>
					/// Polygon2 indices run 0 to 2, with Center and LeftBottom both at 0.
					/// </summary>
					public const int SizeConst_Polygon2Center = 0;
					public const int SizeConst_Polygon2LeftBottom = 0;
					public const int SizeConst_Polygon2RightBottom = 1;
					public const int SizeConst_Polygon2RightTop = 2;
				}
			}
			public class SimpleParticle : fileformat.BinaryFormat.EffectEmitter_SimpleParticle
			{
				public static class SizeConst
				{
					/// <summary>
					/// Each constant forwards to Particle's, so a change there carries over here.
					/// </summary>
					public const int SizeConst_Polygon1Center = Particle.SizeConst.SizeConst_Polygon1Center;
					public const int SizeConst_Polygon1LeftBottom = Particle.SizeConst.SizeConst_Polygon1LeftBottom;
					public const int SizeConst_Polygon1RightBottom = Particle.SizeConst.SizeConst_Polygon1RightBottom;
					public const int SizeConst_Polygon1RightTop = Particle.SizeConst.SizeConst_Polygon1RightTop;
					public const int SizeConst_Polygon2Center = Particle.SizeConst.SizeConst_Polygon2Center;
					public const int SizeConst_Polygon2LeftBottom = Particle.SizeConst.SizeConst_Polygon2LeftBottom;
					public const int SizeConst_Polygon2RightBottom = Particle.SizeConst.SizeConst_Polygon2RightBottom;
					public const int SizeConst_Polygon2RightTop = Particle.SizeConst.SizeConst_Polygon2RightTop;
				}
			}
			public class MassParticle : fileformat.BinaryFormat.EffectEmitter_MassParticle { }
			public class Model : fileformat.BinaryFormat.EffectEmitter_Model { }
			public class Stripe : fileformat.BinaryFormat.EffectEmitter_Stripe { }
			public class Reference : fileformat.BinaryFormat.ObjectNode_Reference { }
			public class Collision : fileformat.BinaryFormat.EffectField_Collision { }
			public class Deceleration : fileformat.BinaryFormat.EffectField_Deceleration { }
			public class Goal : fileformat.BinaryFormat.EffectField_Goal { }
			public class Gravity : fileformat.BinaryFormat.EffectField_Gravity { }
			public class Radialpower : fileformat.BinaryFormat.EffectField_Radialpower { }
			public class Vortex : fileformat.BinaryFormat.EffectField_Vortex { }
			public class Wind : fileformat.BinaryFormat.EffectField_Wind { }
		}

		/// 参照リソース(bmsln)のハンドル
		public partial class ResourceLinks
		{
			/// <summary>
			/// Subclasses override Image to return their root node; the base version returns null.
			/// </summary>
			public class HandleBase
			{
				/// ルートノード
				public virtual fileformat.BinaryFormat.Base Image() { return null; }
			}
		}
	}
}
