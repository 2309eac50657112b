/*
 * Fills a deceleration field node from a byte array and exposes what it read through one accessor
 * per value. Mapping reads the meta values, the field type and the magnitude settings in a fixed
 * order through a shared ref position. It then realigns the position using start_position and
 * hands over to ChildMapping.
 */
namespace  Fenvarex {
public partial class EffectSystem {
	public partial class fileformat {
		public partial class BinaryFormat {
            /// <summary>
            /// Unlike the wind field, this node stores no Display flag and skips no reserved bytes,
            /// so its meta block is read with plain reads only.
            /// </summary>
            public class EffectField_Deceleration : Base {
            
            
            
                /// <summary>
                /// Public fields filled by Mapping, one per read. They hold their default values
                /// until Mapping runs.
                /// </summary>
                public string Basic_Meta_Name_;
                public MathUtil.color_rgba Basic_Meta_NodeColor_;
                public bool Basic_Meta_Enable_;
                public NodeTypeConst Basic_Meta_NodeType_;
                public int Basic_Meta_OptimizeBit_;
                public FieldTypeConst Basic_Basic_FieldType_;
                public FieldMagnitudeTypeConst Field_Magnitude_FieldMagnitudeType_;
                public float Field_Magnitude_Initial_;
                public embedded.CurveFloat Field_Magnitude_Curve_;
            
                /// <summary>
                /// Each accessor returns the matching field as it stands. It reflects Mapping's
                /// result, or any later direct write to the public field.
                /// </summary>
                public string Basic_Meta_Name() {return Basic_Meta_Name_;}
                public MathUtil.color_rgba Basic_Meta_NodeColor() {return Basic_Meta_NodeColor_;}
                public bool Basic_Meta_Enable() {return Basic_Meta_Enable_;}
                public NodeTypeConst Basic_Meta_NodeType() {return Basic_Meta_NodeType_;}
                public int Basic_Meta_OptimizeBit() {return Basic_Meta_OptimizeBit_;}
                public FieldTypeConst Basic_Basic_FieldType() {return Basic_Basic_FieldType_;}
                public FieldMagnitudeTypeConst Field_Magnitude_FieldMagnitudeType() {return Field_Magnitude_FieldMagnitudeType_;}
                public float Field_Magnitude_Initial() {return Field_Magnitude_Initial_;}
                public embedded.CurveFloat Field_Magnitude_Curve() {return Field_Magnitude_Curve_;}
            
                public void Mapping(ref int position, byte[] stream, Header header, int start_position) {
                    // Each read advances position past the value it filled. The magnitude type,
                    // initial value and curve come last, so changing this order moves every value
                    // after it.
                    Mapping(ref position, stream, ref Basic_Meta_Name_, header);
                    Mapping(ref position, stream, ref Basic_Meta_NodeColor_, header);
                    // Enable is read with the plain overload, with no extra 1 and no two-byte skip
                    // after it. This differs from the wind field, where Display and Enable share a
                    // group with reserved bytes.
                    Mapping(ref position, stream, ref Basic_Meta_Enable_, header);
                    Mapping(ref position, stream, ref Basic_Meta_NodeType_, header);
                    Mapping(ref position, stream, ref Basic_Meta_OptimizeBit_, header);
                    Mapping(ref position, stream, ref Basic_Basic_FieldType_, header);
                    Mapping(ref position, stream, ref Field_Magnitude_FieldMagnitudeType_, header);
                    Mapping(ref position, stream, ref Field_Magnitude_Initial_, header);
                    Mapping(ref position, stream, ref Field_Magnitude_Curve_, header);

                    // Realignment happens after the curve and before the children, so ChildMapping
                    // starts from the adjusted position.
                    AlignFilePosition(ref position, start_position);
                    ChildMapping(ref position, stream, header);
                }
            }
        }
	}
}
}
