using Microsoft.Xna.Framework;
using Xunit;
using static Fenvarex.EffectSystem;
namespace Fenvarex.Tests
{
	public partial class DrawTests
	{
		[Fact]
		public void ScratchHI()
		{
			foreach (var a in new[] { 1f, 0.5f, 0.25f })
			foreach (var b in new[] { BlendTypeConst.BlendTypeConst_Add, BlendTypeConst.BlendTypeConst_Non, BlendTypeConst.BlendTypeConst_SemiAdd })
			{
				var quad = Emitter(NodeTypeConst.NodeTypeConst_EmitterQuad, new MathUtil.color_rgba(1f, 0f, 0f, 1f));
				quad["Blend_Basic_BlendType_"] = b;
				quad["Blend_Basic_Alpha_"] = a;
				System.Console.WriteLine($"DBG2 {a} {b} {Centre(Render(new Color(0, 0, 200), false, null, quad))}");
			}
		}
	}
}
