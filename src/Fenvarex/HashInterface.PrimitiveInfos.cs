/*
 * Declares what effect code passes around: a name-keyed store of objects, a lookup from resource
 * names to texture, model and resource-link handles, and small structs carrying life rate and
 * random seed per primitive stage. ModelDrawInfo and ResEmitterInfo bundle frame, colour,
 * priority, emitter type and binary resource, and UpdateFunctionHandler is the signature of a
 * per-primitive update callback.
 */
namespace Fenvarex
{
    public partial class EffectSystem
    {
        public interface HashInterface
        {
            void Add(string name, object value);
            void Erase(string name);
            void Clear();
            bool IsExist(string name);
            object Value(string name, object default_value);
        }

        public interface RegisterResourceProcessInterface
        {
            texture.HandleBase TextureHandle(string name, TextureCategory category);
            model.HandleBase ModelHandle(string name);
            ResourceLinks.HandleBase BmslnHandle(string name);
        }

        public struct ModelDrawInfo
        {
            public float frame_;
            public MathUtil.color_rgba diffuse_color_;
        }

        /// <summary>
        /// These structs are value types, so a method that receives one works on its own copy, and
        /// changing a field there does not reach the caller's value.
        /// </summary>
        public struct PrimitiveDrawInfo
        {
            public float life_rate_;
            public uint random_seed_;
        }

        public struct PrimitiveInitializeInfo
        {
            public uint random_seed_;
        }

        public struct PrimitivePrepareInfo
        {
            public float life_rate_;
            public uint random_seed_;
        }

        public struct PrimitiveUpdateInfo
        {
            public float life_rate_;
            public uint random_seed_;
        }

        public struct ResEmitterInfo
        {
            public float priority_;
            public EmitterTypeConst type_;
            public fileformat.BinaryFormat.Base resource_;
        }

        public delegate void UpdateFunctionHandler(uint random_seed, UpdateInfo update_info, Resources.Null res, ControlParam p, PrimitiveUpdateInfo primitive_update_info, MathUtil.random random);
    }
}
