/*
 * Stores the keyframe data of a single float, and provides static per-policy routines that set up,
 * advance and prepare particle primitives and force fields. KeyframeFloat keeps one value and, for
 * each element, a keyframe type and a left and right slope; the two slopes stay linked unless the
 * type is a broken spline. Each Implementations class exposes static Initialize, Update and
 * Prepare hooks. These read a binary effect resource and write into a field or primitive
 * parameter, with Initialize running first, Update advancing by life rate or frame count, and
 * Prepare running before drawing. Collision_Cube does the most work: its Prepare puts the particle
 * and box into one space, casts a ray from the previous position and, on a hit, offsets the
 * position and reflects the speed. Several classes hold static scratch vectors, so every call
 * overwrites values shared by all fields of that class.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;


namespace Fenvarex
{
   public partial class EffectSystem
   {
      /*******************************/
      /* fieldinner.hpp             */
      /*******************************/
      public class KeyframeFloat
      {
	      /// <summary>
	      /// The single keyframed value, read by Value() and written by SetValue(); it is
	      /// independent of the per-element slope data.
	      /// </summary>
	      private float value_;
          /// <summary>
          /// One info entry per element, sized by Count.ValueElementCount, so for a float only
          /// index 0 exists.
          /// </summary>
          private KeyframeElementInfo[] element_info_ = new KeyframeElementInfo[(int)Count.ValueElementCount];

          /// <summary>
          /// Element count used both to size element_info_ and as the upper bound in every index
          /// assert below.
          /// </summary>
          public enum Count
          {
             ValueElementCount = 1
          };

	      public KeyframeTypeConst KeyframeType( int element_no )
	      {
		      // Valid indices run from 0 to ValueElementCount - 1, which is only 0 here; every
		      // indexed accessor repeats this check.
		      MathUtil.ML_ASSERT( element_no >= 0 && element_no < (int)Count.ValueElementCount );
		      return element_info_[element_no].keyframe_type_;
	      }

	      public float SlopeL( int element_no )
	      {
		      MathUtil.ML_ASSERT( element_no >= 0 && element_no < (int)Count.ValueElementCount );
		      return element_info_[element_no].slope_l_;
	      }

	      public float SlopeR( int element_no )
	      {
		      MathUtil.ML_ASSERT( element_no >= 0 && element_no < (int)Count.ValueElementCount );
		      return element_info_[element_no].slope_r_;
	      }
	      /// <summary>
	      /// Returns the internal array itself, not a copy, so writes made through it skip the
	      /// slope linking done by SetSlopeL and SetSlopeR.
	      /// </summary>
	      public KeyframeElementInfo[] ElementInfoArray()
	      {
		      return element_info_;
	      }

	      public float Value()
	      {
		      return value_;
	      }

	      /// <summary>
	      /// Only BreakSpline counts as broken; this is the one type that lets the left and right
	      /// slopes differ.
	      /// </summary>
	      public bool IsBreakSlope( int element_no )
	      {
		      MathUtil.ML_ASSERT( element_no >= 0 && element_no < (int)Count.ValueElementCount );
		      
		      return element_info_[element_no].keyframe_type_ == KeyframeTypeConst.KeyframeTypeConst_BreakSpline;
	      }
	      /// <summary>
	      /// Both Spline and BreakSpline count as splines, so a broken spline is still interpolated
	      /// as a spline; any other type gives false.
	      /// </summary>
	      public bool IsSpline( int element_no )
	      {
		      MathUtil.ML_ASSERT( element_no >= 0 && element_no < (int)Count.ValueElementCount );
		      
		      return element_info_[element_no].keyframe_type_ == KeyframeTypeConst.KeyframeTypeConst_Spline
			      || element_info_[element_no].keyframe_type_ == KeyframeTypeConst.KeyframeTypeConst_BreakSpline;
	      }

	      /// <summary>
	      /// Changes only the type and leaves both slopes alone, so switching from BreakSpline to
	      /// Spline keeps any unequal slopes until the next slope setter runs.
	      /// </summary>
	      public void SetKeyframeType( int element_no, KeyframeTypeConst t )
	      {
		      MathUtil.ML_ASSERT( element_no >= 0 && element_no < (int)Count.ValueElementCount );

		      element_info_[element_no].keyframe_type_ = t;
	      }

	      /// <summary>
	      /// Unless the slope is broken, the right slope is also overwritten: with type Spline,
	      /// SetSlopeL(0, 0.5f) leaves both slopes at 0.5, while with BreakSpline slope_r_ stays as
	      /// it was. Set the type before the slopes for the linking to follow it.
	      /// </summary>
	      public void SetSlopeL( int element_no, float s )
	      {
		      MathUtil.ML_ASSERT( element_no >= 0 && element_no < (int)Count.ValueElementCount );
		      
		      element_info_[element_no].slope_l_ = s;
		      if( !IsBreakSlope( element_no ) ){
			      element_info_[element_no].slope_r_ = s;
		      }
	      }
	      /// <summary>
	      /// Mirror of SetSlopeL: sets the right slope and copies it to the left one unless the
	      /// keyframe is a broken spline.
	      /// </summary>
	      public void SetSlopeR( int element_no, float s )
	      {
		      MathUtil.ML_ASSERT( element_no >= 0 && element_no < (int)Count.ValueElementCount );
		      
		      element_info_[element_no].slope_r_ = s;
		      if( !IsBreakSlope( element_no ) ){
			      element_info_[element_no].slope_l_ = s;
		      }
	      }
	      public void SetValue( float v )
	      {
		      value_ = v;
	      }
      };

      /*******************************/
      /* policy.cpp                  */
      /*******************************/
      public partial class policy
      {
         public policy() { }

         public partial class Implementations
         {
            public Implementations() { }

            /*******************************/
            /* impl/prim/TransformVertex.cpp  */
            /*******************************/
            public class Transform_Vertex
            {
               /// <summary>
               /// Randomizes each of the four corner vectors around its base using its own range,
               /// all with one shared generator called in the order left-top, right-top,
               /// left-bottom, right-bottom.
               /// </summary>
               public static void Initialize(ref Primitives.TransformParam param, MathUtil.random random, MathUtil.vector3d lt, MathUtil.vector3d lt_range, MathUtil.vector3d rt, MathUtil.vector3d rt_range, MathUtil.vector3d lb, MathUtil.vector3d lb_range, MathUtil.vector3d rb, MathUtil.vector3d rb_range)
               {
                  param.left_top_.random_range(random,	lt,lt_range);
                  param.right_top_.random_range(random,rt,rt_range);
                  param.left_bottom_.random_range( random,lb,lb_range);
                  param.right_bottom_.random_range(random,rb,rb_range);
               }

               /// <summary>
               /// Update and Prepare are empty, so the corners keep the values chosen in Initialize
               /// for the whole life of the primitive.
               /// </summary>
               public static void Update(ref Primitives.TransformParam param,UpdateInfo update_info)
               {
               }

               public static void Prepare( ref Primitives.TransformParam param )
               {
               }

               public Transform_Vertex() {}
            }

            /*******************************/
            /* impl/field/collision/Collision_Cube.cpp  */
            /*******************************/
            public class Collision_Cube
            {
               /// <summary>
               /// Static scratch vectors used by Prepare and IntersectRayCube. Every collision
               /// field shares them, and each call overwrites them, so their values mean nothing
               /// between calls.
               /// </summary>
               private static MathUtil.vector3d position = new MathUtil.vector3d();
               private static MathUtil.vector3d field_pos = new MathUtil.vector3d();
               private static MathUtil.vector3d box_min = new MathUtil.vector3d();
               private static MathUtil.vector3d box_max = new MathUtil.vector3d();
               private static MathUtil.vector3d intersect = new MathUtil.vector3d();
               private static MathUtil.vector3d pos_diff = new MathUtil.vector3d();
               private static MathUtil.vector3d plane = new MathUtil.vector3d();
               private static MathUtil.vector3d reflect_normal = new MathUtil.vector3d();
               private static MathUtil.vector3d diff = new MathUtil.vector3d();
               /// <summary>
               /// d holds the ray vector lengthened by the bounding size; dn holds its unit
               /// direction, later scaled to the entry distance.
               /// </summary>
               private static MathUtil.vector3d d = new MathUtil.vector3d(),dn = new MathUtil.vector3d();
               private static MathUtil.vector3d dir = new MathUtil.vector3d();

               /// <summary>
               /// Picks the position setup and the size setup from the resource's type codes. A
               /// code that matches neither case in a switch calls nothing for that part.
               /// </summary>
               public static void Initialize(field.collision.Field field, fileformat.BinaryFormat.EffectField_Collision res,
                  MathUtil.random random)
               {
                  switch (res.Field_Position_FieldPosType())
                  {
                     case FieldPosTypeConst.FieldPosTypeConst_Constant:  Collision_Position_Constant.Initialize(field,res,random); break;
                     case FieldPosTypeConst.FieldPosTypeConst_Curve:		 Collision_Position_Curve.Initialize(field, res, random); break;
                  }
                  switch (res.Field_Size_FieldCollisionSizeType())
                  {
		            case FieldCollisionSizeTypeConst.FieldCollisionSizeTypeConst_Constant:	Collision_Size_Constant.Initialize( field,res,random); break;
		            case FieldCollisionSizeTypeConst.FieldCollisionSizeTypeConst_Curve :	Collision_Size_Curve.Initialize(field,res,random); break;
	               }
               }

               public static void Update(field.collision.Field field, fileformat.BinaryFormat.EffectField_Collision res, UpdateInfo update_info, PrimitiveUpdateInfo pui)
               {
               }

               /// <summary>
               /// Particle position is translate.value_ transformed by m, plus the draw position
               /// and the accumulated pos_diff_, with W forced to 1 so it acts as a point. The box
               /// is field.position_ transformed by m, plus or minus size_, so size_ is a
               /// half-extent: a centre of (0,0,0) with size (1,2,1) gives the box (-1,-2,-1) to
               /// (1,2,1).
               /// </summary>
               public static void Prepare(field.FieldInfo dst, field.collision.Field field, fileformat.BinaryFormat.EffectField_Collision res, MathUtil.matrix44 m, Primitives.MatrixParam translate, float scale, float life_rate, MathUtil.vector3d prev_position)
               {
                  position.mul(translate.value_,m);
	              position.add(dst.position_);
	              position.W = 1.0f;
	              position.add( field.pos_diff_ );

	              field_pos.mul( field.position_,m );
	              field_pos.W = 1.0f;
	              box_min.sub( field_pos,field.size_ );
	              box_max.add( field_pos,field.size_ );

	              // A flag of 0 means the particle has not been classified yet. The first Prepare
	              // stores 1 if the particle starts inside the box and -1 if outside, and later
	              // calls keep that value.
	              if( field.detected_flag_ == 0.0f ){
		              field.detected_flag_ = ( IsInsideAABB(position,box_min,box_max) ? 1.0f : -1.0f );	
	              }
                  // The ray runs from the previous position to the current one and is lengthened
                  // by the field's bounding size.
                  if (IntersectRayCube(intersect, prev_position, position, box_min, box_max, field.detected_flag_, field.bounding_.size_))
                  {
                     plane.set_unit();
                     // Picks the face normal by checking which hit coordinate equals a box face
                     // exactly. Minimum faces X, Y, Z are tried before maximum faces, so a hit on
                     // an edge or corner takes the first face in that order.
                     if (box_min.X  == intersect.X) plane.X = -1.0f; else
                     if (box_min.Y  == intersect.Y) plane.Y = -1.0f; else
                     if (box_min.Z  == intersect.Z) plane.Z = -1.0f; else
                     if (box_max.X  == intersect.X) plane.X =  1.0f; else
                     if (box_max.Y  == intersect.Y) plane.Y =  1.0f; else
                     if (box_max.Z  == intersect.Z) plane.Z =  1.0f;

                     // The offset is the current position minus the hit point, scaled by the
                     // cosine between that offset and the face normal. A point 0.5 past the max-X
                     // face, straight along +X, gives a dot of 1 and keeps (0.5,0,0).
                     field.pos_diff_.sub(position,intersect);
                     reflect_normal.set(field.pos_diff_);
	                  reflect_normal.normalize();
                     field.pos_diff_.mul(reflect_normal.dot(plane));

                     // With reflection r and a the negative of the speed along the normal, speed
                     // gains (r + 1) times a along the normal. For r 0.5, normal (1,0,0) and speed
                     // (-2,3,0): a is 2, diff is (3,0,0), and the speed becomes (1,3,0).
                     diff.set(res.Field_Judge_Reflection());
                     float a =-1.0f * translate.speed_.dot(plane);
	                  diff.add( 1.0f );
	                  diff.mul( plane );
	                  diff.mul( a );
	                  translate.speed_.add( diff );
                  }
                  // Applied on every Prepare, hit or not, so the last offset stays in effect on
                  // later frames until a new hit replaces it.
                  dst.position_.add(field.pos_diff_);
               }

               /// <summary>
               /// Bounds are inclusive, so a point lying exactly on a face counts as inside.
               /// </summary>
               private static bool IsInsideAABB(MathUtil.vector3d point, MathUtil.vector3d box_min, MathUtil.vector3d box_max)
               {
                  if (point.X < box_min.X) return false;
                  if (point.Y < box_min.Y) return false;
                  if (point.Z < box_min.Z) return false;
                  if (point.X > box_max.X) return false;
                  if (point.Y > box_max.Y) return false;
                  if (point.Z > box_max.Z) return false;
                  return true;
               }

               /// <summary>
               /// Adds the squared gap on each axis where the point lies outside the box, giving 0
               /// inside. For the point (3,0,0) and a box from -1 to 1, only X adds, giving (3-1)^2
               /// = 4.
               /// </summary>
               private static float IntersectSqDistanceOfPointAABB(MathUtil.vector3d point,MathUtil.vector3d box_min,MathUtil.vector3d box_max)
               {
                  float sq_dist = 0.0f;
                  if (point.X < box_min.X) sq_dist += (box_min.X - point.X) * (box_min.X - point.X);
                  if (point.Y < box_min.Y) sq_dist += (box_min.Y - point.Y) * (box_min.Y - point.Y);
                  if (point.Z < box_min.Z) sq_dist += (box_min.Z - point.Z) * (box_min.Z - point.Z);
                  if (box_max.X < point.X) sq_dist += (point.X - box_max.X) * (point.X - box_max.X);
                  if (box_max.Y < point.Y) sq_dist += (point.Y - box_max.Y) * (point.Y - box_max.Y);
                  if (box_max.Z < point.Z) sq_dist += (point.Z - box_max.Z) * (point.Z - box_max.Z);
                  return sq_dist;
               }

               /// <summary>
               /// Clamps each of X, Y and Z into the box to get the nearest box point. dst.W is not
               /// written.
               /// </summary>
               private static void ClosestPointAABB(MathUtil.vector3d dst, MathUtil.vector3d point, MathUtil.vector3d box_min, MathUtil.vector3d box_max)
               {
                  float v;
                  v = point.X;
                  if (v < box_min.X) v = box_min.X;
                  if (v > box_max.X) v = box_max.X;
                  dst.X = v;

                  v = point.Y;
                  if (v < box_min.Y) v = box_min.Y;
                  if (v > box_max.Y) v = box_max.Y;
                  dst.Y = v;

                  v = point.Z;
                  if (v < box_min.Z) v = box_min.Z;
                  if (v > box_max.Z) v = box_max.Z;
                  dst.Z = v;
               }
               
               /// <summary>
               /// Compares the squared radius with the squared distance to the box and fails when
               /// the box is out of reach. For radius 2 with the centre 1 beyond a face, diff is 4
               /// - 1 = 3. On a hit, dst_diff points from the centre toward the nearest box point
               /// with length diff, a squared quantity, not a distance.
               /// </summary>
               private static bool IntersectSphereAABB(MathUtil.vector3d dst,MathUtil.vector3d dst_diff,
		          MathUtil.vector3d obj_center, float obj_size,
		          MathUtil.vector3d box_min,MathUtil.vector3d box_max,
		          bool is_inside)
               {
                  float sq_dist = IntersectSqDistanceOfPointAABB(obj_center,box_min,box_max);
                  float diff = ( obj_size * obj_size ) - sq_dist;
                  if (diff < 0.0f) return false;
                  ClosestPointAABB(dst,obj_center,box_min,box_max);
                  MathUtil.vector3d norm = dst - obj_center;
                  norm.normalize();
                  dst_diff.mul(norm,diff);
                  return true;
               }

               /// <summary>
               /// Slab test: intersects the parameter interval of the ray with each axis slab and
               /// returns the entry point. The result is written into dst as ray_start plus the
               /// scaled direction.
               /// </summary>
               private static bool IntersectRayCube(MathUtil.vector3d dst, MathUtil.vector3d ray_start, MathUtil.vector3d ray_end, MathUtil.vector3d box_min, MathUtil.vector3d box_max
		          , float detected_flag, float field_bouding_size )
               {
                  if (ray_start.is_unit()) return false;
                  // The interval starts unbounded so that the first non-parallel axis sets both
                  // ends.
                  float tmin = float.MinValue;
                  float tmax = float.MaxValue;

                  // d is end minus start, lengthened by the bounding size along the unit
                  // direction. Start (0,0,0), end (2,0,0) and size 0.5 give d (2.5,0,0) and dn
                  // (1,0,0).
                  dn = d.sub(ray_end,ray_start);
                  dn.normalize();
	               dir.set(dn);
                  dir.mul(field_bouding_size);
	               d.add( dir );

                  for (int i = 0; i < 3; ++i)
                  {
                     // An axis with almost no movement is parallel to that slab, so the ray misses
                     // unless the start already lies between the slab's bounds.
                     if (MathUtil.abs(d[i]) < float.Epsilon)
                     {
                        if (ray_start[i] < box_min[i] || ray_start[i] > box_max[i])
			               {
				               return false;
			               }
                     }
                     else
                     {
                        // Dividing by the unit direction puts t in distance units. For a slab from
                        // 1 to 3, a start at 0 and dn 1, t1 is 1 and t2 is 3; if dn were -1 they
                        // would swap so that t1 <= t2.
                        float ood = 1.0f / dn[i];
			               float t1 = (box_min[i] - ray_start[i]) * ood;
			               float t2 = (box_max[i] - ray_start[i]) * ood;
			               if( t1 > t2 ) MathUtil.swap< float >(ref t1,ref t2 );
			               if( t1 > tmin ) tmin = t1;
			               if( t2 < tmax ) tmax = t2;
			               if( tmin > tmax ) return false;
                     }
                  }
	               // dn becomes the vector to the entry point. The hit counts only if the entry
	               // lies strictly before the end of the lengthened ray, checked with squared
	               // lengths to avoid a square root.
	               dn.mul( tmin );
	               if( d.length_sq() <= dn.length_sq() ){
		               return false;
	               }
	               dst.add(ray_start,dn );
	               return true;
               }
            };

            /*******************************/
            /* impl/prim/GenerateShape/Point.cpp    */
            /*******************************/
            public class GenerateShape_Point
            {
               /// <summary>
               /// Uses the point position maker for the spawn position and sets the direction to
               /// (1,1,1,1), without any random spread.
               /// </summary>
               public static void Initialize(ref Primitives.GenerateShape param,MathUtil.random random)
               {
                  policy.Implementations.PositionMaker.Point(ref param.position_,random);
                  param.direction_.set(1.0f,1.0f,1.0f,1.0f);
               }

               public GenerateShape_Point() { }
            };

            /*******************************/
            /* impl/field/vortex/Vortex_Position_Curve.cpp  */
            /*******************************/
            public class Vortex_Position_Curve
            {
               /// <summary>
               /// Static scratch vector that receives each curve sample before it is copied into
               /// the field.
               /// </summary>
               private static MathUtil.vector3d t_v = new MathUtil.vector3d();

               public static void Initialize(field.vortex.Field field, fileformat.BinaryFormat.EffectField_Vortex res,
                  MathUtil.random random)
	            {
                  // Samples the position curve at time 0; Update samples it again at the
                  // primitive's life rate, so the centre follows the curve over the primitive's
                  // life.
                  field.position_.set(res.Field_Position_Curve().Value(ref t_v, 0.0f));
	            }

               public static void Update(field.vortex.Field field, fileformat.BinaryFormat.EffectField_Vortex res, UpdateInfo update_info, PrimitiveUpdateInfo pui)
               {
                  field.position_.set(res.Field_Position_Curve().Value(ref t_v, pui.life_rate_));
               }

               public static void Prepare(field.FieldInfo dst, DrawInfo draw_info, field.vortex.Field field, fileformat.BinaryFormat.EffectField_Vortex res, MathUtil.matrix44 matrix)
               {
               }
            };

            /*******************************/
            /* impl/field/vortex/Vortex_Magnitude_Constant.cpp  */
            /*******************************/
            public class Vortex_Magnitude_Constant
            {
               /// <summary>
               /// Magnitude starts at 0, and noise is drawn once from -Noise to +Noise and kept for
               /// the field's life; a Noise of 0 gives no variation.
               /// </summary>
               public static void Initialize(field.vortex.Field field, fileformat.BinaryFormat.EffectField_Vortex res, MathUtil.random random)
               {
                  field.magnitude_ = 0.0f;
                  field.noise_ = random.f32(-res.Field_Option_Noise(),res.Field_Option_Noise());
               }

               public static void Update(field.vortex.Field field, fileformat.BinaryFormat.EffectField_Vortex res, UpdateInfo update_info)
               {
               }

               /// <summary>
               /// Accumulates instead of overwriting, while Prepare resets: with initial 2 and
               /// noise 0.3, Prepare gives 2.3, and two PrepareAddition calls starting from 0 give
               /// 4.6.
               /// </summary>
               public static void PrepareAddition(field.vortex.Field field, fileformat.BinaryFormat.EffectField_Vortex res)
               {
                  field.magnitude_ += ( res.Field_Magnitude_Initial() + field.noise_ );
               }

               public static void Prepare(field.FieldInfo dst, field.vortex.Field field, fileformat.BinaryFormat.EffectField_Vortex res, MathUtil.matrix44 matrix)
               {
                  field.magnitude_ = res.Field_Magnitude_Initial() + field.noise_;
               }
            };

            /*******************************/
            /* impl/field/vortex/Vortex_Axis_Constant.cpp  */
            /*******************************/
            public class Vortex_Axis_Constant
            {
               /// <summary>
               /// The axis is copied once from the resource. Update and Prepare are empty, so it
               /// never changes afterwards.
               /// </summary>
               public static void Initialize(field.vortex.Field field, fileformat.BinaryFormat.EffectField_Vortex res, MathUtil.random random)
               {
                  field.axis_.set(res.Field_Axis_Initial());
               }

               public static void Update(field.vortex.Field field, fileformat.BinaryFormat.EffectField_Vortex res, UpdateInfo update_info)
               {
               }

               public static void Prepare(field.FieldInfo dst, field.vortex.Field field, fileformat.BinaryFormat.EffectField_Vortex res, MathUtil.matrix44 matrix)
               {
               }
            };

            /*******************************/
            /* impl/field/radialpower/Radialpower_Area_Curve.cpp  */
            /*******************************/
            public class Radialpower_Area_Curve
            {
               public static void Initialize(field.radialpower.Field field, fileformat.BinaryFormat.EffectField_Radialpower res, MathUtil.random random)
               {
                  // The area curve is read at time 0 here and at the primitive's life rate in each
                  // Update.
                  field.area_ = res.Field_Area_Curve().Value(0.0f);
               }

               public static void Update(field.radialpower.Field field, fileformat.BinaryFormat.EffectField_Radialpower res, UpdateInfo update_info, PrimitiveUpdateInfo pui)
               {
                  field.area_ = res.Field_Area_Curve().Value(pui.life_rate_);
               }

               public static void Prepare(field.FieldInfo dst, DrawInfo draw_info, field.radialpower.Field field, fileformat.BinaryFormat.EffectField_Radialpower res, MathUtil.matrix44 m)
               {
               }

               /// <summary>
               /// Switching resources leaves the current area as it is; the next Update samples the
               /// new curve.
               /// </summary>
               public static void SwitchResource(field.radialpower.Field field, fileformat.BinaryFormat.EffectField_Radialpower res, fileformat.BinaryFormat.EffectField_Radialpower old_res, MathUtil.random random)
               {
               }
            };

            /*******************************/
            /* impl/field/gravity/Gravity_Magnitude_Constant.cpp  */
            /*******************************/
            public class Gravity_Magnitude_Constant
            {
               public static void Initialize(field.gravity.Field field, fileformat.BinaryFormat.EffectField_Gravity res, MathUtil.random random)
               {
                  // Speed and magnitude both start at 0 and only grow through Update.
                  field.magnitude_ = field.speed_ = 0.0f;
               }

               public static void Update(field.gravity.Field field, fileformat.BinaryFormat.EffectField_Gravity res, UpdateInfo update_info)
               {
                  // Speed grows by the initial magnitude times the elapsed frames, and the
                  // magnitude then adds that speed, giving constant acceleration. With 0.1 per
                  // frame and one frame per update, three updates give a speed of 0.3 and a
                  // magnitude of 0.1 + 0.2 + 0.3 = 0.6.
                  field.speed_ += ( res.Field_Magnitude_Initial() * update_info.GetUpdateFrame() );
                  field.magnitude_ += field.speed_;
               }

               public static void Prepare(ref field.FieldInfo dst, DrawInfo draw_info, field.gravity.Field field, fileformat.BinaryFormat.EffectField_Gravity res, MathUtil.matrix44 m)
               {
               }

               public static void SwitchResource(field.gravity.Field field, fileformat.BinaryFormat.EffectField_Gravity res, fileformat.BinaryFormat.EffectField_Gravity old_res, MathUtil.random random)
               {
               }
            };

            /*******************************/
            /* impl/field/gravity/Gravity_Direction_Curve.cpp  */
            /*******************************/
            public partial class Gravity_Direction_Curve
            {
               public static void Initialize(field.gravity.Field field, fileformat.BinaryFormat.EffectField_Gravity res, MathUtil.random random)
               {
	               // The curve sample goes through the shared static tempVector and is normalized,
	               // so only its direction matters and the curve's length has no effect on the
	               // field.
	               field.direction_.set(res.Field_Direction_Curve().Value(ref tempVector,0.0f));
                  field.direction_.normalize();
               }

               public static void Update(field.gravity.Field field, fileformat.BinaryFormat.EffectField_Gravity res, UpdateInfo update_info, PrimitiveUpdateInfo pui)
               {
                  // Resampled at the primitive's life rate on every Update and normalized again.
                  field.direction_.set( res.Field_Direction_Curve().Value(ref tempVector,pui.life_rate_) );
                  field.direction_.normalize();
               }

               public static void Prepare(ref field.FieldInfo dst, DrawInfo draw_info, field.gravity.Field field, fileformat.BinaryFormat.EffectField_Gravity res, MathUtil.matrix44 m)
               {
               }
            };
         }
      }
   }
}
