/*
 * Fills the project-level node from a byte array and exposes each value through an accessor.
 * Mapping reads the meta block, including a preview offset and total life, then the basic settings
 * and three closing flags, all through one ref position. It then realigns against start_position
 * and passes the adjusted position to ChildMapping.
 */
namespace  Fenvarex {
public partial class EffectSystem {
	public partial class fileformat {
		public partial class BinaryFormat {
            /// <summary>
            /// This node reads no reserved bytes. Every read uses the plain overload, including the
            /// Display flag.
            /// </summary>
            public class EffectProject : Base {
            
            
            
                /// <summary>
                /// Public fields, one per read in Mapping. They stay at their defaults until
                /// Mapping fills them.
                /// </summary>
                public string Basic_Meta_Name_;
                public MathUtil.color_rgba Basic_Meta_NodeColor_;
                public bool Basic_Meta_Display_;
                public MathUtil.vector3d Basic_Meta_PreviewOffset_;
                public NodeTypeConst Basic_Meta_NodeType_;
                public int Basic_Meta_OptimizeBit_;
                public int Basic_Meta_TotalLife_;
                public int Basic_Basic_RootLife_;
                public embedded.UserData Basic_Basic_UserData_;
                public int Basic_Basic_AdvancedFrame_;
                public bool Basic_Basic_WholeZSort_;
                /// <summary>
                /// Version1_5 and InterchangedBm2 are the last two values of this node's own data.
                /// </summary>
                public bool Basic_Basic_Version1_5_;
                public bool Basic_Basic_InterchangedBm2_;
            
                /// <summary>
                /// Plain accessors that return the fields as stored. They do no conversion.
                /// </summary>
                public string Basic_Meta_Name() {return Basic_Meta_Name_;}
                public MathUtil.color_rgba Basic_Meta_NodeColor() {return Basic_Meta_NodeColor_;}
                public bool Basic_Meta_Display() {return Basic_Meta_Display_;}
                public MathUtil.vector3d Basic_Meta_PreviewOffset() {return Basic_Meta_PreviewOffset_;}
                public NodeTypeConst Basic_Meta_NodeType() {return Basic_Meta_NodeType_;}
                public int Basic_Meta_OptimizeBit() {return Basic_Meta_OptimizeBit_;}
                public int Basic_Meta_TotalLife() {return Basic_Meta_TotalLife_;}
                public int Basic_Basic_RootLife() {return Basic_Basic_RootLife_;}
                public embedded.UserData Basic_Basic_UserData() {return Basic_Basic_UserData_;}
                public int Basic_Basic_AdvancedFrame() {return Basic_Basic_AdvancedFrame_;}
                public bool Basic_Basic_WholeZSort() {return Basic_Basic_WholeZSort_;}
                public bool Basic_Basic_Version1_5() {return Basic_Basic_Version1_5_;}
                public bool Basic_Basic_InterchangedBm2() {return Basic_Basic_InterchangedBm2_;}
            
                public void Mapping(ref int position, byte[] stream, Header header, int start_position) {
                    // Reads run in this exact order, each advancing position past its value.
                    // Adding or dropping one shifts all later values, including the closing flags.
                    Mapping(ref position, stream, ref Basic_Meta_Name_, header);
                    Mapping(ref position, stream, ref Basic_Meta_NodeColor_, header);
                    // Display is read with the plain overload, with no extra 1 and no two-byte
                    // skip, unlike the wind field's Display.
                    Mapping(ref position, stream, ref Basic_Meta_Display_, header);
                    Mapping(ref position, stream, ref Basic_Meta_PreviewOffset_, header);
                    Mapping(ref position, stream, ref Basic_Meta_NodeType_, header);
                    Mapping(ref position, stream, ref Basic_Meta_OptimizeBit_, header);
                    Mapping(ref position, stream, ref Basic_Meta_TotalLife_, header);
                    Mapping(ref position, stream, ref Basic_Basic_RootLife_, header);
                    // UserData is read between RootLife and AdvancedFrame. Its size is decided by
                    // its own read, and the following reads depend on it.
                    Mapping(ref position, stream, ref Basic_Basic_UserData_, header);
                    Mapping(ref position, stream, ref Basic_Basic_AdvancedFrame_, header);
                    Mapping(ref position, stream, ref Basic_Basic_WholeZSort_, header);
                    Mapping(ref position, stream, ref Basic_Basic_Version1_5_, header);
                    Mapping(ref position, stream, ref Basic_Basic_InterchangedBm2_, header);

                    // Realignment comes after the last flag and before the children. Reading
                    // children first would start them from an unaligned position.
                    AlignFilePosition(ref position, start_position);
                    ChildMapping(ref position, stream, header);
                }
            }
        }
	}
}
}
