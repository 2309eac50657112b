/*
 * Quad particles are set up and driven from a Resources.Quad description.
 * PrimitiveManipulator.Initialize fills a range of primitives: each property (scale, rotation,
 * spawn shape, translation, alpha, corner colors, up to two texture layers, deformation) is
 * initialized by the policy implementation that the resource's type setting selects, with spawn
 * shape before translation and alpha before color because later steps consume earlier results.
 * SetDriveMatrix then builds, for each active primitive, a parent matrix and scale from its parent
 * node's hierarchy matrix or from values captured at generation time, and copies them into the
 * primitive. Primitive.SetPreviousPosition records the center position and derives a movement
 * direction from consecutive positions.
 */
using System.Collections.Generic;

namespace Fenvarex
{ 
	public partial class EffectSystem {
		public partial class Primitives {
				public partial class QuadPrimitives {
						/// <summary>
						/// Per-quad state: lifetime, animated scale, rotation and translation, four
						/// corner colors, two texture slots, corner deformation, spawn shape, and
						/// the position history used to get a movement direction.
						/// </summary>
						public class Primitive : BasePrimitive {
							public @policy.Life_Normal life_ = new @policy.Life_Normal();
							public MatrixParam scale_ = new MatrixParam();
							public MatrixParam rotate_ = new MatrixParam();
							public MatrixParam translate_ = new MatrixParam();
							public ColorParam color_left_top_ = new ColorParam();
							public ColorParam color_right_top_ = new ColorParam();
							public ColorParam color_left_bottom_ = new ColorParam();
							public ColorParam color_right_bottom_ = new ColorParam();
							/// <summary>
							/// Both slots start null; the manipulator allocates a slot only when
							/// the resource's draw type references that many layers.
							/// </summary>
							public TextureParam[] texture_ = new TextureParam[2];
							public TransformParam transform_ = new TransformParam();
							public GenerateShape generate_shape_ = new GenerateShape();
							public MathUtil.vector3d directional_ = new MathUtil.vector3d();
							public MathUtil.vector3d previous_position_ = new MathUtil.vector3d();
							/// <summary>
							/// Passed to MakeCenterPosition and reset at the end of the
							/// manipulator's Initialize.
							/// </summary>
							public @field.FieldInfo field_info_ = new @field.FieldInfo();

							/// 初期化
							public void Initialize( Resources.Quad res, MathUtil.random random )
							{
								// Per-primitive reset only; the manipulator calls this first and
								// then overwrites the animated parameters. ForceActive runs after
								// the life initializer, so the primitive ends this call in the
								// state ForceActive sets, whatever Initialize left.
								life_.Initialize( res, random );
								life_.ForceActive();
								
								user_object_ = 0;

								// Start the position history from set_unit so the first
								// SetPreviousPosition compares against a known value.
								previous_position_.set_unit();
								directional_.set_unit();
							}
							
							/// IsActive 値を取得
							public bool IsActive()
							{
								return life_.IsActive();
							}
							
							/// IsExpired 値を取得
							public bool IsExpired()
							{
								return life_.IsExpired();
							}
							
							public float LifeRate()
							{
								return life_.LifeRate();
							}
							
							/// IsFirstFrame 値を取得
							public bool IsFirstFrame()
							{
								return life_.IsFirstFrame();
							}
							
							/// 座標
							public MathUtil.vector3d GetTranslate()
							{
								return translate_.value_;
							}
							
							/// 位置の取得
							public MathUtil.vector3d GetPreviousPosition()
							{
								return previous_position_;
							}

							public MathUtil.vector3d GetDirection()
							{
								return directional_;
							}
							
							public void SetPreviousPosition(MathUtil.matrix44 matrix)
							{
								// The center position is computed into the shared static
								// ScratchVector from the translate parameter, field effects and
								// the given matrix.
								Drawing.policy.MakeCenterPosition(ref ScratchVector, translate_, field_info_, matrix);
								// Only a changed position updates the history: directional_ is
								// recomputed by sub from the new and stored positions, then the
								// new position is stored. When the position repeats, directional_
								// keeps the last movement instead of being computed from two equal
								// points.
								if (!ScratchVector.is_equal(previous_position_)) {
									directional_.sub(ScratchVector, previous_position_);
									previous_position_.set(ScratchVector);
								}
							}

						}//class Primitive : BasePrimitive
						
						public partial class PrimitiveManipulator {
							
							/// 初期化
							static public void Initialize( List<Primitives.QuadPrimitives.Primitive> prim, int start, int end, Resources.Quad res, MathUtil.random random, uint random_seed )
							{
								// Computed once for the whole range: a count of 1 initializes only
								// texture layer 1, a count of 2 or more initializes both, and 0
								// leaves both slots untouched.
								int texture_reference_count = TextureReferenceCount( res.Texture_Basic_TextureDrawType() );

								// Half-open range [start, end): with start 3 and end 6, primitives
								// 3, 4 and 5 are set up, and start >= end does nothing. The
								// indices must exist in prim.
								for( int i = start; i < end; ++i ) {
									Primitives.QuadPrimitives.Primitive quad = prim[i];
									
									// Each quad draws its own seed, and info carries it to the
									// curve-based initializers below.
									quad.random_seed_ = SceneObjects.RootNodeBase.RandomSeed();
									
									PrimitiveInitializeInfo info = new PrimitiveInitializeInfo();
									info.random_seed_ = quad.random_seed_;
									
									// Runs before the property switches so the life state and
									// position history are reset first; the switches then fill the
									// animated parameters.
									quad.Initialize( res, random );

									// Every switch below follows one pattern: the resource's type
									// picks a policy implementation, and an unknown type goes to
									// ML_ASSERT(false), after which, if execution continues, that
									// parameter keeps whatever it held before. For scale, Constant
									// uses initial value and range, NewtonDynamics adds speed and
									// acceleration with their ranges, CurveValue uses a range and
									// curve with no initial value, and CurveSpeed uses an initial
									// value with a speed curve; all four receive the Square flag.
									switch(res.Scale_Basic_ScaleType()) {
										case ScaleTypeConst.ScaleTypeConst_Constant    : policy.Implementations.MatrixScale_Constant    .Initialize( ref quad.scale_, random, res.Scale_Basic_Square(), res.Scale_Value_Initial(), res.Scale_Value_Range() );
																						 break;
										case ScaleTypeConst.ScaleTypeConst_NewtonDynamics	: policy.Implementations.MatrixScale_Newtondynamics	.Initialize( ref quad.scale_, random, res.Scale_Basic_Square(),
																																				 res.Scale_Value_Initial(), res.Scale_Value_Range(), res.Scale_Speed_Initial(), res.Scale_Speed_Range(), res.Scale_Acceleration_Initial(), res.Scale_Acceleration_Range()
																																				);
																						 break;
										case ScaleTypeConst.ScaleTypeConst_CurveValue	: policy.Implementations.MatrixScale_CurveValue	.Initialize( ref quad.scale_, random, res.Scale_Basic_Square(), res.Scale_Value_Range(), res.Scale_Value_Curve(), info );
																						 break;
										case ScaleTypeConst.ScaleTypeConst_CurveSpeed	: policy.Implementations.MatrixScale_CurveSpeed	.Initialize( ref quad.scale_, random, res.Scale_Basic_Square(), res.Scale_Value_Initial(), res.Scale_Value_Range(), res.Scale_Speed_Range(), res.Scale_Speed_Curve(), info );
																						 break;
										default                               : MathUtil.ML_ASSERT(false);
																						 break;
									}

									// Rotation uses the same four modes as scale, without a Square
									// flag.
									switch(res.Rotate_Basic_RotateType()) {
										case RotateTypeConst.RotateTypeConst_Constant      : policy.Implementations.MatrixRotate_Constant      .Initialize( ref quad.rotate_, random, res.Rotate_Value_Initial(), res.Rotate_Value_Range() );
																							 break;
										case RotateTypeConst.RotateTypeConst_NewtonDynamics: policy.Implementations.MatrixRotate_Newtondynamics.Initialize( ref quad.rotate_, random,
																																					res.Rotate_Value_Initial(), res.Rotate_Value_Range(), res.Rotate_Speed_Initial(), res.Rotate_Speed_Range(), res.Rotate_Acceleration_Initial(), res.Rotate_Acceleration_Range()
																																				  );
																							 break;
										case RotateTypeConst.RotateTypeConst_CurveValue  : policy.Implementations.MatrixRotate_CurveValue    .Initialize( ref quad.rotate_, random, res.Rotate_Value_Range(), res.Rotate_Value_Curve(), info );
																							 break;
										case RotateTypeConst.RotateTypeConst_CurveSpeed  : policy.Implementations.MatrixRotate_CurveSpeed    .Initialize( ref quad.rotate_, random, res.Rotate_Value_Initial(), res.Rotate_Value_Range(), res.Rotate_Speed_Range(), res.Rotate_Speed_Curve(), info );
																							 break;
										default                                          : MathUtil.ML_ASSERT(false);
																							 break;
									}

									// Must run before the translate switch, which reads
									// generate_shape_.position_ and, for NewtonDynamics,
									// direction_. Sphere takes inside, outside, horizontal and
									// vertical start and end angles and slope; Cylinder drops the
									// vertical angles; Cube takes only inside, outside and slope;
									// Model takes a model name and area scale.
									switch(res.GenerateShape_Basic_GenerateShapeType()) {
										case GenerateShapeTypeConst.GenerateShapeTypeConst_Point    : policy.Implementations.GenerateShape_Point   .Initialize( ref quad.generate_shape_, random );
																									  break;
										case GenerateShapeTypeConst.GenerateShapeTypeConst_Sphere   : policy.Implementations.GenerateShape_Sphere  .Initialize( ref quad.generate_shape_, random,
																																                 res.GenerateShape_Area_Inside(),
																																                 res.GenerateShape_Area_Outside(),
																																                 res.GenerateShape_HorizontalArea_StartAngle(),
																																                 res.GenerateShape_HorizontalArea_EndAngle(),
																																                 res.GenerateShape_VerticalArea_StartAngle(),
																																                 res.GenerateShape_VerticalArea_EndAngle(),
																																                 res.GenerateShape_Area_Slope()
																																                );
																									  break;
										case GenerateShapeTypeConst.GenerateShapeTypeConst_Cylinder : policy.Implementations.GenerateShape_Cylinder.Initialize( ref quad.generate_shape_, random, 
																																				 res.GenerateShape_Area_Inside(),
																																				 res.GenerateShape_Area_Outside(),
																																				 res.GenerateShape_HorizontalArea_StartAngle(),
																																                 res.GenerateShape_HorizontalArea_EndAngle(),
																																                 res.GenerateShape_Area_Slope()
																																				);
																									  break;
										case GenerateShapeTypeConst.GenerateShapeTypeConst_Cube     : policy.Implementations.GenerateShape_Cube    .Initialize( ref quad.generate_shape_, random,  
																																				 res.GenerateShape_Area_Inside(),
																																				 res.GenerateShape_Area_Outside(),
																																				 res.GenerateShape_Area_Slope()
																																				);
																									  break;
										case GenerateShapeTypeConst.GenerateShapeTypeConst_Model    : policy.Implementations.GenerateShape_Model   .Initialize( ref quad.generate_shape_, random,
																																				 res.GenerateShape_Basic_ModelName(),
																																				 res.GenerateShape_Area_Scale()
																																				);
																									  break;
										default										: MathUtil.ML_ASSERT(false);
																									  break;
									}
									
									// Every translate mode receives the spawn position;
									// NewtonDynamics also receives the spawn direction and the
									// resource's Normal setting alongside speed and acceleration.
									switch(res.Translate_Basic_TranslateType()) {
										case TranslateTypeConst.TranslateTypeConst_Constant			: policy.Implementations.MatrixTranslate_Constant			.Initialize( ref quad.translate_, random, res.Translate_Value_Initial(), res.Translate_Value_Range(), quad.generate_shape_.position_ );
																									  break;
										case TranslateTypeConst.TranslateTypeConst_NewtonDynamics	: policy.Implementations.MatrixTranslate_Newtondynamics	.Initialize( ref quad.translate_, random,
																																								 res.Translate_Value_Initial(), res.Translate_Value_Range(), res.Translate_Speed_Initial(), res.Translate_Speed_Range(), res.Translate_Acceleration_Initial(), res.Translate_Acceleration_Range(), quad.generate_shape_.position_, quad.generate_shape_.direction_, res.GenerateShape_Basic_Normal()
																																								);
																									  break;
										case TranslateTypeConst.TranslateTypeConst_CurveValue		: policy.Implementations.MatrixTranslate_CurveValue		.Initialize( ref quad.translate_, random, res.Translate_Value_Range(), res.Translate_Value_Curve(), info, quad.generate_shape_.position_ );
																									  break;
										case TranslateTypeConst.TranslateTypeConst_CurveSpeed		: policy.Implementations.MatrixTranslate_CurveSpeed		.Initialize( ref quad.translate_, random, res.Translate_Value_Initial(), res.Translate_Value_Range(), res.Translate_Speed_Range(), res.Translate_Speed_Curve(), info, quad.generate_shape_.position_ );
																									  break;
										default														: MathUtil.ML_ASSERT(false);
																									  break;
									}

									// Alpha is set before colors because each color initializer
									// receives quad.alpha_ as an argument; moving this switch
									// after the color block would pass whatever alpha the
									// primitive held before.
									switch(res.Blend_Basic_BlendAlphaType()) {
										case BlendAlphaTypeConst.BlendAlphaTypeConst_Constant       : policy.Implementations.Blend_Constant        .Initialize( ref quad.alpha_, random,
																																				 res.Blend_Basic_Alpha(),
																																				 res.Blend_Basic_Range()
																																				);
																									  break;
										case BlendAlphaTypeConst.BlendAlphaTypeConst_Curve          : policy.Implementations.Blend_Curve           .Initialize( ref quad.alpha_, random,
																																				 res.Blend_Basic_Range(),
																																				 res.Blend_Basic_Curve()
																																				);
																									  break;
										default                                                     : MathUtil.ML_ASSERT(false);
																									  break;
									}

									// Flat color: only the left-top corner is initialized from the
									// resource, and its value is copied into the other three
									// corners, so every corner receives the color computed for
									// left-top, randomization included.
									if(res.Color_Basic_Flat() == true) {
										switch(res.Color_Basic_ColorType()) {
											// The Curve initializer takes no RandomChannelSync
											// argument, unlike Constant.
											case ColorTypeConst.ColorTypeConst_Constant : policy.Implementations.Color_Constant    .Initialize( ref quad.color_left_top_, random, res.Color_VertexLeftTop_Value(), res.Color_VertexLeftTop_Range(), res.Color_VertexLeftTop_RandomChannelSync(), quad.alpha_);
													  break;
											case ColorTypeConst.ColorTypeConst_Curve    : policy.Implementations.Color_Curve       .Initialize( ref quad.color_left_top_, random, res.Color_VertexLeftTop_Value(), res.Color_VertexLeftTop_Range(), quad.alpha_);
													  break;
											default                                     : MathUtil.ML_ASSERT(false);
													  break;
										}
										
										quad.color_right_top_.value_   .set( quad.color_left_top_.value_ );
										quad.color_left_bottom_.value_ .set( quad.color_left_top_.value_ );
										quad.color_right_bottom_.value_.set( quad.color_left_top_.value_ );
									}else{
										// Non-flat: each corner is initialized from its own
										// resource value and range, in left-top, right-top,
										// left-bottom, right-bottom order, all using the same
										// random source.
										switch(res.Color_Basic_ColorType()) {
											case ColorTypeConst.ColorTypeConst_Constant : policy.Implementations.Color_Constant    .Initialize( ref quad.color_left_top_   , random, res.Color_VertexLeftTop_Value()   , res.Color_VertexLeftTop_Range()   , res.Color_VertexLeftTop_RandomChannelSync()	 , quad.alpha_);
														  policy.Implementations.Color_Constant    .Initialize( ref quad.color_right_top_  , random, res.Color_VertexRightTop_Value()  , res.Color_VertexRightTop_Range()  , res.Color_VertexRightTop_RandomChannelSync()	 , quad.alpha_);
														  policy.Implementations.Color_Constant    .Initialize( ref quad.color_left_bottom_, random, res.Color_VertexLeftBottom_Value(), res.Color_VertexLeftBottom_Range(), res.Color_VertexLeftBottom_RandomChannelSync() , quad.alpha_);
														  policy.Implementations.Color_Constant    .Initialize( ref quad.color_right_bottom_, random, res.Color_VertexRightBottom_Value(), res.Color_VertexRightBottom_Range(), res.Color_VertexRightBottom_RandomChannelSync() , quad.alpha_);
														  break;
											case ColorTypeConst.ColorTypeConst_Curve    : policy.Implementations.Color_Curve       .Initialize( ref quad.color_left_top_   , random, res.Color_VertexLeftTop_Value()   , res.Color_VertexLeftTop_Range() , quad.alpha_);
														  policy.Implementations.Color_Curve       .Initialize( ref quad.color_right_top_  , random, res.Color_VertexRightTop_Value()  , res.Color_VertexRightTop_Range(), quad.alpha_);
														  policy.Implementations.Color_Curve       .Initialize( ref quad.color_left_bottom_, random, res.Color_VertexLeftBottom_Value(), res.Color_VertexLeftBottom_Range() , quad.alpha_);
														  policy.Implementations.Color_Curve       .Initialize( ref quad.color_right_bottom_, random, res.Color_VertexRightBottom_Value(), res.Color_VertexRightBottom_Range() , quad.alpha_);
														  break;
											default                                     : MathUtil.ML_ASSERT(false);
													  break;
										}
									}
									// Slot 0 is created on first use and reused when the same
									// primitive is initialized again; its animation type picks the
									// policy, with Crop and Pattern also taking the random-crop
									// flag and animation speed.
									if(texture_reference_count >= 1) {
										if(quad.texture_[0] == null) {
											quad.texture_[0] = new Primitives.TextureParam();
										}
										switch(res.Texture_Layer1_TextureAnimationType()) {
											case TextureAnimationTypeConst.TextureAnimationTypeConst_Nothing  : policy.Implementations.Texture_Nothing  .Initialize( ref quad.texture_[0], random );
												  break;
											case TextureAnimationTypeConst.TextureAnimationTypeConst_Crop     : policy.Implementations.Texture_Crop     .Initialize( ref quad.texture_[0], random,
																												res.Texture_Layer1_CropRandom(),
																												res.Texture_Layer1_AnimationSpeed(),
																												res.Texture_Layer1_TextureCropAnimationType()
																											  );
												  break;
											case TextureAnimationTypeConst.TextureAnimationTypeConst_Scroll   : policy.Implementations.Texture_Scroll   .Initialize( ref quad.texture_[0], random );
												  break;
											case TextureAnimationTypeConst.TextureAnimationTypeConst_Pattern  : policy.Implementations.Texture_Pattern  .Initialize( ref quad.texture_[0], random, 
																												res.Texture_Layer1_CropRandom(),
																												res.Texture_Layer1_AnimationSpeed(),
																												res.Texture_Layer1_Pattern()
																											  );
												  break;
											case TextureAnimationTypeConst.TextureAnimationTypeConst_Transform: policy.Implementations.Texture_Transform.Initialize( ref quad.texture_[0], random );
												  break;
											default                                                           : MathUtil.ML_ASSERT(false);
												  break;
										}
									}
									// Layer 2 mirrors layer 1, using slot 1 and the Layer2
									// resource settings.
									if(texture_reference_count >= 2) {
										if(quad.texture_[1] == null) {
											quad.texture_[1] = new Primitives.TextureParam();
										}
										switch(res.Texture_Layer2_TextureAnimationType()) {
											case TextureAnimationTypeConst.TextureAnimationTypeConst_Nothing  : policy.Implementations.Texture_Nothing  .Initialize( ref quad.texture_[1], random );
												  break;
											case TextureAnimationTypeConst.TextureAnimationTypeConst_Crop     : policy.Implementations.Texture_Crop     .Initialize( ref quad.texture_[1], random,
																												res.Texture_Layer2_CropRandom(),
																												res.Texture_Layer2_AnimationSpeed(),
																												res.Texture_Layer2_TextureCropAnimationType()
																											  );
												  break;
											case TextureAnimationTypeConst.TextureAnimationTypeConst_Scroll   : policy.Implementations.Texture_Scroll   .Initialize( ref quad.texture_[1], random );
												  break;
											case TextureAnimationTypeConst.TextureAnimationTypeConst_Pattern  : policy.Implementations.Texture_Pattern  .Initialize( ref quad.texture_[1], random, 
																												res.Texture_Layer2_CropRandom(),
																												res.Texture_Layer2_AnimationSpeed(),
																												res.Texture_Layer2_Pattern()
																											  );
												  break;
											case TextureAnimationTypeConst.TextureAnimationTypeConst_Transform: policy.Implementations.Texture_Transform.Initialize( ref quad.texture_[1], random );
												  break;
											default                                                           : MathUtil.ML_ASSERT(false);
												  break;
										}
									}
									// Deformation: Constant uses a single size value, Curve takes
									// only the random source, and Vertex takes a value and range
									// for each of the four corners.
									switch(res.Deformation_Basic_TransformType()) {
										case TransformTypeConst.TransformTypeConst_Constant: policy.Implementations.Transform_Constant.Initialize( ref quad.transform_, random, res.Deformation_Size_Value() );
											 break;
										case TransformTypeConst.TransformTypeConst_Curve   : policy.Implementations.Transform_Curve   .Initialize( ref quad.transform_, random );
											 break;
										case TransformTypeConst.TransformTypeConst_Vertex  : policy.Implementations.Transform_Vertex  .Initialize( ref quad.transform_, random,
																												res.Deformation_VertexLeftTop_Value(), res.Deformation_VertexLeftTop_Range(),
																												res.Deformation_VertexRightTop_Value(), res.Deformation_VertexRightTop_Range(),
																												res.Deformation_VertexLeftBottom_Value(), res.Deformation_VertexLeftBottom_Range(),
																												res.Deformation_VertexRightBottom_Value(),  res.Deformation_VertexRightBottom_Range()
																											 );
											 break;
										default                            : MathUtil.ML_ASSERT(false);
											 break;
									}
									// Position history and field info are reset last, so a reused
									// primitive does not carry a movement direction or field state
									// over from its previous life.
									quad.previous_position_.set_unit();
									quad.directional_.set_unit();
									quad.field_info_.Reset();
								}
							}
							
							/// ドライバーマトリックスの設定
							static public void SetDriveMatrix( List<Primitives.Packet> packet_array, List<Primitives.QuadPrimitives.Primitive> prim, int active_node_count, List<int> active_node_index_array, Resources.Quad res, List<Primitives.ParentParam> parent_param )
							{
								// These static asserts pin the enum layout: each influence enum
								// has Off at 0 and a MAX of 3, and its Off value (and, for scale
								// and translate, On) equals the matching Mode enum value, so the
								// two enums line up by integer value.
								MathUtil.ML_STATIC_ASSERT( ScaleParentNodeInfluenceTypeConst.ScaleParentNodeInfluenceTypeConst_Off == 0 );
								MathUtil.ML_STATIC_ASSERT( (int)ScaleParentNodeInfluenceTypeConst.ScaleParentNodeInfluenceTypeConst_MAX == 3 );
								MathUtil.ML_STATIC_ASSERT( (int)ScaleParentNodeInfluenceTypeConst.ScaleParentNodeInfluenceTypeConst_Off   == (int)ScaleModeTypeConst.ScaleModeTypeConst_Off );
								MathUtil.ML_STATIC_ASSERT( (int)ScaleParentNodeInfluenceTypeConst.ScaleParentNodeInfluenceTypeConst_On    == (int)ScaleModeTypeConst.ScaleModeTypeConst_On  );

								MathUtil.ML_STATIC_ASSERT( TranslateParentNodeInfluenceTypeConst.TranslateParentNodeInfluenceTypeConst_Off == 0 );
								MathUtil.ML_STATIC_ASSERT( (int)TranslateParentNodeInfluenceTypeConst.TranslateParentNodeInfluenceTypeConst_MAX == 3 );
								MathUtil.ML_STATIC_ASSERT( (int)TranslateParentNodeInfluenceTypeConst.TranslateParentNodeInfluenceTypeConst_Off == (int)TranslateModeTypeConst.TranslateModeTypeConst_Off );
								MathUtil.ML_STATIC_ASSERT( (int)TranslateParentNodeInfluenceTypeConst.TranslateParentNodeInfluenceTypeConst_On  == (int)TranslateModeTypeConst.TranslateModeTypeConst_On  );

								MathUtil.ML_STATIC_ASSERT( RotateParentNodeInfluenceTypeConst.RotateParentNodeInfluenceTypeConst_Off == 0 );
								MathUtil.ML_STATIC_ASSERT( (int)RotateParentNodeInfluenceTypeConst.RotateParentNodeInfluenceTypeConst_MAX == 3 );
								MathUtil.ML_STATIC_ASSERT( (int)RotateParentNodeInfluenceTypeConst.RotateParentNodeInfluenceTypeConst_Off == (int)RotateModeTypeConst.RotateModeTypeConst_Off );

								// Influence modes are read once, since they come from the resource
								// and apply equally to every primitive processed here.
								TranslateParentNodeInfluenceTypeConst translate_parent_node_influence_type_= res.Basic_ParentNodeInfluence_TranslateParentNodeInfluenceType();
								RotateParentNodeInfluenceTypeConst    rotate_parent_node_influence_type_   = res.Basic_ParentNodeInfluence_RotateParentNodeInfluenceType();
								ScaleParentNodeInfluenceTypeConst     scale_parent_node_influence_type_    = res.Basic_ParentNodeInfluence_ScaleParentNodeInfluenceType();
								
								// Only the first active_node_count entries of
								// active_node_index_array are used; each entry indexes prim,
								// packet_array and parent_param together, so the three lists must
								// stay aligned. With indices {4, 7}, primitive 4 is paired with
								// packet 4 and parent entry 4, then 7 with 7 and 7.
								for( int i = 0; i < active_node_count; ++i ) {
									int prim_index = active_node_index_array[i];
									Primitives.QuadPrimitives.Primitive quad = prim[prim_index];
									Primitives.Packet packet = packet_array[prim_index];
									Primitives.ParentParam parent = parent_param[prim_index];
									
									// The scratch objects are reused for every primitive, so they
									// are reset before each one.
									scratchMatrix.set_unit();
									scratchVector0.set_unit();
									
									// The parent node must be set in ParentParam; its hierarchy
									// matrix and row lengths are the live parent transform used by
									// the On modes.
									MathUtil.matrix44 m = scratchMatrix, parent_m = parent.Base().HierarchyMatrix();
									MathUtil.vector3d v = scratchVector0, parent_v = parent.Base().HierarchyMatrixRowLength();
									
									// Rotate step fills m: Off starts from set_unit, On copies the
									// live parent matrix, and OnGenerateTime switches m to the
									// packet's generate-time matrix and loads the primitive's
									// generate-time parent matrix into it; the later scale and
									// translate steps then work on that m.
									switch(rotate_parent_node_influence_type_) {
										case RotateParentNodeInfluenceTypeConst.RotateParentNodeInfluenceTypeConst_Off          : m.set_unit();
																                                                                  break;
										case RotateParentNodeInfluenceTypeConst.RotateParentNodeInfluenceTypeConst_On           : m.set(parent_m);
																                                                                  break;
										case RotateParentNodeInfluenceTypeConst.RotateParentNodeInfluenceTypeConst_OnGenerateTime: m = packet.generate_time_hierarchy_parent_matrix_;
																                                                                  m.set(quad.GetGenerateTimeParentMatrix());
																                                                                  break;
										default                                                                                   : MathUtil.ML_ASSERT(false);
																                                                                  break;
									}

									// Scale step sets the row lengths of m and the scale v handed
									// to the primitive. Off: if parent_v.is_unit() holds,
									// set_scale(1,1,1), otherwise the x, y and z rows each go
									// through normalize_row; v then becomes (1,1,1,1). On: with
									// parent_v (2,3,1), the x, y and z rows receive 2, 3 and 1,
									// and v becomes parent_v.
									switch(scale_parent_node_influence_type_) {
										case ScaleParentNodeInfluenceTypeConst.ScaleParentNodeInfluenceTypeConst_Off:
											if(parent_v.is_unit() == true) {
												m.set_scale(1, 1, 1);
											}else{
												m.normalize_row(ref v, MathUtil.matrix44.row.x);
												m.normalize_row(ref v, MathUtil.matrix44.row.y);
												m.normalize_row(ref v, MathUtil.matrix44.row.z);
											}
											v.set(1, 1, 1, 1);
											break;
										case ScaleParentNodeInfluenceTypeConst.ScaleParentNodeInfluenceTypeConst_On:
											m.set_row_length(ref v, MathUtil.matrix44.row.x, parent_v.X);
											m.set_row_length(ref v, MathUtil.matrix44.row.y, parent_v.Y);
											m.set_row_length(ref v, MathUtil.matrix44.row.z, parent_v.Z);
											v = parent_v;
											break;
										// OnGenerateTime uses the primitive's generate-time scale
										// instead, with v switched to the packet's generate-time
										// row-length vector and then loaded with that scale.
										case ScaleParentNodeInfluenceTypeConst.ScaleParentNodeInfluenceTypeConst_OnGenerateTime:
											v = packet.generate_time_hierarchy_parent_matrix_row_length_;
											MathUtil.vector3d generate_time_parent_v = quad.GetGenerateTimeParentScale();
											m.set_row_length(ref v, MathUtil.matrix44.row.x, generate_time_parent_v.X);
											m.set_row_length(ref v, MathUtil.matrix44.row.y, generate_time_parent_v.Y);
											m.set_row_length(ref v, MathUtil.matrix44.row.z, generate_time_parent_v.Z);
											v.set(generate_time_parent_v);
											break;
										default:
											MathUtil.ML_ASSERT(false);
											break;
									}
									
									// Translate step: On copies the live parent matrix's
									// translation into m, and OnGenerateTime copies the
									// translation of the primitive's generate-time parent matrix;
									// both pass through scratchVector1.
									switch(translate_parent_node_influence_type_) {
										case TranslateParentNodeInfluenceTypeConst.TranslateParentNodeInfluenceTypeConst_On          :parent_m.translate(ref scratchVector1);
											m.set_translate(scratchVector1);
											break;
										case TranslateParentNodeInfluenceTypeConst.TranslateParentNodeInfluenceTypeConst_OnGenerateTime:
											quad.GetGenerateTimeParentMatrix().translate(ref scratchVector1);
											m.set_translate(scratchVector1);
											break;
										default                                                                                        : MathUtil.ML_ASSERT(false);
											break;
									}

									// The Copy setters write the results into the primitive's own
									// matrix and vector through set rather than storing m or v,
									// which may be the scratch objects reset for the next
									// primitive or the parent node's own row-length vector.
									quad.SetParentMatrixCopy(m);
									quad.SetParentScaleCopy(v);
								}
							}

						}//class PrimitiveManipulator
				}//quad
		}//prim	
	}
}
