/*
 * Provides the child-generation calls for a node that never generates children. Update always
 * returns 0, IsAllChildGenerated always returns false, and Initialize and SwitchResource do
 * nothing.
 */
namespace Fenvarex;
public partial class EffectSystem
{
  public partial class policy
  {
    public class ChildGenerateTiming_Nothing
    {
      public ChildGenerateTiming_Nothing()
      {
      }
      public void Initialize(fileformat.BinaryFormat.Base res, MathUtil.random random)
      {
      }
      public int Update(UpdateInfo info, EffectSystem.fileformat.BinaryFormat.Base res
      , MathUtil.random random, EffectSystem.SceneObjects.RootNodeBase root)
      {
        return 0;
      }

      public bool IsAllChildGenerated(fileformat.BinaryFormat.Base res, EffectSystem.SceneObjects.RootNodeBase root)
      {
        // Generation never counts as finished, even on a retired root, since root is not read.
        return false;
      }

      public static int CalcTotalGenerateNodeCount(fileformat.BinaryFormat.Base res)
      {
        // Both total calculations report one node regardless of res or child_lifespan.
        const int single_node_count = 1;
        return single_node_count;
      }

      public static int CalcTotalGenerateNodeCount(fileformat.BinaryFormat.Base res, int child_lifespan )
      {
        const int single_node_count = 1;
        return single_node_count;
      }

      public static int CalcTotalLifeSpan(fileformat.BinaryFormat.Base res)
      {
        // Returns -1, the same value ChildGenerateTimingConst.CalcTotalLifeSpan gives for endless
        // repeat.
        return -1;
      }

      public void SwitchResource(fileformat.BinaryFormat.Base res)
      {
      }
    }
  }
}
