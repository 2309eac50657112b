/*
 * Fills interleaved float vertex arrays for effect primitives, one attribute group at a time.
 * Position4 writes the corners of quads that either follow a polyline direction or turn toward a
 * facing point, Position2 and Color2 write the two edge vertices of a stripe point, Color1 writes
 * one model color, and Texture6 widens four-vertex texture coordinates to six vertices. Every Push
 * takes the destination array, the float offset of its attribute inside the first vertex, and the
 * per-vertex stride in floats, so one method fits any vertex layout that places the attribute at
 * that offset. Intermediate vectors, matrices and colors live in static scratch fields that each
 * call overwrites, so calls must not overlap. The Stripe drawer holds delegate slots with these
 * signatures plus its vertex-buffer bookkeeping.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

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
                    /// Orients a quad along prim.GetDirection(), using the previous position, and
                    /// works in the scratch fields it shares with Facing through the enclosing
                    /// Position4.
                    /// </summary>
                    public class DirectionalPolyline
                    {
                        /// <summary>
                        /// Runs four steps in a fixed order. The world center goes into
                        /// scratchCenter, a transform built around that center goes into
                        /// scratchTransform, the four corners are derived from that transform and
                        /// the parent scale, and Set writes everything starting at vertex_offset.
                        /// Each step reads the scratch written by the step before, so the steps
                        /// cannot be reordered.
                        /// </summary>
                        public static void Push( float[] dst,  int vertex_offset,  EffectSystem.Primitives.QuadPrimitives.Primitive prim,  EffectSystem.DrawInfo draw_info,  EffectSystem.Resources.Quad res,  EffectSystem.PacketDrawInfo pdi,  int stride )
                        {
							// The center is computed first from translate_, field_info_ and the
							// parent matrix, because MakeMatrix passes it on to the polyline
							// orientation.
							EffectSystem.Drawing.policy.MakeCenterPosition( ref scratchCenter, prim.translate_, prim.field_info_, prim.GetParentMatrix() );
							// The parent matrix is passed as an argument, but MakeMatrix builds
							// its result from scale, rotation, direction and center.
							MakeMatrix( ref scratchTransform, prim, prim.GetParentMatrix(), draw_info, scratchCenter );
							// The corners are filled in the order left-top, right-top,
							// left-bottom, right-bottom.
							MakeQuadEdge( ref scratchLeftTop, ref scratchRightTop, ref scratchLeftBottom, ref scratchRightBottom, scratchTransform, prim.GetParentScale(), prim, res );
							// Set receives the corners in a different order than MakeQuadEdge
							// produced them: left-top, left-bottom, right-bottom, right-top.
							// Changing this order changes which vertex slot each corner lands in.
							Set( dst, vertex_offset, scratchCenter, scratchLeftTop, scratchLeftBottom, scratchRightBottom, scratchRightTop, stride );
                        }
                        
                        /// <summary>
                        /// Follows the same path as Push, but rotation is applied in Z-X-Y order
                        /// and the corners come from MakeQuadEdgeBm2ParentScale.
                        /// </summary>
                        public static void PushBm2( float[] dst,  int vertex_offset,  EffectSystem.Primitives.QuadPrimitives.Primitive prim,  EffectSystem.DrawInfo draw_info,  EffectSystem.Resources.Quad res,  EffectSystem.PacketDrawInfo pdi,  int stride )
                        {
							EffectSystem.Drawing.policy.MakeCenterPosition( ref scratchCenter, prim.translate_, prim.field_info_, prim.GetParentMatrix() );
							MakeMatrixBm2( ref scratchTransform, prim, prim.GetParentMatrix(), draw_info, scratchCenter );
							MakeQuadEdgeBm2ParentScale( ref scratchLeftTop, ref scratchRightTop, ref scratchLeftBottom, ref scratchRightBottom, scratchTransform, prim.GetParentScale(), prim, res );
							Set( dst, vertex_offset, scratchCenter, scratchLeftTop, scratchLeftBottom, scratchRightBottom, scratchRightTop, stride );
                        }
                        
                        
                        /// <summary>
                        /// Sets scale, multiplies in rotation in X, Y, Z order, then lets
                        /// MakeDierctionalPolylineMatrix add the orientation from draw_info, the
                        /// previous position, the direction and the center. Matrix products do not
                        /// commute, so this order has to stay as it is.
                        /// </summary>
                        private static void MakeMatrix( ref MathUtil.matrix44 dst,  EffectSystem.Primitives.QuadPrimitives.Primitive prim,  MathUtil.matrix44 matrix,  EffectSystem.DrawInfo draw_info,  MathUtil.vector3d position )
                        {
							// When the direction reports is_unit(), the method leaves a matrix
							// with only a zero scale and returns before the rotation and polyline
							// orientation are applied.
							if ( prim.GetDirection().is_unit() ) 
							{
								dst.set_scale(0f, 0f, 0f);
								return;
							}				
							// Scale comes before rotation, so a non-uniform scale_ is combined
							// with rotate_ in this order and not the reverse.
							dst.set_scale(prim.scale_.value_);
							dst.mul_rot_xyz(prim.rotate_.value_);
							EffectSystem.Drawing.policy.MakeDierctionalPolylineMatrix( ref dst, position, draw_info, prim.GetPreviousPosition(), prim.GetDirection() );
                        }
                        
                        /// <summary>
                        /// Identical to MakeMatrix, including the zero-scale shortcut, except that
                        /// rotate_ is applied with mul_rot_zxy (Z, then X, then Y).
                        /// </summary>
                        private static void MakeMatrixBm2( ref MathUtil.matrix44 dst,  EffectSystem.Primitives.QuadPrimitives.Primitive prim,  MathUtil.matrix44 matrix,  EffectSystem.DrawInfo draw_info,  MathUtil.vector3d position )
                        {
							if ( prim.GetDirection().is_unit() ) 
							{
								dst.set_scale(0f, 0f, 0f);
								return;
							}				
							dst.set_scale(prim.scale_.value_);
							dst.mul_rot_zxy(prim.rotate_.value_);
							EffectSystem.Drawing.policy.MakeDierctionalPolylineMatrix( ref dst, position, draw_info, prim.GetPreviousPosition(), prim.GetDirection() );
                        }
                    }
                    
                    /// <summary>
                    /// Turns a quad toward pdi.facing_position_ instead of along a direction,
                    /// reusing the same Position4 scratch fields through their full names.
                    /// </summary>
                    public class Facing
                    {
                        /// <summary>
                        /// Uses the same four-step flow as DirectionalPolyline.Push, but the
                        /// transform comes from the primitive's scale, its Z rotation and the
                        /// facing point in pdi. scratchCenter must be filled before MakeMatrix,
                        /// because the look-at targets it.
                        /// </summary>
                        public static void Push( float[] dst,  int vertex_offset,  EffectSystem.Primitives.QuadPrimitives.Primitive prim,  EffectSystem.DrawInfo draw_info,  EffectSystem.Resources.Quad res,  EffectSystem.PacketDrawInfo pdi,  int stride )
                        {
							EffectSystem.Drawing.policy.MakeCenterPosition( ref EffectSystem.Drawing.policy.Position4.scratchCenter, prim.translate_, prim.field_info_, prim.GetParentMatrix() );
							MakeMatrix( ref EffectSystem.Drawing.policy.Position4.scratchTransform, prim, EffectSystem.Drawing.policy.Position4.scratchCenter, pdi );
							// MakeQuadEdge takes the parent scale here. PushBm2 passes the whole
							// parent matrix at this step instead.
							MakeQuadEdge( ref EffectSystem.Drawing.policy.Position4.scratchLeftTop, ref EffectSystem.Drawing.policy.Position4.scratchRightTop, ref EffectSystem.Drawing.policy.Position4.scratchLeftBottom, ref EffectSystem.Drawing.policy.Position4.scratchRightBottom, EffectSystem.Drawing.policy.Position4.scratchTransform, prim.GetParentScale(), prim, res );
							Set( dst, vertex_offset, EffectSystem.Drawing.policy.Position4.scratchCenter, EffectSystem.Drawing.policy.Position4.scratchLeftTop, EffectSystem.Drawing.policy.Position4.scratchLeftBottom, EffectSystem.Drawing.policy.Position4.scratchRightBottom, EffectSystem.Drawing.policy.Position4.scratchRightTop, stride );
                        }
                        
                        /// <summary>
                        /// Differs from Push only in corner construction. MakeQuadEdgeBm2 receives
                        /// the full parent matrix rather than only the parent scale, so the whole
                        /// parent transform is available when the corners are built.
                        /// </summary>
                        public static void PushBm2( float[] dst,  int vertex_offset,  EffectSystem.Primitives.QuadPrimitives.Primitive prim,  EffectSystem.DrawInfo draw_info,  EffectSystem.Resources.Quad res,  EffectSystem.PacketDrawInfo pdi,  int stride )
                        {
							EffectSystem.Drawing.policy.MakeCenterPosition( ref EffectSystem.Drawing.policy.Position4.scratchCenter, prim.translate_, prim.field_info_, prim.GetParentMatrix() );
							MakeMatrixBm2( ref EffectSystem.Drawing.policy.Position4.scratchTransform, prim, EffectSystem.Drawing.policy.Position4.scratchCenter, pdi );
							MakeQuadEdgeBm2( ref EffectSystem.Drawing.policy.Position4.scratchLeftTop, ref EffectSystem.Drawing.policy.Position4.scratchRightTop, ref EffectSystem.Drawing.policy.Position4.scratchLeftBottom, ref EffectSystem.Drawing.policy.Position4.scratchRightBottom, EffectSystem.Drawing.policy.Position4.scratchTransform, prim.GetParentMatrix(), prim, res );
							Set( dst, vertex_offset, EffectSystem.Drawing.policy.Position4.scratchCenter, EffectSystem.Drawing.policy.Position4.scratchLeftTop, EffectSystem.Drawing.policy.Position4.scratchLeftBottom, EffectSystem.Drawing.policy.Position4.scratchRightBottom, EffectSystem.Drawing.policy.Position4.scratchRightTop, stride );
                        }
                        
                        
                        /// <summary>
                        /// Reads only the Z component of rotate_, as a roll in the quad's plane.
                        /// The rest of the orientation comes from the inverted look-at multiplied
                        /// into the 3x3 part.
                        /// </summary>
                        private static void MakeMatrix( ref MathUtil.matrix44 dst,  EffectSystem.Primitives.QuadPrimitives.Primitive prim,  MathUtil.vector3d p,  EffectSystem.PacketDrawInfo pdi )
                        {
							dst.set_scale(prim.scale_.value_);
							dst.mul_rot_z( prim.rotate_.value_.Z );
							// Builds a look-at from facing_position_ toward the center p, with Y
							// as the up vector. The shared view field is rebuilt on every call, so
							// nothing from a previous primitive carries over.
							EffectSystem.Drawing.policy.Position4.view.lookat_r( pdi.facing_position_, p, MathUtil.vector3d.UnitY );
							// A look-at matrix maps world space into the looking frame. Inverting
							// it gives the frame's axes in world space, which is what turns the
							// quad to face the point.
							EffectSystem.Drawing.policy.Position4.view.inverse(); 
							// mul33 combines only the 3x3 block, so the scale and roll are joined
							// with the facing orientation.
							dst.mul33( EffectSystem.Drawing.policy.Position4.view );
                        }
                        
                        /// <summary>
                        /// Same steps as MakeMatrix. With a rotation about Z alone, X-Y-Z and Z-X-Y
                        /// order give the same result, so there is nothing for the Bm2 path to
                        /// change here.
                        /// </summary>
                        private static void MakeMatrixBm2( ref MathUtil.matrix44 dst,  EffectSystem.Primitives.QuadPrimitives.Primitive prim,  MathUtil.vector3d p,  EffectSystem.PacketDrawInfo pdi )
                        {
							dst.set_scale(prim.scale_.value_);
							dst.mul_rot_z( prim.rotate_.value_.Z );
							EffectSystem.Drawing.policy.Position4.view.lookat_r( pdi.facing_position_, p, MathUtil.vector3d.UnitY );
							EffectSystem.Drawing.policy.Position4.view.inverse(); 
							dst.mul33( EffectSystem.Drawing.policy.Position4.view );
                        }
                    }
                }
                
                /// <summary>
                /// Produces the two colors of a stripe point from the primitive's left-top and
                /// right-top colors, blended with the parent node color.
                /// </summary>
                public class Color2
                {
                    /// <summary>
                    /// Shared by Push and PushBm2 so either can be stored in Stripe's col_funcPush.
                    /// </summary>
                    public delegate void PushStripe(float[] dst,  int vertex_offset,  EffectSystem.Primitives.stripe.Primitive prim, 
                                           EffectSystem.DrawInfo draw_info,  EffectSystem.Resources.Stripe res,  EffectSystem.PacketDrawInfo pdi,  int stride);
                    
                    
                    /// <summary>
                    /// Scratch array for the left color, overwritten on every call. Set copies it
                    /// into dst before the method returns, so its contents are only meaningful
                    /// during one Push.
                    /// </summary>
                    private static float[] blend_color_lt = new float[4];
                    /// <summary>
                    /// Scratch array for the right color, reused the same way as blend_color_lt.
                    /// </summary>
                    private static float[] blend_color_rt = new float[4];

                    /// <summary>
                    /// For each side, BlendParentColor mixes the primitive color with
                    /// pdi.parent_color_ at the resource's color rate. BlendParentAlpha then writes
                    /// into the same array using the alpha rate and the alpha influence type. The
                    /// left side is finished before the right, and Set then writes both.
                    /// </summary>
                    public static void Push( float[] dst,  int vertex_offset,  EffectSystem.Primitives.stripe.Primitive prim,  EffectSystem.DrawInfo draw_info,  EffectSystem.Resources.Stripe res,  EffectSystem.PacketDrawInfo pdi,  int stride )
                    {
						EffectSystem.Drawing.policy.BlendParentColor( ref blend_color_lt, prim.color_left_top_.value_.v_, pdi.parent_color_.v_, res.Basic_ParentNodeInfluence_ParentColorRate() );
						EffectSystem.Drawing.policy.BlendParentAlpha( ref blend_color_lt, prim.color_left_top_.value_.v_, pdi.parent_color_.v_, res.Basic_ParentNodeInfluence_ParentAlphaRate(), res.Basic_ParentNodeInfluence_AlphaParentNodeInfluenceType() );
						EffectSystem.Drawing.policy.BlendParentColor( ref blend_color_rt, prim.color_right_top_.value_.v_, pdi.parent_color_.v_, res.Basic_ParentNodeInfluence_ParentColorRate() );
						EffectSystem.Drawing.policy.BlendParentAlpha( ref blend_color_rt, prim.color_right_top_.value_.v_, pdi.parent_color_.v_, res.Basic_ParentNodeInfluence_ParentAlphaRate(), res.Basic_ParentNodeInfluence_AlphaParentNodeInfluenceType() );
						Set( dst, vertex_offset, stride, blend_color_lt, blend_color_rt );
                    }
                    
                    /// <summary>
                    /// Runs the same parent blending as Push, then passes each finished color
                    /// through Bm2Blend in place. Bm2Blend has to come last, because it works on
                    /// the values the blends leave in the array.
                    /// </summary>
                    public static void PushBm2( float[] dst,  int vertex_offset,  EffectSystem.Primitives.stripe.Primitive prim,  EffectSystem.DrawInfo draw_info,  EffectSystem.Resources.Stripe res,  EffectSystem.PacketDrawInfo pdi,  int stride )
                    {
						EffectSystem.Drawing.policy.BlendParentColor( ref blend_color_lt, prim.color_left_top_.value_.v_, pdi.parent_color_.v_, res.Basic_ParentNodeInfluence_ParentColorRate() );
						EffectSystem.Drawing.policy.BlendParentAlpha( ref blend_color_lt, prim.color_left_top_.value_.v_, pdi.parent_color_.v_, res.Basic_ParentNodeInfluence_ParentAlphaRate(), res.Basic_ParentNodeInfluence_AlphaParentNodeInfluenceType() );
						EffectSystem.Drawing.policy.BlendParentColor( ref blend_color_rt, prim.color_right_top_.value_.v_, pdi.parent_color_.v_, res.Basic_ParentNodeInfluence_ParentColorRate() );
						EffectSystem.Drawing.policy.BlendParentAlpha( ref blend_color_rt, prim.color_right_top_.value_.v_, pdi.parent_color_.v_, res.Basic_ParentNodeInfluence_ParentAlphaRate(), res.Basic_ParentNodeInfluence_AlphaParentNodeInfluenceType() );
						EffectSystem.Drawing.policy.Bm2Blend( ref blend_color_lt );
						EffectSystem.Drawing.policy.Bm2Blend( ref blend_color_rt );
						Set( dst, vertex_offset, stride, blend_color_lt, blend_color_rt );
                    }
                    
                    
                    /// <summary>
                    /// Writes four floats for the left vertex at vertex_offset and four for the
                    /// right vertex one stride later. Example: with offset 3 and stride 9, the left
                    /// color fills dst[3..6] and the right fills dst[12..15], so dst must hold at
                    /// least vertex_offset+stride+4 floats.
                    /// </summary>
                    private static void Set( float[] dst,  int vertex_offset,  int stride,  float[] blend_color_lt,  float[] blend_color_rt )
                    {
						dst[vertex_offset] = blend_color_lt[0];
						dst[vertex_offset+1] = blend_color_lt[1];
						dst[vertex_offset+2] = blend_color_lt[2];
						dst[vertex_offset+3] = blend_color_lt[3];
						dst[vertex_offset+stride] = blend_color_rt[0];
						dst[vertex_offset+stride+1] = blend_color_rt[1];
						dst[vertex_offset+stride+2] = blend_color_rt[2];
						dst[vertex_offset+stride+3] = blend_color_rt[3];
                    }
                }
                
                /// <summary>
                /// Produces the single per-vertex color of a model primitive from color_center_,
                /// with the same parent blending as Color2.
                /// </summary>
                public class Color1
                {
                    /// <summary>
                    /// Signature shared by Push and PushBm2 so a model drawer can select either
                    /// one.
                    /// </summary>
                    public delegate void PushModel(float[] dst,  int vertex_offset,  EffectSystem.Primitives.model.Primitive prim, 
                                                     EffectSystem.DrawInfo draw_info,  EffectSystem.Resources.Model res,  EffectSystem.PacketDrawInfo pdi,  int stride);
                    
                    
                    /// <summary>
                    /// Scratch array reused by every call. It only holds the current primitive's
                    /// color until Set copies it.
                    /// </summary>
                    private static float[] blend_color = new float[4];

                    /// <summary>
                    /// Blends color_center_ with the parent color and then the parent alpha, in
                    /// that order, into blend_color, then writes it at vertex_offset.
                    /// </summary>
                    public static void Push( float[] dst,  int vertex_offset,  EffectSystem.Primitives.model.Primitive prim,  EffectSystem.DrawInfo draw_info,  EffectSystem.Resources.Model res,  EffectSystem.PacketDrawInfo pdi,  int stride )
                    {
						EffectSystem.Drawing.policy.BlendParentColor( ref blend_color, prim.color_center_.value_.v_, pdi.parent_color_.v_, res.Basic_ParentNodeInfluence_ParentColorRate() );
						EffectSystem.Drawing.policy.BlendParentAlpha( ref blend_color, prim.color_center_.value_.v_, pdi.parent_color_.v_, res.Basic_ParentNodeInfluence_ParentAlphaRate(), res.Basic_ParentNodeInfluence_AlphaParentNodeInfluenceType() );
						Set( dst, vertex_offset, stride, blend_color );
                    }
                    
                    /// <summary>
                    /// Same as Push, with Bm2Blend applied after both parent blends and before the
                    /// write.
                    /// </summary>
                    public static void PushBm2( float[] dst,  int vertex_offset,  EffectSystem.Primitives.model.Primitive prim,  EffectSystem.DrawInfo draw_info,  EffectSystem.Resources.Model res,  EffectSystem.PacketDrawInfo pdi,  int stride )
                    {
						EffectSystem.Drawing.policy.BlendParentColor( ref blend_color, prim.color_center_.value_.v_, pdi.parent_color_.v_, res.Basic_ParentNodeInfluence_ParentColorRate() );
						EffectSystem.Drawing.policy.BlendParentAlpha( ref blend_color, prim.color_center_.value_.v_, pdi.parent_color_.v_, res.Basic_ParentNodeInfluence_ParentAlphaRate(), res.Basic_ParentNodeInfluence_AlphaParentNodeInfluenceType() );
						EffectSystem.Drawing.policy.Bm2Blend( ref blend_color );
						Set( dst, vertex_offset, stride, blend_color );
                    }
                    
                    
                    /// <summary>
                    /// Writes the four color floats of one vertex at vertex_offset. No second
                    /// vertex is touched.
                    /// </summary>
                    private static void Set( float[] dst,  int vertex_offset,  int stride,  float[] blend_color )
                    {
						dst[vertex_offset] = blend_color[0];
						dst[vertex_offset+1] = blend_color[1];
						dst[vertex_offset+2] = blend_color[2];
						dst[vertex_offset+3] = blend_color[3];
                    }
                }
                
                /// <summary>
                /// Produces the two edge positions of a stripe point. Each is the center minus or
                /// plus a half-width vector, and the variants differ only in how that vector is
                /// chosen.
                /// </summary>
                public class Position2
                {
                    /// <summary>
                    /// Signature shared by every Position2 Push and PushBm2, so Stripe can store
                    /// any of them in pos_funcPush.
                    /// </summary>
                    public delegate void PushStripe(float[] dst,  int vertex_offset,  EffectSystem.Primitives.stripe.Primitive prim, 
                                           EffectSystem.DrawInfo draw_info,  EffectSystem.Resources.Stripe res,  EffectSystem.PacketDrawInfo pdi,  int stride);
                    
                    /// <summary>
                    /// Half-width vector written by each variant just before Set. It is shared
                    /// static scratch.
                    /// </summary>
                    private static MathUtil.vector3d axis = new MathUtil.vector3d();
                    /// <summary>
                    /// Stripe center from MakeCenterPosition, shared by all variants.
                    /// </summary>
                    private static MathUtil.vector3d tempPosition = new MathUtil.vector3d();
                    /// <summary>
                    /// Working matrix for the Polygon and Facing variants, rebuilt from scratch on
                    /// each call.
                    /// </summary>
                    private static MathUtil.matrix44 tempMatrix = new MathUtil.matrix44();

                    /// <summary>
                    /// Writes only XYZ: origin minus offset for the first vertex and origin plus
                    /// offset for the one a stride later. Example: origin (0,5,0) and offset
                    /// (1,0,0) give (-1,5,0) at vertex_offset and (1,5,0) at vertex_offset+stride.
                    /// </summary>
                    private static void Set( float[] dst,  int vertex_offset,  MathUtil.vector3d origin,  MathUtil.vector3d offset,  int stride )
                    {
						dst[vertex_offset]   = origin.X - offset.X;
						dst[vertex_offset+1] = origin.Y - offset.Y;
						dst[vertex_offset+2] = origin.Z - offset.Z;
						dst[vertex_offset+stride]   = origin.X + offset.X;
						dst[vertex_offset+stride+1] = origin.Y + offset.Y;
						dst[vertex_offset+stride+2] = origin.Z + offset.Z; 
                    }
                    
                    /// <summary>
                    /// Spreads the stripe along the view's horizontal axis, so its width stays
                    /// across the screen however the camera turns.
                    /// </summary>
                    public class Billboard
                    {
                        public static void Push( float[] dst,  int vertex_offset,  EffectSystem.Primitives.stripe.Primitive prim, 
                                                        EffectSystem.DrawInfo draw_info,  EffectSystem.Resources.Stripe res,  EffectSystem.PacketDrawInfo pdi,  int stride )
                        {
							// The x row of the inverse view matrix is the view's x axis expressed
							// in world space.
							draw_info.InverseViewMatrix().get_row( ref EffectSystem.Drawing.policy.Position2.axis, MathUtil.matrix44.row.x ); 
							// Scales that axis by the primitive's X scale times the parent's X
							// scale. Example: for a unit axis, scale 2 and parent 0.5 give an
							// offset of length 1, so the two vertices end up 2 units apart.
							EffectSystem.Drawing.policy.Position2.axis.mul( EffectSystem.Drawing.policy.Position2.axis, prim.scale_.value_.X * prim.GetParentScale().X );
							EffectSystem.Drawing.policy.MakeCenterPosition( ref EffectSystem.Drawing.policy.Position2.tempPosition, prim.translate_, prim.field_info_, prim.GetParentMatrix() );
							EffectSystem.Drawing.policy.Position2.Set( dst, vertex_offset, EffectSystem.Drawing.policy.Position2.tempPosition, EffectSystem.Drawing.policy.Position2.axis, stride );
                        }
                        
                        /// <summary>
                        /// Has no rotation order or color blend to vary, so it simply calls Push.
                        /// </summary>
                        public static void PushBm2( float[] dst,  int vertex_offset,  EffectSystem.Primitives.stripe.Primitive prim, 
                                                        EffectSystem.DrawInfo draw_info,  EffectSystem.Resources.Stripe res,  EffectSystem.PacketDrawInfo pdi,  int stride )
                        {
                            EffectSystem.Drawing.policy.Position2.Billboard.Push( dst, vertex_offset, prim, draw_info, res, pdi, stride );
                        }
                    }
                    
                    /// <summary>
                    /// Spreads the stripe along the local X axis of the primitive's own scaled and
                    /// rotated frame, carried through the parent's 3x3.
                    /// </summary>
                    public class Polygon
                    {
                        public static void Push( float[] dst,  int vertex_offset,  EffectSystem.Primitives.stripe.Primitive prim, 
                                                        EffectSystem.DrawInfo draw_info,  EffectSystem.Resources.Stripe res,  EffectSystem.PacketDrawInfo pdi,  int stride )
                        {
							// Starts from scale, multiplies in rotation (X, Y, Z order), then the
							// parent matrix's 3x3 part. The first row of the result is the
							// transformed local X axis.
							EffectSystem.Drawing.policy.Position2.tempMatrix.set_scale( prim.scale_.value_ );
							EffectSystem.Drawing.policy.Position2.tempMatrix.mul_rot_xyz( prim.rotate_.value_ );
							EffectSystem.Drawing.policy.Position2.tempMatrix.mul33( prim.GetParentMatrix() );
							EffectSystem.Drawing.policy.MakeCenterPosition( ref EffectSystem.Drawing.policy.Position2.tempPosition, prim.translate_, prim.field_info_, prim.GetParentMatrix() );
							// The half-width is the first row scaled by Deformation_Vertex_Value.
							// Example: with identity scale, rotation and parent and a value of
							// 0.5, axis is (0.5,0,0), and the vertices fall at center ±0.5 on X.
							EffectSystem.Drawing.policy.Position2.axis.X = res.Deformation_Vertex_Value() * EffectSystem.Drawing.policy.Position2.tempMatrix.M00; 
							EffectSystem.Drawing.policy.Position2.axis.Y = res.Deformation_Vertex_Value() * EffectSystem.Drawing.policy.Position2.tempMatrix.M01; 
							EffectSystem.Drawing.policy.Position2.axis.Z = res.Deformation_Vertex_Value() * EffectSystem.Drawing.policy.Position2.tempMatrix.M02; 
							EffectSystem.Drawing.policy.Position2.Set( dst, vertex_offset, EffectSystem.Drawing.policy.Position2.tempPosition, EffectSystem.Drawing.policy.Position2.axis, stride ); 
                        }
                        
                        /// <summary>
                        /// Identical to Push except for the Z-X-Y rotation order from mul_rot_zxy.
                        /// </summary>
                        public static void PushBm2( float[] dst,  int vertex_offset,  EffectSystem.Primitives.stripe.Primitive prim, 
                                                        EffectSystem.DrawInfo draw_info,  EffectSystem.Resources.Stripe res,  EffectSystem.PacketDrawInfo pdi,  int stride )
                        {
							EffectSystem.Drawing.policy.Position2.tempMatrix.set_scale( prim.scale_.value_ );
							EffectSystem.Drawing.policy.Position2.tempMatrix.mul_rot_zxy( prim.rotate_.value_ );
							EffectSystem.Drawing.policy.Position2.tempMatrix.mul33( prim.GetParentMatrix() );
							EffectSystem.Drawing.policy.MakeCenterPosition( ref EffectSystem.Drawing.policy.Position2.tempPosition, prim.translate_, prim.field_info_, prim.GetParentMatrix() );
							EffectSystem.Drawing.policy.Position2.axis.X = res.Deformation_Vertex_Value() * EffectSystem.Drawing.policy.Position2.tempMatrix.M00; 
							EffectSystem.Drawing.policy.Position2.axis.Y = res.Deformation_Vertex_Value() * EffectSystem.Drawing.policy.Position2.tempMatrix.M01; 
							EffectSystem.Drawing.policy.Position2.axis.Z = res.Deformation_Vertex_Value() * EffectSystem.Drawing.policy.Position2.tempMatrix.M02; 
							EffectSystem.Drawing.policy.Position2.Set( dst, vertex_offset, EffectSystem.Drawing.policy.Position2.tempPosition, EffectSystem.Drawing.policy.Position2.axis, stride ); 
                        }
                    }
                    
                    /// <summary>
                    /// Spreads the stripe across the view from pdi.facing_position_ toward the
                    /// stripe center instead of across the camera view.
                    /// </summary>
                    public class Facing
                    {
                        public static void Push( float[] dst,  int vertex_offset,  EffectSystem.Primitives.stripe.Primitive prim, 
                                                        EffectSystem.DrawInfo draw_info,  EffectSystem.Resources.Stripe res,  EffectSystem.PacketDrawInfo pdi,  int stride )
                        {
							EffectSystem.Drawing.policy.MakeCenterPosition( ref EffectSystem.Drawing.policy.Position2.tempPosition, prim.translate_, prim.field_info_, prim.GetParentMatrix() );
							// The look-at runs from the facing point toward the center, with Y as
							// up, so it is recomputed for each stripe point.
							EffectSystem.Drawing.policy.Position2.tempMatrix.lookat_r( pdi.facing_position_, EffectSystem.Drawing.policy.Position2.tempPosition, MathUtil.vector3d.UnitY );
							// Inverting gives the facing frame's axes in world space, in the same
							// way the inverse view does for Billboard.
							EffectSystem.Drawing.policy.Position2.tempMatrix.inverse(); 
							// Zeroes the translation so that only the orientation remains in the
							// matrix.
							EffectSystem.Drawing.policy.Position2.tempMatrix.set_translate(0f, 0f, 0f);
							// get_row writes the x row into axis and returns it, and mul then
							// rescales axis in place by the primitive's X scale times the parent's
							// X scale, as in Billboard.
							EffectSystem.Drawing.policy.Position2.axis.mul( EffectSystem.Drawing.policy.Position2.tempMatrix.get_row(ref EffectSystem.Drawing.policy.Position2.axis, MathUtil.matrix44.row.x), prim.scale_.value_.X * prim.GetParentScale().X); 
							EffectSystem.Drawing.policy.Position2.Set( dst, vertex_offset, EffectSystem.Drawing.policy.Position2.tempPosition, EffectSystem.Drawing.policy.Position2.axis, stride ); 
                        }
                        
                        /// <summary>
                        /// Has no Bm2-specific step, so it calls Push.
                        /// </summary>
                        public static void PushBm2( float[] dst,  int vertex_offset,  EffectSystem.Primitives.stripe.Primitive prim, 
                                                        EffectSystem.DrawInfo draw_info,  EffectSystem.Resources.Stripe res,  EffectSystem.PacketDrawInfo pdi,  int stride )
                        {
                            EffectSystem.Drawing.policy.Position2.Facing.Push( dst, vertex_offset, prim, draw_info, res, pdi, stride );
                        }
                    }
                }
                
                /// <summary>
                /// Holds only static methods and delegate types. It wraps the four-vertex Texture4
                /// writers and copies two of their texture coordinates into a fifth and sixth
                /// vertex.
                /// </summary>
                public struct Texture6
                {
                    /// <summary>
                    /// Signature for particle writers. The PushX1/PushX2 overloads taking a
                    /// particle primitive and resource match it.
                    /// </summary>
                    public delegate void PushParticle(float[] dst,  int vertex_offset,  EffectSystem.Primitives.particle.Primitive prim, 
                                                         EffectSystem.DrawInfo draw_info,  EffectSystem.Resources.Particle res,  EffectSystem.PacketDrawInfo pdi,  int stride);
                    
                    /// <summary>
                    /// Layer 1 of a quad primitive reads texture_[0]; the ...2 methods read
                    /// texture_[1]. Each Nothing, Crop, Pattern, Scroll and Transform mode is
                    /// overloaded for quad and particle primitives.
                    /// </summary>
                    public static void PushNothing1( float[] dst,  int vertex_offset,  EffectSystem.Primitives.QuadPrimitives.Primitive prim,  EffectSystem.DrawInfo draw_info,  EffectSystem.Resources.Quad res,  EffectSystem.PacketDrawInfo pdi,  int stride )
                    {
						PushNothing( dst, vertex_offset, prim.texture_[0], draw_info, pdi, stride ); 
                    }

                    /// <summary>
                    /// Layer 2 variant, reading texture_[1].
                    /// </summary>
                    public static void PushNothing2( float[] dst,  int vertex_offset,  EffectSystem.Primitives.QuadPrimitives.Primitive prim,  EffectSystem.DrawInfo draw_info,  EffectSystem.Resources.Quad res,  EffectSystem.PacketDrawInfo pdi,  int stride )
                    {
						PushNothing( dst, vertex_offset, prim.texture_[1], draw_info, pdi, stride ); 
                    }

                    /// <summary>
                    /// Particle overload of layer 1, with the same flow as the quad version.
                    /// </summary>
                    public static void PushNothing1( float[] dst,  int vertex_offset,  EffectSystem.Primitives.particle.Primitive prim,  EffectSystem.DrawInfo draw_info,  EffectSystem.Resources.Particle res,  EffectSystem.PacketDrawInfo pdi,  int stride )
                    {
						PushNothing( dst, vertex_offset, prim.texture_[0], draw_info, pdi, stride ); 
                    }

                    /// <summary>
                    /// Particle overload of layer 2.
                    /// </summary>
                    public static void PushNothing2( float[] dst,  int vertex_offset,  EffectSystem.Primitives.particle.Primitive prim,  EffectSystem.DrawInfo draw_info,  EffectSystem.Resources.Particle res,  EffectSystem.PacketDrawInfo pdi,  int stride )
                    {
						PushNothing( dst, vertex_offset, prim.texture_[1], draw_info, pdi, stride ); 
                    }

                    
                    /// <summary>
                    /// Texture4 fills the four corner coordinates first. Set must follow, because
                    /// it copies from those freshly written values.
                    /// </summary>
                    private static void PushNothing( float[] dst,  int vertex_offset,  EffectSystem.Primitives.TextureParam param,  EffectSystem.DrawInfo draw_info,  EffectSystem.PacketDrawInfo pdi,  int stride )
                    {
						EffectSystem.Drawing.policy.Texture4.PushNothing( dst, vertex_offset, param, draw_info, pdi, stride ); 
						Set( dst, vertex_offset, stride );
                    }
                    
                    /// <summary>
                    /// Layer 1 crop, driven by the resource's Layer1 crop animation type together
                    /// with texture_[0].
                    /// </summary>
                    public static void PushCrop1( float[] dst,  int vertex_offset,  EffectSystem.Primitives.QuadPrimitives.Primitive prim,  EffectSystem.DrawInfo draw_info,  EffectSystem.Resources.Quad res,  EffectSystem.PacketDrawInfo pdi,  int stride )
                    {
						PushCrop( dst, vertex_offset, prim.texture_[0], draw_info, pdi, stride, res.Texture_Layer1_TextureCropAnimationType() ); 
                    }

                    /// <summary>
                    /// Layer 2 crop, pairing texture_[1] with the Layer2 crop animation type.
                    /// Mixing layers here would animate one texture with the other's settings.
                    /// </summary>
                    public static void PushCrop2( float[] dst,  int vertex_offset,  EffectSystem.Primitives.QuadPrimitives.Primitive prim,  EffectSystem.DrawInfo draw_info,  EffectSystem.Resources.Quad res,  EffectSystem.PacketDrawInfo pdi,  int stride )
                    {
						PushCrop( dst, vertex_offset, prim.texture_[1], draw_info, pdi, stride, res.Texture_Layer2_TextureCropAnimationType() ); 
                    }

                    /// <summary>
                    /// Particle overload of the layer 1 crop.
                    /// </summary>
                    public static void PushCrop1( float[] dst,  int vertex_offset,  EffectSystem.Primitives.particle.Primitive prim,  EffectSystem.DrawInfo draw_info,  EffectSystem.Resources.Particle res,  EffectSystem.PacketDrawInfo pdi,  int stride )
                    {
						PushCrop( dst, vertex_offset, prim.texture_[0], draw_info, pdi, stride, res.Texture_Layer1_TextureCropAnimationType() ); 
                    }

                    /// <summary>
                    /// Particle overload of the layer 2 crop.
                    /// </summary>
                    public static void PushCrop2( float[] dst,  int vertex_offset,  EffectSystem.Primitives.particle.Primitive prim,  EffectSystem.DrawInfo draw_info,  EffectSystem.Resources.Particle res,  EffectSystem.PacketDrawInfo pdi,  int stride )
                    {
						PushCrop( dst, vertex_offset, prim.texture_[1], draw_info, pdi, stride, res.Texture_Layer2_TextureCropAnimationType() ); 
                    }

                    
                    /// <summary>
                    /// Delegates the crop to Texture4 with the chosen animation type, then extends
                    /// the result to six vertices.
                    /// </summary>
                    private static void PushCrop( float[] dst,  int vertex_offset,  EffectSystem.Primitives.TextureParam param,  EffectSystem.DrawInfo draw_info,  EffectSystem.PacketDrawInfo pdi,  int stride,  EffectSystem.TextureCropAnimationTypeConst type )
                    {
						EffectSystem.Drawing.policy.Texture4.PushCrop( dst, vertex_offset, param, draw_info, pdi, stride, type ); 
						Set( dst, vertex_offset, stride );
                    }                  
                    
                    /// <summary>
                    /// Layer 1 pattern, passing the resource's Layer1 pattern texture.
                    /// </summary>
                    public static void PushPattern1( float[] dst,  int vertex_offset,  EffectSystem.Primitives.QuadPrimitives.Primitive prim,  EffectSystem.DrawInfo draw_info,  EffectSystem.Resources.Quad res,  EffectSystem.PacketDrawInfo pdi,  int stride )
                    {
						PushPattern( dst, vertex_offset, prim.texture_[0], draw_info, pdi, stride, res.Texture_Layer1_Pattern() ); 
                    }

                    /// <summary>
                    /// Layer 2 pattern, passing texture_[1] and the Layer2 pattern.
                    /// </summary>
                    public static void PushPattern2( float[] dst,  int vertex_offset,  EffectSystem.Primitives.QuadPrimitives.Primitive prim,  EffectSystem.DrawInfo draw_info,  EffectSystem.Resources.Quad res,  EffectSystem.PacketDrawInfo pdi,  int stride )
                    {
						PushPattern( dst, vertex_offset, prim.texture_[1], draw_info, pdi, stride, res.Texture_Layer2_Pattern() ); 
                    }

                    /// <summary>
                    /// Particle overload of the layer 1 pattern.
                    /// </summary>
                    public static void PushPattern1( float[] dst,  int vertex_offset,  EffectSystem.Primitives.particle.Primitive prim,  EffectSystem.DrawInfo draw_info,  EffectSystem.Resources.Particle res,  EffectSystem.PacketDrawInfo pdi,  int stride )
                    {
						PushPattern( dst, vertex_offset, prim.texture_[0], draw_info, pdi, stride, res.Texture_Layer1_Pattern() ); 
                    }

                    /// <summary>
                    /// Particle overload of the layer 2 pattern.
                    /// </summary>
                    public static void PushPattern2( float[] dst,  int vertex_offset,  EffectSystem.Primitives.particle.Primitive prim,  EffectSystem.DrawInfo draw_info,  EffectSystem.Resources.Particle res,  EffectSystem.PacketDrawInfo pdi,  int stride )
                    {
						PushPattern( dst, vertex_offset, prim.texture_[1], draw_info, pdi, stride, res.Texture_Layer2_Pattern() ); 
                    }

                    
                    /// <summary>
                    /// Texture4.PushPattern writes the four corners from the pattern texture, and
                    /// Set then copies vertices 0 and 2 onward.
                    /// </summary>
                    private static void PushPattern( float[] dst,  int vertex_offset,  EffectSystem.Primitives.TextureParam param,  EffectSystem.DrawInfo draw_info,  EffectSystem.PacketDrawInfo pdi,  int stride,  EffectSystem.embedded.Texture pattern  )
                    {
						EffectSystem.Drawing.policy.Texture4.PushPattern( dst, vertex_offset, param, draw_info, pdi, stride, pattern ); 
						Set( dst, vertex_offset, stride );
                    }                  
                    
                    /// <summary>
                    /// Scroll needs both the layer's pattern and its crop animation type. Both come
                    /// from the same layer as the texture parameter.
                    /// </summary>
                    public static void PushScroll1( float[] dst,  int vertex_offset,  EffectSystem.Primitives.QuadPrimitives.Primitive prim,  EffectSystem.DrawInfo draw_info,  EffectSystem.Resources.Quad res,  EffectSystem.PacketDrawInfo pdi,  int stride )
                    {
						PushScroll( dst, vertex_offset, prim.texture_[0], draw_info, pdi, stride, res.Texture_Layer1_Pattern(), res.Texture_Layer1_TextureCropAnimationType() ); 
                    }

                    /// <summary>
                    /// Layer 2 scroll, taking the pattern and crop type from the Layer2 settings.
                    /// </summary>
                    public static void PushScroll2( float[] dst,  int vertex_offset,  EffectSystem.Primitives.QuadPrimitives.Primitive prim,  EffectSystem.DrawInfo draw_info,  EffectSystem.Resources.Quad res,  EffectSystem.PacketDrawInfo pdi,  int stride )
                    {
						PushScroll( dst, vertex_offset, prim.texture_[1], draw_info, pdi, stride, res.Texture_Layer2_Pattern(), res.Texture_Layer2_TextureCropAnimationType() ); 
                    }

                    /// <summary>
                    /// Particle overload of the layer 1 scroll.
                    /// </summary>
                    public static void PushScroll1( float[] dst,  int vertex_offset,  EffectSystem.Primitives.particle.Primitive prim,  EffectSystem.DrawInfo draw_info,  EffectSystem.Resources.Particle res,  EffectSystem.PacketDrawInfo pdi,  int stride )
                    {
						PushScroll( dst, vertex_offset, prim.texture_[0], draw_info, pdi, stride, res.Texture_Layer1_Pattern(), res.Texture_Layer1_TextureCropAnimationType() ); 
                    }

                    /// <summary>
                    /// Particle overload of the layer 2 scroll.
                    /// </summary>
                    public static void PushScroll2( float[] dst,  int vertex_offset,  EffectSystem.Primitives.particle.Primitive prim,  EffectSystem.DrawInfo draw_info,  EffectSystem.Resources.Particle res,  EffectSystem.PacketDrawInfo pdi,  int stride )
                    {
						PushScroll( dst, vertex_offset, prim.texture_[1], draw_info, pdi, stride, res.Texture_Layer2_Pattern(), res.Texture_Layer2_TextureCropAnimationType() ); 
                    }

                    
                    /// <summary>
                    /// Forwards all scroll inputs to Texture4.PushScroll, then widens to six
                    /// vertices.
                    /// </summary>
                    private static void PushScroll( float[] dst,  int vertex_offset,  EffectSystem.Primitives.TextureParam param,  EffectSystem.DrawInfo draw_info,  EffectSystem.PacketDrawInfo pdi,  int stride,  EffectSystem.embedded.Texture pattern,  EffectSystem.TextureCropAnimationTypeConst type )
                    {
						EffectSystem.Drawing.policy.Texture4.PushScroll( dst, vertex_offset, param, draw_info, pdi, stride, pattern, type ); 
						Set( dst, vertex_offset, stride ); 
                    }                  
                    
                    /// <summary>
                    /// Layer 1 transform, which needs no resource setting beyond the texture
                    /// parameter itself.
                    /// </summary>
                    public static void PushTransform1( float[] dst,  int vertex_offset,  EffectSystem.Primitives.QuadPrimitives.Primitive prim,  EffectSystem.DrawInfo draw_info,  EffectSystem.Resources.Quad res,  EffectSystem.PacketDrawInfo pdi,  int stride )
                    {
						PushTransform( dst, vertex_offset, prim.texture_[0], draw_info, pdi, stride ); 
                    }

                    /// <summary>
                    /// Layer 2 transform from texture_[1].
                    /// </summary>
                    public static void PushTransform2( float[] dst,  int vertex_offset,  EffectSystem.Primitives.QuadPrimitives.Primitive prim,  EffectSystem.DrawInfo draw_info,  EffectSystem.Resources.Quad res,  EffectSystem.PacketDrawInfo pdi,  int stride )
                    {
						PushTransform( dst, vertex_offset, prim.texture_[1], draw_info, pdi, stride ); 
                    }

                    /// <summary>
                    /// Particle overload of the layer 1 transform.
                    /// </summary>
                    public static void PushTransform1( float[] dst,  int vertex_offset,  EffectSystem.Primitives.particle.Primitive prim,  EffectSystem.DrawInfo draw_info,  EffectSystem.Resources.Particle res,  EffectSystem.PacketDrawInfo pdi,  int stride )
                    {
						PushTransform( dst, vertex_offset, prim.texture_[0], draw_info, pdi, stride ); 
                    }

                    /// <summary>
                    /// Particle overload of the layer 2 transform.
                    /// </summary>
                    public static void PushTransform2( float[] dst,  int vertex_offset,  EffectSystem.Primitives.particle.Primitive prim,  EffectSystem.DrawInfo draw_info,  EffectSystem.Resources.Particle res,  EffectSystem.PacketDrawInfo pdi,  int stride )
                    {
						PushTransform( dst, vertex_offset, prim.texture_[1], draw_info, pdi, stride ); 
                    }

                    
                    /// <summary>
                    /// Texture4.PushTransform fills the four corners, and Set duplicates two of
                    /// them.
                    /// </summary>
                    private static void PushTransform( float[] dst,  int vertex_offset,  EffectSystem.Primitives.TextureParam param,  EffectSystem.DrawInfo draw_info,  EffectSystem.PacketDrawInfo pdi,  int stride )
                    {
						EffectSystem.Drawing.policy.Texture4.PushTransform( dst, vertex_offset, param, draw_info, pdi, stride ); 
						Set( dst, vertex_offset, stride ); 
                    }
                    
                    /// <summary>
                    /// Signature matched by the quad overloads of the PushX1/PushX2 methods.
                    /// </summary>
                    public delegate void PushQuad(float[] dst,  int vertex_offset,  EffectSystem.Primitives.QuadPrimitives.Primitive prim, 
                                                     EffectSystem.DrawInfo draw_info,  EffectSystem.Resources.Quad res,  EffectSystem.PacketDrawInfo pdi,  int stride);
                    

                    /// <summary>
                    /// Simple particles have no layer selection, so the whole primitive goes to
                    /// Texture4.Push before the six-vertex copy.
                    /// </summary>
                    public static void Push( float[] dst,  int vertex_offset,  EffectSystem.Primitives.simpleparticle.Primitive prim, 
                                                   EffectSystem.DrawInfo draw_info,  EffectSystem.Resources.SimpleParticle res,  EffectSystem.PacketDrawInfo pdi,  int stride )
                    {
						EffectSystem.Drawing.policy.Texture4.Push( dst, vertex_offset, prim, draw_info, pdi, stride ); 
						Set( dst, vertex_offset, stride ); 
                    }
                    
                    /// <summary>
                    /// Signature matched by the simple-particle Push.
                    /// </summary>
                    public delegate void PushSimpleParticle(float[] dst,  int vertex_offset,  EffectSystem.Primitives.simpleparticle.Primitive prim, 
                                                               EffectSystem.DrawInfo draw_info,  EffectSystem.Resources.SimpleParticle res,  EffectSystem.PacketDrawInfo pdi,  int stride);
                    
                    
                    /// <summary>
                    /// Copies the two floats at vertex_offset from vertex 0 into vertex 4, and from
                    /// vertex 2 into vertex 5. Example: with offset 3 and stride 9, dst[39..40]
                    /// takes dst[3..4] and dst[48..49] takes dst[21..22].
                    /// </summary>
                    private static void Set( float[] dst,  int vertex_offset,  int stride )
                    {
						dst[vertex_offset+stride*4] = dst[vertex_offset]; 
						dst[vertex_offset+stride*4+1] = dst[vertex_offset+1]; 
						dst[vertex_offset+stride*5] = dst[vertex_offset+stride*2]; 
						dst[vertex_offset+stride*5+1] = dst[vertex_offset+stride*2+1]; 
					}
                }
            }
            
            public partial class Stripe : Interface
            {
                /// <summary>
                /// Matches the two vertices that the Position2 and Color2 writers produce for each
                /// stripe primitive.
                /// </summary>
                private const int VertexPerPrimitiveCount = 2;
                
                
                /// <summary>
                /// Stripe resource whose settings the blends and texture writers read.
                /// </summary>
                private EffectSystem.Resources.Stripe res_;
                /// <summary>
                /// One texture animation type per texture layer, matching the two slots in
                /// tex_funcPush.
                /// </summary>
                private EffectSystem.TextureAnimationTypeConst[] tex_type = new EffectSystem.TextureAnimationTypeConst[2];
                
                /// <summary>
                /// One texture writer per layer. Both slots start null and must be assigned before
                /// they are invoked, or the call throws a NullReferenceException.
                /// </summary>
                private EffectSystem.Drawing.policy.Texture2.TexturePush[] tex_funcPush = new EffectSystem.Drawing.policy.Texture2.TexturePush[2] {null,null};

                /// <summary>
                /// Position writer for the stripe, taking one of the Position2 Push or PushBm2
                /// methods. It is null until chosen.
                /// </summary>
                private EffectSystem.Drawing.policy.Position2.PushStripe pos_funcPush = null;
                /// <summary>
                /// Color writer, taking Color2.Push or PushBm2. It is null until chosen.
                /// </summary>
                private EffectSystem.Drawing.policy.Color2.PushStripe col_funcPush = null;	
                
                /// <summary>
                /// Vertex bookkeeping counters that all start at zero.
                /// </summary>
                private int vertex_element_size_ = 0;
                private int vertex_element_count_ = 0;
                private int vertex_first_ = 0;
                
                /// <summary>
                /// XNA dynamic vertex buffers, null until created.
                /// </summary>
                private DynamicVertexBuffer[] vertex_buffer_ = null;

                
                /// <summary>
                /// Starting vertex position kept alongside the buffers, initially zero.
                /// </summary>
                private int start_vertex_pointer_ = 0;
            }
        }
    }
}
