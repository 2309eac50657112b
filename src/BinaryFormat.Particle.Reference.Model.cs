/*
 * Holds the decoded settings of effect nodes and, for particle emitters and reference nodes, fills
 * them from a byte array. Each Mapping method passes one position cursor by reference through a
 * fixed sequence of per-field Mapping calls. It then lets AlignFilePosition adjust that cursor
 * against the node's start offset and hands it on to ChildMapping for nested nodes. The getters
 * only hand back stored fields, so their values reflect the stream only after Mapping has run.
 * Because the call order is the byte layout, adding, dropping or moving one call shifts every
 * field read after it.
 */
using System;
namespace Fenvarex;

public partial class EffectSystem
{
    public partial class fileformat
    {
        public partial class BinaryFormat
        {
            public partial class EffectEmitter_Particle : Base
            {
                /// <summary>
                /// The layer-1 getters, down to Texture_Layer1_Pattern, return the fields that
                /// Mapping assigns in this same order. They compute nothing, so calling one before
                /// Mapping yields whatever the field held beforehand, and calling it afterwards
                /// yields the decoded value.
                /// </summary>
                public String Texture_Layer1_PictureRelativePath()
                {
                    return Texture_Layer1_PictureRelativePath_;
                }

                public String Texture_Layer1_PictureName()
                {
                    return Texture_Layer1_PictureName_;
                }

                public TextureAddressTypeConst Texture_Layer1_TextureAddressType()
                {
                    return Texture_Layer1_TextureAddressType_;
                }

                public TextureFilterTypeConst Texture_Layer1_TextureFilterType()
                {
                    return Texture_Layer1_TextureFilterType_;
                }

                public TextureAnimationTypeConst Texture_Layer1_TextureAnimationType()
                {
                    return Texture_Layer1_TextureAnimationType_;
                }

                /// <summary>
                /// AnimationSpeed and CropCount come back as int and the scroll speeds as float,
                /// exactly as stored. Neither int getter checks the range, so a caller that divides
                /// by the crop count or indexes with it must handle zero or negative values itself.
                /// </summary>
                public int Texture_Layer1_AnimationSpeed()
                {
                    return Texture_Layer1_AnimationSpeed_;
                }

                public TextureCropAnimationTypeConst Texture_Layer1_TextureCropAnimationType()
                {
                    return Texture_Layer1_TextureCropAnimationType_;
                }

                /// <summary>
                /// Mapping reads CropRandom as its own field, right after the crop animation type
                /// and before CropCount, so in the stream the flag sits between those two values.
                /// </summary>
                public bool Texture_Layer1_CropRandom()
                {
                    return Texture_Layer1_CropRandom_;
                }

                public int Texture_Layer1_CropCount()
                {
                    return Texture_Layer1_CropCount_;
                }

                public float Texture_Layer1_HScrollSpeed()
                {
                    return Texture_Layer1_HScrollSpeed_;
                }

                public float Texture_Layer1_VScrollSpeed()
                {
                    return Texture_Layer1_VScrollSpeed_;
                }

                /// <summary>
                /// Pattern is the last of the twelve layer-1 values that Mapping reads. The next
                /// read is the layer-2 relative path, so the two layers' data follow each other
                /// with nothing between them in the call sequence.
                /// </summary>
                public embedded.Texture Texture_Layer1_Pattern()
                {
                    return Texture_Layer1_Pattern_;
                }

                /// <summary>
                /// The layer-2 getters mirror the twelve layer-1 getters name for name and return
                /// type for return type. Mapping reads the layer-2 fields in the same relative
                /// order, so both layers share one per-layer record shape in the stream.
                /// </summary>
                public String Texture_Layer2_PictureRelativePath()
                {
                    return Texture_Layer2_PictureRelativePath_;
                }

                public String Texture_Layer2_PictureName()
                {
                    return Texture_Layer2_PictureName_;
                }

                public TextureAddressTypeConst Texture_Layer2_TextureAddressType()
                {
                    return Texture_Layer2_TextureAddressType_;
                }

                public TextureFilterTypeConst Texture_Layer2_TextureFilterType()
                {
                    return Texture_Layer2_TextureFilterType_;
                }

                public TextureAnimationTypeConst Texture_Layer2_TextureAnimationType()
                {
                    return Texture_Layer2_TextureAnimationType_;
                }

                public int Texture_Layer2_AnimationSpeed()
                {
                    return Texture_Layer2_AnimationSpeed_;
                }

                public TextureCropAnimationTypeConst Texture_Layer2_TextureCropAnimationType()
                {
                    return Texture_Layer2_TextureCropAnimationType_;
                }

                public bool Texture_Layer2_CropRandom()
                {
                    return Texture_Layer2_CropRandom_;
                }

                public int Texture_Layer2_CropCount()
                {
                    return Texture_Layer2_CropCount_;
                }

                public float Texture_Layer2_HScrollSpeed()
                {
                    return Texture_Layer2_HScrollSpeed_;
                }

                public float Texture_Layer2_VScrollSpeed()
                {
                    return Texture_Layer2_VScrollSpeed_;
                }

                /// <summary>
                /// Returns the stored embedded.Texture itself. Whether a caller can change this
                /// object's state through the result depends on whether embedded.Texture is a class
                /// or a struct, not on this method.
                /// </summary>
                public embedded.Texture Texture_Layer2_Pattern()
                {
                    return Texture_Layer2_Pattern_;
                }

                /// <summary>
                /// The two soft settings are the final fields Mapping reads before aligning, so
                /// they close this emitter's own data. EnableSoft is returned as a bool and
                /// Threshold as a float, each as stored.
                /// </summary>
                public bool Detail_Soft_EnableSoft()
                {
                    return Detail_Soft_EnableSoft_;
                }

                public float Detail_Soft_Threshold()
                {
                    return Detail_Soft_Threshold_;
                }

                /// <summary>
                /// Decodes this particle emitter from stream, starting at position, in three
                /// phases: one Mapping overload call per field in a fixed order, then alignment
                /// relative to start_position, then the children. It is declared new rather than
                /// override, so a call through a Base-typed reference binds to Base's member and
                /// not to this one; callers need the concrete type. Nothing in this method branches
                /// on a decoded value, so every field is read on every call.
                /// </summary>
                public new void Mapping(ref int position, byte[] stream, Header header, int start_position)
                {
                    // Every call shares position by reference, so each read starts where the
                    // previous one stopped, and the order below is the field order in the file.
                    // header is passed to every call, so each overload works from the same header
                    // for the whole node.
                    Mapping(ref position, stream, ref Basic_Meta_Name_, header);
                    Mapping(ref position, stream, ref Basic_Meta_NodeColor_, header);
                    Mapping(ref position, stream, ref Basic_Meta_Display_, header);
                    Mapping(ref position, stream, ref Basic_Meta_NodeType_, header);
                    Mapping(ref position, stream, ref Basic_Meta_OptimizeBit_, header);
                    Mapping(ref position, stream, ref Basic_Basic_EmitterType_, header);
                    Mapping(ref position, stream, ref Basic_Basic_ActiveStart_, header);
                    Mapping(ref position, stream, ref Basic_Basic_ActiveStartRange_, header);
                    Mapping(ref position, stream, ref Basic_Basic_Life_, header);
                    Mapping(ref position, stream, ref Basic_Basic_LifeRange_, header);
                    Mapping(ref position, stream, ref Basic_Basic_SortPriority_, header);
                    Mapping(ref position, stream, ref Basic_Basic_ZSort_, header);
                    Mapping(ref position, stream, ref Basic_Basic_UserData_, header);
                    // The four parent-influence types and the two rates form one contiguous run.
                    // Moving any of them changes which bytes the later Generate fields decode.
                    Mapping(ref position, stream, ref Basic_ParentNodeInfluence_TranslateParentNodeInfluenceType_, header);
                    Mapping(ref position, stream, ref Basic_ParentNodeInfluence_RotateParentNodeInfluenceType_, header);
                    Mapping(ref position, stream, ref Basic_ParentNodeInfluence_ScaleParentNodeInfluenceType_, header);
                    Mapping(ref position, stream, ref Basic_ParentNodeInfluence_AlphaParentNodeInfluenceType_, header);
                    Mapping(ref position, stream, ref Basic_ParentNodeInfluence_ParentAlphaRate_, header);
                    Mapping(ref position, stream, ref Basic_ParentNodeInfluence_ParentColorRate_, header);
                    // Generation settings come in three runs, basic, constant and timing, read
                    // back to back. All three runs are read whatever GenerateType holds, because
                    // no step here depends on an earlier decoded value.
                    Mapping(ref position, stream, ref Generate_Basic_GenerateType_, header);
                    Mapping(ref position, stream, ref Generate_Basic_RandomSeedType_, header);
                    Mapping(ref position, stream, ref Generate_Basic_RandomSeed_, header);
                    Mapping(ref position, stream, ref Generate_Constant_GenerateCount_, header);
                    Mapping(ref position, stream, ref Generate_Constant_GenerateTime_, header);
                    Mapping(ref position, stream, ref Generate_Constant_EndlessRepeat_, header);
                    Mapping(ref position, stream, ref Generate_Constant_RepeatTime_, header);
                    Mapping(ref position, stream, ref Generate_Constant_Interval_, header);
                    Mapping(ref position, stream, ref Generate_Constant_IntervalRange_, header);
                    Mapping(ref position, stream, ref Generate_Timing_EndlessRepeat_, header);
                    Mapping(ref position, stream, ref Generate_Timing_RepeatCount_, header);
                    Mapping(ref position, stream, ref Generate_Timing_Timing_, header);
                    // The shape type is read first, but every shape field after it is decoded
                    // regardless of which shape it names.
                    Mapping(ref position, stream, ref GenerateShape_Basic_GenerateShapeType_, header);
                    // Display and Normal use the overload with an extra argument of 1. Other bool
                    // fields in this method, such as Basic_Meta_Display_, use the four-argument
                    // form. This pair is followed by a fixed skip.
                    Mapping(ref position, stream, ref GenerateShape_Basic_Display_, header, 1);
                    Mapping(ref position, stream, ref GenerateShape_Basic_Normal_, header, 1);
                    // Moves the cursor two bytes forward without storing anything, so the model
                    // path read next starts two bytes after Normal's data. Removing this line
                    // would misalign every later field.
                    position += 2;
                    // The shape model path and name are read unconditionally, so the stream holds
                    // them for every shape type.
                    Mapping(ref position, stream, ref GenerateShape_Basic_ModelRelativePath_, header);
                    Mapping(ref position, stream, ref GenerateShape_Basic_ModelName_, header);
                    Mapping(ref position, stream, ref GenerateShape_Area_Inside_, header);
                    Mapping(ref position, stream, ref GenerateShape_Area_Outside_, header);
                    Mapping(ref position, stream, ref GenerateShape_Area_Slope_, header);
                    Mapping(ref position, stream, ref GenerateShape_Area_Scale_, header);
                    // The horizontal start and end angles come before the vertical pair, because
                    // that is their order in the stream; the four angles close the shape block.
                    Mapping(ref position, stream, ref GenerateShape_HorizontalArea_StartAngle_, header);
                    Mapping(ref position, stream, ref GenerateShape_HorizontalArea_EndAngle_, header);
                    Mapping(ref position, stream, ref GenerateShape_VerticalArea_StartAngle_, header);
                    Mapping(ref position, stream, ref GenerateShape_VerticalArea_EndAngle_, header);
                    // Translate, Rotate and Scale each read a type and then eight values. Value
                    // and speed each take an initial value, a range and a curve; acceleration
                    // takes an initial value and a range but no curve. Scale adds one extra read
                    // before its values.
                    Mapping(ref position, stream, ref Translate_Basic_TranslateType_, header);
                    Mapping(ref position, stream, ref Translate_Value_Initial_, header);
                    Mapping(ref position, stream, ref Translate_Value_Range_, header);
                    Mapping(ref position, stream, ref Translate_Value_Curve_, header);
                    Mapping(ref position, stream, ref Translate_Speed_Initial_, header);
                    Mapping(ref position, stream, ref Translate_Speed_Range_, header);
                    Mapping(ref position, stream, ref Translate_Speed_Curve_, header);
                    Mapping(ref position, stream, ref Translate_Acceleration_Initial_, header);
                    Mapping(ref position, stream, ref Translate_Acceleration_Range_, header);
                    Mapping(ref position, stream, ref Rotate_Basic_RotateType_, header);
                    Mapping(ref position, stream, ref Rotate_Value_Initial_, header);
                    Mapping(ref position, stream, ref Rotate_Value_Range_, header);
                    Mapping(ref position, stream, ref Rotate_Value_Curve_, header);
                    Mapping(ref position, stream, ref Rotate_Speed_Initial_, header);
                    Mapping(ref position, stream, ref Rotate_Speed_Range_, header);
                    Mapping(ref position, stream, ref Rotate_Speed_Curve_, header);
                    Mapping(ref position, stream, ref Rotate_Acceleration_Initial_, header);
                    Mapping(ref position, stream, ref Rotate_Acceleration_Range_, header);
                    Mapping(ref position, stream, ref Scale_Basic_ScaleType_, header);
                    // Square is Scale's only extra field and sits between the scale type and the
                    // initial value. It has no counterpart in Translate or Rotate, so Scale's
                    // block is one read longer.
                    Mapping(ref position, stream, ref Scale_Basic_Square_, header);
                    Mapping(ref position, stream, ref Scale_Value_Initial_, header);
                    Mapping(ref position, stream, ref Scale_Value_Range_, header);
                    Mapping(ref position, stream, ref Scale_Value_Curve_, header);
                    Mapping(ref position, stream, ref Scale_Speed_Initial_, header);
                    Mapping(ref position, stream, ref Scale_Speed_Range_, header);
                    Mapping(ref position, stream, ref Scale_Speed_Curve_, header);
                    Mapping(ref position, stream, ref Scale_Acceleration_Initial_, header);
                    Mapping(ref position, stream, ref Scale_Acceleration_Range_, header);
                    // The colour block reads a type, the centre value and its range, the
                    // channel-sync flag, and then the curve. RandomChannelSync sits between the
                    // range and the curve, unlike the transform blocks, where the curve follows
                    // the range directly.
                    Mapping(ref position, stream, ref Color_Basic_ColorType_, header);
                    Mapping(ref position, stream, ref Color_Center_Value_, header);
                    Mapping(ref position, stream, ref Color_Center_Range_, header);
                    Mapping(ref position, stream, ref Color_Center_RandomChannelSync_, header);
                    Mapping(ref position, stream, ref Color_Center_Curve_, header);
                    // Blend reads eight fields: the blend and alpha-blend types, the alpha with
                    // its range and curve, then the alpha-test flag, its type and its reference
                    // value.
                    Mapping(ref position, stream, ref Blend_Basic_BlendType_, header);
                    Mapping(ref position, stream, ref Blend_Basic_BlendAlphaType_, header);
                    Mapping(ref position, stream, ref Blend_Basic_Alpha_, header);
                    Mapping(ref position, stream, ref Blend_Basic_Range_, header);
                    Mapping(ref position, stream, ref Blend_Basic_Curve_, header);
                    Mapping(ref position, stream, ref Blend_Basic_AlphaTest_, header);
                    Mapping(ref position, stream, ref Blend_Basic_AlphaTestType_, header);
                    Mapping(ref position, stream, ref Blend_Basic_AlphaRef_, header);
                    // Culling and DepthWrite repeat the Display/Normal pattern: two calls with the
                    // extra argument 1, then a two-byte skip before DepthTestType. Keep these
                    // three lines together if either flag moves.
                    Mapping(ref position, stream, ref Material_DrawControl_Culling_, header, 1);
                    Mapping(ref position, stream, ref Material_DrawControl_DepthWrite_, header, 1);
                    position += 2;
                    Mapping(ref position, stream, ref Material_DrawControl_DepthTestType_, header);
                    Mapping(ref position, stream, ref Material_DrawControl_FogEffect_, header);
                    // The texture basics (draw type, specular factor and specular colour) come
                    // before the two texture layers.
                    Mapping(ref position, stream, ref Texture_Basic_TextureDrawType_, header);
                    Mapping(ref position, stream, ref Texture_Basic_SpecularFactor_, header);
                    Mapping(ref position, stream, ref Texture_Basic_SpecularColor_, header);
                    // Layer 1's twelve fields, from the picture path through Pattern, are read in
                    // the same order as layer 2's twelve below.
                    Mapping(ref position, stream, ref Texture_Layer1_PictureRelativePath_, header);
                    Mapping(ref position, stream, ref Texture_Layer1_PictureName_, header);
                    Mapping(ref position, stream, ref Texture_Layer1_TextureAddressType_, header);
                    Mapping(ref position, stream, ref Texture_Layer1_TextureFilterType_, header);
                    Mapping(ref position, stream, ref Texture_Layer1_TextureAnimationType_, header);
                    Mapping(ref position, stream, ref Texture_Layer1_AnimationSpeed_, header);
                    Mapping(ref position, stream, ref Texture_Layer1_TextureCropAnimationType_, header);
                    Mapping(ref position, stream, ref Texture_Layer1_CropRandom_, header);
                    Mapping(ref position, stream, ref Texture_Layer1_CropCount_, header);
                    Mapping(ref position, stream, ref Texture_Layer1_HScrollSpeed_, header);
                    Mapping(ref position, stream, ref Texture_Layer1_VScrollSpeed_, header);
                    Mapping(ref position, stream, ref Texture_Layer1_Pattern_, header);
                    Mapping(ref position, stream, ref Texture_Layer2_PictureRelativePath_, header);
                    Mapping(ref position, stream, ref Texture_Layer2_PictureName_, header);
                    Mapping(ref position, stream, ref Texture_Layer2_TextureAddressType_, header);
                    Mapping(ref position, stream, ref Texture_Layer2_TextureFilterType_, header);
                    Mapping(ref position, stream, ref Texture_Layer2_TextureAnimationType_, header);
                    Mapping(ref position, stream, ref Texture_Layer2_AnimationSpeed_, header);
                    Mapping(ref position, stream, ref Texture_Layer2_TextureCropAnimationType_, header);
                    Mapping(ref position, stream, ref Texture_Layer2_CropRandom_, header);
                    Mapping(ref position, stream, ref Texture_Layer2_CropCount_, header);
                    Mapping(ref position, stream, ref Texture_Layer2_HScrollSpeed_, header);
                    Mapping(ref position, stream, ref Texture_Layer2_VScrollSpeed_, header);
                    Mapping(ref position, stream, ref Texture_Layer2_Pattern_, header);
                    // The soft settings are this node's last own fields; after them, the only
                    // remaining step on its own data is alignment.
                    Mapping(ref position, stream, ref Detail_Soft_EnableSoft_, header);
                    Mapping(ref position, stream, ref Detail_Soft_Threshold_, header);
                    // Adjusts position using start_position, the offset where this node began, so
                    // the adjustment depends on how far the reads above moved the cursor. It must
                    // follow the last field read and come before ChildMapping; otherwise the
                    // children would be decoded from an unadjusted offset.
                    AlignFilePosition(ref position, start_position);
                    // Children are decoded last, from the cursor left by alignment, so a node's
                    // own fields always come before its children in the stream.
                    ChildMapping(ref position, stream, header);
                }

            }

            /// <summary>
            /// A reference node holds meta fields, an object type, and the relative path and name
            /// of the node it refers to. Unlike the emitters, it has no emission, transform or
            /// texture settings, and its Mapping reads just these eight fields. The fields are
            /// public, so code can also set them directly without going through Mapping.
            /// </summary>
            public class ObjectNode_Reference : Base
            {
                /// <summary>
                /// The meta block uses the same names and order as the start of the particle
                /// emitter's Mapping: name, node colour, display flag, node type and optimize bits.
                /// With no initializers, the string starts null, the bool false and the int zero.
                /// </summary>
                public String Basic_Meta_Name_;

                public MathUtil.color_rgba Basic_Meta_NodeColor_;

                public bool Basic_Meta_Display_;

                public NodeTypeConst Basic_Meta_NodeType_;

                public int Basic_Meta_OptimizeBit_;

                /// <summary>
                /// ObjectType and the two reference strings describe the target. The path and the
                /// name are separate strings, so a caller that needs a single identifier must
                /// combine them itself.
                /// </summary>
                public ObjectTypeConst Basic_Basic_ObjectType_;

                public String Basic_Basic_ReferenceNodeRelativePath_;

                public String Basic_Basic_ReferenceNodeName_;

                /// <summary>
                /// The getters return the public fields unchanged. Because the fields are also
                /// public, a returned value may have been set by Mapping or by any other code.
                /// </summary>
                public String Basic_Meta_Name()
                {
                    return Basic_Meta_Name_;
                }

                public MathUtil.color_rgba Basic_Meta_NodeColor()
                {
                    return Basic_Meta_NodeColor_;
                }

                /// <summary>
                /// Returns false until Mapping or other code assigns the field, since it has no
                /// initializer.
                /// </summary>
                public bool Basic_Meta_Display()
                {
                    return Basic_Meta_Display_;
                }

                public NodeTypeConst Basic_Meta_NodeType()
                {
                    return Basic_Meta_NodeType_;
                }

                public int Basic_Meta_OptimizeBit()
                {
                    return Basic_Meta_OptimizeBit_;
                }

                public ObjectTypeConst Basic_Basic_ObjectType()
                {
                    return Basic_Basic_ObjectType_;
                }

                /// <summary>
                /// Returns null if neither Mapping nor any other code has assigned the field, since
                /// it has no initializer. Callers that join the path and name should check for
                /// null.
                /// </summary>
                public String Basic_Basic_ReferenceNodeRelativePath()
                {
                    return Basic_Basic_ReferenceNodeRelativePath_;
                }

                public String Basic_Basic_ReferenceNodeName()
                {
                    return Basic_Basic_ReferenceNodeName_;
                }

                /// <summary>
                /// Follows the same three-phase pattern as the particle emitter: fixed-order field
                /// reads on a shared cursor, alignment against start_position, then the children.
                /// It is declared new, so calls through a Base-typed reference do not reach it.
                /// </summary>
                public new void Mapping(ref int position, byte[] stream, Header header, int start_position)
                {
                    // These five meta reads match the first five reads of the particle emitter's
                    // Mapping in order, so both node kinds begin their data with the same meta
                    // sequence.
                    Mapping(ref position, stream, ref Basic_Meta_Name_, header);
                    Mapping(ref position, stream, ref Basic_Meta_NodeColor_, header);
                    Mapping(ref position, stream, ref Basic_Meta_Display_, header);
                    Mapping(ref position, stream, ref Basic_Meta_NodeType_, header);
                    Mapping(ref position, stream, ref Basic_Meta_OptimizeBit_, header);
                    // ObjectType is read before the path and name. Nothing branches on it, so both
                    // strings are decoded for every object type.
                    Mapping(ref position, stream, ref Basic_Basic_ObjectType_, header);
                    Mapping(ref position, stream, ref Basic_Basic_ReferenceNodeRelativePath_, header);
                    Mapping(ref position, stream, ref Basic_Basic_ReferenceNodeName_, header);
                    // Alignment runs from this node's start offset after the last string, so
                    // whatever the strings consumed is included in the distance the adjustment
                    // measures.
                    AlignFilePosition(ref position, start_position);
                    // Child nodes follow this node's own fields, just as for the particle emitter.
                    ChildMapping(ref position, stream, header);
                }

            }

            public partial class EffectEmitter_Model : Base
            {
                /// <summary>
                /// Model emitter settings kept as public fields. They begin with the same meta,
                /// basic and parent-influence names, in the same order, as the fields the particle
                /// emitter's Mapping reads. With no initializers, strings start null, bools false
                /// and numeric fields zero.
                /// </summary>
                public String Basic_Meta_Name_;

                public MathUtil.color_rgba Basic_Meta_NodeColor_;

                public bool Basic_Meta_Display_;

                public NodeTypeConst Basic_Meta_NodeType_;

                public int Basic_Meta_OptimizeBit_;

                /// <summary>
                /// The emission timing fields pair ActiveStart and Life each with a Range of the
                /// same int type.
                /// </summary>
                public EmitterTypeConst Basic_Basic_EmitterType_;

                public int Basic_Basic_ActiveStart_;

                public int Basic_Basic_ActiveStartRange_;

                public int Basic_Basic_Life_;

                public int Basic_Basic_LifeRange_;

                public float Basic_Basic_SortPriority_;

                public bool Basic_Basic_ZSort_;

                public embedded.UserData Basic_Basic_UserData_;

                /// <summary>
                /// Four parent-influence types, one each for translate, rotate, scale and alpha,
                /// are followed by two float rates for alpha and colour.
                /// </summary>
                public TranslateParentNodeInfluenceTypeConst Basic_ParentNodeInfluence_TranslateParentNodeInfluenceType_;

                public RotateParentNodeInfluenceTypeConst Basic_ParentNodeInfluence_RotateParentNodeInfluenceType_;

                public ScaleParentNodeInfluenceTypeConst Basic_ParentNodeInfluence_ScaleParentNodeInfluenceType_;

                public AlphaParentNodeInfluenceTypeConst Basic_ParentNodeInfluence_AlphaParentNodeInfluenceType_;

                public float Basic_ParentNodeInfluence_ParentAlphaRate_;

                public float Basic_ParentNodeInfluence_ParentColorRate_;

                /// <summary>
                /// Generation settings come in basic, constant and timing groups. The constant and
                /// timing groups each have their own EndlessRepeat flag; these are two independent
                /// fields, not one shared switch.
                /// </summary>
                public GenerateTypeConst Generate_Basic_GenerateType_;

                public RandomSeedTypeConst Generate_Basic_RandomSeedType_;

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

                /// <summary>
                /// The shape fields match the particle emitter's shape reads name for name and in
                /// the same order, from the shape type through the vertical end angle.
                /// </summary>
                public GenerateShapeTypeConst GenerateShape_Basic_GenerateShapeType_;

                public bool GenerateShape_Basic_Display_;

                public bool GenerateShape_Basic_Normal_;

                /// <summary>
                /// The shape model path and name are separate fields from
                /// Model_Basic_ModelRelativePath_ and Model_Basic_ModelName_ further down, so the
                /// two pairs can hold different values.
                /// </summary>
                public String GenerateShape_Basic_ModelRelativePath_;

                public String GenerateShape_Basic_ModelName_;

                public float GenerateShape_Area_Inside_;

                public MathUtil.vector3d GenerateShape_Area_Outside_;

                public MathUtil.vector3d GenerateShape_Area_Slope_;

                public MathUtil.vector3d GenerateShape_Area_Scale_;

                public float GenerateShape_HorizontalArea_StartAngle_;

                public float GenerateShape_HorizontalArea_EndAngle_;

                public float GenerateShape_VerticalArea_StartAngle_;

                public float GenerateShape_VerticalArea_EndAngle_;

                /// <summary>
                /// Translate, Rotate and Scale each hold a type; an initial value, range and curve
                /// for value and for speed; and an initial value and range for acceleration, with
                /// no acceleration curve.
                /// </summary>
                public TranslateTypeConst Translate_Basic_TranslateType_;

                public MathUtil.vector3d Translate_Value_Initial_;

                public MathUtil.vector3d Translate_Value_Range_;

                public embedded.CurveVector3 Translate_Value_Curve_;

                public MathUtil.vector3d Translate_Speed_Initial_;

                public MathUtil.vector3d Translate_Speed_Range_;

                public embedded.CurveVector3 Translate_Speed_Curve_;

                public MathUtil.vector3d Translate_Acceleration_Initial_;

                public MathUtil.vector3d Translate_Acceleration_Range_;

                public RotateTypeConst Rotate_Basic_RotateType_;

                public MathUtil.vector3d Rotate_Value_Initial_;

                public MathUtil.vector3d Rotate_Value_Range_;

                public embedded.CurveVector3 Rotate_Value_Curve_;

                public MathUtil.vector3d Rotate_Speed_Initial_;

                public MathUtil.vector3d Rotate_Speed_Range_;

                public embedded.CurveVector3 Rotate_Speed_Curve_;

                public MathUtil.vector3d Rotate_Acceleration_Initial_;

                public MathUtil.vector3d Rotate_Acceleration_Range_;

                public ScaleTypeConst Scale_Basic_ScaleType_;

                /// <summary>
                /// Square exists only on Scale, matching the particle emitter's read list.
                /// </summary>
                public bool Scale_Basic_Square_;

                public MathUtil.vector3d Scale_Value_Initial_;

                public MathUtil.vector3d Scale_Value_Range_;

                public embedded.CurveVector3 Scale_Value_Curve_;

                public MathUtil.vector3d Scale_Speed_Initial_;

                public MathUtil.vector3d Scale_Speed_Range_;

                public embedded.CurveVector3 Scale_Speed_Curve_;

                public MathUtil.vector3d Scale_Acceleration_Initial_;

                public MathUtil.vector3d Scale_Acceleration_Range_;

                /// <summary>
                /// For colour and blend, the colour curve is an embedded.CurveColor and the blend
                /// curve an embedded.CurveFloat.
                /// </summary>
                public ColorTypeConst Color_Basic_ColorType_;

                public MathUtil.color_rgba Color_Center_Value_;

                public MathUtil.color_rgba Color_Center_Range_;

                public bool Color_Center_RandomChannelSync_;

                public embedded.CurveColor Color_Center_Curve_;

                public BlendTypeConst Blend_Basic_BlendType_;

                public BlendAlphaTypeConst Blend_Basic_BlendAlphaType_;

                public float Blend_Basic_Alpha_;

                public float Blend_Basic_Range_;

                public embedded.CurveFloat Blend_Basic_Curve_;

                public bool Blend_Basic_AlphaTest_;

                public AlphaTestTypeConst Blend_Basic_AlphaTestType_;

                public float Blend_Basic_AlphaRef_;

                /// <summary>
                /// After FogEffect this class declares Lighting, whereas the particle emitter's
                /// Mapping reads Texture_Basic_TextureDrawType_ at that point. The two emitters'
                /// field lists diverge here.
                /// </summary>
                public bool Material_DrawControl_Culling_;

                public bool Material_DrawControl_DepthWrite_;

                public DepthTestTypeConst Material_DrawControl_DepthTestType_;

                public float Material_DrawControl_FogEffect_;

                public bool Material_DrawControl_Lighting_;

                public float Texture_Basic_SpecularFactor_;

                public MathUtil.color_rgba Texture_Basic_SpecularColor_;

                /// <summary>
                /// The model and its single texture layer are described by a path and a name, two
                /// scroll speeds, and then address and filter types. Unlike the particle layers,
                /// this layer has no animation, crop or pattern fields.
                /// </summary>
                public String Model_Basic_ModelRelativePath_;

                public String Model_Basic_ModelName_;

                public float Model_TextureLayer1_HScrollSpeed_;

                public float Model_TextureLayer1_VScrollSpeed_;

                public TextureAddressTypeConst Model_TextureLayer1_TextureAddressType_;

                public TextureFilterTypeConst Model_TextureLayer1_TextureFilterType_;

                /// <summary>
                /// The detail settings add model and facing types before the same two soft fields
                /// that the particle emitter reads last.
                /// </summary>
                public ModelTypeConst Detail_Basic_ModelType_;

                public FacingTypeConst Detail_Basic_FacingType_;

                public bool Detail_Soft_EnableSoft_;

                public float Detail_Soft_Threshold_;

                /// <summary>
                /// The getters return the public fields unchanged, in declaration order from the
                /// meta name down to the colour type. No decoding or validation happens on access.
                /// </summary>
                public String Basic_Meta_Name()
                {
                    return Basic_Meta_Name_;
                }

                public MathUtil.color_rgba Basic_Meta_NodeColor()
                {
                    return Basic_Meta_NodeColor_;
                }

                public bool Basic_Meta_Display()
                {
                    return Basic_Meta_Display_;
                }

                public NodeTypeConst Basic_Meta_NodeType()
                {
                    return Basic_Meta_NodeType_;
                }

                public int Basic_Meta_OptimizeBit()
                {
                    return Basic_Meta_OptimizeBit_;
                }

                public EmitterTypeConst Basic_Basic_EmitterType()
                {
                    return Basic_Basic_EmitterType_;
                }

                /// <summary>
                /// ActiveStart, Life and their ranges are returned as raw ints. No getter combines
                /// a value with its range, so callers apply any range themselves.
                /// </summary>
                public int Basic_Basic_ActiveStart()
                {
                    return Basic_Basic_ActiveStart_;
                }

                public int Basic_Basic_ActiveStartRange()
                {
                    return Basic_Basic_ActiveStartRange_;
                }

                public int Basic_Basic_Life()
                {
                    return Basic_Basic_Life_;
                }

                public int Basic_Basic_LifeRange()
                {
                    return Basic_Basic_LifeRange_;
                }

                public float Basic_Basic_SortPriority()
                {
                    return Basic_Basic_SortPriority_;
                }

                public bool Basic_Basic_ZSort()
                {
                    return Basic_Basic_ZSort_;
                }

                /// <summary>
                /// Returns the stored embedded.UserData itself, which is null until it is assigned,
                /// since the field has no initializer.
                /// </summary>
                public embedded.UserData Basic_Basic_UserData()
                {
                    return Basic_Basic_UserData_;
                }

                public TranslateParentNodeInfluenceTypeConst Basic_ParentNodeInfluence_TranslateParentNodeInfluenceType()
                {
                    return Basic_ParentNodeInfluence_TranslateParentNodeInfluenceType_;
                }

                public RotateParentNodeInfluenceTypeConst Basic_ParentNodeInfluence_RotateParentNodeInfluenceType()
                {
                    return Basic_ParentNodeInfluence_RotateParentNodeInfluenceType_;
                }

                public ScaleParentNodeInfluenceTypeConst Basic_ParentNodeInfluence_ScaleParentNodeInfluenceType()
                {
                    return Basic_ParentNodeInfluence_ScaleParentNodeInfluenceType_;
                }

                public AlphaParentNodeInfluenceTypeConst Basic_ParentNodeInfluence_AlphaParentNodeInfluenceType()
                {
                    return Basic_ParentNodeInfluence_AlphaParentNodeInfluenceType_;
                }

                public float Basic_ParentNodeInfluence_ParentAlphaRate()
                {
                    return Basic_ParentNodeInfluence_ParentAlphaRate_;
                }

                public float Basic_ParentNodeInfluence_ParentColorRate()
                {
                    return Basic_ParentNodeInfluence_ParentColorRate_;
                }

                /// <summary>
                /// In the generation getters, the two EndlessRepeat getters read different fields
                /// and can therefore return different values.
                /// </summary>
                public GenerateTypeConst Generate_Basic_GenerateType()
                {
                    return Generate_Basic_GenerateType_;
                }

                public RandomSeedTypeConst Generate_Basic_RandomSeedType()
                {
                    return Generate_Basic_RandomSeedType_;
                }

                public int Generate_Basic_RandomSeed()
                {
                    return Generate_Basic_RandomSeed_;
                }

                public int Generate_Constant_GenerateCount()
                {
                    return Generate_Constant_GenerateCount_;
                }

                public int Generate_Constant_GenerateTime()
                {
                    return Generate_Constant_GenerateTime_;
                }

                public bool Generate_Constant_EndlessRepeat()
                {
                    return Generate_Constant_EndlessRepeat_;
                }

                public int Generate_Constant_RepeatTime()
                {
                    return Generate_Constant_RepeatTime_;
                }

                public int Generate_Constant_Interval()
                {
                    return Generate_Constant_Interval_;
                }

                public int Generate_Constant_IntervalRange()
                {
                    return Generate_Constant_IntervalRange_;
                }

                public bool Generate_Timing_EndlessRepeat()
                {
                    return Generate_Timing_EndlessRepeat_;
                }

                public int Generate_Timing_RepeatCount()
                {
                    return Generate_Timing_RepeatCount_;
                }

                /// <summary>
                /// Returns the timing curve as stored; it is null until assigned, since the field
                /// has no initializer.
                /// </summary>
                public embedded.CurveFloat Generate_Timing_Timing()
                {
                    return Generate_Timing_Timing_;
                }

                /// <summary>
                /// In the shape getters, ModelRelativePath and ModelName return the GenerateShape
                /// fields, not the Model_Basic ones.
                /// </summary>
                public GenerateShapeTypeConst GenerateShape_Basic_GenerateShapeType()
                {
                    return GenerateShape_Basic_GenerateShapeType_;
                }

                public bool GenerateShape_Basic_Display()
                {
                    return GenerateShape_Basic_Display_;
                }

                public bool GenerateShape_Basic_Normal()
                {
                    return GenerateShape_Basic_Normal_;
                }

                public String GenerateShape_Basic_ModelRelativePath()
                {
                    return GenerateShape_Basic_ModelRelativePath_;
                }

                public String GenerateShape_Basic_ModelName()
                {
                    return GenerateShape_Basic_ModelName_;
                }

                public float GenerateShape_Area_Inside()
                {
                    return GenerateShape_Area_Inside_;
                }

                public MathUtil.vector3d GenerateShape_Area_Outside()
                {
                    return GenerateShape_Area_Outside_;
                }

                public MathUtil.vector3d GenerateShape_Area_Slope()
                {
                    return GenerateShape_Area_Slope_;
                }

                public MathUtil.vector3d GenerateShape_Area_Scale()
                {
                    return GenerateShape_Area_Scale_;
                }

                public float GenerateShape_HorizontalArea_StartAngle()
                {
                    return GenerateShape_HorizontalArea_StartAngle_;
                }

                public float GenerateShape_HorizontalArea_EndAngle()
                {
                    return GenerateShape_HorizontalArea_EndAngle_;
                }

                public float GenerateShape_VerticalArea_StartAngle()
                {
                    return GenerateShape_VerticalArea_StartAngle_;
                }

                public float GenerateShape_VerticalArea_EndAngle()
                {
                    return GenerateShape_VerticalArea_EndAngle_;
                }

                /// <summary>
                /// The transform getters return each vector3d and curve as stored. Whether a
                /// caller's change to a returned value affects this object depends on whether
                /// MathUtil.vector3d and embedded.CurveVector3 are classes or structs.
                /// </summary>
                public TranslateTypeConst Translate_Basic_TranslateType()
                {
                    return Translate_Basic_TranslateType_;
                }

                public MathUtil.vector3d Translate_Value_Initial()
                {
                    return Translate_Value_Initial_;
                }

                public MathUtil.vector3d Translate_Value_Range()
                {
                    return Translate_Value_Range_;
                }

                public embedded.CurveVector3 Translate_Value_Curve()
                {
                    return Translate_Value_Curve_;
                }

                public MathUtil.vector3d Translate_Speed_Initial()
                {
                    return Translate_Speed_Initial_;
                }

                public MathUtil.vector3d Translate_Speed_Range()
                {
                    return Translate_Speed_Range_;
                }

                public embedded.CurveVector3 Translate_Speed_Curve()
                {
                    return Translate_Speed_Curve_;
                }

                public MathUtil.vector3d Translate_Acceleration_Initial()
                {
                    return Translate_Acceleration_Initial_;
                }

                public MathUtil.vector3d Translate_Acceleration_Range()
                {
                    return Translate_Acceleration_Range_;
                }

                public RotateTypeConst Rotate_Basic_RotateType()
                {
                    return Rotate_Basic_RotateType_;
                }

                public MathUtil.vector3d Rotate_Value_Initial()
                {
                    return Rotate_Value_Initial_;
                }

                public MathUtil.vector3d Rotate_Value_Range()
                {
                    return Rotate_Value_Range_;
                }

                public embedded.CurveVector3 Rotate_Value_Curve()
                {
                    return Rotate_Value_Curve_;
                }

                public MathUtil.vector3d Rotate_Speed_Initial()
                {
                    return Rotate_Speed_Initial_;
                }

                public MathUtil.vector3d Rotate_Speed_Range()
                {
                    return Rotate_Speed_Range_;
                }

                public embedded.CurveVector3 Rotate_Speed_Curve()
                {
                    return Rotate_Speed_Curve_;
                }

                public MathUtil.vector3d Rotate_Acceleration_Initial()
                {
                    return Rotate_Acceleration_Initial_;
                }

                public MathUtil.vector3d Rotate_Acceleration_Range()
                {
                    return Rotate_Acceleration_Range_;
                }

                public ScaleTypeConst Scale_Basic_ScaleType()
                {
                    return Scale_Basic_ScaleType_;
                }

                /// <summary>
                /// Returns Scale's square flag, which has no counterpart among the translate or
                /// rotate getters.
                /// </summary>
                public bool Scale_Basic_Square()
                {
                    return Scale_Basic_Square_;
                }

                public MathUtil.vector3d Scale_Value_Initial()
                {
                    return Scale_Value_Initial_;
                }

                public MathUtil.vector3d Scale_Value_Range()
                {
                    return Scale_Value_Range_;
                }

                public embedded.CurveVector3 Scale_Value_Curve()
                {
                    return Scale_Value_Curve_;
                }

                public MathUtil.vector3d Scale_Speed_Initial()
                {
                    return Scale_Speed_Initial_;
                }

                public MathUtil.vector3d Scale_Speed_Range()
                {
                    return Scale_Speed_Range_;
                }

                public embedded.CurveVector3 Scale_Speed_Curve()
                {
                    return Scale_Speed_Curve_;
                }

                public MathUtil.vector3d Scale_Acceleration_Initial()
                {
                    return Scale_Acceleration_Initial_;
                }

                public MathUtil.vector3d Scale_Acceleration_Range()
                {
                    return Scale_Acceleration_Range_;
                }

                /// <summary>
                /// Returns the colour type as stored, with no decoding or validation on access.
                /// </summary>
                public ColorTypeConst Color_Basic_ColorType()
                {
                    return Color_Basic_ColorType_;
                }

            }

        }

    }

}
