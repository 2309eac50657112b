/*
 * Draws particles as quads of six vertices (two triangles) per active particle, using a shared
 * float table and per-frame dynamic vertex buffers. PushRange writes each particle's position,
 * color and one or two texture-coordinate sets into the VertexManager float table through the push
 * delegates. PrepareBeginMakeVertex records the emitter's vertex pointer before those writes.
 * PrepareEndMakeVertex reads it again afterwards and uploads the floats in between into the buffer
 * chosen by MakeVertexIndex. End then sets shader and texture state, unless the draw_info hooks
 * take over, and draws from the buffer chosen by DrawIndex.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Graphics;

namespace Fenvarex
{
    public partial class EffectSystem
    {
        public partial class Drawing
        {
            public partial class Particle : Interface
            {
                // ----------------------------------------------------------------
                public void End(DrawInfo draw_info, ShaderInfo si, VertexContext ctx, int child_count, int push_count)
                {
                    // With no children there is nothing to draw, so the profile counters, state
                    // changes and draw call are all skipped.
                    if (child_count > 0)
                    {
                        // Profiling totals for this draw, e.g. 10 particles add 60 vertices, 10
                        // particle primitives and one vertex-array draw.
                        ProfileManager pm = ProfileManager.instance();
                        pm.Draw_AddVertexProcessCount(child_count * 6);
                        pm.Draw_AddPrimitiveProcessCount(EmitterTypeConst.EmitterTypeConst_Particle, child_count);
                        pm.Draw_AddVertexArrayDrawCount(1);

                        // The built-in shader and texture setup runs only when the OnSetShader
                        // hook returns false.
                        if (draw_info.OnSetShader(draw_info, si) == false)
                        {
                            RenderStateManager rsm = RenderStateManager.instance();
                            rsm.SetShaderType(draw_info, res_);
                            rsm.SetShaderValue(draw_info, si, res_);

                            // Starts from the resource's texture draw type. It drops back to Basic
                            // when the second texture layer cannot be set, so the shader never
                            // mixes in a layer that is not bound.
                            TextureDrawTypeConst draw_type = res_.Texture_Basic_TextureDrawType();
                            rsm.SetTextureLayer1(draw_info, res_);
                            if (rsm.SetTextureLayer2(draw_info, res_) == false)
                            {
                                draw_type = TextureDrawTypeConst.TextureDrawTypeConst_Basic;
                            }
                            rsm.SetTextureDrawType(draw_type);

                            // Applied once, after the shader type, shader values, texture layers
                            // and draw type have all been set.
                            rsm.Apply();
                        }

                        // The context carries stride, vertex count and topology, so an OnDraw hook
                        // can draw without knowing this class's layout.
                        ctx.SetStride(vertex_element_size_);
                        ctx.SetVertexCount(child_count * 6);
                        ctx.SetPrimType(PrimitiveType.TriangleList);

                        if (draw_info.OnDraw(draw_info, ctx) == false)
                        {
                            // The buffer drawn here is picked by DrawIndex, while
                            // PrepareEndMakeVertex fills the one picked by MakeVertexIndex.
                            int draw_index = VertexManager.instance().DrawIndex();
                            draw_info.Renderer().Device.SetVertexBuffer(vertex_buffer_[draw_index]);
                            // Start vertex is the byte distance from BufferTop to Buffer divided
                            // by the stride. For example, 720 bytes at a 36-byte stride begins at
                            // vertex 20, and the primitive count is derived from the 6 ×
                            // child_count vertex count.
                            draw_info.Renderer().Device.DrawPrimitives(
                                        ctx.PrimType(),
                                        (int)((ctx.Buffer() - ctx.BufferTop()) / vertex_element_size_),
                                        ctx.PrimitiveCount(ctx.VertexCount())
                                    );
                            // Unbinds the vertex buffer after drawing, so the device no longer
                            // holds it as the bound source.
                            draw_info.Renderer().Device.SetVertexBuffer(null);
                        }
                    }
                }
                // ----------------------------------------------------------------
                // ----------------------------------------------------------------
                public void PushRange(List<Primitives.particle.Primitive> prim, int active_node_count, List<int> active_node_index_array, int index_begin, DrawInfo draw_info, PacketDrawInfo packet_draw_info, Resources.Particle res, int vertex_offset, bool is_enabled_bm2)
                {
                    // Shared float table that every emitter writes into. Offsets below index
                    // floats, not bytes.
                    float[] tbl = VertexManager.instance().VertexBuffer();
                    // vertex_offset arrives in bytes. Dividing by 4 (the size of a float) turns it
                    // into a float index, e.g. byte 360 becomes float 90.
                    vertex_offset /= 4;
                    // Normal mapping writes only the first texture-coordinate set, whatever its
                    // layer count would otherwise be.
                    if (res_.Texture_Basic_TextureDrawType() == TextureDrawTypeConst.TextureDrawTypeConst_Normalmapping)
                    {
                        for (int i = 0; i < active_node_count; i++)
                        {
                            // Particles are reached through the active-index array, so prim may
                            // hold inactive entries that are skipped.
                            int index = active_node_index_array[index_begin + i];
                            Primitives.particle.Primitive p = prim[index];
                            // Vertex layout per particle: position at float 0 (3 floats), color at
                            // float 3 (4 floats), first texture coordinates at float 7.
                            pos_funcPush(tbl, vertex_offset + 0, p, draw_info, res, packet_draw_info, vertex_element_count_);
                            col_funcPush(tbl, vertex_offset + 3, p, draw_info, res, packet_draw_info, vertex_element_count_);
                            tex_funcPush[0](tbl, vertex_offset + 7, p, draw_info, res_, packet_draw_info, vertex_element_count_);
                            // Moves past the six vertices just written, e.g. 9 floats per vertex ×
                            // 6 = 54 floats per particle.
                            vertex_offset += (vertex_element_count_ * 6); ;
                        }
                    }
                    else
                    {
                        // The number of texture layers the draw type reads decides how many
                        // texture-coordinate sets each vertex carries.
                        int tex_reference_count = TextureReferenceCount(res.Texture_Basic_TextureDrawType());
                        if (tex_reference_count <= 1)
                        {
                            for (int i = 0; i < active_node_count; i++)
                            {
                                int index = active_node_index_array[index_begin + i];
                                Primitives.particle.Primitive p = prim[index];
                                pos_funcPush(tbl, vertex_offset + 0, p, draw_info, res, packet_draw_info, vertex_element_count_);
                                col_funcPush(tbl, vertex_offset + 3, p, draw_info, res, packet_draw_info, vertex_element_count_);
                                tex_funcPush[0](tbl, vertex_offset + 7, p, draw_info, res_, packet_draw_info, vertex_element_count_);
                                vertex_offset += (vertex_element_count_ * 6); ;
                            }
                        }
                        else if (tex_reference_count <= 2)
                        {
                            for (int i = 0; i < active_node_count; i++)
                            {
                                int index = active_node_index_array[index_begin + i];
                                Primitives.particle.Primitive p = prim[index];
                                pos_funcPush(tbl, vertex_offset + 0, p, draw_info, res, packet_draw_info, vertex_element_count_);
                                col_funcPush(tbl, vertex_offset + 3, p, draw_info, res, packet_draw_info, vertex_element_count_);
                                tex_funcPush[0](tbl, vertex_offset + 7, p, draw_info, res_, packet_draw_info, vertex_element_count_);
                                // The second texture-coordinate pair follows the first, at float
                                // 9.
                                tex_funcPush[1](tbl, vertex_offset + 9, p, draw_info, res_, packet_draw_info, vertex_element_count_);
                                vertex_offset += (vertex_element_count_ * 6); ;
                            }
                        }
                    }
                }
                // ----------------------------------------------------------------
                // ----------------------------------------------------------------
                public int VertexBufferSize(int child_count)
                {
                    // Bytes needed for child_count particles, each taking six vertices of
                    // vertex_element_size_ bytes.
                    return child_count * 6 * vertex_element_size_;
                }
                // ----------------------------------------------------------------
                // ----------------------------------------------------------------
                public int VertexBufferSize(int child_count, int push_count)
                {
                    // push_count has no effect because each particle's vertex count is fixed at
                    // six.
                    return VertexBufferSize(child_count);
                }
                // ----------------------------------------------------------------
                // ----------------------------------------------------------------
                public int TotalVertexBufferSize(int child_count, int push_count)
                {
                    return VertexBufferSize(child_count);
                }
                // ----------------------------------------------------------------
                // ----------------------------------------------------------------
                public void GetVertexInfo(VertexInfo info, int child_count, int push_count)
                {
                    // Reports 6 × child_count vertices, the byte stride, and six vertices per
                    // primitive, matching VertexBufferSize.
                    info.SetCount(6 * child_count);
                    info.SetSize(vertex_element_size_);
                    info.SetCountPerPrimitive(6);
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
                // ----------------------------------------------------------------
                // ----------------------------------------------------------------
                public void PrepareBeginMakeVertex(SceneObjects.RootNodeBase root, int emitter_index)
                {
                    // Records where this emitter's vertices start in the shared table.
                    // PrepareEndMakeVertex compares it with the pointer after pushing.
                    start_vertex_pointer_ = root.VertexBuffer(emitter_index, 0);
                }
                // ----------------------------------------------------------------
                // ----------------------------------------------------------------
                public void PrepareEndMakeVertex(SceneObjects.RootNodeBase root, int emitter_index)
                {
                    if (start_vertex_pointer_ == -1) return;	// 頂点領域が確保されていない（非表示の参照など）
                    int end_vertex_pointer = root.VertexBuffer(emitter_index, 0);
                    float[] tbl = VertexManager.instance().VertexBuffer();
                    int vertex_buffer_index = VertexManager.instance().MakeVertexIndex();

                    // Both pointers are byte positions. Dividing by 4 gives float indices, e.g.
                    // start 400 and end 1264 give floats 100 to 316, a span of 216 floats.
                    int offset_vertex_buffer_count = start_vertex_pointer_ / 4;
                    int end_vertex_buffer_count = end_vertex_pointer / 4;
                    int total_vertex_buffer_count = end_vertex_buffer_count - offset_vertex_buffer_count;
                    // Copies that float span to the beginning of the selected dynamic buffer, at
                    // offset 0 with a 4-byte element stride.
                    vertex_buffer_[vertex_buffer_index].SetData<float>(0, tbl, offset_vertex_buffer_count, total_vertex_buffer_count, 4);
                }
                // ----------------------------------------------------------------
                public bool Visibility()
                {
                    // Visibility comes straight from the resource's display flag.
                    return res_.Basic_Meta_Display();
                }
            }
        }
    }
}
