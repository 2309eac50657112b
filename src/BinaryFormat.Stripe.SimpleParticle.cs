/*
 * Holds two pieces of the binary effect format: the stripe emitter's settings with one accessor
 * per setting, and the routine that maps every simple particle setting against a byte stream. The
 * stripe side stores each setting in a public field named Category_Group_Setting_ and returns it
 * through a same-named method without the trailing underscore. The simple particle Mapping walks
 * its fields in one fixed sequence, passing a single cursor by reference to each call and
 * advancing it directly in two places. After the last field the cursor is aligned against the
 * caller's start_position, and then child mapping continues from that same cursor.
 */
using System;
namespace Fenvarex;

public partial class EffectSystem
{
    public partial class fileformat
    {
        public partial class BinaryFormat
        {
            public partial class EffectEmitter_Stripe : Base
            {
                #region メンバ変数
                /// <summary>
                /// The fields are public and the accessor methods below only return them, with no
                /// check, default or conversion in between. Whatever is assigned to a field
                /// directly, including null strings or out-of-range numbers, is exactly what its
                /// accessor hands back.
                /// </summary>
                public System.String Basic_Meta_Name_;
                /// <summary>
                /// Uses the same MathUtil.color_rgba type as the color, range and specular fields
                /// further down.
                /// </summary>
                public MathUtil.color_rgba Basic_Meta_NodeColor_;
                public System.Boolean Basic_Meta_Display_;
                public EffectSystem.NodeTypeConst Basic_Meta_NodeType_;
                /// <summary>
                /// An Int32 stored and returned unchanged; no bit test or mask is applied to it
                /// anywhere in this class.
                /// </summary>
                public System.Int32 Basic_Meta_OptimizeBit_;
                public EffectSystem.EmitterTypeConst Basic_Basic_EmitterType_;
                /// <summary>
                /// Active start, life and their Range companions are all Int32. No bound is
                /// enforced here, so zero or negative values are kept as given.
                /// </summary>
                public System.Int32 Basic_Basic_ActiveStart_;
                public System.Int32 Basic_Basic_ActiveStartRange_;
                public System.Int32 Basic_Basic_Life_;
                public System.Int32 Basic_Basic_LifeRange_;
                /// <summary>
                /// SortPriority is the only Single in the basic group; the values around it are
                /// integers or enums.
                /// </summary>
                public System.Single Basic_Basic_SortPriority_;
                /// <summary>
                /// An embedded type held as one field, like the curve and texture pattern fields
                /// below, and returned as-is by its accessor.
                /// </summary>
                public EffectSystem.embedded.UserData Basic_Basic_UserData_;
                /// <summary>
                /// Parent influence has four enum settings for translate, rotate, scale and alpha,
                /// followed by two Single rates for alpha and color. Color has a rate but no
                /// influence enum of its own.
                /// </summary>
                public EffectSystem.TranslateParentNodeInfluenceTypeConst Basic_ParentNodeInfluence_TranslateParentNodeInfluenceType_;
                public EffectSystem.RotateParentNodeInfluenceTypeConst Basic_ParentNodeInfluence_RotateParentNodeInfluenceType_;
                public EffectSystem.ScaleParentNodeInfluenceTypeConst Basic_ParentNodeInfluence_ScaleParentNodeInfluenceType_;
                public EffectSystem.AlphaParentNodeInfluenceTypeConst Basic_ParentNodeInfluence_AlphaParentNodeInfluenceType_;
                public System.Single Basic_ParentNodeInfluence_ParentAlphaRate_;
                public System.Single Basic_ParentNodeInfluence_ParentColorRate_;
                /// <summary>
                /// The generate type, seed type and seed value are stored next to two complete sets
                /// of repeat settings, Constant and Timing. Nothing in this class picks one set
                /// based on GenerateType, so both sets are always present and both stay readable.
                /// </summary>
                public EffectSystem.GenerateTypeConst Generate_Basic_GenerateType_;
                public EffectSystem.RandomSeedTypeConst Generate_Basic_RandomSeedType_;
                public System.Int32 Generate_Basic_RandomSeed_;
                public System.Int32 Generate_Constant_GenerateCount_;
                public System.Int32 Generate_Constant_GenerateTime_;
                /// <summary>
                /// This is the Constant set's endless flag. The Timing set has its own separate
                /// flag, and changing one does not affect the other.
                /// </summary>
                public System.Boolean Generate_Constant_EndlessRepeat_;
                public System.Int32 Generate_Constant_RepeatTime_;
                /// <summary>
                /// Interval and IntervalRange are an integer pair, following the same
                /// value-plus-range pattern as ActiveStart and Life above.
                /// </summary>
                public System.Int32 Generate_Constant_Interval_;
                public System.Int32 Generate_Constant_IntervalRange_;
                public System.Boolean Generate_Timing_EndlessRepeat_;
                public System.Int32 Generate_Timing_RepeatCount_;
                /// <summary>
                /// Uses the same CurveFloat type as the blend alpha curve.
                /// </summary>
                public EffectSystem.embedded.CurveFloat Generate_Timing_Timing_;
                /// <summary>
                /// The shape group holds a type, two display-related flags and a model path and
                /// name. Inside is a single Single, while Outside, Slope and Scale are full
                /// vector3d values.
                /// </summary>
                public EffectSystem.GenerateShapeTypeConst GenerateShape_Basic_GenerateShapeType_;
                public System.Boolean GenerateShape_Basic_Display_;
                public System.Boolean GenerateShape_Basic_Normal_;
                /// <summary>
                /// The relative path and the name are separate strings. Either can be null or
                /// empty, and the accessor returns it unchanged.
                /// </summary>
                public System.String GenerateShape_Basic_ModelRelativePath_;
                public System.String GenerateShape_Basic_ModelName_;
                public System.Single GenerateShape_Area_Inside_;
                public MathUtil.vector3d GenerateShape_Area_Outside_;
                public MathUtil.vector3d GenerateShape_Area_Slope_;
                public MathUtil.vector3d GenerateShape_Area_Scale_;
                /// <summary>
                /// Horizontal and vertical areas each store a start and an end angle as Singles. No
                /// ordering between start and end is enforced, so an end below its start is kept as
                /// given.
                /// </summary>
                public System.Single GenerateShape_HorizontalArea_StartAngle_;
                public System.Single GenerateShape_HorizontalArea_EndAngle_;
                public System.Single GenerateShape_VerticalArea_StartAngle_;
                public System.Single GenerateShape_VerticalArea_EndAngle_;
                /// <summary>
                /// Translate, rotate and scale share one layout: a type enum, then value, speed and
                /// acceleration settings. Value and speed each have Initial, Range and Curve, while
                /// acceleration has only Initial and Range.
                /// </summary>
                public EffectSystem.TranslateTypeConst Translate_Basic_TranslateType_;
                public MathUtil.vector3d Translate_Value_Initial_;
                public MathUtil.vector3d Translate_Value_Range_;
                public EffectSystem.embedded.CurveVector3 Translate_Value_Curve_;
                public MathUtil.vector3d Translate_Speed_Initial_;
                public MathUtil.vector3d Translate_Speed_Range_;
                public EffectSystem.embedded.CurveVector3 Translate_Speed_Curve_;
                public MathUtil.vector3d Translate_Acceleration_Initial_;
                public MathUtil.vector3d Translate_Acceleration_Range_;
                /// <summary>
                /// Same layout as the translate group: value and speed each with a curve, and
                /// acceleration without one.
                /// </summary>
                public EffectSystem.RotateTypeConst Rotate_Basic_RotateType_;
                public MathUtil.vector3d Rotate_Value_Initial_;
                public MathUtil.vector3d Rotate_Value_Range_;
                public EffectSystem.embedded.CurveVector3 Rotate_Value_Curve_;
                public MathUtil.vector3d Rotate_Speed_Initial_;
                public MathUtil.vector3d Rotate_Speed_Range_;
                public EffectSystem.embedded.CurveVector3 Rotate_Speed_Curve_;
                public MathUtil.vector3d Rotate_Acceleration_Initial_;
                public MathUtil.vector3d Rotate_Acceleration_Range_;
                /// <summary>
                /// Same layout again. All three scale entries are vector3d, like translate and
                /// rotate.
                /// </summary>
                public EffectSystem.ScaleTypeConst Scale_Basic_ScaleType_;
                public MathUtil.vector3d Scale_Value_Initial_;
                public MathUtil.vector3d Scale_Value_Range_;
                public EffectSystem.embedded.CurveVector3 Scale_Value_Curve_;
                public MathUtil.vector3d Scale_Speed_Initial_;
                public MathUtil.vector3d Scale_Speed_Range_;
                public EffectSystem.embedded.CurveVector3 Scale_Speed_Curve_;
                public MathUtil.vector3d Scale_Acceleration_Initial_;
                public MathUtil.vector3d Scale_Acceleration_Range_;
                /// <summary>
                /// The color type, flat flag and random sync flag apply to the whole stripe.
                /// Per-vertex colors follow, with only a left-top set and a right-top set in this
                /// class.
                /// </summary>
                public EffectSystem.ColorTypeConst Color_Basic_ColorType_;
                public System.Boolean Color_Basic_Flat_;
                public System.Boolean Color_Basic_RandomSync_;
                /// <summary>
                /// Each vertex set holds Value, Range, a per-channel random sync flag and a
                /// CurveColor, in that order. The right-top set below mirrors it field for field.
                /// </summary>
                public MathUtil.color_rgba Color_VertexLeftTop_Value_;
                public MathUtil.color_rgba Color_VertexLeftTop_Range_;
                public System.Boolean Color_VertexLeftTop_RandomChannelSync_;
                public EffectSystem.embedded.CurveColor Color_VertexLeftTop_Curve_;
                public MathUtil.color_rgba Color_VertexRightTop_Value_;
                public MathUtil.color_rgba Color_VertexRightTop_Range_;
                public System.Boolean Color_VertexRightTop_RandomChannelSync_;
                public EffectSystem.embedded.CurveColor Color_VertexRightTop_Curve_;
                /// <summary>
                /// The blend group stores two mode enums, then an alpha level with its Range and
                /// CurveFloat, then alpha-test settings: an on/off flag, a test type and a
                /// reference value.
                /// </summary>
                public EffectSystem.BlendTypeConst Blend_Basic_BlendType_;
                public EffectSystem.BlendAlphaTypeConst Blend_Basic_BlendAlphaType_;
                public System.Single Blend_Basic_Alpha_;
                public System.Single Blend_Basic_Range_;
                public EffectSystem.embedded.CurveFloat Blend_Basic_Curve_;
                /// <summary>
                /// AlphaTest is kept separately from AlphaTestType and AlphaRef, so those two
                /// values stay stored even when the flag is false.
                /// </summary>
                public System.Boolean Blend_Basic_AlphaTest_;
                public EffectSystem.AlphaTestTypeConst Blend_Basic_AlphaTestType_;
                public System.Single Blend_Basic_AlphaRef_;
                /// <summary>
                /// Draw control holds culling and depth-write flags, a depth test type and a Single
                /// fog amount.
                /// </summary>
                public System.Boolean Material_DrawControl_Culling_;
                public System.Boolean Material_DrawControl_DepthWrite_;
                public EffectSystem.DepthTestTypeConst Material_DrawControl_DepthTestType_;
                public System.Single Material_DrawControl_FogEffect_;
                /// <summary>
                /// The texture basic settings (draw type, specular factor and specular color) apply
                /// to the emitter as a whole rather than to one layer.
                /// </summary>
                public EffectSystem.TextureDrawTypeConst Texture_Basic_TextureDrawType_;
                public System.Single Texture_Basic_SpecularFactor_;
                public MathUtil.color_rgba Texture_Basic_SpecularColor_;
                /// <summary>
                /// Layer1 and Layer2 carry identical field sets: picture path and name, address,
                /// filter and animation types, animation speed, crop settings, two scroll speeds
                /// and a pattern. A setting added to one layer does not exist on the other unless
                /// it is added there too.
                /// </summary>
                public System.String Texture_Layer1_PictureRelativePath_;
                public System.String Texture_Layer1_PictureName_;
                public EffectSystem.TextureAddressTypeConst Texture_Layer1_TextureAddressType_;
                public EffectSystem.TextureFilterTypeConst Texture_Layer1_TextureFilterType_;
                public EffectSystem.TextureAnimationTypeConst Texture_Layer1_TextureAnimationType_;
                /// <summary>
                /// AnimationSpeed is an Int32, while the scroll speeds below are Singles.
                /// </summary>
                public System.Int32 Texture_Layer1_AnimationSpeed_;
                public EffectSystem.TextureCropAnimationTypeConst Texture_Layer1_TextureCropAnimationType_;
                public System.Boolean Texture_Layer1_CropRandom_;
                /// <summary>
                /// No check for zero or negative counts happens here. The value is returned exactly
                /// as stored.
                /// </summary>
                public System.Int32 Texture_Layer1_CropCount_;
                public System.Single Texture_Layer1_HScrollSpeed_;
                public System.Single Texture_Layer1_VScrollSpeed_;
                /// <summary>
                /// The embedded texture pattern is held separately from the picture path and name
                /// strings above.
                /// </summary>
                public EffectSystem.embedded.Texture Texture_Layer1_Pattern_;
                /// <summary>
                /// The second layer's set, matching Layer1 one for one.
                /// </summary>
                public System.String Texture_Layer2_PictureRelativePath_;
                public System.String Texture_Layer2_PictureName_;
                public EffectSystem.TextureAddressTypeConst Texture_Layer2_TextureAddressType_;
                public EffectSystem.TextureFilterTypeConst Texture_Layer2_TextureFilterType_;
                public EffectSystem.TextureAnimationTypeConst Texture_Layer2_TextureAnimationType_;
                public System.Int32 Texture_Layer2_AnimationSpeed_;
                public EffectSystem.TextureCropAnimationTypeConst Texture_Layer2_TextureCropAnimationType_;
                public System.Boolean Texture_Layer2_CropRandom_;
                public System.Int32 Texture_Layer2_CropCount_;
                public System.Single Texture_Layer2_HScrollSpeed_;
                public System.Single Texture_Layer2_VScrollSpeed_;
                public EffectSystem.embedded.Texture Texture_Layer2_Pattern_;
                /// <summary>
                /// Deformation consists of this one Single.
                /// </summary>
                public System.Single Deformation_Vertex_Value_;
                /// <summary>
                /// The detail group holds the stripe type and facing type enums, followed by the
                /// soft flag and its Single threshold.
                /// </summary>
                public EffectSystem.StripeTypeConst Detail_Basic_StripeType_;
                public EffectSystem.FacingTypeConst Detail_Basic_FacingType_;
                /// <summary>
                /// EnableSoft and Threshold are separate fields, so the threshold stays stored even
                /// while the flag is false.
                /// </summary>
                public System.Boolean Detail_Soft_EnableSoft_;
                public System.Single Detail_Soft_Threshold_;
                #endregion
                /// <summary>
                /// Each accessor returns its field directly, in the same order the fields are
                /// declared. They have no side effects, so calling them in any order or more than
                /// once gives the same result until a field is assigned.
                /// </summary>
                public System.String Basic_Meta_Name() { return this.Basic_Meta_Name_; }
                public MathUtil.color_rgba Basic_Meta_NodeColor() { return this.Basic_Meta_NodeColor_; }
                public System.Boolean Basic_Meta_Display() { return this.Basic_Meta_Display_; }
                public EffectSystem.NodeTypeConst Basic_Meta_NodeType() { return this.Basic_Meta_NodeType_; }
                public System.Int32 Basic_Meta_OptimizeBit() { return this.Basic_Meta_OptimizeBit_; }
                public EffectSystem.EmitterTypeConst Basic_Basic_EmitterType() { return this.Basic_Basic_EmitterType_; }
                public System.Int32 Basic_Basic_ActiveStart() { return this.Basic_Basic_ActiveStart_; }
                public System.Int32 Basic_Basic_ActiveStartRange() { return this.Basic_Basic_ActiveStartRange_; }
                public System.Int32 Basic_Basic_Life() { return this.Basic_Basic_Life_; }
                public System.Int32 Basic_Basic_LifeRange() { return this.Basic_Basic_LifeRange_; }
                public System.Single Basic_Basic_SortPriority() { return this.Basic_Basic_SortPriority_; }
                public EffectSystem.embedded.UserData Basic_Basic_UserData() { return this.Basic_Basic_UserData_; }
                public EffectSystem.TranslateParentNodeInfluenceTypeConst Basic_ParentNodeInfluence_TranslateParentNodeInfluenceType() { return this.Basic_ParentNodeInfluence_TranslateParentNodeInfluenceType_; }
                public EffectSystem.RotateParentNodeInfluenceTypeConst Basic_ParentNodeInfluence_RotateParentNodeInfluenceType() { return this.Basic_ParentNodeInfluence_RotateParentNodeInfluenceType_; }
                public EffectSystem.ScaleParentNodeInfluenceTypeConst Basic_ParentNodeInfluence_ScaleParentNodeInfluenceType() { return this.Basic_ParentNodeInfluence_ScaleParentNodeInfluenceType_; }
                public EffectSystem.AlphaParentNodeInfluenceTypeConst Basic_ParentNodeInfluence_AlphaParentNodeInfluenceType() { return this.Basic_ParentNodeInfluence_AlphaParentNodeInfluenceType_; }
                public System.Single Basic_ParentNodeInfluence_ParentAlphaRate() { return this.Basic_ParentNodeInfluence_ParentAlphaRate_; }
                public System.Single Basic_ParentNodeInfluence_ParentColorRate() { return this.Basic_ParentNodeInfluence_ParentColorRate_; }
                public EffectSystem.GenerateTypeConst Generate_Basic_GenerateType() { return this.Generate_Basic_GenerateType_; }
                public EffectSystem.RandomSeedTypeConst Generate_Basic_RandomSeedType() { return this.Generate_Basic_RandomSeedType_; }
                public System.Int32 Generate_Basic_RandomSeed() { return this.Generate_Basic_RandomSeed_; }
                public System.Int32 Generate_Constant_GenerateCount() { return this.Generate_Constant_GenerateCount_; }
                public System.Int32 Generate_Constant_GenerateTime() { return this.Generate_Constant_GenerateTime_; }
                public System.Boolean Generate_Constant_EndlessRepeat() { return this.Generate_Constant_EndlessRepeat_; }
                public System.Int32 Generate_Constant_RepeatTime() { return this.Generate_Constant_RepeatTime_; }
                public System.Int32 Generate_Constant_Interval() { return this.Generate_Constant_Interval_; }
                public System.Int32 Generate_Constant_IntervalRange() { return this.Generate_Constant_IntervalRange_; }
                public System.Boolean Generate_Timing_EndlessRepeat() { return this.Generate_Timing_EndlessRepeat_; }
                public System.Int32 Generate_Timing_RepeatCount() { return this.Generate_Timing_RepeatCount_; }
                public EffectSystem.embedded.CurveFloat Generate_Timing_Timing() { return this.Generate_Timing_Timing_; }
                public EffectSystem.GenerateShapeTypeConst GenerateShape_Basic_GenerateShapeType() { return this.GenerateShape_Basic_GenerateShapeType_; }
                public System.Boolean GenerateShape_Basic_Display() { return this.GenerateShape_Basic_Display_; }
                public System.Boolean GenerateShape_Basic_Normal() { return this.GenerateShape_Basic_Normal_; }
                public System.String GenerateShape_Basic_ModelRelativePath() { return this.GenerateShape_Basic_ModelRelativePath_; }
                public System.String GenerateShape_Basic_ModelName() { return this.GenerateShape_Basic_ModelName_; }
                public System.Single GenerateShape_Area_Inside() { return this.GenerateShape_Area_Inside_; }
                public MathUtil.vector3d GenerateShape_Area_Outside() { return this.GenerateShape_Area_Outside_; }
                public MathUtil.vector3d GenerateShape_Area_Slope() { return this.GenerateShape_Area_Slope_; }
                public MathUtil.vector3d GenerateShape_Area_Scale() { return this.GenerateShape_Area_Scale_; }
                public System.Single GenerateShape_HorizontalArea_StartAngle() { return this.GenerateShape_HorizontalArea_StartAngle_; }
                public System.Single GenerateShape_HorizontalArea_EndAngle() { return this.GenerateShape_HorizontalArea_EndAngle_; }
                public System.Single GenerateShape_VerticalArea_StartAngle() { return this.GenerateShape_VerticalArea_StartAngle_; }
                public System.Single GenerateShape_VerticalArea_EndAngle() { return this.GenerateShape_VerticalArea_EndAngle_; }
                public EffectSystem.TranslateTypeConst Translate_Basic_TranslateType() { return this.Translate_Basic_TranslateType_; }
                public MathUtil.vector3d Translate_Value_Initial() { return this.Translate_Value_Initial_; }
                public MathUtil.vector3d Translate_Value_Range() { return this.Translate_Value_Range_; }
                public EffectSystem.embedded.CurveVector3 Translate_Value_Curve() { return this.Translate_Value_Curve_; }
                public MathUtil.vector3d Translate_Speed_Initial() { return this.Translate_Speed_Initial_; }
                public MathUtil.vector3d Translate_Speed_Range() { return this.Translate_Speed_Range_; }
                public EffectSystem.embedded.CurveVector3 Translate_Speed_Curve() { return this.Translate_Speed_Curve_; }
                public MathUtil.vector3d Translate_Acceleration_Initial() { return this.Translate_Acceleration_Initial_; }
                public MathUtil.vector3d Translate_Acceleration_Range() { return this.Translate_Acceleration_Range_; }
                public EffectSystem.RotateTypeConst Rotate_Basic_RotateType() { return this.Rotate_Basic_RotateType_; }
                public MathUtil.vector3d Rotate_Value_Initial() { return this.Rotate_Value_Initial_; }
                public MathUtil.vector3d Rotate_Value_Range() { return this.Rotate_Value_Range_; }
                public EffectSystem.embedded.CurveVector3 Rotate_Value_Curve() { return this.Rotate_Value_Curve_; }
                public MathUtil.vector3d Rotate_Speed_Initial() { return this.Rotate_Speed_Initial_; }
                public MathUtil.vector3d Rotate_Speed_Range() { return this.Rotate_Speed_Range_; }
                public EffectSystem.embedded.CurveVector3 Rotate_Speed_Curve() { return this.Rotate_Speed_Curve_; }
                public MathUtil.vector3d Rotate_Acceleration_Initial() { return this.Rotate_Acceleration_Initial_; }
                public MathUtil.vector3d Rotate_Acceleration_Range() { return this.Rotate_Acceleration_Range_; }
                public EffectSystem.ScaleTypeConst Scale_Basic_ScaleType() { return this.Scale_Basic_ScaleType_; }
                public MathUtil.vector3d Scale_Value_Initial() { return this.Scale_Value_Initial_; }
                public MathUtil.vector3d Scale_Value_Range() { return this.Scale_Value_Range_; }
                public EffectSystem.embedded.CurveVector3 Scale_Value_Curve() { return this.Scale_Value_Curve_; }
                public MathUtil.vector3d Scale_Speed_Initial() { return this.Scale_Speed_Initial_; }
                public MathUtil.vector3d Scale_Speed_Range() { return this.Scale_Speed_Range_; }
                public EffectSystem.embedded.CurveVector3 Scale_Speed_Curve() { return this.Scale_Speed_Curve_; }
                public MathUtil.vector3d Scale_Acceleration_Initial() { return this.Scale_Acceleration_Initial_; }
                public MathUtil.vector3d Scale_Acceleration_Range() { return this.Scale_Acceleration_Range_; }
                public EffectSystem.ColorTypeConst Color_Basic_ColorType() { return this.Color_Basic_ColorType_; }
                public System.Boolean Color_Basic_Flat() { return this.Color_Basic_Flat_; }
                public System.Boolean Color_Basic_RandomSync() { return this.Color_Basic_RandomSync_; }
                /// <summary>
                /// Left-top and right-top accessors come in matching groups of four: value, range,
                /// channel sync and curve.
                /// </summary>
                public MathUtil.color_rgba Color_VertexLeftTop_Value() { return this.Color_VertexLeftTop_Value_; }
                public MathUtil.color_rgba Color_VertexLeftTop_Range() { return this.Color_VertexLeftTop_Range_; }
                public System.Boolean Color_VertexLeftTop_RandomChannelSync() { return this.Color_VertexLeftTop_RandomChannelSync_; }
                public EffectSystem.embedded.CurveColor Color_VertexLeftTop_Curve() { return this.Color_VertexLeftTop_Curve_; }
                public MathUtil.color_rgba Color_VertexRightTop_Value() { return this.Color_VertexRightTop_Value_; }
                public MathUtil.color_rgba Color_VertexRightTop_Range() { return this.Color_VertexRightTop_Range_; }
                public System.Boolean Color_VertexRightTop_RandomChannelSync() { return this.Color_VertexRightTop_RandomChannelSync_; }
                public EffectSystem.embedded.CurveColor Color_VertexRightTop_Curve() { return this.Color_VertexRightTop_Curve_; }
                public EffectSystem.BlendTypeConst Blend_Basic_BlendType() { return this.Blend_Basic_BlendType_; }
                public EffectSystem.BlendAlphaTypeConst Blend_Basic_BlendAlphaType() { return this.Blend_Basic_BlendAlphaType_; }
                public System.Single Blend_Basic_Alpha() { return this.Blend_Basic_Alpha_; }
                public System.Single Blend_Basic_Range() { return this.Blend_Basic_Range_; }
                public EffectSystem.embedded.CurveFloat Blend_Basic_Curve() { return this.Blend_Basic_Curve_; }
                public System.Boolean Blend_Basic_AlphaTest() { return this.Blend_Basic_AlphaTest_; }
                public EffectSystem.AlphaTestTypeConst Blend_Basic_AlphaTestType() { return this.Blend_Basic_AlphaTestType_; }
                public System.Single Blend_Basic_AlphaRef() { return this.Blend_Basic_AlphaRef_; }
                public System.Boolean Material_DrawControl_Culling() { return this.Material_DrawControl_Culling_; }
                public System.Boolean Material_DrawControl_DepthWrite() { return this.Material_DrawControl_DepthWrite_; }
                public EffectSystem.DepthTestTypeConst Material_DrawControl_DepthTestType() { return this.Material_DrawControl_DepthTestType_; }
                public System.Single Material_DrawControl_FogEffect() { return this.Material_DrawControl_FogEffect_; }
                public EffectSystem.TextureDrawTypeConst Texture_Basic_TextureDrawType() { return this.Texture_Basic_TextureDrawType_; }
                public System.Single Texture_Basic_SpecularFactor() { return this.Texture_Basic_SpecularFactor_; }
                public MathUtil.color_rgba Texture_Basic_SpecularColor() { return this.Texture_Basic_SpecularColor_; }
                /// <summary>
                /// The Layer1 accessors run in declaration order; the Layer2 block below repeats
                /// the same sequence.
                /// </summary>
                public System.String Texture_Layer1_PictureRelativePath() { return this.Texture_Layer1_PictureRelativePath_; }
                public System.String Texture_Layer1_PictureName() { return this.Texture_Layer1_PictureName_; }
                public EffectSystem.TextureAddressTypeConst Texture_Layer1_TextureAddressType() { return this.Texture_Layer1_TextureAddressType_; }
                public EffectSystem.TextureFilterTypeConst Texture_Layer1_TextureFilterType() { return this.Texture_Layer1_TextureFilterType_; }
                public EffectSystem.TextureAnimationTypeConst Texture_Layer1_TextureAnimationType() { return this.Texture_Layer1_TextureAnimationType_; }
                public System.Int32 Texture_Layer1_AnimationSpeed() { return this.Texture_Layer1_AnimationSpeed_; }
                public EffectSystem.TextureCropAnimationTypeConst Texture_Layer1_TextureCropAnimationType() { return this.Texture_Layer1_TextureCropAnimationType_; }
                public System.Boolean Texture_Layer1_CropRandom() { return this.Texture_Layer1_CropRandom_; }
                public System.Int32 Texture_Layer1_CropCount() { return this.Texture_Layer1_CropCount_; }
                public System.Single Texture_Layer1_HScrollSpeed() { return this.Texture_Layer1_HScrollSpeed_; }
                public System.Single Texture_Layer1_VScrollSpeed() { return this.Texture_Layer1_VScrollSpeed_; }
                public EffectSystem.embedded.Texture Texture_Layer1_Pattern() { return this.Texture_Layer1_Pattern_; }
                public System.String Texture_Layer2_PictureRelativePath() { return this.Texture_Layer2_PictureRelativePath_; }
                public System.String Texture_Layer2_PictureName() { return this.Texture_Layer2_PictureName_; }
                public EffectSystem.TextureAddressTypeConst Texture_Layer2_TextureAddressType() { return this.Texture_Layer2_TextureAddressType_; }
                public EffectSystem.TextureFilterTypeConst Texture_Layer2_TextureFilterType() { return this.Texture_Layer2_TextureFilterType_; }
                public EffectSystem.TextureAnimationTypeConst Texture_Layer2_TextureAnimationType() { return this.Texture_Layer2_TextureAnimationType_; }
                public System.Int32 Texture_Layer2_AnimationSpeed() { return this.Texture_Layer2_AnimationSpeed_; }
                public EffectSystem.TextureCropAnimationTypeConst Texture_Layer2_TextureCropAnimationType() { return this.Texture_Layer2_TextureCropAnimationType_; }
                public System.Boolean Texture_Layer2_CropRandom() { return this.Texture_Layer2_CropRandom_; }
                public System.Int32 Texture_Layer2_CropCount() { return this.Texture_Layer2_CropCount_; }
                public System.Single Texture_Layer2_HScrollSpeed() { return this.Texture_Layer2_HScrollSpeed_; }
                public System.Single Texture_Layer2_VScrollSpeed() { return this.Texture_Layer2_VScrollSpeed_; }
                public EffectSystem.embedded.Texture Texture_Layer2_Pattern() { return this.Texture_Layer2_Pattern_; }
                /// <summary>
                /// The remaining accessors cover deformation and the detail group, ending with the
                /// soft threshold.
                /// </summary>
                public System.Single Deformation_Vertex_Value() { return this.Deformation_Vertex_Value_; }
                public EffectSystem.StripeTypeConst Detail_Basic_StripeType() { return this.Detail_Basic_StripeType_; }
                public EffectSystem.FacingTypeConst Detail_Basic_FacingType() { return this.Detail_Basic_FacingType_; }
                public System.Boolean Detail_Soft_EnableSoft() { return this.Detail_Soft_EnableSoft_; }
                public System.Single Detail_Soft_Threshold() { return this.Detail_Soft_Threshold_; }
            }

            public partial class EffectEmitter_SimpleParticle : EffectSystem.fileformat.BinaryFormat.Base
            {
                /// <summary>
                /// Maps every field in one hard-coded sequence. Every call shares the cursor
                /// position by reference, so each mapping starts where the previous one left the
                /// cursor. Moving, adding or removing a call shifts every field after it. The
                /// header is passed to every field mapping, while start_position is used only for
                /// the alignment step at the end.
                /// </summary>
                public void Mapping(ref int position, byte[] stream, EffectSystem.fileformat.BinaryFormat.Header header, int start_position)
                {
                    // The meta group comes first: name string, node color, display flag, node type
                    // and optimize value.
                    this.Mapping(ref position, stream, ref this.Basic_Meta_Name_, header);
                    this.Mapping(ref position, stream, ref this.Basic_Meta_NodeColor_, header);
                    this.Mapping(ref position, stream, ref this.Basic_Meta_Display_, header);
                    this.Mapping(ref position, stream, ref this.Basic_Meta_NodeType_, header);
                    this.Mapping(ref position, stream, ref this.Basic_Meta_OptimizeBit_, header);
                    // Emitter type, active start and life pairs, then sort priority, in the same
                    // order as the stripe fields declare them.
                    this.Mapping(ref position, stream, ref this.Basic_Basic_EmitterType_, header);
                    this.Mapping(ref position, stream, ref this.Basic_Basic_ActiveStart_, header);
                    this.Mapping(ref position, stream, ref this.Basic_Basic_ActiveStartRange_, header);
                    this.Mapping(ref position, stream, ref this.Basic_Basic_Life_, header);
                    this.Mapping(ref position, stream, ref this.Basic_Basic_LifeRange_, header);
                    this.Mapping(ref position, stream, ref this.Basic_Basic_SortPriority_, header);
                    // ZSort sits between SortPriority and UserData in this sequence. Any
                    // reordering has to keep it in that slot, or every later field lands on the
                    // wrong position.
                    this.Mapping(ref position, stream, ref this.Basic_Basic_ZSort_, header);
                    this.Mapping(ref position, stream, ref this.Basic_Basic_UserData_, header);
                    // The four parent influence enums, then the alpha and color rates, in the same
                    // order as the stripe fields.
                    this.Mapping(ref position, stream, ref this.Basic_ParentNodeInfluence_TranslateParentNodeInfluenceType_, header);
                    this.Mapping(ref position, stream, ref this.Basic_ParentNodeInfluence_RotateParentNodeInfluenceType_, header);
                    this.Mapping(ref position, stream, ref this.Basic_ParentNodeInfluence_ScaleParentNodeInfluenceType_, header);
                    this.Mapping(ref position, stream, ref this.Basic_ParentNodeInfluence_AlphaParentNodeInfluenceType_, header);
                    this.Mapping(ref position, stream, ref this.Basic_ParentNodeInfluence_ParentAlphaRate_, header);
                    this.Mapping(ref position, stream, ref this.Basic_ParentNodeInfluence_ParentColorRate_, header);
                    // Both the Constant and Timing generation settings are mapped unconditionally.
                    // No branch on GenerateType skips either set, so their positions in the
                    // sequence stay fixed.
                    this.Mapping(ref position, stream, ref this.Generate_Basic_GenerateType_, header);
                    this.Mapping(ref position, stream, ref this.Generate_Basic_RandomSeedType_, header);
                    this.Mapping(ref position, stream, ref this.Generate_Basic_RandomSeed_, header);
                    this.Mapping(ref position, stream, ref this.Generate_Constant_GenerateCount_, header);
                    this.Mapping(ref position, stream, ref this.Generate_Constant_GenerateTime_, header);
                    this.Mapping(ref position, stream, ref this.Generate_Constant_EndlessRepeat_, header);
                    this.Mapping(ref position, stream, ref this.Generate_Constant_RepeatTime_, header);
                    this.Mapping(ref position, stream, ref this.Generate_Constant_Interval_, header);
                    this.Mapping(ref position, stream, ref this.Generate_Constant_IntervalRange_, header);
                    this.Mapping(ref position, stream, ref this.Generate_Timing_EndlessRepeat_, header);
                    this.Mapping(ref position, stream, ref this.Generate_Timing_RepeatCount_, header);
                    // The timing curve closes the generate group, just before the shape type.
                    this.Mapping(ref position, stream, ref this.Generate_Timing_Timing_, header);
                    this.Mapping(ref position, stream, ref this.GenerateShape_Basic_GenerateShapeType_, header);
                    // These two flags get an extra argument of 1, unlike the earlier Boolean
                    // mappings such as the endless-repeat flags. The pair is followed directly by
                    // a two-position advance of the cursor.
                    this.Mapping(ref position, stream, ref this.GenerateShape_Basic_Display_, header, 1);
                    this.Mapping(ref position, stream, ref this.GenerateShape_Basic_Normal_, header, 1);
                    // Moves the cursor forward by two without assigning any field, so those
                    // positions are skipped. Without this step, the model path mapping would begin
                    // two positions earlier and every field after it would be shifted by the same
                    // two.
                    position += 2;
                    // Model path and name follow the skip. The area values and the angle pairs
                    // come next, in the same order as the stripe fields.
                    this.Mapping(ref position, stream, ref this.GenerateShape_Basic_ModelRelativePath_, header);
                    this.Mapping(ref position, stream, ref this.GenerateShape_Basic_ModelName_, header);
                    this.Mapping(ref position, stream, ref this.GenerateShape_Area_Inside_, header);
                    this.Mapping(ref position, stream, ref this.GenerateShape_Area_Outside_, header);
                    this.Mapping(ref position, stream, ref this.GenerateShape_Area_Slope_, header);
                    this.Mapping(ref position, stream, ref this.GenerateShape_Area_Scale_, header);
                    this.Mapping(ref position, stream, ref this.GenerateShape_HorizontalArea_StartAngle_, header);
                    this.Mapping(ref position, stream, ref this.GenerateShape_HorizontalArea_EndAngle_, header);
                    this.Mapping(ref position, stream, ref this.GenerateShape_VerticalArea_StartAngle_, header);
                    this.Mapping(ref position, stream, ref this.GenerateShape_VerticalArea_EndAngle_, header);
                    // The translate group is mapped in full: type, value and speed each with
                    // Initial, Range and Curve, then acceleration Initial and Range.
                    this.Mapping(ref position, stream, ref this.Translate_Basic_TranslateType_, header);
                    this.Mapping(ref position, stream, ref this.Translate_Value_Initial_, header);
                    this.Mapping(ref position, stream, ref this.Translate_Value_Range_, header);
                    this.Mapping(ref position, stream, ref this.Translate_Value_Curve_, header);
                    this.Mapping(ref position, stream, ref this.Translate_Speed_Initial_, header);
                    this.Mapping(ref position, stream, ref this.Translate_Speed_Range_, header);
                    this.Mapping(ref position, stream, ref this.Translate_Speed_Curve_, header);
                    this.Mapping(ref position, stream, ref this.Translate_Acceleration_Initial_, header);
                    this.Mapping(ref position, stream, ref this.Translate_Acceleration_Range_, header);
                    // The sequence goes straight from translate to scale, with no rotate fields
                    // mapped in between. The scale fields mapped here are the X-suffixed ones, in
                    // the same value, speed and acceleration pattern.
                    this.Mapping(ref position, stream, ref this.Scale_Basic_ScaleType_, header);
                    this.Mapping(ref position, stream, ref this.Scale_Value_InitialX_, header);
                    this.Mapping(ref position, stream, ref this.Scale_Value_RangeX_, header);
                    this.Mapping(ref position, stream, ref this.Scale_Value_CurveX_, header);
                    this.Mapping(ref position, stream, ref this.Scale_Speed_InitialX_, header);
                    this.Mapping(ref position, stream, ref this.Scale_Speed_RangeX_, header);
                    this.Mapping(ref position, stream, ref this.Scale_Speed_CurveX_, header);
                    this.Mapping(ref position, stream, ref this.Scale_Acceleration_InitialX_, header);
                    this.Mapping(ref position, stream, ref this.Scale_Acceleration_RangeX_, header);
                    // Color is mapped as a type followed by one Center set of value, range,
                    // channel sync and curve. No other per-vertex set is mapped.
                    this.Mapping(ref position, stream, ref this.Color_Basic_ColorType_, header);
                    this.Mapping(ref position, stream, ref this.Color_Center_Value_, header);
                    this.Mapping(ref position, stream, ref this.Color_Center_Range_, header);
                    this.Mapping(ref position, stream, ref this.Color_Center_RandomChannelSync_, header);
                    this.Mapping(ref position, stream, ref this.Color_Center_Curve_, header);
                    // The blend group is mapped in the same order as the stripe fields: mode
                    // enums, alpha with range and curve, then the test flag, test type and
                    // reference.
                    this.Mapping(ref position, stream, ref this.Blend_Basic_BlendType_, header);
                    this.Mapping(ref position, stream, ref this.Blend_Basic_BlendAlphaType_, header);
                    this.Mapping(ref position, stream, ref this.Blend_Basic_Alpha_, header);
                    this.Mapping(ref position, stream, ref this.Blend_Basic_Range_, header);
                    this.Mapping(ref position, stream, ref this.Blend_Basic_Curve_, header);
                    this.Mapping(ref position, stream, ref this.Blend_Basic_AlphaTest_, header);
                    this.Mapping(ref position, stream, ref this.Blend_Basic_AlphaTestType_, header);
                    this.Mapping(ref position, stream, ref this.Blend_Basic_AlphaRef_, header);
                    // The culling and depth-write flags follow the same pattern as the shape
                    // display flags: each gets the extra argument of 1, and a fixed two-position
                    // skip comes after the pair.
                    this.Mapping(ref position, stream, ref this.Material_DrawControl_Culling_, header, 1);
                    this.Mapping(ref position, stream, ref this.Material_DrawControl_DepthWrite_, header, 1);
                    // Skips two positions before the depth test type. Dropping this skip would
                    // shift DepthTestType and every later field back by two, just as with the
                    // earlier skip.
                    position += 2;
                    this.Mapping(ref position, stream, ref this.Material_DrawControl_DepthTestType_, header);
                    // FogEffect is the last draw-control value before the texture settings.
                    this.Mapping(ref position, stream, ref this.Material_DrawControl_FogEffect_, header);
                    // Of the texture settings, only the first layer's picture path, picture name
                    // and filter type are mapped. Specular values, the other Layer1 settings and
                    // Layer2 do not appear in this sequence.
                    this.Mapping(ref position, stream, ref this.Texture_Layer1_PictureRelativePath_, header);
                    this.Mapping(ref position, stream, ref this.Texture_Layer1_PictureName_, header);
                    this.Mapping(ref position, stream, ref this.Texture_Layer1_TextureFilterType_, header);
                    // The soft flag is mapped without the extra argument and without a following
                    // skip, and the threshold comes directly after it.
                    this.Mapping(ref position, stream, ref this.Detail_Soft_EnableSoft_, header);
                    this.Mapping(ref position, stream, ref this.Detail_Soft_Threshold_, header);
                    // Runs after the last field and before any child, adjusting the cursor with
                    // the start_position the caller passed in. Child mapping therefore begins from
                    // the adjusted position, not necessarily right after the threshold.
                    this.AlignFilePosition(ref position, start_position);
                    // Children are mapped last, with the same cursor passed by reference. Any
                    // advance made during child mapping is also visible to this method's caller
                    // through position.
                    this.ChildMapping(ref position, stream, header);
                }
            }
        }
    }
}
