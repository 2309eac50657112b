/*
 * Counts a root's age in frames against a fixed lifespan, and stops counting once expired.
 */
namespace Fenvarex;
public partial class EffectSystem
{
  public partial class policy
  {
    public class Life_Root
    {
      int lifespan_;
      float age_;

      /// <summary>
      /// A lifespan of 0 never expires. With 60, expiry begins once age passes 60, and age then
      /// stops advancing.
      /// </summary>
      public bool IsExpired() { return ( lifespan_ != 0 && lifespan_ < age_); }

      public void Initialize(int life)
      {
        lifespan_ = life;
        age_ = 0.0f;
      }
      public void Update(UpdateInfo info)
      {
        if( !IsExpired() )
        {
          age_ += info.GetUpdateFrame();
        }
      }
      public void SwitchResource(int life)
      {
        lifespan_ = life;
      }
    }
  }
}
