/*
 * Describes how one batch of vertices is bound and drawn: the base class keeps the vertex buffer
 * and its top, stride, primitive type and index size, and VertexContext adds the index buffer,
 * stream, byte offset, handles and vertex count. Buffers and handles are plain ints, set and read
 * back unchanged. All values start at zero apart from a triangle list with 16-bit indices.
 */
using Microsoft.Xna.Framework.Graphics;

namespace Fenvarex {
	public partial class EffectSystem {
		public class VertexContextPlatformDependency {
			public VertexContextPlatformDependency() {
				vertex_buffer_ = 0;
				vertex_buffer_top_ = 0;
				stride_ = 0;
				prim_type_ = PrimitiveType.TriangleList;
				index_type_ = IndexElementSize.SixteenBits;
			}

			public void SetBuffer(int top, int buffer) {
				vertex_buffer_top_ = top;
				vertex_buffer_ = buffer;
			}
			public void SetStride(int stride) {
				stride_ = stride;
			}
			public void SetPrimType(PrimitiveType type) {
				prim_type_ = type;
			}
			public PrimitiveType PrimType() {
				return prim_type_;
			}
			public void SetIndexType(IndexElementSize index_type) {
				index_type_ = index_type;
			}

			public IndexElementSize IndexType() {
				return index_type_;
			}

			public int BufferTop() {
				return vertex_buffer_top_;
			}
			public int Buffer() {
				return vertex_buffer_;
			}
			public int Stride() {
				return stride_;
			}

			/// <summary>
			/// Converts a vertex count to a primitive count, using integer division for lists.
			/// Example with 12 vertices: line list 6, line strip 11, triangle list 4, triangle
			/// strip 10; 7 vertices as a triangle list gives 2, dropping the leftover vertex. Any
			/// other primitive type asserts and returns 0.
			/// </summary>
			public int PrimitiveCount(int vertex_count) {
				switch (prim_type_) {
					case PrimitiveType.LineList:
						return vertex_count / 2;
					case PrimitiveType.LineStrip:
						return vertex_count - 1;
					case PrimitiveType.TriangleList:
						return vertex_count / 3;
					case PrimitiveType.TriangleStrip:
						return vertex_count - 2;
					default:
						MathUtil.ML_ASSERT(false);
						return 0;
				}
			}
			protected int vertex_buffer_;
			protected int vertex_buffer_top_;
			protected int stride_;
			protected PrimitiveType prim_type_; // Line list/strip, triangle list, strip
			protected IndexElementSize index_type_;  // index type
		}

		public class VertexContext:VertexContextPlatformDependency {
			public VertexContext() {
				index_buffer_ = 0;
				stream_ = 0;
				offset_byte_ = 0;
				handle_ = 0;
				index_handle_ = 0;
				vertex_count_ = 0;
			}

			public void SetIndexBuffer(int buffer) {
				index_buffer_ = buffer;
			}
			public void SetStream(int stream) {
				stream_ = stream;
			}
			public void ResetOffset() {
				offset_byte_ = 0;
			}
			public void SetOffset(int offset) {
				offset_byte_ = offset;
			}
			/// <summary>
			/// Byte offsets accumulate across calls until ResetOffset or SetOffset sets a new base.
			/// </summary>
			public void AddOffset(int offset) {
				offset_byte_ += offset;
			}
			public void SetHandle(int handle) {
				handle_ = handle;
			}
			public void SetIndexHandle(int handle) {
				index_handle_ = handle;
			}
			public void SetVertexCount(int count) {
				vertex_count_ = count;
			}

			public int IndexBuffer() {
				return index_buffer_;
			}
			public int Stream() {
				return stream_;
			}
			public int Offset() {
				return offset_byte_;
			}
			public int Handle() {
				return handle_;
			}
			public int IndexHandle() {
				return index_handle_;
			}
			public int VertexCount() {
				return vertex_count_;
			}

			private int index_buffer_;
			private int stream_;
			private int offset_byte_;
			private int handle_;
			private int index_handle_;
			private int vertex_count_;
		}
	}
}
