/*
 * Exposes the vortex field node's stored settings through one getter per value, each returning its
 * backing field unchanged.
 */
using System;
namespace Fenvarex;

public partial class EffectSystem
{
public partial class fileformat
{
public partial class BinaryFormat
{
public partial class EffectField_Vortex : Base
{

public  System.String Basic_Meta_Name() { return Basic_Meta_Name_; }

public  MathUtil.color_rgba Basic_Meta_NodeColor() { return Basic_Meta_NodeColor_; }

public  System.Boolean Basic_Meta_Display() { return Basic_Meta_Display_; }

public  System.Boolean Basic_Meta_Enable() { return Basic_Meta_Enable_; }

public  NodeTypeConst Basic_Meta_NodeType() { return Basic_Meta_NodeType_; }

public  System.Int32 Basic_Meta_OptimizeBit() { return Basic_Meta_OptimizeBit_; }

public  FieldTypeConst Basic_Basic_FieldType() { return Basic_Basic_FieldType_; }

public  System.Boolean Basic_Basic_AreaDisplay() { return Basic_Basic_AreaDisplay_; }

/// <summary>
/// Position and Axis each pair a type value with an initial vector and a vector curve.
/// </summary>
public  FieldPosTypeConst Field_Position_FieldPosType() { return Field_Position_FieldPosType_; }

public  MathUtil.vector3d Field_Position_Initial() { return Field_Position_Initial_; }

public  embedded.CurveVector3 Field_Position_Curve() { return Field_Position_Curve_; }

public  FieldAxisTypeConst Field_Axis_FieldAxisType() { return Field_Axis_FieldAxisType_; }

public  MathUtil.vector3d Field_Axis_Initial() { return Field_Axis_Initial_; }

public  embedded.CurveVector3 Field_Axis_Curve() { return Field_Axis_Curve_; }

/// <summary>
/// Magnitude adds two Boolean switches, ScaleInfluence and CentripetalForce, to its type, float
/// initial value, float curve and Damp.
/// </summary>
public  FieldMagnitudeTypeConst Field_Magnitude_FieldMagnitudeType() { return Field_Magnitude_FieldMagnitudeType_; }

public  System.Boolean Field_Magnitude_ScaleInfluence() { return Field_Magnitude_ScaleInfluence_; }

public  System.Boolean Field_Magnitude_CentripetalForce() { return Field_Magnitude_CentripetalForce_; }

public  System.Single Field_Magnitude_Initial() { return Field_Magnitude_Initial_; }

public  embedded.CurveFloat Field_Magnitude_Curve() { return Field_Magnitude_Curve_; }

public  System.Single Field_Magnitude_Damp() { return Field_Magnitude_Damp_; }

/// <summary>
/// Area has the same shape as Magnitude without the switches and Damp: a type, a float initial
/// value and a float curve.
/// </summary>
public  FieldAreaTypeConst Field_Area_FieldAreaType() { return Field_Area_FieldAreaType_; }

public  System.Single Field_Area_Initial() { return Field_Area_Initial_; }

public  embedded.CurveFloat Field_Area_Curve() { return Field_Area_Curve_; }

/// <summary>
/// Noise is the only Option value, a plain float with no curve.
/// </summary>
public  System.Single Field_Option_Noise() { return Field_Option_Noise_; }
}
}
}
}
