/*
 * Reads three kinds of effect node record (a vortex field, a null node and a gravity field) out of
 * a byte array into public fields, one value at a time in a fixed order. Each class's Mapping
 * passes the shared position counter by reference to a series of Mapping overloads chosen by field
 * type, so each read starts where the previous one stopped and the sequence of calls is itself the
 * record layout. After the last field, each Mapping calls AlignFilePosition with the record's
 * start position and then ChildMapping, which continues from the position that alignment leaves.
 * EffectNull and EffectField_Gravity expose the mapped values through parameterless getters that
 * return the fields as stored.
 */
namespace Fenvarex;
#region Using
using System;
using System.IO;
#endregion. End of using.

public partial class EffectSystem
{	
	public partial class fileformat
	{
		public partial class BinaryFormat
		{
			public partial class EffectField_Vortex
				:
				Base
			{
				#region FileMapping
				/// <summary>
				/// Fills this vortex record from stream, starting at position and leaving position
				/// wherever ChildMapping finishes. The order of the calls below is the binary
				/// layout, so reordering, adding or removing one call shifts every later read; the
				/// call order must match the byte order in stream exactly. start_position must be
				/// where this record began, because it is handed to AlignFilePosition at the end.
				/// </summary>
				public void Mapping( ref int position, byte[] stream, fileformat.BinaryFormat.Header header, int start_position )
				{
					// The overload is picked by the type of the ref field, and the decoded value
					// is written straight into that field. header travels unchanged with every
					// call, and position carries over by reference from one call to the next.
					Mapping( ref position, stream, ref  this.Basic_Meta_Name_, header );
					Mapping( ref position, stream, ref  this.Basic_Meta_NodeColor_, header );
					// Display and Enable are the only meta values read with the extra argument 1,
					// and they are followed by a fixed skip. These three steps belong together and
					// must stay in this order.
					Mapping( ref position, stream, ref  this.Basic_Meta_Display_, header, 1 );
					Mapping( ref position, stream, ref  this.Basic_Meta_Enable_, header, 1 );
					// Skips 2 bytes after the Display and Enable pair so that NodeType is read
					// from the right offset. For example, if position is 40 after Enable, NodeType
					// is read from 42. Dropping or moving this skip would make NodeType and every
					// later field read from bytes two places early.
					position = position + 2;
					Mapping( ref position, stream, ref  this.Basic_Meta_NodeType_, header );
					Mapping( ref position, stream, ref  this.Basic_Meta_OptimizeBit_, header );
					Mapping( ref position, stream, ref  this.Basic_Basic_FieldType_, header );
					Mapping( ref position, stream, ref  this.Basic_Basic_AreaDisplay_, header );
					Mapping( ref position, stream, ref  this.Field_Position_FieldPosType_, header );
					Mapping( ref position, stream, ref  this.Field_Position_Initial_, header );
					Mapping( ref position, stream, ref  this.Field_Position_Curve_, header );
					Mapping( ref position, stream, ref  this.Field_Axis_FieldAxisType_, header );
					Mapping( ref position, stream, ref  this.Field_Axis_Initial_, header );
					Mapping( ref position, stream, ref  this.Field_Axis_Curve_, header );
					Mapping( ref position, stream, ref  this.Field_Magnitude_FieldMagnitudeType_, header );
					// This repeats the pattern of the Display and Enable pair: two bools read with
					// the extra argument 1, then a 2-byte skip before Field_Magnitude_Initial_.
					Mapping( ref position, stream, ref  this.Field_Magnitude_ScaleInfluence_, header, 1 );
					Mapping( ref position, stream, ref  this.Field_Magnitude_CentripetalForce_, header, 1 );
					// Without this skip, Field_Magnitude_Initial_ would start 2 bytes early and
					// take the skipped bytes into its float. Every later read, down to Noise,
					// would then be off by the same 2 bytes.
					position = position + 2;
					Mapping( ref position, stream, ref  this.Field_Magnitude_Initial_, header );
					Mapping( ref position, stream, ref  this.Field_Magnitude_Curve_, header );
					Mapping( ref position, stream, ref  this.Field_Magnitude_Damp_, header );
					Mapping( ref position, stream, ref  this.Field_Area_FieldAreaType_, header );
					Mapping( ref position, stream, ref  this.Field_Area_Initial_, header );
					Mapping( ref position, stream, ref  this.Field_Area_Curve_, header );
					// Noise is the last field value of the vortex record. What comes after it in
					// stream is handled by alignment and ChildMapping, not by a field read.
					Mapping( ref position, stream, ref  this.Field_Option_Noise_, header );
					// This runs only after every field is read and receives the record's start as
					// well as the current position. ChildMapping below starts from whatever
					// position this call leaves.
					this.AlignFilePosition( ref position, start_position );
					// Reads on with the same stream and header from the aligned position. Because
					// position is passed by reference, the caller of Mapping sees wherever this
					// call leaves it.
					this.ChildMapping( ref position, stream, header );
				}
				#endregion. End of FileMapping.
				/// <summary>
				/// Starts as null and stays null until Mapping runs; the value-type fields below
				/// hold their defaults (zero or false) until then. They are declared in the same
				/// order that Mapping reads them, but declaration order has no effect on reading;
				/// only the call order in Mapping does.
				/// </summary>
				public string Basic_Meta_Name_ = null;
				public MathUtil.color_rgba Basic_Meta_NodeColor_;
				/// <summary>
				/// In Mapping, Display and Enable are read with the extra argument 1 and then
				/// followed by the 2-byte skip, so changing either field's type means revisiting
				/// that whole sequence.
				/// </summary>
				public bool Basic_Meta_Display_;
				public bool Basic_Meta_Enable_;
				public NodeTypeConst Basic_Meta_NodeType_;
				public int Basic_Meta_OptimizeBit_;
				public FieldTypeConst Basic_Basic_FieldType_;
				public bool Basic_Basic_AreaDisplay_;
				public FieldPosTypeConst Field_Position_FieldPosType_;
				public MathUtil.vector3d Field_Position_Initial_;
				public embedded.CurveVector3 Field_Position_Curve_;
				public FieldAxisTypeConst Field_Axis_FieldAxisType_;
				public MathUtil.vector3d Field_Axis_Initial_;
				public embedded.CurveVector3 Field_Axis_Curve_;
				public FieldMagnitudeTypeConst Field_Magnitude_FieldMagnitudeType_;
				public bool Field_Magnitude_ScaleInfluence_;
				public bool Field_Magnitude_CentripetalForce_;
				public float Field_Magnitude_Initial_;
				public embedded.CurveFloat Field_Magnitude_Curve_;
				public float Field_Magnitude_Damp_;
				public FieldAreaTypeConst Field_Area_FieldAreaType_;
				public float Field_Area_Initial_;
				public embedded.CurveFloat Field_Area_Curve_;
				public float Field_Option_Noise_;
			}
			/// <summary>
			/// Holds a null node record: meta and timing values, generation settings, spawn shape,
			/// translate, rotate, scale, colour and blend. Mapping reads all of them in a fixed
			/// order. Every field has a getter of the same name without the trailing underscore,
			/// and each getter returns the field with no checks.
			/// </summary>
			public class EffectNull
				:
				Base
			{
				/// <summary>
				/// Fields here follow Mapping's read order, except for the three strings, which are
				/// declared after Mapping. Where a field is declared has no bearing on where it is
				/// read.
				/// </summary>
				public MathUtil.color_rgba Basic_Meta_NodeColor_;
				public bool Basic_Meta_Display_;
				public EffectSystem.NodeTypeConst Basic_Meta_NodeType_;
				public int Basic_Meta_OptimizeBit_;
				/// <summary>
				/// ActiveStart, Life and their Range values are plain ints taken as stored. The
				/// getters apply no scaling or randomisation, so any use of the range values is
				/// left to the callers of these getters.
				/// </summary>
				public int Basic_Basic_ActiveStart_;
				public int Basic_Basic_ActiveStartRange_;
				public int Basic_Basic_Life_;
				public int Basic_Basic_LifeRange_;
				public EffectSystem.ExpirationTypeConst Basic_Basic_ExpirationType_;
				public EffectSystem.TranslateParentNodeInfluenceTypeConst Basic_ParentNodeInfluence_TranslateParentNodeInfluenceType_;
				public EffectSystem.RotateParentNodeInfluenceTypeConst Basic_ParentNodeInfluence_RotateParentNodeInfluenceType_;
				public EffectSystem.ScaleParentNodeInfluenceTypeConst Basic_ParentNodeInfluence_ScaleParentNodeInfluenceType_;
				/// <summary>
				/// The two parent rates are returned exactly as read, with no clamping in this
				/// class.
				/// </summary>
				public float Basic_ParentNodeInfluence_ParentAlphaRate_;
				public float Basic_ParentNodeInfluence_ParentColorRate_;
				public EffectSystem.GenerateTypeConst Generate_Basic_GenerateType_;
				public EffectSystem.RandomSeedTypeConst Generate_Basic_RandomSeedType_;
				public int Generate_Basic_RandomSeed_;
				public int Generate_Constant_GenerateCount_;
				public int Generate_Constant_GenerateTime_;
				public bool Generate_Constant_EndlessRepeat_;
				public int Generate_Constant_RepeatTime_;
				public int Generate_Constant_Interval_;
				public int Generate_Constant_IntervalRange_;
				public bool Generate_Timing_EndlessRepeat_;
				public int Generate_Timing_RepeatCount_;
				public embedded.CurveFloat Generate_Timing_Timing_;
				public EffectSystem.GenerateShapeTypeConst GenerateShape_Basic_GenerateShapeType_;
				public bool GenerateShape_Basic_Display_;
				public bool GenerateShape_Basic_Normal_;
				public float GenerateShape_Area_Inside_;
				public MathUtil.vector3d GenerateShape_Area_Outside_;
				public MathUtil.vector3d GenerateShape_Area_Slope_;
				public MathUtil.vector3d GenerateShape_Area_Scale_;
				public float GenerateShape_HorizontalArea_StartAngle_;
				public float GenerateShape_HorizontalArea_EndAngle_;
				public float GenerateShape_VerticalArea_StartAngle_;
				public float GenerateShape_VerticalArea_EndAngle_;
				public EffectSystem.TranslateTypeConst Translate_Basic_TranslateType_;
				public MathUtil.vector3d Translate_Value_Initial_;
				public MathUtil.vector3d Translate_Value_Range_;
				public embedded.CurveVector3 Translate_Value_Curve_;
				public MathUtil.vector3d Translate_Speed_Initial_;
				public MathUtil.vector3d Translate_Speed_Range_;
				public embedded.CurveVector3 Translate_Speed_Curve_;
				public MathUtil.vector3d Translate_Acceleration_Initial_;
				public MathUtil.vector3d Translate_Acceleration_Range_;
				public EffectSystem.RotateTypeConst Rotate_Basic_RotateType_;
				public MathUtil.vector3d Rotate_Value_Initial_;
				public MathUtil.vector3d Rotate_Value_Range_;
				public embedded.CurveVector3 Rotate_Value_Curve_;
				public MathUtil.vector3d Rotate_Speed_Initial_;
				public MathUtil.vector3d Rotate_Speed_Range_;
				public embedded.CurveVector3 Rotate_Speed_Curve_;
				public MathUtil.vector3d Rotate_Acceleration_Initial_;
				public MathUtil.vector3d Rotate_Acceleration_Range_;
				public EffectSystem.ScaleTypeConst Scale_Basic_ScaleType_;
				public bool Scale_Basic_Square_;
				public MathUtil.vector3d Scale_Value_Initial_;
				public MathUtil.vector3d Scale_Value_Range_;
				public embedded.CurveVector3 Scale_Value_Curve_;
				public MathUtil.vector3d Scale_Speed_Initial_;
				public MathUtil.vector3d Scale_Speed_Range_;
				public embedded.CurveVector3 Scale_Speed_Curve_;
				public MathUtil.vector3d Scale_Acceleration_Initial_;
				public MathUtil.vector3d Scale_Acceleration_Range_;
				public EffectSystem.ColorTypeConst Color_Basic_ColorType_;
				public MathUtil.color_rgba Color_Center_Value_;
				public MathUtil.color_rgba Color_Center_Range_;
				public bool Color_Center_RandomChannelSync_;
				public embedded.CurveColor Color_Center_Curve_;
				public EffectSystem.BlendAlphaTypeConst Blend_Basic_BlendAlphaType_;
				public float Blend_Basic_Alpha_;
				public float Blend_Basic_Range_;
				public embedded.CurveFloat Blend_Basic_Curve_;
				public float Blend_Basic_AlphaRef_;
				/// <summary>
				/// Before Mapping runs, the string getters return null and the others return
				/// default values. None of the getters can fail.
				/// </summary>
				public string Basic_Meta_Name() { return this.Basic_Meta_Name_; }
				public MathUtil.color_rgba Basic_Meta_NodeColor() { return this.Basic_Meta_NodeColor_; }
				public bool Basic_Meta_Display() { return this.Basic_Meta_Display_; }
				public EffectSystem.NodeTypeConst Basic_Meta_NodeType() { return this.Basic_Meta_NodeType_; }
				public int Basic_Meta_OptimizeBit() { return this.Basic_Meta_OptimizeBit_; }
				public int Basic_Basic_ActiveStart() { return this.Basic_Basic_ActiveStart_; }
				public int Basic_Basic_ActiveStartRange() { return this.Basic_Basic_ActiveStartRange_; }
				public int Basic_Basic_Life() { return this.Basic_Basic_Life_; }
				public int Basic_Basic_LifeRange() { return this.Basic_Basic_LifeRange_; }
				public EffectSystem.ExpirationTypeConst Basic_Basic_ExpirationType() { return this.Basic_Basic_ExpirationType_; }
				public EffectSystem.TranslateParentNodeInfluenceTypeConst Basic_ParentNodeInfluence_TranslateParentNodeInfluenceType() { return this.Basic_ParentNodeInfluence_TranslateParentNodeInfluenceType_; }
				public EffectSystem.RotateParentNodeInfluenceTypeConst Basic_ParentNodeInfluence_RotateParentNodeInfluenceType() { return this.Basic_ParentNodeInfluence_RotateParentNodeInfluenceType_; }
				public EffectSystem.ScaleParentNodeInfluenceTypeConst Basic_ParentNodeInfluence_ScaleParentNodeInfluenceType() { return this.Basic_ParentNodeInfluence_ScaleParentNodeInfluenceType_; }
				public float Basic_ParentNodeInfluence_ParentAlphaRate() { return this.Basic_ParentNodeInfluence_ParentAlphaRate_; }
				public float Basic_ParentNodeInfluence_ParentColorRate() { return this.Basic_ParentNodeInfluence_ParentColorRate_; }
				public EffectSystem.GenerateTypeConst Generate_Basic_GenerateType() { return this.Generate_Basic_GenerateType_; }
				public EffectSystem.RandomSeedTypeConst Generate_Basic_RandomSeedType() { return this.Generate_Basic_RandomSeedType_; }
				public int Generate_Basic_RandomSeed() { return this.Generate_Basic_RandomSeed_; }
				public int Generate_Constant_GenerateCount() { return this.Generate_Constant_GenerateCount_; }
				public int Generate_Constant_GenerateTime() { return this.Generate_Constant_GenerateTime_; }
				public bool Generate_Constant_EndlessRepeat() { return this.Generate_Constant_EndlessRepeat_; }
				public int Generate_Constant_RepeatTime() { return this.Generate_Constant_RepeatTime_; }
				public int Generate_Constant_Interval() { return this.Generate_Constant_Interval_; }
				public int Generate_Constant_IntervalRange() { return this.Generate_Constant_IntervalRange_; }
				public bool Generate_Timing_EndlessRepeat() { return this.Generate_Timing_EndlessRepeat_; }
				public int Generate_Timing_RepeatCount() { return this.Generate_Timing_RepeatCount_; }
				public embedded.CurveFloat Generate_Timing_Timing() { return this.Generate_Timing_Timing_; }
				public EffectSystem.GenerateShapeTypeConst GenerateShape_Basic_GenerateShapeType() { return this.GenerateShape_Basic_GenerateShapeType_; }
				public bool GenerateShape_Basic_Display() { return this.GenerateShape_Basic_Display_; }
				public bool GenerateShape_Basic_Normal() { return this.GenerateShape_Basic_Normal_; }
				/// <summary>
				/// ModelRelativePath and ModelName are filled only by the two reads that follow the
				/// 2-byte skip in Mapping.
				/// </summary>
				public string GenerateShape_Basic_ModelRelativePath() { return this.GenerateShape_Basic_ModelRelativePath_; }
				public string GenerateShape_Basic_ModelName() { return this.GenerateShape_Basic_ModelName_; }
				public float GenerateShape_Area_Inside() { return this.GenerateShape_Area_Inside_; }
				public MathUtil.vector3d GenerateShape_Area_Outside() { return this.GenerateShape_Area_Outside_; }
				public MathUtil.vector3d GenerateShape_Area_Slope() { return this.GenerateShape_Area_Slope_; }
				public MathUtil.vector3d GenerateShape_Area_Scale() { return this.GenerateShape_Area_Scale_; }
				public float GenerateShape_HorizontalArea_StartAngle() { return this.GenerateShape_HorizontalArea_StartAngle_; }
				public float GenerateShape_HorizontalArea_EndAngle() { return this.GenerateShape_HorizontalArea_EndAngle_; }
				public float GenerateShape_VerticalArea_StartAngle() { return this.GenerateShape_VerticalArea_StartAngle_; }
				public float GenerateShape_VerticalArea_EndAngle() { return this.GenerateShape_VerticalArea_EndAngle_; }
				public EffectSystem.TranslateTypeConst Translate_Basic_TranslateType() { return this.Translate_Basic_TranslateType_; }
				public MathUtil.vector3d Translate_Value_Initial() { return this.Translate_Value_Initial_; }
				public MathUtil.vector3d Translate_Value_Range() { return this.Translate_Value_Range_; }
				public embedded.CurveVector3 Translate_Value_Curve() { return this.Translate_Value_Curve_; }
				public MathUtil.vector3d Translate_Speed_Initial() { return this.Translate_Speed_Initial_; }
				public MathUtil.vector3d Translate_Speed_Range() { return this.Translate_Speed_Range_; }
				public embedded.CurveVector3 Translate_Speed_Curve() { return this.Translate_Speed_Curve_; }
				public MathUtil.vector3d Translate_Acceleration_Initial() { return this.Translate_Acceleration_Initial_; }
				public MathUtil.vector3d Translate_Acceleration_Range() { return this.Translate_Acceleration_Range_; }
				public EffectSystem.RotateTypeConst Rotate_Basic_RotateType() { return this.Rotate_Basic_RotateType_; }
				public MathUtil.vector3d Rotate_Value_Initial() { return this.Rotate_Value_Initial_; }
				public MathUtil.vector3d Rotate_Value_Range() { return this.Rotate_Value_Range_; }
				public embedded.CurveVector3 Rotate_Value_Curve() { return this.Rotate_Value_Curve_; }
				public MathUtil.vector3d Rotate_Speed_Initial() { return this.Rotate_Speed_Initial_; }
				public MathUtil.vector3d Rotate_Speed_Range() { return this.Rotate_Speed_Range_; }
				public embedded.CurveVector3 Rotate_Speed_Curve() { return this.Rotate_Speed_Curve_; }
				public MathUtil.vector3d Rotate_Acceleration_Initial() { return this.Rotate_Acceleration_Initial_; }
				public MathUtil.vector3d Rotate_Acceleration_Range() { return this.Rotate_Acceleration_Range_; }
				public EffectSystem.ScaleTypeConst Scale_Basic_ScaleType() { return this.Scale_Basic_ScaleType_; }
				public bool Scale_Basic_Square() { return this.Scale_Basic_Square_; }
				public MathUtil.vector3d Scale_Value_Initial() { return this.Scale_Value_Initial_; }
				public MathUtil.vector3d Scale_Value_Range() { return this.Scale_Value_Range_; }
				public embedded.CurveVector3 Scale_Value_Curve() { return this.Scale_Value_Curve_; }
				public MathUtil.vector3d Scale_Speed_Initial() { return this.Scale_Speed_Initial_; }
				public MathUtil.vector3d Scale_Speed_Range() { return this.Scale_Speed_Range_; }
				public embedded.CurveVector3 Scale_Speed_Curve() { return this.Scale_Speed_Curve_; }
				public MathUtil.vector3d Scale_Acceleration_Initial() { return this.Scale_Acceleration_Initial_; }
				public MathUtil.vector3d Scale_Acceleration_Range() { return this.Scale_Acceleration_Range_; }
				public EffectSystem.ColorTypeConst Color_Basic_ColorType() { return this.Color_Basic_ColorType_; }
				public MathUtil.color_rgba Color_Center_Value() { return this.Color_Center_Value_; }
				public MathUtil.color_rgba Color_Center_Range() { return this.Color_Center_Range_; }
				public bool Color_Center_RandomChannelSync() { return this.Color_Center_RandomChannelSync_; }
				public embedded.CurveColor Color_Center_Curve() { return this.Color_Center_Curve_; }
				public EffectSystem.BlendAlphaTypeConst Blend_Basic_BlendAlphaType() { return this.Blend_Basic_BlendAlphaType_; }
				public float Blend_Basic_Alpha() { return this.Blend_Basic_Alpha_; }
				public float Blend_Basic_Range() { return this.Blend_Basic_Range_; }
				public embedded.CurveFloat Blend_Basic_Curve() { return this.Blend_Basic_Curve_; }
				public float Blend_Basic_AlphaRef() { return this.Blend_Basic_AlphaRef_; }
				#region FileMapping
				/// <summary>
				/// Reads the null node record in the order below, which must match the byte order
				/// in stream field for field. When the method returns, position lies past the
				/// record, the alignment step and whatever ChildMapping consumes.
				/// </summary>
				public void Mapping( ref int position, byte[] stream, fileformat.BinaryFormat.Header header, int start_position )
				{
					// Name is the first value of the record and is read at the position the caller
					// passes in.
					Mapping( ref position, stream, ref  this.Basic_Meta_Name_, header );
					Mapping( ref position, stream, ref  this.Basic_Meta_NodeColor_, header );
					// Here Display is read without the extra argument 1 that the vortex record
					// uses for its Display, and no skip follows it. The opening bytes of the two
					// records therefore do not share one layout.
					Mapping( ref position, stream, ref  this.Basic_Meta_Display_, header );
					Mapping( ref position, stream, ref  this.Basic_Meta_NodeType_, header );
					Mapping( ref position, stream, ref  this.Basic_Meta_OptimizeBit_, header );
					// The timing ints follow the meta values back to back, with no skip between
					// them.
					Mapping( ref position, stream, ref  this.Basic_Basic_ActiveStart_, header );
					Mapping( ref position, stream, ref  this.Basic_Basic_ActiveStartRange_, header );
					Mapping( ref position, stream, ref  this.Basic_Basic_Life_, header );
					Mapping( ref position, stream, ref  this.Basic_Basic_LifeRange_, header );
					Mapping( ref position, stream, ref  this.Basic_Basic_ExpirationType_, header );
					Mapping( ref position, stream, ref  this.Basic_ParentNodeInfluence_TranslateParentNodeInfluenceType_, header );
					Mapping( ref position, stream, ref  this.Basic_ParentNodeInfluence_RotateParentNodeInfluenceType_, header );
					Mapping( ref position, stream, ref  this.Basic_ParentNodeInfluence_ScaleParentNodeInfluenceType_, header );
					Mapping( ref position, stream, ref  this.Basic_ParentNodeInfluence_ParentAlphaRate_, header );
					Mapping( ref position, stream, ref  this.Basic_ParentNodeInfluence_ParentColorRate_, header );
					Mapping( ref position, stream, ref  this.Generate_Basic_GenerateType_, header );
					Mapping( ref position, stream, ref  this.Generate_Basic_RandomSeedType_, header );
					Mapping( ref position, stream, ref  this.Generate_Basic_RandomSeed_, header );
					Mapping( ref position, stream, ref  this.Generate_Constant_GenerateCount_, header );
					Mapping( ref position, stream, ref  this.Generate_Constant_GenerateTime_, header );
					// This bool, the Timing EndlessRepeat, Scale_Basic_Square_ and
					// Color_Center_RandomChannelSync_ are all read with the default overload,
					// without the extra argument 1.
					Mapping( ref position, stream, ref  this.Generate_Constant_EndlessRepeat_, header );
					Mapping( ref position, stream, ref  this.Generate_Constant_RepeatTime_, header );
					Mapping( ref position, stream, ref  this.Generate_Constant_Interval_, header );
					Mapping( ref position, stream, ref  this.Generate_Constant_IntervalRange_, header );
					Mapping( ref position, stream, ref  this.Generate_Timing_EndlessRepeat_, header );
					Mapping( ref position, stream, ref  this.Generate_Timing_RepeatCount_, header );
					// The Timing curve ends the generate block, and GenerateShapeType is read
					// directly after it.
					Mapping( ref position, stream, ref  this.Generate_Timing_Timing_, header );
					Mapping( ref position, stream, ref  this.GenerateShape_Basic_GenerateShapeType_, header );
					// Display and Normal are the only bools in this record read with the extra
					// argument 1. As in the vortex record, they come as a pair and are followed by
					// a 2-byte skip.
					Mapping( ref position, stream, ref  this.GenerateShape_Basic_Display_, header, 1 );
					Mapping( ref position, stream, ref  this.GenerateShape_Basic_Normal_, header, 1 );
					// This skip keeps ModelRelativePath lined up with its bytes. For example, if
					// Normal leaves position at 120, the path is read from 122. Removing the skip
					// would shift every later field, down to Blend_Basic_AlphaRef_, by 2.
					position = position + 2;
					// The two strings sit between the skip and Area_Inside. Position moves by
					// however much the string overload consumes, so the content of these strings
					// decides where every later read starts.
					Mapping( ref position, stream, ref  this.GenerateShape_Basic_ModelRelativePath_, header );
					Mapping( ref position, stream, ref  this.GenerateShape_Basic_ModelName_, header );
					Mapping( ref position, stream, ref  this.GenerateShape_Area_Inside_, header );
					// Inside is a single float, but Outside, Slope and Scale are vector reads.
					// Because the overload is chosen by field type, changing a field's type here
					// changes which read is used.
					Mapping( ref position, stream, ref  this.GenerateShape_Area_Outside_, header );
					Mapping( ref position, stream, ref  this.GenerateShape_Area_Slope_, header );
					Mapping( ref position, stream, ref  this.GenerateShape_Area_Scale_, header );
					Mapping( ref position, stream, ref  this.GenerateShape_HorizontalArea_StartAngle_, header );
					Mapping( ref position, stream, ref  this.GenerateShape_HorizontalArea_EndAngle_, header );
					Mapping( ref position, stream, ref  this.GenerateShape_VerticalArea_StartAngle_, header );
					Mapping( ref position, stream, ref  this.GenerateShape_VerticalArea_EndAngle_, header );
					// The Translate, Rotate and Scale blocks follow the same sequence: type; value
					// initial, range and curve; speed initial, range and curve; then acceleration
					// initial and range. Scale alone adds Square right after its type.
					Mapping( ref position, stream, ref  this.Translate_Basic_TranslateType_, header );
					Mapping( ref position, stream, ref  this.Translate_Value_Initial_, header );
					Mapping( ref position, stream, ref  this.Translate_Value_Range_, header );
					Mapping( ref position, stream, ref  this.Translate_Value_Curve_, header );
					Mapping( ref position, stream, ref  this.Translate_Speed_Initial_, header );
					Mapping( ref position, stream, ref  this.Translate_Speed_Range_, header );
					Mapping( ref position, stream, ref  this.Translate_Speed_Curve_, header );
					Mapping( ref position, stream, ref  this.Translate_Acceleration_Initial_, header );
					Mapping( ref position, stream, ref  this.Translate_Acceleration_Range_, header );
					Mapping( ref position, stream, ref  this.Rotate_Basic_RotateType_, header );
					Mapping( ref position, stream, ref  this.Rotate_Value_Initial_, header );
					Mapping( ref position, stream, ref  this.Rotate_Value_Range_, header );
					Mapping( ref position, stream, ref  this.Rotate_Value_Curve_, header );
					Mapping( ref position, stream, ref  this.Rotate_Speed_Initial_, header );
					Mapping( ref position, stream, ref  this.Rotate_Speed_Range_, header );
					Mapping( ref position, stream, ref  this.Rotate_Speed_Curve_, header );
					Mapping( ref position, stream, ref  this.Rotate_Acceleration_Initial_, header );
					Mapping( ref position, stream, ref  this.Rotate_Acceleration_Range_, header );
					Mapping( ref position, stream, ref  this.Scale_Basic_ScaleType_, header );
					Mapping( ref position, stream, ref  this.Scale_Basic_Square_, header );
					Mapping( ref position, stream, ref  this.Scale_Value_Initial_, header );
					Mapping( ref position, stream, ref  this.Scale_Value_Range_, header );
					Mapping( ref position, stream, ref  this.Scale_Value_Curve_, header );
					Mapping( ref position, stream, ref  this.Scale_Speed_Initial_, header );
					Mapping( ref position, stream, ref  this.Scale_Speed_Range_, header );
					Mapping( ref position, stream, ref  this.Scale_Speed_Curve_, header );
					Mapping( ref position, stream, ref  this.Scale_Acceleration_Initial_, header );
					Mapping( ref position, stream, ref  this.Scale_Acceleration_Range_, header );
					// Next comes the colour block (type, centre value, range, sync flag and
					// curve), and after it the blend block, which ends with AlphaRef as the last
					// field read before alignment.
					Mapping( ref position, stream, ref  this.Color_Basic_ColorType_, header );
					Mapping( ref position, stream, ref  this.Color_Center_Value_, header );
					Mapping( ref position, stream, ref  this.Color_Center_Range_, header );
					Mapping( ref position, stream, ref  this.Color_Center_RandomChannelSync_, header );
					Mapping( ref position, stream, ref  this.Color_Center_Curve_, header );
					Mapping( ref position, stream, ref  this.Blend_Basic_BlendAlphaType_, header );
					Mapping( ref position, stream, ref  this.Blend_Basic_Alpha_, header );
					Mapping( ref position, stream, ref  this.Blend_Basic_Range_, header );
					Mapping( ref position, stream, ref  this.Blend_Basic_Curve_, header );
					Mapping( ref position, stream, ref  this.Blend_Basic_AlphaRef_, header );
					// As in the vortex record, alignment comes after the final field and before
					// ChildMapping, so child data is read from the aligned position.
					this.AlignFilePosition( ref position, start_position );
					this.ChildMapping( ref position, stream, header );
				}
				#endregion. End of FileMapping.
				/// <summary>
				/// These three strings start as null and are set only by Mapping, which reads the
				/// name first and the two model strings after the 2-byte skip.
				/// </summary>
				public string Basic_Meta_Name_ = null;
				public string GenerateShape_Basic_ModelRelativePath_ = null;
				public string GenerateShape_Basic_ModelName_ = null;
			}
			/// <summary>
			/// Holds a gravity field record, a shorter layout than the vortex one: meta values, the
			/// field type, a magnitude given as a float plus a curve, and a direction given as a
			/// vector plus a curve. Each field has a getter.
			/// </summary>
			public class EffectField_Gravity
				:
				Base
			{
				#region FileMapping
				/// <summary>
				/// Unlike the vortex record, this one has no Display flag, reads Enable with the
				/// default overload and has no 2-byte skip. Its twelve reads therefore run back to
				/// back before alignment and ChildMapping, using the same start_position contract
				/// as the other two records.
				/// </summary>
				public void Mapping( ref int position, byte[] stream, fileformat.BinaryFormat.Header header, int start_position )
				{
					Mapping( ref position, stream, ref  this.Basic_Meta_Name_, header );
					Mapping( ref position, stream, ref  this.Basic_Meta_NodeColor_, header );
					Mapping( ref position, stream, ref  this.Basic_Meta_Enable_, header );
					Mapping( ref position, stream, ref  this.Basic_Meta_NodeType_, header );
					Mapping( ref position, stream, ref  this.Basic_Meta_OptimizeBit_, header );
					Mapping( ref position, stream, ref  this.Basic_Basic_FieldType_, header );
					Mapping( ref position, stream, ref  this.Field_Magnitude_FieldMagnitudeType_, header );
					Mapping( ref position, stream, ref  this.Field_Magnitude_Initial_, header );
					Mapping( ref position, stream, ref  this.Field_Magnitude_Curve_, header );
					// The direction type, initial vector and curve are the last three values of
					// the record.
					Mapping( ref position, stream, ref  this.Field_Direction_FieldDirectionType_, header );
					Mapping( ref position, stream, ref  this.Field_Direction_Initial_, header );
					Mapping( ref position, stream, ref  this.Field_Direction_Curve_, header );
					this.AlignFilePosition( ref position, start_position );
					this.ChildMapping( ref position, stream, header );
				}
				#endregion. End of FileMapping.
				/// <summary>
				/// These getters return the fields as stored; Basic_Meta_Name() returns null if
				/// Mapping has not run.
				/// </summary>
				public string Basic_Meta_Name() { return this.Basic_Meta_Name_; }
				public MathUtil.color_rgba Basic_Meta_NodeColor() { return this.Basic_Meta_NodeColor_; }
				public bool Basic_Meta_Enable() { return this.Basic_Meta_Enable_; }
				public NodeTypeConst Basic_Meta_NodeType() { return this.Basic_Meta_NodeType_; }
				public int Basic_Meta_OptimizeBit() { return this.Basic_Meta_OptimizeBit_; }
				public FieldTypeConst Basic_Basic_FieldType() { return this.Basic_Basic_FieldType_; }
				public FieldMagnitudeTypeConst Field_Magnitude_FieldMagnitudeType() { return this.Field_Magnitude_FieldMagnitudeType_; }
				public float Field_Magnitude_Initial() { return this.Field_Magnitude_Initial_; }
				public embedded.CurveFloat Field_Magnitude_Curve() { return this.Field_Magnitude_Curve_; }
				public FieldDirectionTypeConst Field_Direction_FieldDirectionType() { return this.Field_Direction_FieldDirectionType_; }
				public MathUtil.vector3d Field_Direction_Initial() { return this.Field_Direction_Initial_; }
				public embedded.CurveVector3 Field_Direction_Curve() { return this.Field_Direction_Curve_; }
				/// <summary>
				/// The fields are declared after the getters but in the same order that Mapping
				/// reads them, and only the call order in Mapping affects reading.
				/// </summary>
				public string Basic_Meta_Name_ = null;
				public MathUtil.color_rgba Basic_Meta_NodeColor_;
				public bool Basic_Meta_Enable_;
				public NodeTypeConst Basic_Meta_NodeType_;
				public int Basic_Meta_OptimizeBit_;
				public FieldTypeConst Basic_Basic_FieldType_;
				public FieldMagnitudeTypeConst Field_Magnitude_FieldMagnitudeType_;
				public float Field_Magnitude_Initial_;
				public embedded.CurveFloat Field_Magnitude_Curve_;
				public FieldDirectionTypeConst Field_Direction_FieldDirectionType_;
				public MathUtil.vector3d Field_Direction_Initial_;
				public embedded.CurveVector3 Field_Direction_Curve_;
			}
		}
	}
}
