/*
 * Records one vertex batch: buffer, vertex count, size, vertices per primitive, and the emitter
 * type, id and count it belongs to, each read and written through a getter and setter pair. The
 * setters store any value without checks. Until they are called, every int is 0 and the emitter
 * type is EmitterTypeConst_Quad, the enum's 0 value.
 */
using System;

namespace Fenvarex
{
    public partial class EffectSystem
    {
        public class VertexInfo : VertexInfoPlatformDependency
        {
            public int Buffer() { return buffer_; }
            public int Count() { return count_; }
            public int Size() { return size_; }
            public int CountPerPrimitive() { return count_per_primitive_; }
            public EmitterTypeConst EmitterType() { return emitter_type_; }
            public int EmitterID() { return emitter_id_; }
            public int EmitterCount() { return emitter_count_; }

            public void SetBuffer(int buffer) { buffer_ = buffer; }
            public void SetCount(int count) { count_ = count; }
            public void SetSize(int size) { size_ = size; }
            public void SetCountPerPrimitive(int count) { count_per_primitive_ = count; }
            public void SetEmitterType(EmitterTypeConst type) { emitter_type_ = type; }
            public void SetEmitterID(int id) { emitter_id_ = id; }
            public void SetEmitterCount(int count) { emitter_count_ = count; }

            private int buffer_;
            private int count_;
            private int size_;
            private int count_per_primitive_;

            private EmitterTypeConst emitter_type_;
            private int emitter_id_;
            private int emitter_count_;
        }
    }
}
