namespace Fenvarex;
#if !MACBASE
#endif
using Microsoft.Xna.Framework.Graphics;

public partial class EffectSystem
{

    public partial class RenderDevicePolicy : RenderDevicePolicyBase
    {
        private static texture.HandleBase texHandle = new texture.HandleBase();

        #region inline methods
        public bool SetTexture(DrawInfo draw_info, string name,
                               TextureAnimationTypeConst type,
                               TextureLayer layer)
        {
            Texture2D tex = ResourceManager.instance().
                                            TextureHandleFromName(
                                                name,
                                                draw_info.Renderer());

            if (type != TextureAnimationTypeConst.TextureAnimationTypeConst_Nothing && tex != null)
            {
                ProfileManager.instance().Draw_AddTextureSwitchCount(1);
                texHandle.SetTexture(tex);
                texHandle.Bind(layer, draw_info);
                EnableTexture();
                return true;
            }
            return false;
        }
        #endregion
    }
}
