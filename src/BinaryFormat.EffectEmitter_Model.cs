/*
 * Exposes the model emitter's settings through one getter per value and fills those values from a
 * byte array. Mapping walks the array in a fixed order: each overloaded Mapping call reads one
 * value at the shared position and advances it through the ref parameter, so the order of the
 * calls is the stored layout. Two reads of two values each pass an extra argument of 1 and are
 * followed by a fixed two-byte skip. After the last value, AlignFilePosition adjusts position
 * against start_position. ChildMapping then reads on from there, so any child data starts after
 * this node's own data.
 */
using System;
namespace Fenvarex;

public partial class EffectSystem
{
public partial class fileformat
{
public partial class BinaryFormat
{
public partial class EffectEmitter_Model : Base
{
/// <summary>
/// Returns the value that Mapping stores from the first of four consecutive Color_Center reads; the
/// Range, RandomChannelSync and Curve getters below return the next three, in that order.
/// </summary>
public  MathUtil.color_rgba Color_Center_Value() { return Color_Center_Value_; }

public  MathUtil.color_rgba Color_Center_Range() { return Color_Center_Range_; }
public  Boolean Color_Center_RandomChannelSync() { return Color_Center_RandomChannelSync_; }
public  embedded.CurveColor Color_Center_Curve() { return Color_Center_Curve_; }

/// <summary>
/// Blend_Basic values come from eight consecutive reads in Mapping, in the order BlendType,
/// BlendAlphaType, Alpha, Range, Curve, AlphaTest, AlphaTestType, AlphaRef; this getter returns the
/// first of them.
/// </summary>
public BlendTypeConst Blend_Basic_BlendType() { return Blend_Basic_BlendType_; }
public  BlendAlphaTypeConst Blend_Basic_BlendAlphaType() { return Blend_Basic_BlendAlphaType_; }

public  Single Blend_Basic_Alpha() { return Blend_Basic_Alpha_; }

public  Single Blend_Basic_Range() { return Blend_Basic_Range_; }

public  embedded.CurveFloat Blend_Basic_Curve() { return Blend_Basic_Curve_; }
public  Boolean Blend_Basic_AlphaTest() { return Blend_Basic_AlphaTest_; }
public  AlphaTestTypeConst Blend_Basic_AlphaTestType() { return Blend_Basic_AlphaTestType_; }

public  Single Blend_Basic_AlphaRef() { return Blend_Basic_AlphaRef_; }

/// <summary>
/// Culling and DepthWrite are the two values Mapping reads with the extra argument 1, just before
/// the second two-byte skip; changing how either is read shifts DepthTestType and every value read
/// after it.
/// </summary>
public  Boolean Material_DrawControl_Culling() { return Material_DrawControl_Culling_; }
public  Boolean Material_DrawControl_DepthWrite() { return Material_DrawControl_DepthWrite_; }
public  DepthTestTypeConst Material_DrawControl_DepthTestType() { return Material_DrawControl_DepthTestType_; }

public  Single Material_DrawControl_FogEffect() { return Material_DrawControl_FogEffect_; }

public  Boolean Material_DrawControl_Lighting() { return Material_DrawControl_Lighting_; }

public  Single Texture_Basic_SpecularFactor() { return Texture_Basic_SpecularFactor_; }

public  MathUtil.color_rgba Texture_Basic_SpecularColor() { return Texture_Basic_SpecularColor_; }

/// <summary>
/// Returns the Model_Basic path, which is read near the end of Mapping; it is a separate value from
/// GenerateShape_Basic_ModelRelativePath_, read much earlier, so code that needs the generation
/// shape's model must not use this getter.
/// </summary>
public  String Model_Basic_ModelRelativePath() { return Model_Basic_ModelRelativePath_; }

public  String Model_Basic_ModelName() { return Model_Basic_ModelName_; }

public  Single Model_TextureLayer1_HScrollSpeed() { return Model_TextureLayer1_HScrollSpeed_; }

public  Single Model_TextureLayer1_VScrollSpeed() { return Model_TextureLayer1_VScrollSpeed_; }
public  TextureAddressTypeConst Model_TextureLayer1_TextureAddressType() { return Model_TextureLayer1_TextureAddressType_; }
public  TextureFilterTypeConst Model_TextureLayer1_TextureFilterType() { return Model_TextureLayer1_TextureFilterType_; }
/// <summary>
/// Detail values are the last four reads before alignment, so a new value added after
/// Detail_Soft_Threshold_ must still be read before AlignFilePosition for alignment and child
/// reading to start after it.
/// </summary>
public  ModelTypeConst Detail_Basic_ModelType() { return Detail_Basic_ModelType_; }
public  FacingTypeConst Detail_Basic_FacingType() { return Detail_Basic_FacingType_; }
public  Boolean Detail_Soft_EnableSoft() { return Detail_Soft_EnableSoft_; }

public  Single Detail_Soft_Threshold() { return Detail_Soft_Threshold_; }

/// <summary>
/// Reads this node's values from stream starting at position and leaves position wherever
/// ChildMapping finishes. The header argument is passed unchanged to every read and to
/// ChildMapping, while start_position is never used for reading, only as the reference given to
/// AlignFilePosition at the end.
/// </summary>
public void Mapping( ref Int32 position , Byte[] stream , 
        Header header ,
        Int32 start_position )
{
    // Each call reads one value at position and moves position past it, so the values must be read
    // in exactly the stored order; swapping two lines makes each of those fields take bytes meant
    // for the other, and a length change shifts everything after it.
    Mapping( ref position ,stream , ref Basic_Meta_Name_ , header ) ;
    Mapping( ref position ,stream , ref Basic_Meta_NodeColor_ , header ) ;
    Mapping( ref position ,stream , ref Basic_Meta_Display_ , header ) ;
    Mapping( ref position ,stream , ref Basic_Meta_NodeType_ , header ) ;
    Mapping( ref position ,stream , ref Basic_Meta_OptimizeBit_ , header ) ;
    Mapping( ref position ,stream , ref Basic_Basic_EmitterType_ , header ) ;
    Mapping( ref position ,stream , ref Basic_Basic_ActiveStart_ , header ) ;
    Mapping( ref position ,stream , ref Basic_Basic_ActiveStartRange_ , header ) ;
    Mapping( ref position ,stream , ref Basic_Basic_Life_ , header ) ;
    Mapping( ref position ,stream , ref Basic_Basic_LifeRange_ , header ) ;
    Mapping( ref position ,stream , ref Basic_Basic_SortPriority_ , header ) ;
    Mapping( ref position ,stream , ref Basic_Basic_ZSort_ , header ) ;
    Mapping( ref position ,stream , ref Basic_Basic_UserData_ , header ) ;
    Mapping( ref position ,stream , ref Basic_ParentNodeInfluence_TranslateParentNodeInfluenceType_ , header ) ;
    Mapping( ref position ,stream , ref Basic_ParentNodeInfluence_RotateParentNodeInfluenceType_ , header ) ;
    Mapping( ref position ,stream , ref Basic_ParentNodeInfluence_ScaleParentNodeInfluenceType_ , header ) ;
    Mapping( ref position ,stream , ref Basic_ParentNodeInfluence_AlphaParentNodeInfluenceType_ , header ) ;
    Mapping( ref position ,stream , ref Basic_ParentNodeInfluence_ParentAlphaRate_ , header ) ;
    Mapping( ref position ,stream , ref Basic_ParentNodeInfluence_ParentColorRate_ , header ) ;
    Mapping( ref position ,stream , ref Generate_Basic_GenerateType_ , header ) ;
    Mapping( ref position ,stream , ref Generate_Basic_RandomSeedType_ , header ) ;
    Mapping( ref position ,stream , ref Generate_Basic_RandomSeed_ , header ) ;
    Mapping( ref position ,stream , ref Generate_Constant_GenerateCount_ , header ) ;
    Mapping( ref position ,stream , ref Generate_Constant_GenerateTime_ , header ) ;
    Mapping( ref position ,stream , ref Generate_Constant_EndlessRepeat_ , header ) ;
    Mapping( ref position ,stream , ref Generate_Constant_RepeatTime_ , header ) ;
    Mapping( ref position ,stream , ref Generate_Constant_Interval_ , header ) ;
    Mapping( ref position ,stream , ref Generate_Constant_IntervalRange_ , header ) ;
    Mapping( ref position ,stream , ref Generate_Timing_EndlessRepeat_ , header ) ;
    Mapping( ref position ,stream , ref Generate_Timing_RepeatCount_ , header ) ;
    Mapping( ref position ,stream , ref Generate_Timing_Timing_ , header ) ;
    Mapping( ref position ,stream , ref GenerateShape_Basic_GenerateShapeType_ , header ) ;
    // Display and Normal are read with the extra argument 1, unlike the neighbouring reads, and
    // form the first of the two pairs followed by a skip.
    Mapping( ref position ,stream , ref GenerateShape_Basic_Display_ , header , 1 ) ;
    Mapping( ref position ,stream , ref GenerateShape_Basic_Normal_ , header , 1 ) ;
    // Skips two bytes without reading them: with position at p after the Normal read, the model
    // path read starts at p + 2, and removing this line would shift every later value by two
    // bytes.
    position += 2 ;
    // This path and name belong to the generation shape and sit in the stream well before the
    // Model_Basic pair read near the end.
    Mapping( ref position ,stream , ref GenerateShape_Basic_ModelRelativePath_ , header ) ;
    Mapping( ref position ,stream , ref GenerateShape_Basic_ModelName_ , header ) ;
    Mapping( ref position ,stream , ref GenerateShape_Area_Inside_ , header ) ;
    Mapping( ref position ,stream , ref GenerateShape_Area_Outside_ , header ) ;
    Mapping( ref position ,stream , ref GenerateShape_Area_Slope_ , header ) ;
    Mapping( ref position ,stream , ref GenerateShape_Area_Scale_ , header ) ;
    Mapping( ref position ,stream , ref GenerateShape_HorizontalArea_StartAngle_ , header ) ;
    Mapping( ref position ,stream , ref GenerateShape_HorizontalArea_EndAngle_ , header ) ;
    Mapping( ref position ,stream , ref GenerateShape_VerticalArea_StartAngle_ , header ) ;
    Mapping( ref position ,stream , ref GenerateShape_VerticalArea_EndAngle_ , header ) ;
    // Translate, Rotate and Scale follow the same pattern: a type value, then Value initial, range
    // and curve, then Speed initial, range and curve, then Acceleration initial and range; Scale
    // inserts Square right after its type.
    Mapping( ref position ,stream , ref Translate_Basic_TranslateType_ , header ) ;
    Mapping( ref position ,stream , ref Translate_Value_Initial_ , header ) ;
    Mapping( ref position ,stream , ref Translate_Value_Range_ , header ) ;
    Mapping( ref position ,stream , ref Translate_Value_Curve_ , header ) ;
    Mapping( ref position ,stream , ref Translate_Speed_Initial_ , header ) ;
    Mapping( ref position ,stream , ref Translate_Speed_Range_ , header ) ;
    Mapping( ref position ,stream , ref Translate_Speed_Curve_ , header ) ;
    Mapping( ref position ,stream , ref Translate_Acceleration_Initial_ , header ) ;
    Mapping( ref position ,stream , ref Translate_Acceleration_Range_ , header ) ;
    Mapping( ref position ,stream , ref Rotate_Basic_RotateType_ , header ) ;
    Mapping( ref position ,stream , ref Rotate_Value_Initial_ , header ) ;
    Mapping( ref position ,stream , ref Rotate_Value_Range_ , header ) ;
    Mapping( ref position ,stream , ref Rotate_Value_Curve_ , header ) ;
    Mapping( ref position ,stream , ref Rotate_Speed_Initial_ , header ) ;
    Mapping( ref position ,stream , ref Rotate_Speed_Range_ , header ) ;
    Mapping( ref position ,stream , ref Rotate_Speed_Curve_ , header ) ;
    Mapping( ref position ,stream , ref Rotate_Acceleration_Initial_ , header ) ;
    Mapping( ref position ,stream , ref Rotate_Acceleration_Range_ , header ) ;
    Mapping( ref position ,stream , ref Scale_Basic_ScaleType_ , header ) ;
    Mapping( ref position ,stream , ref Scale_Basic_Square_ , header ) ;
    Mapping( ref position ,stream , ref Scale_Value_Initial_ , header ) ;
    Mapping( ref position ,stream , ref Scale_Value_Range_ , header ) ;
    Mapping( ref position ,stream , ref Scale_Value_Curve_ , header ) ;
    Mapping( ref position ,stream , ref Scale_Speed_Initial_ , header ) ;
    Mapping( ref position ,stream , ref Scale_Speed_Range_ , header ) ;
    Mapping( ref position ,stream , ref Scale_Speed_Curve_ , header ) ;
    Mapping( ref position ,stream , ref Scale_Acceleration_Initial_ , header ) ;
    Mapping( ref position ,stream , ref Scale_Acceleration_Range_ , header ) ;
    Mapping( ref position ,stream , ref Color_Basic_ColorType_ , header ) ;
    Mapping( ref position ,stream , ref Color_Center_Value_ , header ) ;
    Mapping( ref position ,stream , ref Color_Center_Range_ , header ) ;
    Mapping( ref position ,stream , ref Color_Center_RandomChannelSync_ , header ) ;
    Mapping( ref position ,stream , ref Color_Center_Curve_ , header ) ;
    Mapping( ref position ,stream , ref Blend_Basic_BlendType_ , header ) ;
    Mapping( ref position ,stream , ref Blend_Basic_BlendAlphaType_ , header ) ;
    Mapping( ref position ,stream , ref Blend_Basic_Alpha_ , header ) ;
    Mapping( ref position ,stream , ref Blend_Basic_Range_ , header ) ;
    Mapping( ref position ,stream , ref Blend_Basic_Curve_ , header ) ;
    Mapping( ref position ,stream , ref Blend_Basic_AlphaTest_ , header ) ;
    Mapping( ref position ,stream , ref Blend_Basic_AlphaTestType_ , header ) ;
    Mapping( ref position ,stream , ref Blend_Basic_AlphaRef_ , header ) ;
    // Second pair read with the extra argument 1, followed by the same two-byte skip as after
    // GenerateShape_Basic_Normal_.
    Mapping( ref position ,stream , ref Material_DrawControl_Culling_ , header , 1 ) ;
    Mapping( ref position ,stream , ref Material_DrawControl_DepthWrite_ , header , 1 ) ;
    // Without this skip, DepthTestType and every later value would be read two bytes early.
    position += 2 ;
    Mapping( ref position ,stream , ref Material_DrawControl_DepthTestType_ , header ) ;
    Mapping( ref position ,stream , ref Material_DrawControl_FogEffect_ , header ) ;
    Mapping( ref position ,stream , ref Material_DrawControl_Lighting_ , header ) ;
    Mapping( ref position ,stream , ref Texture_Basic_SpecularFactor_ , header ) ;
    Mapping( ref position ,stream , ref Texture_Basic_SpecularColor_ , header ) ;
    Mapping( ref position ,stream , ref Model_Basic_ModelRelativePath_ , header ) ;
    Mapping( ref position ,stream , ref Model_Basic_ModelName_ , header ) ;
    Mapping( ref position ,stream , ref Model_TextureLayer1_HScrollSpeed_ , header ) ;
    Mapping( ref position ,stream , ref Model_TextureLayer1_VScrollSpeed_ , header ) ;
    Mapping( ref position ,stream , ref Model_TextureLayer1_TextureAddressType_ , header ) ;
    Mapping( ref position ,stream , ref Model_TextureLayer1_TextureFilterType_ , header ) ;
    Mapping( ref position ,stream , ref Detail_Basic_ModelType_ , header ) ;
    Mapping( ref position ,stream , ref Detail_Basic_FacingType_ , header ) ;
    Mapping( ref position ,stream , ref Detail_Soft_EnableSoft_ , header ) ;
    Mapping( ref position ,stream , ref Detail_Soft_Threshold_ , header ) ;
    // Adjusts position using start_position once all of this node's own values are read, so
    // ChildMapping starts from the adjusted offset rather than directly after
    // Detail_Soft_Threshold_.
    AlignFilePosition( ref position ,start_position ) ;
    // Reads the children from the adjusted position through the same ref position, so the caller
    // sees position after them.
    ChildMapping( ref position , stream , header ) ;
}
}
}
}
}
