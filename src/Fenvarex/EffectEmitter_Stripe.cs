/*
 * Fills a stripe emitter's settings from a byte array, reading one value after another in a fixed
 * order. A single position counter is passed by ref through every call, so each read starts where
 * the previous one stopped and leaves the counter just past what it read. The header object is
 * handed to every read. Once the last own value is read, AlignFilePosition moves the position
 * using start_position, and ChildMapping goes on from the adjusted position. Because position is a
 * ref parameter, the caller sees wherever ChildMapping left it.
 */
namespace  Fenvarex {
public partial class EffectSystem {
	public partial class fileformat {
		public partial class BinaryFormat {
            public partial class EffectEmitter_Stripe : Base {
            
            
            
                // Reserved(2) GenerateShape_Basic_Reserved_;
                // Reserved(2) Color_Basic_Reserved_;
                // Reserved(2) Material_DrawControl_Reserved_;
            
                public void Mapping(ref int position, byte[] stream, Header header, int start_position) {
                    // The order of these calls is the byte layout. Inserting, removing or swapping
                    // any line shifts every later read, so every value after that point would be
                    // filled from the wrong bytes.
                    Mapping(ref position, stream, ref Basic_Meta_Name_, header);
                    Mapping(ref position, stream, ref Basic_Meta_NodeColor_, header);
                    Mapping(ref position, stream, ref Basic_Meta_Display_, header);
                    Mapping(ref position, stream, ref Basic_Meta_NodeType_, header);
                    Mapping(ref position, stream, ref Basic_Meta_OptimizeBit_, header);
                    Mapping(ref position, stream, ref Basic_Basic_EmitterType_, header);
                    // Each value/range pair is read back to back: ActiveStart then
                    // ActiveStartRange, Life then LifeRange. No gap lies between them.
                    Mapping(ref position, stream, ref Basic_Basic_ActiveStart_, header);
                    Mapping(ref position, stream, ref Basic_Basic_ActiveStartRange_, header);
                    Mapping(ref position, stream, ref Basic_Basic_Life_, header);
                    Mapping(ref position, stream, ref Basic_Basic_LifeRange_, header);
                    Mapping(ref position, stream, ref Basic_Basic_SortPriority_, header);
                    Mapping(ref position, stream, ref Basic_Basic_UserData_, header);
                    Mapping(ref position, stream, ref Basic_ParentNodeInfluence_TranslateParentNodeInfluenceType_, header);
                    Mapping(ref position, stream, ref Basic_ParentNodeInfluence_RotateParentNodeInfluenceType_, header);
                    Mapping(ref position, stream, ref Basic_ParentNodeInfluence_ScaleParentNodeInfluenceType_, header);
                    Mapping(ref position, stream, ref Basic_ParentNodeInfluence_AlphaParentNodeInfluenceType_, header);
                    Mapping(ref position, stream, ref Basic_ParentNodeInfluence_ParentAlphaRate_, header);
                    Mapping(ref position, stream, ref Basic_ParentNodeInfluence_ParentColorRate_, header);
                    // The Generate group follows straight after the parent influence rates. The
                    // Constant and Timing subgroups are both always read, whichever generate type
                    // is stored.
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
                    Mapping(ref position, stream, ref GenerateShape_Basic_GenerateShapeType_, header);
                    // Display and Normal are read with an extra argument of 1, which the
                    // neighbouring reads do not pass. They form a group with the two-byte skip
                    // that follows. The Color flags and the DrawControl flags repeat the same
                    // shape.
                    Mapping(ref position, stream, ref GenerateShape_Basic_Display_, header, 1);
                    Mapping(ref position, stream, ref GenerateShape_Basic_Normal_, header, 1);
                    // These two reserved bytes are stepped over without being stored anywhere.
                    // Without the skip, ModelRelativePath and everything after it would start two
                    // bytes too early.
                    position+=2; // GenerateShape_Basic_Reserved_
                    Mapping(ref position, stream, ref GenerateShape_Basic_ModelRelativePath_, header);
                    Mapping(ref position, stream, ref GenerateShape_Basic_ModelName_, header);
                    // The Area values and both angle pairs are read whatever GenerateShapeType
                    // holds. Every shape therefore takes the same number of reads here.
                    Mapping(ref position, stream, ref GenerateShape_Area_Inside_, header);
                    Mapping(ref position, stream, ref GenerateShape_Area_Outside_, header);
                    Mapping(ref position, stream, ref GenerateShape_Area_Slope_, header);
                    Mapping(ref position, stream, ref GenerateShape_Area_Scale_, header);
                    Mapping(ref position, stream, ref GenerateShape_HorizontalArea_StartAngle_, header);
                    Mapping(ref position, stream, ref GenerateShape_HorizontalArea_EndAngle_, header);
                    Mapping(ref position, stream, ref GenerateShape_VerticalArea_StartAngle_, header);
                    Mapping(ref position, stream, ref GenerateShape_VerticalArea_EndAngle_, header);
                    // Translate, Rotate and Scale each take nine reads in the same order: the
                    // type, then Initial/Range/Curve for value, the same three for speed, and
                    // Initial/Range for acceleration. Acceleration has no curve read.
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
                    Mapping(ref position, stream, ref Scale_Value_Initial_, header);
                    Mapping(ref position, stream, ref Scale_Value_Range_, header);
                    Mapping(ref position, stream, ref Scale_Value_Curve_, header);
                    Mapping(ref position, stream, ref Scale_Speed_Initial_, header);
                    Mapping(ref position, stream, ref Scale_Speed_Range_, header);
                    Mapping(ref position, stream, ref Scale_Speed_Curve_, header);
                    Mapping(ref position, stream, ref Scale_Acceleration_Initial_, header);
                    Mapping(ref position, stream, ref Scale_Acceleration_Range_, header);
                    Mapping(ref position, stream, ref Color_Basic_ColorType_, header);
                    // Same shape as the GenerateShape flags: two reads with the extra 1, then a
                    // two-byte skip.
                    Mapping(ref position, stream, ref Color_Basic_Flat_, header, 1);
                    Mapping(ref position, stream, ref Color_Basic_RandomSync_, header, 1);
                    // This skip is the gap between the Color flags and the first vertex colour. It
                    // is never stored, and removing it shifts all Color, Blend, Material, Texture
                    // and Detail reads.
                    position+=2; // Color_Basic_Reserved_
                    // Only the left-top and right-top vertex colours are read. Each takes value,
                    // range, channel sync and curve in that order, so the right-top block starts
                    // right after the left-top curve.
                    Mapping(ref position, stream, ref Color_VertexLeftTop_Value_, header);
                    Mapping(ref position, stream, ref Color_VertexLeftTop_Range_, header);
                    Mapping(ref position, stream, ref Color_VertexLeftTop_RandomChannelSync_, header);
                    Mapping(ref position, stream, ref Color_VertexLeftTop_Curve_, header);
                    Mapping(ref position, stream, ref Color_VertexRightTop_Value_, header);
                    Mapping(ref position, stream, ref Color_VertexRightTop_Range_, header);
                    Mapping(ref position, stream, ref Color_VertexRightTop_RandomChannelSync_, header);
                    Mapping(ref position, stream, ref Color_VertexRightTop_Curve_, header);
                    // Blend is read as eight consecutive values. The alpha-test values come last,
                    // after the alpha value, range and curve.
                    Mapping(ref position, stream, ref Blend_Basic_BlendType_, header);
                    Mapping(ref position, stream, ref Blend_Basic_BlendAlphaType_, header);
                    Mapping(ref position, stream, ref Blend_Basic_Alpha_, header);
                    Mapping(ref position, stream, ref Blend_Basic_Range_, header);
                    Mapping(ref position, stream, ref Blend_Basic_Curve_, header);
                    Mapping(ref position, stream, ref Blend_Basic_AlphaTest_, header);
                    Mapping(ref position, stream, ref Blend_Basic_AlphaTestType_, header);
                    Mapping(ref position, stream, ref Blend_Basic_AlphaRef_, header);
                    // Culling and DepthWrite are the third pair read with the extra 1, again
                    // followed by two skipped bytes.
                    Mapping(ref position, stream, ref Material_DrawControl_Culling_, header, 1);
                    Mapping(ref position, stream, ref Material_DrawControl_DepthWrite_, header, 1);
                    // The two reserved DrawControl bytes sit between DepthWrite and DepthTestType.
                    // They are skipped without being stored.
                    position+=2; // Material_DrawControl_Reserved_
                    Mapping(ref position, stream, ref Material_DrawControl_DepthTestType_, header);
                    Mapping(ref position, stream, ref Material_DrawControl_FogEffect_, header);
                    Mapping(ref position, stream, ref Texture_Basic_TextureDrawType_, header);
                    Mapping(ref position, stream, ref Texture_Basic_SpecularFactor_, header);
                    Mapping(ref position, stream, ref Texture_Basic_SpecularColor_, header);
                    // Layer 1 and layer 2 each take twelve consecutive reads in identical order,
                    // so layer 2's PictureRelativePath begins right after layer 1's Pattern.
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
                    // Layer 2 mirrors layer 1 read for read. If one layer's sequence changed,
                    // every later value, including Deformation and Detail, would move.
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
                    Mapping(ref position, stream, ref Deformation_Vertex_Value_, header);
                    // The Detail values are the last of this node's own data. Soft threshold is
                    // the final read before realignment.
                    Mapping(ref position, stream, ref Detail_Basic_StripeType_, header);
                    Mapping(ref position, stream, ref Detail_Basic_FacingType_, header);
                    Mapping(ref position, stream, ref Detail_Soft_EnableSoft_, header);
                    Mapping(ref position, stream, ref Detail_Soft_Threshold_, header);

                    // Realignment runs only after the last own value and before the children. It
                    // receives both the advanced position and start_position, so it has to stay
                    // between the final read and ChildMapping.
                    AlignFilePosition(ref position, start_position);
                    // ChildMapping takes the aligned position by ref. It reads from where
                    // alignment left off, and the caller sees wherever it leaves position.
                    ChildMapping(ref position, stream, header);
                }
            }
        }
	}
}
}
