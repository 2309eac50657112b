/*
 * Makes particles collide with a plane field. Initialize picks an axis normal for the plane and
 * tilts it by the field's slope. Update refreshes the field's position, slope and size each step
 * through the matching Collision_* helpers. Prepare tests one particle against the plane: first a
 * sphere-versus-plane overlap, then a crossing of the segment from the previous to the current
 * position. On a hit it mirrors the overshoot across the plane into field.pos_diff_ and bends the
 * particle's speed, and pos_diff_ keeps growing over hits and is added to dst.position_.
 */
using mr = Fenvarex.EffectSystem.fileformat.BinaryFormat;

namespace Fenvarex
{
    partial class EffectSystem
    {
        partial class policy
        {
            partial class Implementations
            {
                public class Collision_Plane
                {
                    /// <summary>
                    /// Static scratch values shared by every field and every call; each method
                    /// overwrites them, so a value left in one is only meaningful until the next
                    /// call into this class.
                    /// </summary>
                    static MathUtil.matrix44 tempMatrix = new MathUtil.matrix44();
                    static MathUtil.vector3d position = new MathUtil.vector3d();
                    static MathUtil.vector3d field_pos = new MathUtil.vector3d();
                    static MathUtil.vector3d intersect = new MathUtil.vector3d();
                    static MathUtil.vector3d pos_diff = new MathUtil.vector3d();
                    static MathUtil.vector3d plane = new MathUtil.vector3d();
                    static MathUtil.vector3d tempVector = new MathUtil.vector3d();
                    static MathUtil.vector3d tempNormal = new MathUtil.vector3d();
                    static MathUtil.vector3d rayDelta = new MathUtil.vector3d();

                    public static void Initialize(
                        Fenvarex.EffectSystem.field.collision.Field field,
                        mr.EffectField_Collision res,
                        Fenvarex.MathUtil.random random)
                    {
                        // The normal is the axis perpendicular to the named plane, so PlaneXY uses
                        // UnitZ; an unknown type asserts and leaves plane_ as it was.
                        switch (res.Field_Basic_FieldPlaneType())
                        {
                            case Fenvarex.EffectSystem.FieldPlaneTypeConst.FieldPlaneTypeConst_PlaneXY:
                                field.plane_.set(Fenvarex.MathUtil.vector3d.UnitZ);
                                break;
                            case Fenvarex.EffectSystem.FieldPlaneTypeConst.FieldPlaneTypeConst_PlaneYZ:
                                field.plane_.set(Fenvarex.MathUtil.vector3d.UnitX);
                                break;
                            case Fenvarex.EffectSystem.FieldPlaneTypeConst.FieldPlaneTypeConst_PlaneZX:
                                field.plane_.set(Fenvarex.MathUtil.vector3d.UnitY);
                                break;
                            default:
                                Fenvarex.MathUtil.ML_ASSERT(false);
                                break;
                        }
                        // Position and slope setup run before the rotation at the end, which reads
                        // field.slope_; a type matching no case runs no setup.
                        switch (res.Field_Position_FieldPosType())
                        {
                            case Fenvarex.EffectSystem.FieldPosTypeConst.FieldPosTypeConst_Constant:
                                Fenvarex.EffectSystem.policy.Implementations.Collision_Position_Constant.Initialize(field, res, random);
                                break;
                            case Fenvarex.EffectSystem.FieldPosTypeConst.FieldPosTypeConst_Curve:
                                Fenvarex.EffectSystem.policy.Implementations.Collision_Position_Curve.Initialize(field, res, random);
                                break;
                        }
                        switch (res.Field_Slope_FieldCollisionSlopeType())
                        {
                            case Fenvarex.EffectSystem.FieldCollisionSlopeTypeConst.FieldCollisionSlopeTypeConst_Constant:
                                Fenvarex.EffectSystem.policy.Implementations.Collision_Slope_Constant.Initialize(field, res, random);
                                break;
                            case Fenvarex.EffectSystem.FieldCollisionSlopeTypeConst.FieldCollisionSlopeTypeConst_Curve:
                                Fenvarex.EffectSystem.policy.Implementations.Collision_Slope_Curve.Initialize(field, res, random);
                                break;
                        }
                        // An infinite plane has no extent, so no size helper runs for it.
                        if (res.Field_Basic_FieldPlaneShapeType() == Fenvarex.EffectSystem.FieldPlaneShapeTypeConst.FieldPlaneShapeTypeConst_Infinit)
                        {
                            // NOP
                        }
                        else
                        {
                            switch (res.Field_Size_FieldCollisionSizeType())
                            {
                                case Fenvarex.EffectSystem.FieldCollisionSizeTypeConst.FieldCollisionSizeTypeConst_Constant:
                                    Fenvarex.EffectSystem.policy.Implementations.Collision_Size_Constant.Initialize(field, res, random);
                                    break;
                                case Fenvarex.EffectSystem.FieldCollisionSizeTypeConst.FieldCollisionSizeTypeConst_Curve:
                                    Fenvarex.EffectSystem.policy.Implementations.Collision_Size_Curve.Initialize(field, res, random);
                                    break;
                            }
                        }
                        // Rotates the axis normal by the slope angles; mul33 applies only the 3x3
                        // part, so the normal is turned but not moved.
                        tempMatrix.set_unit();
                        tempMatrix.mul_rot_xyz(field.slope_);
                        field.plane_.mul33(tempMatrix);
                    }
                    public static void Update(
                        Fenvarex.EffectSystem.field.collision.Field field,
                        mr.EffectField_Collision res,
                        Fenvarex.EffectSystem.UpdateInfo update_info,
                        Fenvarex.EffectSystem.PrimitiveUpdateInfo pui)
                    {
                        // Per-step refresh in the same order as Initialize; the curve variants
                        // also receive pui, the constant ones only update_info.
                        switch (res.Field_Position_FieldPosType())
                        {
                            case Fenvarex.EffectSystem.FieldPosTypeConst.FieldPosTypeConst_Constant:
                                Fenvarex.EffectSystem.policy.Implementations.Collision_Position_Constant.Update(field, res, update_info);
                                break;
                            case Fenvarex.EffectSystem.FieldPosTypeConst.FieldPosTypeConst_Curve:
                                Fenvarex.EffectSystem.policy.Implementations.Collision_Position_Curve.Update(field, res, update_info, pui);
                                break;
                        }
                        switch (res.Field_Slope_FieldCollisionSlopeType())
                        {
                            case Fenvarex.EffectSystem.FieldCollisionSlopeTypeConst.FieldCollisionSlopeTypeConst_Constant:
                                Fenvarex.EffectSystem.policy.Implementations.Collision_Slope_Constant.Update(field, res, update_info);
                                break;
                            case Fenvarex.EffectSystem.FieldCollisionSlopeTypeConst.FieldCollisionSlopeTypeConst_Curve:
                                Fenvarex.EffectSystem.policy.Implementations.Collision_Slope_Curve.Update(field, res, update_info, pui);
                                break;
                        }
                        // As in Initialize, size is only updated for a bounded plane.
                        if (res.Field_Basic_FieldPlaneShapeType() == Fenvarex.EffectSystem.FieldPlaneShapeTypeConst.FieldPlaneShapeTypeConst_Infinit)
                        {
                            // NOP
                        }
                        else
                        {
                            switch (res.Field_Size_FieldCollisionSizeType())
                            {
                                case Fenvarex.EffectSystem.FieldCollisionSizeTypeConst.FieldCollisionSizeTypeConst_Constant:
                                    Fenvarex.EffectSystem.policy.Implementations.Collision_Size_Constant.Update(field, res, update_info);
                                    break;
                                case Fenvarex.EffectSystem.FieldCollisionSizeTypeConst.FieldCollisionSizeTypeConst_Curve:
                                    Fenvarex.EffectSystem.policy.Implementations.Collision_Size_Curve.Update(field, res, update_info, pui);
                                    break;
                            }
                        }
                    }
                    public static void Prepare(
                        Fenvarex.EffectSystem.field.FieldInfo dst,
                        Fenvarex.EffectSystem.field.collision.Field field,
                        mr.EffectField_Collision res,
                        Fenvarex.MathUtil.matrix44 m,
                        Fenvarex.EffectSystem.Primitives.MatrixParam translate,
                        float scale,
                        float life_rate,
                        MathUtil.vector3d prev_position)
                    {
                        // Particle position in world space: its local translation through m, plus
                        // the stored base position, plus the correction gathered from earlier
                        // hits; W = 1 marks it as a point.
                        position.mul(translate.value_, m);
                        position.add(dst.position_);
                        position.W = 1.0f;
                        position.add(field.pos_diff_);
                        // The plane anchor goes through the same matrix, so both points are
                        // compared in one space.
                        field_pos.mul(field.position_, m);
                        field_pos.W = 1.0f;

                        // detected_flag_ keeps the signed distance from the first call, and its
                        // sign tells which side the particle started on; a particle exactly on the
                        // plane leaves it at 0, so it is measured again next call.
                        if (field.detected_flag_ == 0.0f)
                        {
                            field.detected_flag_ = field.plane_.dot(position) - field.plane_.dot(field_pos);
                        }

                        // When prev_position.is_unit() is true the method returns here, so on this
                        // call neither a collision test nor the pos_diff_ correction is applied.
                        if (prev_position.is_unit()) return;
                        // The ray test only runs when the sphere test fails, and catches a
                        // particle that crossed the plane within one step. Either test writes the
                        // hit point into intersect and the overshoot into pos_diff.
                        if (IntersectSpherePlane(intersect, pos_diff,
                                                  field_pos, field.plane_, position, prev_position, field.bounding_.size_)
                            || IntersectRayPlane(intersect, pos_diff,
                                                  field_pos, field.plane_, prev_position, position, field.detected_flag_, field.bounding_.size_))
                        {
                            // Copies the normal and flips it toward the starting side, so plane
                            // points back to where the particle came from.
                            plane.set(field.plane_);
                            if (field.detected_flag_ < 0) plane.mul(-1.0f);

                            // Adding -2 times the overshoot's normal part mirrors it across the
                            // plane. Example: normal (0,1,0) and overshoot (0,-1,0) give len 2, so
                            // pos_diff_ gains (0,2,0) and a particle that went from y=1 to y=-1
                            // ends at y=1.
                            float len = pos_diff.dot(plane) * -2.0f;
                            field.pos_diff_.add(tempVector.mul(plane, len));

                            // The speed change along the normal is (reflection + 1) times the
                            // incoming normal speed. Example: speed (0,-2,0), normal (0,1,0),
                            // reflection (0.5,0.5,0.5) give intensity 2 and now_reflect (0,1.5,0),
                            // then (0,3,0), so speed becomes (0,1,0); a reflection of 0 stops
                            // motion along the normal and 1 mirrors it.
                            MathUtil.vector3d now_reflect = res.Field_Judge_Reflection();
                            float intensity = -1.0f * translate.speed_.dot(plane);
                            now_reflect.add(1.0f);
                            now_reflect.mul(plane);
                            now_reflect.mul(intensity);
                            translate.speed_.add(now_reflect);
                        }
                        // This runs on every call that gets past the early return, hit or not, so
                        // earlier corrections keep shifting the particle.
                        dst.position_.add(field.pos_diff_);
                    }

                    private static bool IntersectSpherePlane(
                        Fenvarex.MathUtil.vector3d dst, MathUtil.vector3d dst_diff, 
                        MathUtil.vector3d plane_pos, MathUtil.vector3d plane_normal, MathUtil.vector3d obj_pos, MathUtil.vector3d obj_pre_pos, float obj_size)
                    {
                        // Signed distance of obj_pos from the plane, measured along plane_normal;
                        // any distance within obj_size counts as an overlap.
                        float distance2 = 
                            obj_pos.dot(plane_normal) - plane_pos.dot(plane_normal);
                        if (Fenvarex.MathUtil.abs(distance2) <= obj_size)
                        {
                            // dst is the point on the plane straight below the object; tempNormal
                            // is scaled in place, which is why the normal is copied into it first.
                            tempNormal.set(plane_normal);
                            dst.sub(obj_pos, tempNormal.mul(distance2));
                            // dst_diff points along the last move and has the penetration depth as
                            // its length. Example: obj_size 1 and distance 0.4 give a length of
                            // 0.6.
                            dst_diff.sub(obj_pos, obj_pre_pos);
                            dst_diff.normalize();
                            dst_diff.mul(obj_size - MathUtil.abs(distance2));
                            return true;
                        }
                        else return false;
                    }
                    private static bool IntersectRayPlane(
                        Fenvarex.MathUtil.vector3d dst, MathUtil.vector3d dst_diff,
                        Fenvarex.MathUtil.vector3d plane_pos, Fenvarex.MathUtil.vector3d plane_normal, MathUtil.vector3d before, MathUtil.vector3d after, float detected_flag, float field_bouding_size)
                    {
                        // t is where the segment from before to after meets the plane, 0 at before
                        // and 1 at after. Example: before y=1, after y=-1, plane y=0 with normal
                        // UnitY give t = (0-1)/(-2) = 0.5.
                        rayDelta.set(after - before);
                        float t =
                          (plane_pos.dot(plane_normal) - plane_normal.dot(before)) / plane_normal.dot(rayDelta);
                        // A move parallel to the plane divides by zero, which gives infinity or
                        // NaN; either fails both comparisons, so no hit is reported.
                        if ((0 <= t) && (t <= 1))
                        {
                            // rayDelta is scaled in place to reach the crossing point, and
                            // dst_diff is the part of the move that lies past the plane.
                            dst.add(before, rayDelta.mul(t));
                            dst_diff.sub(after, dst);
                            return true;
                        }
                        else
                            return false;
                    }
                }
            }
        }
    }
}
