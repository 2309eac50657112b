/*
 * Holds a radial field's persistent values and the setup and per-frame steps that fill them.
 * Initialize clears the displacement and the speed. It then lets one policy for each parameter
 * (magnitude, area, center) write magnitude_, area_ and position_, choosing a constant or curve
 * policy by the resource's type. Update runs the same three choices each frame, so the values
 * Prepare reads are current for that frame. Prepare in turn grows value_ and speed_.
 */
namespace Fenvarex;
public partial class EffectSystem
{
    public partial class field
    {
        public partial class radialpower
        {
            public partial class Field : EffectSystem.field.Base
            {
                /// <summary>
                /// Displacement built up across Prepare calls, which adds all of it to field_info
                /// each time. Initialize clears it.
                /// </summary>
                public MathUtil.vector3d value_ = new MathUtil.vector3d();
                /// <summary>
                /// Velocity for speed mode. Each in-area Prepare call adds one step to it.
                /// </summary>
                public MathUtil.vector3d speed_ = new MathUtil.vector3d();
                /// <summary>
                /// Signed force size. A positive value pushes away from the center and a negative
                /// one pulls toward it.
                /// </summary>
                public float magnitude_ = 0.0f;
                /// <summary>
                /// Field center before Prepare transforms it with the root's hierarchy matrix.
                /// </summary>
                public MathUtil.vector3d position_ = new MathUtil.vector3d();
                /// <summary>
                /// Radius compared against the distance. Prepare does not read it when the area
                /// type is infinite.
                /// </summary>
                public float area_ = 0.0f;

                public void Initialize(EffectSystem.fileformat.BinaryFormat.Base res_b, MathUtil.random random)
                {
                    MathUtil.ML_ASSERT(res_b.NodeType == EffectSystem.NodeTypeConst.NodeTypeConst_FieldRadialpower);
                    fileformat.BinaryFormat.EffectField_Radialpower res = (fileformat.BinaryFormat.EffectField_Radialpower)res_b;

                    // These are cleared before the policies run, so a field that is initialized
                    // again starts with no leftover displacement or speed.
                    value_.set_unit();
                    speed_.set_unit();
                    // For each parameter, a constant or curve policy is chosen. A type outside
                    // both cases leaves that value unchanged.
                    switch (res.Field_Magnitude_FieldMagnitudeType())
                    {
                        case EffectSystem.FieldMagnitudeTypeConst.FieldMagnitudeTypeConst_Constant:
                            policy.Implementations.Radialpower_Magnitude_Constant.Initialize(this, res, random);
                            break;
                        case EffectSystem.FieldMagnitudeTypeConst.FieldMagnitudeTypeConst_Curve:
                            policy.Implementations.Radialpower_Magnitude_Curve.Initialize(this, res, random);
                            break;
                    }
                    // An infinite area type has no case here, so area_ keeps its value. Prepare's
                    // area test short-circuits on that type and does not read it.
                    switch (res.Field_Area_FieldAreaType())
                    {
                        case EffectSystem.FieldAreaTypeConst.FieldAreaTypeConst_Constant:
                            policy.Implementations.Radialpower_Area_Constant.Initialize(this, res, random);
                            break;
                        case EffectSystem.FieldAreaTypeConst.FieldAreaTypeConst_Curve:
                            policy.Implementations.Radialpower_Area_Curve.Initialize(this, res, random);
                            break;
                    }
                    switch (res.Field_CenterPosition_FieldPositionType())
                    {
                        case EffectSystem.FieldPositionTypeConst.FieldPositionTypeConst_Constant:
                            policy.Implementations.Radialpower_Position_Constant.Initialize(this, res, random);
                            break;
                        case EffectSystem.FieldPositionTypeConst.FieldPositionTypeConst_Curve:
                            policy.Implementations.Radialpower_Position_Curve.Initialize(this, res, random);
                            break;
                    }
                }

                public void Update(
                    EffectSystem.UpdateInfo update_info,
                    EffectSystem.fileformat.BinaryFormat.Base res_b, EffectSystem.PrimitiveUpdateInfo pui)
                {
                    MathUtil.ML_ASSERT(res_b.NodeType == EffectSystem.NodeTypeConst.NodeTypeConst_FieldRadialpower);
                    fileformat.BinaryFormat.EffectField_Radialpower res = (fileformat.BinaryFormat.EffectField_Radialpower)res_b;

                    // Curve policies receive pui in addition to update_info, while constant ones
                    // get only update_info.
                    switch (res.Field_Magnitude_FieldMagnitudeType())
                    {
                        case EffectSystem.FieldMagnitudeTypeConst.FieldMagnitudeTypeConst_Constant:
                            policy.Implementations.Radialpower_Magnitude_Constant.Update(this, res, update_info);
                            break;
                        case EffectSystem.FieldMagnitudeTypeConst.FieldMagnitudeTypeConst_Curve:
                            policy.Implementations.Radialpower_Magnitude_Curve.Update(this, res, update_info, pui);
                            break;
                    }
                    switch (res.Field_Area_FieldAreaType())
                    {
                        case EffectSystem.FieldAreaTypeConst.FieldAreaTypeConst_Constant:
                            policy.Implementations.Radialpower_Area_Constant.Update(this, res, update_info);
                            break;
                        case EffectSystem.FieldAreaTypeConst.FieldAreaTypeConst_Curve:
                            policy.Implementations.Radialpower_Area_Curve.Update(this, res, update_info, pui);
                            break;
                    }
                    switch (res.Field_CenterPosition_FieldPositionType())
                    {
                        case EffectSystem.FieldPositionTypeConst.FieldPositionTypeConst_Constant:
                            policy.Implementations.Radialpower_Position_Constant.Update(this, res, update_info);
                            break;
                        case EffectSystem.FieldPositionTypeConst.FieldPositionTypeConst_Curve:
                            policy.Implementations.Radialpower_Position_Curve.Update(this, res, update_info, pui);
                            break;
                    }
                }
            }
        }
    }
}
