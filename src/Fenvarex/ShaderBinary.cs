/*
 * Turns a shader variant name into a compiled MonoGame effect binary: Get strips the
 * underscore-separated flags, and Build turns them into GLSL vertex and pixel shader text. While
 * it does, each Uniforms object records which parameters its stage reads, and the static parameter
 * lists collect every parameter the effect exposes. Write then serialises the shader text,
 * attributes, samplers, parameters and one technique into MGFX bytes behind a hash header.
 * Finished binaries are cached by their reduced key, and the vertex declaration chosen for each
 * binary is remembered so that Declaration can return it later.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using Microsoft.Xna.Framework.Graphics;

namespace Fenvarex
{
	// 変種名（col_lgt_fog_texbasic_fx など）のフラグから GLSL を作り、MonoGame OpenGL エフェクト（MGFX 10）に組み立てる
	// パラメータは Shader が SetValue(float[]) で設定するので、すべて float の配列（要素 1 個につき 1 レジスタの .x）
	public static class ShaderBinary
	{
		/// <summary>
		/// Keyed by the flag string left after fx, sft and sftn are removed, so names differing
		/// only in those flags share one binary.
		/// </summary>
		static Dictionary<string, byte[]> cache_ = new Dictionary<string, byte[]>();
		/// <summary>
		/// The lookup compares array references, so Declaration only finds the exact array Get
		/// returned, never an equal copy.
		/// </summary>
		static Dictionary<byte[], EffectSystem.VertexDeclarationType> declaration_ = new Dictionary<byte[], EffectSystem.VertexDeclarationType>();
		/// <summary>
		/// Parameter names and their float counts for the effect being built, where a count of 0
		/// marks a texture; Build resets both lists, so they are only meaningful during one Build
		/// call.
		/// </summary>
		static List<string> param_names_;
		static List<int> param_counts_;

		// sft / sftn（ソフトパーティクル）は深度テクスチャが渡されないので、それを除いた同じ変種を使う
		public static byte[] Get([CallerMemberName] string name = null)
		{
			// For "col_lgt_fog_texbasic_fx" the flags are [col, lgt, fog, texbasic] and the key is
			// "col_lgt_fog_texbasic".
			List<string> flags = new List<string>(name.Split('_'));
			flags.RemoveAll(f => f == "fx" || f == "sft" || f == "sftn");
			string key = string.Join("_", flags);
			byte[] bin;
			if (!cache_.TryGetValue(key, out bin))
			{
				bin = Build(flags);
				cache_[key] = bin;
			}
			return bin;
		}

		// 1 ステージ分の uniform 配列（vs_uniforms_vec4 / ps_uniforms_vec4）
		class Uniforms
		{
			public string name_;
			public List<int> params_ = new List<int>();
			public List<int> offsets_ = new List<int>();
			public int size_ = 0;
			public Uniforms(string name) { name_ = name; }

			/// <summary>
			/// Adds the parameter to the effect-wide list on first use and gives it a slot in this
			/// stage's array on first use within the stage. The same parameter read twice reuses
			/// both slots. Example: V("OffsetPosition") first yields
			/// vec4(vs_uniforms_vec4[0].x,…[3].x), and a following M("WorldViewProjMatrix") takes
			/// registers 4 to 19.
			/// </summary>
			string Register(string param, int count)
			{
				int index = param_names_.IndexOf(param);
				if (index < 0)
				{
					index = param_names_.Count;
					param_names_.Add(param);
					param_counts_.Add(count);
				}
				// The stage slot stores the effect-wide parameter index, which Write emits as the
				// buffer's parameter reference.
				int at = params_.IndexOf(index);
				if (at < 0)
				{
					at = params_.Count;
					params_.Add(index);
					offsets_.Add(size_);
					size_ += count;
				}
				string[] e = new string[count];
				for (int i = 0; i < count; i++) e[i] = name_ + "[" + (offsets_[at] + i) + "].x";
				return (count == 16 ? "mat4(" : "vec4(") + string.Join(",", e) + ")";
			}
			public string V(string param) { return Register(param, 4); }
			// 行列は行優先 16 個（行ベクトル × 行列）なので、その順で mat4 に詰めると 列ベクトル用の行列になる
			public string M(string param) { return Register(param, 16); }
		}

		static byte[] Build(List<string> flags)
		{
			bool col = flags.Contains("col"), lgt = flags.Contains("lgt"), spc = flags.Contains("spc"), fog = flags.Contains("fog");
			// Only the first flag starting with "tex" counts; for example "texadd" leaves tex =
			// "add".
			string tex = flags.Find(f => f.StartsWith("tex"));
			tex = tex == null ? null : tex.Substring(3);
			bool nrm = lgt && tex == "normalmapping";											// 2 枚目 = 法線マップ（1 枚目と同じ UV）
			bool layer2 = tex == "alpha" || tex == "add" || tex == "sub" || tex == "reverse";	// 2 枚目を 2 組目の UV で合成
			// Fresh lists per variant, so parameter indices restart at 0 for each binary.
			param_names_ = new List<string>();
			param_counts_ = new List<int>();
			Uniforms vs = new Uniforms("vs_uniforms_vec4"), ps = new Uniforms("ps_uniforms_vec4");

			// 頂点シェーダ
			List<string[]> attrs = new List<string[]>();
			StringBuilder vb = new StringBuilder(), vm = new StringBuilder(), vary = new StringBuilder();
			// Each attribute records its name, usage and usage index for Write, and declares a
			// GLSL vec4 input.
			Action<string, VertexElementUsage, int> attr = (n, u, i) => { attrs.Add(new string[] { n, ((int)u).ToString(), i.ToString() }); vb.Append("attribute vec4 " + n + ";\n"); };
			attr("vs_v0", VertexElementUsage.Position, 0);
			vm.Append("vec4 p = vec4(vs_v0.xyz + " + vs.V("OffsetPosition") + ".xyz, 1.0);\n");
			vm.Append("gl_Position = " + vs.M("WorldViewProjMatrix") + " * p;\n");
			if (col) attr("vs_v1", VertexElementUsage.Color, 0);
			// v_col is always declared and set, so the pixel shader can start from it even without
			// vertex colours.
			vary.Append("varying vec4 v_col;\n");
			vm.Append("v_col = " + (col ? "vs_v1 * " : "") + vs.V("DiffuseColor") + " * " + vs.V("ColorScale") + ";\n");
			if (tex != null)
			{
				attr("vs_v2", VertexElementUsage.TextureCoordinate, 2);
				vary.Append("varying vec2 v_uv0;\n");
				vm.Append("v_uv0 = vs_v2.xy + " + vs.V("Texture0Scroll") + ".xy;\n");
			}
			if (layer2)
			{
				attr("vs_v3", VertexElementUsage.TextureCoordinate, 3);
				vary.Append("varying vec2 v_uv1;\n");
				vm.Append("v_uv1 = vs_v3.xy + " + vs.V("Texture1Scroll") + ".xy;\n");
			}
			// Lighting and fog both need view-space values, so the world-view matrix is registered
			// only when one of them is on.
			if (lgt || fog) vm.Append("mat4 wv = " + vs.M("WorldViewMatrix") + ";\n");
			if (lgt)
			{
				attr("vs_v4", VertexElementUsage.Normal, 0);
				vary.Append("varying vec3 v_n;\n");
				vm.Append("v_n = (wv * vec4(vs_v4.xyz, 0.0)).xyz;\n");
			}
			if (nrm)
			{
				attr("vs_v5", VertexElementUsage.Tangent, 0);
				attr("vs_v6", VertexElementUsage.Binormal, 0);
				vary.Append("varying vec3 v_t;\nvarying vec3 v_b;\n");
				vm.Append("v_t = (wv * vec4(vs_v5.xyz, 0.0)).xyz;\nv_b = (wv * vec4(vs_v6.xyz, 0.0)).xyz;\n");
			}
			if (fog)
			{
				// FogArea = (far/(far-near), -1/(far-near)) : 視点からの距離に対する見える割合（1 = 近い, 0 = 霧の色）
				vary.Append("varying float v_fog;\n");
				// A factor of 1 keeps the particle colour and 0 gives FogColor; the pixel shader
				// clamps it to that range.
				vm.Append("vec4 fa = " + vs.V("FogArea") + ";\nv_fog = fa.x - fa.y * (wv * p).z;\n");
			}
			// Applies posFixup to flip y and add the offset, and remaps depth so that z = 0
			// becomes -w and z = w stays w.
			vm.Append("gl_Position.y = gl_Position.y * posFixup.y;\ngl_Position.xy += posFixup.zw * gl_Position.ww;\ngl_Position.z = gl_Position.z * 2.0 - gl_Position.w;\n");

			// ピクセルシェーダ
			StringBuilder pb = new StringBuilder(), pm = new StringBuilder();
			List<string[]> samplers = new List<string[]>();
			pm.Append("vec4 c = v_col;\n");
			if (tex != null)
			{
				samplers.Add(new string[] { "BaseTexture_s", "0", "BaseTexture" });
				pm.Append("vec4 t0 = texture2D(BaseTexture_s, v_uv0);\n");
				if (layer2 || nrm)
				{
					samplers.Add(new string[] { "SubTexture_s", "1", "SubTexture" });
					// A normal map is read with the first UV set; the blend layers use the second
					// set.
					pm.Append("vec4 t1 = texture2D(SubTexture_s, " + (nrm ? "v_uv0" : "v_uv1") + ");\n");
				}
				switch (tex)
				{
					case "alpha":	pm.Append("c *= vec4(t0.rgb, t0.a * t1.a);\n"); break;			// 2 枚目のアルファで抜く
					case "add":		pm.Append("c *= vec4(t0.rgb + t1.rgb, t0.a);\n"); break;
					case "sub":		pm.Append("c *= vec4(max(t0.rgb - t1.rgb, 0.0), t0.a);\n"); break;
					case "reverse":	pm.Append("c *= vec4(t0.rgb, t0.a * (1.0 - t1.a));\n"); break;	// 2 枚目のアルファを反転して抜く
					default:		pm.Append("c *= t0;\n"); break;									// basic / normalmapping
				}
			}
			if (lgt)
			{
				// LightDir はビュー空間の光源へ向かう向き（光源なしなら 0 で環境光だけ）
				pm.Append("vec3 n = normalize(v_n);\n");
				if (nrm) pm.Append("vec3 m = t1.xyz * 2.0 - 1.0;\nn = normalize(m.x * v_t + m.y * v_b + m.z * v_n);\n");
				pm.Append("vec3 l = " + ps.V("LightDir") + ".xyz;\n");
				pm.Append("c.rgb *= " + ps.V("AmbientLightColor") + ".rgb + " + ps.V("LightColor") + ".rgb * max(dot(n, l), 0.0);\n");
				// Specular uses the half vector between the light and a view direction of (0, 0,
				// 1), and clamps the pow base to at least 0.0001.
				if (spc) pm.Append("vec4 s = " + ps.V("SpecularColorAndPow") + ";\nc.rgb += s.rgb * pow(max(dot(n, normalize(l + vec3(0.0, 0.0, 1.0))), 0.0001), s.a);\n");
			}
			if (fog) pm.Append("c.rgb = mix(" + ps.V("FogColor") + ".rgb, c.rgb, clamp(v_fog, 0.0, 1.0));\n");
			pm.Append("gl_FragColor = c;\n");
			foreach (string[] s in samplers) pb.Append("uniform sampler2D " + s[0] + ";\n");

			string vs_text = "uniform vec4 " + vs.name_ + "[" + vs.size_ + "];\nuniform vec4 posFixup;\n" + vb + vary + "void main()\n{\n" + vm + "}\n";
			// The pixel uniform array is declared only if a pixel-stage parameter was registered,
			// which happens only with lgt or fog.
			string ps_text = (ps.size_ > 0 ? "uniform vec4 " + ps.name_ + "[" + ps.size_ + "];\n" : "") + pb + vary + "void main()\n{\n" + pm + "}\n";
			// Samplers are added as parameters after all float parameters, so their parameter
			// index, stored in s[2], follows them; count 0 makes Write emit them as textures.
			foreach (string[] s in samplers) { s[2] = param_names_.Count.ToString(); param_names_.Add(s[0].Substring(0, s[0].Length - 2)); param_counts_.Add(0); }
			byte[] bin = Write(vs_text, ps_text, vs, ps, attrs, samplers);
			// Builds the enum member name from the flags, for example lgt, col and a basic texture
			// give "VertexDeclaration_PNCT", while col with an add texture gives
			// "VertexDeclaration_PCTT".
			declaration_[bin] = Enum.Parse<EffectSystem.VertexDeclarationType>("VertexDeclaration_" + (tex == "normalmapping" ? "Normalmapping" : "P" + (lgt ? "N" : "") + (col ? "C" : "") + (tex != null ? "T" : "") + (layer2 ? "T" : "")));
			return bin;
		}

		// 変種で描く頂点の頂点宣言（Shader.Load が使う。法線マップは描画側と同じ Normalmapping）
		public static VertexDeclaration Declaration(byte[] bin)
		{
			return EffectSystem.GetDeclaration(declaration_[bin]);
		}

		// MGFX 10 / OpenGL の形式で書き出す
		static byte[] Write(string vs_text, string ps_text, Uniforms vs, Uniforms ps, List<string[]> attrs, List<string[]> samplers)
		{
			MemoryStream body = new MemoryStream();
			BinaryWriter w = new BinaryWriter(body);
			List<Uniforms> buffers = new List<Uniforms> { vs };
			if (ps.size_ > 0) buffers.Add(ps);
			w.Write(buffers.Count);
			foreach (Uniforms u in buffers)
			{
				w.Write(u.name_);
				// Sizes and offsets are in bytes: each register is one vec4 of 16 bytes.
				w.Write((short)(u.size_ * 16));
				w.Write(u.params_.Count);
				for (int i = 0; i < u.params_.Count; i++) { w.Write(u.params_[i]); w.Write((ushort)(u.offsets_[i] * 16)); }
			}
			w.Write(2);
			// 頂点シェーダ
			w.Write(true); w.Write(vs_text.Length); w.Write(Encoding.ASCII.GetBytes(vs_text));
			w.Write((byte)0);
			// The vertex shader uses one constant buffer, buffer 0.
			w.Write((byte)1); w.Write((byte)0);
			w.Write((byte)attrs.Count);
			foreach (string[] a in attrs) { w.Write(a[0]); w.Write(byte.Parse(a[1])); w.Write(byte.Parse(a[2])); w.Write((short)0); }
			// ピクセルシェーダ
			w.Write(false); w.Write(ps_text.Length); w.Write(Encoding.ASCII.GetBytes(ps_text));
			w.Write((byte)samplers.Count);
			foreach (string[] s in samplers) { w.Write((byte)0); w.Write(byte.Parse(s[1])); w.Write(byte.Parse(s[1])); w.Write(false); w.Write(s[0]); w.Write(byte.Parse(s[2])); }
			// When present, the pixel constants are buffer 1, matching the order in which buffers
			// were written above.
			if (ps.size_ > 0) { w.Write((byte)1); w.Write((byte)1); } else w.Write((byte)0);
			w.Write((byte)0);
			// パラメータ（float の配列 / テクスチャ）
			w.Write(param_names_.Count);
			for (int i = 0; i < param_names_.Count; i++)
			{
				bool texture = param_counts_[i] == 0;
				w.Write((byte)(texture ? 3 : 0)); w.Write((byte)(texture ? 7 : 3)); w.Write(param_names_[i]); w.Write(""); w.Write(0);
				w.Write((byte)(texture ? 0 : 1)); w.Write((byte)(texture ? 0 : 1));
				w.Write(param_counts_[i]);
				// 既定値: 行列は単位行列、DiffuseColor / ColorScale は白、他は 0
				bool one = param_names_[i] == "DiffuseColor" || param_names_[i] == "ColorScale";
				for (int e = 0; e < param_counts_[i]; e++)
				{
					w.Write((byte)0); w.Write((byte)3); w.Write(""); w.Write(""); w.Write(0); w.Write((byte)1); w.Write((byte)1); w.Write(0); w.Write(0);
					// A 16-element matrix gets 1 at elements 0, 5, 10 and 15, its diagonal, so it
					// defaults to identity.
					w.Write(one || (param_counts_[i] == 16 && e % 5 == 0) ? 1f : 0f);
				}
				w.Write(0);
			}
			// テクニック ParticleRender / パス p0
			w.Write(1); w.Write("ParticleRender"); w.Write(0); w.Write(1);
			w.Write("p0"); w.Write(0); w.Write(0); w.Write(1); w.Write(false); w.Write(false); w.Write(false);
			w.Write(Encoding.ASCII.GetBytes("MGFX"));
			w.Flush();

			byte[] rest = body.ToArray();
			// Hashes every body byte with xor then multiply, and writes the result into the header
			// ahead of the body.
			int key = unchecked((int)2166136261);
			foreach (byte b in rest) key = unchecked((key ^ b) * 16777619);
			MemoryStream result = new MemoryStream();
			BinaryWriter h = new BinaryWriter(result);
			h.Write(Encoding.ASCII.GetBytes("MGFX")); h.Write((byte)10); h.Write((byte)0); h.Write(key);
			h.Write(rest);
			h.Flush();
			return result.ToArray();
		}
	}
}
