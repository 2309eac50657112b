/*
 * Model emitter that turns a model resource into a pool of model primitives driven by generator
 * slots, then sorts them and writes them as vertices. FixGenCount sizes the pool as the parent's
 * generator count times a per-generator node count. Each generator owns a fixed window of
 * max_node_count_per_gen_ consecutive slots in prim_param_array_ and fills it as a ring.
 * UpdateGenerator turns each generator's emission into whole node counts and activates the new
 * range, setting parent matrices first and then primitive and field state. It then advances the
 * generator's pointers. PrepareField and UpdateField run the per-node field slots, and MakeVertex
 * z-sorts active nodes and writes vertices one generator at a time.
 */
using System.Collections.Generic;


namespace Fenvarex
{
    using prim = EffectSystem.Primitives.model;
    
    public partial class EffectSystem
    {
        public partial class SceneObjects
        {
            public partial class emitter
            {
                public class Model : Base
                {
                    /// <summary>
                    /// Static scratch vector shared by all Model instances; MakeVertex overwrites
                    /// it through translate and copies it into the facing position straight after.
                    /// </summary>
                    private static MathUtil.vector3d hierarchyTranslation = new MathUtil.vector3d();
                    
                    /// <summary>
                    /// Reused on every MakeVertex call; its colour, index, scale, offset and facing
                    /// fields are overwritten at the start of each call, and its child count and
                    /// parent colour are overwritten per generator.
                    /// </summary>
                    private PacketDrawInfo packetDrawInfo;
                    /// <summary>
                    /// Cast from the generic resource in the constructor, so passing anything other
                    /// than a Resources.Model throws InvalidCastException there.
                    /// </summary>
                    private Resources.Model res_;
                    
                    /// <summary>
                    /// One primitive per node slot, indexed by node number; it stays null until
                    /// AllocPrimitive runs, which UpdatePrimitive checks for.
                    /// </summary>
                    protected List<prim.Primitive> prim_param_array_ = null;
                    
                    public Model(fileformat.BinaryFormat.Base res)
                    {
                        res_ = (Resources.Model)res;
                        packetDrawInfo = new PacketDrawInfo();
                        packetDrawInfo.Initialize();
                    }
                    
                    /// <summary>
                    /// Every parent generator gets its own generator slot, and each slot gets room
                    /// for the resource's total generated nodes scaled by gen_scale and truncated.
                    /// For example, 4 parent slots, 10 nodes and a scale of 0.5 give 5 nodes per
                    /// generator and 20 nodes in all. The returned lifespan feeds the parent's
                    /// FixChildGenCount maximum.
                    /// </summary>
                    public override int FixGenCount(InitialAllocInfo info, float gen_scale)
                    {
                        max_gen_count_ = info.ParentMaxGenCount();
                        max_node_count_per_gen_ = (int)(policy.ChildGenerateTiming_Generate.CalcTotalGenerateNodeCount(res_) * gen_scale);
                        max_node_count_ = info.ParentMaxGenCount() * max_node_count_per_gen_;
                        
                        return  policy.ChildGenerateTiming_Generate.CalcTotalLifeSpan(res_);
                    }
                    
                    /// <summary>
                    /// Creates every primitive up front so later code can index any slot below
                    /// count without a null check.
                    /// </summary>
                    protected override void AllocPrimitive(int count)
                    {
                        prim_param_array_ = new List<prim.Primitive>(count);
                        for (int i = 0; i < count; ++i)
                            prim_param_array_.Add(new prim.Primitive());
                    }
                    /// <summary>
                    /// Picks 0, 1 or 2 by parent-derivation mode: 0 when every node derives the
                    /// live parent, 1 when every node derives the parent from generate time, and 2
                    /// otherwise.
                    /// </summary>
                    protected override int PacketSize()
                    {
                        if (SceneObjects.ObjectBase.IsAllDeriveParentNode(res_))
                            return 0;
                        else if (SceneObjects.ObjectBase.IsAllDeriveGenerateParentNode(res_))
                            return 1;
                        return 2;
                    }
                    
                    /// <summary>
                    /// Registers this emitter's sort priority, emitter type and resource with the
                    /// root node.
                    /// </summary>
                    public override void SetResEmitterInfo(InitializeInfo initialize_info)
                    {
                        initialize_info.Root().SetResEmitterInfo(res_.Basic_Basic_SortPriority(), res_.Basic_Basic_EmitterType(), res_);
                    }
                    
                    public override void InitializeRandom()
                    {
                        // Seeds random_ from the resource's seed type and seed value; the seed is
                        // cast to uint, so a negative stored value wraps to a large unsigned one.
                        InitializeRandom(res_.Generate_Basic_RandomSeedType(), (uint)res_.Generate_Basic_RandomSeed());
                    }
                    
                    /// <summary>
                    /// Sets up the generator at current_gen_pointer_ for a new parent; its buffer
                    /// window starts at pointer times max_node_count_per_gen_, so pointer 2 with 5
                    /// nodes per generator owns nodes 10 to 14. The pointer is not advanced here.
                    /// </summary>
                    public override void InitializePrimGenerator(EffectSystem.SceneObjects.NodeBase parent)
                    {
                        PrimGenerator new_gen;
                        // When every slot is in use, the existing generator at the pointer is
                        // re-initialised and keeps its window, because that window never changes
                        // for the slot.
                        if (active_gen_count_ == max_gen_count_)
                        {
                            new_gen = generator_array_[current_gen_pointer_];
                            new_gen.Initialize(res_, random_, parent);
                        }
                        else
                        {
                            new_gen = generator_array_[current_gen_pointer_];
                            // A slot that has never been used gets a new generator; a reused one
                            // only has its window reassigned before it is re-initialised.
                            if (new_gen == null)
                            {
                                new_gen = new PrimGenerator(current_gen_pointer_ * max_node_count_per_gen_, max_node_count_per_gen_);
                                new_gen.Initialize(res_, random_, parent);
                                generator_array_[current_gen_pointer_] = new_gen;
                            }
                            else
                            {
                                new_gen.SetStartBufferPoint(current_gen_pointer_ * max_node_count_per_gen_, max_node_count_per_gen_);
                                new_gen.Initialize(res_, random_, parent);
                            }
                        }
                    }
                    
                    /// <summary>
                    /// Expires only when generators exist, each has finished generating, and no
                    /// node is still active.
                    /// </summary>
                    public override bool IsExpired()
                    {
                        // Before any generator is started the emitter counts as alive, so a
                        // freshly created emitter is not expired at once.
                        if (active_gen_count_ == 0)
                            return false;
                        for (int i = 0; i < active_gen_count_; ++i)
                        {
                            if (!generator_array_[i].IsAllChildGenerated(res_, root_))
                                return false;
                        }
                        return active_node_count_ == 0;
                    }
                    
                    /// <summary>
                    /// For each active generator it works out how many nodes to start this frame,
                    /// activates them inside the generator's window, and advances that generator's
                    /// pointers.
                    /// </summary>
                    public override void UpdateGenerator(EffectSystem.UpdateInfo info)
                    {
                        for (int i = 0; i < active_gen_count_; ++i)
                        {
                            PrimGenerator gen = generator_array_[i];
                            // The generator's rate is scaled and the carried fraction added; 2.5
                            // nodes at scale 1 with 0.7 carried gives 3.2, so 3 nodes start and
                            // 0.2 carries on.
                            float gen_count = gen.Update(info, res_, random_, root_) * info.GenerateChildScale() + generate_child_remain_;
                            int cur_gen_count = (int)gen_count;
                            // A single remainder is shared by all generators, so one generator's
                            // fraction is added to the next generator's count in the same loop.
                            generate_child_remain_ = gen_count - cur_gen_count;
                            if (0 < cur_gen_count)
                            {
                                // Caps the count at the window size so one frame never starts more
                                // nodes than a generator owns.
                                cur_gen_count = MathUtil.minimum(cur_gen_count, max_node_count_per_gen_);
                                // A positive check means the new range runs past the window end
                                // and must wrap. With window 10 to 15, current 13 and 4 new nodes,
                                // check is 2, so nodes 13 to 14 and 10 to 11 are activated.
                                int check = gen.CurrentPointer() + cur_gen_count - gen.EndPointer();
                                if (0 < check)
                                {
                                    // Parent information is set for both pieces of the wrapped
                                    // range before either piece is initialised.
                                    ActivateNodeDependParent(gen.CurrentPointer(), gen.EndPointer(), gen.GetParentParam());
                                    ActivateNodeDependParent(gen.StartPointer(), gen.StartPointer() + check, gen.GetParentParam());
                                    ActivateNode(gen.CurrentPointer(), gen.EndPointer(), gen);
                                    ActivateNode(gen.StartPointer(), gen.StartPointer() + check, gen);
                                }
                                else
                                {
                                    ActivateNodeDependParent(gen.CurrentPointer(), gen.CurrentPointer() + cur_gen_count, gen.GetParentParam());
                                    ActivateNode(gen.CurrentPointer(), gen.CurrentPointer() + cur_gen_count, gen);
                                }
                                // Pointers advance by the number started, with the window size
                                // passed as the wrap limit.
                                gen.AddCurrent(cur_gen_count, max_node_count_per_gen_);
                                gen.AddActive(cur_gen_count, max_node_count_per_gen_);
                            }
                        }
                    }
                    
                    /// <summary>
                    /// Links nodes start_node_num to end_node_num-1 to their parent in one of three
                    /// modes. It copies the live parent matrix, copies a generate-time snapshot
                    /// into each node, or keeps a generate-time snapshot that MakeDeriveMatrix
                    /// combines each frame.
                    /// </summary>
                    protected override void ActivateNodeDependParent(int start_node_num, int end_node_num, Primitives.ParentParam parent)
                    {
                        MathUtil.ML_ASSERT(start_node_num < end_node_num);
                        // In this mode each node takes the parent's current hierarchy matrix, and
                        // no packet is used.
                        if (SceneObjects.ObjectBase.IsAllDeriveParentNode(res_))
                        {
                            Primitives.CommonPrimitiveManipulator.SetAllDriveParentMatrix(prim_param_array_, start_node_num, end_node_num, parent.Base().HierarchyMatrix(), parent.Base().HierarchyMatrixRowLength());
                        }
                        else
                        {
                            // The snapshot is stored in the packet of the range's first node, so
                            // each activated range keeps one generate-time parent matrix.
                            Primitives.Packet packet = packet_array_[start_node_num];
                            packet.generate_time_hierarchy_parent_matrix_.@set(parent.Base().HierarchyMatrix());
                            packet.generate_time_hierarchy_parent_matrix_row_length_.@set(parent.Base().HierarchyMatrixRowLength());
                            // The copied matrix is adjusted for this resource before any node
                            // reads it.
                            SceneObjects.ObjectBase.FixGenerateTimeMatix(packet.generate_time_hierarchy_parent_matrix_, res_);
                            if (SceneObjects.ObjectBase.IsAllDeriveGenerateParentNode(res_))
                            {
                                Primitives.CommonPrimitiveManipulator.SetAllDriveParentMatrix(prim_param_array_, start_node_num, end_node_num, packet.generate_time_hierarchy_parent_matrix_, packet.generate_time_hierarchy_parent_matrix_row_length_);
                            }
                            else
                            {
                                Primitives.CommonPrimitiveManipulator.SetAllDriveGenerateTimeParentMatrix(prim_param_array_, start_node_num, end_node_num, packet.generate_time_hierarchy_parent_matrix_, packet.generate_time_hierarchy_parent_matrix_row_length_);
                            }
                        }
                        
                        // Every node in the range remembers its parent; MakeDeriveMatrix reads
                        // this array for nodes in the generate-time mode.
                        for (int i = start_node_num; i < end_node_num; ++i)
                            parent_info_array_[i] = parent;
                    }
                    
                    /// <summary>
                    /// Initialises primitive state for the node range, then resets each node's
                    /// field slots against the matching child resource.
                    /// </summary>
                    protected override void ActivateNode(int start_node_num, int end_node_num, PrimGenerator gen)
                    {
                        MathUtil.ML_ASSERT(start_node_num < end_node_num);
                        Primitives.model.PrimitiveManipulator.Initialize(prim_param_array_, start_node_num, end_node_num, res_, random_, SceneObjects.RootNodeBase.RandomSeed());
                        if (field_buffer_ != null)
                        {
                            List<fileformat.BinaryFormat.Base> child_array = Res().ChildArray();
                            int child_count = child_array.Count;
                            // Field slots are laid out node by node, one per child resource: with
                            // 3 children, node 4 uses slots 12, 13 and 14.
                            for (int i = start_node_num; i < end_node_num; ++i)
                                for (int j = 0; j < child_count; ++j)
                                    field_buffer_[i * child_count + j].Initialize(Res().ChildArray()[j], random_);
                        }
                    }
                
                    /// <summary>
                    /// Rebuilds derived matrices each frame only in the generate-time mode; the two
                    /// all-derive modes already set matrices at activation.
                    /// </summary>
                    protected override void MakeDeriveMatrix()
                    {
                        if (0 < active_node_count_)
                        {
                            if (!SceneObjects.ObjectBase.IsAllDeriveParentNode(res_) && !SceneObjects.ObjectBase.IsAllDeriveGenerateParentNode(res_))
                                prim.PrimitiveManipulator.SetDriveMatrix(packet_array_, prim_param_array_, active_node_count_, active_node_index_, res_, parent_info_array_);
                        }
                    }
                    
                    /// <summary>
                    /// Updates primitives in begin to end and returns the value the primitive
                    /// update reports for the last finished node, or 0 when primitives were never
                    /// allocated.
                    /// </summary>
                    protected override int UpdatePrimitive(UpdateInfo info, int begin, int end, int offset_index)
                    {
                        MathUtil.ML_ASSERT(begin <= end);
                        MathUtil.ML_ASSERT(end <= max_node_count_);
                        int last_finished_node_num = 0;
                        if (prim_param_array_ != null)
                            last_finished_node_num = Primitives.model.PrimitiveManipulator.Update(prim_param_array_, begin, end, active_node_index_, offset_index, info, res_, random_);
                        return last_finished_node_num;
                    }
                    
                    /// <summary>
                    /// Advances every field slot of every active node, passing the node's life rate
                    /// and random seed.
                    /// </summary>
                    protected override void UpdateField(UpdateInfo info)
                    {
                        if (field_buffer_ != null)
                        {
                            List<fileformat.BinaryFormat.Base> child_array = Res().ChildArray();
                            int child_count = child_array.Count;
                            for (int active_prim = 0; active_prim < active_node_count_; active_prim++)
                            {
                                // Active nodes are reached through active_node_index_, so only
                                // live slots are touched, whatever their buffer order.
                                int cur_node_index = active_node_index_[active_prim];
                                prim.Primitive param = prim_param_array_[cur_node_index];
                                PrimitiveUpdateInfo puinfo;
                                puinfo.life_rate_ = param.LifeRate();
                                puinfo.random_seed_ = param.random_seed_;
                                for (int i = 0; i < child_count; ++i)
                                {
                                    field_buffer_[cur_node_index * child_count + i].Update(
                                        info,
                                        Res().ChildArray()[i],
                                        puinfo
                                    );
                                }
                            }
                        }
                    }
                    
                    /// <summary>
                    /// Rebuilds each active node's combined field influence from all of its field
                    /// slots.
                    /// </summary>
                    protected override void PrepareField(EffectSystem.UpdateInfo info)
                    {
                        
                        if (field_buffer_ != null)
                        {
                            List<fileformat.BinaryFormat.Base> child_array = Res().ChildArray();
                            int child_count = child_array.Count;
                            for (int active_prim = 0; active_prim < active_node_count_; active_prim++)
                            {
                                int cur_node_index = active_node_index_[active_prim];
                                prim.Primitive param = prim_param_array_[cur_node_index];
                              
                                PrimitiveUpdateInfo puinfo;
                                puinfo.life_rate_ = param.LifeRate();
                                puinfo.random_seed_ = param.random_seed_;
                                // The accumulated field info is cleared first, and each field then
                                // adds to it through ref. The scale passed is only the X component
                                // of the node's scale.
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
                    /// Z-sorts active nodes, fills the shared draw info, then writes vertices for
                    /// each generator's share of active nodes in turn.
                    /// </summary>
                    protected override void MakeVertex(Drawing.Interface dst, DrawInfo info)
                    {
                        if (0 < active_node_count_)
                        {
                            // Describes the emitter's whole vertex area for the sort: start of its
                            // vertex buffer, size of one primitive's vertices, and emitter index.
                            WholeZInfo whole_z_info;
                            whole_z_info = new WholeZInfo();
                            whole_z_info.is_enabled_ = root_.IsEnableZSort();
                            whole_z_info.vertex_head_ = root_.VertexBuffer(ResourceEmitterIndex(), 0);
                            whole_z_info.prim_vtx_size_ = dst.VertexBufferSize(1);
                            whole_z_info.emitter_index_ = ResourceEmitterIndex();
                            prim.PrimitiveManipulator.ZSort(prim_param_array_, active_node_count_, active_node_index_, info, res_, whole_z_info, prim_z_list_);
                            
                            // Draw info is reset each frame: parent colour starts black, index 0,
                            // and colour scale and offset come from the root.
                            packetDrawInfo.parent_color_.@set(MathUtil.color_rgba.Black);
                            packetDrawInfo.index_ = 0;
                            packetDrawInfo.color_scale_.@set(root_.ColorScale());
                            packetDrawInfo.offset_position_.@set(root_.OffsetPosition());
                            
                            // The facing position is the translation of the root's hierarchy
                            // matrix, read through the static scratch vector.
                            root_.HierarchyMatrix().translate(ref hierarchyTranslation);
                            packetDrawInfo.facing_position_.@set(hierarchyTranslation);
                            prim.PrimitiveManipulator.SetFacingSetting(packetDrawInfo, info, res_);
                            
                            // Vertex output is bracketed by a prepare-begin and prepare-end pair,
                            // with a begin and end pair inside for each generator that has nodes
                            // this frame.
                            dst.PrepareBeginMakeVertex(root_, ResourceEmitterIndex());
                            int cur_prim_index = 0;
                            for (int cur_gen = 0; cur_gen < active_gen_count_; ++cur_gen)
                            {
                                PrimGenerator gen = generator_array_[cur_gen];
                                // Generators with no active nodes this frame are skipped, without
                                // a begin or end call.
                                if (gen.ActiveCountPerFrame() != 0)
                                {
                                    dst.BeginMakeVertex(root_, ResourceEmitterIndex());
                        
                                    // Reserves vertex space for this generator's nodes; -1 means
                                    // no space was given, and then no vertices are written but
                                    // EndMakeVertex is still called.
                                    int start_vtx = root_.VertexBuffer(ResourceEmitterIndex(), dst.VertexBufferSize(gen.ActiveCountPerFrame()));
                                    if (res_.Basic_Meta_Display() && start_vtx != -1)
                                    {
                                        packetDrawInfo.all_active_child_count_ = gen.ActiveCountPerFrame();
                                        packetDrawInfo.parent_color_.@set(gen.GetParentParam().ParentColor());
                                        // Writes this generator's slice of active_node_index_,
                                        // starting at cur_prim_index, using the generator's parent
                                        // colour.
                                        prim.PrimitiveManipulator.MakeVertex((Drawing.Model)dst, prim_param_array_, gen.ActiveCountPerFrame(), active_node_index_, cur_prim_index, info, packetDrawInfo, res_, start_vtx, root_.IsEnabledBm2());
                                        // The slice start advances by the generator's count, so
                                        // active_node_index_ is read in generator order.
                                        cur_prim_index += gen.ActiveCountPerFrame();
                                    }
                        
                                    dst.EndMakeVertex(root_, ResourceEmitterIndex());
                                }
                            }
                            
                            dst.PrepareEndMakeVertex(root_, ResourceEmitterIndex());
                        }
                    }
                    
                    /// <summary>
                    /// Returns the typed resource as its base type; the field code reads its
                    /// ChildArray to match field slots to children.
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
