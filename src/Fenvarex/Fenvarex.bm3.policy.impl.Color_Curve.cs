/*
 * Sets a color parameter from a color curve. Initialize stores only the blend value in alpha.
 * Prepare evaluates the curve at the given life rate and seed, using the channel-synced evaluation
 * when is_random_channel_sync is set, and writes red, green, blue and alpha, each clamped with
 * bounds 0 and 1. Update leaves the color unchanged.
 */
namespace Fenvarex
{
	public partial class EffectSystem 
	{
		public partial class policy 
		{
			public partial class Implementations 
			{
				public class Color_Curve
				{
					public static void 	Initialize(
						  ref EffectSystem.Primitives.ColorParam param
						, MathUtil.random random
						, MathUtil.color_rgba initial						
						, MathUtil.color_rgba range						
						, float blend_value
					)
					{
						param.value_.A = blend_value;
					}

					public static void 	Update(
						  ref EffectSystem.Primitives.ColorParam param
						, EffectSystem.UpdateInfo update_info
					)
					{
					}

					/// <summary>
					/// Static scratch target passed by ref to the curve evaluation, so every call
					/// of Prepare shares it.
					/// </summary>
					private static MathUtil.color_rgba t_col = new MathUtil.color_rgba();
					public static void 	Prepare(
						  ref EffectSystem.Primitives.ColorParam param
						, MathUtil.color_rgba range
						, EffectSystem.embedded.CurveColor curve
						, bool is_random_channel_sync
						, float life_rate
						, uint random_seed
						, float blend_value
					)
					{
						var col = is_random_channel_sync
							? curve.ValueRandomChannelSync(ref t_col, life_rate, random_seed, range)
							: curve.Value(ref t_col, life_rate, random_seed, range)
							;

						param.value_.R = MathUtil.clamp(col.R, 0, 1);
						param.value_.G = MathUtil.clamp(col.G, 0, 1);
						param.value_.B = MathUtil.clamp(col.B, 0, 1);
						param.value_.A = MathUtil.clamp(blend_value, 0, 1);
					}
				}
			}
		}
	}
}
