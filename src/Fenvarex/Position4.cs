/*
 * Builds the four corner positions of one quad per particle or quad primitive and writes them as
 * XYZ floats into an interleaved vertex buffer. Each nested policy class (Billboard, Polygon,
 * Polyline, Directional) has a Push that first builds either an orientation matrix or a pair of
 * corner vectors. Push then turns that into corner offsets, computes the primitive's center with
 * MakeCenterPosition, and passes both to Set or SetSquare, which add the center to each offset per
 * vertex. The Bm2 variants either forward to Push or repeat its steps with MakeQuadEdgeBm2 or
 * MakeQuadEdgeBm2ParentScale, and those with a full three-axis rotation use zxy order instead of
 * xyz. All intermediate vectors and matrices live in shared static scratch fields, so each Push
 * writes and reads them in a fixed order, and their values are only valid inside the call that
 * wrote them.
 */
namespace Fenvarex
{

    public partial class EffectSystem
    {
        public partial class Drawing
        {
            public partial class policy
            {
                public partial class Position4
                {
                    /// <summary>
                    /// Shared scratch storage for every Push path in this class. scratchV0 and
                    /// scratchV1 serve as billboard corner vectors, as quad midpoints and as
                    /// cross-product temporaries in Polyline, so a helper that writes them
                    /// overwrites anything its caller stored there. Keep the call order in each
                    /// Push when editing.
                    /// </summary>
                    static MathUtil.vector3d scratchV0 = new MathUtil.vector3d();
                    static MathUtil.vector3d scratchV1 = new MathUtil.vector3d();
                    /// <summary>
                    /// Receives the primitive's center from MakeCenterPosition. In Polyline and
                    /// Directional it must be filled before the basis or matrix is built, because
                    /// those helpers read it as the quad position.
                    /// </summary>
                    static MathUtil.vector3d scratchCenter = new MathUtil.vector3d();
                    /// <summary>
                    /// Basis vectors produced by Polyline's MakeXYZ or MakeZXY and consumed right
                    /// after by Polyline's MakeMatrix as the rows of the orientation matrix.
                    /// </summary>
                    static MathUtil.vector3d scratchX = new MathUtil.vector3d();
                    static MathUtil.vector3d scratchY = new MathUtil.vector3d();
                    static MathUtil.vector3d scratchZ = new MathUtil.vector3d();
                    /// <summary>
                    /// Corner offsets written by the MakeQuadEdge helpers and read by Set. Polyline
                    /// writes them twice per Push: once inside MakeXYZ or MakeZXY to find the
                    /// quad's axis, then again for the final corners.
                    /// </summary>
                    static MathUtil.vector3d scratchLeftTop = new MathUtil.vector3d();
                    static MathUtil.vector3d scratchRightTop = new MathUtil.vector3d();
                    static MathUtil.vector3d scratchLeftBottom = new MathUtil.vector3d();
                    static MathUtil.vector3d scratchRightBottom = new MathUtil.vector3d();
                    /// <summary>
                    /// scratchMatrix holds the per-primitive scale and rotation matrix for
                    /// Billboard, Polygon and Polyline. Polyline's basis helpers also use it as a
                    /// temporary before MakeMatrix rebuilds it. scratchTransform is the second
                    /// matrix: the row-normalized parent copy in Polygon, the basis matrix in
                    /// Polyline, and the final matrix in Directional.
                    /// </summary>
                    static MathUtil.matrix44 scratchMatrix = new MathUtil.matrix44();
                    static MathUtil.matrix44 scratchTransform = new MathUtil.matrix44();
                    /// <summary>
                    /// Receives the camera translation in Polyline and the extra output of
                    /// normalize_row in Polygon; no code here reads it from an earlier call.
                    /// </summary>
                    static MathUtil.vector3d scratchOffset = new MathUtil.vector3d();

                    static MathUtil.matrix44 view = new MathUtil.matrix44();

                    static MathUtil.vector3d pivot = new MathUtil.vector3d();


                    /// <summary>
                    /// Loads the primitive's four stored corners into lt, rt, lb and rb, shifts
                    /// them by the resource's center offset, and applies local_matrix with mul33.
                    /// When the resource's parent scale influence is On or OnGenerateTime, it then
                    /// also applies parent_matrix. The offset is added before any matrix, so it is
                    /// scaled and rotated along with the corners. For example, corner (-1, 1, 0)
                    /// with offset (0.5, 0, 0) and a local matrix that only doubles becomes (-1, 2,
                    /// 0).
                    /// </summary>
                    static void MakeQuadEdgeBm2(ref MathUtil.vector3d lt, ref MathUtil.vector3d rt, ref MathUtil.vector3d lb, ref MathUtil.vector3d rb
                        , MathUtil.matrix44 local_matrix, MathUtil.matrix44 parent_matrix, EffectSystem.Primitives.QuadPrimitives.Primitive prim, EffectSystem.Resources.Quad res)
                    {
                        // These asserts pin the SizeConst index layout shared by the Particle and
                        // SimpleParticle resources: Polygon1 has center 0 and corners 1 to 3,
                        // while Polygon2 has center and left-bottom both at 0. A change to either
                        // enumeration trips here.
                        MathUtil.ML_STATIC_ASSERT( ((EffectSystem.Resources.SimpleParticle.SizeConst.SizeConst_Polygon1Center == 0) && (EffectSystem.Resources.SimpleParticle.SizeConst.SizeConst_Polygon1LeftBottom == 1) && (EffectSystem.Resources.SimpleParticle.SizeConst.SizeConst_Polygon1RightBottom == 2) && (EffectSystem.Resources.SimpleParticle.SizeConst.SizeConst_Polygon1RightTop == 3)) );
                        MathUtil.ML_STATIC_ASSERT( ((EffectSystem.Resources.SimpleParticle.SizeConst.SizeConst_Polygon2Center == 0) && (EffectSystem.Resources.SimpleParticle.SizeConst.SizeConst_Polygon2LeftBottom == 0) && (EffectSystem.Resources.SimpleParticle.SizeConst.SizeConst_Polygon2RightBottom == 1) && (EffectSystem.Resources.SimpleParticle.SizeConst.SizeConst_Polygon2RightTop == 2)) );
                        MathUtil.ML_STATIC_ASSERT( ((EffectSystem.Resources.Particle.SizeConst.SizeConst_Polygon1Center == 0) && (EffectSystem.Resources.Particle.SizeConst.SizeConst_Polygon1LeftBottom == 1) && (EffectSystem.Resources.Particle.SizeConst.SizeConst_Polygon1RightBottom == 2) && (EffectSystem.Resources.Particle.SizeConst.SizeConst_Polygon1RightTop == 3)) );
                        MathUtil.ML_STATIC_ASSERT( ((EffectSystem.Resources.Particle.SizeConst.SizeConst_Polygon2Center == 0) && (EffectSystem.Resources.Particle.SizeConst.SizeConst_Polygon2LeftBottom == 0) && (EffectSystem.Resources.Particle.SizeConst.SizeConst_Polygon2RightBottom == 1) && (EffectSystem.Resources.Particle.SizeConst.SizeConst_Polygon2RightTop == 2)) );
                        // The influence type decides whether the parent matrix touches the
                        // corners. On and OnGenerateTime share one branch here, so any difference
                        // between them has to come from how the caller prepares parent_matrix.
                        switch (res.Basic_ParentNodeInfluence_ScaleParentNodeInfluenceType())
                        {
                            // With parent influence Off, only the primitive's own transform shapes
                            // the corners; the parent's rotation and scale are left out entirely.
                            case EffectSystem.ScaleParentNodeInfluenceTypeConst.ScaleParentNodeInfluenceTypeConst_Off:
                                lt.set(prim.transform_.left_top_);
                                rt.set(prim.transform_.right_top_);
                                lb.set(prim.transform_.left_bottom_);
                                rb.set(prim.transform_.right_bottom_);
                                // The center offset is applied only when is_unit reports false.
                                // Adding it to all four corners moves the quad relative to the
                                // point Set later uses as its origin.
                                if (res.Deformation_Basic_CenterPosition().is_unit()==false) 
                                {
                                    lt.add(res.Deformation_Basic_CenterPosition());
                                    rt.add(res.Deformation_Basic_CenterPosition());
                                    lb.add(res.Deformation_Basic_CenterPosition());
                                    rb.add(res.Deformation_Basic_CenterPosition());
                                }
                                // The local matrix is applied after the offset, so a rotated quad
                                // turns around the shifted point rather than around its original
                                // center.
                                lt.mul33(local_matrix);
                                rt.mul33(local_matrix);
                                lb.mul33(local_matrix);
                                rb.mul33(local_matrix);
                                break;
                            case EffectSystem.ScaleParentNodeInfluenceTypeConst.ScaleParentNodeInfluenceTypeConst_On:
                            case EffectSystem.ScaleParentNodeInfluenceTypeConst.ScaleParentNodeInfluenceTypeConst_OnGenerateTime:
                                lt.set(prim.transform_.left_top_);
                                rt.set(prim.transform_.right_top_);
                                lb.set(prim.transform_.left_bottom_);
                                rb.set(prim.transform_.right_bottom_);
                                if (res.Deformation_Basic_CenterPosition().is_unit()==false) 
                                {
                                    lt.add(res.Deformation_Basic_CenterPosition());
                                    rt.add(res.Deformation_Basic_CenterPosition());
                                    lb.add(res.Deformation_Basic_CenterPosition());
                                    rb.add(res.Deformation_Basic_CenterPosition());
                                }
                                lt.mul33(local_matrix);
                                rt.mul33(local_matrix);
                                lb.mul33(local_matrix);
                                rb.mul33(local_matrix);
                                // The parent matrix is applied after the local one, so the quad is
                                // shaped and rotated in its own frame first. Swapping the two
                                // would apply the primitive's rotation after the parent's
                                // transform, which generally gives a different result.
                                lt.mul33(parent_matrix);
                                rt.mul33(parent_matrix);
                                lb.mul33(parent_matrix);
                                rb.mul33(parent_matrix);
                                break;
                            // Any other influence value trips the assert and leaves the four
                            // outputs with whatever values the caller had in them.
                            default:
                                MathUtil.ML_ASSERT(false);
                                break;
                        }
                    }

                    /// <summary>
                    /// Same corner construction as MakeQuadEdgeBm2, but with influence On or
                    /// OnGenerateTime the corners are multiplied by the vector parent_scale instead
                    /// of a parent matrix. A vector multiply cannot rotate, so the parent's
                    /// orientation never reaches the corners here; only its per-axis size does.
                    /// </summary>
                    static void MakeQuadEdgeBm2ParentScale(ref MathUtil.vector3d lt, ref MathUtil.vector3d rt, ref MathUtil.vector3d lb, ref MathUtil.vector3d rb
                        , MathUtil.matrix44 local_matrix, MathUtil.vector3d parent_scale, EffectSystem.Primitives.QuadPrimitives.Primitive prim, EffectSystem.Resources.Quad res)
                    {
                        MathUtil.ML_STATIC_ASSERT( ((EffectSystem.Resources.SimpleParticle.SizeConst.SizeConst_Polygon1Center == 0) && (EffectSystem.Resources.SimpleParticle.SizeConst.SizeConst_Polygon1LeftBottom == 1) && (EffectSystem.Resources.SimpleParticle.SizeConst.SizeConst_Polygon1RightBottom == 2) && (EffectSystem.Resources.SimpleParticle.SizeConst.SizeConst_Polygon1RightTop == 3)) );
                        MathUtil.ML_STATIC_ASSERT( ((EffectSystem.Resources.SimpleParticle.SizeConst.SizeConst_Polygon2Center == 0) && (EffectSystem.Resources.SimpleParticle.SizeConst.SizeConst_Polygon2LeftBottom == 0) && (EffectSystem.Resources.SimpleParticle.SizeConst.SizeConst_Polygon2RightBottom == 1) && (EffectSystem.Resources.SimpleParticle.SizeConst.SizeConst_Polygon2RightTop == 2)) );
                        MathUtil.ML_STATIC_ASSERT( ((EffectSystem.Resources.Particle.SizeConst.SizeConst_Polygon1Center == 0) && (EffectSystem.Resources.Particle.SizeConst.SizeConst_Polygon1LeftBottom == 1) && (EffectSystem.Resources.Particle.SizeConst.SizeConst_Polygon1RightBottom == 2) && (EffectSystem.Resources.Particle.SizeConst.SizeConst_Polygon1RightTop == 3)) );
                        MathUtil.ML_STATIC_ASSERT( ((EffectSystem.Resources.Particle.SizeConst.SizeConst_Polygon2Center == 0) && (EffectSystem.Resources.Particle.SizeConst.SizeConst_Polygon2LeftBottom == 0) && (EffectSystem.Resources.Particle.SizeConst.SizeConst_Polygon2RightBottom == 1) && (EffectSystem.Resources.Particle.SizeConst.SizeConst_Polygon2RightTop == 2)) );
                        switch (res.Basic_ParentNodeInfluence_ScaleParentNodeInfluenceType())
                        {
                            case EffectSystem.ScaleParentNodeInfluenceTypeConst.ScaleParentNodeInfluenceTypeConst_Off:
                                lt.set(prim.transform_.left_top_);
                                rt.set(prim.transform_.right_top_);
                                lb.set(prim.transform_.left_bottom_);
                                rb.set(prim.transform_.right_bottom_);
                                if (res.Deformation_Basic_CenterPosition().is_unit()==false) 
                                {
                                    lt.add(res.Deformation_Basic_CenterPosition());
                                    rt.add(res.Deformation_Basic_CenterPosition());
                                    lb.add(res.Deformation_Basic_CenterPosition());
                                    rb.add(res.Deformation_Basic_CenterPosition());
                                }
                                lt.mul33(local_matrix);
                                rt.mul33(local_matrix);
                                lb.mul33(local_matrix);
                                rb.mul33(local_matrix);
                                break;
                            case EffectSystem.ScaleParentNodeInfluenceTypeConst.ScaleParentNodeInfluenceTypeConst_On:
                            case EffectSystem.ScaleParentNodeInfluenceTypeConst.ScaleParentNodeInfluenceTypeConst_OnGenerateTime:
                                lt.set(prim.transform_.left_top_);
                                rt.set(prim.transform_.right_top_);
                                lb.set(prim.transform_.left_bottom_);
                                rb.set(prim.transform_.right_bottom_);
                                if (res.Deformation_Basic_CenterPosition().is_unit()==false) 
                                {
                                    lt.add(res.Deformation_Basic_CenterPosition());
                                    rt.add(res.Deformation_Basic_CenterPosition());
                                    lb.add(res.Deformation_Basic_CenterPosition());
                                    rb.add(res.Deformation_Basic_CenterPosition());
                                }
                                lt.mul33(local_matrix);
                                rt.mul33(local_matrix);
                                lb.mul33(local_matrix);
                                rb.mul33(local_matrix);
                                // For example, a corner of (1, 2, 0) after the local matrix, with
                                // parent_scale (2, 3, 1), comes out as (2, 6, 0) if mul multiplies
                                // each component separately.
                                lt.mul(parent_scale);
                                rt.mul(parent_scale);
                                lb.mul(parent_scale);
                                rb.mul(parent_scale);
                                break;
                            default:
                                MathUtil.ML_ASSERT(false);
                                break;
                        }
                    }

                    /// <summary>
                    /// Writes four vertices into dst, each being origin plus one corner offset. The
                    /// order is left-top, left-bottom, right-bottom, right-top, and consecutive
                    /// vertices are stride floats apart. Only the first three floats of each vertex
                    /// are written, so other per-vertex data sharing the stride is left untouched.
                    /// dst must hold at least vertex_offset + 3 * stride + 3 floats, and stride
                    /// must be at least 3 or the vertices overlap.
                    /// </summary>
                    static void Set(float[] dst, int vertex_offset
                        , MathUtil.vector3d origin
                        , MathUtil.vector3d left_top
                        , MathUtil.vector3d left_bottom
                        , MathUtil.vector3d right_bottom
                        , MathUtil.vector3d right_top
                        , int stride)
                    {
                        // For example, with vertex_offset 0 and stride 5 the four positions land
                        // at indices 0–2, 5–7, 10–12 and 15–17.
                        dst[vertex_offset] = origin.X + left_top.X;
                        dst[vertex_offset + 1] = origin.Y + left_top.Y;
                        dst[vertex_offset + 2] = origin.Z + left_top.Z;
                        dst[vertex_offset + stride] = origin.X + left_bottom.X;
                        dst[vertex_offset + stride + 1] = origin.Y + left_bottom.Y;
                        dst[vertex_offset + stride + 2] = origin.Z + left_bottom.Z;
                        dst[vertex_offset + stride * 2] = origin.X + right_bottom.X;
                        dst[vertex_offset + stride * 2 + 1] = origin.Y + right_bottom.Y;
                        dst[vertex_offset + stride * 2 + 2] = origin.Z + right_bottom.Z;
                        dst[vertex_offset + stride * 3] = origin.X + right_top.X;
                        dst[vertex_offset + stride * 3 + 1] = origin.Y + right_top.Y;
                        dst[vertex_offset + stride * 3 + 2] = origin.Z + right_top.Z;
                    }

                    /// <summary>
                    /// Like Set, but the last two vertices subtract their offsets from origin
                    /// instead of adding them. A caller can therefore pass just two corner vectors,
                    /// and the quad is formed by mirroring them through the center.
                    /// </summary>
                    static void SetSquare(float[] dst, int vertex_offset
                        , MathUtil.vector3d origin
                        , MathUtil.vector3d left_top
                        , MathUtil.vector3d left_bottom
                        , MathUtil.vector3d right_bottom
                        , MathUtil.vector3d right_top
                        , int stride)
                    {
                        dst[vertex_offset] = origin.X + left_top.X;
                        dst[vertex_offset + 1] = origin.Y + left_top.Y;
                        dst[vertex_offset + 2] = origin.Z + left_top.Z;
                        dst[vertex_offset + stride] = origin.X + left_bottom.X;
                        dst[vertex_offset + stride + 1] = origin.Y + left_bottom.Y;
                        dst[vertex_offset + stride + 2] = origin.Z + left_bottom.Z;
                        // With the billboard passing v0 twice and v1 twice, and with center (10,
                        // 0, 0), v0 (1, 1, 0) and v1 (-1, 1, 0), the vertices come out as (11, 1,
                        // 0), (9, 1, 0), (9, -1, 0) and (11, -1, 0): a square centered on origin.
                        dst[vertex_offset + stride * 2] = origin.X - right_bottom.X;
                        dst[vertex_offset + stride * 2 + 1] = origin.Y - right_bottom.Y;
                        dst[vertex_offset + stride * 2 + 2] = origin.Z - right_bottom.Z;
                        dst[vertex_offset + stride * 3] = origin.X - right_top.X;
                        dst[vertex_offset + stride * 3 + 1] = origin.Y - right_top.Y;
                        dst[vertex_offset + stride * 3 + 2] = origin.Z - right_top.Z;
                    }


                    public partial class Billboard
                    {
                        /// <summary>
                        /// Billboard for particle primitives: builds two perpendicular corner
                        /// vectors facing the camera, computes the particle's center, and writes a
                        /// square. The res and pdi arguments are not read on this path.
                        /// </summary>
                        static public void Push(float[] dst, int vertex_offset
                            , EffectSystem.Primitives.particle.Primitive prim, EffectSystem.DrawInfo draw_info, EffectSystem.Resources.Particle res, EffectSystem.PacketDrawInfo pdi
                            , int stride)
                        {
                            // MakeVertex fills scratchV0 and scratchV1 from the parent scale, the
                            // particle's Z rotation and scale, and the inverse view matrix. This
                            // must happen before SetSquare reads them.
                            MakeVertex(ref EffectSystem.Drawing.policy.Position4.scratchV0, ref EffectSystem.Drawing.policy.Position4.scratchV1, draw_info, prim.GetParentScale(), prim);
                            EffectSystem.Drawing.policy.MakeCenterPosition(ref EffectSystem.Drawing.policy.Position4.scratchCenter, prim.translate_, prim.field_info_, prim.GetParentMatrix());
                            // v0 and v1 are each passed twice because SetSquare mirrors the
                            // right-hand pair through the center. Only two vectors are needed for
                            // all four corners.
                            EffectSystem.Drawing.policy.Position4.SetSquare(dst, vertex_offset
                                , EffectSystem.Drawing.policy.Position4.scratchCenter
                                , EffectSystem.Drawing.policy.Position4.scratchV0
                                , EffectSystem.Drawing.policy.Position4.scratchV1
                                , EffectSystem.Drawing.policy.Position4.scratchV0
                                , EffectSystem.Drawing.policy.Position4.scratchV1
                                , stride);
                        }

                        /// <summary>
                        /// Forwards to Push unchanged, so the Bm2 path for particle billboards
                        /// gives the same vertices as the regular path.
                        /// </summary>
                        static public void PushBm2(float[] dst, int vertex_offset
                            , EffectSystem.Primitives.particle.Primitive prim, EffectSystem.DrawInfo draw_info, EffectSystem.Resources.Particle res, EffectSystem.PacketDrawInfo pdi
                            , int stride)
                        {
                            Push(dst, vertex_offset
                                , prim, draw_info, res, pdi
                                , stride);
                        }

                        /// <summary>
                        /// Computes two half-diagonal vectors of a camera-facing square. sin_cos
                        /// fills a and b for the angle -rotZ - π/4, and (na, nb) is (a, b) turned a
                        /// quarter turn, so v0 and v1 are always perpendicular and of equal length.
                        /// The quarter-pi offset turns both vectors by 45 degrees, so they point at
                        /// the square's corners rather than the midpoints of its edges.
                        /// </summary>
                        static void MakeVertex(ref MathUtil.vector3d v0, ref MathUtil.vector3d v1, EffectSystem.DrawInfo draw_info, MathUtil.vector3d matrix_row_length, EffectSystem.Primitives.particle.Primitive prim)
                        {
                            float a = 0;
                            float b = 0;
                            MathUtil.sin_cos(-prim.rotate_.ValueZ() - MathUtil.ML_PI_4, ref a, ref b);
                            // (-b, a) is the quarter-turn of (a, b); keeping this pairing is what
                            // makes the four SetSquare vertices form a square rather than a
                            // rhombus.
                            float na = -b;
                            float nb = a;
                            // Only the X components of the parent scale and particle scale are
                            // used, so the billboard stays square even under non-uniform scale.
                            // For example, a parent X of 2 and a scale X of 1.5 give ar 3, which
                            // is the half-diagonal length.
                            float ar = matrix_row_length.X * prim.scale_.ValueX();
                            v0.X = (a * ar);
                            v0.Y = (b * ar);
                            v0.Z = 0;
                            v1.X = (na * ar);
                            v1.Y = (nb * ar);
                            v1.Z = 0;
                            // The vectors are built in the screen plane with Z 0 and then mapped
                            // through the inverse view matrix, which orients the square toward the
                            // camera.
                            v0.mul33xy(draw_info.InverseViewMatrix());
                            v1.mul33xy(draw_info.InverseViewMatrix());
                        }
                    }

                    public partial class Billboard
                    {
                        /// <summary>
                        /// Same steps as the particle overload, for simpleparticle primitives: two
                        /// camera-facing corner vectors, the center, then SetSquare. The res and
                        /// pdi arguments are not read.
                        /// </summary>
                        static public void Push(float[] dst, int vertex_offset
                            , EffectSystem.Primitives.simpleparticle.Primitive prim, EffectSystem.DrawInfo draw_info, EffectSystem.Resources.SimpleParticle res, EffectSystem.PacketDrawInfo pdi
                            , int stride)
                        {
                            // Fills the shared scratchV0 and scratchV1, so it must run before
                            // SetSquare, and nothing else may write those fields in between.
                            MakeVertex(ref EffectSystem.Drawing.policy.Position4.scratchV0, ref EffectSystem.Drawing.policy.Position4.scratchV1, draw_info, prim.GetParentScale(), prim);
                            EffectSystem.Drawing.policy.MakeCenterPosition(ref EffectSystem.Drawing.policy.Position4.scratchCenter, prim.translate_, prim.field_info_, prim.GetParentMatrix());
                            EffectSystem.Drawing.policy.Position4.SetSquare(dst, vertex_offset
                                , EffectSystem.Drawing.policy.Position4.scratchCenter
                                , EffectSystem.Drawing.policy.Position4.scratchV0
                                , EffectSystem.Drawing.policy.Position4.scratchV1
                                , EffectSystem.Drawing.policy.Position4.scratchV0
                                , EffectSystem.Drawing.policy.Position4.scratchV1
                                , stride);
                        }

                        /// <summary>
                        /// Forwards to Push, so simpleparticle billboards look identical on the Bm2
                        /// path.
                        /// </summary>
                        static public void PushBm2(float[] dst, int vertex_offset
                            , EffectSystem.Primitives.simpleparticle.Primitive prim, EffectSystem.DrawInfo draw_info, EffectSystem.Resources.SimpleParticle res, EffectSystem.PacketDrawInfo pdi
                            , int stride)
                        {
                            Push(dst, vertex_offset
                                , prim, draw_info, res, pdi
                                , stride);
                        }

                        /// <summary>
                        /// Same construction as the particle MakeVertex: equal-length perpendicular
                        /// vectors at -rotZ - π/4, sized by parent X scale times particle X scale,
                        /// then mapped through the inverse view matrix.
                        /// </summary>
                        static void MakeVertex(ref MathUtil.vector3d v0, ref MathUtil.vector3d v1, EffectSystem.DrawInfo draw_info, MathUtil.vector3d matrix_row_length, EffectSystem.Primitives.simpleparticle.Primitive prim)
                        {
                            float a = 0;
                            float b = 0;
                            MathUtil.sin_cos(-prim.rotate_.ValueZ() - MathUtil.ML_PI_4, ref a, ref b);
                            float na = -b;
                            float nb = a;
                            float ar = matrix_row_length.X * prim.scale_.ValueX();
                            v0.X = (a * ar);
                            v0.Y = (b * ar);
                            v0.Z = 0;
                            v1.X = (na * ar);
                            v1.Y = (nb * ar);
                            v1.Z = 0;
                            v0.mul33xy(draw_info.InverseViewMatrix());
                            v1.mul33xy(draw_info.InverseViewMatrix());
                        }
                    }

                    public partial class Billboard
                    {
                        /// <summary>
                        /// Billboard for quad primitives: unlike the particle versions, it uses the
                        /// quad's own stored corners and full scale vector, so rectangles and
                        /// offset shapes survive. The corners are turned by a scale, Z-rotation and
                        /// inverse-view matrix, and then placed at the center.
                        /// </summary>
                        static public void Push(float[] dst, int vertex_offset
                            , EffectSystem.Primitives.QuadPrimitives.Primitive prim, EffectSystem.DrawInfo draw_info, EffectSystem.Resources.Quad res, EffectSystem.PacketDrawInfo pdi
                            , int stride)
                        {
                            MakeMatrix(ref EffectSystem.Drawing.policy.Position4.scratchMatrix, prim, draw_info); // m = s * r * iv
                            // MakeQuadEdge receives the billboard matrix and the parent scale
                            // vector and fills the four scratch corner fields that Set reads.
                            EffectSystem.Drawing.policy.Position4.MakeQuadEdge(ref EffectSystem.Drawing.policy.Position4.scratchLeftTop, ref EffectSystem.Drawing.policy.Position4.scratchRightTop, ref EffectSystem.Drawing.policy.Position4.scratchLeftBottom, ref EffectSystem.Drawing.policy.Position4.scratchRightBottom
                                , EffectSystem.Drawing.policy.Position4.scratchMatrix, prim.GetParentScale(), prim, res);
                            // The center is computed after the corners; neither step reads the
                            // other's output, so here the order only matters for the shared
                            // fields.
                            EffectSystem.Drawing.policy.MakeCenterPosition(ref EffectSystem.Drawing.policy.Position4.scratchCenter, prim.translate_, prim.field_info_, prim.GetParentMatrix());
                            EffectSystem.Drawing.policy.Position4.Set(dst, vertex_offset
                                , EffectSystem.Drawing.policy.Position4.scratchCenter
                                , EffectSystem.Drawing.policy.Position4.scratchLeftTop
                                , EffectSystem.Drawing.policy.Position4.scratchLeftBottom
                                , EffectSystem.Drawing.policy.Position4.scratchRightBottom
                                , EffectSystem.Drawing.policy.Position4.scratchRightTop
                                , stride);
                        }

                        /// <summary>
                        /// Bm2 quad billboard: builds the same scale, Z-rotation and inverse-view
                        /// matrix as Push, but shapes the corners with MakeQuadEdgeBm2ParentScale,
                        /// so the resource's influence setting decides whether the parent scale is
                        /// applied.
                        /// </summary>
                        static public void PushBm2(float[] dst, int vertex_offset
                            , EffectSystem.Primitives.QuadPrimitives.Primitive prim, EffectSystem.DrawInfo draw_info, EffectSystem.Resources.Quad res, EffectSystem.PacketDrawInfo pdi
                            , int stride)
                        {
                            MakeMatrixBm2(ref EffectSystem.Drawing.policy.Position4.scratchMatrix, prim, draw_info); // m = s * r * iv
                            EffectSystem.Drawing.policy.Position4.MakeQuadEdgeBm2ParentScale(ref EffectSystem.Drawing.policy.Position4.scratchLeftTop, ref EffectSystem.Drawing.policy.Position4.scratchRightTop, ref EffectSystem.Drawing.policy.Position4.scratchLeftBottom, ref EffectSystem.Drawing.policy.Position4.scratchRightBottom
                                , EffectSystem.Drawing.policy.Position4.scratchMatrix, prim.GetParentScale(), prim, res);
                            EffectSystem.Drawing.policy.MakeCenterPosition(ref EffectSystem.Drawing.policy.Position4.scratchCenter, prim.translate_, prim.field_info_, prim.GetParentMatrix());
                            EffectSystem.Drawing.policy.Position4.Set(dst, vertex_offset
                                , EffectSystem.Drawing.policy.Position4.scratchCenter
                                , EffectSystem.Drawing.policy.Position4.scratchLeftTop
                                , EffectSystem.Drawing.policy.Position4.scratchLeftBottom
                                , EffectSystem.Drawing.policy.Position4.scratchRightBottom
                                , EffectSystem.Drawing.policy.Position4.scratchRightTop
                                , stride);
                        }

                        /// <summary>
                        /// Sets dst to the primitive's scale, rotates it about Z only, and applies
                        /// the inverse view matrix, so the quad turns in the screen plane while
                        /// facing the camera. X and Y rotations are ignored on this path.
                        /// </summary>
                        static void MakeMatrix(ref MathUtil.matrix44 dst, EffectSystem.Primitives.QuadPrimitives.Primitive prim, EffectSystem.DrawInfo draw_info)
                        {
                            dst.set_scale(prim.scale_.value_);
                            dst.mul_rot_z(prim.rotate_.value_.Z);
                            dst.mul33(draw_info.InverseViewMatrix());
                        }

                        /// <summary>
                        /// Builds the same scale, Z-rotation and inverse-view matrix as MakeMatrix;
                        /// the Bm2 quad billboard relies on it.
                        /// </summary>
                        static void MakeMatrixBm2(ref MathUtil.matrix44 dst, EffectSystem.Primitives.QuadPrimitives.Primitive prim, EffectSystem.DrawInfo draw_info)
                        {
                            dst.set_scale(prim.scale_.value_);
                            dst.mul_rot_z(prim.rotate_.value_.Z);
                            dst.mul33(draw_info.InverseViewMatrix());
                        }
                    }

                    /// <summary>
                    /// Polygon orients the quad in world space by the primitive's own three-axis
                    /// rotation and the parent's orientation, with no camera facing.
                    /// </summary>
                    public class Polygon
                    {
                        /// <summary>
                        /// Builds the scale, rotation and normalized-parent matrix, turns the
                        /// quad's stored corners with it, and writes them around the computed
                        /// center.
                        /// </summary>
                        static public void Push(float[] dst, int vertex_offset
                            , EffectSystem.Primitives.QuadPrimitives.Primitive prim, EffectSystem.DrawInfo draw_info, EffectSystem.Resources.Quad res, EffectSystem.PacketDrawInfo pdi
                            , int stride)
                        {
                            // MakeMatrix writes into the shared scratchMatrix and
                            // scratchTransform; MakeQuadEdge then reads scratchMatrix. The two
                            // calls must stay in this order.
                            MakeMatrix(EffectSystem.Drawing.policy.Position4.scratchMatrix, prim, prim.GetParentMatrix());
                            EffectSystem.Drawing.policy.Position4.MakeQuadEdge(ref EffectSystem.Drawing.policy.Position4.scratchLeftTop, ref EffectSystem.Drawing.policy.Position4.scratchRightTop, ref EffectSystem.Drawing.policy.Position4.scratchLeftBottom, ref EffectSystem.Drawing.policy.Position4.scratchRightBottom
                                , EffectSystem.Drawing.policy.Position4.scratchMatrix, prim.GetParentScale(), prim, res);
                            EffectSystem.Drawing.policy.MakeCenterPosition(ref EffectSystem.Drawing.policy.Position4.scratchCenter, prim.translate_, prim.field_info_, prim.GetParentMatrix());
                            EffectSystem.Drawing.policy.Position4.Set(dst, vertex_offset
                                , EffectSystem.Drawing.policy.Position4.scratchCenter
                                , EffectSystem.Drawing.policy.Position4.scratchLeftTop
                                , EffectSystem.Drawing.policy.Position4.scratchLeftBottom
                                , EffectSystem.Drawing.policy.Position4.scratchRightBottom
                                , EffectSystem.Drawing.policy.Position4.scratchRightTop
                                , stride);
                        }

                        /// <summary>
                        /// Bm2 polygon: the matrix holds only the scale and zxy rotation, and the
                        /// parent matrix is passed whole to MakeQuadEdgeBm2. That helper applies
                        /// the parent after the local matrix only when parent influence is On or
                        /// OnGenerateTime; with Off, the parent's orientation is not applied.
                        /// </summary>
                        static public void PushBm2(float[] dst, int vertex_offset
                            , EffectSystem.Primitives.QuadPrimitives.Primitive prim, EffectSystem.DrawInfo draw_info, EffectSystem.Resources.Quad res, EffectSystem.PacketDrawInfo pdi
                            , int stride)
                        {
                            MakeMatrixBm2(EffectSystem.Drawing.policy.Position4.scratchMatrix, prim, prim.GetParentMatrix());
                            // Unlike the other Bm2 paths, this one passes the parent matrix rather
                            // than the parent scale vector, so rotation and scale both come from
                            // it when influence is enabled.
                            EffectSystem.Drawing.policy.Position4.MakeQuadEdgeBm2(ref EffectSystem.Drawing.policy.Position4.scratchLeftTop, ref EffectSystem.Drawing.policy.Position4.scratchRightTop, ref EffectSystem.Drawing.policy.Position4.scratchLeftBottom, ref EffectSystem.Drawing.policy.Position4.scratchRightBottom
                                , EffectSystem.Drawing.policy.Position4.scratchMatrix, prim.GetParentMatrix(), prim, res);
                            EffectSystem.Drawing.policy.MakeCenterPosition(ref EffectSystem.Drawing.policy.Position4.scratchCenter, prim.translate_, prim.field_info_, prim.GetParentMatrix());
                            EffectSystem.Drawing.policy.Position4.Set(dst, vertex_offset
                                , EffectSystem.Drawing.policy.Position4.scratchCenter
                                , EffectSystem.Drawing.policy.Position4.scratchLeftTop
                                , EffectSystem.Drawing.policy.Position4.scratchLeftBottom
                                , EffectSystem.Drawing.policy.Position4.scratchRightBottom
                                , EffectSystem.Drawing.policy.Position4.scratchRightTop
                                , stride);
                        }

                        /// <summary>
                        /// Produces scale, then xyz rotation, then the parent's orientation with
                        /// its scale stripped. The copy of the parent matrix has each basis row
                        /// normalized to unit length before it is multiplied in.
                        /// </summary>
                        static void MakeMatrix(MathUtil.matrix44 dst, EffectSystem.Primitives.QuadPrimitives.Primitive prim, MathUtil.matrix44 matrix)
                        {
                            dst.set_scale(prim.scale_.value_);
                            dst.mul_rot_xyz(prim.rotate_.value_);
                            // The parent matrix is copied into scratchTransform so normalizing its
                            // rows leaves the caller's matrix unchanged.
                            EffectSystem.Drawing.policy.Position4.scratchTransform.set(matrix);
                            // Normalizing rows x, y and z removes the parent's per-axis scale from
                            // the copy. For example, a row of (2, 0, 0) becomes (1, 0, 0).
                            // normalize_row's extra output goes to scratchOffset and is not read
                            // afterwards.
                            EffectSystem.Drawing.policy.Position4.scratchTransform.normalize_row(ref EffectSystem.Drawing.policy.Position4.scratchOffset, MathUtil.matrix44.row.x);
                            EffectSystem.Drawing.policy.Position4.scratchTransform.normalize_row(ref EffectSystem.Drawing.policy.Position4.scratchOffset, MathUtil.matrix44.row.y);
                            EffectSystem.Drawing.policy.Position4.scratchTransform.normalize_row(ref EffectSystem.Drawing.policy.Position4.scratchOffset, MathUtil.matrix44.row.z);
                            dst.mul33(EffectSystem.Drawing.policy.Position4.scratchTransform);
                        }

                        /// <summary>
                        /// Bm2 polygon matrix: scale followed by zxy rotation, with no parent term.
                        /// The parent is applied later in MakeQuadEdgeBm2 according to the
                        /// influence setting.
                        /// </summary>
                        static public void MakeMatrixBm2(MathUtil.matrix44 dst, EffectSystem.Primitives.QuadPrimitives.Primitive prim, MathUtil.matrix44 matrix)
                        {
                            dst.set_scale(prim.scale_.value_);
                            dst.mul_rot_zxy(prim.rotate_.value_);
                        }
                    }

                    /// <summary>
                    /// Polyline orients each quad so its long axis follows its own top-to-bottom
                    /// direction while it turns around that axis to face the camera.
                    /// </summary>
                    public class Polyline
                    {
                        /// <summary>
                        /// Computes the center first, because MakeXYZ needs it to place the quad's
                        /// midpoints in world space. It then builds a basis from the quad and the
                        /// camera, turns that basis into a matrix, and shapes the final corners
                        /// with it.
                        /// </summary>
                        static public void Push(float[] dst, int vertex_offset
                            , EffectSystem.Primitives.QuadPrimitives.Primitive prim, EffectSystem.DrawInfo draw_info, EffectSystem.Resources.Quad res, EffectSystem.PacketDrawInfo pdi
                            , int stride)
                        {
                            EffectSystem.Drawing.policy.MakeCenterPosition(ref EffectSystem.Drawing.policy.Position4.scratchCenter, prim.translate_, prim.field_info_, prim.GetParentMatrix());
                            // MakeXYZ overwrites scratchMatrix, scratchV0, scratchV1,
                            // scratchOffset and the four corner fields while deriving x, y and z.
                            // Everything it leaves there except the basis is rebuilt by the next
                            // two calls.
                            MakeXYZ(ref EffectSystem.Drawing.policy.Position4.scratchX, ref EffectSystem.Drawing.policy.Position4.scratchY, ref EffectSystem.Drawing.policy.Position4.scratchZ
                                , prim, draw_info, res, EffectSystem.Drawing.policy.Position4.scratchCenter, prim.GetParentScale());
                            // Rebuilds scratchMatrix from the primitive's scale and the new basis;
                            // this must come after MakeXYZ, which used scratchMatrix as a
                            // temporary.
                            MakeMatrix(ref EffectSystem.Drawing.policy.Position4.scratchMatrix, prim
                                , EffectSystem.Drawing.policy.Position4.scratchX
                                , EffectSystem.Drawing.policy.Position4.scratchY
                                , EffectSystem.Drawing.policy.Position4.scratchZ);
                            // The final corners come from the basis matrix, replacing the
                            // provisional corners MakeXYZ computed.
                            EffectSystem.Drawing.policy.Position4.MakeQuadEdge(ref EffectSystem.Drawing.policy.Position4.scratchLeftTop, ref EffectSystem.Drawing.policy.Position4.scratchRightTop, ref EffectSystem.Drawing.policy.Position4.scratchLeftBottom, ref EffectSystem.Drawing.policy.Position4.scratchRightBottom
                                , EffectSystem.Drawing.policy.Position4.scratchMatrix, prim.GetParentScale(), prim, res);
                            EffectSystem.Drawing.policy.Position4.Set(dst, vertex_offset
                                , EffectSystem.Drawing.policy.Position4.scratchCenter
                                , EffectSystem.Drawing.policy.Position4.scratchLeftTop
                                , EffectSystem.Drawing.policy.Position4.scratchLeftBottom
                                , EffectSystem.Drawing.policy.Position4.scratchRightBottom
                                , EffectSystem.Drawing.policy.Position4.scratchRightTop
                                , stride);
                        }

                        /// <summary>
                        /// Bm2 polyline: same flow as Push, but the basis comes from MakeZXY, which
                        /// uses zxy rotation and passes the full parent matrix through
                        /// MakeQuadEdgeBm2. The final corners use MakeQuadEdgeBm2ParentScale.
                        /// </summary>
                        static public void PushBm2(float[] dst, int vertex_offset
                            , EffectSystem.Primitives.QuadPrimitives.Primitive prim, EffectSystem.DrawInfo draw_info, EffectSystem.Resources.Quad res, EffectSystem.PacketDrawInfo pdi
                            , int stride)
                        {
                            EffectSystem.Drawing.policy.MakeCenterPosition(ref EffectSystem.Drawing.policy.Position4.scratchCenter, prim.translate_, prim.field_info_, prim.GetParentMatrix());
                            MakeZXY(ref EffectSystem.Drawing.policy.Position4.scratchX, ref EffectSystem.Drawing.policy.Position4.scratchY, ref EffectSystem.Drawing.policy.Position4.scratchZ
                                , prim, draw_info, res, EffectSystem.Drawing.policy.Position4.scratchCenter, prim.GetParentMatrix());
                            MakeMatrix(ref EffectSystem.Drawing.policy.Position4.scratchMatrix, prim
                                , EffectSystem.Drawing.policy.Position4.scratchX
                                , EffectSystem.Drawing.policy.Position4.scratchY
                                , EffectSystem.Drawing.policy.Position4.scratchZ);
                            EffectSystem.Drawing.policy.Position4.MakeQuadEdgeBm2ParentScale(ref EffectSystem.Drawing.policy.Position4.scratchLeftTop, ref EffectSystem.Drawing.policy.Position4.scratchRightTop, ref EffectSystem.Drawing.policy.Position4.scratchLeftBottom, ref EffectSystem.Drawing.policy.Position4.scratchRightBottom
                                , EffectSystem.Drawing.policy.Position4.scratchMatrix, prim.GetParentScale(), prim, res);
                            EffectSystem.Drawing.policy.Position4.Set(dst, vertex_offset
                                , EffectSystem.Drawing.policy.Position4.scratchCenter
                                , EffectSystem.Drawing.policy.Position4.scratchLeftTop
                                , EffectSystem.Drawing.policy.Position4.scratchLeftBottom
                                , EffectSystem.Drawing.policy.Position4.scratchRightBottom
                                , EffectSystem.Drawing.policy.Position4.scratchRightTop
                                , stride);
                        }

                        /// <summary>
                        /// Derives an orthonormal basis for a camera-facing strip. y runs from the
                        /// quad's bottom-edge midpoint to its top-edge midpoint. x is perpendicular
                        /// to y and to the camera-to-center direction, and z is perpendicular to x
                        /// and y. The provisional corners come from the primitive's scale and xyz
                        /// rotation.
                        /// </summary>
                        static void MakeXYZ(ref MathUtil.vector3d x, ref MathUtil.vector3d y, ref MathUtil.vector3d z
                            , EffectSystem.Primitives.QuadPrimitives.Primitive prim, EffectSystem.DrawInfo draw_info, EffectSystem.Resources.Quad res, MathUtil.vector3d p, MathUtil.vector3d matrix_row_length)
                        {
                            EffectSystem.Drawing.policy.Position4.scratchMatrix.set_scale(prim.scale_.value_);
                            EffectSystem.Drawing.policy.Position4.scratchMatrix.mul_rot_xyz(prim.rotate_.value_);
                            // Provisional corners used only to find the quad's top-to-bottom axis;
                            // Push recomputes them afterwards with the final matrix.
                            EffectSystem.Drawing.policy.Position4.MakeQuadEdge(ref EffectSystem.Drawing.policy.Position4.scratchLeftTop, ref EffectSystem.Drawing.policy.Position4.scratchRightTop, ref EffectSystem.Drawing.policy.Position4.scratchLeftBottom, ref EffectSystem.Drawing.policy.Position4.scratchRightBottom
                                , EffectSystem.Drawing.policy.Position4.scratchMatrix, matrix_row_length, prim, res);
                            // scratchV0 becomes the midpoint of the top edge and scratchV1 the
                            // midpoint of the bottom edge. For example, corners at (±1, 2, 0) and
                            // (±1, -2, 0) give (0, 2, 0) and (0, -2, 0).
                            EffectSystem.Drawing.policy.Position4.scratchV0.add(EffectSystem.Drawing.policy.Position4.scratchLeftTop, EffectSystem.Drawing.policy.Position4.scratchRightTop).mul(0.5f);
                            EffectSystem.Drawing.policy.Position4.scratchV1.add(EffectSystem.Drawing.policy.Position4.scratchLeftBottom, EffectSystem.Drawing.policy.Position4.scratchRightBottom).mul(0.5f);
                            // W is set to 1 on both midpoints before they are offset by p, which
                            // treats them as points. The basis vectors are switched to W 0 at the
                            // end.
                            EffectSystem.Drawing.policy.Position4.scratchV0.W = 1;
                            EffectSystem.Drawing.policy.Position4.scratchV1.W = 1;
                            // Adding the center p moves both midpoints into the same space as the
                            // camera position read below.
                            EffectSystem.Drawing.policy.Position4.scratchV0.add(p);
                            EffectSystem.Drawing.policy.Position4.scratchV1.add(p);
                            // y is the normalized top-minus-bottom vector. With the example
                            // midpoints it becomes (0, 1, 0). If the top and bottom midpoints
                            // coincide, the difference is zero, and y becomes whatever normalize
                            // returns for a zero vector.
                            y.sub(EffectSystem.Drawing.policy.Position4.scratchV0, EffectSystem.Drawing.policy.Position4.scratchV1);
                            y.W = 1;
                            y.normalize();
                            EffectSystem.Drawing.policy.Position4.scratchV1.set_unit();
                            // The translation of the inverse view matrix is read into
                            // scratchOffset and used as the camera position.
                            draw_info.InverseViewMatrix().translate(ref EffectSystem.Drawing.policy.Position4.scratchOffset);
                            // scratchV1 becomes the normalized direction from the camera to p. For
                            // example, a camera at (0, 0, 10) and p at the origin give (0, 0, -1).
                            EffectSystem.Drawing.policy.Position4.scratchV1.sub(p, EffectSystem.Drawing.policy.Position4.scratchOffset);
                            EffectSystem.Drawing.policy.Position4.scratchV1.normalize();
                            // The cross product of the view direction and y lands in scratchV0
                            // and, once normalized, becomes x. In the example, x lies along the X
                            // axis. If the view direction is parallel to y, the cross product is
                            // zero and x depends on what normalize does with it.
                            EffectSystem.Drawing.policy.Position4.scratchV1.cross(ref EffectSystem.Drawing.policy.Position4.scratchV0, y);
                            x.set(EffectSystem.Drawing.policy.Position4.scratchV0.normalize());
                            // Crossing x with y gives z, which is perpendicular to both. scratchV0
                            // is reused as the temporary, so its earlier content is gone after
                            // this line.
                            x.cross(ref EffectSystem.Drawing.policy.Position4.scratchV0, y);
                            z.set(EffectSystem.Drawing.policy.Position4.scratchV0.normalize());
                            // The basis vectors end with W 0 before they become matrix rows in
                            // MakeMatrix.
                            x.W = 0;
                            y.W = 0;
                            z.W = 0;
                        }

                        /// <summary>
                        /// Same basis derivation as MakeXYZ, but the provisional corners use zxy
                        /// rotation and MakeQuadEdgeBm2 with the full parent matrix. The resulting
                        /// y therefore includes the parent's influence when it is enabled.
                        /// </summary>
                        static void MakeZXY(ref MathUtil.vector3d x, ref MathUtil.vector3d y, ref MathUtil.vector3d z
                            , EffectSystem.Primitives.QuadPrimitives.Primitive prim, EffectSystem.DrawInfo draw_info, EffectSystem.Resources.Quad res, MathUtil.vector3d p, MathUtil.matrix44 matrix)
                        {
                            EffectSystem.Drawing.policy.Position4.scratchMatrix.set_scale(prim.scale_.value_);
                            EffectSystem.Drawing.policy.Position4.scratchMatrix.mul_rot_zxy(prim.rotate_.value_);
                            // The parent matrix is applied here only when the resource's influence
                            // type is On or OnGenerateTime; with Off, y follows the primitive's
                            // own orientation alone.
                            EffectSystem.Drawing.policy.Position4.MakeQuadEdgeBm2(ref EffectSystem.Drawing.policy.Position4.scratchLeftTop, ref EffectSystem.Drawing.policy.Position4.scratchRightTop, ref EffectSystem.Drawing.policy.Position4.scratchLeftBottom, ref EffectSystem.Drawing.policy.Position4.scratchRightBottom
                                , EffectSystem.Drawing.policy.Position4.scratchMatrix, matrix, prim, res);
                            EffectSystem.Drawing.policy.Position4.scratchV0.add(EffectSystem.Drawing.policy.Position4.scratchLeftTop, EffectSystem.Drawing.policy.Position4.scratchRightTop).mul(0.5f);
                            EffectSystem.Drawing.policy.Position4.scratchV1.add(EffectSystem.Drawing.policy.Position4.scratchLeftBottom, EffectSystem.Drawing.policy.Position4.scratchRightBottom).mul(0.5f);
                            EffectSystem.Drawing.policy.Position4.scratchV0.W = 1;
                            EffectSystem.Drawing.policy.Position4.scratchV1.W = 1;
                            EffectSystem.Drawing.policy.Position4.scratchV0.add(p);
                            EffectSystem.Drawing.policy.Position4.scratchV1.add(p);
                            y.sub(EffectSystem.Drawing.policy.Position4.scratchV0, EffectSystem.Drawing.policy.Position4.scratchV1);
                            y.W = 1;
                            y.normalize();
                            // The camera position and view direction are computed the same way as
                            // in MakeXYZ; y, x and z follow the same cross-product order.
                            draw_info.InverseViewMatrix().translate(ref EffectSystem.Drawing.policy.Position4.scratchOffset);
                            EffectSystem.Drawing.policy.Position4.scratchV1.sub(p, EffectSystem.Drawing.policy.Position4.scratchOffset);
                            EffectSystem.Drawing.policy.Position4.scratchV1.normalize();
                            EffectSystem.Drawing.policy.Position4.scratchV1.cross(ref EffectSystem.Drawing.policy.Position4.scratchV0, y);
                            x.set(EffectSystem.Drawing.policy.Position4.scratchV0.normalize());
                            x.cross(ref EffectSystem.Drawing.policy.Position4.scratchV0, y);
                            z.set(EffectSystem.Drawing.policy.Position4.scratchV0.normalize());
                            x.W = 0;
                            y.W = 0;
                            z.W = 0;
                        }

                        /// <summary>
                        /// Combines the primitive's scale with a rotation whose rows are the basis
                        /// vectors x, y and z. scratchTransform is reset to identity first, so its
                        /// fourth row and column stay clean.
                        /// </summary>
                        static void MakeMatrix(ref MathUtil.matrix44 dst, EffectSystem.Primitives.QuadPrimitives.Primitive prim
                          , MathUtil.vector3d x
                          , MathUtil.vector3d y
                          , MathUtil.vector3d z)
                        {
                            dst.set_scale(prim.scale_.value_);
                            // The identity reset clears any translation or fourth-row values left
                            // in scratchTransform by earlier calls before the three rows are
                            // overwritten.
                            EffectSystem.Drawing.policy.Position4.scratchTransform.set_unit();
                            EffectSystem.Drawing.policy.Position4.scratchTransform.set_row(MathUtil.matrix44.row.x, x);
                            EffectSystem.Drawing.policy.Position4.scratchTransform.set_row(MathUtil.matrix44.row.y, y);
                            EffectSystem.Drawing.policy.Position4.scratchTransform.set_row(MathUtil.matrix44.row.z, z);
                            // Multiplying the scale matrix by the basis matrix scales the quad in
                            // its local axes first and then orients it along x, y and z.
                            dst.mul33(EffectSystem.Drawing.policy.Position4.scratchTransform);
                        }
                    }

                    /// <summary>
                    /// Directional orients the quad from the primitive's direction and its previous
                    /// position, using the shared MakeDirectionalMatrix.
                    /// </summary>
                    public class Directional
                    {
                        /// <summary>
                        /// Computes the center first because MakeMatrix needs it as the quad's
                        /// current position. Next it builds the directional matrix in
                        /// scratchTransform, then shapes the corners with it and writes them around
                        /// the center.
                        /// </summary>
                        static public void Push(float[] dst, int vertex_offset
                            , EffectSystem.Primitives.QuadPrimitives.Primitive prim, EffectSystem.DrawInfo draw_info, EffectSystem.Resources.Quad res, EffectSystem.PacketDrawInfo pdi
                            , int stride)
                        {
                            EffectSystem.Drawing.policy.MakeCenterPosition(ref EffectSystem.Drawing.policy.Position4.scratchCenter, prim.translate_, prim.field_info_, prim.GetParentMatrix());
                            // scratchTransform is the output here rather than scratchMatrix;
                            // MakeQuadEdge must receive that same field.
                            MakeMatrix(ref EffectSystem.Drawing.policy.Position4.scratchTransform, prim, prim.GetParentMatrix(), EffectSystem.Drawing.policy.Position4.scratchCenter);
                            EffectSystem.Drawing.policy.Position4.MakeQuadEdge(ref EffectSystem.Drawing.policy.Position4.scratchLeftTop, ref EffectSystem.Drawing.policy.Position4.scratchRightTop, ref EffectSystem.Drawing.policy.Position4.scratchLeftBottom, ref EffectSystem.Drawing.policy.Position4.scratchRightBottom
                                , EffectSystem.Drawing.policy.Position4.scratchTransform, prim.GetParentScale(), prim, res);
                            EffectSystem.Drawing.policy.Position4.Set(dst, vertex_offset
                                , EffectSystem.Drawing.policy.Position4.scratchCenter
                                , EffectSystem.Drawing.policy.Position4.scratchLeftTop
                                , EffectSystem.Drawing.policy.Position4.scratchLeftBottom
                                , EffectSystem.Drawing.policy.Position4.scratchRightBottom
                                , EffectSystem.Drawing.policy.Position4.scratchRightTop
                                , stride);
                        }

                        /// <summary>
                        /// Bm2 directional: uses zxy rotation in MakeMatrixBm2 and shapes the
                        /// corners with MakeQuadEdgeBm2ParentScale, so the parent scale is applied
                        /// only when the resource's influence type enables it.
                        /// </summary>
                        static public void PushBm2(float[] dst, int vertex_offset
                            , EffectSystem.Primitives.QuadPrimitives.Primitive prim, EffectSystem.DrawInfo draw_info, EffectSystem.Resources.Quad res, EffectSystem.PacketDrawInfo pdi
                            , int stride)
                        {
                            EffectSystem.Drawing.policy.MakeCenterPosition(ref EffectSystem.Drawing.policy.Position4.scratchCenter, prim.translate_, prim.field_info_, prim.GetParentMatrix());
                            MakeMatrixBm2(ref EffectSystem.Drawing.policy.Position4.scratchTransform, prim, prim.GetParentMatrix(), EffectSystem.Drawing.policy.Position4.scratchCenter);
                            EffectSystem.Drawing.policy.Position4.MakeQuadEdgeBm2ParentScale(ref EffectSystem.Drawing.policy.Position4.scratchLeftTop, ref EffectSystem.Drawing.policy.Position4.scratchRightTop, ref EffectSystem.Drawing.policy.Position4.scratchLeftBottom, ref EffectSystem.Drawing.policy.Position4.scratchRightBottom
                                , EffectSystem.Drawing.policy.Position4.scratchTransform, prim.GetParentScale(), prim, res);
                            EffectSystem.Drawing.policy.Position4.Set(dst, vertex_offset
                                , EffectSystem.Drawing.policy.Position4.scratchCenter
                                , EffectSystem.Drawing.policy.Position4.scratchLeftTop
                                , EffectSystem.Drawing.policy.Position4.scratchLeftBottom
                                , EffectSystem.Drawing.policy.Position4.scratchRightBottom
                                , EffectSystem.Drawing.policy.Position4.scratchRightTop
                                , stride);
                        }

                        /// <summary>
                        /// When the primitive's direction reports is_unit, dst becomes a zero-scale
                        /// matrix instead of a directional one. Otherwise dst becomes scale, then
                        /// xyz rotation, and MakeDirectionalMatrix then works on it with the
                        /// current position, the previous position and the direction.
                        /// </summary>
                        static void MakeMatrix(ref MathUtil.matrix44 dst, EffectSystem.Primitives.QuadPrimitives.Primitive prim, MathUtil.matrix44 matrix, MathUtil.vector3d position)
                        {
                            // This check decides between the zero-scale matrix and the full
                            // directional build.
                            if (prim.GetDirection().is_unit() == true)
                            {
                                dst.set_scale(0, 0, 0);
                            }
                            else
                            {
                                // Scale and rotation are written into dst before
                                // MakeDirectionalMatrix receives it by reference, so that call
                                // starts from the primitive's own scale and rotation.
                                dst.set_scale(prim.scale_.value_);
                                dst.mul_rot_xyz(prim.rotate_.value_);
                                EffectSystem.Drawing.policy.MakeDirectionalMatrix(ref dst, position, prim.GetPreviousPosition(), prim.GetDirection());
                            }
                        }

                        /// <summary>
                        /// Bm2 counterpart of MakeMatrix: the same zero-scale branch and
                        /// directional build, but the rotation uses zxy order.
                        /// </summary>
                        static void MakeMatrixBm2(ref MathUtil.matrix44 dst, EffectSystem.Primitives.QuadPrimitives.Primitive prim, MathUtil.matrix44 matrix, MathUtil.vector3d position)
                        {
                            if (prim.GetDirection().is_unit() == true)
                            {
                                dst.set_scale(0, 0, 0);
                            }
                            else
                            {
                                dst.set_scale(prim.scale_.value_);
                                dst.mul_rot_zxy(prim.rotate_.value_);
                                EffectSystem.Drawing.policy.MakeDirectionalMatrix(ref dst, position, prim.GetPreviousPosition(), prim.GetDirection());
                            }
                        }
                    }
                }
            }
        }
    }
}
