/*
 * Works out how many child nodes a timing-curve emitter should spawn each frame, and sizes and
 * drives the emitter buffers that hold them. ChildGenerateTimingTiming walks a keyframe curve by
 * life rate, once or repeatedly, and its static helpers estimate the most nodes and the longest
 * span a resource can need. emitter.Base owns a pool of PrimGenerator slots, each a ring window
 * over shared node buffers, and per-node packet, parent and field lists. FixGenCount must set the
 * max counts before AllocateParam and Initialize read them. Each frame, Update runs the generator,
 * primitive and field steps in that order and then reports counts to the root node.
 */
using System;
using System.Collections.Generic;

namespace Fenvarex
{
    public partial class EffectSystem
    {
        public partial class policy
        {
            public partial class ChildGenerateTimingTiming
            {
                // 初期化
		        public void  Initialize(GenerateTypeConst type, 	int repeat_count)
                {
                    // Only the Timing generate type resets state; any other type leaves the fields
                    // exactly as they were before this call.
                    if (type == GenerateTypeConst.GenerateTypeConst_Timing)
                    {
                        // The life rate at which the current pass of the curve began; Update
                        // subtracts it so every repeat looks up keys from the start of the curve
                        // again.
                        repeat_frame_offset_ = 0;
                        // Starting at 0 makes the first Update cover [0, current rate), so a key
                        // sitting at rate 0 still produces children.
                        previous_rate_ = 0;
                        repeat_count_ = repeat_count;
                        // A zero count would make a non-repeating generator report itself finished
                        // before it ever spawns anything.
                        MathUtil.ML_ASSERT(repeat_count_ > 0);
                    }
                }

            // 生成
            //--------------------
            // Null
            public int Update(UpdateInfo info, Resources.Null res, MathUtil.random random, policy.Life_Normal life, SceneObjects.RootNodeBase root)
                { return Update(info, res.Generate_Timing_EndlessRepeat(), res.Generate_Timing_Timing(), 	random, life, root);}

            // Quad
            public int Update(UpdateInfo info, Resources.Quad res, MathUtil.random random, policy.Life_Normal life, SceneObjects.RootNodeBase root)
                { return Update(info, res.Generate_Timing_EndlessRepeat(), res.Generate_Timing_Timing(), 	random, life, root);}

            // Particle
            public int Update(UpdateInfo info, Resources.Particle res, MathUtil.random random, policy.Life_Normal life, SceneObjects.RootNodeBase root)
                { return Update(info, res.Generate_Timing_EndlessRepeat(), res.Generate_Timing_Timing(),	random, life, root);}

            // SimpleParticle
            public int Update(UpdateInfo info, Resources.SimpleParticle res, MathUtil.random random, policy.Life_Normal life, SceneObjects.RootNodeBase root)
                { return Update(info, res.Generate_Timing_EndlessRepeat(), res.Generate_Timing_Timing(),	random, life, root);}

            // Model
            public int Update(UpdateInfo info, Resources.Model res, MathUtil.random random, policy.Life_Normal life, SceneObjects.RootNodeBase root)
            { return Update(info, res.Generate_Timing_EndlessRepeat(), res.Generate_Timing_Timing(), 	random, life, root);}

            // Stripe
            public int Update(UpdateInfo info, Resources.Stripe res, MathUtil.random random, policy.Life_Normal life, SceneObjects.RootNodeBase root)
            { return Update(info, res.Generate_Timing_EndlessRepeat(), res.Generate_Timing_Timing(), 	random, life, root);}

            /// <summary>
            /// 内部用
            /// </summary>
            public int Update(UpdateInfo info, bool is_repeat, embedded.CurveFloat timing, MathUtil.random random, policy.Life_Normal life, SceneObjects.RootNodeBase root)
            {
                // A retire request stops spawning at once, and previous_rate_ is left unchanged,
                // so no rate interval is consumed on this path.
                if (root.IsRequestRetire())
                {
                    return 0;
                }

                // Uses the internal check, which ignores expiration type: it stops only on retire,
                // or on a non-repeating generator whose repeat count has reached zero.
                if (IsAllChildGenerated(is_repeat, root))
                {
                    return 0;
                }

                // Accumulates the spawn count for this frame; it is clamped to be non-negative on
                // return.
                int new_count = 0;

                // この更新で進んだライフ率の区間 [前回の end, 今のライフ率)（最初は 0 から：0 のキーも生成する）
                float  start = previous_rate_;
		        // The end of the interval is the life rate now. start comes from the previous
		        // call, so consecutive frames cover adjacent, non-overlapping intervals.
		        float  end   = life.LifeRate();
                // Stored before the lookup so the next frame starts where this one ended, even
                // when this frame spawns nothing.
                previous_rate_ = end;

		        // The life rate must never move backwards between calls; a life that restarts its
		        // rate would trip this assert.
		        MathUtil.ML_ASSERT(start <= end);

                // Both ends are shifted by the offset of the current pass. For example, offset 0.5
                // and end 0.7 look up the curve at 0.2, as if the pass had begun at rate 0.
                int start_key   = timing.LowerKeyframeIndex(start - repeat_frame_offset_);
		        int end_key     = timing.LowerKeyframeIndex(end   - repeat_frame_offset_);

                // The count for this frame is whatever the curve totals over the key range between
                // the two indices. When both rates fall under the same key index, the range is
                // empty.
                new_count += timing.TotalValue(start_key, end_key);

                // An end index equal to the key count means the shifted rate has passed every key,
                // so one pass is done. The next pass is measured from the current rate.
                if (end_key == timing.KeyframeCount())
                {
                    // Clamped at 0 so an endless-repeat generator, which keeps wrapping, never
                    // drives the counter negative.
                    repeat_count_ = MathUtil.maximum(0, repeat_count_ - 1);
                    repeat_frame_offset_ = end;
                }

                // Curve totals below zero are turned into zero children, never a negative spawn
                // count.
                return MathUtil.maximum(0, new_count);
            }

        /// <summary>
        /// 外部から呼び出す用
        /// </summary>
         public bool IsAllChildGenerated(Resources.Null res, SceneObjects.RootNodeBase root, policy.Life_Normal life)
        {
		        // The public form reads the repeat flag and the expiration type from the resource,
		        // then applies the full rule below.
		        return IsAllChildGenerated(res.Generate_Timing_EndlessRepeat(), res.Basic_Basic_ExpirationType(), root, life);
        }
        public bool IsAllChildGenerated(bool is_repeat, ExpirationTypeConst type, SceneObjects.RootNodeBase root, policy.Life_Normal life)
        {
            // A retire request counts as finished, whatever the repeat or expiration settings are.
            if (root.IsRequestRetire())
            {
                return true;
            }

            // An endless-repeat generator is never finished on its own; only a retire request ends
            // it.
            if (is_repeat)
            {
                return false;
            }

            // Life expiry follows the life policy. AllChildExpired waits until Update has used up
            // every repeat.
            switch (type)
            {
                case ExpirationTypeConst.ExpirationTypeConst_Life:
                    return life.IsExpired();
                case ExpirationTypeConst.ExpirationTypeConst_AllChildExpired:
                    return repeat_count_ == 0;		// 生成する必要がなくなったら終了
            }

            // Only the two expiration types above are handled. Any other value asserts and reports
            // not finished.
            MathUtil.ML_ASSERT(false);

            return false;
        }


        // 以下内部用
        //------------------------------------------
        public bool IsAllChildGenerated(Resources.Null res, SceneObjects.RootNodeBase root)
        { return IsAllChildGenerated(res.Generate_Timing_EndlessRepeat(), root);}

        /// <summary>
        /// Each resource-typed overload only reads the endless-repeat flag and defers to the bool
        /// form at the end of this group.
        /// </summary>
        public bool IsAllChildGenerated(Resources.Quad res, SceneObjects.RootNodeBase root)
        { return IsAllChildGenerated(res.Generate_Timing_EndlessRepeat(), root);}

        public bool IsAllChildGenerated(Resources.Particle res, SceneObjects.RootNodeBase root)
        { return IsAllChildGenerated(res.Generate_Timing_EndlessRepeat(), root);}

        public bool IsAllChildGenerated(Resources.SimpleParticle res, SceneObjects.RootNodeBase root)
        { return IsAllChildGenerated(res.Generate_Timing_EndlessRepeat(), root);}

        public bool IsAllChildGenerated(Resources.Model res, SceneObjects.RootNodeBase root)
        { return IsAllChildGenerated(res.Generate_Timing_EndlessRepeat(), root);}

        public bool IsAllChildGenerated(Resources.Stripe res, SceneObjects.RootNodeBase root)
        { return IsAllChildGenerated(res.Generate_Timing_EndlessRepeat(), root);}

        /// <summary>
        /// Unlike the public form, this one ignores the expiration type, so a Life-type resource
        /// still ends only when its repeat count runs out.
        /// </summary>
        public bool IsAllChildGenerated(bool is_repeat, SceneObjects.RootNodeBase root)
        {
            if (root.IsRequestRetire())
            {
                return true;
            }
            // True only for a finite generator with no repeats left. For example, repeat_count_ of
            // 2 becomes 1 and then 0 as Update finishes passes.
            return ((!is_repeat) && (repeat_count_ == 0));
        }

        /// <summary>
        /// Resource-typed sizing overloads gather life, range, repeat settings and the timing
        /// curve, then use only this resource's own maximum life as the horizon.
        /// </summary>
        public static int CalcTotalGenerateNodeCount(Resources.Null res)
        { return CalcTotalGenerateNodeCount(
            res.Basic_Basic_Life(), 			res.Basic_Basic_LifeRange(), 
            res.Generate_Timing_EndlessRepeat(),	res.Generate_Timing_RepeatCount(),
            res.Generate_Constant_RepeatTime(), 	res.Generate_Timing_Timing());}
        public static int CalcTotalGenerateNodeCount(Resources.Quad res)
        { return CalcTotalGenerateNodeCount(
            res.Basic_Basic_Life(), 			res.Basic_Basic_LifeRange(), 
            res.Generate_Timing_EndlessRepeat(),	res.Generate_Timing_RepeatCount(),
            res.Generate_Constant_RepeatTime(), 	res.Generate_Timing_Timing());}
        public static int CalcTotalGenerateNodeCount(Resources.Particle res)
		{ return CalcTotalGenerateNodeCount(
            res.Basic_Basic_Life(), 			res.Basic_Basic_LifeRange(), 
            res.Generate_Timing_EndlessRepeat(),	res.Generate_Timing_RepeatCount(),
            res.Generate_Constant_RepeatTime(), 	res.Generate_Timing_Timing());}
        public static int CalcTotalGenerateNodeCount(Resources.SimpleParticle res)
		{ return CalcTotalGenerateNodeCount(
            res.Basic_Basic_Life(), 			res.Basic_Basic_LifeRange(), 
            res.Generate_Timing_EndlessRepeat(),	res.Generate_Timing_RepeatCount(),
            res.Generate_Constant_RepeatTime(), 	res.Generate_Timing_Timing());}
		public static int CalcTotalGenerateNodeCount(Resources.Model res)
		{ return CalcTotalGenerateNodeCount(
            res.Basic_Basic_Life(), 			res.Basic_Basic_LifeRange(), 
            res.Generate_Timing_EndlessRepeat(),	res.Generate_Timing_RepeatCount(),
            res.Generate_Constant_RepeatTime(), 	res.Generate_Timing_Timing());}
        public static int CalcTotalGenerateNodeCount(Resources.Stripe res)
		{ return CalcTotalGenerateNodeCount(
            res.Basic_Basic_Life(), 			res.Basic_Basic_LifeRange(), 
            res.Generate_Timing_EndlessRepeat(),	res.Generate_Timing_RepeatCount(),
            res.Generate_Constant_RepeatTime(), 	res.Generate_Timing_Timing());}

            /// <summary>
            /// Sizes for the longest one node of this resource can live, which is its base life
            /// plus its full random range.
            /// </summary>
            public static int CalcTotalGenerateNodeCount(
                                        int life,
                                        int 			    life_range,
                                        bool 			    is_repeat,
                                        int	   		repeat_count,
                                        int 			    repeat_time,
                                        embedded.CurveFloat	timing)
            {
		        // For example, life 60 and life_range 10 give a horizon of 70 frames.
		        int max_lifespan = life + life_range;
		        return GenerateNodeCount(
			        life,
			        life_range,
			        is_repeat,
			        repeat_count,
			        repeat_time,
			        timing,
			        max_lifespan);
            }

        /// <summary>
        /// These overloads also take a child lifespan, so the horizon covers children that outlive
        /// this node.
        /// </summary>
        public static int CalcTotalGenerateNodeCount(Resources.Null res, int child_lifespan)
        {
		    return CalcTotalGenerateNodeCount(
                res.Basic_Basic_Life(),          res.Basic_Basic_LifeRange(),
                res.Generate_Timing_EndlessRepeat(),    res.Generate_Timing_RepeatCount(),
                res.Generate_Constant_RepeatTime(),    res.Generate_Timing_Timing(), child_lifespan);
        }
       public static int CalcTotalGenerateNodeCount(Resources.Quad res, int child_lifespan)
        {
		    return CalcTotalGenerateNodeCount(
                res.Basic_Basic_Life(),          res.Basic_Basic_LifeRange(),
                res.Generate_Timing_EndlessRepeat(),    res.Generate_Timing_RepeatCount(),
                res.Generate_Constant_RepeatTime(),    res.Generate_Timing_Timing(), child_lifespan);
        }
       public static int CalcTotalGenerateNodeCount(Resources.Particle res, int child_lifespan)
        {
		    return CalcTotalGenerateNodeCount(
                res.Basic_Basic_Life(),          res.Basic_Basic_LifeRange(),
                res.Generate_Timing_EndlessRepeat(),    res.Generate_Timing_RepeatCount(),
                res.Generate_Constant_RepeatTime(),    res.Generate_Timing_Timing(), child_lifespan);
        }
       public static int CalcTotalGenerateNodeCount(Resources.SimpleParticle res, int child_lifespan)
        {
		    return CalcTotalGenerateNodeCount(
                res.Basic_Basic_Life(),          res.Basic_Basic_LifeRange(),
                res.Generate_Timing_EndlessRepeat(),    res.Generate_Timing_RepeatCount(),
                res.Generate_Constant_RepeatTime(),    res.Generate_Timing_Timing(), child_lifespan);
        }
       public static int CalcTotalGenerateNodeCount(Resources.Model res, int child_lifespan)
		{
		    return CalcTotalGenerateNodeCount(
                res.Basic_Basic_Life(),          res.Basic_Basic_LifeRange(),
                res.Generate_Timing_EndlessRepeat(),    res.Generate_Timing_RepeatCount(),
                res.Generate_Constant_RepeatTime(),    res.Generate_Timing_Timing(), child_lifespan);
        }
       public static int CalcTotalGenerateNodeCount(Resources.Stripe res, int child_lifespan)
		{
		    return CalcTotalGenerateNodeCount(
                res.Basic_Basic_Life(),          res.Basic_Basic_LifeRange(),
                res.Generate_Timing_EndlessRepeat(),    res.Generate_Timing_RepeatCount(),
                res.Generate_Constant_RepeatTime(),    res.Generate_Timing_Timing(), child_lifespan);
        }

        /// <summary>
        /// Same sizing as above, except the horizon is the longer of this node's maximum life and
        /// child_lifespan.
        /// </summary>
        public static int CalcTotalGenerateNodeCount(
                            int life,
                            int life_range,
                            bool            is_repeat,
                            int             repeat_count,
                            int             repeat_time,
                            embedded.CurveFloat	timing,
                            int child_lifespan)
        {
		    // For example, own maximum 70 and child_lifespan 90 make GenerateNodeCount size for 90
		    // frames.
		    int max_lifespan = life + life_range;
            return GenerateNodeCount(
                life,
                life_range,
                is_repeat,
                repeat_count,
                repeat_time,
                timing,
                MathUtil.maximum(max_lifespan, child_lifespan));
        }

        /// <summary>
        /// Resource-typed overloads for the total span, which also include the active-start delay
        /// and its range.
        /// </summary>
        public static int CalcTotalLifeSpan(Resources.Null res)
        { return CalcTotalLifeSpan(
                res.Basic_Basic_Life(), 			res.Basic_Basic_LifeRange(), 
                res.Basic_Basic_ActiveStart(),		res.Basic_Basic_ActiveStartRange(),
                res.Generate_Timing_EndlessRepeat(),	res.Generate_Timing_RepeatCount(),
                res.Generate_Constant_RepeatTime(), 	res.Generate_Timing_Timing());}
        
        public static int CalcTotalLifeSpan(Resources.Quad res)
        { return CalcTotalLifeSpan(
                res.Basic_Basic_Life(), 			res.Basic_Basic_LifeRange(), 
                res.Basic_Basic_ActiveStart(),		res.Basic_Basic_ActiveStartRange(),
                res.Generate_Timing_EndlessRepeat(),	res.Generate_Timing_RepeatCount(),
                res.Generate_Constant_RepeatTime(), 	res.Generate_Timing_Timing());}
        public static int CalcTotalLifeSpan(Resources.Particle res)
        { return CalcTotalLifeSpan(
                res.Basic_Basic_Life(), 			res.Basic_Basic_LifeRange(), 
                res.Basic_Basic_ActiveStart(),		res.Basic_Basic_ActiveStartRange(),
                res.Generate_Timing_EndlessRepeat(),	res.Generate_Timing_RepeatCount(),
                res.Generate_Constant_RepeatTime(), 	res.Generate_Timing_Timing());}
        public static int CalcTotalLifeSpan(Resources.SimpleParticle res)
        { return CalcTotalLifeSpan(
                res.Basic_Basic_Life(), 			res.Basic_Basic_LifeRange(), 
                res.Basic_Basic_ActiveStart(),		res.Basic_Basic_ActiveStartRange(),
                res.Generate_Timing_EndlessRepeat(),	res.Generate_Timing_RepeatCount(),
                res.Generate_Constant_RepeatTime(), 	res.Generate_Timing_Timing());}
        public static int CalcTotalLifeSpan(Resources.Model res)
        { return CalcTotalLifeSpan(
                res.Basic_Basic_Life(), 			res.Basic_Basic_LifeRange(), 
                res.Basic_Basic_ActiveStart(),		res.Basic_Basic_ActiveStartRange(),
                res.Generate_Timing_EndlessRepeat(),	res.Generate_Timing_RepeatCount(),
                res.Generate_Constant_RepeatTime(), 	res.Generate_Timing_Timing());}
        public static int CalcTotalLifeSpan(Resources.Stripe res)
        { return CalcTotalLifeSpan(
                res.Basic_Basic_Life(), 			res.Basic_Basic_LifeRange(), 
                res.Basic_Basic_ActiveStart(),		res.Basic_Basic_ActiveStartRange(),
                res.Generate_Timing_EndlessRepeat(),	res.Generate_Timing_RepeatCount(),
                res.Generate_Constant_RepeatTime(), 	res.Generate_Timing_Timing());}

        /// <summary>
        /// Returns 0 for a curve with no keys, -1 for endless repeat as a marker that no finite
        /// span exists, and otherwise frames of all passes plus the worst-case life and start
        /// delay.
        /// </summary>
        public static int CalcTotalLifeSpan(
                                    int     life,
                                    int     life_range,
                                    int    start,
                                    int    start_range,
                                    bool            is_repeat,
                                    int             repeat_count,
                                    int             repeat_time,
                                    embedded.CurveFloat timing)
            {
		        int total_life = 0;

                // With no keys nothing is ever spawned, so the span stays 0.
                if (timing.IsKeyframeEmpty())
                {

                }
                else
		        if (is_repeat)
		        {
			        // -1 is returned here instead of a frame count, so callers must treat it
			        // specially.
			        total_life = -1;
		        }
                else{

			        // Worst case for one node: full life, full life range, and the latest possible
			        // start.
			        int max_life = life + life_range + start + start_range;
			        // KeyframeBackValue() scaled by life is used as the number of frames one pass
			        // of the curve takes.
			        float life2 = timing.KeyframeBackValue() * life;
			        // For example, back value 0.5 and life 60 give 30 frames. With 3 repeats and
			        // max_life 75, that is 30*3+75 = 165, and the cast truncates any fraction.
			        total_life = (int)(life2 * repeat_count + max_life);
		        }

		        return total_life;
            }

        /// <summary>
        /// Estimates the most children one generator can create within max_lifespan frames, used to
        /// size its buffer slice.
        /// </summary>
        private static int GenerateNodeCount(
                                         int            life,
                                         int            life_range,
                                        bool            is_repeat,
                                         int             repeat_count,
                                         int             repeat_time,
                                       embedded.CurveFloat	timing,
                                       int             max_lifespan
                                       )
        { // 最大生成数
            int total_gen = 0;

            // A curve with no keys never spawns, so the estimate stays 0.
            if (timing.IsKeyframeEmpty())
            {

            }
            else
            {

                // Children spawned over one full pass of the curve.
                int total_1roop = timing.TotalValue();
                // Frames one pass takes, computed the same way as in CalcTotalLifeSpan.
                float roop_frame2 = timing.KeyframeBackValue() * life;

                // When repeats are endless, or the passes would outlast the horizon, the count is
                // bounded by how many passes fit in max_lifespan, not by the repeat count.
                if ((is_repeat) ||
                    (max_lifespan < roop_frame2 * repeat_time))
                {
                    // For example, 5 per pass, 30 frames per pass and horizon 70 give 70/30+1 =
                    // 3.33, truncated to 3, then 5*3+1 = 16. The +1.0f rounds a partial pass up,
                    // and the final +1 adds one more slot.
                    total_gen = total_1roop * (int)(max_lifespan / roop_frame2 + 1.0f) + 1;
                }
                else
                {
                    // Every pass finishes inside the horizon, so the total is just per-pass
                    // children times repeats; for example, 5*2 = 10.
                    total_gen = total_1roop * repeat_count;
                }
            }

            return total_gen;
        }
    };
	};

	public partial class SceneObjects
	{
	public SceneObjects(){}

		public partial class emitter{
            	public emitter(){}


            /// <summary>
            /// The shared base for emitters: it holds the generator pool and the per-node buffers,
            /// and routes each frame through virtual hooks that subclasses must override.
            /// </summary>
            public class Base : ObjectInterface
            {
                /// <summary>
                /// One slot per generator that can be active at once; its size is max_gen_count_,
                /// set by FixGenCount.
                /// </summary>
                protected List<PrimGenerator> generator_array_ = null;// 複数の発生器がある
                /// <summary>
                /// Pool size, and the wrap limit for current_gen_pointer_.
                /// </summary>
                protected int max_gen_count_ = 0;					// 常時有効な発生器の数
                /// <summary>
                /// Node capacity of one generator slice; UpdatePrimitive compares a generator's
                /// active count against it to detect a wrapped ring.
                /// </summary>
                protected int max_node_count_per_gen_ = 0;

                // 初めから計算しておく
                protected int max_node_count_ = 0;


                // ランダムの不規則性
                private MathUtil.random.seed_info seedInfo = new MathUtil.random.seed_info();


                /// <summary>
                /// Holds node count times PacketSize() entries; it stays null when that product is
                /// 0.
                /// </summary>
                protected List<Primitives.Packet> packet_array_ = null;
                /// <summary>
                /// These two lists hold one entry per node, filled at allocation so they can be
                /// indexed directly.
                /// </summary>
                protected List<Primitives.ParentParam> parent_info_array_ = null;		// Primのワールド座標
                protected List<int> active_node_index_ = null;

                /// <summary>
                /// Laid out node-major, so node i's fields start at index i times the child count,
                /// one field per child node of the resource.
                /// </summary>
                protected List<field.Base> field_buffer_ = null;

                /// <summary>
                /// Null until Initialize runs; IsInitialized tests exactly this.
                /// </summary>
                protected SceneObjects.RootNodeBase root_ = null;

                /// <summary>
                /// This emitter's index as reported by the root; every count and buffer exchange
                /// with the root uses it.
                /// </summary>
                protected int resource_emitter_index_ = 0;
                // ----------------------------------
                protected int	active_gen_count_ = 0;				// active_ の要素数
                /// <summary>
                /// Next pool slot to hand out; it wraps to 0 at max_gen_count_.
                /// </summary>
                protected int   current_gen_pointer_ = 0;
                /// <summary>
                /// Rebuilt from zero on every UpdatePrimitive.
                /// </summary>
                protected  int active_node_count_ = 0;
                protected float generate_child_remain_ = 0;
                /// <summary>
                /// Created at most once, and only when the root enables Z sorting.
                /// </summary>
                protected PrimZList prim_z_list_ = null;

                /// <summary>
                /// Seeded by InitializeRandom from random_seed_.
                /// </summary>
                protected MathUtil.random random_ = new MathUtil.random();

                // 複数のジェネレーターが、同じタイミング、ランダムクラスを使えるようにする
                protected uint random_seed_ = 0;

                /// <summary>
                /// Once set, Update does nothing until ActivateGenerator clears it.
                /// </summary>
                protected bool is_expired_ = false;

                /// <summary>
                /// The base sizes nothing. Subclasses set the three max counts and return a
                /// lifespan, and they must do so before AllocateParam and Initialize, which read
                /// those counts.
                /// </summary>
                public virtual int FixGenCount(InitialAllocInfo info, float gen_scale){
                    return 0;
                }

                /// <summary>
                /// Fills the pool with fresh generators; new never yields null, so the check always
                /// succeeds.
                /// </summary>
                public virtual bool AllocGenerator(int node_count){
                    generator_array_ = new List<PrimGenerator>(node_count);

                    for(int i = 0; i < node_count; ++i){
                        generator_array_.Add(new PrimGenerator());
                    }

                    return ((null != generator_array_));
                }

                public virtual bool AllocateParam(){
                    // Short-circuit: node buffers are allocated only after the generator pool
                    // succeeds.
                    return ((AllocGenerator(max_gen_count_)) && (AllocNode(max_node_count_)));
                }

	            private bool AllocNode(int node_count)
                {
                    // The subclass allocates its per-node primitive parameters first.
                    AllocPrimitive(node_count);

		            // PacketSize() returns 0 in the base, so without an override no packet list is
		            // built.
		            int packet_count = node_count * PacketSize();
		            if(0 != packet_count){
                            packet_array_ = new List<Primitives.Packet>(packet_count);

                        for (int i = 0; i < packet_count; ++i)
                        {
                            packet_array_.Add(new Primitives.Packet());
			            }
		            }

                    parent_info_array_ = new List<Primitives.ParentParam>(node_count);
                    active_node_index_ = new List<int>(node_count);

                    for (int i = 0; i < node_count; ++i)
                    {
                        parent_info_array_.Add(new Primitives.ParentParam());
                        active_node_index_.Add(0);
                    }



		            // Depends on an override of Res returning the resource; the base version
		            // returns null.
		            List<fileformat.BinaryFormat.Base>	child_array = Res().ChildArray();

		            // With no child nodes, field_buffer_ stays null.
		            if(child_array.Count > 0){

			            field_buffer_ = new List<field.Base>(
							            node_count * child_array.Count);

			            for(int i=0; i<node_count; ++i){
				            for(int j=0; j<child_array.Count; ++j){
					            // One field object is created per child, chosen by that child's
					            // node type. An unknown type asserts and adds no entry for that
					            // slot.
					            switch( child_array[j].node_header.node_type_ ){
					            case NodeTypeConst.NodeTypeConst_FieldCollision:
						            field_buffer_.Add(new field.collision.Field());
						            break;
					            case NodeTypeConst.NodeTypeConst_FieldDeceleration:
						            field_buffer_.Add(new field.deceleration.Field());
						            break;
					            case NodeTypeConst.NodeTypeConst_FieldGoal:
						            field_buffer_.Add(new field.goal.Field());
						            break;
					            case NodeTypeConst.NodeTypeConst_FieldGravity:
						            field_buffer_.Add(new field.gravity.Field());
						            break;
					            case NodeTypeConst.NodeTypeConst_FieldRadialpower:
						            field_buffer_.Add(new field.radialpower.Field());
						            break;
					            case NodeTypeConst.NodeTypeConst_FieldVortex:
						            field_buffer_.Add(new field.vortex.Field());
						            break;
				                case NodeTypeConst.NodeTypeConst_FieldWind:
						            field_buffer_.Add(new field.wind.Field());
						            break;
					            default:
						            MathUtil.ML_ASSERT(false);
						            break;
					            }
				            }
			            }
		            }

		            // Always reports success once the loops finish.
		            return true;
	            }


	            /// <summary>
	            /// Packets per node; the base has none.
	            /// </summary>
	            protected virtual int PacketSize(){
		            return 0;
	            }

	            protected virtual void AllocPrimitive(int count){}


	            /// <summary>
	            /// Always one emitter.
	            /// </summary>
	            public int CalcEmitterCount(){
		            return 1;
	            }

	            public virtual void SetResEmitterInfo(InitializeInfo initialize_info){}


	            /// <summary>
	            /// Total node capacity across all generators, as set by FixGenCount.
	            /// </summary>
	            public int MaxPrimCount(){
		            return max_node_count_;
	            }

	            // 初期化
                public virtual void Initialize(
                    EffectSystem.fileformat.BinaryFormat.Base res,
                    InitializeInfo initialize_info)
                {
                    // Must run before any root_ use, because IsInitialized and every count report
                    // depend on it.
                    root_ = initialize_info.Root();

                    resource_emitter_index_ = root_.EmitterIndex(res);

                    // 初期化時点で現在の発生数はないので、初期化する
                    active_gen_count_ = 0;
                    // Activation state is cleared, but the buffers from AllocateParam are kept.
                    current_gen_pointer_ = 0;
                    active_node_count_ = 0;
                    generate_child_remain_ = 0;


                    // The Z list is built once with max_node_count_ and registered under this
                    // emitter's index. A later Initialize keeps the existing list.
                    if (root_.IsEnableZSort())
                    {
                        if (null == prim_z_list_)
                        {
                            prim_z_list_ = new EffectSystem.PrimZList();
                            prim_z_list_.Initialize(max_node_count_);
                            root_.AddPrimZList(ResourceEmitterIndex(), prim_z_list_);
                        }
                    }

                    // Virtual hook; the base does nothing, and subclasses choose a seed type and
                    // call the two-argument form.
                    InitializeRandom();
                }
                public virtual void InitializeRandom() { }


	            /// <summary>
	            /// RootNode takes the root's static seed and ignores the seed argument.
	            /// RootNodeSeedAssign uses the argument. Any other type asserts and keeps the
	            /// previous random_seed_.
	            /// </summary>
	            public void InitializeRandom(RandomSeedTypeConst type, uint seed)
                {
		            switch(type){
		            case RandomSeedTypeConst.RandomSeedTypeConst_RootNode:
			            // rootのシードを使い、このクラスで使用しているシードをずらさない
			            random_seed_ = SceneObjects.RootNodeBase.RandomSeed();
			            break;
		            case RandomSeedTypeConst.RandomSeedTypeConst_RootNodeSeedAssign:
			            // 指定のシードを使用し、rootのシードをずらす場合がある
			            random_seed_ = seed;
			            break;
		            default:
			            MathUtil.ML_ASSERT(false);
			            break;
		            }

		            // The chosen seed is loaded into seedInfo, which then reseeds random_, so the
		            // same seed repeats the same sequence.
		            seedInfo.set1(random_seed_);
		            random_.set_seed(seedInfo);
	            }

		
	            // 読み込みされてから流れてきた何番目か
	            protected int ResourceEmitterIndex(){
		            // Index assigned by the root in Initialize.
		            return resource_emitter_index_;
	            }



                /// <summary>
                /// Hands the next pool slot to a new parent. When every slot is in use, the ring
                /// wraps and the oldest slot is taken again.
                /// </summary>
                public void ActivateGenerator(SceneObjects.NodeBase parent)
                {
                    is_expired_ = false;
                    // Subclass hook for setting up the generator for this parent; it runs before
                    // the pointer advances.
                    InitializePrimGenerator(parent);
                    // With max_gen_count_ 3, the pointer goes 0, 1, 2, 0.
                    current_gen_pointer_++;

                    if (max_gen_count_ <= current_gen_pointer_)
                    {
                        current_gen_pointer_ = 0;
                    }

                    // Grows until it equals the pool size, then stays there while slots are
                    // reused.
                    if (active_gen_count_ < max_gen_count_)
                    {
                        active_gen_count_++;
                    }

                    is_expired_ = false;
                }

                public virtual void InitializePrimGenerator(NodeBase parent){}

                /// <summary>
                /// Reports capacity to the root: all nodes as children, and one push per generator,
                /// or none when the emitter holds no nodes.
                /// </summary>
                public void SetMaxParticleCount()
                {
		            root_.AddChildCount(
			            ResourceEmitterIndex(),
			            max_node_count_);


		            root_.AddPushCount(
			            ResourceEmitterIndex(),
			            (max_node_count_ != 0) ? max_gen_count_ : 0);
	            }

                /// <summary>
                /// Order matters: generators spawn first, primitives then update and recount,
                /// fields update after that, and the expiry check runs last.
                /// </summary>
                public virtual void Update(UpdateInfo info)
                {
                    if (!is_expired_)
                    {
                        UpdateGenerator(info);
                        UpdatePrimitive(info);
                        UpdateField(info);

                        // The derive matrices and field preparation are skipped when no node is
                        // live this frame.
                        if (0 < (active_node_count_))
                        {

                            // active_node_count_ を親に伝えるために、
                            // UpdatePrimitiveを行わなければならない
                            MakeDeriveMatrix();

                            PrepareField(info);
                        }

                        // The subclass decides expiry; once true, later Updates are skipped until
                        // reactivation.
                        is_expired_ = IsExpired();

                    }

                }
                // ----------------------
                public virtual bool IsExpired(){
			        // The base has no expiry rule; the assert requires an override.
			        MathUtil.ML_ASSERT(false);
			        return true;
		        }
                public bool IsAllExpired(){
			        return is_expired_;
		        }


		        /// <summary>
		        /// Primitivesの更新に必要
		        /// </summary>
		        public virtual void UpdateGenerator(UpdateInfo info){ MathUtil.ML_ASSERT(false); }


		        /// <summary>
		        /// 生成初期化の下請け
		        /// </summary>
                protected virtual void ActivateNodeDependParent(int start_node_num, int end_node_num, Primitives.ParentParam parent)
                {
                    // Subclasses must override the base hooks from here down; each base version
                    // only asserts.
                    MathUtil.ML_ASSERT(false);
                }
                protected virtual void ActivateNode(int start_node_num, int end_node_num, PrimGenerator gen)
                {
                    MathUtil.ML_ASSERT(false);
                }

		        protected virtual void MakeDeriveMatrix(){ MathUtil.ML_ASSERT(false); }

                /// <summary>
                /// Walks the active generators in pool order, updates their live nodes, and packs
                /// the results one after another by using the running active count as the output
                /// offset.
                /// </summary>
                protected void UpdatePrimitive(UpdateInfo info)
                {
                    active_node_count_ = 0;

                    for(int i=0; i<active_gen_count_; ++i)
                    {
                        PrimGenerator gen = generator_array_[i];

                        // A parent that may no longer make children gets a zero count this frame
                        // and adds nothing to the root totals.
                        if (!(gen.IsEnabledParentLife()))
                        {
                            gen.SetActiveCountPerFrame(0);
                        }
                        else
                        {
                            // A full slice means the ring has wrapped. Live nodes then run from
                            // current to end, then from start to current, so they are updated in
                            // two passes.
                            if(gen.ActiveNodeCount() == max_node_count_per_gen_){
                                int new_num = 0;						// 新規にアクティブになったprimitive数

                                //  生成中であるが、バッファをフルに使用している場合は、アクティブな粒子数を一致するような、２ループアップデートを行わなければならない
		                        new_num += this.UpdatePrimitive(
                                                info,
                                                gen.CurrentPointer(),
                                                gen.EndPointer(),
                                                active_node_count_);
		
                                // Second pass, offset by the first pass's count. For example,
                                // start 0, current 4 and end 10 process [4,10) and then [0,4).
                                new_num += this.UpdatePrimitive(
                                                info,
                                                gen.StartPointer(),
                                                gen.CurrentPointer(),
                                                active_node_count_ + new_num);


                                // The per-frame count is the sum of both passes, and the next
                                // generator's output offset uses it.
                                gen.SetActiveCountPerFrame(new_num);
	                        }else{
	    	                    // Not yet wrapped: live nodes sit together from start for
	    	                    // ActiveNodeCount entries.
	    	                    gen.SetActiveCountPerFrame(
                                                UpdatePrimitive(
                                                info, 
                                                gen.StartPointer(),
                                                gen.StartPointer()+gen.ActiveNodeCount(),
                                                active_node_count_));
	                        }
                                // Moves the output offset past this generator's nodes for the next
                                // one.
                                active_node_count_ += gen.ActiveCountPerFrame();

                                root_.AddChildCount(ResourceEmitterIndex(), gen.ActiveCountPerFrame());

                                // 実行フレーム中で、子供を作れない場合は、子供を作る必要がない（最適化）
                                // 毎フレーム実行している
                                root_.AddPushCount(ResourceEmitterIndex(), (0 != gen.ActiveCountPerFrame()) ? 1 : 0);

			        }

		        }

                }
                /// <summary>
                /// Subclasses update nodes [begin, end), writing from offset_index, and return how
                /// many are still live.
                /// </summary>
                protected virtual int UpdatePrimitive(UpdateInfo info, int begin, int end, int offset_index){
			        MathUtil.ML_ASSERT(false);
			        return 0;

		        }
		
                protected virtual void UpdateField(UpdateInfo info)
                {
                    MathUtil.ML_ASSERT(false);
                }
                protected virtual void PrepareField(UpdateInfo info)
                {
                    MathUtil.ML_ASSERT(false);
                }
		        //--------------------------------
		        public virtual void MakeVertex(DrawInfo info)
                {
			        // Must follow Initialize, because the target buffer comes from root_ under
			        // this emitter's index.
			        MathUtil.ML_ASSERT(IsInitialized());
			        MakeVertex( root_.EmitterBuffer(ResourceEmitterIndex()), info);
		        }

                /// <summary>
                /// 内部用。
                /// </summary>
                protected virtual void MakeVertex(Drawing.Interface dst, DrawInfo info)
                {
			        MathUtil.ML_ASSERT(false);
		        }


		        public void ResetActiveCount()
                {
			        // Clears the child count that the root keeps for this emitter.
			        root_.ResetChildCount(ResourceEmitterIndex());
		        }

		        /// <summary>
		        /// The base has no resource; AllocNode calls this, so subclasses that allocate must
		        /// override it.
		        /// </summary>
		        public virtual fileformat.BinaryFormat.Base Res(){
			        return null;
		        }

                public bool IsInitialized()
                {
                    return !(root_ == null);
                }


                /// <summary>
                /// One generator's window [start, end) in the shared node buffers, used as a ring
                /// with current as the wrap point.
                /// </summary>
                public class PrimGenerator
                {
                    // バッファのスタート地点。バッファのフルサイズは、本クラス以外では、わからない
                    private int start_node_pointer_;
                    private int end_node_pointer_;
                    // バッファの右スタート地点 
                    private int current_node_pointer_;

                    // 実動で動いているprimitive数
                    private int active_node_count_;

                    // 直前のupdatePrimitiveで有効だったprimitive数
                    private int active_count_per_frame_;
                    
                    // 生成方法
                    private policy.ChildGenerateTiming_Generate generator_ = new policy.ChildGenerateTiming_Generate();

                    // 親パラメータへの参照
                    private Primitives.ParentParam parent_param_ = new Primitives.ParentParam();

                    public PrimGenerator() { }
                    
                    public PrimGenerator(int start_buffer_point, int max)
                    {
                        // Same as building an empty generator and then calling
                        // SetStartBufferPoint.
                        SetStartBufferPoint(start_buffer_point, max);
                    }

                    /// <summary>
                    /// Resets the ring to empty at start_buffer_point with room for max nodes.
                    /// </summary>
                    public void SetStartBufferPoint(int start_buffer_point, int max)
                    {
                        start_node_pointer_ = start_buffer_point;
                        current_node_pointer_ = start_buffer_point;
                        active_node_count_ = 0;
                        active_count_per_frame_ = 0;
                        // For example, start 20 and max 10 give the window [20,30).
                        end_node_pointer_ = start_buffer_point + (max);
                    }


                    public void Initialize(EffectSystem.Resources.Quad res, MathUtil.random random, EffectSystem.SceneObjects.NodeBase base_)
                    {
                        // Each overload sets up the spawning policy with the resource and random
                        // source, then records the parent node that gates spawning.
                        generator_.Initialize(res, random);
                        parent_param_.SetBase(base_);
                    }
                    public void Initialize(EffectSystem.Resources.Particle res, MathUtil.random random, EffectSystem.SceneObjects.NodeBase base_)
                    {
                        generator_.Initialize(res, random);
                        parent_param_.SetBase(base_);
                    }
                    public void Initialize(EffectSystem.Resources.SimpleParticle res, MathUtil.random random, EffectSystem.SceneObjects.NodeBase base_)
                    {
                        generator_.Initialize(res, random);
                        parent_param_.SetBase(base_);
                    }
                    public void Initialize(EffectSystem.Resources.Model res, MathUtil.random random, EffectSystem.SceneObjects.NodeBase base_)
                    {
                        generator_.Initialize(res, random);
                        parent_param_.SetBase(base_);
                    }
                    public void Initialize(EffectSystem.Resources.Stripe res, MathUtil.random random, EffectSystem.SceneObjects.NodeBase base_)
                    {
                        generator_.Initialize(res, random);
                        parent_param_.SetBase(base_);
                    }



                    /// <summary>
                    /// Each Update overload returns what the inner policy reports for this frame.
                    /// </summary>
                    public int Update(EffectSystem.UpdateInfo info, EffectSystem.Resources.Quad res, MathUtil.random random, EffectSystem.SceneObjects.RootNodeBase root)
                    {
                        return generator_.Update(info, res, random, root);
                    }
                    public int Update(EffectSystem.UpdateInfo info, EffectSystem.Resources.Particle res, MathUtil.random random, EffectSystem.SceneObjects.RootNodeBase root)
                    {
                        return generator_.Update(info, res, random, root);
                    }
                    public int Update(EffectSystem.UpdateInfo info, EffectSystem.Resources.SimpleParticle res, MathUtil.random random, EffectSystem.SceneObjects.RootNodeBase root)
                    {
                        return generator_.Update(info, res, random, root);
                    }
                    public int Update(EffectSystem.UpdateInfo info, EffectSystem.Resources.Model res, MathUtil.random random, EffectSystem.SceneObjects.RootNodeBase root)
                    {
                        return generator_.Update(info, res, random, root);
                    }
                    public int Update(EffectSystem.UpdateInfo info, EffectSystem.Resources.Stripe res, MathUtil.random random, EffectSystem.SceneObjects.RootNodeBase root)
                    {
                        return generator_.Update(info, res, random, root);
                    }

		            /// <summary>
		            /// These checks defer to the inner policy with the same resource and root.
		            /// </summary>
		            public bool IsAllChildGenerated(EffectSystem.Resources.Quad res, EffectSystem.SceneObjects.RootNodeBase root)
                    { return generator_.IsAllChildGenerated(res, root);}
                    public bool IsAllChildGenerated(EffectSystem.Resources.Particle res, EffectSystem.SceneObjects.RootNodeBase root)
                    {  return generator_.IsAllChildGenerated(res, root);}
                    public bool IsAllChildGenerated(EffectSystem.Resources.SimpleParticle res, EffectSystem.SceneObjects.RootNodeBase root)
                    {  return generator_.IsAllChildGenerated(res, root);}
                    public bool IsAllChildGenerated(EffectSystem.Resources.Model res, EffectSystem.SceneObjects.RootNodeBase root)
                    { return generator_.IsAllChildGenerated(res, root);}
                    public bool IsAllChildGenerated(EffectSystem.Resources.Stripe res, EffectSystem.SceneObjects.RootNodeBase root)
                    {  return generator_.IsAllChildGenerated(res, root);}

                    // バッファに入っている右端を設定
                    public void SetStart(int point)
                    { start_node_pointer_ = point;}

                    // バッファに入っている右端を調整
                    public void AddCurrent(int num, int max)
                    {
                        // Advances the wrap point and folds it back into the window. For example,
                        // start 0, max 10 and current 8 plus 5 gives 13, then 3.
                        current_node_pointer_ += num;
                        while (start_node_pointer_ + max <= current_node_pointer_)
                        {
                            current_node_pointer_ -= max;
                        }
                        // The assert holds only if max matches the window size given to
                        // SetStartBufferPoint.
                        MathUtil.ML_ASSERT(current_node_pointer_ < end_node_pointer_);
                    }


                    public int StartPointer(){ return start_node_pointer_;}
                    public int EndPointer() { return end_node_pointer_; }
                    public int CurrentPointer(){ return current_node_pointer_;}
	

                    // 実行中のprimitiveの数を調整
                    public void AddActive(int num, int max)
                    {
                        // Adds the new nodes but caps the count at max; once the count is capped,
                        // the slice counts as full.
                        active_node_count_ += num;
                        while (max < active_node_count_)
                        {
                            active_node_count_ = max;
                        }
                    }

                    public int ActiveNodeCount()
                    {
                        return active_node_count_;
                    }

                    public Primitives.ParentParam GetParentParam()
                    {
                        return parent_param_;
                    }

                    // 直前の約packetの更新で使用された数をセットする
                    public void SetActiveCountPerFrame(int count) { active_count_per_frame_ = count;}
                    /// <summary>
                    /// The value written by the last UpdatePrimitive; it is 0 when the parent could
                    /// not make children.
                    /// </summary>
                    public int ActiveCountPerFrame() { return active_count_per_frame_; }


                    // 親粒子が生成限界の場合は、子供を作らないようにする
                    public  bool IsEnabledParentLife() { return parent_param_.Base().IsEnabledChildGenerated(); }
                };

		
            }

            public partial class SimpleParticle : EffectSystem.SceneObjects.emitter.Base
            {

                /// <summary>
                /// The cast fails at run time if the resource is not a SimpleParticle resource.
                /// </summary>
                public SimpleParticle(EffectSystem.fileformat.BinaryFormat.Base res) {
                    res_ = (Resources.SimpleParticle)res;
                    drawInfo = new EffectSystem.PacketDrawInfo();
                    drawInfo.Initialize();
                }

                /// <summary>
                /// Sizes buffers from the parent emitter: one generator per possible parent
                /// generator, each with room for the scaled node estimate.
                /// </summary>
                public override int FixGenCount(InitialAllocInfo info, float gen_scale)
                {
                    max_gen_count_ = info.ParentMaxGenCount();
                    // Truncated after scaling. For example, an estimate of 16 with gen_scale 0.5
                    // gives 8 nodes per generator.
                    max_node_count_per_gen_ = (int)(policy.ChildGenerateTiming_Generate.CalcTotalGenerateNodeCount(res_) * gen_scale);

                    // For example, 4 parent generators times 8 nodes gives a capacity of 32.
                    max_node_count_ = info.ParentMaxGenCount() * max_node_count_per_gen_;

                    // The returned value is the total lifespan computed from the same resource.
                    return (policy.ChildGenerateTiming_Generate.CalcTotalLifeSpan(res_));
                }

                /// <summary>
                /// One primitive parameter entry per node, so it can be indexed in step with the
                /// other per-node lists.
                /// </summary>
                protected override void AllocPrimitive(int count)
                {
                    prim_param_array_ = new List<Primitives.simpleparticle.Primitive>(count);

                    for (int i = 0; i < count; ++i)
                    {
                        prim_param_array_.Add(new Primitives.simpleparticle.Primitive());
                    }

                }




                private EffectSystem.PacketDrawInfo drawInfo;

                /// <summary>
                /// The resource typed for this emitter, kept from the constructor.
                /// </summary>
                private EffectSystem.Resources.SimpleParticle res_;

                /// <summary>
                /// Per-node simple particle state, created by AllocPrimitive.
                /// </summary>
                protected List<Primitives.simpleparticle.Primitive> prim_param_array_ = null;		// Primparam
                
            }
        };


	};
};
}
