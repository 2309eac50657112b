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
	[Collection("gpu")]
	public class ResourceTests
	{
		readonly Gpu gpu;
		public ResourceTests(Gpu gpu) { this.gpu = gpu; }

		static RefBmsln Bmsln(string name, byte[] bytes, GraphicsDevice device)
		{
			var bmsln = new RefBmsln(name);
			bmsln.Load(new MemoryStream(bytes));
			bmsln.Initialize(device);
			return bmsln;
		}

		[Fact]
		public void RegistryFindsRegisteredHandlesUntilUnregistered()
		{
			gpu.Run(() =>
			{
				var rm = ResourceManager.instance();
				Scene.Setup(gpu.Device);
				var texture = new Texture2D(gpu.Device, 1, 1);
				var model = new BmModel("m");
				// An empty effect, written only to get a bmsln handle to register.
				var bmsln = Bmsln("b", BmbWriter.Write(new BmbWriter.Node()), gpu.Device);
				rm.RegisterTexture("t", texture); rm.RegisterModel("m", model); rm.RegisterBmsln("b", bmsln);

				Assert.Same(texture, rm.TextureHandleFromName("t", null));
				Assert.Same(model, rm.ModelHandleFromName("m", null));
				// The model is also returned through the M3r lookup, as the same object.
				Assert.Same(model, rm.M3rImageFromName("m"));
				Assert.Same(bmsln, rm.BmslnHandleFromName("b"));
				// Each kind has its own table: a name registered as a model is not found as a
				// texture or bmsln.
				Assert.Null(rm.TextureHandleFromName("m", null));
				Assert.Null(rm.BmslnHandleFromName("m"));
				Assert.True(rm.IsRegisteredTexture("t") && rm.IsRegisteredModel("m") && rm.IsRegisteredBmsln("b"));

				rm.UnregisterTexture("t"); rm.UnregisterModel("m"); rm.UnregisterBmsln("b");
				Assert.False(rm.IsRegisteredTexture("t") || rm.IsRegisteredModel("m") || rm.IsRegisteredBmsln("b"));
				Assert.Null(rm.ModelHandleFromName("m", null));

				// Registered again so that each UnregisterAll call is seen clearing its table.
				rm.RegisterTexture("t", texture); rm.RegisterModel("m", model); rm.RegisterBmsln("b", bmsln);
				rm.UnregisterAllTexture(); rm.UnregisterAllModel(); rm.UnregisterAllBmsln();
				Assert.False(rm.IsRegisteredTexture("t") || rm.IsRegisteredModel("m") || rm.IsRegisteredBmsln("b"));
			});
		}

		[Fact]
		public void ReferenceNodeRunsTheRegisteredEffect()
		{
			// the referenced effect: one white quad at its origin (4 wide: scale 2); the referencing effect is placed at (4, 4)
			var white = new MathUtil.color_rgba(1, 1, 1, 1);
			var quad = Scene.Emitter(NodeTypeConst.NodeTypeConst_EmitterQuad, 1);
			quad["Scale_Value_Initial_"] = new MathUtil.vector3d(2, 2, 2, 1);
			quad["Deformation_Size_Value_"] = new MathUtil.vector3d(1, 1, 0, 0);
			foreach (var c in new[] { "LeftTop", "RightTop", "LeftBottom", "RightBottom" }) quad[$"Color_Vertex{c}_Value_"] = white;
			var referenced = BmbWriter.Write(new BmbWriter.Node { Children = { quad } });
			var reference = new BmbWriter.Node(NodeTypeConst.NodeTypeConst_ObjectReference) { ["Basic_Meta_Display_"] = true, ["Basic_Basic_ReferenceNodeName_"] = "spark" };
			// The file's bmsln table names "spark", the same name the reference node uses.
			var bytes = BmbWriter.Write(new BmbWriter.Node { Children = { reference } }, bmslns: new[] { ("spark", "spark.bmsln") });

			var px = gpu.Run(() =>
			{
				Scene.Setup(gpu.Device);
				// Registered under the name the reference looks up.
				ResourceManager.instance().RegisterBmsln("spark", Bmsln("spark", referenced, gpu.Device));
				var effect = SystemImpl.instance().CreateEffect(fileformat.BinaryFormat.Initialize(bytes));
				var at = Matrix.CreateTranslation(4, 4, 0);
				// Placing the referencing effect also moves what the reference draws, here to (4,
				// 4).
				effect.SetMatrix(ref at);
				return Scene.Render(gpu.Device, effect, 3, 8);
			});

			var lit = Enumerable.Range(0, px.Length).Where(i => px[i] == Color.White).Select(i => Scene.At(i, 8)).ToList();
			Assert.Equal(8 * 8, lit.Count);   // 4 units a side, 0.5 a pixel
			// The quad spans 2..6 on each axis, and pixel centres lie 0.25 inside those edges, so
			// the strict < 2 holds.
			Assert.All(lit, p => Assert.True(Math.Abs(p.X - 4) < 2 && Math.Abs(p.Y - 4) < 2, p.ToString()));
		}

		[Fact]
		public void HiddenReferenceDrawsNothingOfItsOwnUntilShown()
		{
			// a white quad at (-4, 0) and a hidden reference to an effect whose red particle sits at (4, 0)
			var quad = DrawTests.Emitter(NodeTypeConst.NodeTypeConst_EmitterQuad, new MathUtil.color_rgba(1, 1, 1, 1));
			// The DrawTests quad is 4 wide, so at extent 8 it covers 8 × 8 pixels.
			quad["Translate_Value_Initial_"] = new MathUtil.vector3d(-4, 0, 0, 0);
			var particle = DrawTests.Emitter(NodeTypeConst.NodeTypeConst_EmitterParticle, new MathUtil.color_rgba(1, 0, 0, 1));
			particle["Translate_Value_Initial_"] = new MathUtil.vector3d(4, 0, 0, 0);
			var other = BmbWriter.Write(new BmbWriter.Node { Children = { particle } });
			// Hidden: the reference itself draws nothing while this is false.
			var reference = new BmbWriter.Node(NodeTypeConst.NodeTypeConst_ObjectReference) { ["Basic_Meta_Display_"] = false, ["Basic_Basic_ReferenceNodeName_"] = "other" };
			var res = fileformat.BinaryFormat.Initialize(BmbWriter.Write(new BmbWriter.Node { Children = { quad, reference } }, bmslns: new[] { ("other", "other.bmb") }));

			var (hidden, shown) = gpu.Run(() =>
			{
				Scene.Setup(gpu.Device);
				ResourceManager.instance().RegisterBmsln("other", Bmsln("other", other, gpu.Device));
				var effect = SystemImpl.instance().CreateEffect(res);
				var before = Scene.Render(gpu.Device, effect, 3, 8);
				((Resources.Reference)res.ChildArray()[1]).Basic_Meta_Display_ = true;
				// A single further update is enough for the referenced particle to appear.
				return (before, Scene.Render(gpu.Device, effect, 1, 8));
			});

			foreach (var px in new[] { hidden, shown })
				Assert.Equal(8 * 8, px.Count(p => p == Color.White));
			Assert.DoesNotContain(Color.Red, hidden);
			var red = Enumerable.Range(0, shown.Length).Where(i => shown[i] == Color.Red).Select(i => Scene.At(i, 8)).ToList();
			Assert.NotEmpty(red);
			Assert.All(red, p => Assert.True(Math.Abs(p.X - 4) < 2 && Math.Abs(p.Y) < 2, p.ToString()));
		}

		[Fact]
		public void ReferenceToAnUnregisteredEffectDrawsNothing()
		{
			// No bmsln is ever registered under this name.
			var reference = new BmbWriter.Node(NodeTypeConst.NodeTypeConst_ObjectReference) { ["Basic_Meta_Display_"] = true, ["Basic_Basic_ReferenceNodeName_"] = "missing" };
			var bytes = BmbWriter.Write(new BmbWriter.Node { Children = { reference } });

			var px = gpu.Run(() =>
			{
				Scene.Setup(gpu.Device);
				return Scene.Render(gpu.Device, SystemImpl.instance().CreateEffect(fileformat.BinaryFormat.Initialize(bytes)), 3, 8);
			});

			// Every pixel stays the clear colour: the missing reference neither draws nor throws.
			Assert.All(px, p => Assert.Equal(Color.Black, p));
		}

		[Fact]
		public void FileTablesGiveModelTextureAndBmslnNamesAndPaths()
		{
			var res = fileformat.BinaryFormat.Initialize(BmbWriter.Write(new BmbWriter.Node(),
				models: new[] { ("m0", "models/m0.m3r"), ("m1", "models/m1.m3r") }, modelTextures: new[] { ("mt", "tex/mt.png") },
				bmslns: new[] { ("b0", "fx/b0.bmsln"), ("b1", "fx/b1.bmsln") }));

			// Index 1 gives the second entry: each table keeps the order it was given in.
			Assert.Equal(("m1", "models/m1.m3r"), (fileformat.BinaryFormat.ModelNameFromIndex(res, 1), fileformat.BinaryFormat.ModelPathFromIndex(res, 1)));
			Assert.Equal(("mt", "tex/mt.png"), (fileformat.BinaryFormat.ModelTextureNameFromIndex(res, 0), fileformat.BinaryFormat.ModelTexturePathFromIndex(res, 0)));
			Assert.Equal(("b1", "fx/b1.bmsln"), (fileformat.BinaryFormat.BmslnNameFromIndex(res, 1), fileformat.BinaryFormat.BmslnPathFromIndex(res, 1)));
			Assert.Equal((2, 1, 2), (fileformat.BinaryFormat.ModelCount(res), fileformat.BinaryFormat.ModelTextureCount(res), fileformat.BinaryFormat.BmslnCount(res)));
		}
	}
}
