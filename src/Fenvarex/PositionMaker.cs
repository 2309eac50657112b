/*
 * Generates spawn positions for emitter shapes: a point, a sphere, a cylinder, a cube, and the
 * surface of a named model. Each method writes into the caller's dst and draws from the random
 * generator it is given. outside gives the extent on each axis, and inside_rate sets the inner
 * fraction to leave empty. For the model case, the model is looked up by name, and Callback.Func
 * picks a triangle and a point on it, writing both a position and a direction taken from the
 * interpolated vertex normals.
 */
using System;

namespace Fenvarex
{
    partial class EffectSystem
    {
        partial class policy
        {
            partial class Implementations
            {
                public class PositionMaker
                {
                    public static void Point(
                        ref MathUtil.vector3d dst,
                        Fenvarex.MathUtil.random random)
                    {
                        // Every point spawns at the same position, the one given by set_unit.
                        dst.set_unit();
                    }
                    public static void Sphere(
                        ref MathUtil.vector3d dst,
                        MathUtil.random random,
                        float inside_rate,
                        MathUtil.vector3d outside,
                        float horizon_s,
                        float horizon_e,
                        float vertical_s,
                        float vertical_e)
                    {
                        // The radius factor is the cube root of a draw between inside_rate and 1,
                        // which spreads points by volume rather than by radius. For example, a
                        // draw of 0.512 gives 0.8 of outside on each axis.
                        dst.mul(outside, MathUtil.pow(random.f32(inside_rate, 1), (1.0f / 3.0f)));
                        dst.W = 1.0f;
                        // The horizontal angle is drawn in degrees between the ordered bounds, so
                        // reversed bounds still work, and is then converted to radians.
                        float theta = MathUtil.to_radian(random.f32(MathUtil.minimum(horizon_s, horizon_e), MathUtil.maximum(horizon_s, horizon_e)));
                        float h; 
                        // 180度以上選んだ場合に上部と下部が両方入らないようにする．
                        float ve = 180.0f < vertical_e ? vertical_e * 0.5f : vertical_e;
                        // h = 1 - angle/90, the height on the unit sphere: 0 degrees gives the top
                        // (1), 90 the equator (0) and 180 the bottom (-1).
                        h = 1 - random.f32(
                            MathUtil.minimum(vertical_s, ve),
                            MathUtil.maximum(vertical_s, ve)) * MathUtil.inverse(180.0f) * 2;
                        // Horizontal radius at height h. The floor at 0 keeps sqrt defined when h
                        // falls outside -1..1, for example when vertical_s is above 180.
                        float v = MathUtil.sqrtf(MathUtil.maximum(0.0f, 1.0f - h * h));
                        // Converts to Cartesian coordinates: sin theta scales X, cos theta scales
                        // Z and h scales Y, each on top of the radius applied earlier.
                        dst.X *= v * MathUtil.sinf(theta);
                        dst.Y *= h;
                        dst.Z *= v * MathUtil.cosf(theta);
                    }
                    public static void Cylinder(
                        ref MathUtil.vector3d dst, 
                        Fenvarex.MathUtil.random random,
                        float inside_rate,
                        MathUtil.vector3d outside,
                        float horizon_s,
                        float horizon_e)
                    {
                        // Unlike Sphere, the radius draw is used as is, with no cube root.
                        float radiuse = random.f32(inside_rate, 1.0f);
                        dst.X = outside.X * radiuse;
                        dst.Y = outside.Y * random.f32(-0.5f, 0.5f); // 0.5 = 円柱座標系から空間座標系に変更するため
                        dst.Z = outside.Z * radiuse;
                        dst.W = 1.0f;
                        float st = 0;
                        float ct = 0;
                        // Draws the angle between the two bounds in radians and gets its sine and
                        // cosine in one call.
                        MathUtil.sin_cos(
                            random.f32(
                              MathUtil.minimum(MathUtil.to_radian(horizon_s), MathUtil.to_radian(horizon_e)),
                              MathUtil.maximum(MathUtil.to_radian(horizon_s), MathUtil.to_radian(horizon_e))), ref st, ref ct);
                        // Here cosine goes on X and sine on Z, the reverse of Sphere.
                        dst.X *= ct;
                        dst.Z *= st;
                    }
                    public static void Cube(
                        ref MathUtil.vector3d dst, 
                        Fenvarex.MathUtil.random random,
                        float inside_rate,
                        MathUtil.vector3d outside)
                    {
                        // Chooses which axis is pinned to the shell; a value outside 0..2 pins no
                        // axis.
                        int rnd0 = random.i32(0, 3);
                        // Draws a signed offset in a band of width 1.000001 - inside_rate. The
                        // extra 0.000001 keeps the band from being empty when inside_rate is 1.
                        float rnd1 = random.f32(-1, 1) * (1.000001f - inside_rate);
                        // Pushes the offset away from 0 by inside_rate, so its size falls between
                        // inside_rate and about 1. For example, inside_rate 0.8 and a draw of 0.5
                        // give 0.9000005. A draw of exactly 0 takes the else branch and becomes
                        // -inside_rate.
                        if (rnd1 > 0.0f) rnd1 += inside_rate;
                        else rnd1 -= inside_rate;
                        // All three axes are filled from outside first; the chosen axis is then
                        // overwritten with the shell value.
                        dst.random_range_base0(random, outside); ;
                        if (rnd0 == 0)
                        {
                            dst.X = rnd1 * outside.X;
                        }
                        else if (rnd0 == 1)
                        {
                            dst.Y = rnd1 * outside.Y;
                        }
                        else if (rnd0 == 2)
                        {
                            dst.Z = rnd1 * outside.Z;
                        }
                    }

                    public static void Model(
                        ref MathUtil.vector3d dst,
                        ref MathUtil.vector3d dst_direction,
                        Fenvarex.MathUtil.random random, string name, Fenvarex.MathUtil.vector3d scale)
                    {
                        // 実体がないと落ちないように保護する
                        model.M3dgModelHandle o = ResourceManager.instance().M3rImageFromName(name);
                        // A missing model leaves dst and dst_direction unchanged.
                        if (o != null)
                        {
                            // Samples from model buffer 0 only. Afterwards only the position is
                            // scaled; the direction is left unscaled.
                            Callback.Func(
                                o.GetModelBuffer(0), random, ref dst, ref dst_direction);
                            dst.mul(scale);
                        }
                    }

                    public struct Callback
                    {
                        public static void Func(
                          model.M3dgModelHandle.ModelBuffer info,
                          Fenvarex.MathUtil.random random,
                              ref MathUtil.vector3d position, ref MathUtil.vector3d direction)
                        {
                            // Vertices come in triples, one per triangle, so the triangle index
                            // times 3 addresses its corners directly in vertex_array.
                            Fenvarex.MathUtil.ML_ASSERT((0 == (info.GetVertexCount() % 3)));

                            int triangle_count = (int)((float)(info.GetVertexCount()) * (1.0f / 3.0f));

                            // Draws a value up to the total triangle size and scans for the first
                            // entry of the additional-size array that is larger; the triangle used
                            // is the one just before that entry.
                            float random_range = random.f32(info.GetTriangleSize());
                            float[] tmp_array = info.GetTriangleAdditionalSizeArray();
                            int i = 0;
                            for (; i < tmp_array.Length; i++)
                            {
                                if (random_range < tmp_array[i])
                                {
                                    break;
                                }
                            }

                            int selected_triangle_index = i;
                            // The clamp covers both ends: if no entry is larger, i equals the
                            // array length, and if the first entry is larger, i - 1 is -1. For
                            // example, with {0, 2, 5} and a draw of 3, i is 2 and triangle 1 is
                            // used.
                            selected_triangle_index
                              = MathUtil.clamp((selected_triangle_index - 1), 0, (triangle_count - 1));

                            int index0 = (selected_triangle_index * 3);
                            int index1 = ((selected_triangle_index * 3) + 1);
                            int index2 = ((selected_triangle_index * 3) + 2);

                            ushort[] index_array = info.GetIndexArray();
                            model.M3dgModelHandle.VertexType[] vertex_array = info.GetVertexArray();

                            // Barycentric weights: a is drawn up to 1, b up to 1 - a, and c is the
                            // remainder, so the three always sum to 1.
                            float a = random.f32(1.0f);
                            float b = random.f32((1.0f - a));
                            float c = ((1.0f - a) - b);

                            float x = ((((vertex_array[index0].x * a)
                                           + (vertex_array[index1].x * b)) + (vertex_array[index2].x * c)));
                            float y = ((((vertex_array[index0].y * a)
                                           + (vertex_array[index1].y * b)) + (vertex_array[index2].y * c)));
                            float z = ((((vertex_array[index0].z * a)
                                           + (vertex_array[index1].z * b)) + (vertex_array[index2].z * c)));

                            // Normals are blended with the same weights and are not renormalized.
                            float nx = ((((vertex_array[index0].nx * a)
                                           + (vertex_array[index1].nx * b)) + (vertex_array[index2].nx * c)));
                            float ny = ((((vertex_array[index0].ny * a)
                                           + (vertex_array[index1].ny * b)) + (vertex_array[index2].ny * c)));
                            float nz = ((((vertex_array[index0].nz * a)
                                           + (vertex_array[index1].nz * b)) + (vertex_array[index2].nz * c)));

                            position.X = x;
                            position.Y = y;
                            position.Z = z;
                            position.W = 1.0f;
                            // The direction is the negated blended normal, with W set to 1 like
                            // the position.
                            direction.X = (-nx);
                            direction.Y = (-ny);
                            direction.Z = (-nz);
                            direction.W = 1.0f;
                        }
                    }
                }
            }
        }
    }

}
