/*
 * Builds a tree of scene objects from a binary resource and sizes its buffers for a control node.
 * AllocateChild walks the resource's child array and wraps each recognised node type in a matching
 * object kept in child_buffer_. Null and Reference children allocate their own subtrees at once,
 * while field node types become no child here. FixChildGenCount asks every child to fix its counts
 * and collects the longest lifespan. AllocateParam then allocates generators, nodes and child
 * parameters in that order, stopping at the first failure. The protected counters and pointers
 * hold the sizing and ring-buffer state that derived types fill in and read.
 */
using System.Collections.Generic;

namespace Fenvarex
{
    public partial class EffectSystem
    {
        public partial class SceneObjects
        {
            public partial class control
            {
                public partial class Base : ObjectInterface
                {
                    /// <summary>
                    /// Holds the child objects in the same order as the resource's child array;
                    /// FixChildGenCount iterates this list.
                    /// </summary>
                    protected List<ObjectInterface> child_buffer_ = new List<ObjectInterface>();
                    /// <summary>
                    /// Number of generator slots and total node capacity; AllocateParam passes them
                    /// to AllocGenerator and AllocNode, so they must be set, for example by
                    /// FixGenCount, before AllocateParam runs.
                    /// </summary>
                    protected int max_gen_count_ = 0;
                    protected int max_node_count_ = 0;
                    /// <summary>
                    /// Stays null until field slots are allocated; emitter code checks for null
                    /// before touching any field slot.
                    /// </summary>
                    protected List<@field.Base> field_buffer_ = null;
                    protected int field_count_ = 0;
                    protected RootNodeBase root_ = null;
                    /// <summary>
                    /// Fraction of a node left over from earlier generate counts, carried forward
                    /// so fractional rates still add up to whole nodes.
                    /// </summary>
                    protected float generate_child_remain_ = 0;
                    protected int current_node_pointer_ = 0;
                    protected int active_node_count_ = 0;
                    protected int current_gen_pointer_ = 0;
                    protected int active_gen_count_ = 0;
                    protected int active_count_per_frame_ = 0;
                    protected MathUtil.random random_ = new MathUtil.random();
                    protected bool is_expired_ = false;
                    
                    /// <summary>
                    /// Base allocation only builds the children; derived types can override to
                    /// allocate more.
                    /// </summary>
                    public virtual bool Allocate(EffectSystem.fileformat.BinaryFormat.Base res)
                    {
                        return AllocateChild(res);
                    }
                    
                    /// <summary>
                    /// Returns true for every input, including an empty child array or unknown node
                    /// types, so a bad child never fails allocation.
                    /// </summary>
                    public bool AllocateChild(EffectSystem.fileformat.BinaryFormat.Base res)
                    {
                        List<EffectSystem.fileformat.BinaryFormat.Base> child_res = res.ChildArray();
                        foreach (EffectSystem.fileformat.BinaryFormat.Base cur_res in child_res)
                        {
                            switch (cur_res.NodeType)
                            {
                                case NodeTypeConst.NodeTypeConst_ControlNull :
                                    // Null and Reference children get Allocate on their own
                                    // resource before being stored, so their subtrees are built
                                    // recursively in depth-first order.
                                    control.Null new_null = new control.Null(cur_res);
                                    new_null.Allocate(cur_res);
                                    child_buffer_.Add(new_null);
                                    break;
                                case NodeTypeConst.NodeTypeConst_EmitterQuad :
                                    child_buffer_.Add(new emitter.Quad(cur_res));
                                    break;
                                case NodeTypeConst.NodeTypeConst_EmitterParticle :
                                    child_buffer_.Add(new emitter.Particle(cur_res));
                                    break;
                                case NodeTypeConst.NodeTypeConst_EmitterSimpleParticle :
                                    child_buffer_.Add(new emitter.SimpleParticle(cur_res));
                                    break;
                                case NodeTypeConst.NodeTypeConst_EmitterMassParticle :
                                    break;
                                case NodeTypeConst.NodeTypeConst_EmitterModel :
                                    child_buffer_.Add(new emitter.Model(cur_res));
                                    break;
                                case NodeTypeConst.NodeTypeConst_EmitterStripe :
                                    child_buffer_.Add(new emitter.Stripe(cur_res));
                                    break;
                                case NodeTypeConst.NodeTypeConst_ObjectReference :
                                    object_.Reference new_reference = new object_.Reference(cur_res);
                                    new_reference.Allocate(cur_res);
                                    child_buffer_.Add(new_reference);
                                    break;
                                case NodeTypeConst.NodeTypeConst_FieldGravity :
                                case NodeTypeConst.NodeTypeConst_FieldWind :
                                case NodeTypeConst.NodeTypeConst_FieldVortex :
                                case NodeTypeConst.NodeTypeConst_FieldRadialpower :
                                case NodeTypeConst.NodeTypeConst_FieldDeceleration :
                                case NodeTypeConst.NodeTypeConst_FieldCollision :
                                case NodeTypeConst.NodeTypeConst_FieldGoal :
                                    // フィールドは AllocNode で確保する
                                    break;
                                // An unknown node type trips the debug assertion and is otherwise
                                // skipped without adding a child.
                                default:
                                    MathUtil.ML_ASSERT(false);
                                    break;
                            }
                        }
                        return true;
                    }
                    
                    /// <summary>
                    /// This base version sets no counts and reports a lifespan of 0; types that
                    /// override it set max_gen_count_ and max_node_count_ and return their
                    /// lifespan.
                    /// </summary>
                    public virtual int FixGenCount(InitialAllocInfo info, float gen_scale)
                    {
                        return 0;
                    }
                    
                    /// <summary>
                    /// Each child gets its own InitialAllocInfo built from node_count, fixes its
                    /// own counts as a side effect, and the largest returned lifespan wins; for
                    /// children returning 30, 0 and 45 the result is 45, and with no children it is
                    /// 0.
                    /// </summary>
                    protected int FixChildGenCount(int node_count, float gen_scale)
                    {
                        int max_child_life_span = 0;
                        InitialAllocInfo cur_child_info;
                        foreach (ObjectInterface cur_child in child_buffer_)
                        {
                            cur_child_info = new InitialAllocInfo(node_count);
                            max_child_life_span = MathUtil.maximum(max_child_life_span, cur_child.FixGenCount(cur_child_info, gen_scale));
                        }
                        
                        return max_child_life_span;
                    }
                    
                    public virtual bool AllocateParam()
                    {
                        // The && chain short-circuits, so a failing AllocGenerator skips AllocNode
                        // and AllocateChildParam.
                        if (AllocGenerator(max_gen_count_) && AllocNode(max_node_count_) && AllocateChildParam())
                            return true;
                        else
                            return false;
                    }
                    
                    /// <summary>
                    /// This base version always reports failure, so AllocateParam returns false
                    /// unless a derived type overrides it.
                    /// </summary>
                    public virtual bool AllocGenerator(int node_count)
                    {
                        return false;
                    }
                }
            }
        }
    }
}
