/*
 * Tests drawing through the effect system on a shared GPU fixture. Each test builds an effect file
 * in memory from emitter nodes, creates the effect and renders a few frames into a Size×Size
 * target. It then checks single pixels, usually the centre, where the particle sits at the origin,
 * and the top-left corner, which should keep the clear colour. Tests cover colour scaling and
 * offset, emitter kinds, blending, texture layers, z-sorting, fog and light state that persists
 * between draws.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Xunit;
using static Fenvarex.EffectSystem;

namespace Fenvarex.Tests
{
	[Collection("gpu")]
	public class DrawTests
	{
		const int Size = Scene.Size;	// the render target Scene.Render draws into
		readonly Gpu gpu;
		public DrawTests(Gpu gpu) { this.gpu = gpu; }

		/// a visible emitter of `type` whose one particle (for a stripe, a trail along Y) of size 2 and the colour sits at (0, 0, z)
		internal static BmbWriter.Node Emitter(NodeTypeConst type, MathUtil.color_rgba colour, float z = 0f)
		{
			// Sets the node up to be displayed, to live 100 frames and to be fully opaque,
			// generating one particle at (0, 0, z).
			var n = new BmbWriter.Node(type) { ["Basic_Meta_Display_"] = true, ["Basic_Basic_Life_"] = 100, ["Blend_Basic_Alpha_"] = 1f,
				["Generate_Constant_GenerateCount_"] = 1, ["Generate_Constant_GenerateTime_"] = 1, ["Generate_Constant_RepeatTime_"] = 1,
				["Translate_Value_Initial_"] = new MathUtil.vector3d(0, 0, z, 0) };
			var scale = new MathUtil.vector3d(2, 2, 2, 0);
			switch (type)
			{
				case NodeTypeConst.NodeTypeConst_EmitterQuad:
					foreach (var c in new[] { "LeftTop", "RightTop", "LeftBottom", "RightBottom" }) n[$"Color_Vertex{c}_Value_"] = colour;
					n["Scale_Value_Initial_"] = scale;
					n["Deformation_Size_Value_"] = new MathUtil.vector3d(1, 1, 0, 0);
					break;
				case NodeTypeConst.NodeTypeConst_EmitterStripe:   // one point a frame, rising from y=-3 at one unit a frame
					n["Color_VertexLeftTop_Value_"] = n["Color_VertexRightTop_Value_"] = colour;
					n["Scale_Value_Initial_"] = scale;
					// Six points over the six rendered frames make the stripe's trail.
					n["Generate_Constant_GenerateCount_"] = n["Generate_Constant_GenerateTime_"] = 6;
					n["Translate_Basic_TranslateType_"] = TranslateTypeConst.TranslateTypeConst_NewtonDynamics;
					n["Translate_Value_Initial_"] = new MathUtil.vector3d(0, -3, z, 0);
					n["Translate_Speed_Initial_"] = new MathUtil.vector3d(0, 1, 0, 0);
					break;
				case NodeTypeConst.NodeTypeConst_EmitterSimpleParticle:
					n["Color_Center_Value_"] = colour;
					// Simple particles take a scalar X scale rather than a vector.
					n["Scale_Value_InitialX_"] = 2f;
					break;
				default:
					n["Color_Center_Value_"] = colour;
					n["Scale_Value_Initial_"] = scale;
					break;
			}
			return n;
		}

		/// loads the file, updates a few frames and draws it into a render target cleared to `clear`; returns the pixels
		Color[] Render(Color clear, bool zSort, Hash textures, params BmbWriter.Node[] emitters) => Render(clear, zSort, textures, null, emitters);

		/// the same, with `control` called on the created effect (as a game controls it)
		Color[] Render(Color clear, bool zSort, Hash textures, Action<EffectSystem.Effect> control, BmbWriter.Node[] emitters)
		{
			var root = new BmbWriter.Node();
			root.Children.AddRange(emitters);
			// The file is written outside the GPU thread; setup, effect creation and rendering run
			// inside gpu.Run in that order, so control sees the new effect before the first frame.
			var bytes = BmbWriter.Write(root, zSort: zSort, version1_5: true);
			return gpu.Run(() =>
			{
				Scene.Setup(gpu.Device, textures);
				var effect = SystemImpl.instance().CreateEffect(fileformat.BinaryFormat.Initialize(bytes));
				control?.Invoke(effect);
				// Six frames are rendered from (0, 0, 10) looking at the origin, using a 45° field
				// of view with a near plane of 1 and a far plane of 100.
				return Scene.Render(gpu.Device, effect, 6, Matrix.CreateLookAt(new Vector3(0, 0, 10), Vector3.Zero, Vector3.Up),
					Matrix.CreatePerspectiveFieldOfView(MathHelper.PiOver4, 1, 1, 100), clear);
			});
		}

		/// <summary>
		/// Pixels are row-major, so this is row Size/2, column Size/2.
		/// </summary>
		static Color Centre(Color[] p) => p[Size / 2 * Size + Size / 2];
		static Color Corner(Color[] p) => p[0];

		static readonly MathUtil.color_rgba Orange = new MathUtil.color_rgba(1f, 0.5f, 0.25f, 1f);
		/// <summary>
		/// The orange colour converted to bytes: 0.5·255 = 127.5 rounds to 128, and 0.25·255 =
		/// 63.75 rounds to 64.
		/// </summary>
		static readonly Color OrangePixel = new Color(255, 128, 64, 255);

		[Fact]
		public void QuadColoursItsPixelsInTheFilesColour()
		{
			var px = Render(Color.Black, false, null, Emitter(NodeTypeConst.NodeTypeConst_EmitterQuad, Orange));

			Assert.Equal(OrangePixel, Centre(px));
			Assert.Equal(Color.Black, Corner(px));
		}

		[Fact]
		public void ColorScaleAndOffsetPositionSetOnTheEffectChangeItsPixels()
		{
			var quad = Emitter(NodeTypeConst.NodeTypeConst_EmitterQuad, Orange);
			var scaled = Render(Color.Black, false, null, e => e.SetColorScale(new MathUtil.color_rgba(0.5f, 0.5f, 0.5f, 1f)), new[] { quad });
			var moved = Render(Color.Black, false, null, e => e.SetOffsetPosition(new MathUtil.vector3d(3, 3, 0, 0)), new[] { quad });

			// Halving the colour: 255·0.5 gives 128, 0.25·0.5·255 = 31.9 gives 32, and alpha stays
			// at 255 because its scale is 1.
			Assert.Equal(new Color(128, 64, 32, 255), Centre(scaled));
			Assert.Equal(Color.Black, Centre(moved));
			Assert.Equal(OrangePixel, moved[4 * Size + 27]);	// (3, 3) at 10 units with a 45° view is 11.6 pixels up and right
		}

		[Fact]
		public void ParticleSimpleParticleAndStripePutTheirPixelsOnScreen()
		{
			foreach (var type in new[] { NodeTypeConst.NodeTypeConst_EmitterParticle, NodeTypeConst.NodeTypeConst_EmitterSimpleParticle, NodeTypeConst.NodeTypeConst_EmitterStripe })
			{
				var px = Render(Color.Black, false, null, Emitter(type, Orange));

				Assert.True(OrangePixel == Centre(px), $"{type}: {Centre(px)}");
				Assert.True(Color.Black == Corner(px), $"{type}: {Corner(px)}");
			}
		}

		[Fact]
		public void AdditiveAndAlphaBlendingMixWithTheBackgroundDifferently()
		{
			var background = new Color(0, 0, 200);
			Color Blended(BlendTypeConst blend)
			{
				var quad = Emitter(NodeTypeConst.NodeTypeConst_EmitterQuad, new MathUtil.color_rgba(1f, 0f, 0f, 1f));
				quad["Blend_Basic_BlendType_"] = blend;
				quad["Blend_Basic_Alpha_"] = 0.5f;
				return Centre(Render(background, false, null, quad));
			}

			var add = Blended(BlendTypeConst.BlendTypeConst_Add);        // src + dst
			var alpha = Blended(BlendTypeConst.BlendTypeConst_Semitrans); // src * a + dst * (1 - a)

			// Additive keeps full red over the untouched blue; alpha blending gives 0.5·255 = 128
			// red and 0.5·200 = 100 blue.
			Assert.Equal((255, 0, 200), (add.R, add.G, add.B));
			Assert.Equal((128, 0, 100), (alpha.R, alpha.G, alpha.B));
		}

		[Fact]
		public void TexturesRegisteredByNameAreSampledAndCombinedByTheDrawType()
		{
			var textures = new Hash();
			gpu.Run(() =>
			{
				foreach (var (name, c) in new[] { ("orange", OrangePixel), ("red", Color.Red), ("green", Color.Lime) })
				{
					var tex = new Texture2D(gpu.Device, 2, 2);
					tex.SetData(new[] { c, c, c, c });
					textures.Add(name, tex);
				}
			});
			BmbWriter.Node Textured(string layer1, string layer2, TextureDrawTypeConst drawType)
			{
				var quad = Emitter(NodeTypeConst.NodeTypeConst_EmitterQuad, new MathUtil.color_rgba(1f, 1f, 1f, 1f));
				quad["Texture_Layer1_PictureName_"] = layer1;
				quad["Texture_Layer2_PictureName_"] = layer2;
				quad["Texture_Basic_TextureDrawType_"] = drawType;
				for (int l = 1; l <= 2; ++l)	// a plain picture is a 1x1 crop (animation type Nothing means no texture)
				{
					quad[$"Texture_Layer{l}_TextureAnimationType_"] = TextureAnimationTypeConst.TextureAnimationTypeConst_Crop;
					quad[$"Texture_Layer{l}_AnimationSpeed_"] = 1;
				}
				return quad;
			}

			var one = Render(Color.Black, false, textures, Textured("orange", "", TextureDrawTypeConst.TextureDrawTypeConst_Basic));
			var two = Render(Color.Black, false, textures, Textured("red", "green", TextureDrawTypeConst.TextureDrawTypeConst_Add));   // layer1 + layer2

			Assert.Equal(OrangePixel, Centre(one));
			Assert.Equal(Color.Black, Corner(one));
			// Red plus lime gives (255, 255, 0), which is yellow.
			Assert.Equal(Color.Yellow, Centre(two));

			// the two-layer shader's vertex declaration is the one the quad's two-layer vertices are written in
			var info = new EffectSystem.VertexInfo();
			var policy = new EffectSystem.RenderDevicePolicy();
			policy.EnableVertexColor();
			policy.EnableTexture();
			policy.SetTextureDrawType(TextureDrawTypeConst.TextureDrawTypeConst_Add);
			policy.GetVertexInfo(info);
			// Build maps col with an add texture to the PCTT declaration, so the policy must
			// describe the same four elements.
			Assert.Equal(EffectSystem.GetDeclaration(EffectSystem.VertexDeclarationType.VertexDeclaration_PCTT).GetVertexElements(), info.Element());
			Assert.Equal(4, info.ElementNum());
		}

		[Fact]
		public void WholeEffectZSortDrawsTheNearerEmitterOnTop()
		{
			var near = Emitter(NodeTypeConst.NodeTypeConst_EmitterQuad, new MathUtil.color_rgba(0f, 1f, 0f, 1f), z: 2f);
			var far = Emitter(NodeTypeConst.NodeTypeConst_EmitterQuad, new MathUtil.color_rgba(1f, 0f, 0f, 1f), z: -2f);

			Assert.Equal(Color.Red, Centre(Render(Color.Black, false, null, near, far)));   // file order: far drawn last
			Assert.Equal(Color.Lime, Centre(Render(Color.Black, true, null, near, far)));
		}

		[Fact]
		public void FogMixesTheFogColourInByDistance()
		{
			var quad = Emitter(NodeTypeConst.NodeTypeConst_EmitterQuad, new MathUtil.color_rgba(1f, 1f, 1f, 1f));
			quad["Material_DrawControl_FogEffect_"] = 1f;
			var fog = new FogInfo { color_ = new MathUtil.color_rgba(1f, 0f, 0f, 1f), start_ = 0.1f, end_ = 0.4f, near_ = 1f, far_ = 1000f };
			// fog density 1: fully visible up to near + start·(far-near), fully fogged from far - (1-end)·(far-near)
			float clear = 1f + 0.1f * 999f, fogged = 1000f - 0.6f * 999f;
			var res = fileformat.BinaryFormat.Initialize(BmbWriter.Write(new BmbWriter.Node { Children = { quad } }, version1_5: true));
			gpu.Run(() =>
			{
				Scene.Setup(gpu.Device);
				var effect = SystemImpl.instance().CreateEffect(res);
				// Covers both clamped ends and the slope between them: at 50 the expected value is
				// 255, at 600 it is 0, and at 150 it is 255·(400.6−150)/299.7, about 213.
				foreach (var d in new[] { 50f, 150f, 300f, 600f })
				{
					var px = Centre(Scene.Render(gpu.Device, effect, 1, Matrix.CreateLookAt(new Vector3(0, 0, d), Vector3.Zero, Vector3.Up),
						Matrix.CreateOrthographic(8, 8, 1, 1000), Color.Black, fog));
					int own = (int)Math.Round(255 * MathHelper.Clamp((fogged - d) / (fogged - clear), 0f, 1f));
					// Red stays at 255 because the fog colour is red, while green and blue fade by
					// the expected amount, within one step of rounding.
					Assert.True(px.R == 255 && Math.Abs(px.G - own) <= 1 && Math.Abs(px.B - own) <= 1, $"{d}: {px}, {own}");
				}
			});
		}

		[Fact]
		public void AmbientLightSetByTheGameAfterANormalMappedDrawLeavesWhiteQuadsWhite()
		{
			var mapped = Emitter(NodeTypeConst.NodeTypeConst_EmitterQuad, new MathUtil.color_rgba(1f, 1f, 1f, 1f));
			mapped["Texture_Basic_TextureDrawType_"] = TextureDrawTypeConst.TextureDrawTypeConst_Normalmapping;
			// The normal-mapped draw runs first so that any state it leaves behind is present when
			// the game sets the 0.2 ambient colour.
			Render(Color.Black, false, null, mapped);
			gpu.Run(() => RenderStateManager.instance().SetAmbientLightColor(new Vector4(0.2f, 0.2f, 0.2f, 1f)));

			Assert.Equal(Color.White, Centre(Render(Color.Black, false, null, Emitter(NodeTypeConst.NodeTypeConst_EmitterQuad, new MathUtil.color_rgba(1f, 1f, 1f, 1f)))));
		}
	}
}
