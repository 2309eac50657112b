/*
 * Keeps one mesh's vertex and 16-bit index arrays together with GPU buffers built from them when
 * the object is created. The constructor also sums each triangle's area into running totals and a
 * grand total. The getters hand back these stored arrays themselves, not copies. Draw binds both
 * buffers, draws, then unbinds them.
 */
using Microsoft.Xna.Framework.Graphics;
namespace Fenvarex;

public partial class EffectSystem
{
    public partial class model
    {
        public partial class M3dgModelHandle
        {
            // メッシュ１つ分の頂点・インデックスと、その GPU バッファ
            // 頂点は３つずつで三角形１枚（PositionMaker は vertex_array[三角形番号 * 3 + n] を直接読む）
            public class ModelBuffer
            {
                protected VertexType[] vertex_array_;
                protected ushort[] index_array_;
                protected float triangle_size_;                       // 全三角形の面積の合計
                protected float[] triangle_additional_size_array_;   // [i] = 三角形 0 .. i-1 の面積の合計（[0] は 0）
                protected VertexBuffer vertex_buffer_;
                protected IndexBuffer index_buffer_;

                public ModelBuffer(VertexType[] vertex_array, ushort[] index_array, GraphicsDevice device)
                {
                    vertex_array_ = vertex_array;
                    index_array_ = index_array;

                    // Integer division drops any leftover one or two vertices, so 7 vertices give
                    // 2 triangles.
                    int triangle_count = vertex_array.Length / 3;
                    triangle_additional_size_array_ = new float[triangle_count];
                    triangle_size_ = 0.0f;
                    for (int i = 0; i < triangle_count; i++)
                    {
                        // The running total is stored before this triangle's area is added, so [i]
                        // excludes triangle i. For areas 2, 3, 5 the array becomes [0, 2, 5] and
                        // the total becomes 10.
                        triangle_additional_size_array_[i] = triangle_size_;
                        triangle_size_ += MathUtil.triangle_measure(Position(vertex_array[i * 3 + 0]), Position(vertex_array[i * 3 + 1]), Position(vertex_array[i * 3 + 2]));
                    }

                    vertex_buffer_ = new VertexBuffer(device, GetDeclaration(VertexDeclarationType.VertexDeclaration_PNCT), vertex_array.Length, BufferUsage.WriteOnly);
                    vertex_buffer_.SetData(vertex_array);
                    // Sixteen-bit elements match the ushort index array.
                    index_buffer_ = new IndexBuffer(device, IndexElementSize.SixteenBits, index_array.Length, BufferUsage.WriteOnly);
                    index_buffer_.SetData(index_array);
                }

                static MathUtil.vector3d Position(VertexType v) { return new MathUtil.vector3d(v.x, v.y, v.z, 0); }

                public int GetVertexCount() { return vertex_array_.Length; }
                public float GetTriangleSize() { return triangle_size_; }
                public float[] GetTriangleAdditionalSizeArray() { return triangle_additional_size_array_; }
                public ushort[] GetIndexArray() { return index_array_; }
                public VertexType[] GetVertexArray() { return vertex_array_; }

                // 現在のシェーダ・レンダーステートのまま三角形リストで描く
                public void Draw(GraphicsDevice device)
                {
                    device.SetVertexBuffer(vertex_buffer_);
                    device.Indices = index_buffer_;
                    // The triangle count comes from the index array (index count / 3), starting at
                    // index 0 with base vertex 0. This can differ from the vertex-triple grouping
                    // used for the area sums.
                    device.DrawIndexedPrimitives(PrimitiveType.TriangleList, 0, 0, index_array_.Length / 3);
                    // Both bindings are cleared so that later draws on this device do not reuse
                    // these buffers.
                    device.SetVertexBuffer(null);
                    device.Indices = null;
                }
            }
        }
    }
}
