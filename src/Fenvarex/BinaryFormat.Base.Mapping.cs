/*
 * Decodes typed values from a byte array of effect emitter data. Each Mapping overload reads one
 * field at the caller's ref position and advances it by exactly the bytes it consumed, so a caller
 * reading a record calls the overloads in the record's field order and passes the same position
 * through all of them. Scalars, enums, colors and vectors are read inline at position. Curves and
 * texture pattern lists store only a count and an offset inline; their elements sit at
 * header.binary_offset_ plus that offset and are read without moving position.
 * EffectEmitter_MassParticle derives from Base and holds a mass-particle emitter's settings as
 * public fields with getters, whose types line up with these overloads.
 */
using System;

namespace Fenvarex
{
	public partial class EffectSystem
	{
		public partial class fileformat
		{
			public partial class BinaryFormat
			{
				public partial class Base
				{
					/// <summary>
					/// Reads a 4-byte unsigned value at position, casts it to the enum and advances
					/// position by 4. C# enum casts do not check membership, so a number with no
					/// named constant comes through unchanged. The next four overloads follow the
					/// same 4-byte pattern for the other texture enums.
					/// </summary>
					protected void Mapping( ref int position, byte[] stream, ref EffectSystem.TextureDrawTypeConst v, EffectSystem.fileformat.BinaryFormat.Header header )
					{
						v = (EffectSystem.TextureDrawTypeConst)binaryReader.ReadUInt32( stream, position );		position += 4;
					}
					/// <summary>
					/// Same 4-byte read and cast as the draw-type overload, for the address enum.
					/// </summary>
					protected void Mapping( ref int position, byte[] stream, ref EffectSystem.TextureAddressTypeConst v, EffectSystem.fileformat.BinaryFormat.Header header )
					{
						v = (EffectSystem.TextureAddressTypeConst)binaryReader.ReadUInt32( stream, position );		position += 4;
					}
					protected void Mapping( ref int position, byte[] stream, ref EffectSystem.TextureFilterTypeConst v, EffectSystem.fileformat.BinaryFormat.Header header )
					{
						v = (EffectSystem.TextureFilterTypeConst)binaryReader.ReadUInt32( stream, position );		position += 4;
					}
					/// <summary>
					/// Same 4-byte pattern again; a call at position 40 reads bytes 40 to 43 and
					/// leaves position at 44.
					/// </summary>
					protected void Mapping( ref int position, byte[] stream, ref EffectSystem.TextureAnimationTypeConst v, EffectSystem.fileformat.BinaryFormat.Header header )
					{
						v = (EffectSystem.TextureAnimationTypeConst)binaryReader.ReadUInt32( stream, position );		position += 4;
					}
					protected void Mapping( ref int position, byte[] stream, ref EffectSystem.TextureCropAnimationTypeConst v, EffectSystem.fileformat.BinaryFormat.Header header )
					{
						v = (EffectSystem.TextureCropAnimationTypeConst)binaryReader.ReadUInt32( stream, position );		position += 4;
					}
					
					/// <summary>
					/// Reads a single byte; this overload advances position by 1.
					/// </summary>
					protected void Mapping( ref int position, byte[] stream, ref byte v, EffectSystem.fileformat.BinaryFormat.Header header )
					{
						v = binaryReader.ReadByte( stream, position );		position += 1;
					}
					/// <summary>
					/// Reads a signed 16-bit value and advances by 2, so a call at position 10
					/// leaves position at 12.
					/// </summary>
					protected void Mapping( ref int position, byte[] stream, ref short v, EffectSystem.fileformat.BinaryFormat.Header header )
					{
						v = binaryReader.ReadInt16( stream, position );		position += 2;
					}
					/// <summary>
					/// Reads a 4-byte unsigned value and converts it with Convert.ToBoolean: 0
					/// gives false and any nonzero value, such as 1 or 0xFFFFFFFF, gives true.
					/// Advances by 4.
					/// </summary>
					protected void Mapping( ref int position, byte[] stream, ref bool v, EffectSystem.fileformat.BinaryFormat.Header header )
					{
						v = Convert.ToBoolean( binaryReader.ReadUInt32( stream, position ) );		position += 4;
					}
					/// <summary>
					/// Boolean stored in a narrower field, where offset gives the field width in
					/// bytes. With offset 1 a byte is read and with 2 a 16-bit value; either way
					/// nonzero means true. For any other offset no case matches, v keeps what it
					/// held on entry, and position still moves by offset.
					/// </summary>
					protected void Mapping( ref int position, byte[] stream, ref bool v, EffectSystem.fileformat.BinaryFormat.Header header, int offset )
					{
						switch ( offset ) {
							case 1: v = Convert.ToBoolean( binaryReader.ReadByte( stream, position ) );		break;
							case 2: v = Convert.ToBoolean( binaryReader.ReadUInt16( stream, position ) );		break;
						}
						// Advancing by offset rather than by a fixed size keeps the next field
						// lined up with whichever width was read.
						position += offset;
					}
					/// <summary>
					/// Signed 32-bit read; advances by 4.
					/// </summary>
					public void Mapping( ref int position, byte[] stream, ref int v, EffectSystem.fileformat.BinaryFormat.Header header )
					{
						v = binaryReader.ReadInt32( stream, position );		position += 4;
					}
					public void Mapping( ref int position, byte[] stream, ref uint v, EffectSystem.fileformat.BinaryFormat.Header header )
					{
						v = binaryReader.ReadUInt32( stream, position );		position += 4;
					}
					/// <summary>
					/// Reads a 4-byte float as binaryReader decodes it; advances by 4.
					/// </summary>
					public void Mapping( ref int position, byte[] stream, ref float v, EffectSystem.fileformat.BinaryFormat.Header header )
					{
						v = binaryReader.ReadSingle( stream, position );		position += 4;
					}
					/// <summary>
					/// Fills a new color_rgba from four consecutive floats in R, G, B, A order, 16
					/// bytes in all. A call at position 100 reads bytes 100 to 115 and leaves
					/// position at 116.
					/// </summary>
					public void Mapping( ref int position, byte[] stream, ref MathUtil.color_rgba v, EffectSystem.fileformat.BinaryFormat.Header header )
					{
						// v is replaced before the channels are set, so whatever v held on entry
						// is discarded rather than partly overwritten.
						v = new MathUtil.color_rgba();
						v.R = binaryReader.ReadSingle( stream, position );		position += 4;
						v.G = binaryReader.ReadSingle( stream, position );		position += 4;
						v.B = binaryReader.ReadSingle( stream, position );		position += 4;
						v.A = binaryReader.ReadSingle( stream, position );		position += 4;
					}
					/// <summary>
					/// Same 16-byte layout as the color overload, in X, Y, Z, W order. W is part of
					/// the stored record, so a vector always takes 16 bytes, not 12.
					/// </summary>
					public void Mapping( ref int position, byte[] stream, ref MathUtil.vector3d v, EffectSystem.fileformat.BinaryFormat.Header header )
					{
						v = new MathUtil.vector3d();
						v.X = binaryReader.ReadSingle( stream, position );		position += 4;
						v.Y = binaryReader.ReadSingle( stream, position );		position += 4;
						v.Z = binaryReader.ReadSingle( stream, position );		position += 4;
						v.W = binaryReader.ReadSingle( stream, position );		position += 4;
					}
					
					
					/// <summary>
					/// A CurveFloat takes 8 inline bytes: a keyframe count and a byte offset. The
					/// keyframes are read from header.binary_offset_ + _offset, and only the local
					/// _offset moves through them, so position ends exactly 8 bytes further on
					/// whatever the count. Each keyframe is 20 bytes: type, left slope, right
					/// slope, value, frame. Example: count 3 and offset 64 read bytes
					/// binary_offset_+64 through binary_offset_+123.
					/// </summary>
					protected void Mapping( ref int position, byte[] stream, ref EffectSystem.embedded.CurveFloat v, EffectSystem.fileformat.BinaryFormat.Header header )
					{
						int	_num		= binaryReader.ReadInt32( stream, position );		position += 4;
						int	_offset	= binaryReader.ReadInt32( stream, position );		position += 4;
						// The curve is created before the count is checked, so a zero or negative
						// count yields an empty curve rather than leaving v unset, and the offset
						// is then never used to read.
						v = new EffectSystem.embedded.CurveFloat();
						EffectSystem.KeyframeTypeConst	type;
						float				slopeL;
						float				slopeR;
						float				value;
						float				frame;
						
						if ( 0 < _num ) {
							for ( int i = 0; i < _num; i++ ) {
								// The five fields must be read in this exact order. Each read
								// moves _offset by 4, so the next field and the next keyframe
								// follow directly with no padding.
								type		= (EffectSystem.KeyframeTypeConst)binaryReader.ReadInt32( stream, (int)header.binary_offset_ + _offset );		_offset += 4;
								slopeL	= binaryReader.ReadSingle( stream, (int)header.binary_offset_ + _offset );			_offset += 4;
								slopeR	= binaryReader.ReadSingle( stream, (int)header.binary_offset_ + _offset );			_offset += 4;
								value	= binaryReader.ReadSingle( stream, (int)header.binary_offset_ + _offset );			_offset += 4;
								frame	= binaryReader.ReadSingle( stream, (int)header.binary_offset_ + _offset );			_offset += 4;
								var wk = new EffectSystem.embedded.CurveFloat.KeyframeWithFrame();
								// A scalar curve uses channel index 0 for its type and slopes;
								// value and frame are set without an index.
								wk.SetKeyframeType( 0, type );
								wk.SetSlopeL( 0, slopeL );
								wk.SetSlopeR( 0, slopeR );
								wk.SetValue( value );
								wk.SetKeyframeFrame( frame );
								// Keyframes are handed to Add in the order they appear in the
								// file.
								v.Add( wk );
							}
						}
					}

					
					
					/// <summary>
					/// Uses the same 8-byte inline count and offset as the float curve, but each
					/// keyframe is 56 bytes. It holds three groups of type, left slope and right
					/// slope for X, Y and Z, then the X, Y, Z and W values, then the frame.
					/// Example: 2 keyframes at offset 0 occupy binary_offset_+0 through
					/// binary_offset_+111.
					/// </summary>
					protected void Mapping( ref int position, byte[] stream, ref EffectSystem.embedded.CurveVector3 v, EffectSystem.fileformat.BinaryFormat.Header header )
					{
						int				_num		= binaryReader.ReadInt32( stream, position );		position += 4;
						int				_offset	= binaryReader.ReadInt32( stream, position );		position += 4;
						v = new EffectSystem.embedded.CurveVector3();
						
						if ( 0 < _num ) {
							for ( int i = 0; i < _num; i++ ) {
								EffectSystem.KeyframeTypeConst	typex;		float slopeLx;	float slopeRx;		float valuex;
								EffectSystem.KeyframeTypeConst	typey;		float slopeLy;	float slopeRy;		float valuey;
								EffectSystem.KeyframeTypeConst	typez;		float slopeLz;	float slopeRz;		float valuez;
								float					valuew;
								float					frame;

								// The stored order puts all per-axis interpolation data before all
								// values. Reordering these reads would shift every later field and
								// every later keyframe.
								typex	= (EffectSystem.KeyframeTypeConst)binaryReader.ReadInt32( stream, (int)header.binary_offset_ + _offset );		_offset += 4;
								slopeLx	= binaryReader.ReadSingle( stream, (int)header.binary_offset_ + _offset );		_offset += 4;
								slopeRx	= binaryReader.ReadSingle( stream, (int)header.binary_offset_ + _offset );		_offset += 4;
								typey	= (EffectSystem.KeyframeTypeConst)binaryReader.ReadInt32( stream, (int)header.binary_offset_ + _offset );		_offset += 4;
								slopeLy	= binaryReader.ReadSingle( stream, (int)header.binary_offset_ + _offset );		_offset += 4;
								slopeRy	= binaryReader.ReadSingle( stream, (int)header.binary_offset_ + _offset );		_offset += 4;
								typez	= (EffectSystem.KeyframeTypeConst)binaryReader.ReadInt32( stream, (int)header.binary_offset_ + _offset );		_offset += 4;
								slopeLz	= binaryReader.ReadSingle( stream, (int)header.binary_offset_ + _offset );		_offset += 4;
								slopeRz	= binaryReader.ReadSingle( stream, (int)header.binary_offset_ + _offset );		_offset += 4;
								// The values come after all nine type and slope fields. W is read
								// as a fourth value but has no type or slopes of its own; it
								// travels only inside the vector3d value.
								valuex	= binaryReader.ReadSingle( stream, (int)header.binary_offset_ + _offset );		_offset += 4;
								valuey	= binaryReader.ReadSingle( stream, (int)header.binary_offset_ + _offset );		_offset += 4;
								valuez	= binaryReader.ReadSingle( stream, (int)header.binary_offset_ + _offset );		_offset += 4;
								valuew	= binaryReader.ReadSingle( stream, (int)header.binary_offset_ + _offset );		_offset += 4;
								frame	= binaryReader.ReadSingle( stream, (int)header.binary_offset_ + _offset );		_offset += 4;

								var wk = new EffectSystem.embedded.CurveVector3.KeyframeWithFrame();
								// Channel indices 0, 1 and 2 receive the X, Y and Z interpolation
								// settings.
								wk.SetKeyframeType( 0, typex );
								wk.SetSlopeL( 0, slopeLx );
								wk.SetSlopeR( 0, slopeRx );
								wk.SetKeyframeType( 1, typey );
								wk.SetSlopeL( 1, slopeLy );
								wk.SetSlopeR( 1, slopeRy );
								wk.SetKeyframeType( 2, typez );
								wk.SetSlopeL( 2, slopeLz );
								wk.SetSlopeR( 2, slopeRz );
								// The four values are combined into one vector3d value for the
								// keyframe, with W passed through as read.
								wk.SetValue( new MathUtil.vector3d( valuex, valuey, valuez, valuew ) );
								wk.SetKeyframeFrame( frame );
								v.Add( wk );
							}
						}
					}
					/// <summary>
					/// Color curve with the same 8-byte inline record and 56-byte keyframe layout
					/// as the vector curve. R, G and B take the places of X, Y and Z, and alpha
					/// takes that of W.
					/// </summary>
					protected void Mapping( ref int position, byte[] stream, ref EffectSystem.embedded.CurveColor v, EffectSystem.fileformat.BinaryFormat.Header header )
					{
						int	_num		= binaryReader.ReadInt32( stream, position );		position += 4;
						int	_offset	= binaryReader.ReadInt32( stream, position );		position += 4;
						v = new EffectSystem.embedded.CurveColor();
						
						if ( 0 < _num ) {
							for ( int i = 0; i < _num; i++ ) {
								EffectSystem.KeyframeTypeConst	typer;		float slopeLr;	float slopeRr;		float valuer;
								EffectSystem.KeyframeTypeConst	typeg;		float slopeLg;	float slopeRg;		float valueg;
								EffectSystem.KeyframeTypeConst	typeb;		float slopeLb;	float slopeRb;		float valueb;
								float					valuea;
								float					frame;
								
								// As in the vector curve, the three channel groups of type and
								// slopes are read first, then the four values, then the frame,
								// each 4 bytes.
								typer	= (EffectSystem.KeyframeTypeConst)binaryReader.ReadInt32( stream, (int)header.binary_offset_ + _offset );		_offset += 4;
								slopeLr	= binaryReader.ReadSingle( stream, (int)header.binary_offset_ + _offset );		_offset += 4;
								slopeRr	= binaryReader.ReadSingle( stream, (int)header.binary_offset_ + _offset );		_offset += 4;
								typeg	= (EffectSystem.KeyframeTypeConst)binaryReader.ReadInt32( stream, (int)header.binary_offset_ + _offset );		_offset += 4;
								slopeLg	= binaryReader.ReadSingle( stream, (int)header.binary_offset_ + _offset );		_offset += 4;
								slopeRg	= binaryReader.ReadSingle( stream, (int)header.binary_offset_ + _offset );		_offset += 4;
								typeb	= (EffectSystem.KeyframeTypeConst)binaryReader.ReadInt32( stream, (int)header.binary_offset_ + _offset );		_offset += 4;
								slopeLb	= binaryReader.ReadSingle( stream, (int)header.binary_offset_ + _offset );		_offset += 4;
								slopeRb	= binaryReader.ReadSingle( stream, (int)header.binary_offset_ + _offset );		_offset += 4;
								valuer	= binaryReader.ReadSingle( stream, (int)header.binary_offset_ + _offset );		_offset += 4;
								valueg	= binaryReader.ReadSingle( stream, (int)header.binary_offset_ + _offset );		_offset += 4;
								valueb	= binaryReader.ReadSingle( stream, (int)header.binary_offset_ + _offset );		_offset += 4;
								// Alpha, like W in the vector curve, carries a value but no type
								// or slopes.
								valuea	= binaryReader.ReadSingle( stream, (int)header.binary_offset_ + _offset );		_offset += 4;
								frame	= binaryReader.ReadSingle( stream, (int)header.binary_offset_ + _offset );		_offset += 4;

								var wk = new EffectSystem.embedded.CurveColor.KeyframeWithFrame();
								// Channels 0 to 2 receive the R, G and B interpolation settings.
								wk.SetKeyframeType( 0, typer );
								wk.SetSlopeL( 0, slopeLr );
								wk.SetSlopeR( 0, slopeRr );
								wk.SetKeyframeType( 1, typeg );
								wk.SetSlopeL( 1, slopeLg );
								wk.SetSlopeR( 1, slopeRg );
								wk.SetKeyframeType( 2, typeb );
								wk.SetSlopeL( 2, slopeLb );
								wk.SetSlopeR( 2, slopeRb );
								wk.SetValue( new MathUtil.color_rgba( valuer, valueg, valueb, valuea ) );
								wk.SetKeyframeFrame( frame );
								v.Add( wk );
							}
						}
					}

					/// <summary>
					/// Texture pattern list. Its 12 inline bytes hold a repeat flag, a pattern
					/// count and an offset, so position advances by 12. Each pattern is 20 bytes at
					/// header.binary_offset_ + offset: an int index, then left, top, right and
					/// bottom floats. Example: count 4 at offset 32 reads binary_offset_+32 through
					/// binary_offset_+111.
					/// </summary>
					protected void Mapping( ref int position, byte[] stream, ref EffectSystem.embedded.Texture v, EffectSystem.fileformat.BinaryFormat.Header header )
					{
						int	_isRepeatInt	= binaryReader.ReadInt32( stream, position );		position += 4;
						int	_num			= binaryReader.ReadInt32( stream, position );		position += 4;
						int	_offset			= binaryReader.ReadInt32( stream, position );		position += 4;
						v = new EffectSystem.embedded.Texture();
						
						if ( 0 < _num ) {
							// The repeat flag is applied only when at least one pattern exists.
							// With a count of zero or less, the new Texture keeps its default flag
							// even if the stored int is nonzero.
							v.SetIsRepeatPattern( Convert.ToBoolean( _isRepeatInt ) );
							for ( int i = 0; i < _num; i++ ) {
								int		_index;
								float	_left;
								float	_top;
								float	_right;
								float	_bottom;

								// Each read advances the local _offset by 4, so the next pattern
								// starts 20 bytes after this one.
								_index	= binaryReader.ReadInt32( stream, (int)header.binary_offset_ + _offset );		_offset += 4;
								_left	= binaryReader.ReadSingle( stream, (int)header.binary_offset_ + _offset );		_offset += 4;
								_top	= binaryReader.ReadSingle( stream, (int)header.binary_offset_ + _offset );		_offset += 4;
								_right	= binaryReader.ReadSingle( stream, (int)header.binary_offset_ + _offset );		_offset += 4;
								_bottom	= binaryReader.ReadSingle( stream, (int)header.binary_offset_ + _offset );		_offset += 4;
								
								// The index and the rectangle edges are passed to TexturePattern
								// in the order they were read.
								EffectSystem.TexturePattern	_pattern = new EffectSystem.TexturePattern(
									_index,
									_left,
									_top,
									_right,
									_bottom
								);
								
								v.Add( _pattern );
							}
						}
					}

					
					/// <summary>
					/// Consumes an 8-byte count and offset pair, so position advances by 8 and the
					/// following field starts where it should. v is assigned a newly constructed
					/// UserData.
					/// </summary>
					protected void Mapping( ref int position, byte[] stream, ref EffectSystem.embedded.UserData v, EffectSystem.fileformat.BinaryFormat.Header header )
					{
						int			_num			= binaryReader.ReadInt32( stream, position );		position += 4;
						uint		_gotsub_offset	= binaryReader.ReadUInt32( stream, position );		position += 4;
						v = new EffectSystem.embedded.UserData();
					}
				}
				public partial class EffectEmitter_MassParticle : EffectSystem.fileformat.BinaryFormat.Base
				{
					/// <summary>
					/// Each setting is a public field paired with a getter that returns it. The
					/// field can be written directly, and the getter then returns the new value.
					/// </summary>
					public	System.String									Basic_Meta_Name_;			public System.String						Basic_Meta_Name(){ return Basic_Meta_Name_; }										// エフェクト名
					public	MathUtil.color_rgba								Basic_Meta_NodeColor_;		public MathUtil.color_rgba					Basic_Meta_NodeColor(){ return Basic_Meta_NodeColor_; }	// ノード表示色
					public	System.Boolean									Basic_Meta_Display_;		public System.Boolean						Basic_Meta_Display(){ return Basic_Meta_Display_; }	// 初期表示フラグ
					public	EffectSystem.NodeTypeConst						Basic_Meta_NodeType_;		public EffectSystem.NodeTypeConst			Basic_Meta_NodeType(){ return Basic_Meta_NodeType_; }				// ノードタイプ
					/// <summary>
					/// Stored as a plain Int32; no bits are unpacked from it here.
					/// </summary>
					public	System.Int32									Basic_Meta_OptimizeBit_;	public System.Int32							Basic_Meta_OptimizeBit(){ return Basic_Meta_OptimizeBit_; }	// 最初出現する、移動方向変化、一番長いアニメーション、変化停止 2bit
					public	EffectSystem.EmitterTypeConst					Basic_Basic_EmitterType_;	public EffectSystem.EmitterTypeConst		Basic_Basic_EmitterType(){ return Basic_Basic_EmitterType_; }			// エミッターの発生タイプ
					public	System.Int32									Basic_Basic_ActiveStart_;	public System.Int32							Basic_Basic_ActiveStart(){ return Basic_Basic_ActiveStart_; }	// 発生開始時間
					public	System.Int32									Basic_Basic_ActiveStartRange_;	public System.Int32						Basic_Basic_ActiveStartRange(){ return Basic_Basic_ActiveStartRange_; }	// 発生開始時間のばらつき
					public	System.Int32									Basic_Basic_Life_;					public System.Int32						Basic_Basic_Life(){ return Basic_Basic_Life_; }				// 発生消滅時間
					public	System.Int32									Basic_Basic_LifeRange_;				public System.Int32						Basic_Basic_LifeRange(){ return Basic_Basic_LifeRange_; }	// 発生消滅時間のばらつき
					public	System.Single									Basic_Basic_SortPriority_;			public System.Single					Basic_Basic_SortPriority(){ return Basic_Basic_SortPriority_; }		// ソートプライオリティ
					/// <summary>
					/// Its type matches the Base overload that consumes 8 bytes and produces a new
					/// UserData.
					/// </summary>
					public	EffectSystem.embedded.UserData					Basic_Basic_UserData_;				public EffectSystem.embedded.UserData	Basic_Basic_UserData(){ return Basic_Basic_UserData_; }					// ユーザデータ
					public	EffectSystem.MatrixParentNodeInfluenceTypeConst	Basic_ParentNodeInfluence_MatrixParentNodeInfluenceType_;	public EffectSystem.MatrixParentNodeInfluenceTypeConst	Basic_ParentNodeInfluence_MatrixParentNodeInfluenceType(){ return Basic_ParentNodeInfluence_MatrixParentNodeInfluenceType_; }	// 親ノードの行列継承方法
					public	EffectSystem.AlphaParentNodeInfluenceTypeConst	Basic_ParentNodeInfluence_AlphaParentNodeInfluenceType_;	public EffectSystem.AlphaParentNodeInfluenceTypeConst	Basic_ParentNodeInfluence_AlphaParentNodeInfluenceType(){ return Basic_ParentNodeInfluence_AlphaParentNodeInfluenceType_; }	// 親ノードの不透明度継承方法
					public	System.Single									Basic_ParentNodeInfluence_ParentAlphaRate_;				public System.Single					Basic_ParentNodeInfluence_ParentAlphaRate(){ return Basic_ParentNodeInfluence_ParentAlphaRate_; }						// 親ノードの不透明度係数
					public	System.Single									Basic_ParentNodeInfluence_ParentColorRate_;				public System.Single					Basic_ParentNodeInfluence_ParentColorRate(){ return Basic_ParentNodeInfluence_ParentColorRate_; }						// 親ノードのカラー係数
					public	EffectSystem.RandomSeedTypeConst				Generate_Basic_RandomSeedType_;		public EffectSystem.RandomSeedTypeConst		Generate_Basic_RandomSeedType(){ return Generate_Basic_RandomSeedType_; }		// ランダムシード設定方法
					public	System.Int32									Generate_Basic_RandomSeed_;			public System.Int32							Generate_Basic_RandomSeed(){ return Generate_Basic_RandomSeed_; }			// ランダムシード初期値
					public	System.Int32									Generate_Constant_GenerateCount_;	public System.Int32							Generate_Constant_GenerateCount(){ return Generate_Constant_GenerateCount_; }	// 全体の生成数
					public	System.Int32									Generate_Constant_GenerateTime_;	public System.Int32							Generate_Constant_GenerateTime(){ return Generate_Constant_GenerateTime_; }	// 全体の出現間隔
					/// <summary>
					/// Boolean settings match the Base overloads that turn a nonzero stored integer
					/// into true.
					/// </summary>
					public	System.Boolean									Generate_Constant_EndlessRepeat_;	public System.Boolean						Generate_Constant_EndlessRepeat(){ return Generate_Constant_EndlessRepeat_; }	// 終わりなくループするかどうか
					public	EffectSystem.GenerateShapeTypeConst				GenerateShape_Basic_GenerateShapeType_;		public EffectSystem.GenerateShapeTypeConst	GenerateShape_Basic_GenerateShapeType(){ return GenerateShape_Basic_GenerateShapeType_; }	// 発生形状
					public	System.Boolean									GenerateShape_Basic_Display_;				public System.Boolean						GenerateShape_Basic_Display(){ return GenerateShape_Basic_Display_; }		// 画面内のみ発生させる
					public	System.Boolean									GenerateShape_Basic_Normal_;				public System.Boolean						GenerateShape_Basic_Normal(){ return GenerateShape_Basic_Normal_; }		// ばらつき設定方法
					public	System.String									GenerateShape_Basic_ModelRelativePath_;		public System.String						GenerateShape_Basic_ModelRelativePath(){ return GenerateShape_Basic_ModelRelativePath_; }	// モデルの相対パス
					public	System.String									GenerateShape_Basic_ModelName_;				public System.String						GenerateShape_Basic_ModelName(){ return GenerateShape_Basic_ModelName_; }		// モデルデータ
					public	System.Single									GenerateShape_Area_Inside_;					public System.Single						GenerateShape_Area_Inside(){ return GenerateShape_Area_Inside_; }			// 内側
					/// <summary>
					/// Vector settings use vector3d, which the Base overload reads as four floats
					/// including W.
					/// </summary>
					public	MathUtil.vector3d								GenerateShape_Area_Outside_;				public MathUtil.vector3d					GenerateShape_Area_Outside(){ return GenerateShape_Area_Outside_; }		// 外側
					public	MathUtil.vector3d								GenerateShape_Area_Scale_;					public MathUtil.vector3d					GenerateShape_Area_Scale(){ return GenerateShape_Area_Scale_; }		// スケール
					public	System.Single									GenerateShape_HorizontalArea_StartAngle_;	public System.Single						GenerateShape_HorizontalArea_StartAngle(){ return GenerateShape_HorizontalArea_StartAngle_; }	// 水平開始角度
					public	System.Single									GenerateShape_HorizontalArea_EndAngle_;		public System.Single						GenerateShape_HorizontalArea_EndAngle(){ return GenerateShape_HorizontalArea_EndAngle_; }	// 水平終了角度
					public	System.Single									GenerateShape_VerticalArea_StartAngle_;		public System.Single						GenerateShape_VerticalArea_StartAngle(){ return GenerateShape_VerticalArea_StartAngle_; }	// 垂直開始角度
					public	System.Single									GenerateShape_VerticalArea_EndAngle_;		public System.Single						GenerateShape_VerticalArea_EndAngle(){ return GenerateShape_VerticalArea_EndAngle_; }	// 垂直終了角度
					public	MathUtil.vector3d								Translate_Value_Initial_;			public MathUtil.vector3d					Translate_Value_Initial(){ return Translate_Value_Initial_; }			// 初速値
					public	MathUtil.vector3d								Translate_Value_Range_;				public MathUtil.vector3d					Translate_Value_Range(){ return Translate_Value_Range_; }			// 初速ばらつき
					public	MathUtil.vector3d								Translate_Speed_Initial_;			public MathUtil.vector3d					Translate_Speed_Initial(){ return Translate_Speed_Initial_; }			// 加速値
					public	MathUtil.vector3d								Translate_Speed_Range_;				public MathUtil.vector3d					Translate_Speed_Range(){ return Translate_Speed_Range_; }			// 加速ばらつき
					public	MathUtil.vector3d								Translate_Gravity_Value_;			public MathUtil.vector3d					Translate_Gravity_Value(){ return Translate_Gravity_Value_; }			// 重力
					public	System.Single									Translate_Deceleration_Value_;		public System.Single						Translate_Deceleration_Value(){ return Translate_Deceleration_Value_; }	// 減速率
					public	System.Single									Translate_Noise_StartRate_;			public System.Single						Translate_Noise_StartRate(){ return Translate_Noise_StartRate_; }		// ノイズ動作割合
					public	System.Single									Translate_Noise_Scale_;				public System.Single						Translate_Noise_Scale(){ return Translate_Noise_Scale_; }			// ノイズ動作スケール
					public	System.Single									Translate_Noise_Frequency_;			public System.Single						Translate_Noise_Frequency(){ return Translate_Noise_Frequency_; }		// ノイズ動作周波数
					public	System.Single									Scale_Value_InitialX_;				public System.Single						Scale_Value_InitialX(){ return Scale_Value_InitialX_; }			// 初期「X」スケール値
					public	System.Single									Scale_Value_RangeX_;				public System.Single						Scale_Value_RangeX(){ return Scale_Value_RangeX_; }			// スケール値ばらつき「X」
					/// <summary>
					/// Color settings use color_rgba, which the Base overload reads as 16 bytes in
					/// R, G, B, A order.
					/// </summary>
					public	MathUtil.color_rgba								Color_Center_Value_;				public MathUtil.color_rgba					Color_Center_Value(){ return Color_Center_Value_; }			// カラー値
					public	MathUtil.color_rgba								Color_Center_Range_;				public MathUtil.color_rgba					Color_Center_Range(){ return Color_Center_Range_; }			// カラー値ばらつき
					public	System.Boolean									Color_Center_RandomChannelSync_;	public System.Boolean						Color_Center_RandomChannelSync(){ return Color_Center_RandomChannelSync_; }	// RGBAチャンネル同一チェック
					public	EffectSystem.BlendTypeConst						Blend_Basic_BlendType_;				public EffectSystem.BlendTypeConst			Blend_Basic_BlendType(){ return Blend_Basic_BlendType_; }			// ブレンドタイプ
					public	EffectSystem.BlendAlphaTypeConst				Blend_Basic_BlendAlphaType_;		public EffectSystem.BlendAlphaTypeConst		Blend_Basic_BlendAlphaType(){ return Blend_Basic_BlendAlphaType_; }		// アルファブレンドタイプ
					public	System.Single									Blend_Basic_Alpha_;					public System.Single						Blend_Basic_Alpha(){ return Blend_Basic_Alpha_; }				// 不透明度設定
					/// <summary>
					/// Unlike the scalar Blend_Basic_Alpha_ above, the Base overload for this curve
					/// type reads its keyframes away from the inline data, through the header's
					/// binary offset.
					/// </summary>
					public	EffectSystem.embedded.CurveFloat				Blend_Basic_Curve_;					public EffectSystem.embedded.CurveFloat		Blend_Basic_Curve(){ return Blend_Basic_Curve_; }				// 不透明度
					public	System.Boolean									Blend_Basic_AlphaTest_;				public System.Boolean						Blend_Basic_AlphaTest(){ return Blend_Basic_AlphaTest_; }			// アルファテストを有効にするかどうか
					public	EffectSystem.AlphaTestTypeConst					Blend_Basic_AlphaTestType_;			public EffectSystem.AlphaTestTypeConst		Blend_Basic_AlphaTestType(){ return Blend_Basic_AlphaTestType_; }		// アルファテスト比較方法
					public	System.Single									Blend_Basic_AlphaRef_;				public System.Single						Blend_Basic_AlphaRef(){ return Blend_Basic_AlphaRef_; }			// アルファテスト参照値
					public	System.Boolean									Material_DrawControl_DepthWrite_;		public System.Boolean					Material_DrawControl_DepthWrite(){ return Material_DrawControl_DepthWrite_; }	// マテリアルΖ値書き込み
					public	EffectSystem.DepthTestTypeConst					Material_DrawControl_DepthTestType_;	public EffectSystem.DepthTestTypeConst	Material_DrawControl_DepthTestType(){ return Material_DrawControl_DepthTestType_; }	// マテリアルΖ値比較方法
					public	System.Single									Material_DrawControl_FogEffect_;		public System.Single					Material_DrawControl_FogEffect(){ return Material_DrawControl_FogEffect_; }		// フォグの影響度
					public	System.String									Texture_Layer1_PictureRelativePath_;	public System.String					Texture_Layer1_PictureRelativePath(){ return Texture_Layer1_PictureRelativePath_; }	// 画像の相対パス
					public	System.String									Texture_Layer1_PictureName_;			public System.String					Texture_Layer1_PictureName(){ return Texture_Layer1_PictureName_; }		// 画像
					/// <summary>
					/// Each of these texture enum types has a Base overload that reads it as a
					/// 4-byte value.
					/// </summary>
					public	EffectSystem.TextureAddressTypeConst			Texture_Layer1_TextureAddressType_;		public EffectSystem.TextureAddressTypeConst		Texture_Layer1_TextureAddressType(){ return Texture_Layer1_TextureAddressType_; }	// アドレッシング方式
					public	EffectSystem.TextureFilterTypeConst				Texture_Layer1_TextureFilterType_;		public EffectSystem.TextureFilterTypeConst		Texture_Layer1_TextureFilterType(){ return Texture_Layer1_TextureFilterType_; }		// フィルタリング方式
					public	EffectSystem.TextureAnimationTypeConst			Texture_Layer1_TextureAnimationType_;	public EffectSystem.TextureAnimationTypeConst	Texture_Layer1_TextureAnimationType(){ return Texture_Layer1_TextureAnimationType_; }	// テクスチャアニメーション方式
					public	System.Int32									Texture_Layer1_AnimationSpeed_;			public System.Int32						Texture_Layer1_AnimationSpeed(){ return Texture_Layer1_AnimationSpeed_; }	// アニメーション速度
					public	EffectSystem.TextureCropAnimationTypeConst		Texture_Layer1_TextureCropAnimationType_;	public EffectSystem.TextureCropAnimationTypeConst	Texture_Layer1_TextureCropAnimationType(){ return Texture_Layer1_TextureCropAnimationType_; }	// 切り抜きアニメーション方式
					/// <summary>
					/// Its type matches the Base overload that reads a 12-byte inline record of
					/// repeat flag, count and offset.
					/// </summary>
					public	EffectSystem.embedded.Texture					Texture_Layer1_Pattern_;					public EffectSystem.embedded.Texture	Texture_Layer1_Pattern(){ return Texture_Layer1_Pattern_; }							// 切り抜きパターン
					/// <summary>
					/// The goal settings follow the same pattern as the generate-shape ones: shape
					/// type, model path and name, area and angles, plus the term and initial
					/// position.
					/// </summary>
					public	EffectSystem.FieldGoalShapeTypeConst			Goal_Basic_FieldGoalShapeType_;		public EffectSystem.FieldGoalShapeTypeConst	Goal_Basic_FieldGoalShapeType(){ return Goal_Basic_FieldGoalShapeType_; }		// ゴール形状
					public	System.String									Goal_Basic_ModelRelativePath_;		public System.String						Goal_Basic_ModelRelativePath(){ return Goal_Basic_ModelRelativePath_; }	// モデルの相対パス
					public	System.String									Goal_Basic_ModelName_;				public System.String						Goal_Basic_ModelName(){ return Goal_Basic_ModelName_; }		// モデルデータ
					public	System.Single									Goal_Area_Inside_;					public System.Single						Goal_Area_Inside(){ return Goal_Area_Inside_; }			// 内側
					public	MathUtil.vector3d								Goal_Area_Outside_;					public MathUtil.vector3d					Goal_Area_Outside(){ return Goal_Area_Outside_; }			// 外側
					public	MathUtil.vector3d								Goal_Area_Scale_;					public MathUtil.vector3d					Goal_Area_Scale(){ return Goal_Area_Scale_; }			// スケール
					public	System.Single									Goal_HorizontalArea_StartAngle_;	public System.Single						Goal_HorizontalArea_StartAngle(){ return Goal_HorizontalArea_StartAngle_; }	// 水平開始角度
					public	System.Single									Goal_HorizontalArea_EndAngle_;		public System.Single						Goal_HorizontalArea_EndAngle(){ return Goal_HorizontalArea_EndAngle_; }	// 水平終了角度
					public	System.Single									Goal_VerticalArea_StartAngle_;		public System.Single						Goal_VerticalArea_StartAngle(){ return Goal_VerticalArea_StartAngle_; }	// 垂直開始角度
					public	System.Single									Goal_VerticalArea_EndAngle_;		public System.Single						Goal_VerticalArea_EndAngle(){ return Goal_VerticalArea_EndAngle_; }	// 垂直終了角度
					public	System.Single									Goal_Term_Start_;					public System.Single						Goal_Term_Start(){ return Goal_Term_Start_; }				// ターム開始
					public	System.Single									Goal_Term_End_;						public System.Single						Goal_Term_End(){ return Goal_Term_End_; }				// ターム終了
					public	MathUtil.vector3d								Goal_Position_Initial_;				public MathUtil.vector3d					Goal_Position_Initial(){ return Goal_Position_Initial_; }		// 初期位置
				}
			}
		}
	}
}
