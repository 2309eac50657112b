/*
 * Tracks a particle's age in frames and how much of its life remains. Initialize draws a lifespan
 * of at least 1 frame and a start delay, storing the delay as a negative age. Update advances age
 * by the frame step and, once age is past 0, lowers the remaining life rate by 1/lifespan per
 * frame. Particles whose header sets bit 0 never expire and keep a remaining rate of 1. Example:
 * lifespan 60 and delay 10 start at age -10, become active at age 1 after 11 one-frame updates,
 * and expire at age 61 with a remaining rate of 0.
 */
namespace Fenvarex
{
    partial class EffectSystem
    {
        partial class policy
        {
            public class Life_Normal
            {
                /// <summary>
                /// 生成されたパーティクルのライフタイム．
                /// </summary>
                float lifespan_;
                /// <summary>
                /// 生成されてからの経過時間．
                /// </summary>
                float age_;
                /// <summary>
                /// 現在の残りライフ率．
                /// 初期値が1.0で，発生直後に1.fになる．
                /// </summary>
                float rest_life_rate_;
                /// <summary>
                /// Per-frame decrement of rest_life_rate_, equal to 1/lifespan_; for example, 0.05
                /// for a 20-frame life.
                /// </summary>
                float rest_life_rate_step_;
                /// <summary>
                /// Comes from bit 0 of the node header flags; it turns off both expiry and the
                /// life-rate countdown.
                /// </summary>
                bool is_infinity_;
                /// <summary>
                /// True from Initialize until the first Update that finds the particle active.
                /// </summary>
                bool is_first_frame_;

                /// <summary>
                /// active開始時間を経過しており，
                /// かつ終了時間をまだ経過していないパーティクル
                /// </summary>
                public bool IsActive() { return 0.0f < age_ && (is_infinity_ || age_ <= lifespan_); }
                /// <summary>
                /// 終了時間をすぎたパーティクル
                /// </summary>
                public bool IsExpired() { return !is_infinity_ && lifespan_ < age_; }
                /// <summary>
                /// 残りライフ率を返す．
                /// 0<rest_life_rateなので，これが0の場合削除．
                /// </summary>
                public float RestLifeRate() { return rest_life_rate_; }
                /// <summary>
                /// ライフ率を返す．
                /// life_rate_ = 1-rest_life_rate_
                /// </summary>
                public float LifeRate() { return (1.0f - rest_life_rate_); }
                /// <summary>
                /// ライフの刻み幅を返す．
                /// </summary>
                public float LifeFrameStep() { return rest_life_rate_step_; }
                public bool IsFirstFrame() { return is_first_frame_; }
                /// <summary>
                /// Unlike IsActive, this stays true after expiry, because it only checks that age
                /// is positive.
                /// </summary>
                public bool IsStarted() { return 0 < age_; }

                public void Initialize(EffectSystem.Resources.Null res, MathUtil.random random)
                {
                    Initialize(
                        res.node_header,
                        res.Basic_Basic_Life(), res.Basic_Basic_LifeRange(),
                        res.Basic_Basic_ActiveStart(), res.Basic_Basic_ActiveStartRange(), random);
                }
                public void Initialize(EffectSystem.Resources.Quad res, MathUtil.random random)
                {
                    Initialize(
                        res.node_header,
                        res.Basic_Basic_Life(), res.Basic_Basic_LifeRange(),
                        res.Basic_Basic_ActiveStart(), res.Basic_Basic_ActiveStartRange(), random);
                }
                public void Initialize(EffectSystem.Resources.Particle res, MathUtil.random random)
                {
                    Initialize(
                        res.node_header,
                        res.Basic_Basic_Life(), res.Basic_Basic_LifeRange(),
                        res.Basic_Basic_ActiveStart(), res.Basic_Basic_ActiveStartRange(), random);
                }
                public void Initialize(EffectSystem.Resources.Model res, MathUtil.random random)
                {
                    Initialize(
                        res.node_header,
                        res.Basic_Basic_Life(), res.Basic_Basic_LifeRange(),
                        res.Basic_Basic_ActiveStart(), res.Basic_Basic_ActiveStartRange(), random);
                }
                public void Initialize(EffectSystem.Resources.SimpleParticle res, MathUtil.random random)
                {
                    Initialize(
                        res.node_header,
                        res.Basic_Basic_Life(), res.Basic_Basic_LifeRange(),
                        res.Basic_Basic_ActiveStart(), res.Basic_Basic_ActiveStartRange(), random);
                }
                public void Initialize(EffectSystem.Resources.Stripe res, MathUtil.random random)
                {
                    Initialize(
                        res.node_header,
                        res.Basic_Basic_Life(), res.Basic_Basic_LifeRange(),
                        res.Basic_Basic_ActiveStart(), res.Basic_Basic_ActiveStartRange(), random);
                }

                public void Initialize(
                    fileformat.BinaryFormat.NodeHeader header,
                    int life, int life_range, int start, int start_range, MathUtil.random random)
                {
                    MathUtil.ML_ASSERT(0 <= life_range);
                    MathUtil.ML_ASSERT(0 <= start_range);
                    // Bit 0 of the header flags marks infinite life.
                    is_infinity_ = ((header.flag_ & (1 << 0)) != 0);

                    // Flooring the lifespan at 1 frame also keeps rest_life_rate_step_ at most 1.
                    lifespan_ = MathUtil.maximum(1, random.i32_range(life, life_range));
                    age_ = 0.0f; // 計算の過程でフレームに補間も考慮して1以上になるかもしれない．
                    // Negative start draws are floored at 0, so age never starts above 0 and the
                    // particle only becomes active once age exceeds 0.
                    age_ -= MathUtil.maximum(0, random.i32_range(start, start_range)); // start後にはできるだけ初期値になる．
                    is_first_frame_ = true;
                    rest_life_rate_ = 1.0f;
                    rest_life_rate_step_ = MathUtil.inverse(lifespan_);
                }
                public void Update(UpdateInfo info)
                {
                    // Once the particle has expired, age stops advancing, so further Updates leave
                    // all state unchanged.
                    if (!IsExpired())
                    {
                        // Age advances before the active check, so the update that moves age past
                        // 0 already counts as an active frame and clears is_first_frame_.
                        age_ += info.GetUpdateFrame();
                        if (IsActive())
                        {
                            is_first_frame_ = false;
                            // The decrement scales with the frame step: a 2-frame update on a
                            // 60-frame life removes 2/60.
                            if (!is_infinity_) rest_life_rate_ -= rest_life_rate_step_ * info.GetUpdateFrame();   // 無限ライフはライフ率 0 のまま
                        }
                    }
                }
                /// <summary>
                /// 必ずUpdate対象となるパーティクルで使う．
                /// 現在activeでなければactive開始時間に初期化する．
                /// </summary>
                public void ForceActive()
                {
                    // Age 0 still does not count as active, since IsActive needs age above 0, so
                    // the particle becomes active on the next Update with a positive step.
                    // rest_life_rate_ and is_first_frame_ are left as they are.
                    if (!IsActive()) age_ = 0;
                }
            }
        }
    }

}
