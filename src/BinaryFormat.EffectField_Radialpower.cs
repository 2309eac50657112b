/*
 * Holds a radial power field node's settings and reads them from a byte array. Mapping reads the
 * public fields in declaration order with a shared, advancing position. The Display and Enable
 * flags are read with the extra argument 1 and followed by a two-byte skip. After the last value,
 * position is aligned against start_position before ChildMapping reads the children, and the
 * getters return the stored fields.
 */
using System;
namespace Fenvarex;

public partial class EffectSystem
{
public partial class fileformat
{
public partial class BinaryFormat
{
public class EffectField_Radialpower : Base
{
public  System.String Basic_Meta_Name_;
public  MathUtil.color_rgba Basic_Meta_NodeColor_;
/// <summary>
/// Display and Enable are the pair read with the extra argument 1 in Mapping; AreaDisplay below is
/// read normally.
/// </summary>
public  System.Boolean Basic_Meta_Display_;
public  System.Boolean Basic_Meta_Enable_;
public  NodeTypeConst Basic_Meta_NodeType_;
public  System.Int32 Basic_Meta_OptimizeBit_;
public  FieldTypeConst Basic_Basic_FieldType_;
public  System.Boolean Basic_Basic_AreaDisplay_;
/// <summary>
/// Magnitude stores a fourth value, Damp, after its type, initial value and curve, while Area
/// stores only those first three.
/// </summary>
public  FieldMagnitudeTypeConst Field_Magnitude_FieldMagnitudeType_;
public  System.Single Field_Magnitude_Initial_;
public  embedded.CurveFloat Field_Magnitude_Curve_;
public  System.Single Field_Magnitude_Damp_;
public  FieldAreaTypeConst Field_Area_FieldAreaType_;
public  System.Single Field_Area_Initial_;
public  embedded.CurveFloat Field_Area_Curve_;
/// <summary>
/// The centre position uses a vector and a vector curve, whereas Magnitude and Area use a float and
/// a float curve.
/// </summary>
public  FieldPositionTypeConst Field_CenterPosition_FieldPositionType_;
public  MathUtil.vector3d Field_CenterPosition_Initial_;
public  embedded.CurveVector3 Field_CenterPosition_Curve_;
public  FieldInfluenceTypeConst Field_Influence_FieldInfluenceType_;

public  System.String Basic_Meta_Name() { return Basic_Meta_Name_; }

public  MathUtil.color_rgba Basic_Meta_NodeColor() { return Basic_Meta_NodeColor_; }

public  System.Boolean Basic_Meta_Display() { return Basic_Meta_Display_; }

public  System.Boolean Basic_Meta_Enable() { return Basic_Meta_Enable_; }

public  NodeTypeConst Basic_Meta_NodeType() { return Basic_Meta_NodeType_; }

public  System.Int32 Basic_Meta_OptimizeBit() { return Basic_Meta_OptimizeBit_; }

public  FieldTypeConst Basic_Basic_FieldType() { return Basic_Basic_FieldType_; }

public  System.Boolean Basic_Basic_AreaDisplay() { return Basic_Basic_AreaDisplay_; }
public  FieldMagnitudeTypeConst Field_Magnitude_FieldMagnitudeType() { return Field_Magnitude_FieldMagnitudeType_; }

public  System.Single Field_Magnitude_Initial() { return Field_Magnitude_Initial_; }

public  embedded.CurveFloat Field_Magnitude_Curve() { return Field_Magnitude_Curve_; }

public  System.Single Field_Magnitude_Damp() { return Field_Magnitude_Damp_; }
public  FieldAreaTypeConst Field_Area_FieldAreaType() { return Field_Area_FieldAreaType_; }

public  System.Single Field_Area_Initial() { return Field_Area_Initial_; }

public  embedded.CurveFloat Field_Area_Curve() { return Field_Area_Curve_; }
public  FieldPositionTypeConst Field_CenterPosition_FieldPositionType() { return Field_CenterPosition_FieldPositionType_; }

public  MathUtil.vector3d Field_CenterPosition_Initial() { return Field_CenterPosition_Initial_; }

public  embedded.CurveVector3 Field_CenterPosition_Curve() { return Field_CenterPosition_Curve_; }
public  FieldInfluenceTypeConst Field_Influence_FieldInfluenceType() { return Field_Influence_FieldInfluenceType_; }

public void Mapping( ref Int32 position , Byte[] stream , 
        Header header ,
        Int32 start_position )
{
    Mapping( ref position ,stream , ref Basic_Meta_Name_ , header ) ;
    Mapping( ref position ,stream , ref Basic_Meta_NodeColor_ , header ) ;
    // These two reads pass 1 as the extra argument, unlike every other read in this method.
    Mapping( ref position ,stream , ref Basic_Meta_Display_ , header , 1 ) ;
    Mapping( ref position ,stream , ref Basic_Meta_Enable_ , header , 1 ) ;
    // Skips two bytes unread: with position at p after Enable, NodeType is read from p + 2, and
    // removing this line would shift every later field by two bytes.
    position += 2 ;
    Mapping( ref position ,stream , ref Basic_Meta_NodeType_ , header ) ;
    Mapping( ref position ,stream , ref Basic_Meta_OptimizeBit_ , header ) ;
    Mapping( ref position ,stream , ref Basic_Basic_FieldType_ , header ) ;
    // AreaDisplay is read without the extra argument and with no skip after it, unlike Display and
    // Enable above.
    Mapping( ref position ,stream , ref Basic_Basic_AreaDisplay_ , header ) ;
    Mapping( ref position ,stream , ref Field_Magnitude_FieldMagnitudeType_ , header ) ;
    Mapping( ref position ,stream , ref Field_Magnitude_Initial_ , header ) ;
    Mapping( ref position ,stream , ref Field_Magnitude_Curve_ , header ) ;
    Mapping( ref position ,stream , ref Field_Magnitude_Damp_ , header ) ;
    Mapping( ref position ,stream , ref Field_Area_FieldAreaType_ , header ) ;
    Mapping( ref position ,stream , ref Field_Area_Initial_ , header ) ;
    Mapping( ref position ,stream , ref Field_Area_Curve_ , header ) ;
    Mapping( ref position ,stream , ref Field_CenterPosition_FieldPositionType_ , header ) ;
    Mapping( ref position ,stream , ref Field_CenterPosition_Initial_ , header ) ;
    Mapping( ref position ,stream , ref Field_CenterPosition_Curve_ , header ) ;
    Mapping( ref position ,stream , ref Field_Influence_FieldInfluenceType_ , header ) ;
    // Placed after the last own field, so the adjustment comes after all of this node's data and
    // before any child is read.
    AlignFilePosition( ref position ,start_position ) ;
    // Reads the children from the adjusted position and leaves position where they end.
    ChildMapping( ref position , stream , header ) ;
}
}
}
}
}
