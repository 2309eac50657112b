/*
 * Particle emitter's field preparation and vertex output. PrepareField rebuilds each active
 * particle's combined field influence from its per-node field slots. MakeVertex z-sorts the active
 * particles and writes their vertices one generator at a time, using a slice of active_node_index_
 * for each generator. Both depend on the class's res_, drawInfo, field_buffer_ and its generator
 * and node counters.
 */
using System.Collections.Generic;

namespace Fenvarex
{
    using prim = EffectSystem.Primitives.particle;
    
    public partial class EffectSystem
    {
        public partial class SceneObjects
        {
            public partial class emitter
            {
                public partial class Particle : Base
                {
                    /// <summary>
                    /// Static scratch vector shared by every Particle instance; MakeVertex writes
                    /// it through translate and copies it into the facing position at once.
                    /// </summary>
                    private static MathUtil.vector3d hierarchyTranslation = new MathUtil.vector3d();
                    
                    /// <summary>
                    /// Runs only when field slots exist, and leaves particles untouched otherwise.
                    /// </summary>
                    protected override void PrepareField(EffectSystem.UpdateInfo info)
                    {
                        
                        if (field_buffer_ != null)
                        {
                            // Slot index is node times child count plus child: with 2 children,
                            // node 3 uses slots 6 and 7.
                            List<fileformat.BinaryFormat.Base> child_array = Res().ChildArray();
                            int child_count = child_array.Count;
                            for (int active_prim = 0; active_prim < active_node_count_; active_prim++)
                            {
                                int cur_node_index = active_node_index_[active_prim];
                                prim.Primitive param = prim_param_array_[cur_node_index];
                                PrimitiveUpdateInfo puinfo;
                                puinfo.life_rate_ = param.LifeRate();
                                puinfo.random_seed_ = param.random_seed_;
                                // Clears the accumulated field info before the loop, so each field
                                // adds to a fresh total through ref rather than to the previous
                                // frame's total.
                                param.field_info_.Reset();
                                for (int i = 0; i < child_count; ++i)
                                    field_buffer_[cur_node_index * child_count + i].Prepare(
                                        ref param.field_info_,
                                        Res().ChildArray()[i],
                                        info,
                                        root_,
                                        param.GetParentMatrix(),
                                        param.translate_,
                                        param.scale_.value_.X,
                                        param.LifeRate(),
                                        param.GetPreviousPosition()
                                    );
                            }
                        }
                    }
                    
                    /// <summary>
                    /// Does nothing when no particle is active; otherwise it sorts, sets up the
                    /// shared draw info, and emits vertices per generator.
                    /// </summary>
                    protected override void MakeVertex(Drawing.Interface dst, DrawInfo info)
                    {
                        if (0 < active_node_count_)
                        {
                            WholeZInfo whole_z_info;
                            whole_z_info = new WholeZInfo();
                            whole_z_info.is_enabled_ = root_.IsEnableZSort();
                            whole_z_info.vertex_head_ = root_.VertexBuffer(ResourceEmitterIndex(), 0);
                            whole_z_info.prim_vtx_size_ = dst.VertexBufferSize(1);
                            whole_z_info.emitter_index_ = ResourceEmitterIndex();
                            prim.PrimitiveManipulator.ZSort(prim_param_array_, active_node_count_, active_node_index_, info, res_, whole_z_info, prim_z_list_);
                            // The shared drawInfo is reset each frame: black parent colour, index
                            // 0, and colour scale and offset taken from the root.
                            drawInfo.parent_color_.@set(MathUtil.color_rgba.Black);
                            drawInfo.index_ = 0;
                            drawInfo.color_scale_.@set(root_.ColorScale());
                            drawInfo.offset_position_.@set(root_.OffsetPosition());
                            // The facing position is the root hierarchy matrix's translation.
                            root_.HierarchyMatrix().translate(ref hierarchyTranslation);
                            drawInfo.facing_position_.@set(hierarchyTranslation);
                            prim.PrimitiveManipulator.SetFacingSetting(drawInfo, info, res_);
                            
                            // A prepare-begin and prepare-end pair wraps all output, with a begin
                            // and end pair for each generator that has particles this frame.
                            dst.PrepareBeginMakeVertex(root_, ResourceEmitterIndex());
                            
                            int cur_prim_index = 0;
                            for (int cur_gen = 0; cur_gen < active_gen_count_; ++cur_gen)
                            {
                                PrimGenerator gen = generator_array_[cur_gen];
                                // Generators with no active particles this frame get no begin or
                                // end call.
                                if (gen.ActiveCountPerFrame() != 0)
                                {
                                    dst.BeginMakeVertex(root_, ResourceEmitterIndex());
                                    
                                    // A return of -1 means no vertex space was reserved, so
                                    // writing is skipped but EndMakeVertex still runs.
                                    int start_vtx = root_.VertexBuffer(ResourceEmitterIndex(), dst.VertexBufferSize(gen.ActiveCountPerFrame()));
                                    if (res_.Basic_Meta_Display() && start_vtx != -1)
                                    {
                                        // Child count and parent colour are overwritten per
                                        // generator, so the draw info reflects only the generator
                                        // being written.
                                        drawInfo.all_active_child_count_ = gen.ActiveCountPerFrame();
                                        
                                        drawInfo.parent_color_.@set(gen.GetParentParam().ParentColor());
                                        // The slice of active_node_index_ starts at cur_prim_index
                                        // and covers this generator's active count. The index then
                                        // advances by that count, so generators are read in order.
                                        prim.PrimitiveManipulator.MakeVertex((Drawing.Particle)dst, prim_param_array_, gen.ActiveCountPerFrame(), active_node_index_, cur_prim_index, info, drawInfo, res_, start_vtx, root_.IsEnabledBm2());
                                        cur_prim_index += gen.ActiveCountPerFrame();
                                    }
                                    
                                    dst.EndMakeVertex(root_, ResourceEmitterIndex());
                                }
                            }
                            
                            dst.PrepareEndMakeVertex(root_, ResourceEmitterIndex());
                        }
                    }
                    
                    /// <summary>
                    /// Exposes the particle resource as its base type; PrepareField uses its
                    /// ChildArray to pair slots with children.
                    /// </summary>
                    public override EffectSystem.fileformat.BinaryFormat.Base Res()
                    {
                        return res_;
                    }
                }
            }
        }
    }
}
