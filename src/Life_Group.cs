/*
 * Tracks a group's age and remaining-life rate across frames. Initialize sums life, ranges, start
 * values and generation time into one span and derives a per-frame rate step from it. Update then
 * advances age and lowers the rate by that step times the frames elapsed. With repeat set, passing
 * the span wraps age back by one span and resets the rate to 1.
 */
namespace Fenvarex;
public partial class EffectSystem
{
  public partial class policy
  {
    public class Life_Group
    {
      private float life_;
      private float age_;
      private float rest_life_rate_;
      private float rest_life_rate_step_;
      private bool is_repeat_;

      /// <summary>
      /// Age 0, right after Initialize, is not active; an age equal to life_ still is.
      /// </summary>
      public bool IsActive(){ return (0 < age_ && age_ <= life_); }

      public bool IsExpired(){ return (life_ < age_); }

      public float RestLifeRate() { return rest_life_rate_; }

      public float LifeRate() { return 1.0f - rest_life_rate_; }

      public float LifeFrameStep() { return rest_life_rate_step_; }

      public bool IsFirstFrame()
      {
        return false;
      }

      public void Initialize(Resources.MassParticle res, MathUtil.random random)
      {
        Initialize(
            res.Basic_Basic_Life()
          , res.Basic_Basic_LifeRange()
          , res.Basic_Basic_ActiveStart()
          , res.Basic_Basic_ActiveStartRange()
          , res.Generate_Constant_GenerateTime()
          , res.Generate_Constant_EndlessRepeat()
          , random );
      }

      public void Initialize(
          int life
        , int life_range
        , int start
        , int start_range
        , int gen_time
        , bool is_repeat
        , MathUtil.random random )
      {
        DetermineLife(life, life_range, start, start_range, gen_time, random);
        age_ = 0.0f;
        rest_life_rate_ = 1.0f;
        is_repeat_ = is_repeat;
      }

      public void Update(UpdateInfo info)
      {
        age_ += info.GetUpdateFrame();

        // The rate falls by the step times the frames elapsed, and LifeRate reports its
        // complement.
        rest_life_rate_ -= ( rest_life_rate_step_ * info.GetUpdateFrame() );

        if( IsExpired() )
        {
          if( is_repeat_ )
          {
            rest_life_rate_ = 1.0f;
            // Subtracting life_ keeps the overshoot, so life_ 100 and age 101 wrap to age 1.
            age_ -= life_;
          }
        }
      }

      // ***** PRIVATE

      private void DetermineLife(
          int life
        , int life_range
        , int start
        , int start_range
        , int gen_time
        , MathUtil.random random )
      {
        // random is not used here, and life_ is the plain sum: for example 60 + 10 + 5 + 0 + 20 =
        // 95.
        life_ = life + life_range + start + start_range + gen_time;
        rest_life_rate_step_ = MathUtil.inverse(life_);
      }
    }
  }
}
