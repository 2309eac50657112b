/*
 * Chooses, frame by frame, between constant and timing child generation for six resource kinds.
 * One instance owns a constant policy, a timing policy and a Life_Normal, and Initialize must
 * prepare all three before Update is called. Update advances the shared life first and, once it
 * has started, hands the frame to whichever policy the resource's generate type selects, passing
 * the same life object. IsAllChildGenerated and the static total calculators use the same type
 * test to route to the matching policy.
 */
namespace Fenvarex;
public partial class EffectSystem
{
  public partial class policy
  {
    /// <summary>
    /// Every method below repeats one test: a generate type equal to Constant goes to
    /// ChildGenerateTimingConst, and any other value goes to ChildGenerateTimingTiming.
    /// </summary>
    public class ChildGenerateTiming_Generate
    {
      // GenerateTypeConst と同じ値
      enum ParticleGenerateType_csharp
      {
        /// <summary>
        /// The routing casts the resource's type into this enum and compares it with this member,
        /// so only the Constant member decides the branch.
        /// </summary>
        ParticleGenerateType_Constant = GenerateTypeConst.GenerateTypeConst_Constant,
        ParticleGenerateType_Timing = GenerateTypeConst.GenerateTypeConst_Timing,
      }

      /// <summary>
      /// Both policies are created and initialized whatever the type, because Update reads the type
      /// from the resource on every call.
      /// </summary>
      ChildGenerateTimingConst const_ = new ChildGenerateTimingConst();
      ChildGenerateTimingTiming timing_ = new ChildGenerateTimingTiming();
      /// <summary>
      /// The one life shared by both policies. Only Update advances it, and IsAllChildGenerated
      /// never reads it.
      /// </summary>
      Life_Normal life_ = new Life_Normal();

      public ChildGenerateTiming_Generate()
      {
      }
      /// <summary>
      /// life_ is initialized first and is the only one here that consumes random; the two policies
      /// read only the resource.
      /// </summary>
      public void Initialize(Resources.Null res, MathUtil.random random)
      {
        life_.Initialize(res, random);
        const_.Initialize(res);
        timing_.Initialize(res);
      }
      public void Initialize(Resources.Quad res, MathUtil.random random)
      {
        life_.Initialize(res, random);
        const_.Initialize(res);
        timing_.Initialize(res);
      }
      public void Initialize(Resources.Particle res, MathUtil.random random)
      {
        life_.Initialize(res, random);
        const_.Initialize(res);
        timing_.Initialize(res);
      }
      public void Initialize(Resources.SimpleParticle res, MathUtil.random random)
      {
        life_.Initialize(res, random);
        const_.Initialize(res);
        timing_.Initialize(res);
      }
      public void Initialize(Resources.Model res, MathUtil.random random)
      {
        life_.Initialize(res, random);
        const_.Initialize(res);
        timing_.Initialize(res);
      }
      /// <summary>
      /// Same sequence as the other Initialize overloads, so the draws from random are the same for
      /// every resource kind.
      /// </summary>
      public void Initialize(Resources.Stripe res, MathUtil.random random)
      {
        life_.Initialize(res, random);
        const_.Initialize(res);
        timing_.Initialize(res);
      }

      /// <summary>
      /// Returns the number of children to create this frame.
      /// </summary>
      public int Update(UpdateInfo info, Resources.Null res, MathUtil.random random, EffectSystem.SceneObjects.RootNodeBase root)
      {
        // life_ advances before the start check, so a frame in which it becomes started can
        // already generate.
        life_.Update(info);
        // Before the start, neither policy is called. Constant-mode interval waits and accumulated
        // fractions therefore do not advance.
        if (life_.IsStarted())
        {
          // The same life_ goes to either policy, so both observe one shared age.
          return ( ((ParticleGenerateType_csharp)(res.Generate_Basic_GenerateType())
            == ParticleGenerateType_csharp.ParticleGenerateType_Constant)
            ? const_.Update(info, res, random, life_, root)
            : timing_.Update(info, res, random, life_, root));
        }
        else return 0 ;
      }
      public int Update(UpdateInfo info, Resources.Quad res, MathUtil.random random, EffectSystem.SceneObjects.RootNodeBase root)
      {
        life_.Update(info);
        if (life_.IsStarted())
        {
          return ( ((ParticleGenerateType_csharp)(res.Generate_Basic_GenerateType())
            == ParticleGenerateType_csharp.ParticleGenerateType_Constant)
            ? const_.Update(info, res, random, life_, root)
            : timing_.Update(info, res, random, life_, root));
        }
        else return 0 ;
      }
      public int Update(UpdateInfo info, Resources.Particle res, MathUtil.random random, EffectSystem.SceneObjects.RootNodeBase root)
      {
        life_.Update(info);
        if (life_.IsStarted())
        {
          return ( ((ParticleGenerateType_csharp)(res.Generate_Basic_GenerateType())
            == ParticleGenerateType_csharp.ParticleGenerateType_Constant)
            ? const_.Update(info, res, random, life_, root)
            : timing_.Update(info, res, random, life_, root));
        }
        else return 0 ;
      }
      public int Update(UpdateInfo info, Resources.SimpleParticle res, MathUtil.random random, EffectSystem.SceneObjects.RootNodeBase root)
      {
        life_.Update(info);
        if (life_.IsStarted())
        {
          return ( ((ParticleGenerateType_csharp)(res.Generate_Basic_GenerateType())
            == ParticleGenerateType_csharp.ParticleGenerateType_Constant)
            ? const_.Update(info, res, random, life_, root)
            : timing_.Update(info, res, random, life_, root));
        }
        else return 0 ;
      }
      public int Update(UpdateInfo info, Resources.Model res, MathUtil.random random, EffectSystem.SceneObjects.RootNodeBase root)
      {
        life_.Update(info);
        if (life_.IsStarted())
        {
          return ( ((ParticleGenerateType_csharp)(res.Generate_Basic_GenerateType())
            == ParticleGenerateType_csharp.ParticleGenerateType_Constant)
            ? const_.Update(info, res, random, life_, root)
            : timing_.Update(info, res, random, life_, root));
        }
        else return 0 ;
      }
      public int Update(UpdateInfo info, Resources.Stripe res, MathUtil.random random, EffectSystem.SceneObjects.RootNodeBase root)
      {
        life_.Update(info);
        if (life_.IsStarted())
        {
          // A type value other than Constant, including one matching neither enum member, falls to
          // the timing policy.
          return ( ((ParticleGenerateType_csharp)(res.Generate_Basic_GenerateType())
            == ParticleGenerateType_csharp.ParticleGenerateType_Constant)
            ? const_.Update(info, res, random, life_, root)
            : timing_.Update(info, res, random, life_, root));
        }
        else return 0 ;
      }
      /// <summary>
      /// Neither updates life_ nor checks IsStarted. For the Constant type this resolves to the
      /// two-argument check, which ignores expiration type and life.
      /// </summary>
      public bool IsAllChildGenerated(Resources.Null res, EffectSystem.SceneObjects.RootNodeBase root)
      {
        return ( ((ParticleGenerateType_csharp)(res.Generate_Basic_GenerateType())
          == ParticleGenerateType_csharp.ParticleGenerateType_Constant)
          ? const_.IsAllChildGenerated(res, root)
          : timing_.IsAllChildGenerated(res, root));
      }
      public bool IsAllChildGenerated(Resources.Quad res, EffectSystem.SceneObjects.RootNodeBase root)
      {
        return ( ((ParticleGenerateType_csharp)(res.Generate_Basic_GenerateType())
          == ParticleGenerateType_csharp.ParticleGenerateType_Constant)
          ? const_.IsAllChildGenerated(res, root)
          : timing_.IsAllChildGenerated(res, root));
      }
      public bool IsAllChildGenerated(Resources.Particle res, EffectSystem.SceneObjects.RootNodeBase root)
      {
        return ( ((ParticleGenerateType_csharp)(res.Generate_Basic_GenerateType())
          == ParticleGenerateType_csharp.ParticleGenerateType_Constant)
          ? const_.IsAllChildGenerated(res, root)
          : timing_.IsAllChildGenerated(res, root));
      }
      public bool IsAllChildGenerated(Resources.SimpleParticle res, EffectSystem.SceneObjects.RootNodeBase root)
      {
        return ( ((ParticleGenerateType_csharp)(res.Generate_Basic_GenerateType())
          == ParticleGenerateType_csharp.ParticleGenerateType_Constant)
          ? const_.IsAllChildGenerated(res, root)
          : timing_.IsAllChildGenerated(res, root));
      }
      public bool IsAllChildGenerated(Resources.Model res, EffectSystem.SceneObjects.RootNodeBase root)
      {
        return ( ((ParticleGenerateType_csharp)(res.Generate_Basic_GenerateType())
          == ParticleGenerateType_csharp.ParticleGenerateType_Constant)
          ? const_.IsAllChildGenerated(res, root)
          : timing_.IsAllChildGenerated(res, root));
      }
      public bool IsAllChildGenerated(Resources.Stripe res, EffectSystem.SceneObjects.RootNodeBase root)
      {
        return ( ((ParticleGenerateType_csharp)(res.Generate_Basic_GenerateType())
          == ParticleGenerateType_csharp.ParticleGenerateType_Constant)
          ? const_.IsAllChildGenerated(res, root)
          : timing_.IsAllChildGenerated(res, root));
      }
      /// <summary>
      /// A static estimate of total nodes, routed by the same type test and needing no instance
      /// state.
      /// </summary>
      public static int CalcTotalGenerateNodeCount(Resources.Null res)
      {
        return ( ((ParticleGenerateType_csharp)(res.Generate_Basic_GenerateType())
          == ParticleGenerateType_csharp.ParticleGenerateType_Constant)
          ? ChildGenerateTimingConst.CalcTotalGenerateNodeCount(res)
          : ChildGenerateTimingTiming.CalcTotalGenerateNodeCount(res));
      }
      public static int CalcTotalGenerateNodeCount(Resources.Quad res)
      {
        return ( ((ParticleGenerateType_csharp)(res.Generate_Basic_GenerateType())
          == ParticleGenerateType_csharp.ParticleGenerateType_Constant)
          ? ChildGenerateTimingConst.CalcTotalGenerateNodeCount(res)
          : ChildGenerateTimingTiming.CalcTotalGenerateNodeCount(res));
      }
      public static int CalcTotalGenerateNodeCount(Resources.Particle res)
      {
        return ( ((ParticleGenerateType_csharp)(res.Generate_Basic_GenerateType())
          == ParticleGenerateType_csharp.ParticleGenerateType_Constant)
          ? ChildGenerateTimingConst.CalcTotalGenerateNodeCount(res)
          : ChildGenerateTimingTiming.CalcTotalGenerateNodeCount(res));
      }
      public static int CalcTotalGenerateNodeCount(Resources.SimpleParticle res)
      {
        return ( ((ParticleGenerateType_csharp)(res.Generate_Basic_GenerateType())
          == ParticleGenerateType_csharp.ParticleGenerateType_Constant)
          ? ChildGenerateTimingConst.CalcTotalGenerateNodeCount(res)
          : ChildGenerateTimingTiming.CalcTotalGenerateNodeCount(res));
      }
      public static int CalcTotalGenerateNodeCount(Resources.Model res)
      {
        return ( ((ParticleGenerateType_csharp)(res.Generate_Basic_GenerateType())
          == ParticleGenerateType_csharp.ParticleGenerateType_Constant)
          ? ChildGenerateTimingConst.CalcTotalGenerateNodeCount(res)
          : ChildGenerateTimingTiming.CalcTotalGenerateNodeCount(res));
      }
      /// <summary>
      /// Passing the concrete resource type lets the chosen policy's matching overload read that
      /// kind's fields.
      /// </summary>
      public static int CalcTotalGenerateNodeCount(Resources.Stripe res)
      {
        return ( ((ParticleGenerateType_csharp)(res.Generate_Basic_GenerateType())
          == ParticleGenerateType_csharp.ParticleGenerateType_Constant)
          ? ChildGenerateTimingConst.CalcTotalGenerateNodeCount(res)
          : ChildGenerateTimingTiming.CalcTotalGenerateNodeCount(res));
      }
      /// <summary>
      /// This variant also weighs child_lifespan. For the Constant type, the larger of the node's
      /// own span and child_lifespan bounds the count.
      /// </summary>
      public static int CalcTotalGenerateNodeCount(Resources.Null res, int child_lifespan)
      {
        return ( ((ParticleGenerateType_csharp)(res.Generate_Basic_GenerateType())
          == ParticleGenerateType_csharp.ParticleGenerateType_Constant)
          ? ChildGenerateTimingConst.CalcTotalGenerateNodeCount(res, child_lifespan)
          : ChildGenerateTimingTiming.CalcTotalGenerateNodeCount(res, child_lifespan));
      }
      public static int CalcTotalGenerateNodeCount(Resources.Quad res, int child_lifespan)
      {
        return ( ((ParticleGenerateType_csharp)(res.Generate_Basic_GenerateType())
          == ParticleGenerateType_csharp.ParticleGenerateType_Constant)
          ? ChildGenerateTimingConst.CalcTotalGenerateNodeCount(res, child_lifespan)
          : ChildGenerateTimingTiming.CalcTotalGenerateNodeCount(res, child_lifespan));
      }
      public static int CalcTotalGenerateNodeCount(Resources.Particle res, int child_lifespan)
      {
        return ( ((ParticleGenerateType_csharp)(res.Generate_Basic_GenerateType())
          == ParticleGenerateType_csharp.ParticleGenerateType_Constant)
          ? ChildGenerateTimingConst.CalcTotalGenerateNodeCount(res, child_lifespan)
          : ChildGenerateTimingTiming.CalcTotalGenerateNodeCount(res, child_lifespan));
      }
      public static int CalcTotalGenerateNodeCount(Resources.SimpleParticle res, int child_lifespan)
      {
        return ( ((ParticleGenerateType_csharp)(res.Generate_Basic_GenerateType())
          == ParticleGenerateType_csharp.ParticleGenerateType_Constant)
          ? ChildGenerateTimingConst.CalcTotalGenerateNodeCount(res, child_lifespan)
          : ChildGenerateTimingTiming.CalcTotalGenerateNodeCount(res, child_lifespan));
      }
      public static int CalcTotalGenerateNodeCount(Resources.Model res, int child_lifespan)
      {
        return ( ((ParticleGenerateType_csharp)(res.Generate_Basic_GenerateType())
          == ParticleGenerateType_csharp.ParticleGenerateType_Constant)
          ? ChildGenerateTimingConst.CalcTotalGenerateNodeCount(res, child_lifespan)
          : ChildGenerateTimingTiming.CalcTotalGenerateNodeCount(res, child_lifespan));
      }
      public static int CalcTotalGenerateNodeCount(Resources.Stripe res, int child_lifespan)
      {
        return ( ((ParticleGenerateType_csharp)(res.Generate_Basic_GenerateType())
          == ParticleGenerateType_csharp.ParticleGenerateType_Constant)
          ? ChildGenerateTimingConst.CalcTotalGenerateNodeCount(res, child_lifespan)
          : ChildGenerateTimingTiming.CalcTotalGenerateNodeCount(res, child_lifespan));
      }
      /// <summary>
      /// For the Constant type this is -1 with endless repeat, and otherwise the summed timing from
      /// ChildGenerateTimingConst.CalcTotalLifeSpan.
      /// </summary>
      public static int CalcTotalLifeSpan(Resources.Null res)
      {
        return ( ((ParticleGenerateType_csharp)(res.Generate_Basic_GenerateType())
          == ParticleGenerateType_csharp.ParticleGenerateType_Constant)
          ? ChildGenerateTimingConst.CalcTotalLifeSpan(res)
          : ChildGenerateTimingTiming.CalcTotalLifeSpan(res));
      }
      public static int CalcTotalLifeSpan(Resources.Quad res)
      {
        return ( ((ParticleGenerateType_csharp)(res.Generate_Basic_GenerateType())
          == ParticleGenerateType_csharp.ParticleGenerateType_Constant)
          ? ChildGenerateTimingConst.CalcTotalLifeSpan(res)
          : ChildGenerateTimingTiming.CalcTotalLifeSpan(res));
      }
      public static int CalcTotalLifeSpan(Resources.Particle res)
      {
        return ( ((ParticleGenerateType_csharp)(res.Generate_Basic_GenerateType())
          == ParticleGenerateType_csharp.ParticleGenerateType_Constant)
          ? ChildGenerateTimingConst.CalcTotalLifeSpan(res)
          : ChildGenerateTimingTiming.CalcTotalLifeSpan(res));
      }
      public static int CalcTotalLifeSpan(Resources.SimpleParticle res)
      {
        return ( ((ParticleGenerateType_csharp)(res.Generate_Basic_GenerateType())
          == ParticleGenerateType_csharp.ParticleGenerateType_Constant)
          ? ChildGenerateTimingConst.CalcTotalLifeSpan(res)
          : ChildGenerateTimingTiming.CalcTotalLifeSpan(res));
      }
      public static int CalcTotalLifeSpan(Resources.Model res)
      {
        return ( ((ParticleGenerateType_csharp)(res.Generate_Basic_GenerateType())
          == ParticleGenerateType_csharp.ParticleGenerateType_Constant)
          ? ChildGenerateTimingConst.CalcTotalLifeSpan(res)
          : ChildGenerateTimingTiming.CalcTotalLifeSpan(res));
      }
      public static int CalcTotalLifeSpan(Resources.Stripe res)
      {
        return ( ((ParticleGenerateType_csharp)(res.Generate_Basic_GenerateType())
          == ParticleGenerateType_csharp.ParticleGenerateType_Constant)
          ? ChildGenerateTimingConst.CalcTotalLifeSpan(res)
          : ChildGenerateTimingTiming.CalcTotalLifeSpan(res));
      }
    }
  }
}
