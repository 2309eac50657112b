/*
 * Reads effect node records out of a byte array and exposes their values as public fields with
 * matching getter methods, for two emitter kinds and one goal field kind. Each Mapping method
 * walks the stream in a fixed order, passing one shared position by reference. Every inner Mapping
 * call reads one field and leaves the position after it. When the last field is read,
 * AlignFilePosition adjusts the position against the node's start position, and then ChildMapping
 * continues from that point. The order of calls is the byte layout, so reordering, adding or
 * dropping one call moves every later read.
 */
namespace Fenvarex;
public partial class EffectSystem
{
    public partial class fileformat
    {
        public partial class BinaryFormat
        {
			public partial class EffectEmitter_MassParticle : EffectSystem.fileformat.BinaryFormat.Base
			{
					/// <summary>
					/// Fills this emitter's fields from stream, starting at position. position is
					/// shared by reference through every call below, and on return it lies past
					/// this node's own fields and past whatever ChildMapping consumed, so the
					/// caller resumes from there. start_position is used only by the alignment step
					/// at the end. header is passed unchanged to every read, so any format choice
					/// it drives applies to all fields alike.
					/// </summary>
					public void Mapping (ref int position, byte[] stream, EffectSystem.fileformat.BinaryFormat.Header header, int start_position)
					{
						// Each call uses the Mapping overload that fits the field's type, and the
						// field's declared type decides how many bytes are taken. Changing a
						// field's type therefore changes the layout even if the call stays where
						// it is.
						Mapping(ref position, stream, ref Basic_Meta_Name_, header);
						Mapping(ref position, stream, ref Basic_Meta_NodeColor_, header);
						// This boolean uses the plain call form, without the trailing 1 that the
						// two GenerateShape booleans below receive, so it is read the same way as
						// the other plain fields.
						Mapping(ref position, stream, ref Basic_Meta_Display_, header);
						Mapping(ref position, stream, ref Basic_Meta_NodeType_, header);
						Mapping(ref position, stream, ref Basic_Meta_OptimizeBit_, header);
						Mapping(ref position, stream, ref Basic_Basic_EmitterType_, header);
						Mapping(ref position, stream, ref Basic_Basic_ActiveStart_, header);
						Mapping(ref position, stream, ref Basic_Basic_ActiveStartRange_, header);
						Mapping(ref position, stream, ref Basic_Basic_Life_, header);
						Mapping(ref position, stream, ref Basic_Basic_LifeRange_, header);
						Mapping(ref position, stream, ref Basic_Basic_SortPriority_, header);
						Mapping(ref position, stream, ref Basic_Basic_UserData_, header);
						// Only two parent-influence settings, matrix and alpha, are read in this
						// record, followed by the two rate floats.
						Mapping(ref position, stream, ref Basic_ParentNodeInfluence_MatrixParentNodeInfluenceType_, header);
						Mapping(ref position, stream, ref Basic_ParentNodeInfluence_AlphaParentNodeInfluenceType_, header);
						Mapping(ref position, stream, ref Basic_ParentNodeInfluence_ParentAlphaRate_, header);
						Mapping(ref position, stream, ref Basic_ParentNodeInfluence_ParentColorRate_, header);
						// Random seed settings come before the constant generation count, time and
						// repeat flag, and all are read in that order.
						Mapping(ref position, stream, ref Generate_Basic_RandomSeedType_, header);
						Mapping(ref position, stream, ref Generate_Basic_RandomSeed_, header);
						Mapping(ref position, stream, ref Generate_Constant_GenerateCount_, header);
						Mapping(ref position, stream, ref Generate_Constant_GenerateTime_, header);
						Mapping(ref position, stream, ref Generate_Constant_EndlessRepeat_, header);
						Mapping(ref position, stream, ref GenerateShape_Basic_GenerateShapeType_, header);
						// Display and Normal are the only fields in this method read with the
						// extra argument 1, and they form a pair that is followed directly by a
						// fixed skip.
						Mapping(ref position, stream, ref GenerateShape_Basic_Display_, header, 1);
						// After Normal, position += 2 steps over two bytes that no field receives,
						// so ModelRelativePath begins after them. If the pair above changes, this
						// skip has to be changed to match the stream, or every later field is read
						// from the wrong offset.
						Mapping(ref position, stream, ref GenerateShape_Basic_Normal_, header, 1); position += 2;
						// Both model strings are read back to back right after the skipped bytes,
						// and the string overload decides how far each read moves the position.
						Mapping(ref position, stream, ref GenerateShape_Basic_ModelRelativePath_, header);
						Mapping(ref position, stream, ref GenerateShape_Basic_ModelName_, header);
						Mapping(ref position, stream, ref GenerateShape_Area_Inside_, header);
						Mapping(ref position, stream, ref GenerateShape_Area_Outside_, header);
						Mapping(ref position, stream, ref GenerateShape_Area_Scale_, header);
						Mapping(ref position, stream, ref GenerateShape_HorizontalArea_StartAngle_, header);
						Mapping(ref position, stream, ref GenerateShape_HorizontalArea_EndAngle_, header);
						Mapping(ref position, stream, ref GenerateShape_VerticalArea_StartAngle_, header);
						Mapping(ref position, stream, ref GenerateShape_VerticalArea_EndAngle_, header);
						// Movement values are read as Value initial and range, then Speed initial
						// and range, then gravity, deceleration and three noise settings, in that
						// order.
						Mapping(ref position, stream, ref Translate_Value_Initial_, header);
						Mapping(ref position, stream, ref Translate_Value_Range_, header);
						Mapping(ref position, stream, ref Translate_Speed_Initial_, header);
						Mapping(ref position, stream, ref Translate_Speed_Range_, header);
						Mapping(ref position, stream, ref Translate_Gravity_Value_, header);
						Mapping(ref position, stream, ref Translate_Deceleration_Value_, header);
						Mapping(ref position, stream, ref Translate_Noise_StartRate_, header);
						Mapping(ref position, stream, ref Translate_Noise_Scale_, header);
						Mapping(ref position, stream, ref Translate_Noise_Frequency_, header);
						// Only the X components of the scale initial value and range are read
						// here.
						Mapping(ref position, stream, ref Scale_Value_InitialX_, header);
						Mapping(ref position, stream, ref Scale_Value_RangeX_, header);
						// Color value, range and the channel-sync flag are read in sequence, ahead
						// of the blend group.
						Mapping(ref position, stream, ref Color_Center_Value_, header);
						Mapping(ref position, stream, ref Color_Center_Range_, header);
						Mapping(ref position, stream, ref Color_Center_RandomChannelSync_, header);
						// The blend group ends with the alpha-test flag, its type and the
						// reference value, in that order.
						Mapping(ref position, stream, ref Blend_Basic_BlendType_, header);
						Mapping(ref position, stream, ref Blend_Basic_BlendAlphaType_, header);
						Mapping(ref position, stream, ref Blend_Basic_Alpha_, header);
						Mapping(ref position, stream, ref Blend_Basic_Curve_, header);
						Mapping(ref position, stream, ref Blend_Basic_AlphaTest_, header);
						Mapping(ref position, stream, ref Blend_Basic_AlphaTestType_, header);
						Mapping(ref position, stream, ref Blend_Basic_AlphaRef_, header);
						Mapping(ref position, stream, ref Material_DrawControl_DepthWrite_, header);
						Mapping(ref position, stream, ref Material_DrawControl_DepthTestType_, header);
						Mapping(ref position, stream, ref Material_DrawControl_FogEffect_, header);
						// Texture settings for the first layer: two path strings, then the
						// address, filter and animation settings, ending with Pattern.
						Mapping(ref position, stream, ref Texture_Layer1_PictureRelativePath_, header);
						Mapping(ref position, stream, ref Texture_Layer1_PictureName_, header);
						Mapping(ref position, stream, ref Texture_Layer1_TextureAddressType_, header);
						Mapping(ref position, stream, ref Texture_Layer1_TextureFilterType_, header);
						Mapping(ref position, stream, ref Texture_Layer1_TextureAnimationType_, header);
						Mapping(ref position, stream, ref Texture_Layer1_AnimationSpeed_, header);
						Mapping(ref position, stream, ref Texture_Layer1_TextureCropAnimationType_, header);
						Mapping(ref position, stream, ref Texture_Layer1_Pattern_, header);
						// The Goal_ group follows the same sequence as EffectField_Goal's Field_
						// group, made up of shape type, model strings, area, angles and term. It
						// has no Slope between Outside and Scale, and it stops at
						// Goal_Position_Initial with no position type or curve.
						Mapping(ref position, stream, ref Goal_Basic_FieldGoalShapeType_, header);
						Mapping(ref position, stream, ref Goal_Basic_ModelRelativePath_, header);
						Mapping(ref position, stream, ref Goal_Basic_ModelName_, header);
						Mapping(ref position, stream, ref Goal_Area_Inside_, header);
						Mapping(ref position, stream, ref Goal_Area_Outside_, header);
						Mapping(ref position, stream, ref Goal_Area_Scale_, header);
						Mapping(ref position, stream, ref Goal_HorizontalArea_StartAngle_, header);
						Mapping(ref position, stream, ref Goal_HorizontalArea_EndAngle_, header);
						Mapping(ref position, stream, ref Goal_VerticalArea_StartAngle_, header);
						Mapping(ref position, stream, ref Goal_VerticalArea_EndAngle_, header);
						Mapping(ref position, stream, ref Goal_Term_Start_, header);
						Mapping(ref position, stream, ref Goal_Term_End_, header);
						// This is the last field of the record, so the alignment below is measured
						// from the position just after it.
						Mapping(ref position, stream, ref Goal_Position_Initial_, header);

						// This has to run after the final field and before ChildMapping. Children
						// are read from whatever position it leaves, so moving it would shift
						// where every child begins.
						AlignFilePosition( ref position, start_position);
						// Child nodes are read from the same stream with the same header and
						// shared position. When this returns, position is past all of them.
						ChildMapping(ref position, stream, header);
					}

			}
			/// <summary>
			/// Goal field node. Its Mapping reads all 24 fields in exactly the order they are
			/// declared below, and each getter returns one of those fields. The getters and the
			/// public fields both read the same storage.
			/// </summary>
			public class EffectField_Goal : EffectSystem.fileformat.BinaryFormat.Base
			{
				/// <summary>
				/// Each getter returns its field as stored, with no checks or conversion. Code that
				/// assigns the public field directly changes what the getter returns.
				/// </summary>
				public string Basic_Meta_Name() { return Basic_Meta_Name_; }
				public MathUtil.color_rgba Basic_Meta_NodeColor() { return Basic_Meta_NodeColor_; }
				public bool Basic_Meta_Display() { return Basic_Meta_Display_; }
				/// <summary>
				/// Enable is declared only in this class. It is read together with Display using
				/// the one-argument form and the two-byte skip.
				/// </summary>
				public bool Basic_Meta_Enable() { return Basic_Meta_Enable_; }
				public EffectSystem.NodeTypeConst Basic_Meta_NodeType() { return Basic_Meta_NodeType_; }
				public int Basic_Meta_OptimizeBit() { return Basic_Meta_OptimizeBit_; }
				/// <summary>
				/// FieldType and AreaDisplay are read between OptimizeBit and the Field_ shape
				/// group.
				/// </summary>
				public EffectSystem.FieldTypeConst Basic_Basic_FieldType() { return Basic_Basic_FieldType_; }
				public bool Basic_Basic_AreaDisplay() { return Basic_Basic_AreaDisplay_; }
				/// <summary>
				/// Shape type and the two model strings open the Field_ group, in the same order as
				/// MassParticle's Goal_ group.
				/// </summary>
				public EffectSystem.FieldGoalShapeTypeConst Field_Basic_FieldGoalShapeType() { return Field_Basic_FieldGoalShapeType_; }
				public string Field_Basic_ModelRelativePath() { return Field_Basic_ModelRelativePath_; }
				public string Field_Basic_ModelName() { return Field_Basic_ModelName_; }
				public float Field_Area_Inside() { return Field_Area_Inside_; }
				public MathUtil.vector3d Field_Area_Outside() { return Field_Area_Outside_; }
				/// <summary>
				/// Slope sits between Outside and Scale in both the getters and the read order. The
				/// matching Goal_ group in MassParticle has no such field.
				/// </summary>
				public MathUtil.vector3d Field_Area_Slope() { return Field_Area_Slope_; }
				public MathUtil.vector3d Field_Area_Scale() { return Field_Area_Scale_; }
				public float Field_HorizontalArea_StartAngle() { return Field_HorizontalArea_StartAngle_; }
				public float Field_HorizontalArea_EndAngle() { return Field_HorizontalArea_EndAngle_; }
				public float Field_VerticalArea_StartAngle() { return Field_VerticalArea_StartAngle_; }
				public float Field_VerticalArea_EndAngle() { return Field_VerticalArea_EndAngle_; }
				/// <summary>
				/// Term start and end are plain floats read right after the four angle values.
				/// </summary>
				public float Field_Term_Start() { return Field_Term_Start_; }
				public float Field_Term_End() { return Field_Term_End_; }
				/// <summary>
				/// The position type, initial vector and curve close the record and are read in
				/// this order.
				/// </summary>
				public EffectSystem.FieldPosTypeConst Field_Position_FieldPosType() { return Field_Position_FieldPosType_; }
				public MathUtil.vector3d Field_Position_Initial() { return Field_Position_Initial_; }
				public EffectSystem.embedded.CurveVector3 Field_Position_Curve() { return Field_Position_Curve_; }
				
				/// <summary>
				/// The field declarations follow the same order as the Mapping calls below. Until
				/// Mapping runs, the string fields are null, the numeric fields are zero and the
				/// bools are false, and the getters return those defaults.
				/// </summary>
				public string Basic_Meta_Name_;public MathUtil.color_rgba Basic_Meta_NodeColor_;public bool Basic_Meta_Display_;public bool Basic_Meta_Enable_;public EffectSystem.NodeTypeConst Basic_Meta_NodeType_;public int Basic_Meta_OptimizeBit_;public EffectSystem.FieldTypeConst Basic_Basic_FieldType_;public bool Basic_Basic_AreaDisplay_;public EffectSystem.FieldGoalShapeTypeConst Field_Basic_FieldGoalShapeType_;public string Field_Basic_ModelRelativePath_;public string Field_Basic_ModelName_;public float Field_Area_Inside_;public MathUtil.vector3d Field_Area_Outside_;public MathUtil.vector3d Field_Area_Slope_;public MathUtil.vector3d Field_Area_Scale_;public float Field_HorizontalArea_StartAngle_;public float Field_HorizontalArea_EndAngle_;public float Field_VerticalArea_StartAngle_;public float Field_VerticalArea_EndAngle_;public float Field_Term_Start_;public float Field_Term_End_;public EffectSystem.FieldPosTypeConst Field_Position_FieldPosType_;public MathUtil.vector3d Field_Position_Initial_;public EffectSystem.embedded.CurveVector3 Field_Position_Curve_;
					/// <summary>
					/// Reads this goal node from stream at position, then aligns using
					/// start_position and reads the children. The position ends past the children,
					/// the same contract as the MassParticle Mapping.
					/// </summary>
					public void Mapping (ref int position, byte[] stream, EffectSystem.fileformat.BinaryFormat.Header header, int start_position)
					{
						Mapping(ref position, stream, ref Basic_Meta_Name_, header);
						Mapping(ref position, stream, ref Basic_Meta_NodeColor_, header);
						// Display and Enable are the paired booleans here, and they get the
						// trailing 1 that no other call in this method receives.
						Mapping(ref position, stream, ref Basic_Meta_Display_, header, 1);
						// After Enable, position += 2 skips two bytes that no field receives, so
						// NodeType starts after them. The skip belongs with this boolean pair and
						// must change with it.
						Mapping(ref position, stream, ref Basic_Meta_Enable_, header, 1); position += 2;
						// NodeType and OptimizeBit are read in the plain form, immediately after
						// the skipped bytes.
						Mapping(ref position, stream, ref Basic_Meta_NodeType_, header);
						Mapping(ref position, stream, ref Basic_Meta_OptimizeBit_, header);
						Mapping(ref position, stream, ref Basic_Basic_FieldType_, header);
						// AreaDisplay is a bool but uses the plain call form, with no trailing 1
						// and no skip, so it is read like the neighbouring enum and string fields.
						Mapping(ref position, stream, ref Basic_Basic_AreaDisplay_, header);
						Mapping(ref position, stream, ref Field_Basic_FieldGoalShapeType_, header);
						Mapping(ref position, stream, ref Field_Basic_ModelRelativePath_, header);
						Mapping(ref position, stream, ref Field_Basic_ModelName_, header);
						Mapping(ref position, stream, ref Field_Area_Inside_, header);
						Mapping(ref position, stream, ref Field_Area_Outside_, header);
						// Slope is read between Outside and Scale. Removing it would shift Scale,
						// the angles, the term and the position fields.
						Mapping(ref position, stream, ref Field_Area_Slope_, header);
						Mapping(ref position, stream, ref Field_Area_Scale_, header);
						Mapping(ref position, stream, ref Field_HorizontalArea_StartAngle_, header);
						Mapping(ref position, stream, ref Field_HorizontalArea_EndAngle_, header);
						Mapping(ref position, stream, ref Field_VerticalArea_StartAngle_, header);
						Mapping(ref position, stream, ref Field_VerticalArea_EndAngle_, header);
						Mapping(ref position, stream, ref Field_Term_Start_, header);
						Mapping(ref position, stream, ref Field_Term_End_, header);
						// The position type is read before the initial vector and the curve, the
						// same order the fields are declared in.
						Mapping(ref position, stream, ref Field_Position_FieldPosType_, header);
						Mapping(ref position, stream, ref Field_Position_Initial_, header);
						// The curve is the final field. How far it moves the position is decided
						// by its overload, and the alignment below starts from wherever that read
						// ends.
						Mapping(ref position, stream, ref Field_Position_Curve_, header);

						// This runs after the curve and before ChildMapping, so children begin at
						// the position it produces rather than at the raw end of the curve.
						AlignFilePosition( ref position, start_position);
						// Children share the stream, header and position. The caller continues
						// after the last child.
						ChildMapping(ref position, stream, header);
					}

			}
			public partial class EffectEmitter_SimpleParticle : EffectSystem.fileformat.BinaryFormat.Base
			{
				/// <summary>
				/// Getters for the simple particle emitter, each returning its public field
				/// unchanged. Nothing among these members assigns the fields.
				/// </summary>
				public string Basic_Meta_Name() { return Basic_Meta_Name_; }
				public MathUtil.color_rgba Basic_Meta_NodeColor() { return Basic_Meta_NodeColor_; }
				public bool Basic_Meta_Display() { return Basic_Meta_Display_; }
				public EffectSystem.NodeTypeConst Basic_Meta_NodeType() { return Basic_Meta_NodeType_; }
				public int Basic_Meta_OptimizeBit() { return Basic_Meta_OptimizeBit_; }
				/// <summary>
				/// Emitter type, then start and life values, each given as an int together with an
				/// int range.
				/// </summary>
				public EffectSystem.EmitterTypeConst Basic_Basic_EmitterType() { return Basic_Basic_EmitterType_; }
				public int Basic_Basic_ActiveStart() { return Basic_Basic_ActiveStart_; }
				public int Basic_Basic_ActiveStartRange() { return Basic_Basic_ActiveStartRange_; }
				public int Basic_Basic_Life() { return Basic_Basic_Life_; }
				public int Basic_Basic_LifeRange() { return Basic_Basic_LifeRange_; }
				public float Basic_Basic_SortPriority() { return Basic_Basic_SortPriority_; }
				/// <summary>
				/// ZSort appears in this class but is not among the fields that MassParticle's
				/// Mapping reads.
				/// </summary>
				public bool Basic_Basic_ZSort() { return Basic_Basic_ZSort_; }
				public EffectSystem.embedded.UserData Basic_Basic_UserData() { return Basic_Basic_UserData_; }
				/// <summary>
				/// Four parent-influence types are kept here, for translate, rotate, scale and
				/// alpha. MassParticle's Mapping instead reads a matrix type and an alpha type.
				/// </summary>
				public EffectSystem.TranslateParentNodeInfluenceTypeConst Basic_ParentNodeInfluence_TranslateParentNodeInfluenceType() { return Basic_ParentNodeInfluence_TranslateParentNodeInfluenceType_; }
				public EffectSystem.RotateParentNodeInfluenceTypeConst Basic_ParentNodeInfluence_RotateParentNodeInfluenceType() { return Basic_ParentNodeInfluence_RotateParentNodeInfluenceType_; }
				public EffectSystem.ScaleParentNodeInfluenceTypeConst Basic_ParentNodeInfluence_ScaleParentNodeInfluenceType() { return Basic_ParentNodeInfluence_ScaleParentNodeInfluenceType_; }
				public EffectSystem.AlphaParentNodeInfluenceTypeConst Basic_ParentNodeInfluence_AlphaParentNodeInfluenceType() { return Basic_ParentNodeInfluence_AlphaParentNodeInfluenceType_; }
				public float Basic_ParentNodeInfluence_ParentAlphaRate() { return Basic_ParentNodeInfluence_ParentAlphaRate_; }
				public float Basic_ParentNodeInfluence_ParentColorRate() { return Basic_ParentNodeInfluence_ParentColorRate_; }
				/// <summary>
				/// Both the Constant_ and Timing_ generation settings are stored side by side next
				/// to the generate type. Nothing in these members picks one group over the other.
				/// </summary>
				public EffectSystem.GenerateTypeConst Generate_Basic_GenerateType() { return Generate_Basic_GenerateType_; }
				public EffectSystem.RandomSeedTypeConst Generate_Basic_RandomSeedType() { return Generate_Basic_RandomSeedType_; }
				public int Generate_Basic_RandomSeed() { return Generate_Basic_RandomSeed_; }
				public int Generate_Constant_GenerateCount() { return Generate_Constant_GenerateCount_; }
				public int Generate_Constant_GenerateTime() { return Generate_Constant_GenerateTime_; }
				public bool Generate_Constant_EndlessRepeat() { return Generate_Constant_EndlessRepeat_; }
				public int Generate_Constant_RepeatTime() { return Generate_Constant_RepeatTime_; }
				public int Generate_Constant_Interval() { return Generate_Constant_Interval_; }
				public int Generate_Constant_IntervalRange() { return Generate_Constant_IntervalRange_; }
				public bool Generate_Timing_EndlessRepeat() { return Generate_Timing_EndlessRepeat_; }
				public int Generate_Timing_RepeatCount() { return Generate_Timing_RepeatCount_; }
				/// <summary>
				/// The timing curve is the only curve in the generate settings.
				/// </summary>
				public EffectSystem.embedded.CurveFloat Generate_Timing_Timing() { return Generate_Timing_Timing_; }
				/// <summary>
				/// Generate shape settings use the same members as MassParticle's GenerateShape_
				/// group, plus Slope between Outside and Scale.
				/// </summary>
				public EffectSystem.GenerateShapeTypeConst GenerateShape_Basic_GenerateShapeType() { return GenerateShape_Basic_GenerateShapeType_; }
				public bool GenerateShape_Basic_Display() { return GenerateShape_Basic_Display_; }
				public bool GenerateShape_Basic_Normal() { return GenerateShape_Basic_Normal_; }
				public string GenerateShape_Basic_ModelRelativePath() { return GenerateShape_Basic_ModelRelativePath_; }
				public string GenerateShape_Basic_ModelName() { return GenerateShape_Basic_ModelName_; }
				public float GenerateShape_Area_Inside() { return GenerateShape_Area_Inside_; }
				public MathUtil.vector3d GenerateShape_Area_Outside() { return GenerateShape_Area_Outside_; }
				public MathUtil.vector3d GenerateShape_Area_Slope() { return GenerateShape_Area_Slope_; }
				public MathUtil.vector3d GenerateShape_Area_Scale() { return GenerateShape_Area_Scale_; }
				public float GenerateShape_HorizontalArea_StartAngle() { return GenerateShape_HorizontalArea_StartAngle_; }
				public float GenerateShape_HorizontalArea_EndAngle() { return GenerateShape_HorizontalArea_EndAngle_; }
				public float GenerateShape_VerticalArea_StartAngle() { return GenerateShape_VerticalArea_StartAngle_; }
				public float GenerateShape_VerticalArea_EndAngle() { return GenerateShape_VerticalArea_EndAngle_; }
				/// <summary>
				/// Value and Speed each have an initial vector, a range and a curve. Acceleration
				/// has only an initial vector and a range, with no curve.
				/// </summary>
				public EffectSystem.TranslateTypeConst Translate_Basic_TranslateType() { return Translate_Basic_TranslateType_; }
				public MathUtil.vector3d Translate_Value_Initial() { return Translate_Value_Initial_; }
				public MathUtil.vector3d Translate_Value_Range() { return Translate_Value_Range_; }
				public EffectSystem.embedded.CurveVector3 Translate_Value_Curve() { return Translate_Value_Curve_; }
				public MathUtil.vector3d Translate_Speed_Initial() { return Translate_Speed_Initial_; }
				public MathUtil.vector3d Translate_Speed_Range() { return Translate_Speed_Range_; }
				public EffectSystem.embedded.CurveVector3 Translate_Speed_Curve() { return Translate_Speed_Curve_; }
				public MathUtil.vector3d Translate_Acceleration_Initial() { return Translate_Acceleration_Initial_; }
				public MathUtil.vector3d Translate_Acceleration_Range() { return Translate_Acceleration_Range_; }
				/// <summary>
				/// Scale is kept only as X components, each with an initial value and a range, and
				/// curves exist for Value and Speed only.
				/// </summary>
				public EffectSystem.ScaleTypeConst Scale_Basic_ScaleType() { return Scale_Basic_ScaleType_; }
				public float Scale_Value_InitialX() { return Scale_Value_InitialX_; }
				public float Scale_Value_RangeX() { return Scale_Value_RangeX_; }
				public EffectSystem.embedded.CurveFloat Scale_Value_CurveX() { return Scale_Value_CurveX_; }
				public float Scale_Speed_InitialX() { return Scale_Speed_InitialX_; }
				public float Scale_Speed_RangeX() { return Scale_Speed_RangeX_; }
				public EffectSystem.embedded.CurveFloat Scale_Speed_CurveX() { return Scale_Speed_CurveX_; }
				public float Scale_Acceleration_InitialX() { return Scale_Acceleration_InitialX_; }
				public float Scale_Acceleration_RangeX() { return Scale_Acceleration_RangeX_; }
				/// <summary>
				/// Color has a type, a center value and range, a channel-sync flag and a color
				/// curve.
				/// </summary>
				public EffectSystem.ColorTypeConst Color_Basic_ColorType() { return Color_Basic_ColorType_; }
				public MathUtil.color_rgba Color_Center_Value() { return Color_Center_Value_; }
				public MathUtil.color_rgba Color_Center_Range() { return Color_Center_Range_; }
				public bool Color_Center_RandomChannelSync() { return Color_Center_RandomChannelSync_; }
				public EffectSystem.embedded.CurveColor Color_Center_Curve() { return Color_Center_Curve_; }
				/// <summary>
				/// Blend here also carries Range, which MassParticle's Mapping does not read.
				/// </summary>
				public EffectSystem.BlendTypeConst Blend_Basic_BlendType() { return Blend_Basic_BlendType_; }
				public EffectSystem.BlendAlphaTypeConst Blend_Basic_BlendAlphaType() { return Blend_Basic_BlendAlphaType_; }
				public float Blend_Basic_Alpha() { return Blend_Basic_Alpha_; }
				public float Blend_Basic_Range() { return Blend_Basic_Range_; }
				public EffectSystem.embedded.CurveFloat Blend_Basic_Curve() { return Blend_Basic_Curve_; }
				public bool Blend_Basic_AlphaTest() { return Blend_Basic_AlphaTest_; }
				public EffectSystem.AlphaTestTypeConst Blend_Basic_AlphaTestType() { return Blend_Basic_AlphaTestType_; }
				public float Blend_Basic_AlphaRef() { return Blend_Basic_AlphaRef_; }
				/// <summary>
				/// Culling is stored with the depth and fog draw-control settings.
				/// </summary>
				public bool Material_DrawControl_Culling() { return Material_DrawControl_Culling_; }
				public bool Material_DrawControl_DepthWrite() { return Material_DrawControl_DepthWrite_; }
				public EffectSystem.DepthTestTypeConst Material_DrawControl_DepthTestType() { return Material_DrawControl_DepthTestType_; }
				public float Material_DrawControl_FogEffect() { return Material_DrawControl_FogEffect_; }
				/// <summary>
				/// For the first texture layer this class keeps the two path strings and the filter
				/// type only.
				/// </summary>
				public string Texture_Layer1_PictureRelativePath() { return Texture_Layer1_PictureRelativePath_; }
				public string Texture_Layer1_PictureName() { return Texture_Layer1_PictureName_; }
				public EffectSystem.TextureFilterTypeConst Texture_Layer1_TextureFilterType() { return Texture_Layer1_TextureFilterType_; }
				/// <summary>
				/// The soft-edge flag and its threshold are the last two settings.
				/// </summary>
				public bool Detail_Soft_EnableSoft() { return Detail_Soft_EnableSoft_; }
				public float Detail_Soft_Threshold() { return Detail_Soft_Threshold_; }
				
				/// <summary>
				/// These are public fields, declared in the same order as the getters above. Before
				/// anything assigns them they hold C# defaults: null strings, zero numbers and
				/// false bools.
				/// </summary>
				public string Basic_Meta_Name_;public MathUtil.color_rgba Basic_Meta_NodeColor_;public bool Basic_Meta_Display_;public EffectSystem.NodeTypeConst Basic_Meta_NodeType_;public int Basic_Meta_OptimizeBit_;public EffectSystem.EmitterTypeConst Basic_Basic_EmitterType_;public int Basic_Basic_ActiveStart_;public int Basic_Basic_ActiveStartRange_;public int Basic_Basic_Life_;public int Basic_Basic_LifeRange_;public float Basic_Basic_SortPriority_;public bool Basic_Basic_ZSort_;public EffectSystem.embedded.UserData Basic_Basic_UserData_;public EffectSystem.TranslateParentNodeInfluenceTypeConst Basic_ParentNodeInfluence_TranslateParentNodeInfluenceType_;public EffectSystem.RotateParentNodeInfluenceTypeConst Basic_ParentNodeInfluence_RotateParentNodeInfluenceType_;public EffectSystem.ScaleParentNodeInfluenceTypeConst Basic_ParentNodeInfluence_ScaleParentNodeInfluenceType_;public EffectSystem.AlphaParentNodeInfluenceTypeConst Basic_ParentNodeInfluence_AlphaParentNodeInfluenceType_;public float Basic_ParentNodeInfluence_ParentAlphaRate_;public float Basic_ParentNodeInfluence_ParentColorRate_;public EffectSystem.GenerateTypeConst Generate_Basic_GenerateType_;public EffectSystem.RandomSeedTypeConst Generate_Basic_RandomSeedType_;public int Generate_Basic_RandomSeed_;public int Generate_Constant_GenerateCount_;public int Generate_Constant_GenerateTime_;public bool Generate_Constant_EndlessRepeat_;public int Generate_Constant_RepeatTime_;public int Generate_Constant_Interval_;public int Generate_Constant_IntervalRange_;public bool Generate_Timing_EndlessRepeat_;public int Generate_Timing_RepeatCount_;public EffectSystem.embedded.CurveFloat Generate_Timing_Timing_;public EffectSystem.GenerateShapeTypeConst GenerateShape_Basic_GenerateShapeType_;public bool GenerateShape_Basic_Display_;public bool GenerateShape_Basic_Normal_;public string GenerateShape_Basic_ModelRelativePath_;public string GenerateShape_Basic_ModelName_;public float GenerateShape_Area_Inside_;public MathUtil.vector3d GenerateShape_Area_Outside_;public MathUtil.vector3d GenerateShape_Area_Slope_;public MathUtil.vector3d GenerateShape_Area_Scale_;public float GenerateShape_HorizontalArea_StartAngle_;public float GenerateShape_HorizontalArea_EndAngle_;public float GenerateShape_VerticalArea_StartAngle_;public float GenerateShape_VerticalArea_EndAngle_;public EffectSystem.TranslateTypeConst Translate_Basic_TranslateType_;public MathUtil.vector3d Translate_Value_Initial_;public MathUtil.vector3d Translate_Value_Range_;public EffectSystem.embedded.CurveVector3 Translate_Value_Curve_;public MathUtil.vector3d Translate_Speed_Initial_;public MathUtil.vector3d Translate_Speed_Range_;public EffectSystem.embedded.CurveVector3 Translate_Speed_Curve_;public MathUtil.vector3d Translate_Acceleration_Initial_;public MathUtil.vector3d Translate_Acceleration_Range_;public EffectSystem.ScaleTypeConst Scale_Basic_ScaleType_;public float Scale_Value_InitialX_;public float Scale_Value_RangeX_;public EffectSystem.embedded.CurveFloat Scale_Value_CurveX_;public float Scale_Speed_InitialX_;public float Scale_Speed_RangeX_;public EffectSystem.embedded.CurveFloat Scale_Speed_CurveX_;public float Scale_Acceleration_InitialX_;public float Scale_Acceleration_RangeX_;public EffectSystem.ColorTypeConst Color_Basic_ColorType_;public MathUtil.color_rgba Color_Center_Value_;public MathUtil.color_rgba Color_Center_Range_;public bool Color_Center_RandomChannelSync_;public EffectSystem.embedded.CurveColor Color_Center_Curve_;public EffectSystem.BlendTypeConst Blend_Basic_BlendType_;public EffectSystem.BlendAlphaTypeConst Blend_Basic_BlendAlphaType_;public float Blend_Basic_Alpha_;public float Blend_Basic_Range_;public EffectSystem.embedded.CurveFloat Blend_Basic_Curve_;public bool Blend_Basic_AlphaTest_;public EffectSystem.AlphaTestTypeConst Blend_Basic_AlphaTestType_;public float Blend_Basic_AlphaRef_;public bool Material_DrawControl_Culling_;public bool Material_DrawControl_DepthWrite_;public EffectSystem.DepthTestTypeConst Material_DrawControl_DepthTestType_;public float Material_DrawControl_FogEffect_;public string Texture_Layer1_PictureRelativePath_;public string Texture_Layer1_PictureName_;public EffectSystem.TextureFilterTypeConst Texture_Layer1_TextureFilterType_;public bool Detail_Soft_EnableSoft_;public float Detail_Soft_Threshold_;
			}
        }
    }
}
