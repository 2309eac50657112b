/*
 * Advances a texture crop index over time. The public Initialize and Update choose a sequential or
 * a random path from enabled_random; the random path draws indices with random.i32, bounded by the
 * crop count for crop_type. Initialize sets the index and loads the frame counter with speed. Each
 * Update subtracts the elapsed update frames and switches crop each time the counter reaches zero
 * or below, refilling it by speed.
 */
namespace Fenvarex
{
    public partial class EffectSystem 
    {
        public partial class policy 
        {
            public partial class Implementations 
            {
                public class Texture_Crop
                {
                    public static void Initialize(
                        ref EffectSystem.Primitives.TextureParam param
                        , MathUtil.random random
                        , bool enabled_random
                        , int speed
                        , EffectSystem.TextureCropAnimationTypeConst crop_type
                        )
                    {
                        if(enabled_random) Initialize(ref param.frame_, ref param.step_, speed, random, Texture_Layer_TextureCropAnimationCount(crop_type) );
                        else Initialize(ref param.frame_, ref param.step_, speed);
                    }

                    public static void Update(ref EffectSystem.Primitives.TextureParam param
                        , EffectSystem.UpdateInfo update_info
                        , MathUtil.random random
                        , bool enabled_random
                        , int speed
                        , EffectSystem.TextureCropAnimationTypeConst crop_type
                        )
                    {
                        if(enabled_random) Update(update_info, ref param.frame_, ref param.step_, speed, random, Texture_Layer_TextureCropAnimationCount(crop_type) );
                        else Update(update_info, ref param.frame_, ref param.step_, speed);
                    }

                    private static void Initialize(ref int crop_id, ref float counter, int sw_frame)
                    {
                            crop_id = 0;
                            // The counter starts full, so the first switch comes after speed
                            // frames have passed.
                            counter = (float)sw_frame;
                    }
                    private static void Initialize(ref int crop_id, ref float counter, int sw_frame, MathUtil.random random, int max_crop_count)
                    {
                        crop_id = random.i32( max_crop_count );
                            counter = (float)sw_frame;
                    }

                    private static void Update(EffectSystem.UpdateInfo update_info, ref int crop_id, ref float counter, int sw_frame)
                    {
                        // Precondition: the counter is not negative on entry. The loop below exits
                        // only with the counter above zero, so the next call meets this.
                        MathUtil.ML_ASSERT((0 <= counter));
                        counter -= update_info.GetUpdateFrame();
                        // The loop handles steps longer than one crop. With speed 4 and counter 1,
                        // an update of 9 frames gives -8, then -4, 0 and 4, which advances crop_id
                        // by 3. A counter of exactly 0 also causes a switch.
                        while (counter <= 0)
                        {
                            counter = sw_frame + counter;
                            crop_id = crop_id + 1;
                        }
                    }
                    private static void Update(EffectSystem.UpdateInfo update_info, ref int crop_id, ref float counter, int sw_frame, MathUtil.random random, int max_crop_count)
                    {
                        MathUtil.ML_ASSERT((0 <= counter));
                        counter -= update_info.GetUpdateFrame();
                        while (counter <= 0)
                        {
                            counter = sw_frame + counter;
                            // Each pass draws a fresh random index, so only the last draw of a
                            // multi-switch update is kept.
                            crop_id = random.i32(max_crop_count);
                        }
                    }
                }
            }
        }
    }
}
