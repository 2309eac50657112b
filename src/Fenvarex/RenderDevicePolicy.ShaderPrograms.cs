/*
 * Holds data containers used by the effect system's rendering side. One is a table of shader
 * objects, one field per underscore-joined name plus a 6 by 128 grid. The others are an
 * environment check that always passes, small holders that pair a vertex size with an integer
 * handle, a vertex element list, and a color keyframe storing interpolation type and slopes per
 * channel. Among the members with bodies here, only two call other members: KeyframeColor's slope
 * setters consult IsBreakSlope, and VertexMemoryInfo's three-argument constructor delegates to
 * Set.
 */
using System;
using Microsoft.Xna;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Fenvarex
{
	public partial class EffectSystem
	{
		public partial class RenderDevicePolicy : RenderDevicePolicyBase
		{
			/// <summary>
			/// Constructing a Shaders object allocates the grid and a new Shader for every named
			/// field at once, so no named entry starts unset. Code can read any named field right
			/// after construction without a null check.
			/// </summary>
			public class Shaders
			{
				/// <summary>
				/// The grid has 6 rows of 128 columns, 768 slots in all. Only the array is
				/// allocated here, so each slot holds the element type's default until something
				/// stores into it. The first index must be 0 to 5 and the second 0 to 127, or the
				/// runtime throws IndexOutOfRangeException.
				/// </summary>
				public Shader[,]	hash_ = new Shader[6,128] ;
				/// <summary>
				/// The 247 named fields from here to simpleparticle_ are each created
				/// independently, so no two fields share an instance. Replacing one field's object
				/// leaves the others and the grid untouched.
				/// </summary>
				public Shader	COL = new Shader();
				public Shader	COL_FOG = new Shader();
				public Shader	COL_FOG_TEXadd = new Shader();
				public Shader	COL_FOG_TEXalpha = new Shader();
				public Shader	COL_FOG_TEXbasic = new Shader();
				public Shader	COL_FOG_TEXnormalmapping = new Shader();
				public Shader	COL_FOG_TEXreverse = new Shader();
				public Shader	COL_FOG_TEXsub = new Shader();
				public Shader	COL_LGT = new Shader();
				public Shader	COL_LGT_FOG = new Shader();
				public Shader	COL_LGT_FOG_TEXadd = new Shader();
				public Shader	COL_LGT_FOG_TEXalpha = new Shader();
				public Shader	COL_LGT_FOG_TEXbasic = new Shader();
				public Shader	COL_LGT_FOG_TEXnormalmapping = new Shader();
				public Shader	COL_LGT_FOG_TEXreverse = new Shader();
				public Shader	COL_LGT_FOG_TEXsub = new Shader();
				public Shader	COL_LGT_SFT = new Shader();
				public Shader	COL_LGT_SFTN = new Shader();
				public Shader	COL_LGT_SFTN_FOG = new Shader();
				public Shader	COL_LGT_SFTN_FOG_TEXadd = new Shader();
				public Shader	COL_LGT_SFTN_FOG_TEXalpha = new Shader();
				public Shader	COL_LGT_SFTN_FOG_TEXbasic = new Shader();
				public Shader	COL_LGT_SFTN_FOG_TEXnormalmapping = new Shader();
				public Shader	COL_LGT_SFTN_FOG_TEXreverse = new Shader();
				public Shader	COL_LGT_SFTN_FOG_TEXsub = new Shader();
				public Shader	COL_LGT_SFTN_TEXadd = new Shader();
				public Shader	COL_LGT_SFTN_TEXalpha = new Shader();
				public Shader	COL_LGT_SFTN_TEXbasic = new Shader();
				public Shader	COL_LGT_SFTN_TEXnormalmapping = new Shader();
				public Shader	COL_LGT_SFTN_TEXreverse = new Shader();
				public Shader	COL_LGT_SFTN_TEXsub = new Shader();
				public Shader	COL_LGT_SFT_FOG = new Shader();
				public Shader	COL_LGT_SFT_FOG_TEXadd = new Shader();
				public Shader	COL_LGT_SFT_FOG_TEXalpha = new Shader();
				public Shader	COL_LGT_SFT_FOG_TEXbasic = new Shader();
				public Shader	COL_LGT_SFT_FOG_TEXnormalmapping = new Shader();
				public Shader	COL_LGT_SFT_FOG_TEXreverse = new Shader();
				public Shader	COL_LGT_SFT_FOG_TEXsub = new Shader();
				public Shader	COL_LGT_SFT_TEXadd = new Shader();
				public Shader	COL_LGT_SFT_TEXalpha = new Shader();
				public Shader	COL_LGT_SFT_TEXbasic = new Shader();
				public Shader	COL_LGT_SFT_TEXnormalmapping = new Shader();
				public Shader	COL_LGT_SFT_TEXreverse = new Shader();
				public Shader	COL_LGT_SFT_TEXsub = new Shader();
				public Shader	COL_LGT_TEXadd = new Shader();
				public Shader	COL_LGT_TEXalpha = new Shader();
				public Shader	COL_LGT_TEXbasic = new Shader();
				public Shader	COL_LGT_TEXnormalmapping = new Shader();
				public Shader	COL_LGT_TEXreverse = new Shader();
				public Shader	COL_LGT_TEXsub = new Shader();
				public Shader	COL_SFT = new Shader();
				public Shader	COL_SFTN = new Shader();
				public Shader	COL_SFTN_FOG = new Shader();
				public Shader	COL_SFTN_FOG_TEXadd = new Shader();
				public Shader	COL_SFTN_FOG_TEXalpha = new Shader();
				public Shader	COL_SFTN_FOG_TEXbasic = new Shader();
				public Shader	COL_SFTN_FOG_TEXnormalmapping = new Shader();
				public Shader	COL_SFTN_FOG_TEXreverse = new Shader();
				public Shader	COL_SFTN_FOG_TEXsub = new Shader();
				public Shader	COL_SFTN_TEXadd = new Shader();
				public Shader	COL_SFTN_TEXalpha = new Shader();
				public Shader	COL_SFTN_TEXbasic = new Shader();
				public Shader	COL_SFTN_TEXnormalmapping = new Shader();
				public Shader	COL_SFTN_TEXreverse = new Shader();
				public Shader	COL_SFTN_TEXsub = new Shader();
				public Shader	COL_SFT_FOG = new Shader();
				public Shader	COL_SFT_FOG_TEXadd = new Shader();
				public Shader	COL_SFT_FOG_TEXalpha = new Shader();
				public Shader	COL_SFT_FOG_TEXbasic = new Shader();
				public Shader	COL_SFT_FOG_TEXnormalmapping = new Shader();
				public Shader	COL_SFT_FOG_TEXreverse = new Shader();
				public Shader	COL_SFT_FOG_TEXsub = new Shader();
				public Shader	COL_SFT_TEXadd = new Shader();
				public Shader	COL_SFT_TEXalpha = new Shader();
				public Shader	COL_SFT_TEXbasic = new Shader();
				public Shader	COL_SFT_TEXnormalmapping = new Shader();
				public Shader	COL_SFT_TEXreverse = new Shader();
				public Shader	COL_SFT_TEXsub = new Shader();
				public Shader	COL_SPC_LGT = new Shader();
				public Shader	COL_SPC_LGT_FOG = new Shader();
				public Shader	COL_SPC_LGT_FOG_TEXadd = new Shader();
				public Shader	COL_SPC_LGT_FOG_TEXalpha = new Shader();
				public Shader	COL_SPC_LGT_FOG_TEXbasic = new Shader();
				public Shader	COL_SPC_LGT_FOG_TEXnormalmapping = new Shader();
				public Shader	COL_SPC_LGT_FOG_TEXreverse = new Shader();
				public Shader	COL_SPC_LGT_FOG_TEXsub = new Shader();
				public Shader	COL_SPC_LGT_SFT = new Shader();
				public Shader	COL_SPC_LGT_SFTN = new Shader();
				public Shader	COL_SPC_LGT_SFTN_FOG = new Shader();
				public Shader	COL_SPC_LGT_SFTN_FOG_TEXadd = new Shader();
				public Shader	COL_SPC_LGT_SFTN_FOG_TEXalpha = new Shader();
				public Shader	COL_SPC_LGT_SFTN_FOG_TEXbasic = new Shader();
				public Shader	COL_SPC_LGT_SFTN_FOG_TEXnormalmapping = new Shader();
				public Shader	COL_SPC_LGT_SFTN_FOG_TEXreverse = new Shader();
				public Shader	COL_SPC_LGT_SFTN_FOG_TEXsub = new Shader();
				public Shader	COL_SPC_LGT_SFTN_TEXadd = new Shader();
				public Shader	COL_SPC_LGT_SFTN_TEXalpha = new Shader();
				public Shader	COL_SPC_LGT_SFTN_TEXbasic = new Shader();
				public Shader	COL_SPC_LGT_SFTN_TEXnormalmapping = new Shader();
				public Shader	COL_SPC_LGT_SFTN_TEXreverse = new Shader();
				public Shader	COL_SPC_LGT_SFTN_TEXsub = new Shader();
				public Shader	COL_SPC_LGT_SFT_FOG = new Shader();
				public Shader	COL_SPC_LGT_SFT_FOG_TEXadd = new Shader();
				public Shader	COL_SPC_LGT_SFT_FOG_TEXalpha = new Shader();
				public Shader	COL_SPC_LGT_SFT_FOG_TEXbasic = new Shader();
				public Shader	COL_SPC_LGT_SFT_FOG_TEXnormalmapping = new Shader();
				public Shader	COL_SPC_LGT_SFT_FOG_TEXreverse = new Shader();
				public Shader	COL_SPC_LGT_SFT_FOG_TEXsub = new Shader();
				public Shader	COL_SPC_LGT_SFT_TEXadd = new Shader();
				public Shader	COL_SPC_LGT_SFT_TEXalpha = new Shader();
				public Shader	COL_SPC_LGT_SFT_TEXbasic = new Shader();
				public Shader	COL_SPC_LGT_SFT_TEXnormalmapping = new Shader();
				public Shader	COL_SPC_LGT_SFT_TEXreverse = new Shader();
				public Shader	COL_SPC_LGT_SFT_TEXsub = new Shader();
				public Shader	COL_SPC_LGT_TEXadd = new Shader();
				public Shader	COL_SPC_LGT_TEXalpha = new Shader();
				public Shader	COL_SPC_LGT_TEXbasic = new Shader();
				public Shader	COL_SPC_LGT_TEXnormalmapping = new Shader();
				public Shader	COL_SPC_LGT_TEXreverse = new Shader();
				public Shader	COL_SPC_LGT_TEXsub = new Shader();
				/// <summary>
				/// From here the names come in runs of six that differ only in the final TEX
				/// suffix: add, alpha, basic, normalmapping, reverse and sub. A new prefix
				/// therefore means adding six fields to keep the runs complete.
				/// </summary>
				public Shader	COL_TEXadd = new Shader();
				public Shader	COL_TEXalpha = new Shader();
				public Shader	COL_TEXbasic = new Shader();
				public Shader	COL_TEXnormalmapping = new Shader();
				public Shader	COL_TEXreverse = new Shader();
				public Shader	COL_TEXsub = new Shader();
				public Shader	FOG_TEXadd = new Shader();
				public Shader	FOG_TEXalpha = new Shader();
				public Shader	FOG_TEXbasic = new Shader();
				public Shader	FOG_TEXnormalmapping = new Shader();
				public Shader	FOG_TEXreverse = new Shader();
				public Shader	FOG_TEXsub = new Shader();
				public Shader	LGT = new Shader();
				public Shader	LGT_FOG = new Shader();
				public Shader	LGT_FOG_TEXadd = new Shader();
				public Shader	LGT_FOG_TEXalpha = new Shader();
				public Shader	LGT_FOG_TEXbasic = new Shader();
				public Shader	LGT_FOG_TEXnormalmapping = new Shader();
				public Shader	LGT_FOG_TEXreverse = new Shader();
				public Shader	LGT_FOG_TEXsub = new Shader();
				public Shader	LGT_SFT = new Shader();
				public Shader	LGT_SFTN = new Shader();
				public Shader	LGT_SFTN_FOG = new Shader();
				public Shader	LGT_SFTN_FOG_TEXadd = new Shader();
				public Shader	LGT_SFTN_FOG_TEXalpha = new Shader();
				public Shader	LGT_SFTN_FOG_TEXbasic = new Shader();
				public Shader	LGT_SFTN_FOG_TEXnormalmapping = new Shader();
				public Shader	LGT_SFTN_FOG_TEXreverse = new Shader();
				public Shader	LGT_SFTN_FOG_TEXsub = new Shader();
				public Shader	LGT_SFTN_TEXadd = new Shader();
				public Shader	LGT_SFTN_TEXalpha = new Shader();
				public Shader	LGT_SFTN_TEXbasic = new Shader();
				public Shader	LGT_SFTN_TEXnormalmapping = new Shader();
				public Shader	LGT_SFTN_TEXreverse = new Shader();
				public Shader	LGT_SFTN_TEXsub = new Shader();
				public Shader	LGT_SFT_FOG = new Shader();
				public Shader	LGT_SFT_FOG_TEXadd = new Shader();
				public Shader	LGT_SFT_FOG_TEXalpha = new Shader();
				public Shader	LGT_SFT_FOG_TEXbasic = new Shader();
				public Shader	LGT_SFT_FOG_TEXnormalmapping = new Shader();
				public Shader	LGT_SFT_FOG_TEXreverse = new Shader();
				public Shader	LGT_SFT_FOG_TEXsub = new Shader();
				public Shader	LGT_SFT_TEXadd = new Shader();
				public Shader	LGT_SFT_TEXalpha = new Shader();
				public Shader	LGT_SFT_TEXbasic = new Shader();
				public Shader	LGT_SFT_TEXnormalmapping = new Shader();
				public Shader	LGT_SFT_TEXreverse = new Shader();
				public Shader	LGT_SFT_TEXsub = new Shader();
				public Shader	LGT_TEXadd = new Shader();
				public Shader	LGT_TEXalpha = new Shader();
				public Shader	LGT_TEXbasic = new Shader();
				public Shader	LGT_TEXnormalmapping = new Shader();
				public Shader	LGT_TEXreverse = new Shader();
				public Shader	LGT_TEXsub = new Shader();
				public Shader	SFTN_FOG_TEXadd = new Shader();
				public Shader	SFTN_FOG_TEXalpha = new Shader();
				public Shader	SFTN_FOG_TEXbasic = new Shader();
				public Shader	SFTN_FOG_TEXnormalmapping = new Shader();
				public Shader	SFTN_FOG_TEXreverse = new Shader();
				public Shader	SFTN_FOG_TEXsub = new Shader();
				public Shader	SFTN_TEXadd = new Shader();
				public Shader	SFTN_TEXalpha = new Shader();
				public Shader	SFTN_TEXbasic = new Shader();
				public Shader	SFTN_TEXnormalmapping = new Shader();
				public Shader	SFTN_TEXreverse = new Shader();
				public Shader	SFTN_TEXsub = new Shader();
				public Shader	SFT_FOG_TEXadd = new Shader();
				public Shader	SFT_FOG_TEXalpha = new Shader();
				public Shader	SFT_FOG_TEXbasic = new Shader();
				public Shader	SFT_FOG_TEXnormalmapping = new Shader();
				public Shader	SFT_FOG_TEXreverse = new Shader();
				public Shader	SFT_FOG_TEXsub = new Shader();
				public Shader	SFT_TEXadd = new Shader();
				public Shader	SFT_TEXalpha = new Shader();
				public Shader	SFT_TEXbasic = new Shader();
				public Shader	SFT_TEXnormalmapping = new Shader();
				public Shader	SFT_TEXreverse = new Shader();
				public Shader	SFT_TEXsub = new Shader();
				public Shader	SPC_LGT = new Shader();
				public Shader	SPC_LGT_FOG = new Shader();
				public Shader	SPC_LGT_FOG_TEXadd = new Shader();
				public Shader	SPC_LGT_FOG_TEXalpha = new Shader();
				public Shader	SPC_LGT_FOG_TEXbasic = new Shader();
				public Shader	SPC_LGT_FOG_TEXnormalmapping = new Shader();
				public Shader	SPC_LGT_FOG_TEXreverse = new Shader();
				public Shader	SPC_LGT_FOG_TEXsub = new Shader();
				public Shader	SPC_LGT_SFT = new Shader();
				public Shader	SPC_LGT_SFTN = new Shader();
				public Shader	SPC_LGT_SFTN_FOG = new Shader();
				public Shader	SPC_LGT_SFTN_FOG_TEXadd = new Shader();
				public Shader	SPC_LGT_SFTN_FOG_TEXalpha = new Shader();
				public Shader	SPC_LGT_SFTN_FOG_TEXbasic = new Shader();
				public Shader	SPC_LGT_SFTN_FOG_TEXnormalmapping = new Shader();
				public Shader	SPC_LGT_SFTN_FOG_TEXreverse = new Shader();
				public Shader	SPC_LGT_SFTN_FOG_TEXsub = new Shader();
				public Shader	SPC_LGT_SFTN_TEXadd = new Shader();
				public Shader	SPC_LGT_SFTN_TEXalpha = new Shader();
				public Shader	SPC_LGT_SFTN_TEXbasic = new Shader();
				public Shader	SPC_LGT_SFTN_TEXnormalmapping = new Shader();
				public Shader	SPC_LGT_SFTN_TEXreverse = new Shader();
				public Shader	SPC_LGT_SFTN_TEXsub = new Shader();
				public Shader	SPC_LGT_SFT_FOG = new Shader();
				public Shader	SPC_LGT_SFT_FOG_TEXadd = new Shader();
				public Shader	SPC_LGT_SFT_FOG_TEXalpha = new Shader();
				public Shader	SPC_LGT_SFT_FOG_TEXbasic = new Shader();
				public Shader	SPC_LGT_SFT_FOG_TEXnormalmapping = new Shader();
				public Shader	SPC_LGT_SFT_FOG_TEXreverse = new Shader();
				public Shader	SPC_LGT_SFT_FOG_TEXsub = new Shader();
				public Shader	SPC_LGT_SFT_TEXadd = new Shader();
				public Shader	SPC_LGT_SFT_TEXalpha = new Shader();
				public Shader	SPC_LGT_SFT_TEXbasic = new Shader();
				public Shader	SPC_LGT_SFT_TEXnormalmapping = new Shader();
				public Shader	SPC_LGT_SFT_TEXreverse = new Shader();
				public Shader	SPC_LGT_SFT_TEXsub = new Shader();
				public Shader	SPC_LGT_TEXadd = new Shader();
				public Shader	SPC_LGT_TEXalpha = new Shader();
				public Shader	SPC_LGT_TEXbasic = new Shader();
				public Shader	SPC_LGT_TEXnormalmapping = new Shader();
				public Shader	SPC_LGT_TEXreverse = new Shader();
				public Shader	SPC_LGT_TEXsub = new Shader();
				public Shader	TEXadd = new Shader();
				public Shader	TEXalpha = new Shader();
				public Shader	TEXbasic = new Shader();
				public Shader	TEXnormalmapping = new Shader();
				public Shader	TEXreverse = new Shader();
				public Shader	TEXsub = new Shader();
				/// <summary>
				/// This is the only field here whose name does not follow the underscore-joined
				/// token pattern with a TEX suffix or a bare prefix.
				/// </summary>
				public Shader	simpleparticle_ = new Shader();
			}
		}

		public class Environment
		{
			/// <summary>
			/// Returns true unconditionally and reads no state. Any caller code that runs only on a
			/// false result never executes.
			/// </summary>
			static public bool	CheckEnvironment()
			{
				return(true);
			}
		}

		/// <summary>
		/// This is a value type, so assigning or passing it copies size and handle. A default
		/// instance, for example an array element never written, has both set to 0.
		/// </summary>
		public struct BeginVertexInfo
		{
			public BeginVertexInfo(int size, int handle)
			{
				size_	= size;
				handle_	= handle; 
			}
			/// <summary>
			/// This changes handle_ only on the variable it is called on. Calling it on a copy,
			/// such as a value returned from a method or read from a readonly field, leaves the
			/// stored original unchanged.
			/// </summary>
			public void	SetHandle(int handle)	{ handle_ = handle; }
			public int	Size()					{ return size_;	}
			public int	Handle()				{ return handle_; }

			private int size_;
			private int handle_; 
		}

		/// <summary>
		/// This has the same layout as BeginVertexInfo but no setter. Once built, its handle can
		/// change only by assigning a whole new EndVertexInfo to the variable.
		/// </summary>
		public struct EndVertexInfo
		{
			public EndVertexInfo(int size, int handle)
			{
				size_	= size;
				handle_	= handle; 
			}
			public int	Size()	{ return size_;	}
			public int	Handle(){ return handle_; }

			private int size_;
			private int handle_; 
		}

		/// <summary>
		/// This is a reference type, unlike the two structs above, so a SetHandle call is seen by
		/// every holder of the same instance. The parameterless constructor leaves size, max size
		/// and handle at 0.
		/// </summary>
		public class VertexMemoryInfo
		{
			public VertexMemoryInfo()	{ }
			/// <summary>
			/// This delegates to Set, so the constructor and later updates share one assignment
			/// path.
			/// </summary>
			public VertexMemoryInfo(int size, int max_size, int handle)
			{
				Set(size, max_size, handle);
			}
			/// <summary>
			/// This overwrites all three values together and does not check them against each
			/// other. For example, Set(64, 32, 5) stores a size larger than the max size exactly as
			/// given.
			/// </summary>
			public void	Set(int size, int max_size, int handle)
			{
				size_ = size;
				max_size_ = max_size;
				handle_ = handle;
			}
			/// <summary>
			/// This updates only the handle and keeps size and max size, for use when storage is
			/// reassigned but its dimensions stay the same.
			/// </summary>
			public void	SetHandle(int handle)	{ handle_ = handle; }
			public int	Size()					{ return size_;	}
			public int	MaxSize()				{ return max_size_;	}
			public int	Handle()				{ return handle_; }

			private int size_;
			private int max_size_;
			private int handle_; 
		}

		/// <summary>
		/// This wraps a single integer fixed at construction. There is no setter, so a different
		/// count needs a new instance.
		/// </summary>
		public class InitialAllocInfo
		{
			public InitialAllocInfo(int parent_max_gen_count)	{ parent_max_gen_count_ = parent_max_gen_count; } 
			public int	ParentMaxGenCount()						{ return parent_max_gen_count_; }

			private int		parent_max_gen_count_;
		}

		/// <summary>
		/// The element array and the element count are stored separately. SetElements does not
		/// update the count, and SetElementNum does not resize the array. Callers must set both,
		/// and ElementNum can differ from the array's Length. A new instance returns null and 0.
		/// </summary>
		public class VertexInfoPlatformDependency
		{
			public VertexElement[]	Element()						{ return(element_); }
			public void	SetElements(VertexElement[] e)				{ element_		= e; }
			public int	ElementNum()								{ return(element_num_); }
			public void	SetElementNum(int num)						{ element_num_	= num; }
			private VertexElement[] element_					= null;
			private int				element_num_				= 0;
		}

		public class KeyframeColor
		{
			/// <summary>
			/// The Count enum supplies the channel count as a constant for sizing element_info_ and
			/// for the bounds check in every indexed accessor.
			/// </summary>
			public enum	Count
			{
				ValueElementCount	= 3,	// r,g,b
			}

			/// <summary>
			/// This allocates value_ eagerly so Value() returns a constructed color_rgba even
			/// before SetValue is called. element_info_ is allocated by its field initializer.
			/// </summary>
			public KeyframeColor()
			{
				value_ = new MathUtil.color_rgba();
			}

			/// <summary>
			/// Each indexed getter first passes the channel index to MathUtil.ML_ASSERT, requiring
			/// 0, 1 or 2. It then reads one field of that channel's KeyframeElementInfo.
			/// </summary>
			public KeyframeTypeConst	KeyframeType(int element_no)	{ MathUtil.ML_ASSERT(element_no >= 0 && element_no < (int)KeyframeColor.Count.ValueElementCount);return(element_info_[element_no].keyframe_type_); }
			public float				SlopeL(int element_no)			{ MathUtil.ML_ASSERT(element_no >= 0 && element_no < (int)KeyframeColor.Count.ValueElementCount);return(element_info_[element_no].slope_l_); }
			public float				SlopeR(int element_no)			{ MathUtil.ML_ASSERT(element_no >= 0 && element_no < (int)KeyframeColor.Count.ValueElementCount);return(element_info_[element_no].slope_r_); }
			/// <summary>
			/// This returns the internal array itself, not a copy, so writes through it change this
			/// keyframe directly and skip the slope mirroring done by SetSlopeL and SetSlopeR.
			/// </summary>
			public KeyframeElementInfo[]	ElementInfoArray()			{ return element_info_; }
			public MathUtil.color_rgba		Value()							{ return value_; }

			/// <summary>
			/// This is true only for KeyframeTypeConst_BreakSpline. That type is the one case where
			/// the slope setters keep the left and right slopes independent.
			/// </summary>
			public bool	IsBreakSlope(int element_no)
			{
				MathUtil.ML_ASSERT(element_no >= 0 && element_no < (int)KeyframeColor.Count.ValueElementCount);
				return(element_info_[element_no].keyframe_type_ == KeyframeTypeConst.KeyframeTypeConst_BreakSpline);
			}
			/// <summary>
			/// Both the Spline and BreakSpline types count as spline here, so a break spline is a
			/// spline with separate slopes. Any other type returns false.
			/// </summary>
			public bool	IsSpline(int element_no)
			{
				MathUtil.ML_ASSERT(element_no >= 0 && element_no < (int)KeyframeColor.Count.ValueElementCount);
				return((element_info_[element_no].keyframe_type_ == KeyframeTypeConst.KeyframeTypeConst_Spline) || (element_info_[element_no].keyframe_type_ == KeyframeTypeConst.KeyframeTypeConst_BreakSpline));
			}
			/// <summary>
			/// This changes only the type and leaves both slopes as they are. Switching from
			/// BreakSpline to another type can leave unequal left and right slopes until the next
			/// SetSlopeL or SetSlopeR call makes them equal again.
			/// </summary>
			public void	SetKeyframeType(int element_no, KeyframeTypeConst t)
			{
				MathUtil.ML_ASSERT(element_no >= 0 && element_no < (int)KeyframeColor.Count.ValueElementCount);
				element_info_[element_no].keyframe_type_ = t;
			}
			/// <summary>
			/// This sets the left slope and, unless the channel is a break spline, copies it to the
			/// right slope. For example, with type Spline, SetSlopeL(0, 0.5f) makes both slopes of
			/// channel 0 equal to 0.5. Set the type first: calling SetSlopeL(0, 0.5f) then
			/// SetSlopeR(0, -1f) before switching to BreakSpline leaves both at -1.
			/// </summary>
			public void	SetSlopeL(int element_no, float s)
			{
				MathUtil.ML_ASSERT(element_no >= 0 && element_no < (int)KeyframeColor.Count.ValueElementCount);
				element_info_[element_no].slope_l_ = s;
				if(!IsBreakSlope(element_no))
				{
					element_info_[element_no].slope_r_ = s;
				}
			}
			/// <summary>
			/// This mirrors SetSlopeL with the sides swapped. With BreakSpline set, SetSlopeL(1,
			/// 2f) followed by SetSlopeR(1, -3f) leaves channel 1 with a left slope of 2 and a
			/// right slope of -3.
			/// </summary>
			public void	SetSlopeR(int element_no, float s)
			{
				MathUtil.ML_ASSERT(element_no >= 0 && element_no < (int)KeyframeColor.Count.ValueElementCount);
				element_info_[element_no].slope_r_ = s;
				if(!IsBreakSlope(element_no))
				{
					element_info_[element_no].slope_l_ = s;
				}
			}
			/// <summary>
			/// This replaces the stored color as given, with no per-channel check. The keyframe
			/// types and slopes in element_info_ stay as they were.
			/// </summary>
			public void	SetValue(MathUtil.color_rgba v)					{ value_ = v; }

			/// <summary>
			/// There is one entry per channel, three in total. The indexed accessors rely on this
			/// length matching ValueElementCount.
			/// </summary>
			private KeyframeElementInfo[]	element_info_	= new KeyframeElementInfo[(int)KeyframeColor.Count.ValueElementCount];
			private MathUtil.color_rgba		value_;
		}

		public partial class Primitives
		{
		public partial class stripe
		{
		}
		}

	}
}
