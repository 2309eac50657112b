/*
 * Gives a texture parameter Initialize and Update steps that both do nothing, so this policy
 * leaves the texture parameter unchanged.
 */
namespace Fenvarex
{
public partial class EffectSystem 
{
public partial class policy 
{
	public partial class Implementations 
	{
		public class Texture_Transform
		{

			public static void Initialize(
				 ref EffectSystem.Primitives.TextureParam param
				 , MathUtil.random random
			 )
			{
			}

			public static void Update(
				 ref EffectSystem.Primitives.TextureParam param
				 , EffectSystem.UpdateInfo update_info
			 )
			{
			}
		}
	}
}
}
}
