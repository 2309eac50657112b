/*
 * Writes per-vertex data for effect primitives into a flat float array. The Position6 types run
 * the matching Position4 writer and then Position6.Set at the same offset and stride. Matrix1
 * builds one 4x4 matrix per model primitive in shared static scratch objects and copies its 16
 * floats out. Color4 blends primitive colors with the parent color and writes them to four
 * vertices spaced stride apart. Position4.MakeQuadEdge builds a quad's corner vectors. Because the
 * scratch state is static, each push must finish before another starts.
 */
namespace Fenvarex
{
public partial class EffectSystem
{
public partial class Drawing
{
public partial class policy
{
    public partial struct Position6
    {
        public partial struct Polyline
        {
            /// <summary>
            /// Polyline defines only a Bm2 variant here. It forwards every argument unchanged to
            /// the Position4 polyline Bm2 writer and then calls Position6.Set on the same
            /// vertex_offset and stride.
            /// </summary>
            public static void PushBm2(
                    float[] dst,
                    int vertex_offset,
                    EffectSystem.Primitives.QuadPrimitives.Primitive prim,
                    EffectSystem.DrawInfo draw_info,
                    EffectSystem.Resources.Quad res,
                    EffectSystem.PacketDrawInfo pdi,
                    int stride)
            {
                // The Position4 writer runs first and receives the full argument list, including
                // prim, draw_info, res and pdi.
                EffectSystem.Drawing.policy.Position4.Polyline.PushBm2(
                        dst,
                        vertex_offset,
                        prim,
                        draw_info,
                        res,
                        pdi,
                        stride
                        );
                // Position6.Set takes only dst, vertex_offset and stride, so it cannot depend on
                // the primitive, the resource or the packet info. It always runs after the
                // Position4 call in this file.
                EffectSystem.Drawing.policy.Position6.Set(
                        dst,
                        vertex_offset,
                        stride
                        );
            }
        }
        /// <summary>
        /// Direction-following quads use the same two-step pattern. Push and PushBm2 differ only in
        /// which Position4.Directional method they forward to.
        /// </summary>
        public struct Directional
        {
            public static void Push(
                    float[] dst,
                    int vertex_offset,
                    EffectSystem.Primitives.QuadPrimitives.Primitive prim,
                    EffectSystem.DrawInfo draw_info,
                    EffectSystem.Resources.Quad res,
                    EffectSystem.PacketDrawInfo pdi,
                    int stride)
            {
                // All seven arguments pass straight through. Nothing in this method changes
                // vertex_offset or stride before either call.
                EffectSystem.Drawing.policy.Position4.Directional.Push(
                        dst,
                        vertex_offset,
                        prim,
                        draw_info,
                        res,
                        pdi,
                        stride
                        );
                // The second step reuses the caller's vertex_offset, not an offset advanced by the
                // Position4 writer, because the int is passed by value.
                EffectSystem.Drawing.policy.Position6.Set(
                        dst,
                        vertex_offset,
                        stride
                        );
            }

            public static void PushBm2(
                    float[] dst,
                    int vertex_offset,
                    EffectSystem.Primitives.QuadPrimitives.Primitive prim,
                    EffectSystem.DrawInfo draw_info,
                    EffectSystem.Resources.Quad res,
                    EffectSystem.PacketDrawInfo pdi,
                    int stride)
            {
                // This is the Bm2 counterpart of the call in Push. The Position6.Set step that
                // follows is identical in both variants.
                EffectSystem.Drawing.policy.Position4.Directional.PushBm2(
                        dst,
                        vertex_offset,
                        prim,
                        draw_info,
                        res,
                        pdi,
                        stride
                        );
                EffectSystem.Drawing.policy.Position6.Set(
                        dst,
                        vertex_offset,
                        stride
                        );
            }
        }

        /// <summary>
        /// This is the two-step pattern for direction-following polyline quads: the
        /// Position4.DirectionalPolyline writer runs first, then Position6.Set.
        /// </summary>
        public struct DirectionalPolyline
        {
            public static void Push(
                    float[] dst,
                    int vertex_offset,
                    EffectSystem.Primitives.QuadPrimitives.Primitive prim,
                    EffectSystem.DrawInfo draw_info,
                    EffectSystem.Resources.Quad res,
                    EffectSystem.PacketDrawInfo pdi,
                    int stride)
            {
                // The Position4 directional polyline writer gets the same arguments this method
                // received.
                EffectSystem.Drawing.policy.Position4.DirectionalPolyline.Push(
                        dst,
                        vertex_offset,
                        prim,
                        draw_info,
                        res,
                        pdi,
                        stride);
                // Position6.Set is called with the same offset and stride as the call above, after
                // it returns.
                EffectSystem.Drawing.policy.Position6.Set(
                        dst,
                        vertex_offset,
                        stride);
            }

            public static void PushBm2(
                    float[] dst,
                    int vertex_offset,
                    EffectSystem.Primitives.QuadPrimitives.Primitive prim,
                    EffectSystem.DrawInfo draw_info,
                    EffectSystem.Resources.Quad res,
                    EffectSystem.PacketDrawInfo pdi,
                    int stride)
            {
                // The Bm2 variant forwards to Position4.DirectionalPolyline.PushBm2. The trailing
                // Set step is identical to the one in Push.
                EffectSystem.Drawing.policy.Position4.DirectionalPolyline.PushBm2(
                        dst,
                        vertex_offset,
                        prim,
                        draw_info,
                        res,
                        pdi,
                        stride
                        );
                EffectSystem.Drawing.policy.Position6.Set(
                        dst,
                        vertex_offset,
                        stride
                        );
            }
        }
        /// <summary>
        /// This is the two-step pattern for quads that face a target point: the Position4.Facing
        /// writer runs first, then Position6.Set.
        /// </summary>
        public struct Facing
        {
            public static void Push(
                    float[] dst,
                    int vertex_offset,
                    EffectSystem.Primitives.QuadPrimitives.Primitive prim,
                    EffectSystem.DrawInfo draw_info,
                    EffectSystem.Resources.Quad res,
                    EffectSystem.PacketDrawInfo pdi,
                    int stride)
            {
                // The Position4 facing writer runs first with all arguments unchanged.
                EffectSystem.Drawing.policy.Position4.Facing.Push(
                        dst,
                        vertex_offset,
                        prim,
                        draw_info,
                        res,
                        pdi,
                        stride);
                // The Position6 step runs on the same vertex_offset and stride.
                EffectSystem.Drawing.policy.Position6.Set(
                        dst,
                        vertex_offset,
                        stride);
            }

            public static void PushBm2(
                    float[] dst,
                    int vertex_offset,
                    EffectSystem.Primitives.QuadPrimitives.Primitive prim,
                    EffectSystem.DrawInfo draw_info,
                    EffectSystem.Resources.Quad res,
                    EffectSystem.PacketDrawInfo pdi,
                    int stride)
            {
                // This is the Bm2 form of the facing writer. The Set call that follows matches the
                // one in Push.
                EffectSystem.Drawing.policy.Position4.Facing.PushBm2(
                        dst,
                        vertex_offset,
                        prim,
                        draw_info,
                        res,
                        pdi,
                        stride);
                EffectSystem.Drawing.policy.Position6.Set(
                        dst,
                        vertex_offset,
                        stride);
            }
        }
        /// <summary>
        /// This delegate shape matches the quad Push and PushBm2 methods in this file, both the
        /// Position6 variants and Color4's quad overloads. A caller can pick one writer and invoke
        /// it with a uniform argument list.
        /// </summary>
        public delegate void PushQuad(
                float[] dst,
                int vertex_offset,
                EffectSystem.Primitives.QuadPrimitives.Primitive prim,
                EffectSystem.DrawInfo draw_info,
                EffectSystem.Resources.Quad res,
                EffectSystem.PacketDrawInfo pdi,
                int stride);
        /// <summary>
        /// This shape matches Color4's particle Push and PushBm2 overloads, which take a particle
        /// primitive and a Particle resource.
        /// </summary>
        public delegate void PushParticle(
                float[] dst,
                int vertex_offset,
                EffectSystem.Primitives.particle.Primitive prim,
                EffectSystem.DrawInfo draw_info,
                EffectSystem.Resources.Particle res,
                EffectSystem.PacketDrawInfo pdi,
                int stride);
        /// <summary>
        /// This shape matches Color4's simple particle overloads, which take a simpleparticle
        /// primitive and a SimpleParticle resource.
        /// </summary>
        public delegate void PushSimpleParticle(
                float[] dst,
                int vertex_offset,
                EffectSystem.Primitives.simpleparticle.Primitive prim,
                EffectSystem.DrawInfo draw_info,
                EffectSystem.Resources.SimpleParticle res,
                EffectSystem.PacketDrawInfo pdi,
                int stride);
    }

    /// <summary>
    /// Builds a 4x4 transform for each model primitive and stores it as 16 consecutive floats.
    /// Every variant composes its result in the static transform field and may use the other static
    /// scratch fields. A push therefore must not overlap another push, and its matrix is valid only
    /// until Set has copied it into dst.
    /// </summary>
    public class Matrix1
    {
        /// <summary>
        /// This is the shared scratch matrix that every push variant builds its result in before
        /// Set copies it out.
        /// </summary>
        private static MathUtil.matrix44 transform = new MathUtil.matrix44();
        /// <summary>
        /// This is the world position used by Billboard and Facing: the primitive's translate
        /// mapped by the parent matrix, plus the field position.
        /// </summary>
        private static MathUtil.vector3d translation = new MathUtil.vector3d();
        /// <summary>
        /// This holds only the parent scale. Billboard and Facing reset it to unit before each use.
        /// </summary>
        private static MathUtil.matrix44 parentScaleMatrix = new MathUtil.matrix44();
        /// <summary>
        /// This is the world position handed to the directional matrix builders in both MakeMatrix
        /// helpers.
        /// </summary>
        private static MathUtil.vector3d position = new MathUtil.vector3d();
        /// <summary>
        /// This is the look-at matrix for Facing. It is inverted in place after it is built.
        /// </summary>
        private static MathUtil.matrix44 view = new MathUtil.matrix44();
        /// <summary>
        /// Orients the model toward the camera by multiplying with the inverse view matrix. Only
        /// the primitive's Z rotation is kept.
        /// </summary>
        public class Billboard
        {
            /// <summary>
            /// The steps run in this order: local scale and Z rotation, world translation, parent
            /// scale on the 3x3 part, inverse view multiply, then a translation overwrite. The last
            /// step must come after the view multiply, or the camera's translation would remain.
            /// </summary>
            public static void Push(
                    float[] dst,
                    int vertex_offset,
                    EffectSystem.Primitives.model.Primitive prim,
                    EffectSystem.DrawInfo draw_info,
                    EffectSystem.Resources.Model res,
                    EffectSystem.PacketDrawInfo pdi,
                    int stride)
            {
                            
                // $XW[(SRT)*S]*BB[I[(ST)*W]]

                // ローカル計算
                transform.set_scale(prim.scale_.value_);           // $XW
                // Only the Z angle is applied; the X and Y of rotate_ are ignored here. This is
                // also why PushBm2 can share this code: with a single rotation axis there is no
                // rotation order to change.
                transform.mul_rot_z(prim.rotate_.value_.Z);                  

                // 親計算
                translation.mul(prim.translate_.value_, prim.GetParentMatrix());  // (SRT)
                // The field position is added after the parent mapping. It is therefore a plain
                // world-space offset that the parent matrix does not rotate or scale.
                translation.add(prim.field_info_.position_);                  

                // The matrix is reset before set_scale so that it holds nothing but the parent
                // scale when mul33 uses it.
                parentScaleMatrix.set_unit();
                parentScaleMatrix.set_scale(prim.GetParentScale());         // *S
                // mul33 combines only the 3x3 part. It applies the parent scale to the local scale
                // and rotation, and the translation row is untouched.
                transform.mul33(parentScaleMatrix);                          

                // カメラ逆ビュー計算
                transform.mul(draw_info.InverseViewMatrix());   // BB[I[(ST)*W]]
                // After the inverse view multiply, the translation row carries the camera's
                // position. Overwriting it with translation places the billboard at its world
                // position while keeping the camera-facing rotation.
                transform.set_row(MathUtil.matrix44.row.translate, translation);   // 移動成分を上書き


                // Set copies the finished matrix into dst. The next push may then reuse transform.
                Set(dst, vertex_offset, transform, stride);
            }

            public static void PushBm2(
                    float[] dst,
                    int vertex_offset,
                    EffectSystem.Primitives.model.Primitive prim,
                    EffectSystem.DrawInfo draw_info,
                    EffectSystem.Resources.Model res,
                    EffectSystem.PacketDrawInfo pdi,
                    int stride)
            {
                // Billboards use only the Z rotation, so no rotation order differs. The Bm2
                // variant therefore produces exactly the same matrix as Push.
                Push(dst, vertex_offset, prim, draw_info, res, pdi, stride);
            }
        }

        /// <summary>
        /// Applies full three-axis rotation plus translation from MakeMatrixTranslate. The result
        /// depends only on the primitive and its parent matrix, not on the camera.
        /// </summary>
        public class Standard
        {
            public static void Push(
                    float[] dst,
                    int vertex_offset,
                    EffectSystem.Primitives.model.Primitive prim,
                    EffectSystem.DrawInfo draw_info,
                    EffectSystem.Resources.Model res,
                    EffectSystem.PacketDrawInfo pdi,
                    int stride)
            {

			    // action -> local -> parent 計算
			    transform.set_scale     (prim.scale_.value_);        
			    // Rotations apply in X, Y, Z order, while PushBm2 uses Z, X, Y. With one non-zero
			    // angle, such as rotate_ (0, 0, 30), both orders match. With (30, 45, 0) they
			    // differ, because rotations about different axes do not commute.
			    transform.mul_rot_x     (prim.rotate_.value_.X); 
			    transform.mul_rot_y     (prim.rotate_.value_.Y);
			    transform.mul_rot_z     (prim.rotate_.value_.Z);
                // MakeMatrixTranslate completes transform through the ref parameter. It is called
                // after all rotations so that it works on the full local scale and rotation.
                Drawing.policy.MakeMatrixTranslate(ref transform, prim.translate_, prim.field_info_, prim.GetParentMatrix());


                // The matrix is copied out here, before any other push can overwrite the shared
                // transform.
                Set(dst, vertex_offset, transform, stride);
            }

            /// <summary>
            /// This variant is identical to Push except for the rotation order below.
            /// </summary>
            public static void PushBm2(
                    float[] dst,
                    int vertex_offset,
                    EffectSystem.Primitives.model.Primitive prim,
                    EffectSystem.DrawInfo draw_info,
                    EffectSystem.Resources.Model res,
                    EffectSystem.PacketDrawInfo pdi,
                    int stride)
            {

			    // action -> local -> parent 計算
			    transform.set_scale     (prim.scale_.value_);        
			    // Z is applied first, then X, then Y. This differs from Push whenever more than
			    // one angle is non-zero.
			    transform.mul_rot_z     (prim.rotate_.value_.Z); 
			    transform.mul_rot_x     (prim.rotate_.value_.X);
			    transform.mul_rot_y     (prim.rotate_.value_.Y);
                // The translation step is the same as in Push.
                Drawing.policy.MakeMatrixTranslate(ref transform, prim.translate_, prim.field_info_, prim.GetParentMatrix());


                Set(dst, vertex_offset, transform, stride);
            }
        }

        /// <summary>
        /// Aligns the model with its direction of travel. It uses the world position, the previous
        /// position and the primitive's direction.
        /// </summary>
        public class Directional
        {
            /// <summary>
            /// The Push and PushBm2 variants differ only in rotation order (xyz against zxy). Both
            /// take the same zero-scale branch.
            /// </summary>
            public static void Push(
                    float[] dst,
                    int vertex_offset,
                    EffectSystem.Primitives.model.Primitive prim,
                    EffectSystem.DrawInfo draw_info,
                    EffectSystem.Resources.Model res,
                    EffectSystem.PacketDrawInfo pdi,
                    int stride)
            {
			    // action -> local -> parent 計算
                if (prim.GetDirection().is_unit())            
                {                                     
                    // When GetDirection().is_unit() holds, transform only gets a zero scale and
                    // MakeMatrix is skipped. Neither the directional orientation nor the
                    // translation is applied on this path.
                    transform.set_scale (0.0f,0.0f,0.0f);         
                }                                     
                else                                  
                {                                     
                    // action -> local -> parent 計算
                    transform.set_unit();
                    // The matrix starts from unit so that nothing from an earlier push, which
                    // shares this static matrix, remains before scale and rotation are applied.
                    transform.set_scale     (prim.scale_.value_);        
			        // This single call applies all three angles in xyz order. PushBm2 uses
			        // mul_rot_zxy, and that is the only difference between the two.
			        transform.mul_rot_xyz(prim.rotate_.value_);
                    // transform already holds the local scale and rotation. MakeMatrix combines it
                    // with the directional frame and sets the translation.
                    MakeMatrix(ref transform, prim, prim.GetParentMatrix());
                }

                // Both branches reach Set, so dst always receives 16 floats, even when the
                // zero-scale branch was taken.
                Set(dst, vertex_offset, transform, stride);
            }

            /// <summary>
            /// This matches Push but rotates in Z, X, Y order in the non-degenerate branch.
            /// </summary>
            public static void PushBm2(
                    float[] dst,
                    int vertex_offset,
                    EffectSystem.Primitives.model.Primitive prim,
                    EffectSystem.DrawInfo draw_info,
                    EffectSystem.Resources.Model res,
                    EffectSystem.PacketDrawInfo pdi,
                    int stride)
            {
			    // action -> local -> parent 計算
                if (prim.GetDirection().is_unit())            
                {                                     
                    transform.set_scale (0.0f,0.0f,0.0f);         
                }                                     
                else                                  
                {                                     
                    // action -> local -> parent 計算
                    transform.set_unit();
                    transform.set_scale     (prim.scale_.value_);        
			        // The zxy order here is the only difference from Push. With a single non-zero
			        // angle, both variants give the same result.
			        transform.mul_rot_zxy(prim.rotate_.value_);
                    MakeMatrix(ref transform, prim, prim.GetParentMatrix());
                }


                Set(dst, vertex_offset, transform, stride);
            }

            /// <summary>
            /// Computes world position = translate mapped by matrix, plus the field position. It
            /// passes that position, the previous position and the direction to
            /// MakeDirectionalMatrix, then lets MakeMatrixTranslate set translation from the same
            /// inputs.
            /// </summary>
            private static void MakeMatrix(
                    ref MathUtil.matrix44 result,
                    EffectSystem.Primitives.model.Primitive prim,
                    MathUtil.matrix44 matrix)
            {
                // This writes into the shared static position. The value is only meaningful until
                // the next push.
                position.mul(prim.translate_.value_, matrix);
                // The field position is added after the parent mapping, as in Billboard and
                // Facing.
                position.add(prim.field_info_.position_);
	
                // The builder receives result, which already holds local scale and rotation, along
                // with the current world position, the primitive's previous position and its
                // direction.
                Drawing.policy.MakeDirectionalMatrix(
                        ref result,
                        position,
                        prim.GetPreviousPosition(),
                        prim.GetDirection()
                        );
                // 追従方向指定では追従方向の方向回転はできないので、simple に計算
                Drawing.policy.MakeMatrixTranslate(ref result, prim.translate_, prim.field_info_, matrix);
            }
        }

        /// <summary>
        /// Works like Directional, but the frame builder also receives draw_info. The resulting
        /// matrix can therefore depend on the camera as well as on the motion.
        /// </summary>
        public class DirectionalPolyline
        {
            /// <summary>
            /// This follows the same flow as Directional.Push: a zero-scale fallback, otherwise
            /// unit, scale, xyz rotation and MakeMatrix.
            /// </summary>
            public static void Push(
                    float[] dst,
                    int vertex_offset,
                    EffectSystem.Primitives.model.Primitive prim,
                    EffectSystem.DrawInfo draw_info,
                    EffectSystem.Resources.Model res,
                    EffectSystem.PacketDrawInfo pdi,
                    int stride)
            {
                // action -> local -> parent 計算
                if (prim.GetDirection().is_unit())            
                {                                     
                    // When is_unit() holds for the direction, the model only gets zero scale and
                    // no frame or translation is built.
                    transform.set_scale (0.0f,0.0f,0.0f);         
                }                                     
                else                                  
                {                                     
                    // action -> local -> parent 計算
                    transform.set_unit();
                    transform.set_scale     (prim.scale_.value_);        
			        transform.mul_rot_xyz(prim.rotate_.value_);
                    // Unlike Directional, this call passes draw_info through to MakeMatrix.
                    MakeMatrix(ref transform, prim, prim.GetParentMatrix(), draw_info);
                }

                Set(dst, vertex_offset, transform, stride);
            }
		
            /// <summary>
            /// This is the Bm2 variant; it differs from Push only in rotation order.
            /// </summary>
            public static void PushBm2(
                    float[] dst,
                    int vertex_offset,
                    EffectSystem.Primitives.model.Primitive prim,
                    EffectSystem.DrawInfo draw_info,
                    EffectSystem.Resources.Model res,
                    EffectSystem.PacketDrawInfo pdi,
                    int stride)
            {
                // action -> local -> parent 計算
                if (prim.GetDirection().is_unit())            
                {                                     
                    transform.set_scale (0.0f,0.0f,0.0f);         
                }                                     
                else                                  
                {                                     
                    // action -> local -> parent 計算
                    transform.set_unit();
                    transform.set_scale     (prim.scale_.value_);        
			        // Z is applied first, then X, then Y, matching the other Bm2 variants that use
			        // three-axis rotation.
			        transform.mul_rot_zxy(prim.rotate_.value_);
                    MakeMatrix(ref transform, prim, prim.GetParentMatrix(), draw_info);
                }


                Set(dst, vertex_offset, transform, stride);

            }

            /// <summary>
            /// Same steps as Directional.MakeMatrix, except that the frame is built by
            /// MakeDierctionalPolylineMatrix with draw_info included.
            /// </summary>
            private static void MakeMatrix(
                    ref MathUtil.matrix44 dst,
                    EffectSystem.Primitives.model.Primitive prim,
                    MathUtil.matrix44 matrix,
                    EffectSystem.DrawInfo draw_info)
            {

                // The parent matrix maps the local translate into the static position before the
                // field position is added.
                position.mul(prim.translate_.value_, matrix);
                position.add(prim.field_info_.position_);

                // The argument order here is position, draw_info, previous position, direction.
                // This differs from MakeDirectionalMatrix, so check the order when editing either
                // call.
                Drawing.policy.MakeDierctionalPolylineMatrix(
                        ref dst,
                        position, 
						draw_info, 
						prim.GetPreviousPosition(), 
						prim.GetDirection());
                // Translation is written last, from the same translate, field info and parent
                // matrix used to compute position.
                Drawing.policy.MakeMatrixTranslate(ref dst, prim.translate_, prim.field_info_, matrix);
            }
        }
        /// <summary>
        /// Works like Billboard, but the model turns toward pdi.facing_position_ instead of the
        /// camera. It uses a look-at matrix with world Y as up.
        /// </summary>
        public class Facing
        {
            /// <summary>
            /// The steps run in this order: local scale and Z rotation, world translation, parent
            /// scale, look-at rotation via mul33, then a translation overwrite.
            /// </summary>
            public static void Push(
                    float[] dst,
                    int vertex_offset,
                    EffectSystem.Primitives.model.Primitive prim,
                    EffectSystem.DrawInfo draw_info,
                    EffectSystem.Resources.Model res,
                    EffectSystem.PacketDrawInfo pdi,
                    int stride)
            {

                // ローカル計算
                transform.set_scale(prim.scale_.value_);           
                // Only the Z angle is used, as in Billboard. Because of this, PushBm2 can simply
                // forward here.
                transform.mul_rot_z(prim.rotate_.value_.Z);                                       

                // 親反映
                translation.mul(prim.translate_.value_, prim.GetParentMatrix());  
                // Field position is a world-space offset added after the parent mapping.
                translation.add(prim.field_info_.position_);                  

                // The matrix is reset first so that it holds only the parent scale.
                parentScaleMatrix.set_unit();
                parentScaleMatrix.set_scale(prim.GetParentScale());
                // Parent scale affects only the 3x3 part, leaving translation for the explicit
                // overwrite below.
                transform.mul33(parentScaleMatrix);  

                // 追従行列計算
	            view.lookat_r(
                           pdi.facing_position_,
                           translation,
                           MathUtil.vector3d.UnitY);   

                // The look-at matrix is inverted in place, and only its 3x3 part is used next.
                view.inverse();                                           

                // mul33 takes only rotation from the inverted look-at, so its translation never
                // reaches transform.
                transform.mul33(view); 
                // The translation row is set explicitly to the world position computed above.
                transform.set_row(MathUtil.matrix44.row.translate, translation);   //  移動成分を上書き

                Set(dst, vertex_offset, transform, stride);
            }

            /// <summary>
            /// Only Z rotation is used, so there is no rotation order to change. This variant
            /// forwards to Push and gives the same matrix.
            /// </summary>
            public static void PushBm2(
                    float[] dst,
                    int vertex_offset,
                    EffectSystem.Primitives.model.Primitive prim,
                    EffectSystem.DrawInfo draw_info,
                    EffectSystem.Resources.Model res,
                    EffectSystem.PacketDrawInfo pdi,
                    int stride)
            {
                Push(dst, vertex_offset, prim, draw_info, res, pdi, stride);
            }
        }
        /// <summary>
        /// Copies m row by row into 16 consecutive floats starting at vertex_offset, so dst needs
        /// at least vertex_offset + 16 elements. The increments change only the local copy, so the
        /// caller's offset does not advance.
        /// </summary>
        private static void Set(
                float[] dst,
                int vertex_offset,
                MathUtil.matrix44 m,
                int stride)
        {
            // Row 0 fills vertex_offset to vertex_offset + 3. For example, with vertex_offset 32,
            // M00 lands at 32 and M33 at 47.
            dst[vertex_offset++] = m.M00;
            dst[vertex_offset++] = m.M01;
            dst[vertex_offset++] = m.M02;
            dst[vertex_offset++] = m.M03;
        
            // Row 1 starts at vertex_offset + 4.
            dst[vertex_offset++] = m.M10;
            dst[vertex_offset++] = m.M11;
            dst[vertex_offset++] = m.M12;
            dst[vertex_offset++] = m.M13;

            dst[vertex_offset++] = m.M20;
            dst[vertex_offset++] = m.M21;
            dst[vertex_offset++] = m.M22;
            dst[vertex_offset++] = m.M23;
        
            // Row 3 is the last row; M33 lands at vertex_offset + 15.
            dst[vertex_offset++] = m.M30;
            dst[vertex_offset++] = m.M31;
            dst[vertex_offset++] = m.M32;
            dst[vertex_offset++] = m.M33;
        }
        /// <summary>
        /// Every Matrix1 Push and PushBm2 method has this signature. A caller can select Billboard,
        /// Standard, Directional, DirectionalPolyline or Facing once and then invoke it uniformly.
        /// </summary>
        public delegate void MatrixPush(
                float[] dst,
                int vertex_offset,
                EffectSystem.Primitives.model.Primitive prim,
                EffectSystem.DrawInfo draw_info,
                EffectSystem.Resources.Model res,
                EffectSystem.PacketDrawInfo pdi,
                int stride);
    }

    /// <summary>
    /// Blends each primitive color with the parent color and parent alpha, using rates from the
    /// resource. The result is written as RGBA to four vertices spaced stride floats apart. The Bm2
    /// variants also run Bm2Blend on each color before writing.
    /// </summary>
    public class Color4
    {
        /// <summary>
        /// These are static four-component scratch buffers, one per quad corner. The particle
        /// overloads reuse blend_color_lt alone, so its contents after a call belong to whichever
        /// push ran last.
        /// </summary>
        private static float[] blend_color_lt = new float[4];
        private static float[] blend_color_rt = new float[4];
        private static float[] blend_color_lb = new float[4];
        private static float[] blend_color_rb = new float[4];
        /// <summary>
        /// Each corner is blended independently against the same parent color and the same rates
        /// from res. For every corner, color blending runs before alpha blending, and both write
        /// into that corner's buffer.
        /// </summary>
        public static void Push(
                    float[] dst,
                    int vertex_offset,
                    EffectSystem.Primitives.QuadPrimitives.Primitive prim,
                    EffectSystem.DrawInfo draw_info,
                    EffectSystem.Resources.Quad res,
                    EffectSystem.PacketDrawInfo pdi,
                    int stride)
        {
            // 1.親カラーブレンドとアルファブレンド
            Drawing.policy.BlendParentColor(ref blend_color_lt, prim.color_left_top_.value_.v_, 
                                        pdi.parent_color_.v_, res.Basic_ParentNodeInfluence_ParentColorRate());
            // Alpha blending also takes the alpha influence type from res, in addition to the
            // alpha rate.
            Drawing.policy.BlendParentAlpha(ref blend_color_lt, prim.color_left_top_.value_.v_, 
                                        pdi.parent_color_.v_, res.Basic_ParentNodeInfluence_ParentAlphaRate(), 
                                        res.Basic_ParentNodeInfluence_AlphaParentNodeInfluenceType());

            // The right-top corner uses the same two steps with its own primitive color.
            Drawing.policy.BlendParentColor(ref blend_color_rt, prim.color_right_top_.value_.v_, 
                                        pdi.parent_color_.v_, res.Basic_ParentNodeInfluence_ParentColorRate());
            Drawing.policy.BlendParentAlpha(ref blend_color_rt, prim.color_right_top_.value_.v_, 
                                        pdi.parent_color_.v_, res.Basic_ParentNodeInfluence_ParentAlphaRate(), 
                                        res.Basic_ParentNodeInfluence_AlphaParentNodeInfluenceType());

            Drawing.policy.BlendParentColor(ref blend_color_lb, prim.color_left_bottom_.value_.v_, 
                                        pdi.parent_color_.v_, res.Basic_ParentNodeInfluence_ParentColorRate());
            Drawing.policy.BlendParentAlpha(ref blend_color_lb, prim.color_left_bottom_.value_.v_, 
                                        pdi.parent_color_.v_, res.Basic_ParentNodeInfluence_ParentAlphaRate(), 
                                        res.Basic_ParentNodeInfluence_AlphaParentNodeInfluenceType());

            Drawing.policy.BlendParentColor(ref blend_color_rb, prim.color_right_bottom_.value_.v_, 
                            pdi.parent_color_.v_, res.Basic_ParentNodeInfluence_ParentColorRate());
            Drawing.policy.BlendParentAlpha(ref blend_color_rb, prim.color_right_bottom_.value_.v_, 
                                        pdi.parent_color_.v_, res.Basic_ParentNodeInfluence_ParentAlphaRate(), 
                                        res.Basic_ParentNodeInfluence_AlphaParentNodeInfluenceType());

            // The corner buffers are passed as lt, rt, lb, rb, but Set stores them in vertex order
            // lt, lb, rb, rt.
            Set(
                    dst,
                    vertex_offset,
                    stride,
                    blend_color_lt,
                    blend_color_rt,
                    blend_color_lb,
                    blend_color_rb);
        }

        /// <summary>
        /// A particle has only a center color, so one blended color is computed and copied to all
        /// four vertices.
        /// </summary>
        public static void Push(
                    float[] dst,
                    int vertex_offset,
                    EffectSystem.Primitives.particle.Primitive prim,
                    EffectSystem.DrawInfo draw_info,
                    EffectSystem.Resources.Particle res,
                    EffectSystem.PacketDrawInfo pdi,
                    int stride)
        {
            // 1.親カラーブレンドとアルファブレンド
            float[] blend_color = blend_color_lt;
            // blend_color is a local alias of the static lt buffer. A reassignment through ref
            // would change only this local, and Set reads this same local.
            Drawing.policy.BlendParentColor(ref blend_color, prim.color_center_.value_.v_, 
                        pdi.parent_color_.v_, res.Basic_ParentNodeInfluence_ParentColorRate());
            Drawing.policy.BlendParentAlpha(ref blend_color, prim.color_center_.value_.v_, 
                        pdi.parent_color_.v_, res.Basic_ParentNodeInfluence_ParentAlphaRate(), 
                        res.Basic_ParentNodeInfluence_AlphaParentNodeInfluenceType());

            // The single-color Set writes the same RGBA to all four vertex slots.
            Set(
                    dst,
                    vertex_offset,
                    stride,
                    blend_color);
        }
        /// <summary>
        /// This overload matches the particle version but takes a simpleparticle primitive and a
        /// SimpleParticle resource.
        /// </summary>
        public static void Push(
                    float[] dst,
                    int vertex_offset,
                    EffectSystem.Primitives.simpleparticle.Primitive prim,
                    EffectSystem.DrawInfo draw_info,
                    EffectSystem.Resources.SimpleParticle res,
                    EffectSystem.PacketDrawInfo pdi,
                    int stride)
        {
            // 1.親カラーブレンドとアルファブレンド
            float[] blend_color = blend_color_lt;
            Drawing.policy.BlendParentColor(ref blend_color, prim.color_center_.value_.v_, 
                        pdi.parent_color_.v_, res.Basic_ParentNodeInfluence_ParentColorRate());
            Drawing.policy.BlendParentAlpha(ref blend_color, prim.color_center_.value_.v_, 
                        pdi.parent_color_.v_, res.Basic_ParentNodeInfluence_ParentAlphaRate(), 
                        res.Basic_ParentNodeInfluence_AlphaParentNodeInfluenceType());

            // The simple particle writes one color to all four vertices, just as a particle does.
            Set(
                    dst,
                    vertex_offset,
                    stride,
                    blend_color);
        }

        /// <summary>
        /// Uses the same per-corner parent blending as the quad Push, then applies Bm2Blend to
        /// every corner before writing.
        /// </summary>
        public static void PushBm2(
                    float[] dst,
                    int vertex_offset,
                    EffectSystem.Primitives.QuadPrimitives.Primitive prim,
                    EffectSystem.DrawInfo draw_info,
                    EffectSystem.Resources.Quad res,
                    EffectSystem.PacketDrawInfo pdi,
                    int stride)
        {
            // 1.親カラーブレンドとアルファブレンド
            Drawing.policy.BlendParentColor(ref blend_color_lt, prim.color_left_top_.value_.v_, 
                                        pdi.parent_color_.v_, res.Basic_ParentNodeInfluence_ParentColorRate());
            Drawing.policy.BlendParentAlpha(ref blend_color_lt, prim.color_left_top_.value_.v_, 
                                        pdi.parent_color_.v_, res.Basic_ParentNodeInfluence_ParentAlphaRate(), 
                                        res.Basic_ParentNodeInfluence_AlphaParentNodeInfluenceType());

            Drawing.policy.BlendParentColor(ref blend_color_rt, prim.color_right_top_.value_.v_, 
                                        pdi.parent_color_.v_, res.Basic_ParentNodeInfluence_ParentColorRate());
            Drawing.policy.BlendParentAlpha(ref blend_color_rt, prim.color_right_top_.value_.v_, 
                                        pdi.parent_color_.v_, res.Basic_ParentNodeInfluence_ParentAlphaRate(), 
                                        res.Basic_ParentNodeInfluence_AlphaParentNodeInfluenceType());

            Drawing.policy.BlendParentColor(ref blend_color_lb, prim.color_left_bottom_.value_.v_, 
                                        pdi.parent_color_.v_, res.Basic_ParentNodeInfluence_ParentColorRate());
            Drawing.policy.BlendParentAlpha(ref blend_color_lb, prim.color_left_bottom_.value_.v_, 
                                        pdi.parent_color_.v_, res.Basic_ParentNodeInfluence_ParentAlphaRate(), 
                                        res.Basic_ParentNodeInfluence_AlphaParentNodeInfluenceType());

            Drawing.policy.BlendParentColor(ref blend_color_rb, prim.color_right_bottom_.value_.v_, 
                            pdi.parent_color_.v_, res.Basic_ParentNodeInfluence_ParentColorRate());
            Drawing.policy.BlendParentAlpha(ref blend_color_rb, prim.color_right_bottom_.value_.v_, 
                                        pdi.parent_color_.v_, res.Basic_ParentNodeInfluence_ParentAlphaRate(), 
                                        res.Basic_ParentNodeInfluence_AlphaParentNodeInfluenceType());

            // Bm2Blend runs on each corner's final parent-blended color, after both blends and
            // before Set copies the colors out.
            Drawing.policy.Bm2Blend(ref blend_color_lt);
            Drawing.policy.Bm2Blend(ref blend_color_rt);
            Drawing.policy.Bm2Blend(ref blend_color_lb);
            Drawing.policy.Bm2Blend(ref blend_color_rb);

            Set(
                    dst,
                    vertex_offset,
                    stride,
                    blend_color_lt,
                    blend_color_rt,
                    blend_color_lb,
                    blend_color_rb);
        }

        /// <summary>
        /// This is the particle blend followed by Bm2Blend on the single center color.
        /// </summary>
        public static void PushBm2(
                    float[] dst,
                    int vertex_offset,
                    EffectSystem.Primitives.particle.Primitive prim,
                    EffectSystem.DrawInfo draw_info,
                    EffectSystem.Resources.Particle res,
                    EffectSystem.PacketDrawInfo pdi,
                    int stride)
        {
            // 1.親カラーブレンドとアルファブレンド
            float[] blend_color = blend_color_lt;
            Drawing.policy.BlendParentColor(ref blend_color, prim.color_center_.value_.v_, 
                        pdi.parent_color_.v_, res.Basic_ParentNodeInfluence_ParentColorRate());
            Drawing.policy.BlendParentAlpha(ref blend_color, prim.color_center_.value_.v_, 
                        pdi.parent_color_.v_, res.Basic_ParentNodeInfluence_ParentAlphaRate(), 
                        res.Basic_ParentNodeInfluence_AlphaParentNodeInfluenceType());
            // Bm2Blend is applied once and its result goes to all four vertices.
            Drawing.policy.Bm2Blend(ref blend_color);

            Set(
                    dst,
                    vertex_offset,
                    stride,
                    blend_color);
        }
        /// <summary>
        /// This is the simple particle blend followed by Bm2Blend.
        /// </summary>
        public static void PushBm2(
                    float[] dst,
                    int vertex_offset,
                    EffectSystem.Primitives.simpleparticle.Primitive prim,
                    EffectSystem.DrawInfo draw_info,
                    EffectSystem.Resources.SimpleParticle res,
                    EffectSystem.PacketDrawInfo pdi,
                    int stride)
        {
            // 1.親カラーブレンドとアルファブレンド
            float[] blend_color = blend_color_lt;
            Drawing.policy.BlendParentColor(ref blend_color, prim.color_center_.value_.v_, 
                        pdi.parent_color_.v_, res.Basic_ParentNodeInfluence_ParentColorRate());
            Drawing.policy.BlendParentAlpha(ref blend_color, prim.color_center_.value_.v_, 
                        pdi.parent_color_.v_, res.Basic_ParentNodeInfluence_ParentAlphaRate(), 
                        res.Basic_ParentNodeInfluence_AlphaParentNodeInfluenceType());
            // As in the particle variant, Bm2Blend runs after the parent blends and before Set.
            Drawing.policy.Bm2Blend(ref blend_color);

            Set(
                    dst,
                    vertex_offset,
                    stride,
                    blend_color);
        }

        /// <summary>
        /// Writes four RGBA colors, one per vertex, with vertex i starting at vertex_offset +
        /// stride * i. dst must hold at least vertex_offset + 3 * stride + 4 floats. For example, 6
        /// + 27 + 4 = 37 floats for vertex_offset 6 and stride 9.
        /// </summary>
        private static void Set(
                float[] dst,
                int vertex_offset,
                int stride,
                float[] blend_color_lt,
                float[] blend_color_rt,
                float[] blend_color_lb,
                float[] blend_color_rb)
        {
            // Vertex 0 gets lt at vertex_offset through vertex_offset + 3.
            dst[vertex_offset + 0 + (stride * 0)] = blend_color_lt[0];
            dst[vertex_offset + 1 + (stride * 0)] = blend_color_lt[1];
            dst[vertex_offset + 2 + (stride * 0)] = blend_color_lt[2];
            dst[vertex_offset + 3 + (stride * 0)] = blend_color_lt[3];

            // Vertex 1 gets lb, one stride later. For example, vertex_offset 6 and stride 9 write
            // lb to 15 through 18.
            dst[vertex_offset + 0 + (stride * 1)] = blend_color_lb[0];
            dst[vertex_offset + 1 + (stride * 1)] = blend_color_lb[1];
            dst[vertex_offset + 2 + (stride * 1)] = blend_color_lb[2];
            dst[vertex_offset + 3 + (stride * 1)] = blend_color_lb[3];
        
            // Vertex 2 gets rb; with the same numbers that is 24 through 27.
            dst[vertex_offset + 0 + (stride * 2)] = blend_color_rb[0];
            dst[vertex_offset + 1 + (stride * 2)] = blend_color_rb[1];
            dst[vertex_offset + 2 + (stride * 2)] = blend_color_rb[2];
            dst[vertex_offset + 3 + (stride * 2)] = blend_color_rb[3];

            // Vertex 3 gets rt; with the same numbers that is 33 through 36.
            dst[vertex_offset + 0 + (stride * 3)] = blend_color_rt[0];
            dst[vertex_offset + 1 + (stride * 3)] = blend_color_rt[1];
            dst[vertex_offset + 2 + (stride * 3)] = blend_color_rt[2];
            dst[vertex_offset + 3 + (stride * 3)] = blend_color_rt[3];
        }
        /// <summary>
        /// This has the same layout as the four-color Set, with one color repeated in all four
        /// vertex slots.
        /// </summary>
        private static void Set(
                float[] dst,
                int vertex_offset,
                int stride,
                float[] blend_color)
        {
            // The slot offsets match the four-color Set exactly, so quad and particle colors line
            // up with the same stride.
            dst[vertex_offset + 0 + (stride * 0)] = blend_color[0];
            dst[vertex_offset + 1 + (stride * 0)] = blend_color[1];
            dst[vertex_offset + 2 + (stride * 0)] = blend_color[2];
            dst[vertex_offset + 3 + (stride * 0)] = blend_color[3];

            // The second vertex slot is at vertex_offset + stride.
            dst[vertex_offset + 0 + (stride * 1)] = blend_color[0];
            dst[vertex_offset + 1 + (stride * 1)] = blend_color[1];
            dst[vertex_offset + 2 + (stride * 1)] = blend_color[2];
            dst[vertex_offset + 3 + (stride * 1)] = blend_color[3];
        
            dst[vertex_offset + 0 + (stride * 2)] = blend_color[0];
            dst[vertex_offset + 1 + (stride * 2)] = blend_color[1];
            dst[vertex_offset + 2 + (stride * 2)] = blend_color[2];
            dst[vertex_offset + 3 + (stride * 2)] = blend_color[3];

            dst[vertex_offset + 0 + (stride * 3)] = blend_color[0];
            dst[vertex_offset + 1 + (stride * 3)] = blend_color[1];
            dst[vertex_offset + 2 + (stride * 3)] = blend_color[2];
            dst[vertex_offset + 3 + (stride * 3)] = blend_color[3];
        }
    }

    public partial class Position4
    {
        /// <summary>
        /// Fills the four corner vectors from prim.transform_, optionally scaled by parent_scale
        /// and shifted by the resource's center position. It then applies only the 3x3 part of
        /// local_matrix; no translation is added here.
        /// </summary>
        private static void MakeQuadEdge(
			ref MathUtil.vector3d lt,
			ref MathUtil.vector3d rt,
			ref MathUtil.vector3d lb,
			ref MathUtil.vector3d rb,
			MathUtil.matrix44 local_matrix,
			MathUtil.vector3d parent_scale,
			EffectSystem.Primitives.QuadPrimitives.Primitive prim,
			EffectSystem.Resources.Quad res)
        {
	        // ローカル行列＋親子関係計算
	        MathUtil.ML_STATIC_ASSERT(true);		// 大きさを変更させてからパック
	        MathUtil.ML_STATIC_ASSERT(true);		// 方向をパック
	        MathUtil.ML_STATIC_ASSERT(true);		// 位置
	        MathUtil.ML_STATIC_ASSERT(true);		// 親行列反映

	        // スケール親子関係
	        switch (res.Basic_ParentNodeInfluence_ScaleParentNodeInfluenceType())
	        {
	        // With scale influence off, the corners are copied as stored and the center position
	        // is added without scaling.
	        case ScaleParentNodeInfluenceTypeConst.ScaleParentNodeInfluenceTypeConst_Off:
		        // 従事しない
		        // 4頂点
		        lt.set(prim.transform_.left_top_);
		        rt.set(prim.transform_.right_top_);
		        lb.set(prim.transform_.left_bottom_);
		        rb.set(prim.transform_.right_bottom_);	
		        // The offset is added only when is_unit() reports false for the center position.
		        // The same offset goes to all four corners, which shifts the quad without
		        // reshaping it.
		        if(!res.Deformation_Basic_CenterPosition().is_unit())
		        {
					lt.add(res.Deformation_Basic_CenterPosition());
					rt.add(res.Deformation_Basic_CenterPosition());
					lb.add(res.Deformation_Basic_CenterPosition());
					rb.add(res.Deformation_Basic_CenterPosition());
		        }
		        break;
            // On and OnGenerateTime are treated identically inside this function; only the
            // parent_scale argument passed in can make them differ.
            case ScaleParentNodeInfluenceTypeConst.ScaleParentNodeInfluenceTypeConst_On:
            case ScaleParentNodeInfluenceTypeConst.ScaleParentNodeInfluenceTypeConst_OnGenerateTime:
		        // 従事する
		        // 4頂点
		        lt.mul(prim.transform_.left_top_, parent_scale);
		        rt.mul(prim.transform_.right_top_, parent_scale);
		        lb.mul(prim.transform_.left_bottom_, parent_scale);
		        rb.mul(prim.transform_.right_bottom_, parent_scale);
		        if(!res.Deformation_Basic_CenterPosition().is_unit())
		        {
					// The center offset is scaled by parent_scale as well, so the offset changes
					// together with the corners.
					pivot.mul(res.Deformation_Basic_CenterPosition(), parent_scale);
					lt.add(pivot);
					rt.add(pivot);
					lb.add(pivot);
					rb.add(pivot);
		        }
		        break;
            // Any other influence type asserts and leaves lt, rt, lb and rb with the values they
            // had on entry. The mul33 calls below still transform those values.
            default:
                MathUtil.ML_ASSERT(false);
                break;
            }
            // mul33 applies only the rotation and scale part of local_matrix, so the corners stay
            // relative to the quad's origin. Each vector is both the source and the destination.
            lt.mul33(lt, local_matrix);
            rt.mul33(rt, local_matrix);
            lb.mul33(lb, local_matrix);
            rb.mul33(rb, local_matrix);
        }
    }
}
}
}
}
