/*
 * Builds the bytes of a .bmb effect file from a tree of Node objects so tests can feed hand-made
 * effects to the loader. Write reserves a 128-byte header of 32 ints, then fills three areas: the
 * node tree, a UTF-16 string area padded to 16 bytes, and a binary area for arrays and single
 * ints. Header slots and node fields hold offsets into these areas instead of the data itself. One
 * Writer instance keeps the three streams and a table of strings already written for the whole
 * tree, so every offset refers to the same areas. Each node body follows a parsed layout: fields a
 * test did not set are written as zeros or defaults, and children are written recursively.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using NodeType = Fenvarex.EffectSystem.NodeTypeConst;

namespace Fenvarex.Tests
{
	/// Writes .bmb effect files in the layout fileformat.BinaryFormat.Initialize reads (little-endian).
	/// A test builds a tree of Nodes and sets only the fields it needs, by field name; every other field
	/// is 0 / empty (Basic_Meta_NodeType_ and Basic_Basic_EmitterType_ default to the node's type).
	/// Values: int/enum/bool for ":i"/":b", float for ":f", string for ":s", MathUtil.color_rgba /
	/// MathUtil.vector3d / float[4] for ":c"/":v", Key[] for curves (":F" float, ":V" vector, ":C" colour),
	/// Patterns for ":t" texture patterns. ":b1" is a one-byte bool, "+2" two pad bytes.
	/// A working emitter (and a Null that generates its children) needs Basic_Basic_Life_,
	/// Generate_Constant_GenerateCount_, Generate_Constant_GenerateTime_ and Generate_Constant_RepeatTime_
	/// of at least 1. rootLife 0 = the effect never expires by age; Node.Flag bit 0 = infinite node life.
	public static class BmbWriter
	{
		public class Node
		{
			/// <summary>
			/// Written as the first int of the node header. WriteNode also uses it to pick the
			/// children's layouts and to fill the NodeType and EmitterType defaults.
			/// </summary>
			public NodeType Type;
			/// <summary>
			/// Written as the low byte of the fourth header word, followed by three zero bytes.
			/// </summary>
			public byte Flag;
			/// <summary>
			/// Keys are full field names: the layout prefix, then the field, then "_", as in
			/// "Blend_Basic_Alpha_". WriteNode throws for any key its layout does not contain.
			/// </summary>
			public Dictionary<string, object> Values = new Dictionary<string, object>();
			/// <summary>
			/// The property is get-only, but collection initializers such as `Children = { ... }`
			/// still work because they call Add on the existing list.
			/// </summary>
			public List<Node> Children { get; } = new List<Node>();
			/// the root (project) node: its fields are EffectProject's
			public Node() { }
			public Node(NodeType type) { Type = type; }
			/// <summary>
			/// Lets tests set fields with `["..."] = value` initializers. Reading a field that was
			/// never set throws KeyNotFoundException, because the getter indexes the dictionary
			/// directly.
			/// </summary>
			public object this[string field] { get => Values[field]; set => Values[field] = value; }
		}
		/// curve key; Value: 1 float for ":F", 4 floats (x,y,z,w / r,g,b,a) for ":V"/":C"
		public class Key
		{
			public float Frame, SlopeL, SlopeR;
			public float[] Value;
			/// <summary>
			/// The same type and slopes are written for each of the three axis slots of a vector or
			/// colour key.
			/// </summary>
			public EffectSystem.KeyframeTypeConst Type = EffectSystem.KeyframeTypeConst.KeyframeTypeConst_Linear;
			/// <summary>
			/// For an ":F" curve only Value[0] is written. For ":V"/":C" Vec pads the array with
			/// zeros or cuts it to exactly 4 floats.
			/// </summary>
			public Key(float frame, params float[] value) { Frame = frame; Value = value; }
		}
		public class Patterns
		{
			public bool Repeat;
			/// <summary>
			/// In the binary area each entry becomes five 4-byte values: an int index followed by
			/// four floats, 20 bytes per entry.
			/// </summary>
			public (int Index, float Left, float Top, float Right, float Bottom)[] List;
			public Patterns(bool repeat, params (int, float, float, float, float)[] list) { Repeat = repeat; List = list; }
		}

		// body layouts in the order of each node class's Mapping (see src); "@X_" sets the name prefix
		const string Meta = "@Basic_Meta_ Name:s NodeColor:c Display:b NodeType:i OptimizeBit:i ";
		/// <summary>
		/// A value set for UserData is accepted by validation but ignored: the ":u" kind always
		/// writes two zero ints.
		/// </summary>
		const string EmitterBasic = "@Basic_Basic_ EmitterType:i ActiveStart:i ActiveStartRange:i Life:i LifeRange:i SortPriority:f ZSort:b UserData:u "
			+ "@Basic_ParentNodeInfluence_ TranslateParentNodeInfluenceType:i RotateParentNodeInfluenceType:i ScaleParentNodeInfluenceType:i AlphaParentNodeInfluenceType:i ParentAlphaRate:f ParentColorRate:f ";
		/// <summary>
		/// Declared static readonly, not const, because it calls Motion() and a const expression
		/// cannot contain a method call.
		/// </summary>
		static readonly string Generate = "@Generate_Basic_ GenerateType:i RandomSeedType:i RandomSeed:i @Generate_Constant_ GenerateCount:i GenerateTime:i EndlessRepeat:b RepeatTime:i Interval:i IntervalRange:i "
			+ "@Generate_Timing_ EndlessRepeat:b RepeatCount:i Timing:F @GenerateShape_Basic_ GenerateShapeType:i Display:b1 Normal:b1 +2 ModelRelativePath:s ModelName:s "
			+ "@GenerateShape_Area_ Inside:f Outside:v Slope:v Scale:v @GenerateShape_HorizontalArea_ StartAngle:f EndAngle:f @GenerateShape_VerticalArea_ StartAngle:f EndAngle:f " + Motion("Translate");
		const string Blend = "@Blend_Basic_ BlendType:i BlendAlphaType:i Alpha:f Range:f Curve:F AlphaTest:b AlphaTestType:i AlphaRef:f @Material_DrawControl_ Culling:b1 DepthWrite:b1 +2 DepthTestType:i FogEffect:f ";
		const string TexBasic = "@Texture_Basic_ TextureDrawType:i SpecularFactor:f SpecularColor:c ";
		const string Soft = "@Detail_Soft_ EnableSoft:b Threshold:f";
		/// <summary>
		/// Display and Enable are single bytes here and, with the "+2" pad, share one 4-byte word.
		/// FieldMeta0 instead has Enable as a full 4-byte bool and no AreaDisplay.
		/// </summary>
		const string FieldMeta = "@Basic_Meta_ Name:s NodeColor:c Display:b1 Enable:b1 +2 NodeType:i OptimizeBit:i @Basic_Basic_ FieldType:i AreaDisplay:b ";
		const string FieldMeta0 = "@Basic_Meta_ Name:s NodeColor:c Enable:b NodeType:i OptimizeBit:i @Basic_Basic_ FieldType:i ";
		const string FieldPos = "@Field_Position_ FieldPosType:i Initial:v Curve:V ";
		/// <summary>
		/// Motion("Rotate") yields fields such as Rotate_Basic_RotateType_, Rotate_Value_Initial_
		/// and Rotate_Speed_Curve_. `extra` is placed right after the type field and must end with
		/// a space, as "Square:b " does, or it merges with the next token.
		/// </summary>
		static string Motion(string x, string extra = "") => $"@{x}_Basic_ {x}Type:i {extra}@{x}_Value_ Initial:v Range:v Curve:V @{x}_Speed_ Initial:v Range:v Curve:V @{x}_Acceleration_ Initial:v Range:v ";
		/// <summary>
		/// Color("Center") gives Color_Center_Value_, Color_Center_Range_,
		/// Color_Center_RandomChannelSync_ and Color_Center_Curve_.
		/// </summary>
		static string Color(string x) => $"@Color_{x}_ Value:c Range:c RandomChannelSync:b Curve:C ";
		/// <summary>
		/// Layer(2) gives names such as Texture_Layer2_PictureName_. Its Pattern field is written
		/// with the ":t" kind.
		/// </summary>
		static string Layer(int n) => $"@Texture_Layer{n}_ PictureRelativePath:s PictureName:s TextureAddressType:i TextureFilterType:i TextureAnimationType:i AnimationSpeed:i TextureCropAnimationType:i CropRandom:b CropCount:i HScrollSpeed:f VScrollSpeed:f Pattern:t ";
		static string Deform(string x) => $"@Deformation_Vertex{x}_ Value:v Range:v ";

		/// <summary>
		/// The root node's layout. Write passes defaults for TotalLife, RootLife, AdvancedFrame,
		/// WholeZSort and Version1_5, so these match the header unless the root's own Values
		/// override them.
		/// </summary>
		static readonly (string Name, string Kind)[] Project = Parse("@Basic_Meta_ Name:s NodeColor:c Display:b PreviewOffset:v NodeType:i OptimizeBit:i TotalLife:i @Basic_Basic_ RootLife:i UserData:u AdvancedFrame:i WholeZSort:b Version1_5:b InterchangedBm2:b");
		/// <summary>
		/// Parsed once, when the type is initialised. WriteNode looks up every child here, so a
		/// child whose type has no entry throws KeyNotFoundException. Stripe drops ZSort through
		/// Replace, which relies on the exact text "ZSort:b ".
		/// </summary>
		static readonly Dictionary<NodeType, (string Name, string Kind)[]> Layouts = new Dictionary<NodeType, string>
		{
			[NodeType.NodeTypeConst_ControlNull] = Meta + "@Basic_Basic_ ActiveStart:i ActiveStartRange:i Life:i LifeRange:i ExpirationType:i @Basic_ParentNodeInfluence_ TranslateParentNodeInfluenceType:i RotateParentNodeInfluenceType:i ScaleParentNodeInfluenceType:i ParentAlphaRate:f ParentColorRate:f "
				+ Generate + Motion("Rotate") + Motion("Scale", "Square:b ") + "@Color_Basic_ ColorType:i " + Color("Center") + "@Blend_Basic_ BlendAlphaType:i Alpha:f Range:f Curve:F AlphaRef:f",
			[NodeType.NodeTypeConst_EmitterQuad] = Meta + EmitterBasic + Generate + Motion("Rotate") + Motion("Scale", "Square:b ") + "@Color_Basic_ ColorType:i Flat:b " + Color("VertexLeftTop") + Color("VertexRightTop") + Color("VertexLeftBottom") + Color("VertexRightBottom")
				+ Blend + TexBasic + Layer(1) + Layer(2) + "@Deformation_Basic_ TransformType:i CenterPosition:v @Deformation_Size_ Value:v Curve:V " + Deform("LeftTop") + Deform("RightTop") + Deform("LeftBottom") + Deform("RightBottom")
				+ "@Detail_Basic_ QuadType:i FacingType:i " + Soft,
			[NodeType.NodeTypeConst_EmitterParticle] = Meta + EmitterBasic + Generate + Motion("Rotate") + Motion("Scale", "Square:b ") + "@Color_Basic_ ColorType:i " + Color("Center") + Blend + TexBasic + Layer(1) + Layer(2) + Soft,
			[NodeType.NodeTypeConst_EmitterSimpleParticle] = Meta + EmitterBasic + Generate + "@Scale_Basic_ ScaleType:i @Scale_Value_ InitialX:f RangeX:f CurveX:F @Scale_Speed_ InitialX:f RangeX:f CurveX:F @Scale_Acceleration_ InitialX:f RangeX:f "
				+ "@Color_Basic_ ColorType:i " + Color("Center") + Blend + "@Texture_Layer1_ PictureRelativePath:s PictureName:s TextureFilterType:i " + Soft,
			[NodeType.NodeTypeConst_EmitterStripe] = Meta + EmitterBasic.Replace("ZSort:b ", "") + Generate + Motion("Rotate") + Motion("Scale") + "@Color_Basic_ ColorType:i Flat:b1 RandomSync:b1 +2 " + Color("VertexLeftTop") + Color("VertexRightTop")
				+ Blend + TexBasic + Layer(1) + Layer(2) + "@Deformation_Vertex_ Value:f @Detail_Basic_ StripeType:i FacingType:i " + Soft,
			[NodeType.NodeTypeConst_EmitterModel] = Meta + EmitterBasic + Generate + Motion("Rotate") + Motion("Scale", "Square:b ") + "@Color_Basic_ ColorType:i " + Color("Center") + Blend
				+ "Lighting:b @Texture_Basic_ SpecularFactor:f SpecularColor:c @Model_Basic_ ModelRelativePath:s ModelName:s @Model_TextureLayer1_ HScrollSpeed:f VScrollSpeed:f TextureAddressType:i TextureFilterType:i @Detail_Basic_ ModelType:i FacingType:i " + Soft,
			[NodeType.NodeTypeConst_ObjectReference] = Meta + "@Basic_Basic_ ObjectType:i ReferenceNodeRelativePath:s ReferenceNodeName:s",
			[NodeType.NodeTypeConst_FieldGravity] = FieldMeta0 + "@Field_Magnitude_ FieldMagnitudeType:i Initial:f Curve:F @Field_Direction_ FieldDirectionType:i Initial:v Curve:V",
			[NodeType.NodeTypeConst_FieldWind] = FieldMeta + FieldPos + "@Field_Magnitude_ FieldMagnitudeType:i ScaleInfluence:b Initial:f Curve:F @Field_Area_ FieldAreaType:i Initial3d:v Curve3d:V @Field_Direction_ FieldDirectionType:i Initial:v Range:v Curve:V @Field_Option_ Noise:f",
			[NodeType.NodeTypeConst_FieldVortex] = FieldMeta + FieldPos + "@Field_Axis_ FieldAxisType:i Initial:v Curve:V @Field_Magnitude_ FieldMagnitudeType:i ScaleInfluence:b1 CentripetalForce:b1 +2 Initial:f Curve:F Damp:f @Field_Area_ FieldAreaType:i Initial:f Curve:F @Field_Option_ Noise:f",
			[NodeType.NodeTypeConst_FieldRadialpower] = FieldMeta + "@Field_Magnitude_ FieldMagnitudeType:i Initial:f Curve:F Damp:f @Field_Area_ FieldAreaType:i Initial:f Curve:F @Field_CenterPosition_ FieldPositionType:i Initial:v Curve:V @Field_Influence_ FieldInfluenceType:i",
			[NodeType.NodeTypeConst_FieldDeceleration] = FieldMeta0 + "@Field_Magnitude_ FieldMagnitudeType:i Initial:f Curve:F",
			[NodeType.NodeTypeConst_FieldCollision] = FieldMeta0 + "AreaDisplay:b @Field_Basic_ FieldCollisionShapeType:i FieldPlaneType:i FieldPlaneShapeType:i FieldJudgeType:i @Field_Size_ FieldCollisionSizeType:i Initial:v Curve:V "
				+ FieldPos + "@Field_Slope_ FieldCollisionSlopeType:i Initial:v Curve:V @Field_Judge_ Reflection:v",
			[NodeType.NodeTypeConst_FieldGoal] = FieldMeta + "@Field_Basic_ FieldGoalShapeType:i ModelRelativePath:s ModelName:s @Field_Area_ Inside:f Outside:v Slope:v Scale:v @Field_HorizontalArea_ StartAngle:f EndAngle:f @Field_VerticalArea_ StartAngle:f EndAngle:f @Field_Term_ Start:f End:f " + FieldPos,
		}.ToDictionary(p => p.Key, p => Parse(p.Value));

		/// <summary>
		/// Turns a layout string into (field name, kind) pairs. The prefix carries over until the
		/// next "@" token, so bare tokens join whatever group came before them. For example,
		/// "Lighting:b" in the model layout becomes Material_DrawControl_Lighting_, and
		/// "AreaDisplay:b" in the collision layout becomes Basic_Basic_AreaDisplay_.
		/// </summary>
		static (string, string)[] Parse(string layout)
		{
			string prefix = "";
			var fields = new List<(string, string)>();
			foreach (var t in layout.Split(' ', StringSplitOptions.RemoveEmptyEntries))
			{
				// "@Blend_Basic_" sets the prefix "Blend_Basic_". "+2" adds a nameless entry of
				// kind "2", which writes two zero bytes. "Alpha:f" becomes ("Blend_Basic_Alpha_",
				// "f").
				if (t[0] == '@') prefix = t.Substring(1);
				else if (t[0] == '+') fields.Add((null, t.Substring(1)));
				else fields.Add((prefix + t.Split(':')[0] + "_", t.Split(':')[1]));
			}
			return fields.ToArray();
		}

		/// textures etc.: the file's (name, path) tables that TextureNameFromIndex/TexturePathFromIndex etc. read
		public static byte[] Write(Node root, (string Name, string Path)[] textures = null, (string Name, string Path)[] models = null,
			(string Name, string Path)[] modelTextures = null, (string Name, string Path)[] bmslns = null,
			int rootLife = 0, int totalLifetime = 0, int advancedFrame = 0, bool zSort = false, bool version1_5 = false)
		{
			// Binary-area offsets can be taken as soon as something is appended there. The start
			// offsets of the string and binary areas are known only after the node area is
			// complete, so the header is filled in an int array and copied into place last.
			var w = new Writer();
			var header = new int[32];
			// The node area starts at byte 128, right after this 32-int header.
			header[0] = 0x424D4249; header[1] = 55; header[2] = 1; header[3] = 128;   // sign, version, data_flag_ byte: little-endian, node offset
			var tables = new[] { textures, models, modelTextures, bmslns };
			// Each of the four tables uses four header slots: its count at 4+4i, the offset of an
			// int array of path-string offsets at 5+4i, and the offset of the matching name-string
			// offsets at 6+4i. For example, models (i=1) fill slots 8, 9 and 10. Slot 7+4i stays
			// 0.
			for (int i = 0; i < 4; i++)
			{
				// A null table becomes empty. Its count is 0, and both offsets point at the
				// current end of the binary area without writing anything there.
				var t = tables[i] ?? new (string, string)[0];
				header[4 + i * 4] = t.Length;
				header[5 + i * 4] = w.Bin(t.Select(e => (object)w.Str(e.Path)).ToArray());
				header[6 + i * 4] = w.Bin(t.Select(e => (object)w.Str(e.Name)).ToArray());
			}
			// Counts emitter nodes anywhere below the root, not the root itself.
			header[20] = root.Children.Sum(CountEmitters);
			// These slots hold binary-area offsets of one-int blocks that contain the values, not
			// the values themselves. zSort and version1_5 are stored as 0 or 1.
			header[25] = w.Bin(advancedFrame); header[26] = w.Bin(totalLifetime); header[27] = w.Bin(zSort ? 1 : 0);
			header[28] = w.Bin(version1_5 ? 1 : 0); header[29] = w.Bin(rootLife);
			// Defaults apply only to keys the root's Values lack. A test that sets
			// Basic_Basic_RootLife_ on the root changes the node body, but the header slot still
			// holds rootLife.
			w.WriteNode(root, Project, new Dictionary<string, object> { ["Basic_Meta_TotalLife_"] = totalLifetime, ["Basic_Basic_RootLife_"] = rootLife,
				["Basic_Basic_AdvancedFrame_"] = advancedFrame, ["Basic_Basic_WholeZSort_"] = zSort, ["Basic_Basic_Version1_5_"] = version1_5 });
			var file = new MemoryStream();
			// Zero bytes keep the header's space. They are overwritten by the BlockCopy at the
			// end.
			file.Write(new byte[128]);
			w.Nodes.WriteTo(file);
			// Offsets returned by Str are relative to this position.
			header[30] = (int)file.Length;
			w.Strings.WriteTo(file);
			// Pads the file to a multiple of 16 before the binary area. For example, a length of
			// 301 gives (301+15)%16 = 12, so 3 bytes are added to reach 304; a length of 304 gets
			// none.
			file.Write(new byte[15 - (file.Length + 15) % 16]);
			// Offsets returned by Bin, including those already stored in the header and in node
			// bodies, are relative to this position.
			header[31] = (int)file.Length;
			w.Binary.WriteTo(file);
			var bytes = file.ToArray();
			Buffer.BlockCopy(header, 0, bytes, 0, 128);
			return bytes;
		}

		/// <summary>
		/// Counts nodes whose type falls between EmitterQuad and EmitterStripe in enum order,
		/// inclusive, plus the same count over all descendants.
		/// </summary>
		static int CountEmitters(Node n) =>
			(n.Type >= NodeType.NodeTypeConst_EmitterQuad && n.Type <= NodeType.NodeTypeConst_EmitterStripe ? 1 : 0) + n.Children.Sum(CountEmitters);

		class Writer
		{
			/// <summary>
			/// Nodes receives the node tree. Str appends to Strings and Bin appends to Binary, and
			/// their returned offsets are positions within those streams.
			/// </summary>
			public MemoryStream Nodes = new MemoryStream(), Strings = new MemoryStream(), Binary = new MemoryStream();
			/// <summary>
			/// Maps each string already written to its offset, so a repeated texture name or path
			/// is stored only once.
			/// </summary>
			readonly Dictionary<string, int> strings = new Dictionary<string, int>();

			/// <summary>
			/// Writes the empty string first, so null and "" always resolve to offset 0.
			/// </summary>
			public Writer() { Str(""); }

			/// <summary>
			/// Null is treated as "". Text is UTF-16LE plus a two-byte terminator. For example, ""
			/// uses bytes 0–1, so a following "ab" gets offset 2 and takes 6 bytes.
			/// </summary>
			public int Str(string s)
			{
				s ??= "";
				if (!strings.TryGetValue(s, out int offset))
				{
					strings[s] = offset = (int)Strings.Length;
					Strings.Write(Encoding.Unicode.GetBytes(s + "\0"));
				}
				return offset;
			}

			/// appends int/float values to the binary area and returns their offset there
			public int Bin(params object[] values)
			{
				// The offset is read before writing, so it is the start of the block. With no
				// values nothing is written and the current length is returned.
				int offset = (int)Binary.Length;
				foreach (var v in values) Put(Binary, v);
				return offset;
			}

			/// <summary>
			/// A float is written as its 4 IEEE bytes. Everything else goes through
			/// Convert.ToInt32, so enums become their numbers, bools become 1 or 0, and a double is
			/// rounded to an int rather than kept as a float.
			/// </summary>
			static void Put(Stream s, object v) =>
				s.Write(v is float f ? BitConverter.GetBytes(f) : BitConverter.GetBytes(Convert.ToInt32(v)));

			/// <summary>
			/// Always returns exactly 4 floats. For example, new float[] { 1, 2 } becomes { 1, 2,
			/// 0, 0 }. A null or any other type gives four zeros.
			/// </summary>
			static float[] Vec(object v) => v switch
			{
				MathUtil.color_rgba c => new[] { c.R, c.G, c.B, c.A },
				MathUtil.vector3d q => new[] { q.X, q.Y, q.Z, q.W },
				float[] a => a.Concat(new float[4]).Take(4).ToArray(),
				_ => new float[4],
			};

			/// <summary>
			/// The node header is six ints: type, byte size (patched at the end), child count, flag
			/// word and two zeros. The fields follow in layout order, then padding, then the
			/// children.
			/// </summary>
			public void WriteNode(Node n, (string Name, string Kind)[] layout, Dictionary<string, object> defaults = null)
			{
				// Catches misspelt field names and fields that belong to another node type before
				// any bytes are written.
				foreach (var k in n.Values.Keys)
					if (!layout.Any(f => f.Name == k)) throw new ArgumentException($"{n.Type} has no field {k}");
				var s = Nodes;
				long start = s.Position;
				Put(s, (int)n.Type); Put(s, 0); Put(s, n.Children.Count);
				s.Write(new byte[] { n.Flag, 0, 0, 0 }); Put(s, 0); Put(s, 0);
				foreach (var (name, kind) in layout)
				{
					object v = null;
					// A value is looked up in this order: the node's own Values, then the
					// defaults, and last, for the NodeType field only, the node's type.
					if (name != null && !n.Values.TryGetValue(name, out v) && !(defaults?.TryGetValue(name, out v) ?? false) && name == "Basic_Meta_NodeType_") v = n.Type;
					if (v == null && name == "Basic_Basic_EmitterType_") v = (int)n.Type - (int)NodeType.NodeTypeConst_EmitterQuad;	// the file's emitter type follows the node type
					switch (kind)
					{
						case "2": s.Write(new byte[2]); break;
						case "s": Put(s, Str((string)v)); break;
						// A float stored in an ":i" field is written as float bits, because Put
						// checks for float before converting to int.
						case "i": Put(s, v ?? 0); break;
						// Convert.ToSingle also accepts ints and doubles, so an ":f" field can be
						// set with 1 or 1.0.
						case "f": Put(s, Convert.ToSingle(v ?? 0f)); break;
						case "b": Put(s, Convert.ToBoolean(v ?? false) ? 1 : 0); break;
						// Single-byte fields come in pairs followed by a "+2" pad, so the next
						// field starts on a 4-byte boundary.
						case "b1": s.WriteByte(Convert.ToBoolean(v ?? false) ? (byte)1 : (byte)0); break;
						// A colour or vector is always 16 bytes: r,g,b,a or x,y,z,w.
						case "c": case "v": foreach (var x in Vec(v)) Put(s, x); break;
						case "u": Put(s, 0); Put(s, 0); break;
						case "t":
							var p = (Patterns)v ?? new Patterns(false);
							// Written as the repeat flag, the entry count, and the binary offset
							// of the entries. The offset is 0 when there are none.
							Put(s, p.Repeat ? 1 : 0); Put(s, p.List.Length);
							Put(s, p.List.Length == 0 ? 0 : Bin(p.List.SelectMany(e => new object[] { e.Index, e.Left, e.Top, e.Right, e.Bottom }).ToArray()));
							break;
						default:   // curves: F float, V vector3, C colour
							var keys = (Key[])v ?? new Key[0];
							// A curve is its key count plus the binary offset of its keys, or 0
							// when there are no keys. An ":F" key is 5 values (type, slopeL,
							// slopeR, value, frame), 20 bytes. A ":V"/":C" key repeats type and
							// both slopes three times, then 4 floats and the frame: 14 values, 56
							// bytes.
							Put(s, keys.Length);
							Put(s, keys.Length == 0 ? 0 : Bin(keys.SelectMany(k => kind == "F"
								? new object[] { k.Type, k.SlopeL, k.SlopeR, k.Value[0], k.Frame }
								: Enumerable.Repeat(new object[] { k.Type, k.SlopeL, k.SlopeR }, 3).SelectMany(e => e)
									.Concat(Vec(k.Value).Cast<object>()).Append(k.Frame)).ToArray()));
							break;
					}
				}
				// Padding is measured from the node's own start. For example, a 100-byte node gets
				// (100+15)%16 = 3, so 12 pad bytes bring it to 112.
				s.Write(new byte[15 - (s.Position - start + 15) % 16]);   // AlignFilePosition
				// Children get no defaults, so only the NodeType and EmitterType fallbacks apply
				// to them.
				foreach (var c in n.Children) WriteNode(c, Layouts[c.Type]);
				long end = s.Position;
				// The position is restored to the end, so later writes keep appending after the
				// node.
				s.Position = start + 4; Put(s, (int)(end - start)); s.Position = end;   // byte_size_: node with its children
			}
		}
	}
}
