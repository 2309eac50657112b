using System;
using System.IO;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Xunit;
using Fenvarex.Xna.Importer;
using static Fenvarex.EffectSystem;

namespace Fenvarex.Tests
{
	/// Writes model files in the m3dg stand-in's layout (stubs/m3dg.cs): one mesh, vertex i = triangle i/3, indices 0..n-1.
	public static class M3rWriter
	{
		public static byte[] Write(params Vector3[] positions)
		{
			var s = new MemoryStream();
			var w = new BinaryWriter(s);
			// Mesh count 1, then vertex count and index count, which are equal because indices run
			// 0..n-1.
			w.Write(1); w.Write(positions.Length); w.Write(positions.Length);
			foreach (var p in positions)
				foreach (var f in new[] { p.X, p.Y, p.Z, 0f, 0f, 1f, 1f, 1f, 1f, 1f, 0f, 0f }) w.Write(f);
			// Indices are ushort, so a file holds at most 65536 vertices.
			for (int i = 0; i < positions.Length; i++) w.Write((ushort)i);
			return s.ToArray();
		}
	}

	/// The game's side of a frame: singletons set up, an effect updated and drawn into a render target seen from +z.
	public static class Scene
	{
		public const int Size = 32;

		/// returns the (textures, models, bmslns) hashes registered with ResourceManager
		public static Hash[] Setup(GraphicsDevice device, Hash textures = null)
		{
			SystemImpl.instance().Initialize();
			// The order is textures, models, bmslns, and the returned array keeps it.
			var hashes = new[] { textures ?? new Hash(), new Hash(), new Hash() };
			ResourceManager.instance().RegisterHash(hashes);
			var sv = new SequentialVertex();
			sv.Initialize(device, 1 << 20, 2);
			VertexManager.instance().RegisterManager(sv);
			RenderStateManager.instance().Initialize(new RenderStateInitializeInfo(device));
			return hashes;
		}

		/// updates `frames` frames, draws with an orthographic camera covering [-extent, extent]² and returns the pixels (row 0 = top)
		public static Color[] Render(GraphicsDevice device, EffectSystem.Effect effect, int frames, float extent) =>
			Render(device, effect, frames, Matrix.CreateLookAt(new Vector3(0, 0, 50), Vector3.Zero, Vector3.Up), Matrix.CreateOrthographic(extent * 2, extent * 2, 1, 100), Color.Black);

		/// updates `frames` frames and draws with the given camera (and fog) into a render target cleared to `clear`; returns the pixels
		public static Color[] Render(GraphicsDevice device, EffectSystem.Effect effect, int frames, Matrix view, Matrix proj, Color clear, FogInfo fog = null)
		{
			var inv = Matrix.Invert(view);
			var info = new DrawInfo(ref inv, ref view, ref proj);
			info.SetFogInfo(fog);
			var renderer = new RendererInfo();
			renderer.SetDevice(device);
			info.SetRenderer(renderer);
			// Disposed when Render returns, after its pixels have been copied out.
			using var target = new RenderTarget2D(device, Size, Size, false, SurfaceFormat.Color, DepthFormat.Depth24);
			device.SetRenderTarget(target);
			device.Clear(clear);
			// All updates run before MakeVertex and Draw, so only the final frame's state is
			// drawn.
			for (int i = 0; i < frames; i++) effect.Update(new UpdateInfo());
			effect.MakeVertex(info);
			effect.Draw(info);
			// The target is unbound before GetData reads it.
			device.SetRenderTarget(null);
			var pixels = new Color[Size * Size];
			target.GetData(pixels);
			return pixels;
		}

		/// a model file with the given triangles, loaded and initialised as a game does
		public static BmModel Model(GraphicsDevice device, string name, params Vector3[] positions)
		{
			var model = new BmModel(name);
			model.Load(new MemoryStream(M3rWriter.Write(positions)));
			model.Initialize(device);
			return model;
		}

		/// the world (x, y) at the centre of pixel i
		public static Vector2 At(int i, float extent) =>
			new Vector2(((i % Size) + 0.5f) / Size * 2 - 1, 1 - ((i / Size) + 0.5f) / Size * 2) * extent;

		/// a visible emitter that generates `count` particles once and keeps them for 100 frames
		public static BmbWriter.Node Emitter(NodeTypeConst type, int count) => new BmbWriter.Node(type)
		{
			["Basic_Meta_Display_"] = true, ["Basic_Basic_Life_"] = 100, ["Generate_Constant_GenerateCount_"] = count,
			["Generate_Constant_GenerateTime_"] = 1, ["Generate_Constant_RepeatTime_"] = 1,
			["Blend_Basic_Alpha_"] = 1f,
		};
	}

	[Collection("gpu")]
	public class ModelTests
	{
		readonly Gpu gpu;
		public ModelTests(Gpu gpu) { this.gpu = gpu; }

		// two triangles of areas 2 and 6
		static readonly Vector3[] TwoTriangles = { new(0, 0, 0), new(2, 0, 0), new(0, 2, 0), new(1, 1, 1), new(1, 4, 1), new(5, 1, 1) };

		[Fact]
		public void ModelFileLoadsVerticesIndicesAndTriangleAreaSums()
		{
			var buffer = gpu.Run(() => Scene.Model(gpu.Device, "m", TwoTriangles).GetModelBuffer(0));

			Assert.Equal(TwoTriangles.Length, buffer.GetVertexCount());
			Assert.Equal(Enumerable.Range(0, TwoTriangles.Length).Select(i => (ushort)i), buffer.GetIndexArray());
			Assert.Equal(TwoTriangles, buffer.GetVertexArray().Select(v => new Vector3(v.x, v.y, v.z)));
			// 2 + 6.
			Assert.Equal(8f, buffer.GetTriangleSize(), 4);
			// The running sum of the areas before each triangle: 0, then 2.
			Assert.Equal(new[] { 0f, 2f }, buffer.GetTriangleAdditionalSizeArray());
		}

		[Fact]
		public void ModelEmitterDrawsTheRegisteredModel()
		{
			// one triangle, drawn moved by (-4, -4): (-2, -2) (3, -2) (-2, 3); the view spans [-8, 8]²
			var tri = new[] { new Vector3(2, 2, 0), new Vector3(7, 2, 0), new Vector3(2, 7, 0) };
			var emitter = Scene.Emitter(NodeTypeConst.NodeTypeConst_EmitterModel, 1);
			emitter["Model_Basic_ModelName_"] = "tri";
			emitter["Scale_Value_Initial_"] = new MathUtil.vector3d(1, 1, 1, 1);
			emitter["Color_Center_Value_"] = new MathUtil.color_rgba(1, 0.5f, 0.25f, 1);
			emitter["Translate_Value_Initial_"] = new MathUtil.vector3d(-4, -4, 0, 0);
			emitter["Detail_Basic_ModelType_"] = ModelTypeConst.ModelTypeConst_Standard;
			var root = new BmbWriter.Node { Children = { emitter } };
			var bytes = BmbWriter.Write(root, models: new[] { ("tri", "tri.m3r") });

			var px = gpu.Run(() =>
			{
				Scene.Setup(gpu.Device);
				ResourceManager.instance().RegisterModel("tri", Scene.Model(gpu.Device, "tri", tri));
				return Scene.Render(gpu.Device, SystemImpl.instance().CreateEffect(fileformat.BinaryFormat.Initialize(bytes)), 3, 8);
			});

			// lit: the triangle in the emitter's colour (model vertices are white), to within half a pixel
			var lit = Enumerable.Range(0, px.Length).Where(i => px[i] != Color.Black).ToList();
			// The triangle's 12.5 units² at 0.25 units² a pixel is about 50 pixels, so 20 leaves
			// room for edges.
			Assert.True(lit.Count > 20);
			// The emitter colour times the white vertices: (1, 0.5, 0.25) → (255, 128, 64).
			Assert.All(lit, i => Assert.Equal(new Color(255, 128, 64, 255), px[i]));
			// The triangle's bounds x > -2, y > -2 and x + y < 1, each widened by half a pixel.
			Assert.All(lit.Select(i => Scene.At(i, 8)), p => Assert.True(p.X > -2.5f && p.Y > -2.5f && p.X + p.Y < 1.5f, p.ToString()));
		}

		[Fact]
		public void ModelGenerateShapePlacesParticlesOnTheModelsTriangles()
		{
			// two triangles far from the origin, in opposite quadrants; small quads generated with the model as the generate shape
			// (scaled by GenerateShape_Area_Scale 2: (3, 3) (7, 3) (3, 7) and (-3, -3) (-3, -7) (-7, -3))
			var tris = new[] { new Vector3(1.5f, 1.5f, 0), new Vector3(3.5f, 1.5f, 0), new Vector3(1.5f, 3.5f, 0), new Vector3(-1.5f, -1.5f, 0), new Vector3(-1.5f, -3.5f, 0), new Vector3(-3.5f, -1.5f, 0) };
			var white = new MathUtil.color_rgba(1, 1, 1, 1);
			var quad = Scene.Emitter(NodeTypeConst.NodeTypeConst_EmitterQuad, 40);
			quad["GenerateShape_Basic_GenerateShapeType_"] = GenerateShapeTypeConst.GenerateShapeTypeConst_Model;
			quad["GenerateShape_Basic_ModelName_"] = "tris";
			quad["GenerateShape_Area_Scale_"] = new MathUtil.vector3d(2, 2, 2, 1);
			quad["Scale_Value_Initial_"] = new MathUtil.vector3d(0.3f, 0.3f, 0.3f, 1);   // 0.6 wide: a pixel is 0.5
			quad["Deformation_Size_Value_"] = new MathUtil.vector3d(1, 1, 0, 0);
			foreach (var c in new[] { "LeftTop", "RightTop", "LeftBottom", "RightBottom" }) quad[$"Color_Vertex{c}_Value_"] = white;
			var bytes = BmbWriter.Write(new BmbWriter.Node { Children = { quad } }, models: new[] { ("tris", "tris.m3r") });

			var px = gpu.Run(() =>
			{
				Scene.Setup(gpu.Device);
				ResourceManager.instance().RegisterModel("tris", Scene.Model(gpu.Device, "tris", tris));
				return Scene.Render(gpu.Device, SystemImpl.instance().CreateEffect(fileformat.BinaryFormat.Initialize(bytes)), 3, 8);
			});

			// lit pixels lie within half a quad (0.3) of a triangle, and both triangles got particles
			var lit = Enumerable.Range(0, px.Length).Where(i => px[i] != Color.Black).Select(i => Scene.At(i, 8)).ToList();
			// Each bound is a scaled triangle's edge (|x|, |y| ≥ 3, |x + y| ≤ 10) widened by half
			// a quad plus a margin. Same-signed x and y keep each pixel in one of the two
			// quadrants.
			Assert.All(lit, p => Assert.True(Math.Abs(p.X) > 2.6f && Math.Abs(p.Y) > 2.6f && Math.Abs(p.X + p.Y) < 10.5f && p.X * p.Y > 0, p.ToString()));
			// Checks that particles landed on both triangles, not just one.
			Assert.Contains(lit, p => p.X > 0);
			Assert.Contains(lit, p => p.X < 0);
		}
	}
}
