/*
 * Decides when child particles are emitted under the Constant generation type. Each resource-kind
 * overload of Initialize and Update only reads the Generate_* settings from its resource and
 * forwards them, so every resource kind shares the same timing rules. Initialize has to run before
 * Update: it sets the cap on total emissions, resets the running count and interval, and derives
 * the per-frame emission rate and the starting fraction. Each Update overload returns the int
 * produced by the overload that takes the raw values along with the random generator, the life and
 * the root node.
 */
namespace Fenvarex
{
    partial class EffectSystem
    {
        partial class policy
        {
            private class ChildGenerateTiming_GenerateNull
            {
            }
            public partial class ChildGenerateTimingConst
            {
                /// <summary>
                /// Starting fraction set by Initialize: 1 - generate_per_time_ when gen_count is
                /// below repeat_time, otherwise 0.
                /// </summary>
                private float generate_pick_ = 0;
                /// <summary>
                /// Number emitted so far; reset to 0 by every Constant-type Initialize.
                /// </summary>
                private int generated_count_ = 0;
                /// <summary>
                /// Cap on emissions, gen_count * repeat_time. For example, 3 per cycle over 4
                /// repeats gives 12.
                /// </summary>
                private int max_generate_count_ = 0;
                /// <summary>
                /// Frame counter reset to 0 by Initialize and asserted to be non-negative.
                /// </summary>
                private int interval_frame_ = 0;
                /// <summary>
                /// Emission rate per frame, gen_count / gen_time plus 0.000001. For example, 3 over
                /// 10 frames gives 0.300001.
                /// </summary>
                private float generate_per_time_ = 0;


                public ChildGenerateTimingConst()
                {
                }

                // res ///////////////////////////////////////
                public void Initialize(Fenvarex.EffectSystem.Resources.Null res)
                {
                    // Every resource overload reads the same four Generate_* values, so the type
                    // check and the arithmetic live only in the four-argument overload.
                    Initialize(
                        res.Generate_Basic_GenerateType(),
                        res.Generate_Constant_GenerateCount(),
                        res.Generate_Constant_GenerateTime(),
                        res.Generate_Constant_RepeatTime());
                }
                public void Initialize(Fenvarex.EffectSystem.Resources.Quad res)
                {
                    Initialize(
                        res.Generate_Basic_GenerateType(),
                        res.Generate_Constant_GenerateCount(),
                        res.Generate_Constant_GenerateTime(),
                        res.Generate_Constant_RepeatTime());
                }
                public void Initialize(Fenvarex.EffectSystem.Resources.Particle res)
                {
                    Initialize(
                        res.Generate_Basic_GenerateType(),
                        res.Generate_Constant_GenerateCount(),
                        res.Generate_Constant_GenerateTime(),
                        res.Generate_Constant_RepeatTime());
                }
                public void Initialize(Fenvarex.EffectSystem.Resources.SimpleParticle res)
                {
                    Initialize(
                        res.Generate_Basic_GenerateType(),
                        res.Generate_Constant_GenerateCount(),
                        res.Generate_Constant_GenerateTime(),
                        res.Generate_Constant_RepeatTime());
                }
                public void Initialize(Fenvarex.EffectSystem.Resources.Model res)
                {
                    Initialize(
                        res.Generate_Basic_GenerateType(),
                        res.Generate_Constant_GenerateCount(),
                        res.Generate_Constant_GenerateTime(),
                        res.Generate_Constant_RepeatTime());
                }
                public void Initialize(Fenvarex.EffectSystem.Resources.Stripe res)
                {
                    Initialize(
                        res.Generate_Basic_GenerateType(),
                        res.Generate_Constant_GenerateCount(),
                        res.Generate_Constant_GenerateTime(),
                        res.Generate_Constant_RepeatTime());
                }
                /// <summary>
                /// For any type other than Constant this does nothing, so the fields keep their
                /// earlier values (all zero right after construction).
                /// </summary>
                public void Initialize(
                    Fenvarex.EffectSystem.GenerateTypeConst type,
                    int gen_count, int gen_time, int repeat_time)
                {
                    // 生成開始は子パーティクルが必ず生成されるので飛ばす．
                    if (type == Fenvarex.EffectSystem.GenerateTypeConst.GenerateTypeConst_Constant)
                    {
                        // Both counts must be positive so that their product, the cap, is positive
                        // too. These lines only assert; nothing here clamps the inputs.
                        MathUtil.ML_ASSERT(gen_count > 0);
                        MathUtil.ML_ASSERT(repeat_time > 0);
                        // This is an int multiplication, so very large counts can wrap around; the
                        // next assertion checks that the product stayed positive.
                        max_generate_count_ = gen_count * repeat_time;
                        MathUtil.ML_ASSERT(max_generate_count_ > 0);

                        generated_count_ = 0;
                        interval_frame_ = 0;
                        MathUtil.ML_ASSERT(interval_frame_ >= 0);

                        // MathUtil.inverse gives the reciprocal of gen_time, so the rate is
                        // gen_count spread over gen_time frames. The tiny addend keeps the rate
                        // just above the exact quotient.
                        generate_per_time_ = (float)gen_count * MathUtil.inverse((float)gen_time) + 0.000001f;
                        // 総出現数 - 一つの担当時間 = 第一出現時間
                        if (gen_count < repeat_time)
                        {
                            // For example, gen_count 2, gen_time 10 and repeat_time 5 give a rate
                            // of 0.200001 and a starting pick of 0.799999.
                            generate_pick_ = 1.0f - generate_per_time_;
                        }
                        else
                        {
                            // When gen_count is at least repeat_time, the pick starts at zero.
                            generate_pick_ = 0.0f;
                        }
                    }
                }
                public int Update(
                    EffectSystem.UpdateInfo info,
                    EffectSystem.Resources.Null res,
                    MathUtil.random random,
                    policy.Life_Normal life,
                    SceneObjects.RootNodeBase root)
                {
                    // Passes the resource's count, interval, interval range and endless-repeat
                    // flag, together with random, life and root, and returns that call's int
                    // unchanged.
                    return Update(
                    info,
                    res.Generate_Constant_GenerateCount(),
                    res.Generate_Constant_Interval(),
                    res.Generate_Constant_IntervalRange(),
                    res.Generate_Constant_EndlessRepeat(),
                    random,
                    life,
                    root);
                }
                public int Update(
                    EffectSystem.UpdateInfo info,
                    EffectSystem.Resources.Quad res,
                    MathUtil.random random,
                    policy.Life_Normal life,
                    SceneObjects.RootNodeBase root)
                {
                    // Same forwarding as the Null overload, for Quad resources; the Particle,
                    // SimpleParticle and Model overloads below do the same.
                    return Update(
                        info,
                        res.Generate_Constant_GenerateCount(),
                        res.Generate_Constant_Interval(),
                        res.Generate_Constant_IntervalRange(),
                        res.Generate_Constant_EndlessRepeat(),
                        random,
                        life,
                        root);
                }
                public int Update(
                    EffectSystem.UpdateInfo info,
                    EffectSystem.Resources.Particle res,
                    MathUtil.random random,
                    policy.Life_Normal life,
                    SceneObjects.RootNodeBase root)
                {
                    return Update(
                        info,
                        res.Generate_Constant_GenerateCount(),
                        res.Generate_Constant_Interval(),
                        res.Generate_Constant_IntervalRange(),
                        res.Generate_Constant_EndlessRepeat(),
                        random,
                        life,
                        root);
                }
                public int Update(
                    EffectSystem.UpdateInfo info,
                    EffectSystem.Resources.SimpleParticle res,
                    MathUtil.random random,
                    policy.Life_Normal life,
                    SceneObjects.RootNodeBase root)
                {
                    return Update(
                        info,
                        res.Generate_Constant_GenerateCount(),
                        res.Generate_Constant_Interval(),
                        res.Generate_Constant_IntervalRange(),
                        res.Generate_Constant_EndlessRepeat(),
                        random,
                        life,
                        root);
                }
                public int Update(
                    EffectSystem.UpdateInfo info,
                    EffectSystem.Resources.Model res,
                    MathUtil.random random,
                    policy.Life_Normal life,
                    SceneObjects.RootNodeBase root)
                {
                    return Update(
                        info,
                        res.Generate_Constant_GenerateCount(),
                        res.Generate_Constant_Interval(),
                        res.Generate_Constant_IntervalRange(),
                        res.Generate_Constant_EndlessRepeat(),
                        random,
                        life,
                        root);
                }
            }
        }
    }
}
