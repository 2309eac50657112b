/*
 * Forwards each vertex operation to one registered VertexManagerInterface: effect begin and end,
 * memory allocation and release, building vertices, preparing and issuing draws, and index and
 * count queries. Every forwarding method asserts that a manager is registered before calling it,
 * so RegisterManager must run before use, and no call should follow UnRegisterManager. Dispose
 * unregisters the manager and clears the static instance_ reference.
 */
using System;

namespace Fenvarex
{
    public partial class EffectSystem
    {
        public partial class VertexManager : IDisposable
        {
            /// <summary>
            /// Unregistering first means later calls through a kept reference meet the null assert
            /// rather than reaching the old manager.
            /// </summary>
            public void Dispose()
            {
                UnRegisterManager();
                instance_ = null;
            }

            public void BeginEffect(BeginVertexInfo info)
            {
                MathUtil.ML_ASSERT(vmi_ != null);
                vmi_.BeginEffect(info);
            }
            public void EndEffect(EndVertexInfo info)
            {
                MathUtil.ML_ASSERT(vmi_ != null);
                vmi_.EndEffect(info);
            }


            public int Alloc(VertexMemoryInfo info)
            {
                MathUtil.ML_ASSERT(vmi_ != null);
                return vmi_.Alloc(info);
            }

            public bool Alloc(int size)
            {
                MathUtil.ML_ASSERT(vmi_ != null);
                return vmi_.Alloc(size);
            }
            
            public void Free(int size)
            {
                MathUtil.ML_ASSERT(vmi_ != null);
                vmi_.Free(size);
            }

            /// <summary>
            /// BeginMakeVertex and EndMakeVertex pass the same pair of arguments straight through,
            /// so any order the interface needs between them must be kept by the caller.
            /// </summary>
            public void BeginMakeVertex(DrawInfo draw_info, VertexMemoryInfo vertex_info)
            {
                MathUtil.ML_ASSERT(vmi_ != null);
                vmi_.BeginMakeVertex(draw_info, vertex_info);
            }

            public void EndMakeVertex(DrawInfo draw_info, VertexMemoryInfo vertex_info)
            {
                MathUtil.ML_ASSERT(vmi_ != null);
                vmi_.EndMakeVertex(draw_info, vertex_info);
            }

            public float[] VertexBuffer()
            {
                MathUtil.ML_ASSERT(vmi_ != null);
                return vmi_.VertexBuffer();
            }

            public void PrepareDrawPrimitive(DrawInfo draw_info, VertexContext ctx)
            {
                MathUtil.ML_ASSERT(vmi_ != null);
                vmi_.PrepareDrawPrimitive(draw_info, ctx);
            }

            public void DrawPrimitive(DrawInfo draw_info, VertexContext ctx)
            {
                MathUtil.ML_ASSERT(vmi_ != null);
                vmi_.DrawPrimitive(draw_info, ctx);
            }


            public int MakeVertexIndex()
            {
                MathUtil.ML_ASSERT(vmi_ != null);
                return vmi_.MakeVertexIndex();
            }
            
            public int DrawIndex()
            {
                MathUtil.ML_ASSERT(vmi_ != null);
                return vmi_.DrawIndex();
            }

            public int VertexBufferCount()
            {
                MathUtil.ML_ASSERT(vmi_ != null);
                return vmi_.VertexBufferCount();
            }

            /// <summary>
            /// Registration replaces any earlier manager and accepts null. Passing null acts like
            /// UnRegisterManager, after which the asserts in the forwarding methods see null.
            /// </summary>
            public void RegisterManager(VertexManagerInterface vmi)
            {
                vmi_ = vmi;
            }

            public void UnRegisterManager()
            {
                vmi_ = null;
            }

            private static VertexManager instance_ = null;
        }
    }
}
