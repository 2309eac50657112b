using Xunit;
using static Fenvarex.EffectSystem;

namespace Fenvarex.Tests
{
	public class LoadTests
	{
		[Fact]
		public void LoadsWrittenFile()
		{
			var quad = new BmbWriter.Node(NodeTypeConst.NodeTypeConst_EmitterQuad)
			{
				["Basic_Meta_Name_"] = "quad", ["Generate_Constant_GenerateCount_"] = 7, ["Texture_Layer1_PictureName_"] = "spark",
				["Color_VertexLeftTop_Value_"] = new MathUtil.color_rgba(0.25f, 0.5f, 0.75f, 1f),
				["Texture_Layer1_Pattern_"] = new BmbWriter.Patterns(true, (0, 0f, 0f, 0.5f, 0.5f), (1, 0.5f, 0f, 1f, 0.5f)),
			};
			var particle = new BmbWriter.Node(NodeTypeConst.NodeTypeConst_EmitterParticle)
			{
				["Basic_Meta_Name_"] = "particle", ["Blend_Basic_Curve_"] = new[] { new BmbWriter.Key(0f, 1f), new BmbWriter.Key(1f, 3f) },
			};
			var gravity = new BmbWriter.Node(NodeTypeConst.NodeTypeConst_FieldGravity) { ["Basic_Meta_Name_"] = "gravity", ["Field_Magnitude_Initial_"] = 9.5f };
			var root = new BmbWriter.Node { ["Basic_Meta_Name_"] = "project",
				Children = { new BmbWriter.Node(NodeTypeConst.NodeTypeConst_ControlNull) { ["Basic_Meta_Name_"] = "null", Children = { quad, particle, gravity } } } };

			// rootLife, zSort and the texture table are all read back from the file header below.
			var res = fileformat.BinaryFormat.Initialize(BmbWriter.Write(root, textures: new[] { ("spark", "tex/spark.png") }, rootLife: 90, zSort: true));

			Assert.Equal("project", res.Basic_Meta_Name_);
			Assert.Equal(90, fileformat.BinaryFormat.RootLife(res));
			Assert.True(fileformat.BinaryFormat.IsZSort(res));
			Assert.Equal(1, fileformat.BinaryFormat.TextureCount(res));
			Assert.Equal("spark", fileformat.BinaryFormat.TextureNameFromIndex(res, 0));
			Assert.Equal("tex/spark.png", fileformat.BinaryFormat.TexturePathFromIndex(res, 0));
			// Only the quad and the particle count as emitters; the null and the gravity field do
			// not.
			Assert.Equal(2, fileformat.BinaryFormat.EmitterCount(res));

			// The root holds just the null node, and its three children keep the order they were
			// written in.
			var nul = Assert.IsType<Resources.Null>(Assert.Single(res.ChildArray()));
			Assert.Equal("null", nul.Basic_Meta_Name_);
			Assert.Equal(3, nul.ChildArray().Count);
			var q = Assert.IsType<Resources.Quad>(nul.ChildArray()[0]);
			Assert.Equal(("quad", 7, "spark"), (q.Basic_Meta_Name_, q.Generate_Constant_GenerateCount_, q.Texture_Layer1_PictureName_));
			Assert.Equal(NodeTypeConst.NodeTypeConst_EmitterQuad, q.Basic_Meta_NodeType_);
			Assert.Equal((0.25f, 0.5f, 0.75f, 1f), (q.Color_VertexLeftTop_Value_.R, q.Color_VertexLeftTop_Value_.G, q.Color_VertexLeftTop_Value_.B, q.Color_VertexLeftTop_Value_.A));
			Assert.Equal(2, q.Texture_Layer1_Pattern_.PatternCount());
			Assert.True(q.Texture_Layer1_Pattern_.IsRepeatPattern());
			var p = Assert.IsType<Resources.Particle>(nul.ChildArray()[1]);
			Assert.Equal("particle", p.Basic_Meta_Name_);
			Assert.Equal(2, p.Blend_Basic_Curve_.KeyframeCount());
			Assert.Equal(3f, p.Blend_Basic_Curve_.Value(1f));
			var g = Assert.IsType<Resources.Gravity>(nul.ChildArray()[2]);
			Assert.Equal(("gravity", 9.5f), (g.Basic_Meta_Name_, g.Field_Magnitude_Initial_));
		}
	}
}
