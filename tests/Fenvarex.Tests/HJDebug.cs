using System;
using System.IO;
using System.Linq;
using Microsoft.Xna.Framework;
using Xunit;
using Fenvarex.Xna.Importer;
using static Fenvarex.EffectSystem;
namespace Fenvarex.Tests
{
	[Collection("gpu")]
	public class HJDebug
	{
		readonly Gpu gpu;
		public HJDebug(Gpu gpu) { this.gpu = gpu; }
		[Fact]
		public void Dump()
		{
			var tri = new[] { new Vector3(3, 3, 0), new Vector3(7, 3, 0), new Vector3(3, 7, 0) };
			var white = new MathUtil.color_rgba(1, 1, 1, 1);
			var quad = Scene.Emitter(NodeTypeConst.NodeTypeConst_EmitterQuad, 5);
			quad["GenerateShape_Basic_GenerateShapeType_"] = GenerateShapeTypeConst.GenerateShapeTypeConst_Model;
			quad["GenerateShape_Basic_ModelName_"] = "tri";
			quad["GenerateShape_Area_Scale_"] = new MathUtil.vector3d(1, 1, 1, 1);
			quad["Scale_Value_Initial_"] = new MathUtil.vector3d(0.1f, 0.1f, 0.1f, 1);
			quad["Deformation_Size_Value_"] = new MathUtil.vector3d(1, 1, 0, 0);
			foreach (var c in new[] { "LeftTop", "RightTop", "LeftBottom", "RightBottom" }) quad[$"Color_Vertex{c}_Value_"] = white;
			var bytes = BmbWriter.Write(new BmbWriter.Node { Children = { quad } }, models: new[] { ("tri", "tri.m3r") });
			var s = gpu.Run(() =>
			{
				var model = new BmModel("tri");
				model.Load(new MemoryStream(M3rWriter.Write(tri)));
				model.Initialize(gpu.Device);
				Scene.Setup(gpu.Device);
				ResourceManager.instance().RegisterModel("tri", model);
				Scene.Render(gpu.Device, SystemImpl.instance().CreateEffect(fileformat.BinaryFormat.Initialize(bytes)), 3, 8);
				var buf = VertexManager.instance().VertexBuffer();
				return string.Join("\n", Enumerable.Range(0, 30).Select(v => string.Join(" ", buf.Skip(v * 9).Take(9).Select(f => f.ToString("0.###")))));
			});
			throw new Exception(s);
		}
	}
}
