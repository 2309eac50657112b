/*
 * Stripe primitives store the center position computed from translate, field info and a matrix,
 * only when it changes; unlike quads, no movement direction is derived.
 */
namespace Fenvarex
{ 
	public partial class EffectSystem {
		public partial class Primitives {
				public partial class stripe {
						public partial class Primitive : BasePrimitive {
							
							/// 位置の取得
							public MathUtil.vector3d GetPreviousPosition()
							{
								return previous_position_;
							}
							
							public void SetPreviousPosition(MathUtil.matrix44 matrix)
							{
								Drawing.policy.MakeCenterPosition(ref ScratchVector, translate_, field_info_, matrix);
								if (!ScratchVector.is_equal(previous_position_)) {
									previous_position_.set(ScratchVector);
								}
							}
							
						}//class Primitive : BasePrimitive

				}//stripe
		}//prim
	}
}
