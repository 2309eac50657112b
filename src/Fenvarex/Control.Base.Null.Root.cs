/*
 * Drives a tree of particle-effect control nodes through setup, per-frame update and drawing. Base
 * holds the recursion shared by every node: allocation, counting and update calls pass down
 * through child_buffer_, and Update runs a fixed pipeline of generation, control, fields, parent
 * influence, field preparation and then children. Null keeps a ring of node slots that its
 * generator slots fill. Each slot has parallel control, hierarchy and field state, and
 * UpdateControl builds an active-index list that the later steps read. Root owns a single
 * RootNodeBase, sizes emitter, node and Z lists, activates the tree and brackets vertex building
 * and drawing.
 */
namespace Fenvarex
{
    using System.Collections.Generic;
    
    using Xna = Microsoft.Xna.Framework;
    
    using d3d_matrix = Microsoft.Xna.Framework.Matrix;
    using d3d_vector4 = Microsoft.Xna.Framework.Vector4;

    using int32 = System.Int32;
    using float32 = System.Single;
    using uint32_t = System.UInt32;

    public partial class EffectSystem
    {
        public partial class SceneObjects
        {
            public partial class control
            {
                public partial class Base : ObjectInterface
                {
                    /// <summary>
                    /// Runs one frame for this node and then its subtree, unless the node has
                    /// already expired. The order matters. UpdateControl fills active_node_index_
                    /// and active_count_per_frame_, which UpdateField, UpdateParentInfl and
                    /// PrepareField read. Children run last, so the hierarchy matrices and blend
                    /// colors they read from parent nodes are this frame's values.
                    /// </summary>
                    public virtual void Update(UpdateInfo info)
                    {
                        // IsInitialized only checks that root_ was set, so Initialize must have
                        // run before the first Update.
                        MathUtil.ML_ASSERT(this.IsInitialized());
                
                        // is_expired_ latches. Once IsExpired has returned true, every later
                        // Update is skipped until ActivateGenerator clears the flag.
                        if (!this.is_expired_)
                        {
                            this.UpdateGenerator(info);
                            this.UpdateControl(info);
                            this.UpdateField(info);
                            this.UpdateParentInfl();
                            this.PrepareField(info);
                            this.UpdateChild(info);
                            // The expiry test runs after the children have updated, so a check
                            // based on the children sees their state for this frame.
                            this.is_expired_ = this.IsExpired();
                        }
                    }
                    /// <summary>
                    /// Default expiry for a node type without its own rule: it never expires.
                    /// </summary>
                    public virtual bool IsExpired() { return false; }

                    /// <summary>
                    /// Holds one resource per field child, in child order. Entry j describes the
                    /// j-th field object in every node's group inside field_buffer_.
                    /// </summary>
                    protected List<fileformat.BinaryFormat.Base> field_res_ = new List<fileformat.BinaryFormat.Base>(); // field_buffer_ の並びに対応する子のフィールドのリソース

                    /// <summary>
                    /// Counts the field-type children in the resource and records their resources.
                    /// It then builds field_buffer_ as node_count groups of field objects, one
                    /// group per node, each in child order. Example: two field children and 3 nodes
                    /// give 6 entries, and node 2's fields sit at 4 and 5.
                    /// </summary>
                    private bool AllocNode(int32 node_count)
                    {
                        this.AllocNodeBase(node_count);

                        // Children of any other node type match no case, so they neither count as
                        // fields nor get a slot.
                        var child_array = this.Res().ChildArray();

                        if (child_array.Count != 0)
                        {
                            for(int i=0,i_max=child_array.Count; i<i_max; ++i)
                            {
                                switch (child_array[i].node_header.node_type_)
                                {
                                    // field
                                    case NodeTypeConst.NodeTypeConst_FieldCollision:
                                        this.field_count_++;
                                        break;
                                    case NodeTypeConst.NodeTypeConst_FieldDeceleration:
                                        this.field_count_++;
                                        break;
                                    case NodeTypeConst.NodeTypeConst_FieldGoal:
                                        this.field_count_++;
                                        break;
                                    case NodeTypeConst.NodeTypeConst_FieldGravity:
                                        this.field_count_++;
                                        break;
                                    case NodeTypeConst.NodeTypeConst_FieldRadialpower:
                                        this.field_count_++;
                                        break;
                                    case NodeTypeConst.NodeTypeConst_FieldVortex:
                                        this.field_count_++;
                                        break;
                                    case NodeTypeConst.NodeTypeConst_FieldWind:
                                        this.field_count_++;
                                        break;
                                }
                                // The add happens only in the pass where field_count_ has just
                                // grown. Each field child therefore adds exactly one resource, and
                                // the resource list stays aligned with the slot order inside each
                                // node's group.
                                if (this.field_res_.Count < this.field_count_) this.field_res_.Add(child_array[i]);
                            }   
                        }

                        // With no field children, field_buffer_ stays unassigned. UpdateField,
                        // PrepareField and ActivateNode test it for null before indexing.
                        if (this.field_count_ != 0)
                        {
                            // Capacity is only a hint. The nested loops below add node_count *
                            // field_count_ entries, in node-major order.
                            this.field_buffer_ = new List<field.Base>(node_count * this.field_count_);
                            
                            // The outer loop runs over nodes and the inner loop over children, so
                            // index node * field_count_ + j gives node node's j-th field. Every
                            // other method indexes the buffer this way.
                            for(int j=0; j<node_count; ++j)
                            {
                                for(int i=0,i_max=child_array.Count; i<i_max; ++i)
                                {
                                    switch (child_array[i].node_header.node_type_)
                                    {
                                        // field
                                        case NodeTypeConst.NodeTypeConst_FieldCollision:
                                            this.field_buffer_.Add(new field.collision.Field());
                                            break;
                                        case NodeTypeConst.NodeTypeConst_FieldDeceleration:
                                            this.field_buffer_.Add(new field.deceleration.Field());
                                            break;
                                        case NodeTypeConst.NodeTypeConst_FieldGoal:
                                            this.field_buffer_.Add(new field.goal.Field());
                                            break;
                                        case NodeTypeConst.NodeTypeConst_FieldGravity:
                                            this.field_buffer_.Add(new field.gravity.Field());
                                            break;
                                        case NodeTypeConst.NodeTypeConst_FieldRadialpower:
                                            this.field_buffer_.Add(new field.radialpower.Field());
                                            break;
                                        case NodeTypeConst.NodeTypeConst_FieldVortex:
                                            this.field_buffer_.Add(new field.vortex.Field());
                                            break;
                                        case NodeTypeConst.NodeTypeConst_FieldWind:
                                            this.field_buffer_.Add(new field.wind.Field());
                                            break;
                                    }
                                }   
                            }
                        }
                        
                        return true;
                    }

                    /// <summary>
                    /// Hook for subclasses to allocate their per-node arrays, sized by the node
                    /// count. Base allocates nothing.
                    /// </summary>
                    public virtual void AllocNodeBase(int32 count) { }

                    /// <summary>
                    /// Recurses AllocateParam into each direct child and always reports success.
                    /// </summary>
                    protected bool AllocateChildParam()
                    {
                        foreach (var child in this.child_buffer_)
                        {
                            child.AllocateParam();
                        }

                        return true;
                    }

                    /// <summary>
                    /// Sums the emitter counts reported by the whole subtree. A Base node adds
                    /// nothing itself, so with no children the result is 0.
                    /// </summary>
                    public int32 CalcEmitterCount()
                    {
                        int32 count = 0;
                        
                        foreach (var child in this.child_buffer_)
                        {
                            count += child.CalcEmitterCount();
                        }

                        return count;
                    }

                    /// <summary>
                    /// Passes the shared initialize info down to every child so each can record its
                    /// emitter information.
                    /// </summary>
                    public void SetResEmitterInfo(InitializeInfo initialize_info)
                    {
                        foreach (var child in this.child_buffer_)
                        {
                            child.SetResEmitterInfo(initialize_info);
                        }
                    }

                    /// <summary>
                    /// Total primitive count of the subtree, summed from the children. Root uses it
                    /// to size the Z-sort list.
                    /// </summary>
                    public virtual int32 MaxPrimCount()
                    {
                        int32 count = 0;
                        
                        foreach (var child in this.child_buffer_)
                        {
                            count += child.MaxPrimCount();
                        }

                        return count;
                    }

                    /// <summary>
                    /// Resets generator and node ring counters, initializes each child with its own
                    /// resource, then seeds this node's random generator.
                    /// </summary>
                    public void Initialize(fileformat.BinaryFormat.Base res, InitializeInfo initialize_info)
                    {
                        // The root reference taken from the initialize info is what IsInitialized
                        // checks, and it is what expiry and field code later receive.
                        this.root_ = initialize_info.Root();
                        this.active_gen_count_ = 0;
                        this.current_gen_pointer_ = 0;
                        this.active_node_count_ = 0;
                        this.current_node_pointer_ = 0;
                        this.generate_child_remain_ = 0;

                        // Children are initialized before this node's own random seed is set, and
                        // each is passed its own Res(), not the resource given here.
                        foreach (var child in this.child_buffer_)
                        {
                            child.Initialize(child.Res(), initialize_info);
                        }

                        // The random seed is chosen by the subclass. Null picks it from the
                        // resource's seed mode.
                        this.InitializeRandom();
                    }

                    /// <summary>
                    /// Hook that initializes control and field state for node slots in the
                    /// half-open range [start, end). Base does nothing.
                    /// </summary>
                    public virtual void ActivateNode(int32 start_node_num, int32 end_node_num) {}
                    /// <summary>
                    /// Hook that attaches node slots in [start, end) to a parent node. Base asserts
                    /// because only subclasses with node storage can do this.
                    /// </summary>
                    public virtual void ActivateNodeDependParent(int32 start_node_num, int32 end_node_num, NodeBase parent_node)
                    {
                        MathUtil.ML_ASSERT(false);
                        return;
                    }
                    public virtual void ActivateChildGenerator(int32 start_node_num, int32 end_node_num)
                    {
                        MathUtil.ML_ASSERT(false);
                        return;
                    }
                    
                    /// <summary>
                    /// Starts one generation cycle in every direct child, with the given node as
                    /// parent. The children then emit nodes that inherit from it.
                    /// </summary>
                    public void ActivateChildGenerator(NodeBase parent)
                    {
                        foreach (var child in this.child_buffer_)
                        {
                            child.ActivateGenerator(parent);
                        }
                    }
            
                    /// <summary>
                    /// Hook that claims a generator slot bound to a parent. Base asserts if it is
                    /// reached.
                    /// </summary>
                    public virtual void ActivateGenerator(NodeBase parent)
                    {
                        MathUtil.ML_ASSERT(false);
                        return;
                    }
            
                    /// <summary>
                    /// Base has no resource and returns null. Subclasses return their typed
                    /// resource.
                    /// </summary>
                    public virtual fileformat.BinaryFormat.Base Res() { return null; }
            
                    public virtual void InitializeRandom() { }
                    
                    /// <summary>
                    /// Recurses the particle-count setup into every child. Base holds no particles
                    /// of its own.
                    /// </summary>
                    public void SetMaxParticleCount()
                    {
                        foreach (var child in this.child_buffer_)
                        {
                            child.SetMaxParticleCount();
                        }
                    }
                    
                    /// <summary>
                    /// Updates each direct child in list order. Each child runs its own full Update
                    /// pipeline.
                    /// </summary>
                    public void UpdateChild(UpdateInfo info)
                    {
                        foreach (var child in child_buffer_)
                        {
                            child.Update(info);
                        }
                    }
                    
                    /// <summary>
                    /// True only when every direct child reports expired. It is also true when the
                    /// node has no children.
                    /// </summary>
                    protected bool Child_IsExpired()
                    {
                        foreach (var child in child_buffer_)
                        {
                            if (!child.IsAllExpired())
                                return false;
                        }

                        return true;
                    }
            
                    /// <summary>
                    /// The five per-frame hooks below assert when reached on Base, so any subclass
                    /// that uses Base.Update must override all of them. Null overrides each one,
                    /// while Root replaces Update itself.
                    /// </summary>
                    public virtual void UpdateGenerator(UpdateInfo info)
                    {
                        MathUtil.ML_ASSERT(false);
                        return;
                    }
                    protected virtual void UpdateControl(UpdateInfo info)
                    {
                        MathUtil.ML_ASSERT(false);
                        return;
                    }
                    protected virtual void UpdateParentInfl()
                    {
                        MathUtil.ML_ASSERT(false);
                        return;
                    }
                    protected virtual void UpdateField(UpdateInfo info)
                    {
                        MathUtil.ML_ASSERT(false);
                        return;
                    }
                    protected virtual void PrepareField(UpdateInfo info)
                    {
                        MathUtil.ML_ASSERT(false);
                        return;
                    }
            
                    /// <summary>
                    /// Vertex building for Base only walks the children, since a control node emits
                    /// no geometry of its own. Root wraps this in a vertex buffer.
                    /// </summary>
                    public virtual void MakeVertex(DrawInfo info)
                    {
                        MathUtil.ML_ASSERT(this.IsInitialized());

                        this.MakeChildVertex(info);
                    }

                    private void MakeChildVertex(DrawInfo info)
                    {
                        foreach(var child in this.child_buffer_)
                        {
                            child.MakeVertex(info);
                        }
                    }   

                    /// <summary>
                    /// Passes the active-count reset down to every child.
                    /// </summary>
                    public void ResetActiveCount()
                    {
                        foreach(var child in this.child_buffer_)
                        {
                            child.ResetActiveCount();
                        }
                    }
                    
                    /// <summary>
                    /// Returns the latched flag from the last Update, not a fresh evaluation of
                    /// IsExpired.
                    /// </summary>
                    public bool IsAllExpired()
                    {
                        return this.is_expired_;
                    }
                    
                    /// <summary>
                    /// Initialized means Initialize has stored a non-null root.
                    /// </summary>
                    public bool IsInitialized()
                    {
                        return !(this.root_ == null);                
                    }
                    
                };

                /// <summary>
                /// Control node that emits child nodes over time. Generator slots, each bound to a
                /// parent node, produce counts of new nodes. These fill a ring of max_node_count_
                /// slots, each with its own control parameters, hierarchy node and field objects.
                /// </summary>
                public class Null : Base
                {
                    /// <summary>
                    /// Seed holder that InitializeRandom reuses to seed random_.
                    /// </summary>
                    MathUtil.random.seed_info seedInfo = new MathUtil.random.seed_info();
            
                    Resources.Null res_ = null;
            
                    /// <summary>
                    /// The generator slots and their parent bindings are parallel lists, indexed by
                    /// the generator ring pointer.
                    /// </summary>
                    protected List<policy.ChildGenerateTiming_Generate> generator_array_ = null;
                    protected List<NodeParam> node_param_array_ = null;
                    protected List<NodeBase> node_base_array_ = null;
                    protected List<ControlParam> control_param_array_ = null;
                    /// <summary>
                    /// Compact list of the node slots processed by the last UpdateControl, in ring
                    /// order. Only its first active_count_per_frame_ entries are valid.
                    /// </summary>
                    protected List<int32> active_node_index_ = null;

                    /// <summary>
                    /// Static scratch values shared by every Null instance and overwritten on each
                    /// use, so they never carry data between calls.
                    /// </summary>
                    static MathUtil.vector3d tempVector = new MathUtil.vector3d();
                    static MathUtil.matrix44 tempMatrix = new MathUtil.matrix44();

                    /// <summary>
                    /// The resource must be a Resources.Null. The cast throws on any other type.
                    /// </summary>
                    public Null(fileformat.BinaryFormat.Base res)
                    {
                        this.res_ = (Resources.Null)res;
                    }
            
                    /// <summary>
                    /// Sets the generator ring size from the parent's generation count and sizes
                    /// the node ring to fit every node those generators can emit. It also
                    /// propagates sizing to children and returns the total lifespan from the timing
                    /// policy.
                    /// </summary>
                    public override int32 FixGenCount(InitialAllocInfo info, float32 gen_scale)
                    {
                        this.max_gen_count_ = info.ParentMaxGenCount();
                        // The product is truncated. Example: 2 parent generations × 5 nodes each ×
                        // gen_scale 1.5 gives 15 slots.
                        this.max_node_count_ =
                            (int32)(info.ParentMaxGenCount()*policy.ChildGenerateTiming_Generate.CalcTotalGenerateNodeCount(this.res_)*gen_scale);
                        
                        // Children are sized from this node's node count, and their result can
                        // change the count for the AllChildExpired mode below.
                        int32 max_child_gen_count = this.FixChildGenCount(this.max_node_count_, gen_scale);
            
                        int32 total_life_span = policy.ChildGenerateTiming_Generate.CalcTotalLifeSpan(this.res_);
            
                        switch (this.res_.Basic_Basic_ExpirationType())
                        {
                            case ExpirationTypeConst.ExpirationTypeConst_Life:
                                break;
                                    
                            // A node of this type lives until its children expire, so the ring is
                            // sized again from the child generation count. A result of -1 from the
                            // children leaves the scaled size unchanged.
                            case ExpirationTypeConst.ExpirationTypeConst_AllChildExpired:
                                {
                                    if (max_child_gen_count == -1)
                                    {
                                        break;
                                    }
                                    else
                                    {
                                        // This recomputation does not apply gen_scale again.
                                        this.max_node_count_ =
                                            info.ParentMaxGenCount()*policy.ChildGenerateTiming_Generate.CalcTotalGenerateNodeCount(this.res_, max_child_gen_count);
                                    }
                                }
                                break;
            
                            default:
                                MathUtil.ML_ASSERT(false);
                                break;
                        }
            
                        return total_life_span;
                    }
                    
                    /// <summary>
                    /// Creates node_count generator slots, each paired with a NodeParam at the same
                    /// index, all filled with fresh objects.
                    /// </summary>
                    public override bool AllocGenerator(int32 node_count)
                    {
                        this.generator_array_ = new List<policy.ChildGenerateTiming_Generate>(node_count);
            
                        this.node_param_array_ = new List<NodeParam>(node_count);
            
                        for (int i = 0; i < node_count; i++)
                        {
                            this.generator_array_.Add(new policy.ChildGenerateTiming_Generate());
                            this.node_param_array_.Add(new NodeParam());
                        }
            
                        return !(this.generator_array_ == null || this.node_param_array_ == null);
                    }
            
                    /// <summary>
                    /// Allocates the three per-node lists with one entry per ring slot, so any
                    /// index below node_count is valid in each.
                    /// </summary>
                    public override void AllocNodeBase(int32 node_count)
                    {
                        this.node_base_array_ = new List<NodeBase>(node_count);
            
                        this.control_param_array_ = new List<ControlParam>(node_count);
            
                        this.active_node_index_ = new List<int32>(node_count);
            
                        for (int i = 0; i < node_count; i++)
                        {
                            this.node_base_array_.Add(new NodeBase());
                            this.control_param_array_.Add(new ControlParam());
                            this.active_node_index_.Add(0);
                        }
                    }
                    
                    /// <summary>
                    /// Seeds random_ with either the root node's seed or a fixed seed stored in the
                    /// resource. Any other seed mode asserts and leaves the generator unseeded.
                    /// </summary>
                    public override void InitializeRandom()
                    {
                        switch(this.res_.Generate_Basic_RandomSeedType())
                        {
                            case RandomSeedTypeConst.RandomSeedTypeConst_RootNode:
                                this.seedInfo.set1(RootNodeBase.RandomSeed());
                                this.random_.set_seed(this.seedInfo);
                                break;

                            case RandomSeedTypeConst.RandomSeedTypeConst_RootNodeSeedAssign:
                                this.seedInfo.set1((uint32_t)this.res_.Generate_Basic_RandomSeed());
                                this.random_.set_seed(this.seedInfo);
                                break;

                            default:
                                MathUtil.ML_ASSERT(false);
                                break;
                        }
                    }
                        
                    /// <summary>
                    /// Initializes control parameters and then field objects for node slots in
                    /// [start, end). Each call draws from random_, so the order of activation
                    /// affects the values produced.
                    /// </summary>
                    public override void ActivateNode(int32 start_node_num, int32 end_node_num)
                    {
                        MathUtil.ML_ASSERT(start_node_num<end_node_num);
            
                        for (int i = start_node_num; i < end_node_num; i++)
                        {
                            PrimitiveInitializeInfo info;
                            info.random_seed_ = RootNodeBase.RandomSeed();
            
                            // Each slot gets a fresh control state built from the resource,
                            // random_ and the root seed.
                            ControlManipulator.Initialize(this.res_, this.random_, this.control_param_array_[i], info);
                        }
            
                        // Fields follow control. Slot i's fields live at i * field_count_ + j and
                        // use field_res_[j].
                        if (this.field_buffer_ != null)
                        {
                            for (int i = start_node_num; i < end_node_num; i++)
                            {
                                for (int j = 0; j < this.field_count_; j++)
                                {
                                    this.field_buffer_[i * this.field_count_ + j].Initialize(this.field_res_[j], this.random_);
                                }
                            }
                        }
                    }
                    /// <summary>
                    /// Binds slots in [start, end) to a new parent and fixes their generation-time
                    /// transform. It then starts this node's children generating from each of these
                    /// slots.
                    /// </summary>
                    public override void ActivateNodeDependParent(int32 start_node_num, int32 end_node_num, NodeBase parent)
                    {
                        MathUtil.ML_ASSERT(start_node_num<end_node_num);
            
                        for (int i = start_node_num; i < end_node_num; i++)
                        {
                            // A missing NodeBase is created and stored on demand, so a slot left
                            // null is filled the first time it is activated.
                            NodeBase parent_node = this.node_base_array_[i];
                            if (parent_node == null)
                            {
                                parent_node = new NodeBase();
                                this.node_base_array_[i] = parent_node;
                            }
                                
                            parent_node.SetParent(parent);
                                
                            // The parent's hierarchy matrix at the moment of emission is stored.
                            // The translate, rotate and scale influence modes then decide what is
                            // kept from it.
                            parent_node.SetGenerateTimeHierarchyParentMatrix(parent.HierarchyMatrix());
                            parent_node.FixGenerateTimeMatix(
                                this.res_.Basic_ParentNodeInfluence_TranslateParentNodeInfluenceType(),
                                this.res_.Basic_ParentNodeInfluence_RotateParentNodeInfluenceType(),
                                this.res_.Basic_ParentNodeInfluence_ScaleParentNodeInfluenceType());
                                
                            // Row lengths of the fixed matrix are cached next to it. tempVector is
                            // passed by ref as scratch.
                            parent_node.SetGenerateTimeHierarchyParentMatrixRowLength(
                                parent_node.GenerateTimeHierarchyParentMatrix().row_length(ref tempVector));
            
                            // The live hierarchy matrix starts equal to the generation-time matrix
                            // until UpdateParentInfl recomputes it.
                            parent_node.SetHierarchyMatrix(parent_node.GenerateTimeHierarchyParentMatrix());
                            parent_node.SetHierarchyMatrixRowLength(parent_node.GenerateTimeHierarchyParentMatrixRowLength());
                        }
            
                        // Grandchild generators start only after every slot in the range has its
                        // parent and matrices set.
                        this.ActivateChildGenerator(start_node_num, end_node_num);
                    }
                    /// <summary>
                    /// Activates the children's generators once per slot in [start, end), with that
                    /// slot's NodeBase as parent.
                    /// </summary>
                    public override void ActivateChildGenerator(int32 start_node_num, int32 end_node_num)
                    {
                        for (int i = start_node_num; i < end_node_num; i++)
                        {
                            this.ActivateChildGenerator(this.node_base_array_[i]);
                        }
                    }
                        
                    /// <summary>
                    /// Claims the next generator slot in the ring, resets its timing from the
                    /// resource, and binds it to the parent. Example with max_gen_count_ 3: slots
                    /// 0, 1, 2 and then 0 again, which replaces the oldest binding.
                    /// </summary>
                    public override void ActivateGenerator(NodeBase parent) //生成を開始する関数
                    {
                        this.is_expired_ = false;
            
                        // The slot pointed at is reused whether or not its previous generation has
                        // finished.
                        policy.ChildGenerateTiming_Generate timing = this.generator_array_[this.current_gen_pointer_];
                        NodeParam param = this.node_param_array_[this.current_gen_pointer_];
            
                        timing.Initialize(this.res_, this.random_);
                        param.SetParentParam(parent);
            
                        // The pointer wraps to 0 once it reaches max_gen_count_, so it stays
                        // within [0, max_gen_count_).
                        this.current_gen_pointer_++;
                        if (this.max_gen_count_ <= this.current_gen_pointer_)
                        {
                            this.current_gen_pointer_ = 0;
                        }
            
                        // active_gen_count_ counts up to max_gen_count_ and stays there, so after
                        // wrap-around UpdateGenerator walks every slot.
                        if (this.active_gen_count_ < this.max_gen_count_)
                        {
                            this.active_gen_count_++;
                        }
                    }
            
                    public override fileformat.BinaryFormat.Base Res() { return this.res_; }
            
                    /// <summary>
                    /// Decides expiry from the resource's expiration mode. Both modes first require
                    /// every generator slot to have emitted all its nodes.
                    /// </summary>
                    public override bool IsExpired()
                    {
                        MathUtil.ML_STATIC_ASSERT(true);
                        MathUtil.ML_STATIC_ASSERT(true);
                        MathUtil.ML_STATIC_ASSERT(true);
            
                        switch (this.res_.Basic_Basic_ExpirationType())
                        {
                            // Life mode: expired once generation is complete and every activated
                            // node's control lifetime has ended.
                            case ExpirationTypeConst.ExpirationTypeConst_Life:
                                for (int i = 0; i < this.max_gen_count_; i++)
                                {
                                    if (!this.generator_array_[i].IsAllChildGenerated(this.res_, this.root_))
                                    {
                                        return false;
                                    }
                                }
            
                                for (int i = 0; i < this.active_node_count_; i++)
                                {
                                    if (!this.control_param_array_[i].IsExpired())
                                    {
                                        return false;
                                    }
                                }
                                // With no nodes ever activated this returns false, so a Life node
                                // that emitted nothing does not expire.
                                return this.active_node_count_ != 0;
                                    
                            // AllChildExpired mode: after generation completes, expiry depends
                            // only on whether all direct children have expired.
                            case ExpirationTypeConst.ExpirationTypeConst_AllChildExpired:
                                for (int i = 0; i < this.max_gen_count_; i++)
                                {
                                    if (!this.generator_array_[i].IsAllChildGenerated(this.res_, this.root_))
                                    {
                                        return false;
                                    }
                                }
            
                                return this.Child_IsExpired();
            
                            default:
                                MathUtil.ML_ASSERT(false);
                                return false;
                        }
                    }
                        
                    /// <summary>
                    /// For each active generator, converts its per-frame emission into whole nodes,
                    /// carrying the fraction over. It then activates that many ring slots from
                    /// current_node_pointer_, splitting the range when it crosses the end of the
                    /// ring.
                    /// </summary>
                    public override void UpdateGenerator(UpdateInfo info)
                    {
                        for(int i=0; i<this.active_gen_count_; ++i)
                        {
                            // The remainder adds up across frames. Example at scale 1: 0.4 gives 0
                            // nodes with 0.4 kept, then 0.8 gives 0, then 1.2 gives 1 node with
                            // 0.2 kept. A single remainder is shared by all generator slots.
                            float32 generate_node_count =
                                this.generator_array_[i].Update(info, this.res_, this.random_, this.root_)
                                   *info.GenerateChildScale()+this.generate_child_remain_;
            
                            // The float-to-int cast truncates toward zero, so only whole nodes are
                            // emitted and the fraction stays in generate_child_remain_.
                            int32 n_generate_node_count = (int32)(generate_node_count);
                            this.generate_child_remain_ = generate_node_count-n_generate_node_count;
                            if (0 < n_generate_node_count)
                            {
                                // No more than the ring size is emitted in one step, so a range
                                // never laps itself.
                                n_generate_node_count = MathUtil.minimum(n_generate_node_count, this.max_node_count_);
                                    
                                // Positive when the new nodes run past the ring end. Example: 10
                                // slots, pointer 8, 4 nodes gives 2. Slots 8–9 and then 0–1 are
                                // activated.
                                int32 update_index_range = this.current_node_pointer_+n_generate_node_count-this.max_node_count_;
                                if (0 < update_index_range)
                                {
                                    this.ActivateNodeDependParent(
                                        this.current_node_pointer_, this.max_node_count_, this.node_param_array_[i].Parent());
            
                                    this.ActivateNodeDependParent(0, update_index_range, this.node_param_array_[i].Parent());
            
                                    this.ActivateNode(this.current_node_pointer_, this.max_node_count_);
                                    this.ActivateNode(0, update_index_range);
                                }
                                else
                                {
                                    // No wrap is needed: one contiguous range is bound to the
                                    // generator's parent and then initialized.
                                    this.ActivateNodeDependParent(
                                        this.current_node_pointer_, this.current_node_pointer_+n_generate_node_count, this.node_param_array_[i].Parent());
                                    this.ActivateNode(this.current_node_pointer_, this.current_node_pointer_+n_generate_node_count);
                                }
                                // Moves the pointer forward and wraps it back into [0,
                                // max_node_count_). With the example above, 8 + 4 becomes 2.
                                this.current_node_pointer_ += n_generate_node_count;
                                while (!(this.max_node_count_ > this.current_node_pointer_))
                                {
                                    this.current_node_pointer_ -= this.max_node_count_;
                                }
            
                                // The active count grows to the ring size and stops there. After
                                // that, the ring is full and old slots are being overwritten.
                                this.active_node_count_ += n_generate_node_count;
                                if (!(this.max_node_count_ > this.active_node_count_))
                                {
                                    this.active_node_count_ = this.max_node_count_;
                                }
                            }
                        }
                    }
                        
                    /// <summary>
                    /// Rebuilds the list of nodes active this frame. When the ring is full it walks
                    /// from current_node_pointer_ to the end and then from 0, so the oldest slots
                    /// are listed first.
                    /// </summary>
                    protected override void UpdateControl(UpdateInfo info)
                    {
                        this.active_count_per_frame_ = 0;
                        // The second call starts writing indices where the first call stopped, so
                        // active_node_index_ stays contiguous.
                        if (this.active_node_count_ == this.max_node_count_)
                        {
                            this.active_count_per_frame_ +=
                                this.UpdateControl(info, this.current_node_pointer_, this.active_node_count_, 0);
            
                            this.active_count_per_frame_ +=
                                this.UpdateControl(info, 0, this.current_node_pointer_, this.active_count_per_frame_);
                        }
                        else
                        {
                            this.active_count_per_frame_ +=
                                this.UpdateControl(info, 0, this.active_node_count_, 0);
                        }
                    }
                    /// <summary>
                    /// Processes slots in [control_begin, control_end). Each node that counts as
                    /// active is written into active_node_index_ starting at index_begin, and the
                    /// method returns how many were written.
                    /// </summary>
                    private int32 UpdateControl(UpdateInfo info, int32 control_begin, int32 control_end, int32 index_begin)
                    {
                        int active_count_per_frame = 0;
                        for (int i = control_begin; i < control_end; i++)
                        {
                            ControlParam control_param = this.control_param_array_[i];
                            NodeBase node_base = this.node_base_array_[i];
            
                            // A parent that no longer allows child generation keeps this node out
                            // of the active list. In Life mode the node also stops its own
                            // children from generating, so the cut passes down the tree.
                            if (!node_base.Parent().IsEnabledChildGenerated())
                            {
                                switch (this.res_.Basic_Basic_ExpirationType())
                                {
                                    // In AllChildExpired mode the node is left as it is here and
                                    // is not listed for this frame.
                                    case ExpirationTypeConst.ExpirationTypeConst_Life:
                                        node_base.DisableChildGenerated();
                                        break;
            
                                    case ExpirationTypeConst.ExpirationTypeConst_AllChildExpired:
                                        // この時点では処理を行わない
                                        break;
            
                                    default:
                                        MathUtil.ML_ASSERT(false);
                                        break;
                                }
                            }
                            else
                            {
                                bool active_flag = false;
            
                                // The first-frame flag is read before UpdateLife, because the life
                                // update may change it.
                                bool is_first = control_param.IsFirstFrame();
                                control_param.UpdateLife(info);
            
                                if (control_param.IsActive())
                                {
                                    active_flag = true;
                                }
                                else
                                {
                                    MathUtil.ML_STATIC_ASSERT(true);
                                    MathUtil.ML_STATIC_ASSERT(true);
                                    MathUtil.ML_STATIC_ASSERT(true);
                                    // A node whose life has ended stops its children in Life mode.
                                    // In AllChildExpired mode it stays listed until its children
                                    // expire.
                                    switch (this.res_.Basic_Basic_ExpirationType())
                                    {
                                        case ExpirationTypeConst.ExpirationTypeConst_Life:
                                            node_base.DisableChildGenerated();
                                            break;
            
                                        // The node still counts as active, so its transform and
                                        // fields keep updating while its children finish.
                                        case ExpirationTypeConst.ExpirationTypeConst_AllChildExpired:
                                            active_flag = true;
                                            break;
            
                                        default:
                                            MathUtil.ML_ASSERT(false);
                                            break;
                                    }
                                }
            
                                // Active nodes take the next compact index in the list.
                                if (active_flag)
                                {
                                    this.active_node_index_[index_begin+active_count_per_frame] = i;
                                    // The manipulator update is skipped on a node's first frame,
                                    // when ActivateNode has just initialized its control state.
                                    if (!is_first)
                                    {
            
                                        PrimitiveUpdateInfo prim_info;
                                        prim_info.life_rate_ = control_param.LifeRate();
                                        prim_info.random_seed_ = RootNodeBase.RandomSeed();
            
                                        ControlManipulator.Update(info, this.res_, control_param, prim_info, this.random_);
                                    }
            
                                    active_count_per_frame++;
                                }
                            }
                        }
                            
                        return active_count_per_frame;
                    }       
                    /// <summary>
                    /// For each active node, applies the control manipulator to the node matrix. It
                    /// builds the hierarchy matrix that children inherit and blends the node color
                    /// toward the parent's color. The two branches differ only in Prepare versus
                    /// PrepareBm2.
                    /// </summary>
                    protected override void UpdateParentInfl()
                    {
                        // The root's Bm2 flag selects the manipulator variant. It is set from the
                        // resource in Root.Initialize.
                        if (this.root_.IsEnabledBm2())
                        {
                            for(int i=0; i<this.active_count_per_frame_; ++i)
                            {
                                int index = this.active_node_index_[i];
                                ControlParam cp = this.control_param_array_[index];
                                NodeBase nb = this.node_base_array_[index];
                                
                                // The node matrix is copied into static scratch so the manipulator
                                // can change it without touching the node's own matrix.
                                tempMatrix.set(nb.Matrix());
                                
                                PrimitivePrepareInfo prep_info;
                                prep_info.life_rate_ = cp.LifeRate();
                                prep_info.random_seed_ = RootNodeBase.RandomSeed();
                                
                                // The manipulator takes the current life rate and the root seed.
                                ControlManipulator.PrepareBm2(this.res_, cp, tempMatrix, prep_info);
                                nb.MakeHierarchyMatrix(tempMatrix,
                                                       this.res_.Basic_ParentNodeInfluence_TranslateParentNodeInfluenceType(),
                                                       this.res_.Basic_ParentNodeInfluence_RotateParentNodeInfluenceType(),
                                                       this.res_.Basic_ParentNodeInfluence_ScaleParentNodeInfluenceType());
                                // Row lengths are cached after each new hierarchy matrix, and
                                // children read them through their parent.
                                nb.SetHierarchyMatrixRowLength(nb.HierarchyMatrix().row_length(ref tempVector));
                                
                                // Each channel is a linear blend by the parent rate, and alpha
                                // uses its own rate. Example: rate 0.25, own R 1.0, parent R 0.0
                                // gives 0.75.
                                MathUtil.color_rgba nb_color = nb.BlendColor();
                                nb_color.R =
                                    (1.0f-this.res_.Basic_ParentNodeInfluence_ParentColorRate())*cp.GetColor().R+
                                    this.res_.Basic_ParentNodeInfluence_ParentColorRate()*nb.Parent().BlendColor().R;
                                nb_color.G =
                                    (1.0f-this.res_.Basic_ParentNodeInfluence_ParentColorRate())*cp.GetColor().G+
                                    this.res_.Basic_ParentNodeInfluence_ParentColorRate()*nb.Parent().BlendColor().G;
                                nb_color.B =
                                    (1.0f-this.res_.Basic_ParentNodeInfluence_ParentColorRate())*cp.GetColor().B+
                                    this.res_.Basic_ParentNodeInfluence_ParentColorRate()*nb.Parent().BlendColor().B;
                                nb_color.A =
                                    (1.0f-this.res_.Basic_ParentNodeInfluence_ParentAlphaRate())*cp.GetColor().A+
                                    this.res_.Basic_ParentNodeInfluence_ParentAlphaRate()*nb.Parent().BlendColor().A;
                            }
                        }
                        else
                        {
                            // Same steps as the branch above, but using the regular Prepare
                            // manipulator.
                            for(int i=0; i<this.active_count_per_frame_; ++i)
                            {
                                int index = this.active_node_index_[i];
                                ControlParam cp = this.control_param_array_[index];
                                NodeBase nb = this.node_base_array_[index];
                                
                                tempMatrix.set(nb.Matrix());
                                
                                PrimitivePrepareInfo prep_info;
                                prep_info.life_rate_ = cp.LifeRate();
                                prep_info.random_seed_ = RootNodeBase.RandomSeed();
                                
                                // The non-Bm2 manipulator shapes the scratch matrix before the
                                // hierarchy matrix is built.
                                ControlManipulator.Prepare(this.res_, cp, tempMatrix, prep_info);
                                nb.MakeHierarchyMatrix(tempMatrix,
                                                       this.res_.Basic_ParentNodeInfluence_TranslateParentNodeInfluenceType(),
                                                       this.res_.Basic_ParentNodeInfluence_RotateParentNodeInfluenceType(),
                                                       this.res_.Basic_ParentNodeInfluence_ScaleParentNodeInfluenceType());
                                nb.SetHierarchyMatrixRowLength(nb.HierarchyMatrix().row_length(ref tempVector));
                                
                                MathUtil.color_rgba nb_color = nb.BlendColor();
                                nb_color.R =
                                    (1.0f-this.res_.Basic_ParentNodeInfluence_ParentColorRate())*cp.GetColor().R+
                                    this.res_.Basic_ParentNodeInfluence_ParentColorRate()*nb.Parent().BlendColor().R;
                                nb_color.G =
                                    (1.0f-this.res_.Basic_ParentNodeInfluence_ParentColorRate())*cp.GetColor().G+
                                    this.res_.Basic_ParentNodeInfluence_ParentColorRate()*nb.Parent().BlendColor().G;
                                nb_color.B =
                                    (1.0f-this.res_.Basic_ParentNodeInfluence_ParentColorRate())*cp.GetColor().B+
                                    this.res_.Basic_ParentNodeInfluence_ParentColorRate()*nb.Parent().BlendColor().B;
                                nb_color.A =
                                    (1.0f-this.res_.Basic_ParentNodeInfluence_ParentAlphaRate())*cp.GetColor().A+
                                    this.res_.Basic_ParentNodeInfluence_ParentAlphaRate()*nb.Parent().BlendColor().A;
                            }
                        }
                    }

                    /// <summary>
                    /// Advances the field objects of each node active this frame, using that node's
                    /// current life rate and the root seed.
                    /// </summary>
                    protected override void UpdateField(UpdateInfo info)
                    {
                        if (this.field_buffer_ != null)
                        {
                            for(int n=0; n<this.active_count_per_frame_; ++n)
                            {
                                int node_index = this.active_node_index_[n];
                                ControlParam cp = this.control_param_array_[node_index];
            
                                PrimitiveUpdateInfo prim_info;
                                prim_info.life_rate_ = cp.LifeRate();
                                prim_info.random_seed_ = RootNodeBase.RandomSeed();
                                    
                                // Field slots are visited in resource order, so field i gets
                                // field_res_[i].
                                for(int i=0; i<this.field_count_; ++i)
                                {
                                    // Same node-major index as ActivateNode: node × field_count_ +
                                    // field.
                                    this.field_buffer_[node_index*this.field_count_+i].Update(info, this.field_res_[i], prim_info);
                                }
                            }
                        }
                    }
                    /// <summary>
                    /// Recomputes each active node's field result. The accumulator is cleared, and
                    /// each field then adds its effect given the node matrix, position, scale, life
                    /// rate and previous position.
                    /// </summary>
                    protected override void PrepareField(UpdateInfo info)
                    {
                        if (this.field_buffer_ != null)
                        {
                            for(int n=0; n<this.active_count_per_frame_; ++n)
                            {
                                int node_index = this.active_node_index_[n];
                                ControlParam cp = this.control_param_array_[node_index];
                                    NodeBase nb = this.node_base_array_[node_index];
                                    
                                PrimitiveUpdateInfo prim_info;
                                prim_info.life_rate_ = cp.LifeRate();
                                prim_info.random_seed_ = RootNodeBase.RandomSeed();
            
                                // Reset comes first so results from the last frame do not build
                                // up. Fields write into the accumulator through ref.
                                cp.field_info_.Reset();
                                for(int i=0; i<this.field_count_; ++i)
                                {
                                    // Only the X component of scale is passed to the fields.
                                    this.field_buffer_[node_index*this.field_count_+i].Prepare(ref cp.field_info_,
                                                                    this.field_res_[i],
                                                                    info,
                                                                    this.root_,
                                                                    nb.Matrix(),
                                                                    cp.translate_,
                                                                    cp.scale_.value_.X,
                                                                    cp.LifeRate(),
                                                                    cp.GetPreviousPosition());
                                }
                            }
                        }
                    }

                    /// <summary>
                    /// Holds the parent node bound to one generator slot. The helper methods read
                    /// that parent, so SetParentParam must have been called first.
                    /// </summary>
                    public class NodeParam
                    {
                        NodeBase parent_ = null;
                    
                        public NodeParam()
                        {
                        }
                    
                        public void SetParentParam(NodeBase parent) { this.parent_ = parent; }
                    
                        public NodeBase Parent() { return this.parent_; }
                    
                        /// <summary>
                        /// Reports whether the bound parent still allows child generation.
                        /// </summary>
                        public bool IsEnabledParentLife() { return this.parent_.IsEnabledChildGenerated(); }
                    
                        public MathUtil.color_rgba ParentColor()
                        {
                            return this.parent_.BlendColor();
                        }
                    };
                };
                
                public partial class Root : Base
                {
                    /// <summary>
                    /// Typed root resource, cast in the constructor.
                    /// </summary>
                    Resources.Root res_;
                                
                    /// <summary>
                    /// A single RootNodeBase that acts as the effect's one top-level node and holds
                    /// renderer, emitter and Z-list state.
                    /// </summary>
                    protected RootNodeBase node_base_array_ = null;
                    
                    public Root(fileformat.BinaryFormat.Base res)
                    {
                        this.res_ = (Resources.Root)res;
                    }
                    
                    /// <summary>
                    /// Builds the whole effect from the root resource, returning false as soon as
                    /// any allocation step fails. It then activates the single root node and runs
                    /// the resource's count of pre-simulated frames.
                    /// </summary>
                    public bool Initialize(fileformat.BinaryFormat.Base res, fileformat.BinaryFormat.Header header, float32 gen_scale )
                    {
                        bool rv = true;
                        
                        // The root acts as one parent generation, which is what FixGenCount reads
                        // as ParentMaxGenCount.
                        InitialAllocInfo info = new InitialAllocInfo(1);
                        rv = this.Allocate(this.res_);
                        if (!rv) return false;
                        
                        // Sizing must come before AllocateParam and the emitter and node lists,
                        // which depend on the counts it fixes.
                        this.FixGenCount(info, gen_scale);
                        
                        rv = this.AllocateParam();
                        if (!rv) return false;
                        
                        InitializeInfo initialize_info = new InitializeInfo(this.node_base_array_, gen_scale);
            
                        this.node_base_array_.SetBmbHeader(header);
                        this.node_base_array_.SetEnableBm2(fileformat.BinaryFormat.RootInterChangedBm2(this.res_));
                        this.node_base_array_.SetGenScale(gen_scale);
                        this.node_base_array_.SetVertexBufferCount(VertexManager.instance().VertexBufferCount());
                        this.node_base_array_.Initialize();
                        
            
                        rv = true;
                        // The emitter list is sized from the subtree's summed emitter count before
                        // SetResEmitterInfo fills it and SortResEmitterInfo orders it.
                        rv = this.node_base_array_.AllocResEmitterInfo(this.CalcEmitterCount());
                        if(!rv) return false;
                        
                        // This fills the list that the sort on the next line orders.
                        this.SetResEmitterInfo(initialize_info);
                        this.node_base_array_.SortResEmitterInfo();
            
                        // The node list is sized from the number of emitters recorded above.
                        rv = this.node_base_array_.InitializeNodeList(this.node_base_array_.ResourceEmitterCount());
                        if(!rv) return false;
                        
            
                        // The Z list is only built when Z sorting is enabled, sized by the
                        // subtree's primitive total.
                        if (this.node_base_array_.IsEnableZSort())
                        {
                            rv = this.node_base_array_.InitializePrimZList(this.MaxPrimCount());
                            if(!rv) return false;
                        }
            
                        // Initialization stores the root and seeds each node. It must come before
                        // ActivateNode, which draws from those random generators.
                        this.Initialize(this.res_, initialize_info);
                        
                        // Range [0, 1) is the single root node. The second call starts every child
                        // generator with RootNodeBase as parent.
                        this.ActivateNode(0,1);
                        this.ActivateNodeDependParent(0,1, null);
                        
                        this.InitializePrimitive(initialize_info);
                        
                        // advanced simulated frame
                        int simulated_frame = fileformat.BinaryFormat.RootAdvancedFrame(this.res_);
                        // Pre-simulated frames run through Update with a default UpdateInfo, so
                        // the effect starts partway through its timeline.
                        if (simulated_frame != 0)
                        {
                            UpdateInfo info2 = new UpdateInfo();
            
                            for(int i=0; i<simulated_frame; ++i)
                            {
                                this.Update(info2);
                            }
                        }
                        
                        return true;    
                    }
                    
                    /// <summary>
                    /// Sizes the root from the given generation count, using the non-generating
                    /// timing policy, and propagates the node count into the children. The root
                    /// contributes no lifespan and always returns 0.
                    /// </summary>
                    public override int32 FixGenCount(InitialAllocInfo info, float32 gen_scale)
                    {
                        // 総粒子数を求める
                        this.max_gen_count_ = info.ParentMaxGenCount();
            
                        // The product is truncated to int after scaling by gen_scale.
                        this.max_node_count_ =
                            (int32)(info.ParentMaxGenCount()*policy.ChildGenerateTiming_Nothing.CalcTotalGenerateNodeCount((fileformat.BinaryFormat.Base)this.res_)*gen_scale);
                        
                        // 子世代の修正
                        int max_child_gen_count = this.FixChildGenCount(this.max_node_count_, gen_scale);
            
                        return 0;
                    }
                    
                    /// <summary>
                    /// The count is ignored. The root has exactly one node object.
                    /// </summary>
                    public override void AllocNodeBase(int32 count)
                    {
                        this.node_base_array_ = new RootNodeBase();
                    }
                    
                    /// <summary>
                    /// The root has no generator slots to allocate, so this reports success.
                    /// </summary>
                    public override bool AllocGenerator(int32 node_count)
                    {
                        return true;
                    }
            
                    public override int32 MaxPrimCount()
                    {
                        return base.MaxPrimCount();
                    }
                    
                    /// <summary>
                    /// The range must be non-empty, but it and the parent are otherwise ignored.
                    /// The children always start from the root's own node.
                    /// </summary>
                    public override void ActivateNodeDependParent(int32 start_node_num, int32 end_node_num, NodeBase parent_node)
                    {
                        MathUtil.ML_ASSERT(start_node_num<end_node_num);
                        this.ActivateChildGenerator(start_node_num, end_node_num);
                    }
                    /// <summary>
                    /// The range is ignored, and one generation cycle is started in each child,
                    /// bound to RootNodeBase.
                    /// </summary>
                    public override void ActivateChildGenerator(int32 start_node_num, int32 end_node_num)
                    {
                        this.ActivateChildGenerator(this.node_base_array_);
                    }
                    
                    /// <summary>
                    /// Sets particle counts down the tree, then initializes the renderer for the
                    /// emitter and vertex-buffer counts and clears the node counter.
                    /// </summary>
                    private bool InitializePrimitive(InitializeInfo info)
                    {
                        bool rv = true;
                        this.SetMaxParticleCount();
            
                        rv = this.node_base_array_.Renderer().Initialize(info,
                                                       this.node_base_array_.ResourceEmitterCount(),
                                                       VertexManager.instance().VertexBufferCount());
                        if (!rv) return false;

                        this.node_base_array_.ResetNodeCount();
            
                        return true;
                    }
            
                    /// <summary>
                    /// Replaces the Base pipeline. The root node is updated first, and the
                    /// hierarchy row length and children are updated only while it has not expired.
                    /// </summary>
                    public override void Update(UpdateInfo info)
                    {
                        this.node_base_array_.ResetNodeCount();
                        this.node_base_array_.Update(info);
                        
                        // Once the root node reports expired, children stop updating.
                        if (!this.node_base_array_.IsExpired())
                        {
                            this.UpdateParentInfl();
                            this.UpdateChild(info);
                        }
                    }
                    /// <summary>
                    /// The root counts as expired when all its direct children have expired, or
                    /// when it has none.
                    /// </summary>
                    public override bool IsExpired()
                    {
                        return this.Child_IsExpired();
                    }
                    
                    /// <summary>
                    /// Refreshes the cached row lengths of the root's hierarchy matrix, which
                    /// children read when they inherit from it.
                    /// </summary>
                    protected override void UpdateParentInfl()
                    {
                        this.node_base_array_.SetHierarchyMatrixRowLength(this.node_base_array_.HierarchyMatrix().row_length(ref RootScratchVector));
                    }

                    /// <summary>
                    /// Restarts the effect in place: the root node is reinitialized, the tree is
                    /// reinitialized and reactivated, and the renderer is reset. Pre-simulated
                    /// frames then run again, as in Initialize.
                    /// </summary>
                    public void Reset(ResetInfo reset_info)
                    {
                        this.node_base_array_.Initialize();
                        m_info.Set(this.node_base_array_, this.node_base_array_.GenScale());
                        
                        // Uses the rebuilt info so every child is seeded against the same root
                        // node as before.
                        this.Initialize(this.res_, m_info);
                        this.ActivateNode(0,1);
                        this.ActivateNodeDependParent(0,1, null);
                        
                        // The renderer reset comes after activation and before the simulated
                        // frames that refill it.
                        this.node_base_array_.Renderer().Reset(reset_info);
                        
                        // Replays the same pre-simulated frame count that Initialize used.
                        int simulated_frame = fileformat.BinaryFormat.RootAdvancedFrame(this.res_);
                        if (simulated_frame != 0)
                        {
                            for(int i=0; i<simulated_frame; ++i)
                            {
                                this.Update(update_info);
                            }
                        }
                    }
                    
                    /// <summary>
                    /// With Z sorting, the Z list is cleared before the children write primitives
                    /// and is built only after all of them have written.
                    /// </summary>
                    public override void MakeVertex(DrawInfo info)
                    {
                        if (this.node_base_array_.IsEnableZSort())
                        {
                            this.node_base_array_.ResetZList();
                            this.MakeVertexChild(info);
                            // The Z list is built from everything written in this pass.
                            this.node_base_array_.MakeZList();
                        }
                        else
                        {
                            this.MakeVertexChild(info);
                        }
                    }
                    
                    /// <summary>
                    /// Takes a fresh vertex buffer index and records it on the root node. Child
                    /// vertex building runs between the renderer's begin and end calls for that
                    /// buffer.
                    /// </summary>
                    private void MakeVertexChild(DrawInfo info)
                    {
                        // The index comes from the vertex manager's making slot, which is separate
                        // from the one Draw asks for.
                        int vertex_buffer_index = VertexManager.instance().MakeVertexIndex();
                        
                        this.node_base_array_.SetVertexBufferIndex(vertex_buffer_index);
                        // Begin must come before any child writes vertices, and End follows once
                        // all children have written.
                        this.node_base_array_.Renderer().BeginVertexBuffer(info, vertex_buffer_index);
                        
                        base.MakeVertex(info);
                        
                        this.node_base_array_.Renderer().EndVertexBuffer(info,vertex_buffer_index);
                    }
                    
                    /// <summary>
                    /// Draws from the vertex manager's draw-side buffer index. When Z sorting is
                    /// on, the Z list built in MakeVertex is passed along.
                    /// </summary>
                    public void Draw(DrawInfo info)
                    {
                        // The index is stored on the root before drawing so the renderer reads the
                        // matching buffer.
                        int vertex_buffer_index = VertexManager.instance().DrawIndex();
                        
                        this.node_base_array_.SetVertexBufferIndex(vertex_buffer_index);
                        
                        // Z-sorted drawing passes the Z list from the last MakeVertex. Otherwise
                        // primitives are drawn in buffer order.
                        if (this.node_base_array_.IsEnableZSort())
                        {
                            this.node_base_array_.Renderer().Draw(info, vertex_buffer_index, this.node_base_array_.ZList());
                        }
                        else
                        {
                            this.node_base_array_.Renderer().Draw(info, vertex_buffer_index);
                        }
                    }
                    
                    /// <summary>
                    /// Passes the retire request to the root node.
                    /// </summary>
                    public void RequestRetire()
                    {
                        this.node_base_array_.RequestRetire();
                    }
            
                    /// <summary>
                    /// The color-scale, offset and matrix accessors below all forward to the root
                    /// node and keep no state in this class.
                    /// </summary>
                    public void SetColorScale(MathUtil.color_rgba color_scale)
                    {
                        this.node_base_array_.SetColorScale(color_scale);
                    }

                    public void SetColorScale(ref d3d_vector4 color_scale)
                    {
                        this.node_base_array_.SetColorScale(color_scale);   
                    }

                    public MathUtil.color_rgba ColorScale()
                    {
                        return this.node_base_array_.ColorScale();
                    }
                    
                    /// <summary>
                    /// Offset position is stored on the root node, in either the library vector
                    /// form or the framework Vector4 form.
                    /// </summary>
                    public void SetOffsetPosition(MathUtil.vector3d offset_position)
                    {
                        this.node_base_array_.SetOffsetPosition(offset_position);
                    }
                    public void SetOffsetPosition(ref d3d_vector4 offset_position)
                    {
                        this.node_base_array_.SetOffsetPosition(ref offset_position);
                    }
                    public MathUtil.vector3d OffsetPosition()
                    {
                        return this.node_base_array_.OffsetPosition();
                    }

                    /// <summary>
                    /// The root matrix can be set from either the library matrix type or the
                    /// framework Matrix.
                    /// </summary>
                    public void SetMatrix(MathUtil.matrix44 matrix)
                    {
                        this.node_base_array_.SetMatrix(matrix);
                    }
                    public void SetMatrix(ref d3d_matrix matrix)
                    {
                        this.node_base_array_.SetMatrix(ref matrix);
                    }
                };
            }
        }
    }
}
