/*
 * Drives constant-rate child generation and predicts its totals. Update runs once per frame: after
 * retirement, zero-limit, completion and interval-wait gates, it adds a fractional amount to
 * generate_pick_, emits the whole part, and reloads interval_frame_. The IsAllChildGenerated
 * overloads compare generated_count_ with max_generate_count_ and watch the root's retire request.
 * Update calls the two-argument form as one of its gates, so the count Update keeps is exactly
 * what those checks see. The static CalcTotalGenerateNodeCount and CalcTotalLifeSpan overloads
 * read the same resource values and estimate node counts and total frames without touching
 * instance state.
 */
namespace Fenvarex;
public partial class EffectSystem
{
  public partial class policy
  {
    public partial class ChildGenerateTimingConst
    {
      // *** WARNING : These functions need equal Calc* functions,
      //               if modify any one of these functions, you must modify bott.
      public int Update(UpdateInfo info, EffectSystem.Resources.Stripe res, MathUtil.random random, Life_Normal life, EffectSystem.SceneObjects.RootNodeBase root)
      {
        // Reads the five constant-generation settings from the stripe resource and hands them,
        // with random, life and root, to the value-based Update.
        return Update(info
        , res.Generate_Constant_GenerateCount()
        , res.Generate_Constant_Interval()
        , res.Generate_Constant_IntervalRange()
        , res.Generate_Constant_EndlessRepeat()
        , random, life, root);
      }

      /// <summary>
      /// Returns how many children to create on this call, or zero while waiting. It reads
      /// max_generate_count_ and generate_per_time_ and advances generated_count_, generate_pick_
      /// and interval_frame_, so calls on one instance must come in frame order.
      /// </summary>
      public int Update(UpdateInfo info
      , int gen_count
      , int interval
      , int interval_range
      , bool is_repeat
      , MathUtil.random random, Life_Normal life, EffectSystem.SceneObjects.RootNodeBase root)
      {
        // A root asked to retire stops generation at once, before any counter or the random
        // generator is touched.
        if (root.IsRequestRetire())
        {
          return 0;
        }

        // A zero or negative limit means no children at all, in repeat mode too, because this runs
        // before the repeat flag is consulted.
        if (max_generate_count_ <= 0)
        {
          return 0;
        }

        // In non-repeat mode this returns once generated_count_ has reached max_generate_count_.
        // With is_repeat set, it only stops on retirement, which was already tested above.
        if (IsAllChildGenerated(is_repeat, root))
        {
          return 0;
        }

        // While an interval is pending, each call spends exactly one unit of it whatever
        // info.GetUpdateFrame() is, and nothing accumulates in generate_pick_ during the wait.
        if (0 < interval_frame_)
        {
          interval_frame_ -= 1;
          return 0;
        }
        // Fractional rates build up over calls. With generate_per_time_ 0.5 and one frame per
        // update, the first call leaves generate_pick_ at 0.5 and emits nothing; the second
        // reaches 1.0 and emits one child.
        generate_pick_ += generate_per_time_ * info.GetUpdateFrame();

        // The cast drops the fractional part, which stays in generate_pick_ for later calls.
        int generate_count = (int)generate_pick_;
        // Without repeat, the count is capped to what is left. For example, max 10, generated 9
        // and pick 2.7 give min(2, 1) = 1.
        if (!is_repeat)
          generate_count = MathUtil.minimum(generate_count, max_generate_count_ - generated_count_);

        // Returning here keeps the accumulated fraction and leaves interval_frame_ at zero, so the
        // next call accumulates again.
        if (generate_count < 1)
          return 0;

        generated_count_ += generate_count;
        // The emitted count is subtracted rather than resetting to zero, so the leftover is kept.
        // In the capped example, pick goes from 2.7 to 1.7, carrying more than the part emitted.
        generate_pick_ -= generate_count;

        // With IsEnabledBm2 set, the next interval depends on gen_count. In both zero-interval
        // branches below, random.i32(interval_range) is still called and its result dropped, so
        // every emission consumes one draw from random whichever branch runs and later draws keep
        // the same sequence position.
        if (root.IsEnabledBm2())
        {
          // A gen_count of zero takes the zero-interval path on every emission, which also keeps
          // the modulo below from dividing by zero.
          if (0 != gen_count)
          {
            // With gen_count 3, generated_count_ 1 gives 2 % 3 != 0 and a fresh interval, while
            // generated_count_ 2 gives 3 % 3 == 0 and an interval of zero.
            if ( 0 != (generated_count_ + 1) % gen_count )
            {
              interval_frame_ = MakeIntervalFrame(interval, interval_range, random);
            }
            else
            { interval_frame_ = 0; random.i32(interval_range); }
          }
          else
          {interval_frame_ = 0; random.i32(interval_range); }
        }
        else
        {
          // Outside that mode every emission is followed by a wait of interval plus
          // random.i32(interval_range) calls.
          interval_frame_ = MakeIntervalFrame(interval, interval_range, random);
        }

        // generated_count_ already includes this value, so the completion gate sees it on the next
        // call.
        return generate_count;
      }

      /// <summary>
      /// This variant also honors the resource's expiration type and the life object, by forwarding
      /// to the four-argument check.
      /// </summary>
      public bool IsAllChildGenerated(Resources.Null res, EffectSystem.SceneObjects.RootNodeBase root, Life_Normal life)
      {
        return IsAllChildGenerated(
            res.Generate_Constant_EndlessRepeat()
          , res.Basic_Basic_ExpirationType()
          , root
          , life );
      }

      public bool IsAllChildGenerated(
          bool is_repeat
        , ExpirationTypeConst type
        , EffectSystem.SceneObjects.RootNodeBase root
        , Life_Normal life)
      {
        // Retirement counts as finished in every mode, including endless repeat.
        if (root.IsRequestRetire())
        {
          return true;
        }

        // Endless repeat never finishes unless the root retires.
        if (is_repeat)
          return false;

        switch (type)
        {
          // Life expiry ends generation even when fewer than max_generate_count_ children were
          // made.
          case ExpirationTypeConst.ExpirationTypeConst_Life:
            return life.IsExpired() || ! (generated_count_ < max_generate_count_);
          case ExpirationTypeConst.ExpirationTypeConst_AllChildExpired:
            // Here only the generated count decides; life expiry is not consulted.
            return generated_count_ >= max_generate_count_;
        }

        // Reached only for an expiration type not handled above; after the assertion it reports
        // not finished.
        MathUtil.ML_ASSERT(false);

        return false;
      }

      
      /// <summary>
      /// The per-resource two-argument forms read only the endless-repeat flag, so they ignore both
      /// expiration type and life.
      /// </summary>
      public bool IsAllChildGenerated(Resources.Null res, EffectSystem.SceneObjects.RootNodeBase root)
      {
        return IsAllChildGenerated( res.Generate_Constant_EndlessRepeat(), root);
      }
      public bool IsAllChildGenerated(Resources.Quad res, EffectSystem.SceneObjects.RootNodeBase root)
      {
        return IsAllChildGenerated( res.Generate_Constant_EndlessRepeat(), root);
      }
      public bool IsAllChildGenerated(Resources.Particle res, EffectSystem.SceneObjects.RootNodeBase root)
      {
        return IsAllChildGenerated( res.Generate_Constant_EndlessRepeat(), root);
      }
      public bool IsAllChildGenerated(Resources.SimpleParticle res, EffectSystem.SceneObjects.RootNodeBase root)
      {
        return IsAllChildGenerated( res.Generate_Constant_EndlessRepeat(), root);
      }
      public bool IsAllChildGenerated(Resources.Model res, EffectSystem.SceneObjects.RootNodeBase root)
      {
        return IsAllChildGenerated( res.Generate_Constant_EndlessRepeat(), root);
      }
      public bool IsAllChildGenerated(Resources.Stripe res, EffectSystem.SceneObjects.RootNodeBase root)
      {
        return IsAllChildGenerated( res.Generate_Constant_EndlessRepeat(), root);
      }

      /// <summary>
      /// Update uses this check as a gate. It is true on retirement, or in non-repeat mode once
      /// generated_count_ is at least max_generate_count_: with max 5, it is true at 5 generated
      /// and false at 4.
      /// </summary>
      public bool IsAllChildGenerated(
          bool is_repeat
        , EffectSystem.SceneObjects.RootNodeBase root)
      {
        return (
              root.IsRequestRetire()
          || ( !is_repeat
            && !( generated_count_ < max_generate_count_ )
             )
            );
      }

      /// <summary>
      /// Each resource overload reads the same seven values and passes them on. The node's own life
      /// plus life range then bounds the estimate.
      /// </summary>
      public static int CalcTotalGenerateNodeCount(Resources.Null res)
      {
        return CalcTotalGenerateNodeCount(
            res.Basic_Basic_Life()
          , res.Basic_Basic_LifeRange()
          , res.Generate_Constant_GenerateCount()
          , res.Generate_Constant_GenerateTime()
          , res.Generate_Constant_EndlessRepeat()
          , res.Generate_Constant_RepeatTime()
          , res.Generate_Constant_Interval());
      }
      public static int CalcTotalGenerateNodeCount(Resources.Quad res)
      {
        return CalcTotalGenerateNodeCount(
            res.Basic_Basic_Life()
          , res.Basic_Basic_LifeRange()
          , res.Generate_Constant_GenerateCount()
          , res.Generate_Constant_GenerateTime()
          , res.Generate_Constant_EndlessRepeat()
          , res.Generate_Constant_RepeatTime()
          , res.Generate_Constant_Interval());
      }
      public static int CalcTotalGenerateNodeCount(Resources.Particle res)
      {
        return CalcTotalGenerateNodeCount(
            res.Basic_Basic_Life()
          , res.Basic_Basic_LifeRange()
          , res.Generate_Constant_GenerateCount()
          , res.Generate_Constant_GenerateTime()
          , res.Generate_Constant_EndlessRepeat()
          , res.Generate_Constant_RepeatTime()
          , res.Generate_Constant_Interval());
      }
      public static int CalcTotalGenerateNodeCount(Resources.SimpleParticle res)
      {
        return CalcTotalGenerateNodeCount(
            res.Basic_Basic_Life()
          , res.Basic_Basic_LifeRange()
          , res.Generate_Constant_GenerateCount()
          , res.Generate_Constant_GenerateTime()
          , res.Generate_Constant_EndlessRepeat()
          , res.Generate_Constant_RepeatTime()
          , res.Generate_Constant_Interval());
      }
      public static int CalcTotalGenerateNodeCount(Resources.Model res)
      {
        return CalcTotalGenerateNodeCount(
            res.Basic_Basic_Life()
          , res.Basic_Basic_LifeRange()
          , res.Generate_Constant_GenerateCount()
          , res.Generate_Constant_GenerateTime()
          , res.Generate_Constant_EndlessRepeat()
          , res.Generate_Constant_RepeatTime()
          , res.Generate_Constant_Interval());
      }
      public static int CalcTotalGenerateNodeCount(Resources.Stripe res)
      {
        return CalcTotalGenerateNodeCount(
            res.Basic_Basic_Life()
          , res.Basic_Basic_LifeRange()
          , res.Generate_Constant_GenerateCount()
          , res.Generate_Constant_GenerateTime()
          , res.Generate_Constant_EndlessRepeat()
          , res.Generate_Constant_RepeatTime()
          , res.Generate_Constant_Interval());
      }
      /// <summary>
      /// Uses the node's own life + life_range as the span over which children are counted.
      /// </summary>
      public static int CalcTotalGenerateNodeCount(
          int life
        , int life_range
        , int gen_count
        , int gen_time
        , bool is_repeat
        , int repeat_time
        , int interval
        )
      {
        var lifespan = life + life_range;
        return GenerateNodeCount(
            life
          , life_range
          , gen_count
          , gen_time
          , is_repeat
          , repeat_time
          , interval
          , lifespan
          );
      }

      public static int CalcTotalGenerateNodeCount(Resources.Null res, int child_lifespan)
      {
        return CalcTotalGenerateNodeCount(
            res.Basic_Basic_Life()
          , res.Basic_Basic_LifeRange()
          , res.Generate_Constant_GenerateCount()
          , res.Generate_Constant_GenerateTime()
          , res.Generate_Constant_EndlessRepeat()
          , res.Generate_Constant_RepeatTime()
          , res.Generate_Constant_Interval()
          , child_lifespan );
      }
      public static int CalcTotalGenerateNodeCount(Resources.Quad res, int child_lifespan)
      {
        return CalcTotalGenerateNodeCount(
            res.Basic_Basic_Life()
          , res.Basic_Basic_LifeRange()
          , res.Generate_Constant_GenerateCount()
          , res.Generate_Constant_GenerateTime()
          , res.Generate_Constant_EndlessRepeat()
          , res.Generate_Constant_RepeatTime()
          , res.Generate_Constant_Interval()
          , child_lifespan );
      }
      public static int CalcTotalGenerateNodeCount(Resources.Particle res, int child_lifespan)
      {
        return CalcTotalGenerateNodeCount(
            res.Basic_Basic_Life()
          , res.Basic_Basic_LifeRange()
          , res.Generate_Constant_GenerateCount()
          , res.Generate_Constant_GenerateTime()
          , res.Generate_Constant_EndlessRepeat()
          , res.Generate_Constant_RepeatTime()
          , res.Generate_Constant_Interval()
          , child_lifespan );
      }
      public static int CalcTotalGenerateNodeCount(Resources.SimpleParticle res, int child_lifespan)
      {
        return CalcTotalGenerateNodeCount(
            res.Basic_Basic_Life()
          , res.Basic_Basic_LifeRange()
          , res.Generate_Constant_GenerateCount()
          , res.Generate_Constant_GenerateTime()
          , res.Generate_Constant_EndlessRepeat()
          , res.Generate_Constant_RepeatTime()
          , res.Generate_Constant_Interval()
          , child_lifespan );
      }
      public static int CalcTotalGenerateNodeCount(Resources.Model res, int child_lifespan)
      {
        return CalcTotalGenerateNodeCount(
            res.Basic_Basic_Life()
          , res.Basic_Basic_LifeRange()
          , res.Generate_Constant_GenerateCount()
          , res.Generate_Constant_GenerateTime()
          , res.Generate_Constant_EndlessRepeat()
          , res.Generate_Constant_RepeatTime()
          , res.Generate_Constant_Interval()
          , child_lifespan );
      }
      public static int CalcTotalGenerateNodeCount(Resources.Stripe res, int child_lifespan)
      {
        return CalcTotalGenerateNodeCount(
            res.Basic_Basic_Life()
          , res.Basic_Basic_LifeRange()
          , res.Generate_Constant_GenerateCount()
          , res.Generate_Constant_GenerateTime()
          , res.Generate_Constant_EndlessRepeat()
          , res.Generate_Constant_RepeatTime()
          , res.Generate_Constant_Interval()
          , child_lifespan );
      }
      /// <summary>
      /// Takes the larger of the node's span and child_lifespan. For example, life 60 + range 10 =
      /// 70 against child_lifespan 90 counts over 90.
      /// </summary>
      public static int CalcTotalGenerateNodeCount(
          int life
        , int life_range
        , int gen_count
        , int gen_time
        , bool is_repeat
        , int repeat_time
        , int interval
        , int child_lifespan)
      {
        var lifespan = life + life_range;
        return GenerateNodeCount(
            life
          , life_range
          , gen_count
          , gen_time
          , is_repeat
          , repeat_time
          , interval
          , MathUtil.maximum(lifespan,child_lifespan)
          );
      }

      /// <summary>
      /// Each resource overload reads the life, start and generation timing values used by the
      /// total-frame formula below.
      /// </summary>
      public static int CalcTotalLifeSpan(Resources.Null res)
      {
        return CalcTotalLifeSpan(
            res.Basic_Basic_Life()
          , res.Basic_Basic_LifeRange()
          , res.Basic_Basic_ActiveStart()
          , res.Basic_Basic_ActiveStartRange()
          , res.Generate_Constant_GenerateCount()
          , res.Generate_Constant_GenerateTime()
          , res.Generate_Constant_EndlessRepeat()
          , res.Generate_Constant_RepeatTime()
          , res.Generate_Constant_Interval() 
          , res.Generate_Constant_IntervalRange() );
      }
      public static int CalcTotalLifeSpan(Resources.Quad res)
      {
        return CalcTotalLifeSpan(
            res.Basic_Basic_Life()
          , res.Basic_Basic_LifeRange()
          , res.Basic_Basic_ActiveStart()
          , res.Basic_Basic_ActiveStartRange()
          , res.Generate_Constant_GenerateCount()
          , res.Generate_Constant_GenerateTime()
          , res.Generate_Constant_EndlessRepeat()
          , res.Generate_Constant_RepeatTime()
          , res.Generate_Constant_Interval() 
          , res.Generate_Constant_IntervalRange() );
      }
      public static int CalcTotalLifeSpan(Resources.Particle res)
      {
        return CalcTotalLifeSpan(
            res.Basic_Basic_Life()
          , res.Basic_Basic_LifeRange()
          , res.Basic_Basic_ActiveStart()
          , res.Basic_Basic_ActiveStartRange()
          , res.Generate_Constant_GenerateCount()
          , res.Generate_Constant_GenerateTime()
          , res.Generate_Constant_EndlessRepeat()
          , res.Generate_Constant_RepeatTime()
          , res.Generate_Constant_Interval() 
          , res.Generate_Constant_IntervalRange() );
      }
      public static int CalcTotalLifeSpan(Resources.SimpleParticle res)
      {
        return CalcTotalLifeSpan(
            res.Basic_Basic_Life()
          , res.Basic_Basic_LifeRange()
          , res.Basic_Basic_ActiveStart()
          , res.Basic_Basic_ActiveStartRange()
          , res.Generate_Constant_GenerateCount()
          , res.Generate_Constant_GenerateTime()
          , res.Generate_Constant_EndlessRepeat()
          , res.Generate_Constant_RepeatTime()
          , res.Generate_Constant_Interval() 
          , res.Generate_Constant_IntervalRange() );
      }
      public static int CalcTotalLifeSpan(Resources.Model res)
      {
        return CalcTotalLifeSpan(
            res.Basic_Basic_Life()
          , res.Basic_Basic_LifeRange()
          , res.Basic_Basic_ActiveStart()
          , res.Basic_Basic_ActiveStartRange()
          , res.Generate_Constant_GenerateCount()
          , res.Generate_Constant_GenerateTime()
          , res.Generate_Constant_EndlessRepeat()
          , res.Generate_Constant_RepeatTime()
          , res.Generate_Constant_Interval() 
          , res.Generate_Constant_IntervalRange() );
      }
      public static int CalcTotalLifeSpan(Resources.Stripe res)
      {
        return CalcTotalLifeSpan(
            res.Basic_Basic_Life()
          , res.Basic_Basic_LifeRange()
          , res.Basic_Basic_ActiveStart()
          , res.Basic_Basic_ActiveStartRange()
          , res.Generate_Constant_GenerateCount()
          , res.Generate_Constant_GenerateTime()
          , res.Generate_Constant_EndlessRepeat()
          , res.Generate_Constant_RepeatTime()
          , res.Generate_Constant_Interval() 
          , res.Generate_Constant_IntervalRange() );
      }
      /// <summary>
      /// Returns -1 for endless repeat. Otherwise it returns (gen_count * (interval +
      /// interval_range) + gen_time) * repeat_time + life + life_range + start + start_range.
      /// Example: life 60, range 10, start 5, start range 0, gen_count 4, interval 10, interval
      /// range 5, gen_time 20 and repeat_time 2 give (60 + 20) * 2 + 75 = 235.
      /// </summary>
      public static int CalcTotalLifeSpan(
          int life, int life_range, int start, int start_range
        , int gen_count, int gen_time
        , bool is_repeat
        , int repeat_time
        , int interval, int interval_range)
      {
        int lifespan = 0;
        if( is_repeat )
        {
          lifespan = -1;
        }
        else
        {
          var stlife = life + life_range + start + start_range;
          var intervall = interval + interval_range;
          lifespan = (gen_count * intervall + gen_time)
            * repeat_time + stlife ;
        }
        return lifespan ;
      }
      // ***** PRIVATE

      private static int MakeIntervalFrame
        (int interval, int range, MathUtil.random random)
        { return (interval + random.i32(range)); }

      /// <summary>
      /// Estimates how many nodes appear within max_lifespan, taking pertime = gen_time + interval
      /// as one generation cycle.
      /// </summary>
      private static int GenerateNodeCount(
          int life
        , int life_range
        , int gen_count
        , int gen_time
        , bool is_repeat
        , int repeat_time
        , int interval
        , int max_lifespan )
      {
        var gen_node_count = 0;
        var pertime = gen_time + interval;
        // For endless repeat, or a span shorter than all repeat cycles, the count is by rate:
        // gen_count per pertime over max_lifespan. Otherwise every cycle fits inside the span.
        if (is_repeat || max_lifespan < pertime * repeat_time)
        {
          const int perpertime = 1; // ゆとり。
          var gps_f = ((float)(gen_count * max_lifespan) / (float)pertime);
          // Rounds up when the quotient has a fraction. Gen_count 3, max_lifespan 75 and pertime
          // 30 give 7.5, plus 1 is 8.5, truncated to 8. With 70 the quotient is exactly 7.0 and
          // stays 7.
          gen_node_count = (int)((int)gps_f < gps_f ? gps_f + perpertime : gps_f );
        }
        else
        {
          // Example: gen_count 3, repeat_time 2, pertime 30, max_lifespan 100. Since 100 is not
          // below 60, the result is 6.
          gen_node_count =gen_count * repeat_time;
        }

        return gen_node_count;
      }
    }
  }
}
