/*
 * Lays out per-emitter vertex memory for an effect's primitives, draws it through per-type drawing
 * objects, sets a compiled effect's parameters and tracks render states.
 * PrimitiveRenderer.Initialize pairs each emitter with one drawing object and, in every context,
 * one VertexBuffer. BeginVertexBuffer sizes each slice from the root's current counts, allocates
 * one block through VertexManager and hands out consecutive slices, which GetVertexBuffer fills
 * before EndVertexBuffer and Draw. Shader looks effect parameters up by name once at Load and
 * writes them through shared scratch arrays before Bind. RenderStateManager is a lazily created
 * singleton that BeginRender resets to defaults and that reuses one state object per distinct
 * setting.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Graphics;

namespace Fenvarex
{
	// プリミティブデータの管理
	public partial class EffectSystem
	{
		// プリミティブデータのレンダラ
		public partial class PrimitiveRenderer
		{
			/// <summary>
			/// One emitter's slice of a context's vertex block: buffer_ is the slice start (-1
			/// while unassigned), pointer_ the next free position, and size_ the slice length the
			/// drawing object computes from the child and push counts.
			/// </summary>
			public class VertexBuffer
			{
				protected int buffer_;	// 頂点バッファの先頭
				protected int pointer_;	// 頂点バッファポインタ
				protected int child_count_;	// 子供の数
				protected int push_count_;	// プッシュ数
				protected int size_;	// サイズ
				protected EmitterTypeConst	emitter_type_;	// エミッターの種類
				protected fileformat.BinaryFormat.Base	emitter_res_buffer_ = null;
				/// <summary>
				/// Set by SetEmitterBuffer after construction; DecideSize, BufferSize,
				/// TotalBufferSize and NodeVertexInfo all dereference it, so it must be set before
				/// any of them runs.
				/// </summary>
				protected Drawing.Interface 		emitter_buffer_ = null;

		        public VertexBuffer(EmitterTypeConst emitter_type,fileformat.BinaryFormat.Base res)	//初期化
				{
					// -1 marks that no slice is assigned, which makes Buffer return -1 and makes
					// the unsorted Draw and the stripe pass skip this emitter.
					buffer_ = -1;	// 頂点バッファの先頭
					pointer_ = 0;	// 頂点バッファポインタ
					child_count_ = 0;	// 子供の数
					push_count_ = 0;	// プッシュ数
					size_ = 0;	// サイズ
					emitter_type_ = emitter_type;
					emitter_res_buffer_ = res;
				}

		        public void SetChildCount(int child_count) 
				{ 
					// New counts only change the slice length once DecideSize runs.
					child_count_ = child_count; 
				}
		        public void SetPushCount(int push_count) 
				{ 
					push_count_ = push_count; 
				}

		        public void DecideSize() 
				{
		            // Both counts must be set first; after Reset the counts are 0 and the size is
		            // whatever the drawing object returns for (0, 0).
		            size_ = BufferSize(child_count_,push_count_);
		        }

		        public void Asign(int buffer)
				{
					// Rewinds the bump pointer to the slice start, so space handed out earlier by
					// Buffer is reused; passing -1 leaves the slice unassigned.
					pointer_ = buffer_ = buffer;
				}

		        public int	ChildCount() 
				{ 
					return child_count_; 
				}
		        public int	PushCount() 
				{ 
					return push_count_; 
				}
		        public int	Size() 
				{ 
					return size_; 
				}

		        public EmitterTypeConst	 EmitterType() 
				{ 
					return emitter_type_; 
				}

		        public void	SetEmitterResource(fileformat.BinaryFormat.Base buffer) 
				{ 
					emitter_res_buffer_ = buffer; 
				}
		        public fileformat.BinaryFormat.Base	EmitterResource() 
				{ 
					return emitter_res_buffer_; 
				}
		        public void	SetEmitterBuffer(Drawing.Interface buffer) 
				{ 
					emitter_buffer_ = buffer; 
				}
		        public Drawing.Interface	EmitterBuffer() 
				{ 
					return emitter_buffer_; 
				}

		        public int	BufferSize(int child_count,int push_count) 
				{ 
					// Slice length for the given counts as the drawing object reports it;
					// TotalBufferSize is the figure Initialize sums into a context's
					// max_vertex_size_.
					return EmitterBuffer().VertexBufferSize(child_count,push_count); 
		        }
		        public int	TotalBufferSize(int child_count,int push_count) 
				{
					return EmitterBuffer().TotalVertexBufferSize(child_count,push_count); 
				}

		        public int	TopBuffer() 
				{ 
					return buffer_; 
				}

		        public int Buffer(int size) 
				{
		            // Bump allocation: returns the current position and advances it by size.
		            // Example: a slice at 1000 of size 300, asked for 120 then 180, returns 1000
		            // and 1120 and leaves pointer_ at 1300. Returns -1 when no slice is assigned
		            // or the slice is empty, and asserts when a request runs past the slice end.
		            if(buffer_ != -1 && size_ != 0) 
					{
		                MathUtil.ML_ASSERT(pointer_ <= buffer_ + size_);
		                int back = pointer_;
		                pointer_ += size;
		                MathUtil.ML_ASSERT(pointer_ <= buffer_ + size_);
		                return back;
		            } 
					else
					{
		                return -1;
					}
				}

		        public bool IsFully()
				{
					// True only when the sizes handed out add up exactly to the slice length; in
					// the example above it becomes true after the second call.
					return pointer_ - buffer_ == size_;
				}

		        /// <summary>
		        /// Lets the drawing object fill the vertex info with this emitter's current counts;
		        /// the renderer's NodeVertexInfo sets the buffer, ID, type and emitter count first.
		        /// </summary>
		        public void NodeVertexInfo(VertexInfo info) 
				{
					// 頂点情報を作る
		            emitter_buffer_.GetVertexInfo(info,child_count_,push_count_);
		        }
			}

			/// <summary>
			/// Per-context state: the list holds one VertexBuffer per emitter in emitter order,
			/// vtx_handle_ is the handle read back from the last allocation and passed into the
			/// next one, and max_vertex_size_ is the capacity sized from the root's counts at
			/// Initialize.
			/// </summary>
			public class VertexBufferContext
			{
				public List<VertexBuffer>	vertex_buffer_array_ = null;
				public int vtx_handle_ = 0;
				public int max_vertex_size_ = 0;
				public VertexMemoryInfo memory_info_ = new VertexMemoryInfo();	// 今回確保した頂点メモリ
			}

			/// <summary>
			/// Static scratch objects shared by every PrimitiveRenderer; each Draw pass refills
			/// them per emitter right before handing them to the drawing object's End.
			/// </summary>
			static protected VertexInfo				t_vertexinfo = new VertexInfo();	// 頂点情報　ノードから取得する情報
			static protected ShaderInfo t_shaderinfo = new ShaderInfo();	// シェーダ情報　ノードから取得する情報
			static protected VertexContext ctx = new VertexContext();	// 頂点バッファ情報

			protected SceneObjects.RootNodeBase	root_ = null;
			protected VertexBufferContext[]		vtx_buf_ctx_ = null;	// 頂点バッファ毎の情報
			protected int						vertex_buffer_array_size_ = 0;	// エミッタ数

			// エミッタ毎に描画オブジェクトを作り、頂点バッファ毎の管理情報を用意する
			// (root の子供数・プッシュ数には SetMaxParticleCount で最大数が積まれている)
			public bool Initialize(InitializeInfo info,int emitter_count,int vertex_buffer_count)
			{
				// Each context gets its own VertexBuffer per emitter, but all contexts share one
				// drawing object per emitter, initialized once with the vertex buffer count. An
				// unknown emitter type returns false, leaving the contexts filled only up to the
				// previous emitter.
				root_ = info.Root();
				vertex_buffer_array_size_ = emitter_count;
				vtx_buf_ctx_ = new VertexBufferContext[vertex_buffer_count];
				for(int i = 0;i < vertex_buffer_count;i++)
				{
					vtx_buf_ctx_[i] = new VertexBufferContext();
					vtx_buf_ctx_[i].vertex_buffer_array_ = new List<VertexBuffer>(emitter_count);
				}

				for(int i = 0;i < emitter_count;i++)
				{
					EmitterTypeConst type = root_.ResourceEmitterType(i);
					fileformat.BinaryFormat.Base res = root_.ResourceEmitter(i);
					Drawing.Interface drawing = CreateDrawing(type);
					if(drawing == null)
						return false;
					drawing.Initialize(info,res,root_.ChildCount(i),root_.PushCount(i),vertex_buffer_count);

					foreach(VertexBufferContext vtx_ctx in vtx_buf_ctx_)
					{
						VertexBuffer buffer = new VertexBuffer(type,res);
						buffer.SetEmitterBuffer(drawing);
						vtx_ctx.vertex_buffer_array_.Add(buffer);
						// Uses the counts the root holds at this point, which sets the capacity
						// later passed to VertexManager.Alloc.
						vtx_ctx.max_vertex_size_ += buffer.TotalBufferSize(root_.ChildCount(i),root_.PushCount(i));
					}
				}
				return true;
			}

			static Drawing.Interface CreateDrawing(EmitterTypeConst type)
			{
				// Maps each of the six emitter types to its drawing class; any other value asserts
				// and yields null, which Initialize reports as failure.
				switch(type)
				{
				case EmitterTypeConst.EmitterTypeConst_Quad:			return new Drawing.Quad();
				case EmitterTypeConst.EmitterTypeConst_Particle:		return new Drawing.Particle();
				case EmitterTypeConst.EmitterTypeConst_SimpleParticle:	return new Drawing.SimpleParticle();
				case EmitterTypeConst.EmitterTypeConst_MassParticle:	return new Drawing.MassParticle();
				case EmitterTypeConst.EmitterTypeConst_Model:			return new Drawing.Model();
				case EmitterTypeConst.EmitterTypeConst_Stripe:			return new Drawing.Stripe();
				default:
					MathUtil.ML_ASSERT(false);
					return null;
				}
			}

			// 作られた頂点を破棄する（次の頂点作成まで何も描かない）
			public void Reset(ResetInfo reset_info)
			{
				// Clears every context, not just one: zero counts and -1 starts make
				// GetVertexBuffer return -1 and the unsorted Draw skip every emitter until the
				// next BeginVertexBuffer.
				foreach(VertexBufferContext vtx_ctx in vtx_buf_ctx_)
				{
					foreach(VertexBuffer buffer in vtx_ctx.vertex_buffer_array_)
					{
						buffer.SetChildCount(0);
						buffer.SetPushCount(0);
						buffer.DecideSize();
						buffer.Asign(-1);
					}
				}
			}

			// 頂点作成開始　今回の子供数からエミッタ毎の頂点領域を決めて確保する
			public void BeginVertexBuffer(DrawInfo draw_info,int vertex_index)
			{
				VertexBufferContext vtx_ctx = vtx_buf_ctx_[vertex_index];

				// Sums the slice sizes from the root's current counts, which can be lower than
				// those Initialize used for the capacity.
				int total_size = 0;
				for(int i = 0;i < vertex_buffer_array_size_;i++)
				{
					VertexBuffer buffer = vtx_ctx.vertex_buffer_array_[i];
					buffer.SetChildCount(root_.ChildCount(i));
					buffer.SetPushCount(root_.PushCount(i));
					buffer.DecideSize();
					total_size += buffer.Size();
				}

				// Requests total_size against the max_vertex_size_ capacity with the previous
				// handle; the handle is read back after Alloc so the next call and Draw use the
				// current one.
				vtx_ctx.memory_info_.Set(total_size,vtx_ctx.max_vertex_size_,vtx_ctx.vtx_handle_);
				int head = VertexManager.instance().Alloc(vtx_ctx.memory_info_);	// 確保出来なかったら -1
				vtx_ctx.vtx_handle_ = vtx_ctx.memory_info_.Handle();
				VertexManager.instance().BeginMakeVertex(draw_info,vtx_ctx.memory_info_);

				// Hands out consecutive slices in emitter order. Example: head 1000 with sizes
				// 100, 0 and 50 gives starts 1000, 1100 and 1100. If the allocation failed, every
				// slice gets -1 and stays undrawable.
				foreach(VertexBuffer buffer in vtx_ctx.vertex_buffer_array_)
				{
					buffer.Asign(head);
					if(head != -1)
						head += buffer.Size();
				}
			}

			// 頂点作成終了
			public void EndVertexBuffer(DrawInfo draw_info,int vertex_index)
			{
				// Closes the vertex writing that BeginVertexBuffer opened for the same
				// vertex_index.
				VertexManager.instance().EndMakeVertex(draw_info,vtx_buf_ctx_[vertex_index].memory_info_);
			}

			// プリミティブの描画（Zソートなし）　エミッタの並び（優先度順）に描く
			public void Draw(DrawInfo draw_info,int vertex_index)
			{
				// Draws emitters in list order; an emitter with no children, no slice or a hidden
				// drawing object is skipped.
				VertexBufferContext vtx_ctx = vtx_buf_ctx_[vertex_index];

				ctx.SetHandle(vtx_ctx.vtx_handle_);	// ハンドル指定

				for(int emitter_index = 0;emitter_index < vertex_buffer_array_size_;emitter_index++)
				{
					VertexBuffer buffer = vtx_ctx.vertex_buffer_array_[emitter_index];
					Drawing.Interface emitter_buffer = buffer.EmitterBuffer();
					if(buffer.ChildCount() == 0
						|| buffer.TopBuffer() == -1
						|| emitter_buffer.Visibility() == false)
						continue;

					// The offset is relative to the first emitter's slice, which is the start of
					// the block: starts 1000 and 1100 give an offset of 100 for the second
					// emitter.
					ctx.SetOffset(buffer.TopBuffer() - vtx_ctx.vertex_buffer_array_[0].TopBuffer());	// オフセット指定
					fileformat.BinaryFormat.Base emitter_res = buffer.EmitterResource();

					// Begin comes before the shared info objects are filled; End then receives
					// them together with the slice start and the emitter's full counts.
					emitter_buffer.Begin(draw_info);

					NodeVertexInfo(emitter_index,t_vertexinfo,vertex_index);

					// シェーダー情報
					t_shaderinfo.Set(emitter_res.node_header,emitter_res,root_.ColorScale(),root_.OffsetPosition());

					// バッファ情報
					ctx.SetBuffer(buffer.TopBuffer(),buffer.TopBuffer());

					emitter_buffer.End(draw_info,t_shaderinfo,ctx,buffer.ChildCount(),buffer.PushCount());
				}
			}

			// エミッタの描画オブジェクト
			public Drawing.Interface EmitterBuffer(int emitter_index,int vertex_index)
			{
				// Returns the drawing object shared by all contexts for that emitter; only the
				// emitter index is asserted.
				MathUtil.ML_ASSERT(emitter_index < vertex_buffer_array_size_);
				return vtx_buf_ctx_[vertex_index].vertex_buffer_array_[emitter_index].EmitterBuffer();
			}

			// プリミティブの描画
			public void Draw(DrawInfo draw_info,int vertex_index,PrimZPList list) 
			{
				// Sorted entries are drawn first, then every stripe emitter with children, in
				// emitter order.
				VertexBufferContext vtx_ctx = vtx_buf_ctx_[vertex_index];

				ctx.SetHandle(vtx_ctx.vtx_handle_);	// ハンドル指定

				list.ResetPointer();	// リストの先頭を指す

				// リストからZソートに合わせて取り出して描く
				for(int i = 0;i < list.Count();i++) 
				{
					// Each entry names an emitter, the start of its vertex run inside that
					// emitter's slice and how many items to draw; entries with a run start of -1
					// or a hidden drawing object are skipped after the offset is set.
					PrimZInfo z_info = list.Next();
					int top_buffer = vtx_ctx.vertex_buffer_array_[0].TopBuffer();
					VertexBuffer buffer = vtx_ctx.vertex_buffer_array_[z_info.emitter_index_];
					ctx.SetOffset(z_info.vertex_buffer_ - top_buffer);	// オフセット指定
					fileformat.BinaryFormat.Base emitter_res = buffer.EmitterResource();
					Drawing.Interface emitter_buffer = buffer.EmitterBuffer();
					if(z_info.vertex_buffer_ == -1
						|| emitter_buffer.Visibility() == false)
						continue;


					emitter_buffer.Begin(draw_info);

					NodeVertexInfo(z_info.emitter_index_,t_vertexinfo,vertex_index);

					// シェーダー情報
					t_shaderinfo.Set(emitter_res.node_header,emitter_res,root_.ColorScale(),root_.OffsetPosition());

					// バッファ情報
					ctx.SetBuffer(buffer.TopBuffer(),z_info.vertex_buffer_);

					// The same draw_count_ is passed as both counts, and the buffer info pairs the
					// slice start with the entry's own run start.
					emitter_buffer.End(draw_info,t_shaderinfo,ctx,z_info.draw_count_,z_info.draw_count_);
				}

				// ストライプ
				{
					// Stripe emitters are drawn whole here with their full counts, the same way
					// the unsorted Draw draws every emitter.
					int top_buffer = vtx_ctx.vertex_buffer_array_[0].TopBuffer();

					// 通常描画エミッタ
					int emitter_index = 0;
					foreach(VertexBuffer vtxbuf in vtx_ctx.vertex_buffer_array_) 
					{ 
						VertexBuffer buffer = vtxbuf;
						if(buffer.ChildCount() != 0 && buffer.EmitterType() == EmitterTypeConst.EmitterTypeConst_Stripe) 
						{
							ctx.SetOffset(buffer.TopBuffer() - top_buffer);	// オフセット指定
							fileformat.BinaryFormat.Base emitter_res = buffer.EmitterResource();
							Drawing.Interface emitter_buffer = buffer.EmitterBuffer();

							if(buffer.TopBuffer() != -1
								&& emitter_buffer.Visibility())
							{
								emitter_buffer.Begin(draw_info);

								NodeVertexInfo(emitter_index,t_vertexinfo,vertex_index);

								// シェーダー情報
								t_shaderinfo.Set(emitter_res.node_header,emitter_res,root_.ColorScale(),root_.OffsetPosition());

								// バッファ情報
								ctx.SetBuffer(buffer.TopBuffer(),buffer.TopBuffer());

								emitter_buffer.End(draw_info,t_shaderinfo,ctx,buffer.ChildCount(),buffer.PushCount());
							}
				        }
						// Counts every entry, not only stripes, so the index stays equal to the
						// emitter position NodeVertexInfo expects.
						emitter_index++;
					}
				}
			}

			// ノードから頂点情報を取得
			public void NodeVertexInfo(int emitter_id,VertexInfo info,int vertex_index) 
			{
				// Fills the fields common to all emitter types, with the push count as the emitter
				// count, before the drawing object adds its own.
				VertexBuffer buffer = vtx_buf_ctx_[vertex_index].vertex_buffer_array_[emitter_id];
				info.SetBuffer(buffer.TopBuffer());
				info.SetEmitterID(emitter_id);
				info.SetEmitterType(buffer.EmitterType());
				info.SetEmitterCount(buffer.PushCount());
				buffer.NodeVertexInfo(info);
			}
			public int GetVertexBuffer(int emitter_index,int size,int vertex_index) 
			{
				// Hands out size units from that emitter's slice in the given context, or -1 when
				// it has no slice; see VertexBuffer.Buffer.
				MathUtil.ML_ASSERT(emitter_index < vertex_buffer_array_size_);
				return vtx_buf_ctx_[vertex_index].vertex_buffer_array_[emitter_index].Buffer(size);
			}
		}

		// シェーダクラス
		public class Shader : IDisposable
		{
			/// <summary>
			/// Static scratch storage shared by every Shader: matrices go through the 16-float
			/// array, vectors and colors through the 4-float array and sharedVector.
			/// </summary>
			static float[] t_array4 = new float[4];
			static float[] t_array16 = new float[16];
			static MathUtil.vector3d sharedVector = new MathUtil.vector3d();

			protected Microsoft.Xna.Framework.Graphics.VertexDeclaration vertex_decl_ = null;	// 実際の描画に使う頂点宣言
			protected Microsoft.Xna.Framework.Graphics.Effect effect_ = null;							// エフェクト

			EffectParameter[] matrix_param_ = new EffectParameter[(int)MatrixParamType.MatrixParamTypeConst_Max];			// 行列パラメータ
			EffectParameter[] vector_param_ = new EffectParameter[(int)VectorParamType.VectorParamTypeConst_Max];		// ベクトルパラメータ
			/// <summary>
			/// Indexed by the BM3_REGISTER_LayerNo values below.
			/// </summary>
			EffectParameter[] texture_param_ = new EffectParameter[3];	// テクスチャパラメータ

			public static int BM3_REGISTER_LayerNo_BaseTexture = 0;
			public static int BM3_REGISTER_LayerNo_SubTexture = 1;
			public static int BM3_REGISTER_LayerNo_DepthTexture = 2;


			public void Dispose()
			{
				// Needs Load to have run first, since effect_ is disposed without a null check.
				matrix_param_ = null;
				vector_param_ = null;
				texture_param_ = null;
				vertex_decl_ = null;

				effect_.Dispose();
				effect_ = null;
			}
			public Shader Load(Microsoft.Xna.Framework.Graphics.GraphicsDevice device,byte[] fx_binary)
			{
				// Parameters are looked up by name once; a name the effect lacks leaves a null
				// entry, which the setters report by returning false.
				effect_ = new Microsoft.Xna.Framework.Graphics.Effect(device, fx_binary);
				MathUtil.ML_ASSERT(effect_ != null);
				vertex_decl_ = ShaderBinary.Declaration(fx_binary);
				
				Microsoft.Xna.Framework.Graphics.EffectParameterCollection param_collect = effect_.Parameters;

				matrix_param_[(int)MatrixParamType.MatrixParamTypeConst_world_view_proj] 		= param_collect["WorldViewProjMatrix"];
				matrix_param_[(int)MatrixParamType.MatrixParamTypeConst_world_view]     		= param_collect["WorldViewMatrix"];
				matrix_param_[(int)MatrixParamType.MatrixParamTypeConst_world_view_proj_tex]	= param_collect["WorldViewProjTexMatrix"];
				matrix_param_[(int)MatrixParamType.MatrixParamTypeConst_inverse_proj]   		= param_collect["InverseProjMatrix"];

				vector_param_[(int)VectorParamType.VectorParamTypeConst_diffuse_color]      		= param_collect["DiffuseColor"];
				vector_param_[(int)VectorParamType.VectorParamTypeConst_specular_color_and_power]      	= param_collect["SpecularColorAndPow"];
				vector_param_[(int)VectorParamType.VectorParamTypeConst_color_scale]  			= param_collect["ColorScale"];
				vector_param_[(int)VectorParamType.VectorParamTypeConst_offset_position]  		= param_collect["OffsetPosition"];
				vector_param_[(int)VectorParamType.VectorParamTypeConst_ambient_light_color] 		= param_collect["AmbientLightColor"];
				vector_param_[(int)VectorParamType.VectorParamTypeConst_light_color]      		= param_collect["LightColor"];
				vector_param_[(int)VectorParamType.VectorParamTypeConst_light_dir]         		= param_collect["LightDir"];
				vector_param_[(int)VectorParamType.VectorParamTypeConst_emission_color]     		= param_collect["EmissionColor"];
				vector_param_[(int)VectorParamType.VectorParamTypeConst_texture0_scroll]    		= param_collect["Texture0Scroll"];
				vector_param_[(int)VectorParamType.VectorParamTypeConst_texture1_scroll]    		= param_collect["Texture1Scroll"];
				vector_param_[(int)VectorParamType.VectorParamTypeConst_camera_dir]   		= param_collect["CameraDir"];
				vector_param_[(int)VectorParamType.VectorParamTypeConst_soft_threshold]     		= param_collect["SoftThreshold"];
				vector_param_[(int)VectorParamType.VectorParamTypeConst_model_vertex_count]  		= param_collect["ModelVertexCount"];
				vector_param_[(int)VectorParamType.VectorParamTypeConst_point_sprite_scale]  		= param_collect["PointSpriteScale"];
				vector_param_[(int)VectorParamType.VectorParamTypeConst_fog_color]          		= param_collect["FogColor"];
				vector_param_[(int)VectorParamType.VectorParamTypeConst_fog_area]           		= param_collect["FogArea"];
				// The vertex and pixel specular slots both point at the same SpecularColorAndPow
				// parameter.
				vector_param_[(int)VectorParamType.VectorParamTypeConst_ps_specular_color_and_power] 		= param_collect["SpecularColorAndPow"];

				texture_param_[BM3_REGISTER_LayerNo_BaseTexture]	= param_collect["BaseTexture"];
				texture_param_[BM3_REGISTER_LayerNo_SubTexture]		= param_collect["SubTexture"];
				texture_param_[BM3_REGISTER_LayerNo_DepthTexture]	= param_collect["DepthTexture"];

				// Returns this so construction and loading can be chained.
				return this;
			}


			public bool SetVertexMatrixParam(Microsoft.Xna.Framework.Graphics.GraphicsDevice device,MatrixParamType type, MathUtil.matrix44 m)
			{
				// The vertex and pixel variants write to the same effect parameter table; the
				// value is committed to the shader on the next Bind.
				if(matrix_param_[(int)type] != null)
				{
					m.ToArray(ref t_array16);
					matrix_param_[(int)type].SetValue(t_array16);
					return true;
				}
				return false;
			}
			public bool SetPixelMatrixParam(Microsoft.Xna.Framework.Graphics.GraphicsDevice device,MatrixParamType type, MathUtil.matrix44 m)
			{
				if(matrix_param_[(int)type] != null) 
				{
					m.ToArray(ref t_array16);
					matrix_param_[(int)type].SetValue(t_array16);
					return true;
				}
				return false;
			}

			public bool SetVertexVectorParam(Microsoft.Xna.Framework.Graphics.GraphicsDevice device,VectorParamType type, MathUtil.vector3d v)
			{
				if(vector_param_[(int)type] != null) 
				{
					// Copies the vector into the four-float scratch array before it is handed to
					// the parameter.
					v.ToArray(ref t_array4);
					vector_param_[(int)type].SetValue(t_array4);
					return true;
				}
				return false;
			}
			public bool SetPixelVectorParam(Microsoft.Xna.Framework.Graphics.GraphicsDevice device,VectorParamType type, MathUtil.vector3d v)
			{
				if(vector_param_[(int)type] != null) 
				{
					v.ToArray(ref t_array4);
					vector_param_[(int)type].SetValue(t_array4);
					return true;
				}
				return false;
			}
			public bool SetVertexColorParam(Microsoft.Xna.Framework.Graphics.GraphicsDevice device,VectorParamType type, MathUtil.color_rgba c)
			{
				// Packs the color's R, G, B and A into the shared vector in that order, then goes
				// through the vector setter.
				sharedVector.set(	c.R,
							c.G,
							c.B,
							c.A);

				return SetVertexVectorParam(device,type,sharedVector);
			}
			public bool SetPixelColorParam(Microsoft.Xna.Framework.Graphics.GraphicsDevice device,VectorParamType type, MathUtil.color_rgba c)
			{
				sharedVector.set(	c.R,
							c.G,
							c.B,
							c.A);

				return SetPixelVectorParam(device,type,sharedVector);
			}
			public void SetTexture(Microsoft.Xna.Framework.Graphics.GraphicsDevice device,int stage,Microsoft.Xna.Framework.Graphics.Texture2D texture)
			{
				MathUtil.ML_ASSERT(stage >= 0);
				// Stages beyond the three named layers are bound on the device only.
				device.Textures[stage] = texture;
				if (stage < texture_param_.Length && texture_param_[stage] != null) texture_param_[stage].SetValue(texture);	// Apply がサンプラーを上書きするため
			}
			public void SetDepthTexture(Microsoft.Xna.Framework.Graphics.GraphicsDevice device,Microsoft.Xna.Framework.Graphics.Texture2D texture)
			{
				SetTexture(device,BM3_REGISTER_LayerNo_DepthTexture,texture);
			}
			public void Bind(Microsoft.Xna.Framework.Graphics.GraphicsDevice device)
			{

				// Applies the p0 pass of the ParticleRender technique, which commits parameter
				// values set so far; values set after this take effect only on the next Bind.
				EffectPass p0 = effect_.Techniques["ParticleRender"].Passes["p0"];
				p0.Apply();

				ProfileManager.instance().Draw_AddShaderSwitchCount(1);
			}

		    public VertexElement[] GetVertexElements() 
			{
		        // Vertex layout read from the effect binary at Load, so Load must run first.
		        return vertex_decl_.GetVertexElements();
		    }
		}

		// レンダーステートマネージャ
		public partial class RenderStateManager : IDisposable
		{
			protected bool			is_initialized_;
			/// <summary>
			/// One bit per RenderState value, set and cleared by SetIsEnable and zeroed by
			/// BeginRender.
			/// </summary>
			protected uint			enable_bits_;
			protected DepthTestTypeConst	depth_test_type_;
			protected BlendTypeConst		blend_type_;
			protected AlphaTestTypeConst	alpha_test_type_;
			protected float					alpha_ref_;

			/// <summary>
			/// Two sampler states preset to wrap and linear; Dispose releases them along with the
			/// cached states.
			/// </summary>
			protected Microsoft.Xna.Framework.Graphics.SamplerState[]			m_SamplerStates = 
				new SamplerState[]{new SamplerState() {AddressU = TextureAddressMode.Wrap, AddressV =TextureAddressMode.Wrap, Filter = TextureFilter.Linear},
								   new SamplerState() {AddressU = TextureAddressMode.Wrap, AddressV =TextureAddressMode.Wrap, Filter = TextureFilter.Linear}};
			/// <summary>
			/// Currently selected states; each points into the matching cache list, so the cache
			/// disposes them.
			/// </summary>
			protected RasterizerState m_RasterizerState;
			protected BlendState m_BlendState;
			protected DepthStencilState	m_DepthStencilState;
			protected Microsoft.Xna.Framework.Graphics.GraphicsDevice graphicsDevice;

			protected TextureAddressTypeConst[]	texture_address_type_ = new TextureAddressTypeConst[(int)TextureLayer.Max];
			protected TextureFilterTypeConst[]	texture_filter_type_ = new TextureFilterTypeConst[(int)TextureLayer.Max];
			protected RenderStateChangePolicy	change_policy_ = new RenderStateChangePolicy();
			protected RenderDevicePolicy		device_policy_ = new RenderDevicePolicy();

			protected bool						depth_enable_ = true;
			protected bool						depth_write_ = false;
			protected CompareFunction			depth_func_ = CompareFunction.LessEqual;

			protected TextureAddressMode[]			address_mode_ = new TextureAddressMode[(int)TextureLayer.Max];
			protected TextureFilter[]				filter_type_ = new TextureFilter[(int)TextureLayer.Max];

			/// <summary>
			/// Private, so instances come only from instance().
			/// </summary>
			RenderStateManager()	// 初期化
			{
				is_initialized_ = false;
			}

			public static RenderStateManager instance()
			{
				// Created on first call; after Dispose the next call builds a fresh instance.
				if(instance_ == null)
				{
					instance_ = new RenderStateManager();
				}
				return instance_;
			}

			public void initialize()
			{
			}

			public void Dispose()	// 事後処理
			{
				// Finalizes the policies before releasing every cached state object; the lists are
				// cleared so no disposed state can be matched again.
				Finalize_();

				// 作ったステートを破棄する
				foreach(RasterizerState state in m_listRasterizerState) state.Dispose();
				foreach(BlendState state in m_listBlendState) state.Dispose();
				foreach(DepthStencilState state in m_listDepthStencilState) state.Dispose();
				foreach(SamplerState state in m_listSamplerState) state.Dispose();
				foreach(SamplerState state in m_SamplerStates) state.Dispose();
				m_listRasterizerState.Clear();
				m_listBlendState.Clear();
				m_listDepthStencilState.Clear();
				m_listSamplerState.Clear();

				instance_ = null;
			}


			public void Initialize(RenderStateInitializeInfo	info)
			{	
				// Policies are set up before the device is stored and the manager is marked
				// initialized.
				change_policy_.InitializeChangePolicy(info);
				device_policy_.InitializeRenderDevicePolicy(info);

				is_initialized_ = true;
				Device = info.Device;
			}

			public void Finalize_()
			{
				change_policy_.FinalizeChangePolicy();
				device_policy_.FinalizeRenderDevicePolicy();

				is_initialized_ = false;
			}

			// 描画開始
			public void BeginRender(DrawInfo draw_info)
			{
				// Order: policy pre-hooks, view and projection matrices, defaults, then the device
				// policy's post hook.
				change_policy_.PreBeginRender(draw_info);
				device_policy_.PreBeginRenderDevice(draw_info);

				device_policy_.SetViewMatrix(draw_info.ViewMatrix());

				device_policy_.SetProjectionMatrix(draw_info.ProjectionMatrix());
				
				// Clearing the bits and passing is_direct true writes every default below
				// regardless of earlier state: culling on, depth test on, depth write off, alpha
				// test off, LessEqual depth, no blending, alpha test LessEqual with reference 0,
				// and every texture layer wrapping with linear filtering.
				enable_bits_ = 0;
				
			
				SetEnableCulling(draw_info,true,true);				// カリングを使うか
				SetEnableDepthTest(draw_info,true,true);				// Zソートを使っているか
				SetEnableDepthWrite(draw_info,false,true);				// Z　値を書き込むか
				SetEnableAlphaTest(draw_info,false,true);				// alphaをテストするか

				depth_test_type_ = DepthTestTypeConst.DepthTestTypeConst_LessEqual;	// Zテストの方の指定
				SetDepthTestType(DepthTestTypeConst.DepthTestTypeConst_LessEqual,draw_info
					,true,CompareFunction.LessEqual);

				blend_type_ = BlendTypeConst.BlendTypeConst_Non;
				SetBlendType(BlendTypeConst.BlendTypeConst_Non,draw_info,true,
					Blend.One,Blend.Zero);

				alpha_test_type_ = AlphaTestTypeConst.AlphaTestTypeConst_LessEqual;
				alpha_ref_ = 0f;
				SetAlphaTestType(AlphaTestTypeConst.AlphaTestTypeConst_LessEqual,draw_info,alpha_ref_,true,
					CompareFunction.LessEqual);
		   
		   
				MathUtil.ML_STATIC_ASSERT(true);
				MathUtil.ML_STATIC_ASSERT(true);
			
				for(int i=0; i<(int)TextureLayer.Max; ++i) 
				{
					texture_address_type_[i] = TextureAddressTypeConst.TextureAddressTypeConst_Repeat;
					SetTextureAddressType(TextureAddressTypeConst.TextureAddressTypeConst_Repeat,draw_info,
						(TextureLayer)i,true,TextureAddressMode.Wrap);

					texture_filter_type_[i] = TextureFilterTypeConst.TextureFilterTypeConst_Linear;
					SetTextureFilterType(TextureFilterTypeConst.TextureFilterTypeConst_Linear,draw_info,
						(TextureLayer)i,true,TextureFilter.Linear);
				}

				device_policy_.PostBeginRenderBase(draw_info);
			}

			// 描画終了
			public void EndRender(DrawInfo draw_info)
			{
				// Mirrors BeginRender: the device policy's base hook first, then the change
				// policy, then the device policy.
				device_policy_.PreEndRenderBase(draw_info);
				change_policy_.PostEndRender(draw_info);
				device_policy_.PostEndRenderDevice(draw_info);
			}

			// レンダーステートの取得
			public bool		IsEnable(RenderState t)	// 内容が有効か無効か
			{
				// Example: with the bits for values 0 and 2 set, enable_bits_ is 5 and IsEnable
				// for value 2 is true.
				return ((enable_bits_ & 1 << (int)t) != 0);
			}

			public BlendTypeConst BlendType() { return blend_type_; }

			public TextureAddressTypeConst TextureAddressType(TextureLayer layer) { return texture_address_type_[(int)layer]; }
			public TextureFilterTypeConst TextureFilterType(TextureLayer layer) { return texture_filter_type_[(int)layer]; }

			public bool IsInitialized() { return is_initialized_; }

			// 　レンダーステートの設定
			//   set_時に設定されたときに設定された場合と
			//   すでに設定されているときの場合で分けている

			// enable系
			public void SetEnableCulling(DrawInfo draw_info,bool is_enable,bool is_direct)
			{
				// Without is_direct, a request matching the recorded bit is ignored. Enabling
				// culls clockwise faces; the rasterizer cache is searched by cull mode, so at most
				// one state per mode is created.
				if(	is_direct 
					|| IsEnable(RenderState.Culling) != is_enable) 
				{
					SetIsEnable(RenderState.Culling,is_enable);
					CullMode cullMode = is_enable ? CullMode.CullClockwiseFace : CullMode.None;
					RasterizerState selectState = null;
					foreach( var rasterState in m_listRasterizerState)
					{
						if(rasterState.CullMode == cullMode)
						{
							selectState = rasterState;
							break;
						}
					}
					if(null == selectState)
					{
						//なかったら新規作成
						RasterizerState state = new RasterizerState();
						state.CullMode = cullMode;
						selectState = state;
						m_listRasterizerState.Add(selectState);
					}
					m_RasterizerState = selectState;
				}
			}
			public void SetEnableDepthTest(DrawInfo draw_info,bool i,bool is_direct)
			{
				// Records the bit and depth_enable_ together so both reflect the last request.
				if(	is_direct 
					|| IsEnable(RenderState.DepthTest) != i) 
				{

						SetIsEnable(RenderState.DepthTest,i);
					depth_enable_ = i;
				}
			}
			public void SetEnableDepthWrite(DrawInfo draw_info,Boolean i,Boolean is_direct)
			{
				if(	is_direct 
					|| IsEnable(RenderState.DepthWrite) != i) 
				{
					SetIsEnable(RenderState.DepthWrite,i);
					depth_write_ = i;
				}
			}
			public void SetEnableAlphaTest(DrawInfo draw_info,bool i,bool is_direct)
			{
				// Only the enable bit changes for alpha test.
				if(	is_direct 
					|| IsEnable(RenderState.AlphaTest) != i) 
				{
					SetIsEnable(RenderState.AlphaTest,i);
				}
			}

			protected void SetIsEnable(RenderState t, bool i)	// パラメータを変える
			{
				MathUtil.ML_STATIC_ASSERT((t == RenderState.Culling) || (t == RenderState.DepthTest) || (t == RenderState.DepthWrite) || (t == RenderState.AlphaTest));

				if (i) 
				{
					enable_bits_ |= 1u << (int)t;
				} 
				else 
				{
						enable_bits_ &= ~(1u << (int)t);
				}
			}

			// type 設定
			// Zテストの設定
			public void SetDepthTestType(DepthTestTypeConst t,DrawInfo draw_info,bool is_direct,CompareFunction func)
			{
				// The change check compares only the type, so a non-direct call with the same type
				// but a different func leaves depth_func_ unchanged.
				if(is_direct || depth_test_type_ != t)
				{
					depth_test_type_ = t;
					depth_func_ = func;
				}
			}
			// ブレンドを作る
			public void SetBlendType(BlendTypeConst t,DrawInfo draw_info,bool is_direct,Blend src,Blend dst)
			{
				// Non-direct calls compare only the type, so the same type with different factors
				// is ignored.
				if(	is_direct 
					|| blend_type_ != t) 
				{
					blend_type_ = t;

					Blend srcBlend = Blend.One;
					Blend alphaSourceBlend = Blend.One;
					Blend destBlend = Blend.Zero;
					Blend alphaDestBlend = Blend.Zero;
					// No blending always resolves to One and Zero whatever src and dst are; other
					// types use the given pair for both color and alpha.
					if( BlendTypeConst.BlendTypeConst_Non != t )
					{
						srcBlend = src;
						alphaSourceBlend = src;
						destBlend = dst;
						alphaDestBlend = dst;
					}

					BlendState selectState = null;
					// Reuses a cached state with the same four factors; a second Semitrans request
					// finds the SourceAlpha/InverseSourceAlpha state the first one created.
					foreach( var blendState in m_listBlendState)
					{
						if(blendState.ColorSourceBlend == srcBlend
							&& blendState.AlphaSourceBlend == alphaSourceBlend
							&& blendState.ColorDestinationBlend == destBlend
							&& blendState.AlphaDestinationBlend == alphaDestBlend)
						{
							selectState = blendState;
							break;
						}
					}
					if(null == selectState)
					{
						//なかったら新規作成
						BlendState state = new BlendState();
						state.ColorSourceBlend = srcBlend;
						state.AlphaSourceBlend = alphaSourceBlend;
						state.ColorDestinationBlend = destBlend;
						state.AlphaDestinationBlend = alphaDestBlend;
						selectState = state;
						m_listBlendState.Add(selectState);
					}
					m_BlendState = selectState;
				}
			}
			// AlphaTestの設定
			public void SetAlphaTestType(AlphaTestTypeConst t,DrawInfo draw_info,float _ref,bool is_direct,CompareFunction func)
			{
				// Changes on a new type or a new reference value.
				if(	is_direct 
					|| alpha_test_type_ != t
					|| alpha_ref_ != _ref) 
				{
					alpha_test_type_ = t;
					alpha_ref_ = _ref;
				}
			}

			// テクスチャアドレッシング周りの設定
			public void SetTextureAddressType(TextureAddressTypeConst t,DrawInfo draw_info,TextureLayer layer,bool is_direct,TextureAddressMode mode)
			{
				// Each layer keeps its own type and mode; only the type is compared.
				if(	is_direct 
					|| texture_address_type_[(int)layer] != t) 
				{
					texture_address_type_[(int)layer] = t;
					address_mode_[(int)layer] = mode;
				}
			}
			public void SetTextureFilterType(TextureFilterTypeConst t,DrawInfo draw_info,TextureLayer layer,bool is_direct,TextureFilter filter)// テクスチャ周りの設定
			{
				if(	is_direct 
					|| texture_filter_type_[(int)layer] != t) 
				{
					texture_filter_type_[(int)layer] = t;
					filter_type_[(int)layer] = filter;
				}
			}

			// RenderState::type はまとめてset
			public void SetEnable(DrawInfo draw_info,bool i,RenderState t,bool is_direct)
			{
				MathUtil.ML_STATIC_ASSERT(true);
				MathUtil.ML_STATIC_ASSERT(true);
				MathUtil.ML_STATIC_ASSERT(true);
				MathUtil.ML_STATIC_ASSERT(true);
				MathUtil.ML_STATIC_ASSERT(true);

				// Dispatches to the per-state setter; any other value asserts and changes nothing.
				switch (t) 
				{
				case RenderState.Culling:
					SetEnableCulling(draw_info, i, is_direct);
					break;
				case RenderState.DepthTest:
					SetEnableDepthTest(draw_info, i, is_direct);
					break;
				case RenderState.DepthWrite:
					SetEnableDepthWrite(draw_info, i, is_direct);
					break;
				case RenderState.AlphaTest:
					SetEnableAlphaTest(draw_info, i, is_direct);
					break;
				default:
					MathUtil.ML_ASSERT(false);
					break;
				}
			}

			public void SetDepthTestType(DrawInfo draw_info, DepthTestTypeConst t, bool is_direct)
			{
				MathUtil.ML_STATIC_ASSERT(true);
				MathUtil.ML_STATIC_ASSERT(true);
				MathUtil.ML_STATIC_ASSERT(true);
				MathUtil.ML_STATIC_ASSERT(true);
				MathUtil.ML_STATIC_ASSERT(true);
				MathUtil.ML_STATIC_ASSERT(true);
				MathUtil.ML_STATIC_ASSERT(true);
				MathUtil.ML_STATIC_ASSERT(true);
				MathUtil.ML_STATIC_ASSERT(true);

				// Maps each depth test type to the matching CompareFunction before calling the
				// recording overload.
				switch (t) 
				{
				case DepthTestTypeConst.DepthTestTypeConst_Less:
					SetDepthTestType(DepthTestTypeConst.DepthTestTypeConst_Less, draw_info, is_direct,CompareFunction.Less);
					break;
				case DepthTestTypeConst.DepthTestTypeConst_LessEqual:
					SetDepthTestType(DepthTestTypeConst.DepthTestTypeConst_LessEqual, draw_info, is_direct,CompareFunction.LessEqual);
					break;
				case DepthTestTypeConst.DepthTestTypeConst_Greater:
					SetDepthTestType(DepthTestTypeConst.DepthTestTypeConst_Greater, draw_info, is_direct, CompareFunction.Greater);
					break;
				case DepthTestTypeConst.DepthTestTypeConst_GreaterEqual:
					SetDepthTestType(DepthTestTypeConst.DepthTestTypeConst_GreaterEqual, draw_info, is_direct, CompareFunction.GreaterEqual);
					break;
				case DepthTestTypeConst.DepthTestTypeConst_Equal:
					SetDepthTestType(DepthTestTypeConst.DepthTestTypeConst_Equal, draw_info, is_direct,CompareFunction.Equal);
					break;
				case DepthTestTypeConst.DepthTestTypeConst_NotEqual:
					SetDepthTestType(DepthTestTypeConst.DepthTestTypeConst_NotEqual, draw_info, is_direct,CompareFunction.NotEqual);
					break;
				case DepthTestTypeConst.DepthTestTypeConst_Never:
					SetDepthTestType(DepthTestTypeConst.DepthTestTypeConst_Never, draw_info, is_direct, CompareFunction.Never);
					break;
				case DepthTestTypeConst.DepthTestTypeConst_Always:
					SetDepthTestType(DepthTestTypeConst.DepthTestTypeConst_Always, draw_info, is_direct,CompareFunction.Always);
					break;
				default:
					MathUtil.ML_ASSERT(false);
					break;
				}
			}

			public void SetBlendType(DrawInfo draw_info, BlendTypeConst t, bool is_direct)
			{
				MathUtil.ML_STATIC_ASSERT(true);
				MathUtil.ML_STATIC_ASSERT(true);
				MathUtil.ML_STATIC_ASSERT(true);
				MathUtil.ML_STATIC_ASSERT(true);
				MathUtil.ML_STATIC_ASSERT(true);
				MathUtil.ML_STATIC_ASSERT(true);
				MathUtil.ML_STATIC_ASSERT(true);
				MathUtil.ML_STATIC_ASSERT(true);

				// Maps blend types to source/destination factor pairs; SemiAdd is SourceAlpha/One
				// and Sub is Zero/InverseSourceColor, and the pair applies to color and alpha
				// alike.
				switch (t) 
				{
				case BlendTypeConst.BlendTypeConst_Non:
					SetBlendType(BlendTypeConst.BlendTypeConst_Non, draw_info, is_direct, Blend.One, Blend.Zero);
					break;
				case BlendTypeConst.BlendTypeConst_Semitrans:
					SetBlendType(BlendTypeConst.BlendTypeConst_Semitrans, draw_info, is_direct, Blend.SourceAlpha, Blend.InverseSourceAlpha);
					break;
				case BlendTypeConst.BlendTypeConst_SemiAdd:
					SetBlendType(BlendTypeConst.BlendTypeConst_SemiAdd, draw_info, is_direct, Blend.SourceAlpha, Blend.One);
					break;
				case BlendTypeConst.BlendTypeConst_SemiSub:
					SetBlendType(BlendTypeConst.BlendTypeConst_SemiSub, draw_info, is_direct, Blend.Zero, Blend.InverseSourceAlpha);
					break;
				case BlendTypeConst.BlendTypeConst_Add:
					SetBlendType(BlendTypeConst.BlendTypeConst_Add, draw_info, is_direct, Blend.One, Blend.One);
					break;
				case BlendTypeConst.BlendTypeConst_Sub:
					SetBlendType(BlendTypeConst.BlendTypeConst_Sub, draw_info, is_direct, Blend.Zero, Blend.InverseSourceColor);
					break;
				case BlendTypeConst.BlendTypeConst_Reverse:
					SetBlendType(BlendTypeConst.BlendTypeConst_Reverse, draw_info, is_direct, Blend.InverseDestinationColor, Blend.InverseSourceColor);
					break;
				default:
					MathUtil.ML_ASSERT(false);
					break;
				}
			}
		}
	}
}
