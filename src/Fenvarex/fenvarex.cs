/*
 * Implements interchangeable effect policies: static classes that each handle one parameter in one
 * fixed way, such as a constant, a curve sampled at life rate, or Newton dynamics. The parameter
 * belongs either to a primitive (translation, rotation, scale, texture scroll or pattern, blend,
 * spawn shape) or to a force field (gravity, deceleration, vortex, radial power, goal, collision).
 * Each class follows the same shape: Initialize sets state from resource values and a random
 * source, Update advances it, and Prepare folds it into a matrix m or, for collision, into dst.
 * Field SwitchResource methods reload state only when the old and new resources both use the
 * Constant type. Most classes keep static scratch vectors or matrices that all their calls share.
 * Some Update methods scale by update_info.GetUpdateFrame(), while others advance one step per
 * call.
 */
namespace Fenvarex {
public partial class EffectSystem {
public partial class policy {
public partial class Implementations {

public partial class Gravity_Direction_Curve {

/// <summary>
/// Re-runs the constant-direction setup only when both the outgoing and incoming resources use the
/// Constant direction type; every other combination, including a switch to Curve, leaves
/// field.direction_ as it was.
/// </summary>
public static void
SwitchResource (
	@field.gravity.Field field, fileformat.BinaryFormat.EffectField_Gravity res,
	fileformat.BinaryFormat.EffectField_Gravity old_res,
	MathUtil.random random
) {
  if( old_res.Field_Direction_FieldDirectionType()==
		FieldDirectionTypeConst.FieldDirectionTypeConst_Constant) {
    switch( res.Field_Direction_FieldDirectionType()) {
    case FieldDirectionTypeConst.FieldDirectionTypeConst_Constant:
      Gravity_Direction_Constant.Initialize( field, res, random);
      break;
    case FieldDirectionTypeConst.FieldDirectionTypeConst_Curve:
      break;
    case FieldDirectionTypeConst.FieldDirectionTypeConst_MAX:
      break;
    case FieldDirectionTypeConst.FieldDirectionTypeConst_FORCE32:
      break;
    }
  }
} // SwitchResource;

static MathUtil.vector3d tempVector = new MathUtil.vector3d();

} // class Gravity_Direction_Curve;

/// <summary>
/// Drives a deceleration field's magnitude from a curve whose value is a growth rate, not the
/// magnitude itself, with the result capped at 1.
/// </summary>
public class Deceleration_Magnitude_Curve {

public static void
Initialize (
	@field.deceleration.Field field, fileformat.BinaryFormat.EffectField_Deceleration res,
	MathUtil.random random
) {
  // Starts from the curve's value at life rate 0.
  field.magnitude_ = res.Field_Magnitude_Curve().Value( 0.0f);
} // Initialize;

public static void
Update (
	@field.deceleration.Field field, fileformat.BinaryFormat.EffectField_Deceleration res,
        UpdateInfo update_info,
        PrimitiveUpdateInfo pui
) {
  // Accumulates the curve value at the current life rate times the elapsed frame count: magnitude
  // 0.5, curve value 0.2 and 2 frames give 0.9, and one more such update gives 1.3, which the next
  // line cuts to 1.0.
  field.magnitude_ +=
		res.Field_Magnitude_Curve().Value( pui.life_rate_)*
		update_info.GetUpdateFrame();
  // Only an upper bound is applied, so negative curve values can lower the magnitude without
  // limit.
  field.magnitude_ = MathUtil.minimum( field.magnitude_, 1.0f);
} // Update;

public static void
Prepare (
	@field.FieldInfo dst,
	DrawInfo draw_info,
	@field.deceleration.Field field, fileformat.BinaryFormat.EffectField_Deceleration res,
	MathUtil.matrix44 m
) {
} // Prepare;

public static void
SwitchResource (
	@field.deceleration.Field field, fileformat.BinaryFormat.EffectField_Deceleration res,
	fileformat.BinaryFormat.EffectField_Deceleration old_res,
	MathUtil.random random
) {
} // SwitchResource;

} // class Deceleration_Magnitude_Curve;

public class Texture_Scroll {

public static void
Initialize (
	ref Primitives.TextureParam param,
	MathUtil.random random
) {
  param.h_scroll_ = 0f;
  param.v_scroll_ = 0f;
} // Initialize;

public static void
Update (
	ref Primitives.TextureParam param,
	UpdateInfo update_info,
        float v_speed,
        float h_speed
) {
  // Offsets grow linearly with elapsed frames: h_speed 0.01 over 3 frames adds 0.03. v_speed comes
  // before h_speed in the parameter list, so callers must pass them in that order.
  param.h_scroll_ += h_speed * update_info.GetUpdateFrame();
  param.v_scroll_ += v_speed * update_info.GetUpdateFrame();
} // Update;

} // class Texture_Scroll;

public class ModelTexture_Scroll {

public static void
Initialize (
	ref Primitives.ModelTextureParam param,
	MathUtil.random random
) {
	param.h_scroll_ = 0f;
	param.v_scroll_ = 0f;
} // Initialize;

public static void
Update (
	ref Primitives.ModelTextureParam param,
	UpdateInfo update_info,
        float v_speed,
        float h_speed
) {
	// Advances each offset by its speed once per call; unlike Texture_Scroll, the frame count in
	// update_info does not enter, so the scroll rate depends on how often Update is called.
	param.h_scroll_ += h_speed;
	param.v_scroll_ += v_speed;
} // Update;

} // class ModelTexture_Scroll;

/// <summary>
/// Positions a primitive by sampling a 3D curve at its life rate, so the translation is read
/// directly from the curve rather than integrated.
/// </summary>
public class MatrixTranslate_CurveValue {

public static void
Initialize (
	ref Primitives.MatrixParam param,
	MathUtil.random random,
        MathUtil.vector3d init_range,
	embedded.CurveVector3 curve,
	PrimitiveInitializeInfo primitive_initialize_info
) {
  // Samples at life rate 0 with the primitive's own random seed and init_range, so primitives
  // sharing one curve can start at different points; the sample is written into the shared
  // tempVector and then passed to value_.set.
  param.value_.set(
		curve.Value( ref tempVector, 0.0f, primitive_initialize_info.random_seed_,
				init_range));
} // Initialize;

public static void
Initialize (
	ref Primitives.MatrixParam param,
	MathUtil.random random,
        MathUtil.vector3d init_range,
	embedded.CurveVector3 curve,
	PrimitiveInitializeInfo primitive_initialize_info,
	MathUtil.vector3d position
) {
  param.value_.set(
		curve.Value( ref tempVector, 0.0f, primitive_initialize_info.random_seed_,
				init_range));
  // The spawn position is added after sampling, so the curve acts relative to that position.
  param.value_.add( position);
} // Initialize;

public static void
Update (
	ref Primitives.MatrixParam param,
	UpdateInfo update_info,
        MathUtil.vector3d init_range,
	embedded.CurveVector3 curve,
	PrimitiveUpdateInfo primitive_update_info
) {
  // Replaces value_ on each call with the curve at the current life rate; nothing accumulates, so
  // skipped frames do not change the result.
  param.value_.set(
		curve.Value( ref tempVector,
                        primitive_update_info.life_rate_,
                        primitive_update_info.random_seed_,
			init_range
		)
	);
} // Update;

public static void
Update (
	ref Primitives.MatrixParam param,
	UpdateInfo update_info,
        MathUtil.vector3d init_range,
	embedded.CurveVector3 curve,
	PrimitiveUpdateInfo primitive_update_info,
	MathUtil.vector3d position
) {
  param.value_.set(
		curve.Value( ref tempVector,
                        primitive_update_info.life_rate_,
                        primitive_update_info.random_seed_,
			init_range
		)
	);
  // The same position offset is re-added every update because the call above replaces value_
  // entirely.
  param.value_.add( position);
} // Update;

public static void
Prepare (
	ref MathUtil.matrix44 m,
	Primitives.MatrixParam param,
	PrimitivePrepareInfo primitive_prepare_info
) {
  // Resets the scratch matrix to unit before setting translation so it holds a pure translation,
  // then multiplies it into m.
  tempMatrix.set_unit();
  tempMatrix.set_translate(
		param.value_.X, param.value_.Y, param.value_.Z);
  m.mul( tempMatrix);
  return;
} // Prepare;

/// <summary>
/// Scratch vector shared by every call in this class; each curve sample overwrites the previous
/// one, so calls must not run concurrently.
/// </summary>
static MathUtil.vector3d tempVector = new MathUtil.vector3d();
/// <summary>
/// Scratch matrix reused by each Prepare call.
/// </summary>
static MathUtil.matrix44 tempMatrix = new MathUtil.matrix44();

} // class MatrixTranslate_CurveValue;

/// <summary>
/// Keeps a gravity field's direction fixed at the resource's initial vector.
/// </summary>
public class Gravity_Direction_Constant {

/// <summary>
/// Same rule as Gravity_Direction_Curve.SwitchResource: only a Constant-to-Constant switch reloads
/// the direction.
/// </summary>
public static void
SwitchResource (
	@field.gravity.Field field, fileformat.BinaryFormat.EffectField_Gravity res,
	fileformat.BinaryFormat.EffectField_Gravity old_res,
	MathUtil.random random
) {
  if( old_res.Field_Direction_FieldDirectionType()==
		FieldDirectionTypeConst.FieldDirectionTypeConst_Constant) {
    switch( res.Field_Direction_FieldDirectionType()) {
    case FieldDirectionTypeConst.FieldDirectionTypeConst_Constant:
      Initialize( field, res, random);
      break;
    case FieldDirectionTypeConst.FieldDirectionTypeConst_Curve:
      break;
    case FieldDirectionTypeConst.FieldDirectionTypeConst_MAX:
      break;
    case FieldDirectionTypeConst.FieldDirectionTypeConst_FORCE32:
      break;
    }
  }
} // SwitchResource;

public static void
Initialize (
	@field.gravity.Field field, fileformat.BinaryFormat.EffectField_Gravity res,
	MathUtil.random random
) {
  // Stores the initial direction as a unit vector, so only its orientation matters: (0,3,0)
  // becomes (0,1,0).
  field.direction_.set(
			res.Field_Direction_Initial());
  field.direction_.normalize();
} // Initialize;

public static void
Update(
	@field.gravity.Field field, fileformat.BinaryFormat.EffectField_Gravity res,
	UpdateInfo update_info
) {
} // Update;

public static void
Prepare (
	ref @field.FieldInfo dst,
	DrawInfo draw_info,
	@field.gravity.Field field, fileformat.BinaryFormat.EffectField_Gravity res,
	MathUtil.matrix44 m
) {
} // Prepare;

} // class Gravity_Direction_Constant;

public class Collision_Position_Curve {
/// <summary>
/// Scratch vector into which both Initialize and Update write the curve sample.
/// </summary>
static MathUtil.vector3d tempVector = new MathUtil.vector3d();

public static void
Initialize (
	@field.collision.Field field, fileformat.BinaryFormat.EffectField_Collision res,
	MathUtil.random random
) {
  // Position starts as the curve value at life rate 0; Update replaces it each step with the value
  // at the current life rate.
  field.position_.set( res.Field_Position_Curve().Value(
		ref tempVector, 0.0f));
} // Initialize;

public static void
Update (
	@field.collision.Field field, fileformat.BinaryFormat.EffectField_Collision res,
	UpdateInfo update_info,
        PrimitiveUpdateInfo pui
) {
  field.position_.set( res.Field_Position_Curve().Value(
		ref tempVector, pui.life_rate_));
} // Update;

public static void
Prepare (
	@field.FieldInfo dst,
	@field.collision.Field field, fileformat.BinaryFormat.EffectField_Collision res,
	MathUtil.matrix44 m
) {
} // Prepare;

} // class Collision_Position_Curve;

public class Collision_Position_Constant {

public static void
Initialize (
	@field.collision.Field field, fileformat.BinaryFormat.EffectField_Collision res,
	MathUtil.random random
) {
  // Copies the resource's initial position once; Update leaves it unchanged.
  field.position_.set( res.Field_Position_Initial());
} // Initialize;

public static void
Update(
	@field.collision.Field field, fileformat.BinaryFormat.EffectField_Collision res,
	UpdateInfo update_info
) {
} // Update;

public static void
Prepare (
	@field.FieldInfo dst,
	@field.collision.Field field, fileformat.BinaryFormat.EffectField_Collision res,
	MathUtil.matrix44 m
) {
} // Prepare;

} // class Collision_Position_Constant;

/// <summary>
/// Flip-book animation: param.frame_ selects a pattern, and param.step_ counts down the frames left
/// before the next pattern.
/// </summary>
public class Texture_Pattern {

public static void
Initialize (
	ref Primitives.TextureParam param,
	MathUtil.random random,
	bool enabled_random, int speed,
        embedded.Texture pattern
) {
  // With randomness enabled, the first pattern is drawn by random.i32(PatternCount()); otherwise
  // it is pattern 0.
  if( enabled_random) {
    param.frame_ = random.i32( pattern.PatternCount());
  } else {
    param.frame_ = 0;
  }
  // The first countdown uses pattern 0's frame_count_ even when the random branch picked another
  // pattern; speed multiplies every pattern's duration.
  param.step_ = speed*pattern.Pattern(0).frame_count_;
} // Initialize;

public static void
Update (
	ref Primitives.TextureParam param,
	UpdateInfo update_info,
	MathUtil.random random,
	bool enable_random, int speed,
        embedded.Texture pattern
) {
  // Precondition: the countdown must not be negative on entry.
  MathUtil.ML_ASSERT( 0.0f <= param.step_);
  param.step_ -= update_info.GetUpdateFrame();
  // A loop rather than an if, so a large frame step can pass several patterns in one call: with
  // speed 2 and every frame_count_ 3 the step is 6, and 10 elapsed frames leave -4, one advance
  // adds 6 and ends at 2. The loop ends only while speed times each frame count is positive.
  while( param.step_<=0.0) {
    if( enable_random) {
      param.frame_ = random.i32( pattern.PatternCount());
    } else {
      param.frame_++;
      // Past the last pattern, repeating patterns wrap to 0, while non-repeating ones stay on the
      // last pattern, and each later advance lands there again.
      if( !( param.frame_<pattern.PatternCount())) {
        param.frame_ = pattern.IsRepeatPattern()? 0: pattern.PatternCount()-1;
      }
    }
    // The new countdown comes from the pattern just selected and is added to the remainder, so
    // overshoot carries into the next pattern.
    param.step_ += speed*pattern.Pattern(param.frame_).frame_count_;
  }
} // Update;

} // class Texture_Pattern;

/// <summary>
/// Moves a primitive with constant acceleration: acceleration feeds speed and speed feeds position,
/// each randomized within a range at start.
/// </summary>
public class MatrixTranslate_Newtondynamics {

public static void
Initialize (
	ref Primitives.MatrixParam param,
	MathUtil.random random,
	MathUtil.vector3d init, MathUtil.vector3d init_range,
	MathUtil.vector3d speed, MathUtil.vector3d speed_range,
	MathUtil.vector3d acc, MathUtil.vector3d acc_range
) {
  // Each of the three vectors is drawn around its own base value within its own range,
  // independently.
  param.value_.random_range( random, init, init_range);
  param.speed_.random_range( random, speed, speed_range);
  param.acceleration_.random_range( random, acc, acc_range);
} // Initialize;

public static void
Initialize (
	ref Primitives.MatrixParam param,
	MathUtil.random random,
	MathUtil.vector3d init, MathUtil.vector3d init_range,
	MathUtil.vector3d speed, MathUtil.vector3d speed_range,
	MathUtil.vector3d acc, MathUtil.vector3d acc_range,
	MathUtil.vector3d position,
        MathUtil.vector3d direction,
        bool enabled_normal
) {
  param.value_.random_range( random, init, init_range);
  // The spawn position is added only to the position, not to speed or acceleration.
  param.value_.add( position);

  if( enabled_normal) {
    // With enabled_normal, the base speed and acceleration are first combined with the spawn
    // direction via mul and only then randomized, so the range spreads around the
    // direction-aligned value.
    param.speed_.mul( direction, speed);
    param.speed_.random_range( random, param.speed_, speed_range);
    param.acceleration_.mul( direction, acc);
    param.acceleration_.random_range( random, param.acceleration_, acc_range);

  } else {
    param.speed_.random_range( random, speed, speed_range);
    param.acceleration_.random_range( random, acc, acc_range);
  }


} // Initialize;

public static void
Update (
	ref Primitives.MatrixParam param,
	UpdateInfo update_info
) {
  // One explicit Euler step per call, not scaled by frame count: speed 1 with acceleration 0.5
  // becomes 1.5, and the position then moves by 1.5. Speed is updated first, so the new speed
  // moves the position.
  param.speed_.add( param.acceleration_);
  param.value_.add( param.speed_);
}

static MathUtil.matrix44 tempMatrix = new MathUtil.matrix44();

public static void
Prepare (
	ref MathUtil.matrix44 m,
	Primitives.MatrixParam param
) {
  tempMatrix.set_unit();
  tempMatrix.set_translate( param.value_.X, param.value_.Y, param.value_.Z);
  m.mul( tempMatrix);
} // Prepare;

} // class MatrixTranslate_Newtondynamics;

/// <summary>
/// Holds a rotation fixed after initialization; angles come in as degrees and are stored as
/// radians.
/// </summary>
public class MatrixRotate_Constant {

/// <summary>
/// XNA Vector4 scratch that carries the radian conversion of value_ before it is written back;
/// shared by all calls.
/// </summary>
static Microsoft.Xna.Framework.Vector4 radianV;

public static void
Initialize (
	ref Primitives.MatrixParam param,
	MathUtil.random random,
        MathUtil.vector3d init, MathUtil.vector3d init_range
) {
  // RotateValue
  param.value_.random_range( random, init, init_range);
  // Converts the randomized degrees through radianV and writes them back, so from here on value_
  // holds radians.
  param.value_.to_radian(ref radianV);
  param.value_.set( ref radianV);
} // Initialize;

public static void
Initialize (
	ref Primitives.ScalarParam param,
	MathUtil.random random,
	float init, float init_range
) {
	// Scalar variant: a random value within init_range, then converted to radians, so 180 becomes
	// pi.
	param.value_ = random.f32_range( init, init_range);
	param.value_ = MathUtil.to_radian( param.value_);
} // Initialize;


public static void
Update (
	ref Primitives.MatrixParam param,
	UpdateInfo update_info
) {
} // Update;

public static void
Prepare (
	ref MathUtil.matrix44 m,
	Primitives.MatrixParam param
) {
  // PrepareBm2 below differs only by calling mul_rot_zxy instead of mul_rot_xyz with the same
  // three angles.
  m.mul_rot_xyz( param.value_.X, param.value_.Y, param.value_.Z);
}

public static void
PrepareBm2 (
	ref MathUtil.matrix44 m,
	Primitives.MatrixParam param
) {
  m.mul_rot_zxy( param.value_.X, param.value_.Y, param.value_.Z);
}

} // class MatrixRotate_Constant;

/** Modelの場合のPositionの計算を行うpolicy。 */
public class GenerateShape_Model {

public static void
Initialize (
	ref Primitives.GenerateShape param,
	MathUtil.random random,
	string model_name, MathUtil.vector3d scale
) {
    // Passes both position_ and direction_ by reference, so this one call sets the spawn position
    // and direction together.
    EffectSystem.policy.Implementations.PositionMaker.Model(
				ref param.position_, ref param.direction_,
        			random, model_name, scale);
} // Initialize;

} // class GenerateShape_Model;

/// <summary>
/// Places a radial power field's center at the resource's initial position.
/// </summary>
public class Radialpower_Position_Constant {

public static void
Initialize (
	@field.radialpower.Field field, fileformat.BinaryFormat.EffectField_Radialpower res,
	MathUtil.random random
) {
  field.position_.set( res.Field_CenterPosition_Initial());
} // Initialize;

public static void
Update(
	@field.radialpower.Field field, fileformat.BinaryFormat.EffectField_Radialpower res,
	UpdateInfo update_info
) {
} // Update;

public static void
Prepare (
	@field.FieldInfo dst,
	DrawInfo draw_info,
	@field.radialpower.Field field, fileformat.BinaryFormat.EffectField_Radialpower res,
	MathUtil.matrix44 m
) {
} // Prepare;

public static void
SwitchResource (
	@field.radialpower.Field field, fileformat.BinaryFormat.EffectField_Radialpower res,
	fileformat.BinaryFormat.EffectField_Radialpower old_res,
	MathUtil.random random
) {
  // Only a Constant-to-Constant switch reloads the center; a switch to Curve keeps the current
  // position.
  if( old_res.Field_CenterPosition_FieldPositionType()==
          FieldPositionTypeConst.FieldPositionTypeConst_Constant) {
    switch( res.Field_CenterPosition_FieldPositionType()) {
    case FieldPositionTypeConst.FieldPositionTypeConst_Constant:
      Initialize( field, res, random);
      break;
    case FieldPositionTypeConst.FieldPositionTypeConst_Curve:
      break;
    case FieldPositionTypeConst.FieldPositionTypeConst_MAX:
      break;
    case FieldPositionTypeConst.FieldPositionTypeConst_FORCE32:
      break;
    }
  }
} // SwitchResource;

} // class Radialpower_Position_Constant;

// textureを用いていない場合のポリシー
public class Texture_Nothing {
// 特に何も初期化・更新処理はしない
public static void
Initialize (
	ref Primitives.TextureParam param,
	MathUtil.random random
) {
} // Initialize;
// 特に何も初期化・更新処理はしない
public static void
Update (
	ref Primitives.TextureParam param,
	UpdateInfo update_info
) {
} // Update();

} // class Texture_Nothing

/// <summary>
/// Unlike MatrixTranslate_CurveValue, the curve here gives velocity, and position is integrated
/// from it.
/// </summary>
public class MatrixTranslate_CurveSpeed {

static MathUtil.vector3d tempVector = new MathUtil.vector3d();

public static void
Initialize (
	ref Primitives.MatrixParam param,
	MathUtil.random random,
	MathUtil.vector3d init, MathUtil.vector3d init_range,
	MathUtil.vector3d speed_range,
	embedded.CurveVector3 curve,
	PrimitiveInitializeInfo primitive_initialize_info
) {
  // Initial speed is the curve sample at life rate 0 with the primitive's seed and speed_range,
  // while the start position is a plain random pick around init.
  param.speed_.set(
		curve.Value( ref tempVector, 0.0f, primitive_initialize_info.random_seed_,
				speed_range));
  param.value_.random_range( random, init, init_range);
} // Initialize;

public static void
Initialize (
	ref Primitives.MatrixParam param,
	MathUtil.random random,
	MathUtil.vector3d init, MathUtil.vector3d init_range,
	MathUtil.vector3d speed_range,
	embedded.CurveVector3 curve,
	PrimitiveInitializeInfo primitive_initialize_info,
	MathUtil.vector3d position
) {
  param.speed_.set(
		curve.Value( ref tempVector, 0.0f, primitive_initialize_info.random_seed_,
				speed_range));
  param.value_.random_range( random, init, init_range);
  param.value_.add( position);
} // Initialize;

public static void
Update (
	ref Primitives.MatrixParam param,
	UpdateInfo update_info,
        MathUtil.vector3d speed_range,
	embedded.CurveVector3 curve,
	PrimitiveUpdateInfo primitive_update_info
) {
  // Speed is replaced by the curve sample, then added to position once per call without frame
  // scaling: a constant curve value of (0,0.1,0) over 10 updates moves the primitive 1.0 along Y.
  param.speed_.set(
		curve.Value( ref tempVector,
                        primitive_update_info.life_rate_,
                        primitive_update_info.random_seed_,
			speed_range
		)
	);
  param.value_.add( param.speed_);
} // Update;

public static void
Prepare (
	ref MathUtil.matrix44 m,
	Primitives.MatrixParam param,
	PrimitivePrepareInfo primitive_prepare_info
) {
  tempMatrix.set_unit();
  tempMatrix.set_translate(
		param.value_.X, param.value_.Y, param.value_.Z);
  m.mul( tempMatrix);
} // Prepare;

/// <summary>
/// Scratch matrix for Prepare, shared by every call.
/// </summary>
static MathUtil.matrix44 tempMatrix = new MathUtil.matrix44();

} // class MatrixTranslate_CurveSpeed;

/// <summary>
/// Scale driven by Newton dynamics; the scale value is kept non-negative, while its speed and
/// acceleration are not clamped.
/// </summary>
public class MatrixScale_Newtondynamics {

public static void
Initialize (
	ref Primitives.MatrixParam param,
	MathUtil.random random,
	bool enable_square,
	MathUtil.vector3d init, MathUtil.vector3d init_range,
	MathUtil.vector3d  speed, MathUtil.vector3d speed_range,
	MathUtil.vector3d acc, MathUtil.vector3d acc_range
) {
  // enable_square is forwarded to random_range for all three vectors.
  param.value_.random_range(
		enable_square, random, init, init_range);
  param.speed_.random_range(
		enable_square, random, speed, speed_range);
  param.acceleration_.random_range(
		enable_square, random, acc, acc_range);
  // Only value_ is clamped at zero; speed and acceleration may stay negative.
  param.value_.maximum0();
} // Initialize;

public static void
Initialize (
	ref Primitives.ScalarParam param,
	MathUtil.random random,
	float init, float init_range,
	float speed, float speed_range,
	float acc, float acc_range
) {
	param.value_ = random.f32_range( init, init_range);
	param.speed_ = random.f32_range( speed, speed_range);
	param.acceleration_ = random.f32_range( acc, acc_range);
	param.value_ = MathUtil.maximum( param.value_, 0.0f);
} // Initialize;

public static void
Update (
	ref Primitives.MatrixParam param,
	UpdateInfo update_info,
	bool enable_square
) {
  // Same Euler step as the translate policy, followed by clamping: value 1 with speed -0.6 and no
  // acceleration gives 0.4, then -0.2, which becomes 0. It stays pinned at 0 until acceleration
  // makes speed positive.
  param.speed_.add( param.acceleration_);
  param.value_.add( param.speed_);
  param.value_.maximum0();
} // Update;

public static void
Update (
	ref Primitives.ScalarParam param,
	UpdateInfo update_info
) {
  param.speed_ += param.acceleration_;
  param.value_ += param.speed_;
	param.value_ = MathUtil.maximum( param.value_, 0.0f);
} // Update;

static MathUtil.matrix44 tempMatrix = new MathUtil.matrix44();

public static void
Prepare (
	ref MathUtil.matrix44 m,
	Primitives.MatrixParam param,
	bool enable_square
) {
  // Resets the matrix, then sets a pure scale for m; a zero component flattens the primitive on
  // that axis.
  tempMatrix.set_unit();
  tempMatrix.set_scale( param.value_.X, param.value_.Y, param.value_.Z);
  m.mul( tempMatrix);
} // Prepare;

} // class MatrixScale_Newtondynamics

/// <summary>
/// A random non-negative scale fixed at initialization; both Update overloads change nothing.
/// </summary>
public class MatrixScale_Constant {

public static void
Initialize (
	ref Primitives.MatrixParam param,
	MathUtil.random random,
	bool enable_square,
	MathUtil.vector3d init, MathUtil.vector3d init_range
) {
  param.value_.random_range(
		enable_square, random, init, init_range);
  param.value_.maximum0();
} // Initialize;

public static void
Initialize (
	ref Primitives.ScalarParam param,
	MathUtil.random random,
	float init, float init_range
) {
	param.value_ = random.f32_range( init, init_range);
	param.value_ = MathUtil.maximum( param.value_, 0.0f);
} // Initialize;

public static void
Update (
	ref Primitives.MatrixParam param,
	UpdateInfo update_info,
	bool enable_square
) {
} // Update;

public static void
Update (
	ref Primitives.ScalarParam param,
	UpdateInfo update_info
) {
} // Update;

static MathUtil.matrix44 tempMatrix = new MathUtil.matrix44();

public static void
Prepare (
	ref MathUtil.matrix44 m,
	Primitives.MatrixParam param,
	bool enable_square
) {
  tempMatrix.set_unit();
  tempMatrix.set_scale( param.value_.X, param.value_.Y, param.value_.Z);
  m.mul( tempMatrix);
} // Prepare;

} // class MatrixScale_Constant

/** 立体の位置情報を計算するpolicy */
public class GenerateShape_Cube {

/// <summary>
/// Rotation built from res_slope; scratch storage that each Initialize rebuilds.
/// </summary>
static MathUtil.matrix44 slope = new MathUtil.matrix44();

public static void
Initialize (
	ref Primitives.GenerateShape param,
	MathUtil.random random,
        float res_inside,
        MathUtil.vector3d res_outside,
        MathUtil.vector3d res_slope
) {
	// PositionMaker.Cube fills only position_; the direction is derived below.
	EffectSystem.policy.Implementations.PositionMaker.Cube(
						ref param.position_,
        					random,
        					res_inside,
        					res_outside
											);
  slope.set_unit();
  slope.mul_rot_xyz( res_slope);
  param.direction_.set( param.position_);	// また、direction_の計算を行う。
  // Keeps only the axis with the largest absolute component: (0.2, -0.9, 0.5) becomes (0, -0.9,
  // 0). On ties X wins over Y and Z, and Y wins over Z, so (1, 1, 0.5) keeps X.
  if( MathUtil.abs( param.direction_.X) < MathUtil.abs( param.direction_.Y)) {
    if( MathUtil.abs( param.direction_.Y) < MathUtil.abs( param.direction_.Z)) {
      param.direction_.Y = param.direction_.X = 0.0f;
    } else {
      param.direction_.Z = param.direction_.X = 0.0f;
    }
  } else if( MathUtil.abs( param.direction_.X) < MathUtil.abs( param.direction_.Z)) {
    if( MathUtil.abs( param.direction_.Y) < MathUtil.abs( param.direction_.Z)) {
      param.direction_.Y = param.direction_.X = 0.0f;
    } else {
      param.direction_.Z = param.direction_.X = 0.0f;
    }
  } else {
    param.direction_.Z = param.direction_.Y = 0.0f;
  }
	// The direction is rotated by the slope and then normalized, so (0, -0.9, 0) becomes a unit
	// vector along the tilted Y axis.
	param.direction_.mul( slope);
  param.direction_.normalize();
  // Position is rotated last; rotating it earlier would change which axis the direction is taken
  // from.
  param.position_.mul( slope);
} // Initialize

} // class GenerateShape_Cube

/// <summary>
/// Vortex area read directly from a curve: each update replaces the value instead of accumulating
/// it as the deceleration curve does.
/// </summary>
public class Vortex_Area_Curve {
  
public static void
Initialize (
	@field.vortex.Field field, fileformat.BinaryFormat.EffectField_Vortex res,
	MathUtil.random random
) {
  field.area_ = res.Field_Area_Curve().Value( 0.0f);
} // Initialize;

public static void
Update (
	@field.vortex.Field field, fileformat.BinaryFormat.EffectField_Vortex res,
	UpdateInfo update_info,
        PrimitiveUpdateInfo pui
) {
  field.area_ = res.Field_Area_Curve().Value( pui.life_rate_);
} // Update;

public static void
Prepare (
	@field.FieldInfo dst,
	DrawInfo draw_info,
	@field.vortex.Field field, fileformat.BinaryFormat.EffectField_Vortex res,
	MathUtil.matrix44 m
) {
} // Prepare;

public static void
SwitchResource (
	@field.vortex.Field field, fileformat.BinaryFormat.EffectField_Vortex res,
	fileformat.BinaryFormat.EffectField_Vortex old_res,
	MathUtil.random random
) {
} // SwitchResource;

} // class Vortex_Area_Curve;

/// <summary>
/// Deceleration magnitude that eases toward 1 at a rate set by the resource's initial value.
/// </summary>
public class Deceleration_Magnitude_Constant {

public static void
Initialize (
	@field.deceleration.Field field, fileformat.BinaryFormat.EffectField_Deceleration res,
	MathUtil.random random
) {
  field.magnitude_ = res.Field_Magnitude_Initial();
} // Initialize;

public static void
Update (
	@field.deceleration.Field field, fileformat.BinaryFormat.EffectField_Deceleration res,
	UpdateInfo update_info
) {
  // Moves the magnitude a fraction of its remaining distance to 1 per frame: with initial value
  // 0.5 and one frame per update it goes 0.5, 0.75, 0.875. Four frames at once from 0.5 give 1.5,
  // which the cap below reduces to 1.
  field.magnitude_ += res.Field_Magnitude_Initial()*( 1.0f - field.magnitude_)*
		update_info.GetUpdateFrame();
  field.magnitude_ =
		MathUtil.minimum( field.magnitude_, 1.0f);
} // Update;

public static void
Prepare (
	@field.FieldInfo dst,
	DrawInfo draw_info,
	@field.deceleration.Field field, fileformat.BinaryFormat.EffectField_Deceleration res,
	MathUtil.matrix44 m
) {
} // Prepare;

public static void
SwitchResource (
	@field.deceleration.Field field, fileformat.BinaryFormat.EffectField_Deceleration res,
	fileformat.BinaryFormat.EffectField_Deceleration old_res,
	MathUtil.random random
) {
  // Reinitializes only when both the old and new resources use the Constant magnitude type.
  if( old_res.Field_Magnitude_FieldMagnitudeType()==
          FieldMagnitudeTypeConst.FieldMagnitudeTypeConst_Constant) {
    switch( res.Field_Magnitude_FieldMagnitudeType()) {
    case FieldMagnitudeTypeConst.FieldMagnitudeTypeConst_Constant:
      Initialize( field, res, random);
      break;
    case FieldMagnitudeTypeConst.FieldMagnitudeTypeConst_Curve:
      break;
    case FieldMagnitudeTypeConst.FieldMagnitudeTypeConst_MAX:
      break;
    case FieldMagnitudeTypeConst.FieldMagnitudeTypeConst_FORCE32:
      break;
    }
  }
} // SwitchResource;

} // class Deceleration_Magnitude_Constant;

/// <summary>
/// Sphere collision field: each Prepare tests the primitive against a sphere of radius size_.X,
/// pushes it out through an accumulated offset and reflects its speed.
/// </summary>
public class Collision_Sphere {
/// <summary>
/// These static vectors are scratch storage shared by every call, so collision tests of this class
/// must not overlap.
/// </summary>
static MathUtil.vector3d position = new MathUtil.vector3d();
static MathUtil.vector3d tempVector = new MathUtil.vector3d();
static MathUtil.vector3d diff = new MathUtil.vector3d();
static MathUtil.vector3d intersect = new MathUtil.vector3d();
static MathUtil.vector3d pos_diff = new MathUtil.vector3d();
static MathUtil.vector3d field_pos = new MathUtil.vector3d();
static MathUtil.vector3d plane = new MathUtil.vector3d();
static MathUtil.vector3d tempDifference = new MathUtil.vector3d();
static MathUtil.vector3d vec_m = new MathUtil.vector3d();
static MathUtil.vector3d vec_d = new MathUtil.vector3d();
static MathUtil.vector3d vec_nd = new MathUtil.vector3d();

public static void
Initialize (
	@field.collision.Field field, fileformat.BinaryFormat.EffectField_Collision res,
	MathUtil.random random
) {
	// 位置の算出
	switch( res.Field_Position_FieldPosType()) {
	// A position type that matches no case leaves position_ as it was; the size switch below
	// behaves the same way.
	case EffectSystem.FieldPosTypeConst.FieldPosTypeConst_Constant:
		Collision_Position_Constant.Initialize( field, res, random);
		break;
	case EffectSystem.FieldPosTypeConst.FieldPosTypeConst_Curve:
		Collision_Position_Curve.Initialize( field, res, random);
		break;
	}
	
	// サイズの算出
        switch( res.Field_Size_FieldCollisionSizeType()) {
        case EffectSystem.FieldCollisionSizeTypeConst.FieldCollisionSizeTypeConst_Constant:
          Collision_Size_Constant.Initialize( field, res, random);
          break;
        case EffectSystem.FieldCollisionSizeTypeConst.FieldCollisionSizeTypeConst_Curve:
          Collision_Size_Curve.Initialize( field, res, random);
          break;
        }
} // Initialize;

public static void
Update(
	@field.collision.Field field, fileformat.BinaryFormat.EffectField_Collision res,
        UpdateInfo update_info,
        PrimitiveUpdateInfo pui
) {
} // Update;

public static void
Prepare (
	@field.FieldInfo dst,
	@field.collision.Field field, fileformat.BinaryFormat.EffectField_Collision res,
	MathUtil.matrix44 m,
        Primitives.MatrixParam translate,
        float scale,
        float life_rate,
        MathUtil.vector3d prev_position
) {
  // Builds the primitive's current position: its translate value through m, plus the draw position
  // and the accumulated push-out offset.
  position.mul( translate.value_, m);
  position.add( dst.position_);
  position.W = 1.0f;	// mで移動成分を介したときにwは1でない可能性がある。
  position.add( field.pos_diff_);
  field_pos.mul( field.position_, m);
  field_pos.W = 1.0f;
        // Records the squared distance minus the squared radius once, while the flag is still 0.
        // Negative means the primitive began inside the sphere and positive means outside:
        // distance 1 from a radius-2 center gives 1 - 4 = -3. A start exactly on the surface
        // leaves it 0, so it is recomputed on the next call.
        if( field.detected_flag_==0.0f) {
	  field.detected_flag_ = ( field_pos - position).length_sq() -
		field.size_.X*field.size_.X;
	}
  // When prev_position.is_unit() holds, the call returns here, skipping both collision tests and
  // the addition of pos_diff_ to dst.
  if( prev_position.is_unit()) {
    return;
  }

  // The sphere-sphere test runs first and short-circuits the ray test; the ray test covers the
  // path from the previous position to the current one.
  if( IntersectSphereSphere(
			intersect, pos_diff, position, field.bounding_.size_,
			field_pos, field.size_.X) ||
      IntersectRaySphere( intersect, prev_position, position,
			field_pos, field.size_.X)) {
    plane.set( intersect - field.position_);
    plane.normalize();
    // For primitives that started inside, the normal is flipped to point inward.
    if( field.detected_flag_ < 0.0f) {
      plane.mul( -1.0f);
    }
    // Adds to the accumulated offset twice the negative of pos_diff's component along the normal.
    float sf = pos_diff.dot( plane)*-2.0f;
    field.pos_diff_.add( tempVector.mul( plane, sf));
    diff.set( res.Field_Judge_Reflection());
    // Speed gains (1 + reflection) times the inward normal speed along plane. With reflection 1 on
    // each axis, normal (0,1,0) and speed (0,-2,0), the factor is 2 and diff becomes (0,4,0) if
    // add and mul act per component, so speed ends at (0,2,0); reflection 0 leaves (0,0,0).
    float speed_factor = -1.0f*translate.speed_.dot( plane);
    diff.add( 1.0f);
    diff.mul( plane);
    diff.mul( speed_factor);
    translate.speed_.add( diff);
  }
  // The accumulated offset, including any push-out from this call, is applied to the draw
  // position.
  dst.position_.add( field.pos_diff_);
} // Prepare;

/// <summary>
/// Overlap test of the primitive's bounding sphere against the field sphere. On a hit, dst gets the
/// direction from field center to object scaled to the field radius, and dst_diff gets that
/// direction scaled by v.
/// </summary>
private static bool
IntersectSphereSphere (
	MathUtil.vector3d dst,
	MathUtil.vector3d dst_diff,
	MathUtil.vector3d obj_center, float obj_size,
	MathUtil.vector3d field_center, float field_size
) {
  tempDifference.set( obj_center - field_center);
  float ds = tempDifference.dot( tempDifference), v = 0.0f;
  // Center inside the field: v = obj_size + distance - field_size is how far the object sphere
  // reaches past the surface, and v <= 0 means no contact. Radius 2 with an object of size 1 at
  // distance 1.5 gives v = 0.5.
  if( ds < field_size*field_size) {
    v = obj_size + MathUtil.sqrtf( ds) - field_size;
    if( v<=0.0f) {
      return false;
    }
  } else {
    // Center outside: the spheres are rejected when apart, otherwise v = distance - obj_size -
    // field_size is zero or negative. Radius 2 with size 1 at distance 2.5 passes since 9 >= 6.25,
    // and gives v = -0.5.
    float s = obj_size + field_size;
    if( s*s < ds) {
      return false;
    }
    v = MathUtil.sqrtf( ds) - obj_size - field_size;
  }
  tempDifference.normalize();
  dst.mul( tempDifference, field_size);
  dst_diff.mul( tempDifference, v);
  return true;
} // IntersectSphereSphere;

/// <summary>
/// Ray-sphere test along the segment from ray_start to ray_end; on a hit, dst is ray_start plus the
/// chosen root times the unit direction.
/// </summary>
private static bool
IntersectRaySphere (
	MathUtil.vector3d dst,
	MathUtil.vector3d ray_start, MathUtil.vector3d ray_end,
	MathUtil.vector3d field_center, float field_size
) {
  vec_m.set( ray_start - field_center);
  vec_d.set( ray_end - ray_start);
  vec_nd.set( vec_d);
  vec_nd.normalize();
  // m projects the start offset on the unit direction, and d is the start's squared distance minus
  // the squared radius. A start outside (d > 0) moving away (m > 0) cannot hit.
  float m = vec_m.dot( vec_nd), d = vec_m.dot( vec_m) - field_size*field_size;
  if( 0.0f < d && 0.0f < m) {
    return false;
  }
  // A negative discriminant means the line misses the sphere.
  float t = m*m - d;
  if( t < 0.0f) {
    return false;
  }
  float rt = MathUtil.sqrtf( t);
  // Roots are distances along the unit direction: center at origin, radius 1, start (0,3,0) and
  // end (0,0,0) give m = -3, d = 8, t = 1, near 2 and far 4, so dst is (0,1,0).
  float near_t = -m - rt, far_t = -m + rt;
  // Both roots lie at or behind the start, so the sphere is behind the segment.
  if( far_t <= 0.0f) {
    return false;
  }
  // A start inside the sphere makes near_t negative; near_t is replaced by far_t only when near_t
  // is smaller in magnitude.
  if( near_t < 0.0f) {
    if( MathUtil.abs( near_t) < MathUtil.abs( far_t)) {
      near_t = far_t;
    }
  }
  // Rejects hits beyond the segment end by comparing squared lengths.
  if( vec_d.length_sq() < near_t*near_t) {
    return false;
  }
  // vec_nd is scaled in place, so after the call it no longer holds the unit direction.
  dst.add( ray_start, vec_nd.mul( near_t));
  return true;
} // IntersectRaySphere;

} // class Collision_Sphere;


/// <summary>
/// A blend value drawn once within its range and then left unchanged; Update and Prepare do
/// nothing.
/// </summary>
public class Blend_Constant {
  
public static void
Initialize (
	ref float param,
	MathUtil.random random,
	float init, float init_range
) {
	param = random.f32_range( init, init_range);
} // Initialize;
  
public static void
Update (
	ref float param,
        UpdateInfo update_info
) {
} // Update;
  
public static void
Prepare (
	ref float value,
	Primitives.ColorParam param
) {
} // Prepare;

} // class Blend_Constant

/// <summary>
/// Goal position follows a curve over the field's life, shifted by offset_position_.
/// </summary>
public class Goal_Position_Curve {
  
public static void
Initialize (
	@field.goal.Field field, fileformat.BinaryFormat.EffectField_Goal res,
	MathUtil.random random
) {
  field.position_.set(
		res.Field_Position_Curve().Value( ref tempVector, 0.0f));
  field.position_.add( field.offset_position_);
} // Initialize;
  
public static void
Update (
	@field.goal.Field field, fileformat.BinaryFormat.EffectField_Goal res,
	UpdateInfo update_info,
        PrimitiveUpdateInfo pui
) {
  // The offset is re-added every update because set replaces the position with the raw curve
  // sample.
  field.position_.set(
		res.Field_Position_Curve().Value( ref tempVector, pui.life_rate_));
  field.position_.add( field.offset_position_);
} // Update;

public static void
Prepare (
	ref @field.FieldInfo dst,
	DrawInfo draw_info,
	@field.goal.Field field, fileformat.BinaryFormat.EffectField_Goal res,
	MathUtil.matrix44 m
) {
} // Prepare;

/// <summary>
/// Scratch vector shared by Initialize and Update.
/// </summary>
static MathUtil.vector3d tempVector = new MathUtil.vector3d();

} // class Goal_Position_Curve;

public partial class Goal_Position_Constant {
  
/// <summary>
/// Fixed goal: the initial position plus offset_position_, computed once.
/// </summary>
public static void
Initialize (
	@field.goal.Field field, fileformat.BinaryFormat.EffectField_Goal res,
	MathUtil.random random
) {
  field.position_.set( res.Field_Position_Initial());
  field.position_.add( field.offset_position_);
} // Initialize;

} // class Goal_Position_Constant;

}}}} // namespace;
