/*
 * Holds the settings of a collision field node and fills them from a byte array in one fixed
 * sequence. Mapping reads each public field in declaration order through overloaded Mapping calls
 * that share and advance position. It then aligns position against start_position and hands the
 * remaining data to ChildMapping, and the getters return the fields as last stored.
 */
using System;
namespace Fenvarex;

public partial class EffectSystem
{
public partial class fileformat
{
public partial class BinaryFormat
{
/// <summary>
/// No value here is read with the extra argument 1 and no bytes are skipped, so Basic_Meta_Enable_
/// is read the same way as Basic_Basic_AreaDisplay_, unlike the Display and Enable pair in
/// EffectField_Radialpower.
/// </summary>
public class EffectField_Collision : Base
{
/// <summary>
/// Fields are public and declared in the same order Mapping reads them, which makes layout changes
/// easy to check side by side, but only the order of the calls in Mapping decides which bytes each
/// field receives.
/// </summary>
public  System.String Basic_Meta_Name_;
public  MathUtil.color_rgba Basic_Meta_NodeColor_;
public  System.Boolean Basic_Meta_Enable_;
public  NodeTypeConst Basic_Meta_NodeType_;
public  System.Int32 Basic_Meta_OptimizeBit_;
public  FieldTypeConst Basic_Basic_FieldType_;
public  System.Boolean Basic_Basic_AreaDisplay_;
public  FieldCollisionShapeTypeConst Field_Basic_FieldCollisionShapeType_;
public  FieldPlaneTypeConst Field_Basic_FieldPlaneType_;
public  FieldPlaneShapeTypeConst Field_Basic_FieldPlaneShapeType_;
public  FieldJudgeTypeConst Field_Basic_FieldJudgeType_;
public  FieldCollisionSizeTypeConst Field_Size_FieldCollisionSizeType_;
/// <summary>
/// Size, Position and Slope each store a type value, an initial vector and a vector curve, and
/// Mapping reads each group in that order.
/// </summary>
public  MathUtil.vector3d Field_Size_Initial_;
public  embedded.CurveVector3 Field_Size_Curve_;
public  FieldPosTypeConst Field_Position_FieldPosType_;
public  MathUtil.vector3d Field_Position_Initial_;
public  embedded.CurveVector3 Field_Position_Curve_;
public  FieldCollisionSlopeTypeConst Field_Slope_FieldCollisionSlopeType_;
public  MathUtil.vector3d Field_Slope_Initial_;
public  embedded.CurveVector3 Field_Slope_Curve_;
/// <summary>
/// The only Judge value, and the last one read before alignment.
/// </summary>
public  MathUtil.vector3d Field_Judge_Reflection_;

public  System.String Basic_Meta_Name() { return Basic_Meta_Name_; }

public  MathUtil.color_rgba Basic_Meta_NodeColor() { return Basic_Meta_NodeColor_; }

public  System.Boolean Basic_Meta_Enable() { return Basic_Meta_Enable_; }

public  NodeTypeConst Basic_Meta_NodeType() { return Basic_Meta_NodeType_; }

public  System.Int32 Basic_Meta_OptimizeBit() { return Basic_Meta_OptimizeBit_; }

public  FieldTypeConst Basic_Basic_FieldType() { return Basic_Basic_FieldType_; }

public  System.Boolean Basic_Basic_AreaDisplay() { return Basic_Basic_AreaDisplay_; }
public  FieldCollisionShapeTypeConst Field_Basic_FieldCollisionShapeType() { return Field_Basic_FieldCollisionShapeType_; }
public  FieldPlaneTypeConst Field_Basic_FieldPlaneType() { return Field_Basic_FieldPlaneType_; }
public  FieldPlaneShapeTypeConst Field_Basic_FieldPlaneShapeType() { return Field_Basic_FieldPlaneShapeType_; }
public  FieldJudgeTypeConst Field_Basic_FieldJudgeType() { return Field_Basic_FieldJudgeType_; }
public  FieldCollisionSizeTypeConst Field_Size_FieldCollisionSizeType() { return Field_Size_FieldCollisionSizeType_; }

public  MathUtil.vector3d Field_Size_Initial() { return Field_Size_Initial_; }

public  embedded.CurveVector3 Field_Size_Curve() { return Field_Size_Curve_; }
public  FieldPosTypeConst Field_Position_FieldPosType() { return Field_Position_FieldPosType_; }

public  MathUtil.vector3d Field_Position_Initial() { return Field_Position_Initial_; }

public  embedded.CurveVector3 Field_Position_Curve() { return Field_Position_Curve_; }
public  FieldCollisionSlopeTypeConst Field_Slope_FieldCollisionSlopeType() { return Field_Slope_FieldCollisionSlopeType_; }

public  MathUtil.vector3d Field_Slope_Initial() { return Field_Slope_Initial_; }

public  embedded.CurveVector3 Field_Slope_Curve() { return Field_Slope_Curve_; }

public  MathUtil.vector3d Field_Judge_Reflection() { return Field_Judge_Reflection_; }

/// <summary>
/// Reads this node's fields starting at position, aligns against start_position, then reads the
/// children; header is passed to every read unchanged.
/// </summary>
public void Mapping( ref Int32 position , Byte[] stream , 
        Header header ,
        Int32 start_position )
{
    // Each read consumes its value at position and advances it, so these calls must keep the
    // stored order and a field inserted in the middle shifts all the fields after it.
    Mapping( ref position ,stream , ref Basic_Meta_Name_ , header ) ;
    Mapping( ref position ,stream , ref Basic_Meta_NodeColor_ , header ) ;
    Mapping( ref position ,stream , ref Basic_Meta_Enable_ , header ) ;
    Mapping( ref position ,stream , ref Basic_Meta_NodeType_ , header ) ;
    Mapping( ref position ,stream , ref Basic_Meta_OptimizeBit_ , header ) ;
    Mapping( ref position ,stream , ref Basic_Basic_FieldType_ , header ) ;
    Mapping( ref position ,stream , ref Basic_Basic_AreaDisplay_ , header ) ;
    Mapping( ref position ,stream , ref Field_Basic_FieldCollisionShapeType_ , header ) ;
    Mapping( ref position ,stream , ref Field_Basic_FieldPlaneType_ , header ) ;
    Mapping( ref position ,stream , ref Field_Basic_FieldPlaneShapeType_ , header ) ;
    Mapping( ref position ,stream , ref Field_Basic_FieldJudgeType_ , header ) ;
    Mapping( ref position ,stream , ref Field_Size_FieldCollisionSizeType_ , header ) ;
    Mapping( ref position ,stream , ref Field_Size_Initial_ , header ) ;
    Mapping( ref position ,stream , ref Field_Size_Curve_ , header ) ;
    Mapping( ref position ,stream , ref Field_Position_FieldPosType_ , header ) ;
    Mapping( ref position ,stream , ref Field_Position_Initial_ , header ) ;
    Mapping( ref position ,stream , ref Field_Position_Curve_ , header ) ;
    Mapping( ref position ,stream , ref Field_Slope_FieldCollisionSlopeType_ , header ) ;
    Mapping( ref position ,stream , ref Field_Slope_Initial_ , header ) ;
    Mapping( ref position ,stream , ref Field_Slope_Curve_ , header ) ;
    Mapping( ref position ,stream , ref Field_Judge_Reflection_ , header ) ;
    // Any field added after Field_Judge_Reflection_ must be read before this call so that
    // alignment and child reading both begin after it.
    AlignFilePosition( ref position ,start_position ) ;
    ChildMapping( ref position , stream , header ) ;
}
}
}
}
}
