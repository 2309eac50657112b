/*
 * Holds the timing-mode generator's per-instance state: a repeat count, a frame offset and a
 * previous life rate, each starting at zero. Each Initialize overload reads the generate type and
 * the timing repeat count from its resource kind and passes both to the two-value Initialize, so
 * every resource kind sets up the same way.
 */
namespace Fenvarex;
public partial class EffectSystem
{
  public partial class policy
  {
    public partial class ChildGenerateTimingTiming
    {
      int repeat_count_ = 0;
      float repeat_frame_offset_ = 0.0f;
      float previous_rate_ = 0.0f;     // 前回の更新を終えたときのライフ率

      /// <summary>
      /// Does no work; state comes from the field initializers and from Initialize.
      /// </summary>
      public ChildGenerateTimingTiming()
      {
      }
      public void Initialize(Resources.Null res)
      {
        Initialize(
            res.Generate_Basic_GenerateType()
          , res.Generate_Timing_RepeatCount());
      }
      public void Initialize(Resources.Quad res)
      {
        Initialize(
            res.Generate_Basic_GenerateType()
          , res.Generate_Timing_RepeatCount());
      }
      public void Initialize(Resources.Particle res)
      {
        Initialize(
            res.Generate_Basic_GenerateType()
          , res.Generate_Timing_RepeatCount());
      }
      public void Initialize(Resources.SimpleParticle res)
      {
        Initialize(
            res.Generate_Basic_GenerateType()
          , res.Generate_Timing_RepeatCount());
      }
      public void Initialize(Resources.Model res)
      {
        Initialize(
            res.Generate_Basic_GenerateType()
          , res.Generate_Timing_RepeatCount());
      }
      public void Initialize(Resources.Stripe res)
      {
        Initialize(
            res.Generate_Basic_GenerateType()
          , res.Generate_Timing_RepeatCount());
      }
    }
  }
}
