/*
 * Gives the Root control node a Res accessor that returns its stored resource, and declares three
 * static helper objects (a vector, an UpdateInfo and an InitializeInfo) that every Root instance
 * shares.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Fenvarex
{
    public partial class EffectSystem
    {
        public partial class SceneObjects
        {
            public partial class control
            {
                public partial class Root : Base
                {
                    public override fileformat.BinaryFormat.Base Res()
                    {
                        return res_;
                    }


                    /// <summary>
                    /// These three are static, so they are created once and shared by all Root
                    /// nodes rather than held per node.
                    /// </summary>
                    private static MathUtil.vector3d RootScratchVector = new MathUtil.vector3d();


                    private static UpdateInfo update_info = new UpdateInfo();


                    /// <summary>
                    /// 初期化のための情報
                    /// </summary>
                    private static InitializeInfo m_info = new InitializeInfo();
                };
            };

        }
    }
}
