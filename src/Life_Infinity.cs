/*
 * Answers the life queries for something that never ages: always active and started, never
 * expired, rest rate 1 and life rate 0 with no step. Every mutator does nothing.
 */
namespace Fenvarex;
public partial class EffectSystem
{
  public partial class policy
  {
    public class Life_Infinity
    {
      public bool IsActive()
      {
        return true;
      }
      public bool IsExpired()
      {
        return false;
      }
      public float RestLifeRate()
      {
        return 1.0f;
      }
      public float LifeRate()
      {
        return 0.0f;
      }
      public float LifeFrameStep()
      {
        return 0.0f;
      }
      /// <summary>
      /// No first frame is ever reported, so logic that waits for the first frame never runs for
      /// this life.
      /// </summary>
      public bool IsFirstFrame()
      {
        return false;
      }
      public bool IsStarted()
      {
        return true;
      }
      public void Initialize(fileformat.BinaryFormat.Base res, MathUtil.random random)
      {
      }
      public void Update(UpdateInfo info)
      {
      }
      public void SwitchResource(fileformat.BinaryFormat.Base res, MathUtil.random random)
      {
      }
      public void ForceActive()
      {
      }
    }
  }
}
