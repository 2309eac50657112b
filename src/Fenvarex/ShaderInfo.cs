/*
 * Holds one node's inputs for shading: its header and binary resource, colour scale, offset
 * position, optional world matrix and texture scroll, fog influence and lighting flag.
 */
namespace Fenvarex
{
    public partial class EffectSystem
    {
        public class ShaderInfo
        {
            public ShaderInfo()
            {
            }

            /// <summary>
            /// Set reuses the instance: colour and offset go through set on the objects the fields
            /// already own, world matrix and texture scroll become null and fog influence 0, and
            /// lighting_ is left as it was.
            /// </summary>
            public void Set(fileformat.BinaryFormat.NodeHeader node_header, fileformat.BinaryFormat.Base resource, MathUtil.color_rgba color_scale, MathUtil.vector3d offset_position)
            {
                this.node_header = node_header;
                this.resource_ = resource;
                this.color_scale_.set(color_scale);
                this.offset_position_.set(offset_position);
                this.world_matrix_ = null;
                this.texture_scroll_ = null;
                this.fog_influence_ = 0.0f;
            }
            
            public fileformat.BinaryFormat.NodeHeader node_header;
            public fileformat.BinaryFormat.Base resource_;
            public MathUtil.matrix44 world_matrix_;
            public MathUtil.color_rgba color_scale_ = new MathUtil.color_rgba();
            public MathUtil.vector3d offset_position_ = new MathUtil.vector3d();
            public MathUtil.vector3d texture_scroll_;
            public float fog_influence_;
            public bool lighting_;
        }
    }
}
