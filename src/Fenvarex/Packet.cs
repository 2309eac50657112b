/*
 * Stores a parent matrix and a vector of that matrix's row lengths in public fields, each
 * initialised to a new instance rather than null.
 */
using matrix44 = Fenvarex.MathUtil.matrix44;
using vector3d = Fenvarex.MathUtil.vector3d;
namespace Fenvarex
{
	public partial class EffectSystem
	{
		public partial class Primitives
		{
			public class Packet
			{
				// 生成時の親の行列
				public matrix44 generate_time_hierarchy_parent_matrix_ = new matrix44();
				// 生成時の親の行列の辺の長さ
				public vector3d generate_time_hierarchy_parent_matrix_row_length_ = new vector3d();
			};
		}
	}
}
