/*
 * Holds the per-instance state of one stripe effect primitive: a life tracker, scale, rotate and
 * translate parameters, two top-corner colors, two texture slots, a shape generator, the previous
 * position and field info. Initialize prepares the life tracker from the stripe resource and the
 * random source, then forces it active. The query methods all delegate to that life tracker, apart
 * from GetTranslate.
 */
using fieldnamespace = Fenvarex.EffectSystem.@field;

namespace Fenvarex
{
    public partial class EffectSystem
    {
        public partial class Primitives
        {
            public partial class stripe
            {
                public partial class Primitive : Primitives.BasePrimitive
                {
                    public policy.Life_Normal life_ = new policy.Life_Normal();

                    public Primitives.MatrixParam scale_ = new Primitives.MatrixParam();
                    public Primitives.MatrixParam rotate_ = new Primitives.MatrixParam();
                    public Primitives.MatrixParam translate_ = new Primitives.MatrixParam();
                    public Primitives.ColorParam color_left_top_ = new Primitives.ColorParam();
                    public Primitives.ColorParam color_right_top_ = new Primitives.ColorParam();
                    /// <summary>
                    /// Only the two-slot array is allocated here; no element of it is constructed
                    /// by this class.
                    /// </summary>
                    public Primitives.TextureParam[] texture_ = new Primitives.TextureParam[2];
                    public Primitives.GenerateShape generate_shape_ = new Primitives.GenerateShape();
                    public MathUtil.vector3d previous_position_ = new MathUtil.vector3d();
                    public fieldnamespace.FieldInfo field_info_ = new fieldnamespace.FieldInfo();

                    public void Initialize(Resources.Stripe res, MathUtil.random random)
                    {
                        life_.Initialize(res, random);
                        // This runs after life_.Initialize, so forcing the active state is the
                        // last change applied to the life tracker.
                        life_.ForceActive();
                        user_object_ = 0;
                        // The previous position is reset on every Initialize, so a reused
                        // primitive does not carry over a value from its earlier run.
                        previous_position_.set_unit();
                    }


                    // Primitive
                    public bool IsActive()
                    {
                        // IsActive, IsExpired, LifeRate and IsFirstFrame each return life_'s
                        // answer unchanged, so they reflect whatever Initialize configured from
                        // the resource.
                        return life_.IsActive();
                    }
                    public bool IsExpired()
                    {
                        return life_.IsExpired();
                    }
                    public float LifeRate()
                    {
                        return life_.LifeRate();
                    }
                    public bool IsFirstFrame()
                    {
                        return life_.IsFirstFrame();
                    }
                    public MathUtil.vector3d GetTranslate()
                    {
                        // Reads the translate parameter's current value_; scale and rotate have no
                        // accessor in this class.
                        return translate_.value_;
                    }
                }
            }
        }
    }
}
