/*
 * Implements the drawing interface for mass-particle emitters, with six vertices (two triangles)
 * reserved per child. Initialize only casts and stores the resource. The begin, end, push and
 * make-vertex methods have empty bodies, so this type issues no draw calls and writes no vertex
 * data. The only working results are the size queries. They derive a byte count from the child
 * count, the six vertices per primitive and the per-vertex byte size in vertex_element_size_.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework.Graphics;

namespace Fenvarex
{
    public partial class EffectSystem
    {
        public partial class Drawing
        {
            public partial class MassParticle : Interface
            {
                /// 1頂点辺りの最大ポリゴン数 = 2
                /// 1ポリゴン辺りの頂点数     = 3
                /// 1頂点辺りの最大頂点数   = 2 * 3 = 6
                private const int VertexPerPrimitiveCount = 6;
                /// <summary>
                /// Resource given to Initialize, kept as the mass-particle type rather than the
                /// generic binary-format base.
                /// </summary>
                private Resources.MassParticle res_;
                /// <summary>
                /// Bytes per vertex. It starts at 0, so every size query below reports 0 until
                /// something assigns it.
                /// </summary>
                private int vertex_element_size_ = 0;
                public MassParticle()
                {
                }
                // ----------------------------------------------------------------
                /**
	             * @brief	初期化
	            */
                public void Initialize(InitializeInfo info, fileformat.BinaryFormat.Base res, int max_child_count, int max_push_count, int vertex_buffer_count)
                {
                    // The explicit cast throws InvalidCastException if res is a different resource
                    // type. The child, push and buffer counts are accepted but not used here.
                    res_ = (Resources.MassParticle)res;
                }
                // ----------------------------------------------------------------
                // ----------------------------------------------------------------
                public void Begin(DrawInfo draw_info)
                {
                }
                // ----------------------------------------------------------------
                // ----------------------------------------------------------------
                public void End(DrawInfo draw_info, ShaderInfo si, VertexContext ctx, int child_count, int push_count)
                {
                }
                // ----------------------------------------------------------------
                // ----------------------------------------------------------------
                public void PushRange(List<Primitives.massparticle.Primitive> prim, int active_node_count, List<int> active_node_index_array, int index_begin, DrawInfo draw_info, PacketDrawInfo packet_draw_info, Resources.MassParticle res, int vertex_offset)
                {
                }
                // ----------------------------------------------------------------
                // ----------------------------------------------------------------
                public void PushRangeBm2(List<Primitives.massparticle.Primitive> prim, int active_node_count, List<int> active_node_index_array, int index_begin, DrawInfo draw_info, PacketDrawInfo packet_draw_info, Resources.MassParticle res, int vertex_offset)
                {
                }
                // ----------------------------------------------------------------
                // ----------------------------------------------------------------
                public int VertexBufferSize(int child_count)
                {
                    // Byte size for child_count quads, e.g. 10 children × 6 vertices × a 36-byte
                    // vertex = 2160 bytes.
                    return child_count * VertexPerPrimitiveCount * vertex_element_size_;
                }
                // ----------------------------------------------------------------
                // ----------------------------------------------------------------
                public int VertexBufferSize(int child_count, int push_count)
                {
                    // push_count does not change the size, because each child always takes the
                    // same fixed six vertices.
                    return VertexBufferSize(child_count);
                }
                // ----------------------------------------------------------------
                // ----------------------------------------------------------------
                public int TotalVertexBufferSize(int child_count, int push_count)
                {
                    // The total across buffers is the same single-size figure, computed from
                    // child_count alone.
                    return VertexBufferSize(child_count);
                }
                // ----------------------------------------------------------------
                // ----------------------------------------------------------------
                public void GetVertexInfo(VertexInfo info, int child_count, int push_count)
                {
                }
                // ----------------------------------------------------------------
                // ----------------------------------------------------------------
                public void BeginMakeVertex(SceneObjects.RootNodeBase root, int emitter_index)
                {
                }
                // ----------------------------------------------------------------
                // ----------------------------------------------------------------
                public void EndMakeVertex(SceneObjects.RootNodeBase root, int emitter_index)
                {
                }
            }
        }
    }
}
