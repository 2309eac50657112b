// m3dg モデルライブラリ（作者の .m3r モデルライブラリ）の代用品。本物の形式はここに無いので、次の素朴な形式を読む。
// すべてリトルエンディアン:
//   int32 メッシュ数
//   メッシュごとに:
//     int32 頂点数（3 の倍数。頂点 3i, 3i+1, 3i+2 が三角形 i ＝ 面からの発生で使う三角形）
//     int32 インデックス数（3 の倍数。描画する三角形リスト、ふつうは 0 .. 頂点数-1）
//     頂点 × 頂点数: float32 x, y, z, nx, ny, nz, r, g, b, a, u, v（VertexType の並び、48 バイト）
//     uint16 インデックス × インデックス数
// 面からの発生（PositionMaker）はメッシュ 0 を使う。
using System.IO;
using Microsoft.Xna.Framework.Graphics;

namespace Fenvarex
{
	public class m3dg
	{
		public class fileformat
		{
			public class m3r
			{
				public class Header
				{
					public int mesh_count_;
				}
			}
		}

		public static class model
		{
			public static void Initialize(ref fileformat.m3r.Header header, byte[] image, GraphicsDevice device, EffectSystem.model.M3dgModelHandle handle)
			{
				BinaryReader reader = new BinaryReader(new MemoryStream(image));
				header = new fileformat.m3r.Header();
				header.mesh_count_ = reader.ReadInt32();
				handle.CreateList();
				for (int m = 0; m < header.mesh_count_; m++)
				{
					EffectSystem.model.M3dgModelHandle.VertexType[] vertex_array = new EffectSystem.model.M3dgModelHandle.VertexType[reader.ReadInt32()];
					ushort[] index_array = new ushort[reader.ReadInt32()];
					for (int i = 0; i < vertex_array.Length; i++)
					{
						EffectSystem.model.M3dgModelHandle.VertexType v;
						v.x = reader.ReadSingle(); v.y = reader.ReadSingle(); v.z = reader.ReadSingle();
						v.nx = reader.ReadSingle(); v.ny = reader.ReadSingle(); v.nz = reader.ReadSingle();
						v.r = reader.ReadSingle(); v.g = reader.ReadSingle(); v.b = reader.ReadSingle(); v.a = reader.ReadSingle();
						v.u = reader.ReadSingle(); v.v = reader.ReadSingle();
						vertex_array[i] = v;
					}
					for (int i = 0; i < index_array.Length; i++)
					{
						index_array[i] = reader.ReadUInt16();
					}
					handle.AddModelBuffer(new EffectSystem.model.M3dgModelHandle.ModelBuffer(vertex_array, index_array, device));
				}
			}

			// 呼び出し側（Drawing.Model.End）が設定したレンダーステート・ShaderInfo でシェーダを選び、全メッシュを描く
			public static void DrawDirect(fileformat.m3r.Header header, EffectSystem.ModelDrawInfo mdi, EffectSystem.DrawInfo draw_info, EffectSystem.ShaderInfo shader_info, EffectSystem.model.M3dgModelHandle handle)
			{
				if (!draw_info.OnSetShader(draw_info, shader_info))
				{
					EffectSystem.RenderStateManager rsm = EffectSystem.RenderStateManager.instance();
					rsm.DisableAllFuture();
					rsm.EnableVertexColor();
					if (shader_info.lighting_)
					{
						rsm.EnableLight();
					}
					rsm.SetWorldMatrix(shader_info.world_matrix_);
					rsm.SetTexture0Scroll(shader_info.texture_scroll_);
					rsm.SetDiffuseColor(mdi.diffuse_color_);
					rsm.SetColorScale(shader_info.color_scale_);
					rsm.SetOffsetPosition(shader_info.offset_position_);
					EffectSystem.FogInfo fog_info = draw_info.GetFogInfo();
					if (fog_info != null && shader_info.fog_influence_ != 0)
					{
						rsm.EnableFog();
						rsm.SetFogColor(fog_info.color_);
						rsm.SetFogArea(new MathUtil.vector3d(fog_info.start_, fog_info.end_, fog_info.near_, fog_info.far_));
						rsm.SetFogDensity(shader_info.fog_influence_);
					}
					rsm.Apply();
				}
				GraphicsDevice device = draw_info.Renderer().Device;
				for (int i = 0; i < header.mesh_count_; i++)
				{
					handle.GetModelBuffer(i).Draw(device);
				}
			}
		}
	}
}
