/*
 * Fills a wind field node from a byte array and exposes each value through an accessor. Mapping
 * reads, in a fixed order, the meta block, then the position, magnitude, area and direction
 * settings, and finally a noise value. All reads share one ref position, so each read starts where
 * the last one stopped. After the last read the position is realigned against start_position and
 * ChildMapping continues from there.
 */
namespace  Fenvarex {
public partial class EffectSystem {
	public partial class fileformat {
		public partial class BinaryFormat {
            /// <summary>
            /// The shape is the same as the deceleration field, with added position, area,
            /// direction and noise data, and a packed Display/Enable group in the meta block.
            /// </summary>
            public class EffectField_Wind : Base {
            
            
            
                /// <summary>
                /// Public fields, each filled by exactly one read in Mapping. Nothing else in this
                /// class writes them.
                /// </summary>
                public string Basic_Meta_Name_;
                public MathUtil.color_rgba Basic_Meta_NodeColor_;
                /// <summary>
                /// Display and Enable are the two values read with the extra 1. The two reserved
                /// bytes read after them have no field, so this type does not keep them.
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
                public FieldMagnitudeTypeConst Field_Magnitude_FieldMagnitudeType_;
                public bool Field_Magnitude_ScaleInfluence_;
                public float Field_Magnitude_Initial_;
                public embedded.CurveFloat Field_Magnitude_Curve_;
                public FieldAreaTypeConst Field_Area_FieldAreaType_;
                public MathUtil.vector3d Field_Area_Initial3d_;
                public embedded.CurveVector3 Field_Area_Curve3d_;
                public FieldDirectionTypeConst Field_Direction_FieldDirectionType_;
                public MathUtil.vector3d Field_Direction_Initial_;
                public MathUtil.vector3d Field_Direction_Range_;
                public embedded.CurveVector3 Field_Direction_Curve_;
                public float Field_Option_Noise_;
            
                /// <summary>
                /// Accessors return the public fields unchanged. They compute nothing and show
                /// whatever Mapping or a direct write stored last.
                /// </summary>
                public string Basic_Meta_Name() {return Basic_Meta_Name_;}
                public MathUtil.color_rgba Basic_Meta_NodeColor() {return Basic_Meta_NodeColor_;}
                public bool Basic_Meta_Display() {return Basic_Meta_Display_;}
                public bool Basic_Meta_Enable() {return Basic_Meta_Enable_;}
                public NodeTypeConst Basic_Meta_NodeType() {return Basic_Meta_NodeType_;}
                public int Basic_Meta_OptimizeBit() {return Basic_Meta_OptimizeBit_;}
                public FieldTypeConst Basic_Basic_FieldType() {return Basic_Basic_FieldType_;}
                public bool Basic_Basic_AreaDisplay() {return Basic_Basic_AreaDisplay_;}
                public FieldPosTypeConst Field_Position_FieldPosType() {return Field_Position_FieldPosType_;}
                public MathUtil.vector3d Field_Position_Initial() {return Field_Position_Initial_;}
                public embedded.CurveVector3 Field_Position_Curve() {return Field_Position_Curve_;}
                public FieldMagnitudeTypeConst Field_Magnitude_FieldMagnitudeType() {return Field_Magnitude_FieldMagnitudeType_;}
                public bool Field_Magnitude_ScaleInfluence() {return Field_Magnitude_ScaleInfluence_;}
                public float Field_Magnitude_Initial() {return Field_Magnitude_Initial_;}
                public embedded.CurveFloat Field_Magnitude_Curve() {return Field_Magnitude_Curve_;}
                public FieldAreaTypeConst Field_Area_FieldAreaType() {return Field_Area_FieldAreaType_;}
                public MathUtil.vector3d Field_Area_Initial3d() {return Field_Area_Initial3d_;}
                public embedded.CurveVector3 Field_Area_Curve3d() {return Field_Area_Curve3d_;}
                public FieldDirectionTypeConst Field_Direction_FieldDirectionType() {return Field_Direction_FieldDirectionType_;}
                public MathUtil.vector3d Field_Direction_Initial() {return Field_Direction_Initial_;}
                public MathUtil.vector3d Field_Direction_Range() {return Field_Direction_Range_;}
                public embedded.CurveVector3 Field_Direction_Curve() {return Field_Direction_Curve_;}
                public float Field_Option_Noise() {return Field_Option_Noise_;}
            
                public void Mapping(ref int position, byte[] stream, Header header, int start_position) {
                    // The call order is the byte layout. For example, moving the Noise read
                    // earlier would make it take bytes that belong to another value, and every
                    // value after the new spot would shift.
                    Mapping(ref position, stream, ref Basic_Meta_Name_, header);
                    Mapping(ref position, stream, ref Basic_Meta_NodeColor_, header);
                    // These two reads pass the extra 1, and the two-byte skip right after them
                    // belongs with them. Together they sit between NodeColor and NodeType.
                    Mapping(ref position, stream, ref Basic_Meta_Display_, header, 1);
                    Mapping(ref position, stream, ref Basic_Meta_Enable_, header, 1);
                    // The reserved bytes are passed over without being stored. Without this skip,
                    // NodeType would be read two bytes early and the whole rest of the node would
                    // be misaligned.
                    position+=2; // Basic_Meta_Reserved_
                    Mapping(ref position, stream, ref Basic_Meta_NodeType_, header);
                    Mapping(ref position, stream, ref Basic_Meta_OptimizeBit_, header);
                    Mapping(ref position, stream, ref Basic_Basic_FieldType_, header);
                    // AreaDisplay is read with the plain overload, not the extra-1 form used for
                    // Display and Enable.
                    Mapping(ref position, stream, ref Basic_Basic_AreaDisplay_, header);
                    Mapping(ref position, stream, ref Field_Position_FieldPosType_, header);
                    // Position, area and direction each read an initial vector and a curve.
                    // Direction also reads a Range vector between its Initial and Curve.
                    Mapping(ref position, stream, ref Field_Position_Initial_, header);
                    Mapping(ref position, stream, ref Field_Position_Curve_, header);
                    Mapping(ref position, stream, ref Field_Magnitude_FieldMagnitudeType_, header);
                    // ScaleInfluence sits between the magnitude type and the initial magnitude. It
                    // is read like any other value, with no skip after it.
                    Mapping(ref position, stream, ref Field_Magnitude_ScaleInfluence_, header);
                    Mapping(ref position, stream, ref Field_Magnitude_Initial_, header);
                    Mapping(ref position, stream, ref Field_Magnitude_Curve_, header);
                    Mapping(ref position, stream, ref Field_Area_FieldAreaType_, header);
                    // Area and direction vectors are always read, whatever FieldAreaType or
                    // FieldDirectionType holds.
                    Mapping(ref position, stream, ref Field_Area_Initial3d_, header);
                    Mapping(ref position, stream, ref Field_Area_Curve3d_, header);
                    Mapping(ref position, stream, ref Field_Direction_FieldDirectionType_, header);
                    Mapping(ref position, stream, ref Field_Direction_Initial_, header);
                    Mapping(ref position, stream, ref Field_Direction_Range_, header);
                    Mapping(ref position, stream, ref Field_Direction_Curve_, header);
                    // Noise is the last own value. Realignment starts from the position just past
                    // it.
                    Mapping(ref position, stream, ref Field_Option_Noise_, header);

                    // The aligned position, not the raw one after Noise, is the one ChildMapping
                    // starts from.
                    AlignFilePosition(ref position, start_position);
                    // ChildMapping takes position by ref. On return from Mapping, the caller has
                    // whatever position that call produced.
                    ChildMapping(ref position, stream, header);
                }
            }
        }
	}
}
}
