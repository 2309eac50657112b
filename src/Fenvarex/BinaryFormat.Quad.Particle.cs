/*
 * Decodes a quad emitter's settings from a byte array into its fields, and declares the fields and
 * getters of a particle emitter. EffectEmitter_Quad.Mapping moves through the stream in one fixed
 * order. It passes a single ref cursor to one Mapping overload per field, so each read starts
 * where the previous one stopped. Two pairs of flags are read with an extra argument of 1, and
 * each pair is followed by a hand-written 2-step skip of the cursor. After the last field the
 * cursor is aligned relative to the emitter's start offset, and ChildMapping then carries on into
 * nested nodes with that same cursor. EffectEmitter_Particle holds a similar set of public fields,
 * with one-line getters for those from Basic_Meta_Name_ through Texture_Basic_SpecularColor_.
 */
namespace Fenvarex
{
public partial class EffectSystem
{
    public partial class fileformat
    {
        public partial class BinaryFormat
        {
            public partial class EffectEmitter_Quad : Base
            {
                /// <summary>
                /// Fills this emitter's fields from stream, starting at position, and leaves
                /// position past this emitter's data and its children, so a caller reading a run of
                /// nodes can pass the same variable on. start_position must be the offset where
                /// this emitter's record began; only the final alignment step uses it. header is
                /// passed unchanged to every call. The order of the calls is the layout itself:
                /// inserting, removing or swapping one call moves every later field onto other
                /// bytes, and nothing in this method checks for that.
                /// </summary>
                public void Mapping(
                    ref int position,
                    byte[] stream,
                    Header header,
                    int start_position)
                {
                    //--------------------------------------------------------------
                    // Meta
                    //--------------------------------------------------------------
                    Mapping(ref position, stream, ref Basic_Meta_Name_,      header);
                    // The overload is picked by the C# type of the ref field, so changing a
                    // field's declared type changes which reader runs and how far this call moves
                    // the cursor, even when the call itself is untouched.
                    Mapping(ref position, stream, ref Basic_Meta_NodeColor_, header);
                    Mapping(ref position, stream, ref Basic_Meta_Display_,   header);
                    Mapping(ref position, stream, ref Basic_Meta_NodeType_,  header);
                    // OptimizeBit_ is stored as read. No later call depends on its value, and
                    // every call in this method runs unconditionally, so all fields below are
                    // always read whatever bits it holds.
                    Mapping(ref position, stream, ref Basic_Meta_OptimizeBit_, header);

                    //--------------------------------------------------------------
                    // Basic
                    //--------------------------------------------------------------
                    Mapping(ref position, stream, ref Basic_Basic_EmitterType_,       header);
                    // The Basic group follows Meta directly. The cursor is moved by hand in this
                    // method only at the two 2-step skips and at the final alignment; every other
                    // advance comes from the overloads.
                    Mapping(ref position, stream, ref Basic_Basic_ActiveStart_,       header);
                    Mapping(ref position, stream, ref Basic_Basic_ActiveStartRange_,  header);
                    // Fields that have a Range partner are read value first and range second. That
                    // pairing repeats in Translate, Rotate, Scale, Blend, the color panels and the
                    // deformation vertices.
                    Mapping(ref position, stream, ref Basic_Basic_Life_,              header);
                    Mapping(ref position, stream, ref Basic_Basic_LifeRange_,         header);
                    Mapping(ref position, stream, ref Basic_Basic_SortPriority_,      header);
                    Mapping(ref position, stream, ref Basic_Basic_ZSort_,             header);
                    // UserData has an embedded composite type, so how far the cursor moves here is
                    // decided by that type's overload and not by this method. Every offset after
                    // this point depends on it.
                    Mapping(ref position, stream, ref Basic_Basic_UserData_,          header);

                    //--------------------------------------------------------------
                    // ParentNodeInfluence
                    //--------------------------------------------------------------
                    Mapping(ref position, stream, ref Basic_ParentNodeInfluence_TranslateParentNodeInfluenceType_, header);
                    // The four ParentNodeInfluence type fields are read in a fixed order:
                    // translate, rotate, scale, alpha. The two float rates come after all four,
                    // not interleaved with them.
                    Mapping(ref position, stream, ref Basic_ParentNodeInfluence_RotateParentNodeInfluenceType_,    header);
                    Mapping(ref position, stream, ref Basic_ParentNodeInfluence_ScaleParentNodeInfluenceType_,     header);
                    Mapping(ref position, stream, ref Basic_ParentNodeInfluence_AlphaParentNodeInfluenceType_,     header);
                    Mapping(ref position, stream, ref Basic_ParentNodeInfluence_ParentAlphaRate_, header);
                    // ParentColorRate is the last Basic field. The Generate group begins with the
                    // next read and has no separator in the stream.
                    Mapping(ref position, stream, ref Basic_ParentNodeInfluence_ParentColorRate_, header);

                    //--------------------------------------------------------------
                    // Generate
                    //--------------------------------------------------------------
                    Mapping(ref position, stream, ref Generate_Basic_GenerateType_,      header);
                    // The seed type and seed value are both read even if the type says the seed is
                    // not used, because no call here is skipped based on a value read earlier.
                    Mapping(ref position, stream, ref Generate_Basic_RandomSeedType_,    header);
                    Mapping(ref position, stream, ref Generate_Basic_RandomSeed_,        header);
                    Mapping(ref position, stream, ref Generate_Constant_GenerateCount_,  header);
                    Mapping(ref position, stream, ref Generate_Constant_GenerateTime_,   header);
                    // The Constant block and the Timing block are both read in full whatever
                    // GenerateType holds, so the stream must carry both blocks for every emitter.
                    Mapping(ref position, stream, ref Generate_Constant_EndlessRepeat_,   header);
                    Mapping(ref position, stream, ref Generate_Constant_RepeatTime_,     header);
                    Mapping(ref position, stream, ref Generate_Constant_Interval_,       header);
                    Mapping(ref position, stream, ref Generate_Constant_IntervalRange_,  header);
                    // Timing has its own EndlessRepeat flag, separate from the Constant one read
                    // above. Each call writes only its own field, so the two flags never share a
                    // value.
                    Mapping(ref position, stream, ref Generate_Timing_EndlessRepeat_,     header);
                    Mapping(ref position, stream, ref Generate_Timing_RepeatCount_,      header);
                    // Like UserData, a curve field's byte length is set by its overload, so where
                    // GenerateShape begins depends on what this curve read consumed.
                    Mapping(ref position, stream, ref Generate_Timing_Timing_,            header);

                    //--------------------------------------------------------------
                    // GenerateShape
                    //--------------------------------------------------------------
                    Mapping(ref position, stream, ref GenerateShape_Basic_GenerateShapeType_, header);
                    // The trailing 1 picks a different overload form from the calls above. In this
                    // method it appears only on two pairs of flags, and each pair is followed by a
                    // manual skip of 2.
                    Mapping(ref position, stream, ref GenerateShape_Basic_Display_,            header, 1);
                    Mapping(ref position, stream, ref GenerateShape_Basic_Normal_,             header, 1);
                    // The two skipped bytes go into no field. Dropping this line would start
                    // ModelRelativePath two positions early. For example, if the flag reads leave
                    // the cursor at 102, the model path is read from 104.
                    position += 2;   // alignment padding
                    // The model path and name are read for every shape type, not only for
                    // model-based shapes. Their lengths depend on the string overload, so the Area
                    // fields that follow have no fixed offset.
                    Mapping(ref position, stream, ref GenerateShape_Basic_ModelRelativePath_, header);
                    Mapping(ref position, stream, ref GenerateShape_Basic_ModelName_,           header);
                    // The Area group is read as one float followed by three vector3d values:
                    // outside, slope and scale. Each vector read goes through the vector3d
                    // overload.
                    Mapping(ref position, stream, ref GenerateShape_Area_Inside_,               header);
                    Mapping(ref position, stream, ref GenerateShape_Area_Outside_,              header);
                    Mapping(ref position, stream, ref GenerateShape_Area_Slope_,                header);
                    Mapping(ref position, stream, ref GenerateShape_Area_Scale_,                header);
                    // The horizontal start and end angles come before the vertical pair. The
                    // values are stored as read and are not checked or put in order here.
                    Mapping(ref position, stream, ref GenerateShape_HorizontalArea_StartAngle_, header);
                    Mapping(ref position, stream, ref GenerateShape_HorizontalArea_EndAngle_,    header);
                    Mapping(ref position, stream, ref GenerateShape_VerticalArea_StartAngle_,    header);
                    Mapping(ref position, stream, ref GenerateShape_VerticalArea_EndAngle_,      header);

                    // The Translate block is type, then Value (initial, range, curve), then Speed
                    // (initial, range, curve), then Acceleration (initial, range). Acceleration
                    // has no curve, so the block ends after nine reads.
                    Mapping(ref position, stream, ref Translate_Basic_TranslateType_, header);
                    Mapping(ref position, stream, ref Translate_Value_Initial_,      header);
                    Mapping(ref position, stream, ref Translate_Value_Range_,        header);
                    // A CurveVector3 read sits between the value range and the speed initial
                    // value, so any change in how that curve is encoded moves the Speed and
                    // Acceleration reads with it.
                    Mapping(ref position, stream, ref Translate_Value_Curve_,        header);
                    Mapping(ref position, stream, ref Translate_Speed_Initial_,      header);
                    Mapping(ref position, stream, ref Translate_Speed_Range_,        header);
                    Mapping(ref position, stream, ref Translate_Speed_Curve_,        header);
                    Mapping(ref position, stream, ref Translate_Acceleration_Initial_, header);
                    Mapping(ref position, stream, ref Translate_Acceleration_Range_, header);

                    // Rotate repeats Translate's nine-field pattern exactly, with a curve for
                    // Value and Speed and none for Acceleration.
                    Mapping(ref position, stream, ref Rotate_Basic_RotateType_,   header);
                    Mapping(ref position, stream, ref Rotate_Value_Initial_,     header);
                    Mapping(ref position, stream, ref Rotate_Value_Range_,       header);
                    Mapping(ref position, stream, ref Rotate_Value_Curve_,       header);
                    // Rotate speed initial and range are read after the value curve, in the same
                    // order as Translate, before the speed curve.
                    Mapping(ref position, stream, ref Rotate_Speed_Initial_,     header);
                    Mapping(ref position, stream, ref Rotate_Speed_Range_,       header);
                    Mapping(ref position, stream, ref Rotate_Speed_Curve_,       header);
                    Mapping(ref position, stream, ref Rotate_Acceleration_Initial_, header);
                    Mapping(ref position, stream, ref Rotate_Acceleration_Range_, header);

                    // Scale has an extra Square flag between its type and its values, so it takes
                    // ten reads. Copying Rotate's nine-read pattern here would shift every field
                    // after it.
                    Mapping(ref position, stream, ref Scale_Basic_ScaleType_,     header);
                    Mapping(ref position, stream, ref Scale_Basic_Square_,        header);
                    Mapping(ref position, stream, ref Scale_Value_Initial_,       header);
                    Mapping(ref position, stream, ref Scale_Value_Range_,          header);
                    Mapping(ref position, stream, ref Scale_Value_Curve_,          header);
                    Mapping(ref position, stream, ref Scale_Speed_Initial_,        header);
                    Mapping(ref position, stream, ref Scale_Speed_Range_,          header);
                    Mapping(ref position, stream, ref Scale_Speed_Curve_,          header);
                    Mapping(ref position, stream, ref Scale_Acceleration_Initial_, header);
                    Mapping(ref position, stream, ref Scale_Acceleration_Range_,   header);

                    // Color: four independent vertex-color panels (LeftTop/RightTop/
                    // LeftBottom/RightBottom), each with its own sync flag and curve.
                    Mapping(ref position, stream, ref Color_Basic_ColorType_, header);
                    // Flat is read once, before all four vertex panels.
                    Mapping(ref position, stream, ref Color_Basic_Flat_,      header);
                    // Each vertex panel is read as Value, Range, RandomChannelSync, Curve. The
                    // panels come in the order LeftTop, RightTop, LeftBottom, RightBottom, and
                    // each call writes only its own panel's field.
                    Mapping(ref position, stream, ref Color_VertexLeftTop_Value_,            header);
                    Mapping(ref position, stream, ref Color_VertexLeftTop_Range_,            header);
                    Mapping(ref position, stream, ref Color_VertexLeftTop_RandomChannelSync_, header);
                    Mapping(ref position, stream, ref Color_VertexLeftTop_Curve_,              header);
                    // RightTop follows LeftTop's four fields with no gap. Because each panel ends
                    // with a curve, where this panel starts depends on how many bytes the LeftTop
                    // curve consumed.
                    Mapping(ref position, stream, ref Color_VertexRightTop_Value_,            header);
                    Mapping(ref position, stream, ref Color_VertexRightTop_Range_,            header);
                    Mapping(ref position, stream, ref Color_VertexRightTop_RandomChannelSync_, header);
                    Mapping(ref position, stream, ref Color_VertexRightTop_Curve_,              header);
                    // LeftBottom is the third panel and uses the same four-field order.
                    Mapping(ref position, stream, ref Color_VertexLeftBottom_Value_,            header);
                    Mapping(ref position, stream, ref Color_VertexLeftBottom_Range_,            header);
                    Mapping(ref position, stream, ref Color_VertexLeftBottom_RandomChannelSync_, header);
                    Mapping(ref position, stream, ref Color_VertexLeftBottom_Curve_,              header);
                    // RightBottom is the last panel. Its curve is the final Color read before the
                    // Blend group.
                    Mapping(ref position, stream, ref Color_VertexRightBottom_Value_,            header);
                    Mapping(ref position, stream, ref Color_VertexRightBottom_Range_,            header);
                    Mapping(ref position, stream, ref Color_VertexRightBottom_RandomChannelSync_, header);
                    Mapping(ref position, stream, ref Color_VertexRightBottom_Curve_,              header);

                    // Blend reads its two type fields, then alpha, range and a float curve, and
                    // then the alpha-test settings.
                    Mapping(ref position, stream, ref Blend_Basic_BlendType_,        header);
                    Mapping(ref position, stream, ref Blend_Basic_BlendAlphaType_,   header);
                    Mapping(ref position, stream, ref Blend_Basic_Alpha_,            header);
                    Mapping(ref position, stream, ref Blend_Basic_Range_,            header);
                    Mapping(ref position, stream, ref Blend_Basic_Curve_,            header);
                    // The alpha-test flag, its test type and the reference value are read one
                    // after another. All three are read even when the flag is false.
                    Mapping(ref position, stream, ref Blend_Basic_AlphaTest_,        header);
                    Mapping(ref position, stream, ref Blend_Basic_AlphaTestType_,    header);
                    Mapping(ref position, stream, ref Blend_Basic_AlphaRef_,         header);

                    // DrawControl: culling, depth write, depth-test, fog.
                    Mapping(ref position, stream, ref Material_DrawControl_Culling_,    header, 1);
                    // DepthWrite is the second flag of this pair read with the 1 form. Culling
                    // just above uses it too, so the same skip rule as in GenerateShape follows.
                    Mapping(ref position, stream, ref Material_DrawControl_DepthWrite_,  header, 1);
                    // This is the same manual skip as after the GenerateShape flags. The two bytes
                    // go into no field, and without the skip DepthTestType would be read two
                    // positions early.
                    position += 2;
                    // The depth-test type and fog value are read with the plain form after the
                    // skip. Both are stored as read.
                    Mapping(ref position, stream, ref Material_DrawControl_DepthTestType_, header);
                    Mapping(ref position, stream, ref Material_DrawControl_FogEffect_,    header);

                    // Texture: two texture slots (Layer1 and Layer2) each of which
                    // holds the same fields.
                    Mapping(ref position, stream, ref Texture_Basic_TextureDrawType_, header);
                    // The specular factor and color belong to the texture as a whole and are read
                    // once, before either layer.
                    Mapping(ref position, stream, ref Texture_Basic_SpecularFactor_,   header);
                    Mapping(ref position, stream, ref Texture_Basic_SpecularColor_,   header);

                    // Layer1 takes twelve reads: path and name, then address and filter types,
                    // animation settings, crop settings, two scroll speeds, and the Pattern last.
                    Mapping(ref position, stream, ref Texture_Layer1_PictureRelativePath_,    header);
                    Mapping(ref position, stream, ref Texture_Layer1_PictureName_,           header);
                    Mapping(ref position, stream, ref Texture_Layer1_TextureAddressType_,   header);
                    Mapping(ref position, stream, ref Texture_Layer1_TextureFilterType_,     header);
                    Mapping(ref position, stream, ref Texture_Layer1_TextureAnimationType_, header);
                    // AnimationSpeed sits between the animation type and the crop-animation type,
                    // so the three animation-related reads are split by this value.
                    Mapping(ref position, stream, ref Texture_Layer1_AnimationSpeed_,       header);
                    Mapping(ref position, stream, ref Texture_Layer1_TextureCropAnimationType_, header);
                    Mapping(ref position, stream, ref Texture_Layer1_CropRandom_,          header);
                    // CropRandom and CropCount are read after the crop-animation type, in that
                    // order.
                    Mapping(ref position, stream, ref Texture_Layer1_CropCount_,           header);
                    Mapping(ref position, stream, ref Texture_Layer1_HScrollSpeed_,       header);
                    Mapping(ref position, stream, ref Texture_Layer1_VScrollSpeed_,       header);
                    // Pattern has an embedded composite type, so its overload decides how far the
                    // cursor moves before Layer2 begins.
                    Mapping(ref position, stream, ref Texture_Layer1_Pattern_,              header);

                    // Layer2 repeats Layer1's twelve-field order into its own fields. A change to
                    // one layer's order must also be made to the other only if the format changes
                    // for both.
                    Mapping(ref position, stream, ref Texture_Layer2_PictureRelativePath_,    header);
                    Mapping(ref position, stream, ref Texture_Layer2_PictureName_,           header);
                    Mapping(ref position, stream, ref Texture_Layer2_TextureAddressType_,   header);
                    Mapping(ref position, stream, ref Texture_Layer2_TextureFilterType_,     header);
                    Mapping(ref position, stream, ref Texture_Layer2_TextureAnimationType_, header);
                    // Layer2's AnimationSpeed has the same position within its layer as Layer1's.
                    Mapping(ref position, stream, ref Texture_Layer2_AnimationSpeed_,       header);
                    Mapping(ref position, stream, ref Texture_Layer2_TextureCropAnimationType_, header);
                    Mapping(ref position, stream, ref Texture_Layer2_CropRandom_,          header);
                    Mapping(ref position, stream, ref Texture_Layer2_CropCount_,           header);
                    Mapping(ref position, stream, ref Texture_Layer2_HScrollSpeed_,       header);
                    Mapping(ref position, stream, ref Texture_Layer2_VScrollSpeed_,       header);
                    // Layer2's Pattern ends the texture data. Its length, like Layer1's, comes
                    // from the Texture overload.
                    Mapping(ref position, stream, ref Texture_Layer2_Pattern_,              header);

                    // Deformation begins with its transform type and center position, which are
                    // read once for the whole quad.
                    Mapping(ref position, stream, ref Deformation_Basic_TransformType_, header);
                    Mapping(ref position, stream, ref Deformation_Basic_CenterPosition_,  header);

                    // The overall size value and its curve come before the per-vertex data.
                    Mapping(ref position, stream, ref Deformation_Size_Value_, header);
                    Mapping(ref position, stream, ref Deformation_Size_Curve_, header);

                    // Each vertex deformation has only Value and Range, with no sync flag or
                    // curve, unlike the color panels. That gives eight reads in the same corner
                    // order as Color.
                    Mapping(ref position, stream, ref Deformation_VertexLeftTop_Value_, header);
                    Mapping(ref position, stream, ref Deformation_VertexLeftTop_Range_,  header);
                    Mapping(ref position, stream, ref Deformation_VertexRightTop_Value_, header);
                    Mapping(ref position, stream, ref Deformation_VertexRightTop_Range_,  header);
                    // The two bottom vertices follow the two top ones, LeftBottom before
                    // RightBottom.
                    Mapping(ref position, stream, ref Deformation_VertexLeftBottom_Value_,  header);
                    Mapping(ref position, stream, ref Deformation_VertexLeftBottom_Range_,    header);
                    Mapping(ref position, stream, ref Deformation_VertexRightBottom_Value_, header);
                    Mapping(ref position, stream, ref Deformation_VertexRightBottom_Range_,    header);

                    //--------------------------------------------------------------
                    // Detail / Soft
                    //--------------------------------------------------------------
                    Mapping(ref position, stream, ref Detail_Basic_QuadType_,     header);
                    // FacingType is read right after QuadType. Together they are the only
                    // Detail_Basic fields this method reads.
                    Mapping(ref position, stream, ref Detail_Basic_FacingType_,   header);
                    // The soft flag and threshold are the last field reads. The threshold is read
                    // even when EnableSoft is false.
                    Mapping(ref position, stream, ref Detail_Soft_EnableSoft_,     header);
                    // After this call the cursor sits at the end of the last field, which may not
                    // be the boundary the alignment step below works from.
                    Mapping(ref position, stream, ref Detail_Soft_Threshold_,      header);

                    // Runs after the last field and before the children, so the child records
                    // start at an offset worked out relative to start_position rather than
                    // wherever the last variable-length field ended. A wrong start_position would
                    // move the cursor to a different boundary and shift every child read.
                    AlignFilePosition(ref position, start_position);

                    // Reads nested nodes with the same shared cursor. Because this is the last
                    // step, position on return covers this emitter and all of its children.
                    ChildMapping(ref position, stream, header);
                }
            }

            public partial class EffectEmitter_Particle : Base
            {
                /// <summary>
                /// Compared with the quad reader above, this field set has a single Color_Center
                /// panel instead of four vertex panels, no Deformation group, and no Detail_Basic
                /// fields, keeping only the Detail_Soft pair. Until they are assigned, string
                /// fields hold null and reference-typed fields hold null by C# default.
                /// </summary>
                public string Basic_Meta_Name_;
                public MathUtil.color_rgba Basic_Meta_NodeColor_;
                public bool Basic_Meta_Display_;
                public EffectSystem.NodeTypeConst Basic_Meta_NodeType_;
                /// <summary>
                /// OptimizeBit_ is a plain int. Nothing in this class reads individual bits from
                /// it.
                /// </summary>
                public int Basic_Meta_OptimizeBit_;
                public EffectSystem.EmitterTypeConst Basic_Basic_EmitterType_;
                /// <summary>
                /// ActiveStart, Life and their ranges are ints, while SortPriority below is a
                /// float, so each needs a matching overload whenever these fields are read.
                /// </summary>
                public int Basic_Basic_ActiveStart_;
                public int Basic_Basic_ActiveStartRange_;
                public int Basic_Basic_Life_;
                public int Basic_Basic_LifeRange_;
                public float Basic_Basic_SortPriority_;
                public bool Basic_Basic_ZSort_;
                /// <summary>
                /// UserData, the curves, and the Pattern fields use embedded types rather than
                /// primitives.
                /// </summary>
                public EffectSystem.embedded.UserData Basic_Basic_UserData_;
                public EffectSystem.TranslateParentNodeInfluenceTypeConst Basic_ParentNodeInfluence_TranslateParentNodeInfluenceType_;
                public EffectSystem.RotateParentNodeInfluenceTypeConst Basic_ParentNodeInfluence_RotateParentNodeInfluenceType_;
                public EffectSystem.ScaleParentNodeInfluenceTypeConst Basic_ParentNodeInfluence_ScaleParentNodeInfluenceType_;
                public EffectSystem.AlphaParentNodeInfluenceTypeConst Basic_ParentNodeInfluence_AlphaParentNodeInfluenceType_;
                /// <summary>
                /// The two parent rates are floats, unlike the four enum-typed influence fields
                /// before them.
                /// </summary>
                public float Basic_ParentNodeInfluence_ParentAlphaRate_;
                public float Basic_ParentNodeInfluence_ParentColorRate_;
                public EffectSystem.GenerateTypeConst Generate_Basic_GenerateType_;
                public EffectSystem.RandomSeedTypeConst Generate_Basic_RandomSeedType_;
                /// <summary>
                /// The seed is a plain int, kept apart from the seed type that says how it is used.
                /// </summary>
                public int Generate_Basic_RandomSeed_;
                public int Generate_Constant_GenerateCount_;
                public int Generate_Constant_GenerateTime_;
                public bool Generate_Constant_EndlessRepeat_;
                public int Generate_Constant_RepeatTime_;
                public int Generate_Constant_Interval_;
                public int Generate_Constant_IntervalRange_;
                public bool Generate_Timing_EndlessRepeat_;
                public int Generate_Timing_RepeatCount_;
                /// <summary>
                /// The timing curve is a CurveFloat, while the Translate, Rotate and Scale curves
                /// below are CurveVector3.
                /// </summary>
                public EffectSystem.embedded.CurveFloat Generate_Timing_Timing_;
                public EffectSystem.GenerateShapeTypeConst GenerateShape_Basic_GenerateShapeType_;
                public bool GenerateShape_Basic_Display_;
                public bool GenerateShape_Basic_Normal_;
                /// <summary>
                /// The model path and name are separate strings. Whether they are joined is not
                /// decided in this class.
                /// </summary>
                public string GenerateShape_Basic_ModelRelativePath_;
                public string GenerateShape_Basic_ModelName_;
                public float GenerateShape_Area_Inside_;
                /// <summary>
                /// Outside, Slope and Scale are vector3d, while Inside is a single float.
                /// </summary>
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
                public EffectSystem.embedded.CurveVector3 Translate_Value_Curve_;
                public MathUtil.vector3d Translate_Speed_Initial_;
                public MathUtil.vector3d Translate_Speed_Range_;
                public EffectSystem.embedded.CurveVector3 Translate_Speed_Curve_;
                public MathUtil.vector3d Translate_Acceleration_Initial_;
                public MathUtil.vector3d Translate_Acceleration_Range_;
                public EffectSystem.RotateTypeConst Rotate_Basic_RotateType_;
                public MathUtil.vector3d Rotate_Value_Initial_;
                public MathUtil.vector3d Rotate_Value_Range_;
                public EffectSystem.embedded.CurveVector3 Rotate_Value_Curve_;
                public MathUtil.vector3d Rotate_Speed_Initial_;
                public MathUtil.vector3d Rotate_Speed_Range_;
                public EffectSystem.embedded.CurveVector3 Rotate_Speed_Curve_;
                public MathUtil.vector3d Rotate_Acceleration_Initial_;
                public MathUtil.vector3d Rotate_Acceleration_Range_;
                public EffectSystem.ScaleTypeConst Scale_Basic_ScaleType_;
                /// <summary>
                /// Square is a bool that sits between the scale type and the vector values, as in
                /// the quad layout.
                /// </summary>
                public bool Scale_Basic_Square_;
                public MathUtil.vector3d Scale_Value_Initial_;
                public MathUtil.vector3d Scale_Value_Range_;
                public EffectSystem.embedded.CurveVector3 Scale_Value_Curve_;
                public MathUtil.vector3d Scale_Speed_Initial_;
                public MathUtil.vector3d Scale_Speed_Range_;
                public EffectSystem.embedded.CurveVector3 Scale_Speed_Curve_;
                public MathUtil.vector3d Scale_Acceleration_Initial_;
                public MathUtil.vector3d Scale_Acceleration_Range_;
                public EffectSystem.ColorTypeConst Color_Basic_ColorType_;
                /// <summary>
                /// Center is the single color panel here, with the same Value, Range,
                /// RandomChannelSync and Curve fields as each quad vertex panel.
                /// </summary>
                public MathUtil.color_rgba Color_Center_Value_;
                public MathUtil.color_rgba Color_Center_Range_;
                public bool Color_Center_RandomChannelSync_;
                public EffectSystem.embedded.CurveColor Color_Center_Curve_;
                public EffectSystem.BlendTypeConst Blend_Basic_BlendType_;
                public EffectSystem.BlendAlphaTypeConst Blend_Basic_BlendAlphaType_;
                public float Blend_Basic_Alpha_;
                public float Blend_Basic_Range_;
                public EffectSystem.embedded.CurveFloat Blend_Basic_Curve_;
                public bool Blend_Basic_AlphaTest_;
                public EffectSystem.AlphaTestTypeConst Blend_Basic_AlphaTestType_;
                public float Blend_Basic_AlphaRef_;
                /// <summary>
                /// Culling and DepthWrite are bools, the two fields that the quad reader reads with
                /// the 1 form before its manual skip.
                /// </summary>
                public bool Material_DrawControl_Culling_;
                public bool Material_DrawControl_DepthWrite_;
                public EffectSystem.DepthTestTypeConst Material_DrawControl_DepthTestType_;
                /// <summary>
                /// FogEffect is a float, not a flag.
                /// </summary>
                public float Material_DrawControl_FogEffect_;
                public EffectSystem.TextureDrawTypeConst Texture_Basic_TextureDrawType_;
                public float Texture_Basic_SpecularFactor_;
                /// <summary>
                /// SpecularColor is a color_rgba shared by both texture layers.
                /// </summary>
                public MathUtil.color_rgba Texture_Basic_SpecularColor_;
                public string Texture_Layer1_PictureRelativePath_;
                public string Texture_Layer1_PictureName_;
                public EffectSystem.TextureAddressTypeConst Texture_Layer1_TextureAddressType_;
                public EffectSystem.TextureFilterTypeConst Texture_Layer1_TextureFilterType_;
                public EffectSystem.TextureAnimationTypeConst Texture_Layer1_TextureAnimationType_;
                public int Texture_Layer1_AnimationSpeed_;
                public EffectSystem.TextureCropAnimationTypeConst Texture_Layer1_TextureCropAnimationType_;
                public bool Texture_Layer1_CropRandom_;
                public int Texture_Layer1_CropCount_;
                public float Texture_Layer1_HScrollSpeed_;
                public float Texture_Layer1_VScrollSpeed_;
                /// <summary>
                /// Each layer's Pattern has the embedded Texture type and is the last field of its
                /// layer.
                /// </summary>
                public EffectSystem.embedded.Texture Texture_Layer1_Pattern_;
                public string Texture_Layer2_PictureRelativePath_;
                public string Texture_Layer2_PictureName_;
                public EffectSystem.TextureAddressTypeConst Texture_Layer2_TextureAddressType_;
                public EffectSystem.TextureFilterTypeConst Texture_Layer2_TextureFilterType_;
                public EffectSystem.TextureAnimationTypeConst Texture_Layer2_TextureAnimationType_;
                public int Texture_Layer2_AnimationSpeed_;
                public EffectSystem.TextureCropAnimationTypeConst Texture_Layer2_TextureCropAnimationType_;
                public bool Texture_Layer2_CropRandom_;
                public int Texture_Layer2_CropCount_;
                public float Texture_Layer2_HScrollSpeed_;
                public float Texture_Layer2_VScrollSpeed_;
                /// <summary>
                /// Layer2's fields mirror Layer1's one for one.
                /// </summary>
                public EffectSystem.embedded.Texture Texture_Layer2_Pattern_;
                public bool Detail_Soft_EnableSoft_;
                /// <summary>
                /// Detail_Soft_Threshold_ is a float. The pair ends the field list.
                /// </summary>
                public float Detail_Soft_Threshold_;

                /// <summary>
                /// Each getter returns its backing field directly, with no computation or check, so
                /// it shows whatever was last assigned. The fields are public too, so reading the
                /// field and calling its getter give the same value.
                /// </summary>
                public string Basic_Meta_Name() { return Basic_Meta_Name_; }
                public MathUtil.color_rgba Basic_Meta_NodeColor() { return Basic_Meta_NodeColor_; }
                public bool Basic_Meta_Display() { return Basic_Meta_Display_; }
                public EffectSystem.NodeTypeConst Basic_Meta_NodeType() { return Basic_Meta_NodeType_; }
                public int Basic_Meta_OptimizeBit() { return Basic_Meta_OptimizeBit_; }
                public EffectSystem.EmitterTypeConst Basic_Basic_EmitterType() { return Basic_Basic_EmitterType_; }
                public int Basic_Basic_ActiveStart() { return Basic_Basic_ActiveStart_; }
                public int Basic_Basic_ActiveStartRange() { return Basic_Basic_ActiveStartRange_; }
                public int Basic_Basic_Life() { return Basic_Basic_Life_; }
                public int Basic_Basic_LifeRange() { return Basic_Basic_LifeRange_; }
                public float Basic_Basic_SortPriority() { return Basic_Basic_SortPriority_; }
                public bool Basic_Basic_ZSort() { return Basic_Basic_ZSort_; }
                /// <summary>
                /// This returns the stored UserData reference or value as it is. No wrapping or
                /// defaulting happens here, so it can be null if the field was never set.
                /// </summary>
                public EffectSystem.embedded.UserData Basic_Basic_UserData() { return Basic_Basic_UserData_; }
                public EffectSystem.TranslateParentNodeInfluenceTypeConst Basic_ParentNodeInfluence_TranslateParentNodeInfluenceType() { return Basic_ParentNodeInfluence_TranslateParentNodeInfluenceType_; }
                public EffectSystem.RotateParentNodeInfluenceTypeConst Basic_ParentNodeInfluence_RotateParentNodeInfluenceType() { return Basic_ParentNodeInfluence_RotateParentNodeInfluenceType_; }
                public EffectSystem.ScaleParentNodeInfluenceTypeConst Basic_ParentNodeInfluence_ScaleParentNodeInfluenceType() { return Basic_ParentNodeInfluence_ScaleParentNodeInfluenceType_; }
                public EffectSystem.AlphaParentNodeInfluenceTypeConst Basic_ParentNodeInfluence_AlphaParentNodeInfluenceType() { return Basic_ParentNodeInfluence_AlphaParentNodeInfluenceType_; }
                public float Basic_ParentNodeInfluence_ParentAlphaRate() { return Basic_ParentNodeInfluence_ParentAlphaRate_; }
                public float Basic_ParentNodeInfluence_ParentColorRate() { return Basic_ParentNodeInfluence_ParentColorRate_; }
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
                /// This returns the timing curve field directly. For a never-set reference, it
                /// returns null.
                /// </summary>
                public EffectSystem.embedded.CurveFloat Generate_Timing_Timing() { return Generate_Timing_Timing_; }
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
                public EffectSystem.TranslateTypeConst Translate_Basic_TranslateType() { return Translate_Basic_TranslateType_; }
                public MathUtil.vector3d Translate_Value_Initial() { return Translate_Value_Initial_; }
                public MathUtil.vector3d Translate_Value_Range() { return Translate_Value_Range_; }
                public EffectSystem.embedded.CurveVector3 Translate_Value_Curve() { return Translate_Value_Curve_; }
                public MathUtil.vector3d Translate_Speed_Initial() { return Translate_Speed_Initial_; }
                public MathUtil.vector3d Translate_Speed_Range() { return Translate_Speed_Range_; }
                public EffectSystem.embedded.CurveVector3 Translate_Speed_Curve() { return Translate_Speed_Curve_; }
                public MathUtil.vector3d Translate_Acceleration_Initial() { return Translate_Acceleration_Initial_; }
                public MathUtil.vector3d Translate_Acceleration_Range() { return Translate_Acceleration_Range_; }
                public EffectSystem.RotateTypeConst Rotate_Basic_RotateType() { return Rotate_Basic_RotateType_; }
                public MathUtil.vector3d Rotate_Value_Initial() { return Rotate_Value_Initial_; }
                public MathUtil.vector3d Rotate_Value_Range() { return Rotate_Value_Range_; }
                public EffectSystem.embedded.CurveVector3 Rotate_Value_Curve() { return Rotate_Value_Curve_; }
                public MathUtil.vector3d Rotate_Speed_Initial() { return Rotate_Speed_Initial_; }
                public MathUtil.vector3d Rotate_Speed_Range() { return Rotate_Speed_Range_; }
                public EffectSystem.embedded.CurveVector3 Rotate_Speed_Curve() { return Rotate_Speed_Curve_; }
                public MathUtil.vector3d Rotate_Acceleration_Initial() { return Rotate_Acceleration_Initial_; }
                public MathUtil.vector3d Rotate_Acceleration_Range() { return Rotate_Acceleration_Range_; }
                public EffectSystem.ScaleTypeConst Scale_Basic_ScaleType() { return Scale_Basic_ScaleType_; }
                public bool Scale_Basic_Square() { return Scale_Basic_Square_; }
                public MathUtil.vector3d Scale_Value_Initial() { return Scale_Value_Initial_; }
                public MathUtil.vector3d Scale_Value_Range() { return Scale_Value_Range_; }
                public EffectSystem.embedded.CurveVector3 Scale_Value_Curve() { return Scale_Value_Curve_; }
                public MathUtil.vector3d Scale_Speed_Initial() { return Scale_Speed_Initial_; }
                public MathUtil.vector3d Scale_Speed_Range() { return Scale_Speed_Range_; }
                public EffectSystem.embedded.CurveVector3 Scale_Speed_Curve() { return Scale_Speed_Curve_; }
                public MathUtil.vector3d Scale_Acceleration_Initial() { return Scale_Acceleration_Initial_; }
                public MathUtil.vector3d Scale_Acceleration_Range() { return Scale_Acceleration_Range_; }
                /// <summary>
                /// The color getters cover only the type and the single Center panel, matching this
                /// class's field set.
                /// </summary>
                public EffectSystem.ColorTypeConst Color_Basic_ColorType() { return Color_Basic_ColorType_; }
                public MathUtil.color_rgba Color_Center_Value() { return Color_Center_Value_; }
                public MathUtil.color_rgba Color_Center_Range() { return Color_Center_Range_; }
                public bool Color_Center_RandomChannelSync() { return Color_Center_RandomChannelSync_; }
                public EffectSystem.embedded.CurveColor Color_Center_Curve() { return Color_Center_Curve_; }
                public EffectSystem.BlendTypeConst Blend_Basic_BlendType() { return Blend_Basic_BlendType_; }
                public EffectSystem.BlendAlphaTypeConst Blend_Basic_BlendAlphaType() { return Blend_Basic_BlendAlphaType_; }
                public float Blend_Basic_Alpha() { return Blend_Basic_Alpha_; }
                public float Blend_Basic_Range() { return Blend_Basic_Range_; }
                /// <summary>
                /// This returns the blend curve field as stored, the same as the other curve
                /// getters.
                /// </summary>
                public EffectSystem.embedded.CurveFloat Blend_Basic_Curve() { return Blend_Basic_Curve_; }
                public bool Blend_Basic_AlphaTest() { return Blend_Basic_AlphaTest_; }
                public EffectSystem.AlphaTestTypeConst Blend_Basic_AlphaTestType() { return Blend_Basic_AlphaTestType_; }
                public float Blend_Basic_AlphaRef() { return Blend_Basic_AlphaRef_; }
                public bool Material_DrawControl_Culling() { return Material_DrawControl_Culling_; }
                public bool Material_DrawControl_DepthWrite() { return Material_DrawControl_DepthWrite_; }
                public EffectSystem.DepthTestTypeConst Material_DrawControl_DepthTestType() { return Material_DrawControl_DepthTestType_; }
                public float Material_DrawControl_FogEffect() { return Material_DrawControl_FogEffect_; }
                public EffectSystem.TextureDrawTypeConst Texture_Basic_TextureDrawType() { return Texture_Basic_TextureDrawType_; }
                public float Texture_Basic_SpecularFactor() { return Texture_Basic_SpecularFactor_; }
                /// <summary>
                /// The getter list ends with SpecularColor. Each getter above follows the same
                /// single-return form.
                /// </summary>
                public MathUtil.color_rgba Texture_Basic_SpecularColor() { return Texture_Basic_SpecularColor_; }
            }
        }
    }
}
}
