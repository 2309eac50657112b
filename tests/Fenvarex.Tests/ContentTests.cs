/*
 * Wraps effect and model payloads in minimal XNB files and loads them through the game's
 * ContentManager, checking that the reader types turn them into usable objects. Each test instance
 * gets its own temporary directory as the content root and deletes it in Dispose.
 */
using System;
using System.IO;
using System.Text;
using Microsoft.Xna.Framework;
using Xunit;
using Fenvarex.Xna.Importer;
using static Fenvarex.EffectSystem;

namespace Fenvarex.Tests
{
	/// Effect and model files loaded through the game's ContentManager from .xnb files (payload: int32 length + the file).
	[Collection("gpu")]
	public class ContentTests : IDisposable
	{
		readonly Gpu gpu;
		readonly string dir = Directory.CreateTempSubdirectory("fenvarex").FullName;

		public ContentTests(Gpu gpu)
		{
			this.gpu = gpu;
			// Sets the content root through gpu.Run, so that Load calls inside the tests find
			// assets written to this instance's directory.
			gpu.Run(() => gpu.Game.Content.RootDirectory = dir);
		}

		public void Dispose() { Directory.Delete(dir, true); }

		void WriteXnb(string asset, Type reader, byte[] payload)
		{
			var s = new MemoryStream();
			var w = new BinaryWriter(s, Encoding.UTF8);
			// Writes "XNB", the platform byte 'd', format version 5 and flags 0, then a
			// placeholder for the file size that is patched at the end.
			w.Write(Encoding.ASCII.GetBytes("XNBd")); w.Write((byte)5); w.Write((byte)0); w.Write(0);
			// One type reader, named by the reader type's assembly-qualified name, with reader
			// version 0.
			w.Write7BitEncodedInt(1); w.Write(reader.AssemblyQualifiedName); w.Write(0);
			w.Write7BitEncodedInt(0);
			// Reader index 1 selects the first, and only, reader for the primary asset. The
			// payload is written as its int32 length followed by its bytes.
			w.Write7BitEncodedInt(1); w.Write(payload.Length); w.Write(payload);
			// The file size sits at offset 6, after the four magic bytes, the version byte and the
			// flags byte.
			s.Position = 6; w.Write((int)s.Length);
			File.WriteAllBytes(Path.Combine(dir, asset + ".xnb"), s.ToArray());
		}

		[Fact]
		public void EffectLoadsThroughContentManager()
		{
			var root = new BmbWriter.Node { ["Basic_Meta_Name_"] = "xnb project",
				Children = { new BmbWriter.Node(NodeTypeConst.NodeTypeConst_EmitterQuad) { ["Basic_Meta_Name_"] = "quad", ["Generate_Constant_GenerateCount_"] = 5 } } };
			WriteXnb("content_effect", typeof(BmbContentReader), BmbWriter.Write(root, rootLife: 42));

			var res = gpu.Run(() =>
			{
				var bmsln = gpu.Game.Content.Load<RefBmsln>("content_effect");
				bmsln.Initialize(gpu.Device);
				return bmsln.Image();
			});

			Assert.Equal("xnb project", res.Basic_Meta_Name_);
			// RootLife reads back the 42 passed as rootLife to Write.
			Assert.Equal(42, fileformat.BinaryFormat.RootLife(res));
			var quad = Assert.IsType<Resources.Quad>(Assert.Single(res.ChildArray()));
			Assert.Equal(("quad", 5), (quad.Basic_Meta_Name_, quad.Generate_Constant_GenerateCount_));
		}

		[Fact]
		public void ModelLoadsThroughContentManager()
		{
			var tri = new[] { new Vector3(0, 0, 0), new Vector3(3, 0, 0), new Vector3(0, 4, 0) };
			WriteXnb("content_model", typeof(M3RContentReader), M3rWriter.Write(tri));

			var buffer = gpu.Run(() =>
			{
				var model = gpu.Game.Content.Load<BmModel>("content_model");
				model.Initialize(gpu.Device);
				return model.GetModelBuffer(0);
			});

			Assert.Equal(tri, Array.ConvertAll(buffer.GetVertexArray(), v => new Vector3(v.x, v.y, v.z)));
			// The triangle has legs of 3 and 4 along X and Y, so its area is 3·4/2 = 6.
			Assert.Equal(6f, buffer.GetTriangleSize());
		}
	}
}
