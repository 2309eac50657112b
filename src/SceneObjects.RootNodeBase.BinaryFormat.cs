/*
 * Holds the z-sorting, counter and render state of an effect's root node, and reads the effect's
 * binary resource image into a tree of typed resource nodes. At run time each emitter fills its
 * own z-list. MakeZList merges those lists by z value through two ping-pong buffers, then folds
 * consecutive entries from the same emitter into one draw entry that ZList returns. At load time
 * BinaryFormat.Initialize takes the byte order from the image, maps the file header and the root
 * node header, and Base.ChildMapping reads each child's node header and dispatches on its type to
 * a resource class that maps its own body. The primitive Mapping overloads read strings through
 * 4-byte offsets and enums as 4-byte values, all advancing one shared position, so the read order
 * must match the file's field order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
namespace Fenvarex;

public partial class EffectSystem
{
    public partial class SceneObjects
    {
        //interface
        //------------------
        public interface ObjectInterface
        {
            int FixGenCount(InitialAllocInfo info, float gen_scale);
            bool AllocGenerator(int node_count);
            bool AllocateParam();
            int CalcEmitterCount();
            void SetResEmitterInfo(InitializeInfo initialize_info);
            int MaxPrimCount();
            void Initialize(fileformat.BinaryFormat.Base res, InitializeInfo initialize_info);
            void ActivateGenerator(NodeBase parent);
            void SetMaxParticleCount();
            void Update(UpdateInfo info);
            bool IsExpired();
            bool IsAllExpired();
            void MakeVertex(DrawInfo info);
            void ResetActiveCount();
            fileformat.BinaryFormat.Base Res();
        }
    }
    //interface
    //------------------
    public partial class SceneObjects
    {
        //root node
        //------------------
        public partial class RootNodeBase : NodeBase
        {
            /// <summary>
            /// Orders ResEmitterInfo entries by priority_ in ascending order, so a sort puts lower
            /// priority values first; equal priorities compare as 0.
            /// </summary>
            public class ResEmitterComparer : System.Collections.Generic.IComparer<ResEmitterInfo>
            {
                public int Compare(ResEmitterInfo x, ResEmitterInfo y)
                {
                    return x.priority_.CompareTo(y.priority_);
                }
            }

            /// <summary>
            /// Bit masks for flag_; RequestRetire is bit 0 and is set and tested by RequestRetire
            /// and IsRequestRetire.
            /// </summary>
            public struct Flag
            {
                public enum Bit
                {
                    RequestRetire = (1 << 0),
                }
            }

            /// <summary>
            /// Creates the two merge buffers, each initialized with capacity count, and one empty
            /// PrimZList per resource emitter. The current list starts at buffer 0. It must run
            /// before AddPrimZList, ResetZList or MakeZList, because those index into
            /// child_prim_z_list_, which is sized from ResourceEmitterCount here. It always returns
            /// true.
            /// </summary>
            public bool InitializePrimZList(int count)
            {
                prim_z_plist_[0] = new PrimZPList();
                prim_z_plist_[1] = new PrimZPList();
                prim_z_plist_[0].Initialize(count);
                prim_z_plist_[1].Initialize(count);
                prim_z_plist_current_ = prim_z_plist_[0];
                int entrie = ResourceEmitterCount();
                child_prim_z_list_ = new List<PrimZList>(entrie);
                for (int i = 0; i < entrie; ++i)
                {
                    child_prim_z_list_.Add(new PrimZList());
                }
                return true;
            }

            /// <summary>
            /// Replaces the slot for one emitter. index must lie below the ResourceEmitterCount
            /// used in InitializePrimZList, since the list only has that many entries and List
            /// indexing throws beyond them.
            /// </summary>
            public void AddPrimZList(int index, PrimZList z_list)
            {
                child_prim_z_list_[index] = z_list;
            }

            /// <summary>
            /// Empties both merge buffers and every emitter's list. MakeZList reads buffer 0 as its
            /// starting input without resetting it, so this should run before the emitters refill
            /// their lists each frame.
            /// </summary>
            public void ResetZList()
            {
                prim_z_plist_[0].Reset();
                prim_z_plist_[1].Reset();
                int entrie = ResourceEmitterCount();
                for (int i = 0; i < entrie; ++i)
                {
                    child_prim_z_list_[i].Reset();
                }
            }

            /// <summary>
            /// Sets z0 to the buffer at index and z1 to the other one; index ^ 1 flips 0 and 1.
            /// MakeZList passes its read-source and destination references here.
            /// </summary>
            void SwitchZList(ref PrimZPList z0, ref PrimZPList z1, int index)
            {
                z0 = prim_z_plist_[index];
                z1 = prim_z_plist_[index ^ 1];
            }

            /// <summary>
            /// Builds the frame's draw order in two phases. First, each non-empty emitter list is
            /// merged with the running result in ascending z_value_ order, writing into the other
            /// buffer, after which the buffers swap roles. Second, runs of consecutive entries from
            /// the same emitter are folded into one entry, and prim_z_plist_current_ ends up
            /// holding that folded list for ZList.
            /// </summary>
            public void MakeZList()
            {
                int current_index = 0;
                PrimZPList current_list = null;
                // Index 0 makes buffer 0 the read source and buffer 1 the write destination.
                SwitchZList(ref current_list, ref prim_z_plist_current_, current_index);

                int entrie = ResourceEmitterCount();
                for (int i = 0; i < entrie; ++i)
                {
                    int child_count = child_prim_z_list_[i].Count();
                    int current_count = current_list.Count();
                    // An empty emitter list leaves the running result untouched, and the buffers
                    // are not swapped for it.
                    if (child_count == 0)
                    {
                        continue;
                    }
                    // One pass writes every entry of both inputs. For example, an emitter list
                    // with z values 1,4 and a running list with 2,3 gives target_count 4 and the
                    // output 1,2,3,4.
                    int target_count = child_count + current_count;
                    child_prim_z_list_[i].ResetPointer();
                    current_list.ResetPointer();
                    PrimZInfo child_info = child_prim_z_list_[i].Begin();
                    PrimZInfo current_info = current_list.Begin();
                    // The destination buffer still holds an older result, so it is cleared before
                    // the merge writes into it.
                    prim_z_plist_current_.Reset();
                    for (int j = 0; j < target_count; ++j)
                    {
                        if (child_count != 0 && current_count != 0)
                        {
                            // The emitter entry goes first only when its z value is strictly
                            // smaller. On equal z values the running list, built from lower
                            // emitter indexes, keeps its place ahead.
                            if (child_info.z_value_ < current_info.z_value_)
                            {
                                prim_z_plist_current_.Add(child_info);
                                child_info = child_prim_z_list_[i].Next();
                                child_count--;
                            }
                            else
                            {
                                prim_z_plist_current_.Add(current_info);
                                current_info = current_list.Next();
                                current_count--;
                            }
                        }
                        else
                        {
                            // One input is used up, so the rest of the other is copied in order.
                            // This inner loop takes j to target_count, so the outer loop also
                            // ends.
                            if (child_count != 0)
                            {
                                for (; j < target_count; ++j)
                                {
                                    prim_z_plist_current_.Add(child_info);
                                    child_info = child_prim_z_list_[i].Next();
                                }
                            }
                            else
                            {
                                for (; j < target_count; ++j)
                                {
                                    prim_z_plist_current_.Add(current_info);
                                    current_info = current_list.Next();
                                }
                            }
                        }
                    }
                    // After the swap, the buffer just written becomes the read source for the next
                    // emitter, and the older one becomes the next destination.
                    current_index = current_index ^ 1;
                    SwitchZList(ref current_list, ref prim_z_plist_current_, current_index);
                }

                //マージ

                if (current_list.Count() != 0)
                {
                    current_list.ResetPointer();
                    PrimZInfo first = current_list.Begin();
                    PrimZInfo end = current_list.End();
                    prim_z_plist_current_.Reset();
                    PrimZInfo info = first;
                    // The first entry is always copied, and each later entry is compared with the
                    // last entry copied.
                    prim_z_plist_current_.Add(info);
                    first = current_list.Next();
                    // The walk goes forward through Next() until it returns the entry End() gave.
                    for (; first != end;
                           first = current_list.Next())
                    {
                        if (info.emitter_index_ == first.emitter_index_)
                        {
                            info.draw_count_++;
                            continue;
                        }
                        info = first;
                        prim_z_plist_current_.Add(info);
                    }
                }
            }

            /// <summary>
            /// Returns the list built by the last MakeZList, or buffer 0 if MakeZList has not run
            /// since InitializePrimZList.
            /// </summary>
            public PrimZPList ZList()
            {
                return prim_z_plist_current_;
            }

            public bool IsEnableZSort()
            {
                return bmb_header_.root_whole_z_sort_value_;
            }

            public int RootLife()
            {
                return bmb_header_.root_life_value_;
            }

            /// <summary>
            /// Per-emitter counter indexed by emitter_index; it grows until ResetChildCount or
            /// ResetNodeCount sets it back to zero.
            /// </summary>
            public void AddChildCount(int emitter_index, int child_count)
            {
                child_count_list_[emitter_index] += child_count;
            }

            public void AddPushCount(int emitter_index, int push_count)
            {
                push_count_list_[emitter_index] += push_count;
            }
            /// <summary>
            /// Clears both the child and the push counter for one emitter, so the two always reset
            /// together.
            /// </summary>
            public void ResetChildCount(int emitter_index)
            {
                child_count_list_[emitter_index] = 0;
                push_count_list_[emitter_index] = 0;
            }
            /// <summary>
            /// Zeroes every entry of both counter lists without changing their lengths.
            /// </summary>
            public void ResetNodeCount()
            {
                for (int i = 0; i < child_count_list_.Count; i++)
                {
                    child_count_list_[i] = 0;
                }
                for (int i = 0; i < push_count_list_.Count; i++)
                {
                    push_count_list_[i] = 0;
                }
            }

            public int ChildCount(int id)
            {
                return child_count_list_[id];
            }
            public int PushCount(int id)
            {
                return push_count_list_[id];
            }


            public PrimitiveRenderer Renderer()
            {
				return primitive_renderer_;
            }

            public EmitterTypeConst ResourceEmitterType(int emitter_index)
            {
                return res_emitter_info_[emitter_index].type_;
            }

            /// <summary>
            /// True once RequestRetire has set bit 0 of flag_; the bitwise OR there leaves any
            /// other bits as they were.
            /// </summary>
            public bool IsRequestRetire()
            {
                return (flag_ & (uint)(Flag.Bit.RequestRetire)) != 0;
            }

            public void RequestRetire()
            {
                flag_ |= (uint)(Flag.Bit.RequestRetire);
            }

            public void SetColorScale(MathUtil.color_rgba color_scale)
            {
                color_scale_.set(color_scale);
            }
            /// <summary>
            /// Copies the XNA vector component by component, X, Y, Z, W into R, G, B, A. The scale
            /// object keeps its identity, so callers still holding ColorScale() see the new values.
            /// </summary>
            public void SetColorScale(Microsoft.Xna.Framework.Vector4 color_scale)
            {
                color_scale_.R = color_scale.X;
                color_scale_.G = color_scale.Y;
                color_scale_.B = color_scale.Z;
                color_scale_.A = color_scale.W;
            }
            /// <summary>
            /// Returns the stored scale object itself, so changes made through the returned value
            /// affect this root.
            /// </summary>
            public MathUtil.color_rgba ColorScale()
            {
                return color_scale_;
            }

            /// <summary>
            /// Copies into the existing offset object instead of storing the argument, so the
            /// caller's vector stays separate from this root's offset.
            /// </summary>
            public void SetOffsetPosition(MathUtil.vector3d offset_position)
            {
                offset_position_.set(offset_position);
            }
            public void SetOffsetPosition(ref Microsoft.Xna.Framework.Vector4 offset_position)
            {
                offset_position_.set(ref offset_position);
            }
            public MathUtil.vector3d OffsetPosition()
            {
                return offset_position_;
            }

            /// <summary>
            /// Selects the vertex slot that EmitterBuffer and VertexBuffer pass to the renderer for
            /// every emitter of this root.
            /// </summary>
            public void SetVertexBufferIndex(int index)
            {
                vertex_index_ = index;
            }

            /// <summary>
            /// Looks up the renderer's drawing buffer for the emitter within this root's vertex
            /// slot.
            /// </summary>
            public Drawing.Interface EmitterBuffer(int emitter_index)
            {
                return primitive_renderer_.EmitterBuffer(emitter_index, vertex_index_);
            }

            /// <summary>
            /// Asks the renderer for size units of vertex space for the emitter within this root's
            /// slot and returns the int the renderer gives back.
            /// </summary>
            public int VertexBuffer(int emitter_index, int size)
            {
                //自分の定位置を取る
                return primitive_renderer_.GetVertexBuffer(emitter_index, size, vertex_index_);
            }

            /// <summary>
            /// Shared by every root node in the process; RandomSeed advances it on each call.
            /// </summary>
            public static uint random_seed = 0x19770322;

            /// <summary>
            /// Increments before returning, so the first call returns the initial value plus one.
            /// Each call hands out a different value until uint wraps around after 2^32 calls.
            /// </summary>
            public static uint RandomSeed()
            {
                ++random_seed;
                return random_seed;
            }
            /// <summary>
            /// Generation scale; it starts at 1.
            /// </summary>
            private float gen_scale_ = 1f;
            private int vertex_buffer_count_ = 1;
            private int vertex_index_ = 0;
            private bool is_interchanged_bm2_ = false;
            /// <summary>
            /// Per-emitter resource info; ResourceEmitterType reads type_ from it by emitter index.
            /// </summary>
            private List<ResEmitterInfo> res_emitter_info_ = null;
            /// <summary>
            /// Child and push counters are indexed by emitter index and must be sized by whoever
            /// fills them before AddChildCount or AddPushCount runs.
            /// </summary>
            private List<int> child_count_list_ = null;
            private List<int> push_count_list_ = null;
            /// <summary>
            /// Two ping-pong buffers for MakeZList; which one is source and which is destination
            /// changes with each emitter merged.
            /// </summary>
            private PrimZPList[] prim_z_plist_ = new PrimZPList[2];
            /// <summary>
            /// Points at one element of prim_z_plist_ rather than owning a list. SwitchZList
            /// rebinds it, and ZList returns it.
            /// </summary>
            private PrimZPList prim_z_plist_current_ = null;
            private List<PrimZList> child_prim_z_list_ = null;
            private PrimitiveRenderer primitive_renderer_ = new PrimitiveRenderer();
            private EffectSystem.policy.Life_Root life_ = new EffectSystem.policy.Life_Root();
            /// <summary>
            /// Starts as opaque white, 1,1,1,1.
            /// </summary>
            private MathUtil.color_rgba color_scale_ = new MathUtil.color_rgba(1, 1, 1, 1);
            private MathUtil.vector3d offset_position_ = new MathUtil.vector3d();
            /// <summary>
            /// Bit set built from Flag.Bit values.
            /// </summary>
            private uint flag_ = 0;


        }
    }
    //file format
    //------------------
    public partial class fileformat
    {
        public partial class BinaryFormat
        {
            /// <summary>
            /// Turns a whole resource image into a Resources.Root. Byte 8 picks the reader's byte
            /// order, so the image must be at least 9 bytes long or the index throws. Next the file
            /// header is read at offset 0 and checked. Then the root node header is read right
            /// after it, and finally the root's body, which is aligned against the position where
            /// the node started.
            /// </summary>
            public static Resources.Root Initialize(byte[] image)
            {
                Resources.Root root = new Resources.Root();
                byte flag = image[8];
                // Bit 0 of the flag byte chooses the byte order handed to the reader. Strings are
                // decoded as UTF-16 through Encoding.Unicode.
                bool endian = (flag & 0x01) != 0;
                MathUtil.IBMBinaryReader br = MathUtil.binary_reader.CreateBinaryReader(new System.IO.MemoryStream(image), endian, System.Text.Encoding.Unicode);
                //header
                root.Initialize(br);
                // Every field is read at this running offset, and each Mapping call advances it
                // past the bytes it consumed.
                int position = 0;
                //header Process
                root.Mapping(ref position, image, ref (root.header_));

                // The signature and version are checked only after the header has been read, since
                // IsValidateData reads them from BmbHeader.
                MathUtil.ML_ASSERT(IsValidateData(root));
                // Marks where the root node begins, so the root body's Mapping can measure padding
                // from this point.
                int start_position = position;

                // The root header has no parent node header, so null is passed along with the
                // reader just built.
                fileformat.BinaryFormat.NodeHeader node_header = new fileformat.BinaryFormat.NodeHeader(null, br);
                root.Mapping(ref position, image, ref (node_header), root.BmbHeader);
                root.node_header = node_header;

                root.Mapping(ref position, image, root.BmbHeader, start_position);
                // Kept so that GetBmbString and the name and path lookups can read strings later
                // on.
                root.Stream = image;
                return root;
            }


            /// <summary>
            /// Accepts only data whose header carries the fixed signature value and version 55.
            /// </summary>
            public static bool IsValidateData(Resources.Root root)
            {
                return (root.BmbHeader.sign_ == 1112359497)
                    && (root.BmbHeader.version_ == 55);
            }
            /// <summary>
            /// Bit 0 of runtime_flag_ marks the data as already initialized at run time.
            /// </summary>
            public static bool IsInitializedData(Resources.Root root)
            {
                return ((root.BmbHeader.runtime_flag_ & 1) == 1);
            }


            public static Resources.Root RootNodeRes(Resources.Root root)
            {
                return root;
            }

            public static int TextureCount(Resources.Root root)
            {
                return (int)root.BmbHeader.texture_count_;
            }
            public static int ModelCount(Resources.Root root)
            {
                return (int)root.BmbHeader.model_count_;
            }
            public static int ModelTextureCount(Resources.Root root)
            {
                return (int)root.BmbHeader.model_texture_count_;
            }
            public static int BmslnCount(Resources.Root root)
            {
                return (int)root.BmbHeader.bmsln_count_;
            }
            public static int EmitterCount(Resources.Root root)
            {
                return (int)root.BmbHeader.emitter_count_;
            }
            /// <summary>
            /// Reads a string through a table of 4-byte string offsets. The table entry sits at
            /// binary_offset_ + target_offset + 4 * index; for example, binary_offset_ 0x100,
            /// target_offset 0x40 and index 2 read the entry at 0x148. The offset found there,
            /// together with the header's string_offset_, is passed to the reader to fetch the
            /// string. index is not checked against the matching count.
            /// </summary>
            static string GetBmbString(Resources.Root root, int index, uint target_offset)
            {
                int position = 0, string_offset = 0;
                position = (int)(root.BmbHeader.binary_offset_ + (uint)target_offset + sizeof(uint) * index);
                root.Mapping(ref position, root.Stream, ref string_offset, root.BmbHeader);
                return root.BinaryReader.ReadString(root.Stream, string_offset, (int)root.BmbHeader.string_offset_);
            }

            /// <summary>
            /// Each name and path lookup below reads from its own offset table in the header, and
            /// index should stay below the matching count, such as TextureCount or ModelCount.
            /// </summary>
            public static string TextureNameFromIndex(Resources.Root root, int index)
            {
                return GetBmbString(root, index, root.BmbHeader.texture_name_offset_);
            }
            public static string TexturePathFromIndex(Resources.Root root, int index)
            {
                return GetBmbString(root, index, root.BmbHeader.texture_path_offset_);
            }

            public static string ModelNameFromIndex(Resources.Root root, int index)
            {
                return GetBmbString(root, index, root.BmbHeader.model_name_offset_);
            }
            public static string ModelPathFromIndex(Resources.Root root, int index)
            {
                return GetBmbString(root, index, root.BmbHeader.model_path_offset_);
            }
            public static string ModelTextureNameFromIndex(Resources.Root root, int index)
            {
                return GetBmbString(root, index, root.BmbHeader.model_texture_name_offset_);
            }
            public static string ModelTexturePathFromIndex(Resources.Root root, int index)
            {
                return GetBmbString(root, index, root.BmbHeader.model_texture_path_offset_);
            }

            public static string BmslnNameFromIndex(Resources.Root root, int index)
            {
                return GetBmbString(root, index, root.BmbHeader.bmsln_name_offset_);
            }
            public static string BmslnPathFromIndex(Resources.Root root, int index)
            {
                return GetBmbString(root, index, root.BmbHeader.bmsln_path_offset_);
            }

            public static int RootAdvancedFrame(Resources.Root root)
            {
                return root.BmbHeader.root_advanced_frame_value_;
            }
            /// <summary>
            /// Returns the inverse of the header's root_version1_5_value_ flag.
            /// </summary>
            public static bool RootInterChangedBm2(Resources.Root root)
            {
                return root.BmbHeader.root_version1_5_value_ == false;
            }
            public static bool RootVersion1_5(Resources.Root root)
            {
                return RootInterChangedBm2(root);
            }
            public static int TotalLifeTime(Resources.Root root)
            {
                return root.BmbHeader.root_total_lifetime_value_;
            }
            public static bool IsZSort(Resources.Root root)
            {
                return root.BmbHeader.root_whole_z_sort_value_;
            }
            public static int RootLife(Resources.Root root)
            {
                return root.BmbHeader.root_life_value_;
            }
            public static void UpdateBmb(UpdateBmbInfo info, Resources.Root root)
            {

            }


            //base
            //------------------
            public partial class Base
            {
                //member
                //------------------
                MathUtil.IBMBinaryReader binaryReader;


                /// 特定タイプがあるものだけ有効
                EffectSystem.fileformat.BinaryFormat.NodeHeader ___node_header;


                //property
                //------------------
                public MathUtil.IBMBinaryReader BinaryReader
                {
                    get { return binaryReader; }
                }

                /// 特定タイプがあるものだけ有効
                public EffectSystem.fileformat.BinaryFormat.NodeHeader node_header
                {
                    get
                    {
                        return ___node_header;
                    }
                    // Assigning a header also swaps the reader for the header's reader, or clears
                    // it when the header is null, so a node reads with the same byte order as its
                    // header.
                    set
                    {
                        ___node_header = value;
                        binaryReader = value != null ? value.BinaryReader : null;
                    }
                }

                /// <summary>
                /// Reads through node_header, so this throws a NullReferenceException while no
                /// header is assigned.
                /// </summary>
                public EffectSystem.NodeTypeConst NodeType { get { return node_header.node_type_; } }




                public List<Base> ChildArray()
                {
                    return node_header.ChildArray;
                }

                public void Initialize(MathUtil.IBMBinaryReader reader)
                {
                    binaryReader = reader;
                }


                /// <summary>
                /// Reads child_count_ children one after another from position. Each child's node
                /// header is read first, and a resource object matching its node type is created
                /// and appended to this node's ChildArray. The header is assigned to it, and then
                /// the child maps its own body starting from the same start_position, so it can
                /// align relative to where its header began. The children are stored in file order.
                /// </summary>
                public void ChildMapping(ref int position,
                    byte[] stream,
                    fileformat.BinaryFormat.Header header)
                {
                    // child_count_ is read from this node's own header before the loop, because
                    // the local node_header declared below hides the property inside the loop
                    // body.
                    int child_count = node_header.child_count_;



                    for (int i = 0; i < child_count; i++)
                    {
                        int start_position = position;
                        // The new header is built with this node's header as its parent;
                        // this.node_header still refers to the parent, while the plain name refers
                        // to the child.
                        fileformat.BinaryFormat.NodeHeader node_header
                            = new fileformat.BinaryFormat.NodeHeader(this.node_header);
                        Mapping(ref position, stream, ref (node_header), header);

                        // Every branch follows the same order: add the node to the parent's list,
                        // assign its header, which also hands over the reader, and then map the
                        // body. Mapping needs the reader, so the assignment must come before it.
                        switch (node_header.node_type_)
                        {
                            case NodeTypeConst.NodeTypeConst_ControlNull:
                                Resources.Null null_node
                                    = new Resources.Null();
                                this.node_header.ChildArray.Add(null_node);
                                null_node.node_header = node_header;
                                null_node.Mapping(ref position, stream, header, start_position);
                                break;
                            case NodeTypeConst.NodeTypeConst_EmitterQuad:
                                Resources.Quad quad_node
                                    = new Resources.Quad();
                                this.node_header.ChildArray.Add(quad_node);
                                quad_node.node_header = node_header;
                                quad_node.Mapping(ref position, stream, header, start_position);
                                break;
                            case NodeTypeConst.NodeTypeConst_EmitterParticle:
                                Resources.Particle particle_node
                                    = new Resources.Particle();
                                this.node_header.ChildArray.Add(particle_node);
                                particle_node.node_header = node_header;
                                particle_node.Mapping(ref position, stream, header, start_position);
                                break;
                            case NodeTypeConst.NodeTypeConst_EmitterSimpleParticle:
                                Resources.SimpleParticle simple_particle_node
                                    = new Resources.SimpleParticle();
                                this.node_header.ChildArray.Add(simple_particle_node);
                                simple_particle_node.node_header = node_header;
                                simple_particle_node.Mapping(ref position, stream, header, start_position);
                                break;
                            case NodeTypeConst.NodeTypeConst_EmitterMassParticle:
                                Resources.MassParticle mass_particle_node
                                    = new Resources.MassParticle();
                                this.node_header.ChildArray.Add(mass_particle_node);
                                mass_particle_node.node_header = node_header;
                                mass_particle_node.Mapping(ref position, stream, header, start_position);
                                break;
                            case NodeTypeConst.NodeTypeConst_EmitterModel:
                                Resources.Model model_node
                                    = new Resources.Model();
                                this.node_header.ChildArray.Add(model_node);
                                model_node.node_header = node_header;
                                model_node.Mapping(ref position, stream, header, start_position);
                                break;
                            case NodeTypeConst.NodeTypeConst_EmitterStripe:
                                Resources.Stripe stripe_node
                                    = new Resources.Stripe();
                                this.node_header.ChildArray.Add(stripe_node);
                                stripe_node.node_header = node_header;
                                stripe_node.Mapping(ref position, stream, header, start_position);
                                break;

                            case NodeTypeConst.NodeTypeConst_FieldCollision:
                                Resources.Collision collision_node
                                    = new Resources.Collision();
                                this.node_header.ChildArray.Add(collision_node);
                                collision_node.node_header = node_header;
                                collision_node.Mapping(ref position, stream, header, start_position);
                                break;
                            case NodeTypeConst.NodeTypeConst_FieldDeceleration:
                                Resources.Deceleration deceleration_node
                                    = new Resources.Deceleration();
                                this.node_header.ChildArray.Add(deceleration_node);
                                deceleration_node.node_header = node_header;
                                deceleration_node.Mapping(ref position, stream, header, start_position);
                                break;
                            case NodeTypeConst.NodeTypeConst_FieldGoal:
                                Resources.Goal goal_node
                                    = new Resources.Goal();
                                this.node_header.ChildArray.Add(goal_node);
                                goal_node.node_header = node_header;
                                goal_node.Mapping(ref position, stream, header, start_position);
                                break;
                            case NodeTypeConst.NodeTypeConst_FieldGravity:
                                Resources.Gravity gravity_node
                                    = new Resources.Gravity();
                                this.node_header.ChildArray.Add(gravity_node);
                                gravity_node.node_header = node_header;
                                gravity_node.Mapping(ref position, stream, header, start_position);
                                break;
                            case NodeTypeConst.NodeTypeConst_FieldRadialpower:
                                Resources.Radialpower radialpower_node
                                    = new Resources.Radialpower();
                                this.node_header.ChildArray.Add(radialpower_node);
                                radialpower_node.node_header = node_header;
                                radialpower_node.Mapping(ref position, stream, header, start_position);
                                break;
                            case NodeTypeConst.NodeTypeConst_FieldVortex:
                                Resources.Vortex vortex_node
                                    = new Resources.Vortex();
                                this.node_header.ChildArray.Add(vortex_node);
                                vortex_node.node_header = node_header;
                                vortex_node.Mapping(ref position, stream, header, start_position);
                                break;
                            case NodeTypeConst.NodeTypeConst_FieldWind:
                                Resources.Wind wind_node
                                    = new Resources.Wind();
                                this.node_header.ChildArray.Add(wind_node);
                                wind_node.node_header = node_header;
                                wind_node.Mapping(ref position, stream, header, start_position);
                                break;

                            case NodeTypeConst.NodeTypeConst_ObjectReference:
                                Resources.Reference ref_node
                                    = new Resources.Reference();
                                this.node_header.ChildArray.Add(ref_node);
                                ref_node.node_header = node_header;
                                ref_node.Mapping(ref position, stream, header, start_position);
                                break;

                            // An unknown node type fails the assertion and adds no child.
                            default:
                                MathUtil.ML_ASSERT(false);
                                break;
                        }
                    }
                }

                /// <summary>
                /// Pads the bytes read since start_position up to MathUtil.align's 16-byte
                /// boundary. For example, if 37 bytes have been read and align gives 48, position
                /// moves forward 11. If 32 bytes have been read, align gives 32 and nothing is
                /// added.
                /// </summary>
                protected void AlignFilePosition(ref int position, int start_position)
                {
                    int processed_count = position - start_position;
                    int align_count = MathUtil.align(processed_count, 16) - processed_count;
                    position += align_count;
                }


                /// <summary>
                /// Reads a node header in its fixed layout: type, byte size, child count, flag and
                /// three padding fields. Those are followed by an 8-byte extension area, an int and
                /// a uint, which are read into locals and dropped only so that position moves past
                /// them.
                /// </summary>
                public void Mapping(ref int position, byte[] stream, ref fileformat.BinaryFormat.NodeHeader v, fileformat.BinaryFormat.Header header)
                {
                    Mapping(ref position, stream, ref (v.node_type_), header);
                    Mapping(ref position, stream, ref (v.byte_size_), header);
                    Mapping(ref position, stream, ref (v.child_count_), header);
                    Mapping(ref position, stream, ref (v.flag_), header);
                    Mapping(ref position, stream, ref (v.pad_8_0), header);
                    Mapping(ref position, stream, ref (v.pad_8_1), header);
                    Mapping(ref position, stream, ref (v.pad_8_2), header);
                    /// NodeHeader拡張領域
                    int _hoge1 = 0;
                    Mapping(ref position, stream, ref _hoge1, header);
                    uint _hoge2 = 0;
                    Mapping(ref position, stream, ref _hoge2, header);
                }
                /// <summary>
                /// The field holds a 4-byte offset, not the text itself. The string is fetched from
                /// that offset, the header's string_offset_ is passed along, and position moves on
                /// by 4.
                /// </summary>
                protected void Mapping(ref int position, byte[] stream, ref string v, fileformat.BinaryFormat.Header header)
                {
                    uint string_offset = binaryReader.ReadUInt32(stream, position);
                    v = binaryReader.ReadString(stream, (int)string_offset, (int)header.string_offset_);
                    position += sizeof(uint);
                }
                /// <summary>
                /// Every enum overload reads 4 bytes but advances by sizeof of the enum, which
                /// equals its underlying type's size. The two agree only while the enum keeps a
                /// 4-byte underlying type such as the default int.
                /// </summary>
                protected void Mapping(ref int position, byte[] stream, ref NodeTypeConst v, fileformat.BinaryFormat.Header header)
                {
                    v = (NodeTypeConst)binaryReader.ReadUInt32(stream, position);
                    position += sizeof(NodeTypeConst);
                }
                /// <summary>
                /// The ref parameter must match the field's type exactly, so each enum field type
                /// needs its own overload here to be mapped.
                /// </summary>
                protected void Mapping(ref int position, byte[] stream, ref EmitterTypeConst v, fileformat.BinaryFormat.Header header)
                {
                    v = (EmitterTypeConst)binaryReader.ReadUInt32(stream, position);
                    position += sizeof(EmitterTypeConst);
                }
                protected void Mapping(ref int position, byte[] stream, ref ExpirationTypeConst v, fileformat.BinaryFormat.Header header)
                {
                    v = (ExpirationTypeConst)binaryReader.ReadUInt32(stream, position);
                    position += sizeof(ExpirationTypeConst);
                }
                /// <summary>
                /// The parent-influence decoders for translate, rotate, scale, alpha and matrix all
                /// follow the same read-cast-advance pattern.
                /// </summary>
                protected void Mapping(ref int position, byte[] stream, ref TranslateParentNodeInfluenceTypeConst v, fileformat.BinaryFormat.Header header)
                {
                    v = (TranslateParentNodeInfluenceTypeConst)binaryReader.ReadUInt32(stream, position);
                    position += sizeof(TranslateParentNodeInfluenceTypeConst);
                }

                protected void Mapping(ref int position, byte[] stream, ref RotateParentNodeInfluenceTypeConst v, fileformat.BinaryFormat.Header header)
                {
                    v = (RotateParentNodeInfluenceTypeConst)binaryReader.ReadUInt32(stream, position);
                    position += sizeof(RotateParentNodeInfluenceTypeConst);
                }

                protected void Mapping(ref int position, byte[] stream, ref ScaleParentNodeInfluenceTypeConst v, fileformat.BinaryFormat.Header header)
                {
                    v = (ScaleParentNodeInfluenceTypeConst)binaryReader.ReadUInt32(stream, position);
                    position += sizeof(ScaleParentNodeInfluenceTypeConst);
                }

                protected void Mapping(ref int position, byte[] stream, ref AlphaParentNodeInfluenceTypeConst v, fileformat.BinaryFormat.Header header)
                {
                    v = (AlphaParentNodeInfluenceTypeConst)binaryReader.ReadUInt32(stream, position);
                    position += sizeof(AlphaParentNodeInfluenceTypeConst);
                }
                protected void Mapping(ref int position, byte[] stream, ref MatrixParentNodeInfluenceTypeConst v, fileformat.BinaryFormat.Header header)
                {
                    v = (MatrixParentNodeInfluenceTypeConst)binaryReader.ReadUInt32(stream, position);
                    position += sizeof(MatrixParentNodeInfluenceTypeConst);
                }

                /// <summary>
                /// The field-related decoders from here through FieldAxisTypeConst use the same
                /// 4-byte read and cast; the value is not checked against the enum's defined
                /// members.
                /// </summary>
                protected void Mapping(ref int position, byte[] stream, ref FieldGoalShapeTypeConst v, fileformat.BinaryFormat.Header header)
                {
                    v = (FieldGoalShapeTypeConst)binaryReader.ReadUInt32(stream, position);
                    position += sizeof(FieldGoalShapeTypeConst);
                }
                protected void Mapping(ref int position, byte[] stream, ref FieldTypeConst v, fileformat.BinaryFormat.Header header)
                {
                    v = (FieldTypeConst)binaryReader.ReadUInt32(stream, position);
                    position += sizeof(FieldTypeConst);
                }

                protected void Mapping(ref int position, byte[] stream, ref FieldCollisionShapeTypeConst v, fileformat.BinaryFormat.Header header)
                {
                    v = (FieldCollisionShapeTypeConst)binaryReader.ReadUInt32(stream, position);
                    position += sizeof(FieldCollisionShapeTypeConst);
                }
                protected void Mapping(ref int position, byte[] stream, ref FieldPlaneTypeConst v, fileformat.BinaryFormat.Header header)
                {
                    v = (FieldPlaneTypeConst)binaryReader.ReadUInt32(stream, position);
                    position += sizeof(FieldPlaneTypeConst);
                }
                protected void Mapping(ref int position, byte[] stream, ref FieldPlaneShapeTypeConst v, fileformat.BinaryFormat.Header header)
                {
                    v = (FieldPlaneShapeTypeConst)binaryReader.ReadUInt32(stream, position);
                    position += sizeof(FieldPlaneShapeTypeConst);
                }
                protected void Mapping(ref int position, byte[] stream, ref FieldJudgeTypeConst v, fileformat.BinaryFormat.Header header)
                {
                    v = (FieldJudgeTypeConst)binaryReader.ReadUInt32(stream, position);
                    position += sizeof(FieldJudgeTypeConst);
                }
                protected void Mapping(ref int position, byte[] stream, ref FieldCollisionSizeTypeConst v, fileformat.BinaryFormat.Header header)
                {
                    v = (FieldCollisionSizeTypeConst)binaryReader.ReadUInt32(stream, position);
                    position += sizeof(FieldCollisionSizeTypeConst);
                }
                protected void Mapping(ref int position, byte[] stream, ref FieldPosTypeConst v, fileformat.BinaryFormat.Header header)
                {
                    v = (FieldPosTypeConst)binaryReader.ReadUInt32(stream, position);
                    position += sizeof(FieldPosTypeConst);
                }
                protected void Mapping(ref int position, byte[] stream, ref FieldCollisionSlopeTypeConst v, fileformat.BinaryFormat.Header header)
                {
                    v = (FieldCollisionSlopeTypeConst)binaryReader.ReadUInt32(stream, position);
                    position += sizeof(FieldCollisionSlopeTypeConst);
                }
                protected void Mapping(ref int position, byte[] stream, ref FieldMagnitudeTypeConst v, fileformat.BinaryFormat.Header header)
                {
                    v = (FieldMagnitudeTypeConst)binaryReader.ReadUInt32(stream, position);
                    position += sizeof(FieldMagnitudeTypeConst);
                }
                protected void Mapping(ref int position, byte[] stream, ref FieldDirectionTypeConst v, fileformat.BinaryFormat.Header header)
                {
                    v = (FieldDirectionTypeConst)binaryReader.ReadUInt32(stream, position);
                    position += sizeof(FieldDirectionTypeConst);
                }
                protected void Mapping(ref int position, byte[] stream, ref FieldAreaTypeConst v, fileformat.BinaryFormat.Header header)
                {
                    v = (FieldAreaTypeConst)binaryReader.ReadUInt32(stream, position);
                    position += sizeof(FieldAreaTypeConst);
                }
                protected void Mapping(ref int position, byte[] stream, ref FieldPositionTypeConst v, fileformat.BinaryFormat.Header header)
                {
                    v = (FieldPositionTypeConst)binaryReader.ReadUInt32(stream, position);
                    position += sizeof(FieldPositionTypeConst);
                }
                protected void Mapping(ref int position, byte[] stream, ref FieldInfluenceTypeConst v, fileformat.BinaryFormat.Header header)
                {
                    v = (FieldInfluenceTypeConst)binaryReader.ReadUInt32(stream, position);
                    position += sizeof(FieldInfluenceTypeConst);
                }
                protected void Mapping(ref int position, byte[] stream, ref FieldAxisTypeConst v, fileformat.BinaryFormat.Header header)
                {
                    v = (FieldAxisTypeConst)binaryReader.ReadUInt32(stream, position);
                    position += sizeof(FieldAxisTypeConst);
                }

                /// <summary>
                /// The object, generate, transform and drawing-state decoders below, down to
                /// DepthTestTypeConst, use the same pattern, and each one moves the shared position
                /// that later reads depend on.
                /// </summary>
                protected void Mapping(ref int position, byte[] stream, ref ObjectTypeConst v, fileformat.BinaryFormat.Header header)
                {
                    v = (ObjectTypeConst)binaryReader.ReadUInt32(stream, position);
                    position += sizeof(ObjectTypeConst);
                }
                protected void Mapping(ref int position, byte[] stream, ref GenerateTypeConst v, fileformat.BinaryFormat.Header header)
                {
                    v = (GenerateTypeConst)binaryReader.ReadUInt32(stream, position);
                    position += sizeof(GenerateTypeConst);
                }
                protected void Mapping(ref int position, byte[] stream, ref RandomSeedTypeConst v, fileformat.BinaryFormat.Header header)
                {
                    v = (RandomSeedTypeConst)binaryReader.ReadUInt32(stream, position);
                    position += sizeof(RandomSeedTypeConst);
                }
                protected void Mapping(ref int position, byte[] stream, ref GenerateShapeTypeConst v, fileformat.BinaryFormat.Header header)
                {
                    v = (GenerateShapeTypeConst)binaryReader.ReadUInt32(stream, position);
                    position += sizeof(GenerateShapeTypeConst);
                }
                protected void Mapping(ref int position, byte[] stream, ref TranslateTypeConst v, fileformat.BinaryFormat.Header header)
                {
                    v = (TranslateTypeConst)binaryReader.ReadUInt32(stream, position);
                    position += sizeof(TranslateTypeConst);
                }
                protected void Mapping(ref int position, byte[] stream, ref RotateTypeConst v, fileformat.BinaryFormat.Header header)
                {
                    v = (RotateTypeConst)binaryReader.ReadUInt32(stream, position);
                    position += sizeof(RotateTypeConst);
                }
                protected void Mapping(ref int position, byte[] stream, ref ScaleTypeConst v, fileformat.BinaryFormat.Header header)
                {
                    v = (ScaleTypeConst)binaryReader.ReadUInt32(stream, position);
                    position += sizeof(ScaleTypeConst);
                }
                protected void Mapping(ref int position, byte[] stream, ref ColorTypeConst v, fileformat.BinaryFormat.Header header)
                {
                    v = (ColorTypeConst)binaryReader.ReadUInt32(stream, position);
                    position += sizeof(ColorTypeConst);
                }
                protected void Mapping(ref int position, byte[] stream, ref BlendTypeConst v, fileformat.BinaryFormat.Header header)
                {
                    v = (BlendTypeConst)binaryReader.ReadUInt32(stream, position);
                    position += sizeof(BlendTypeConst);
                }
                protected void Mapping(ref int position, byte[] stream, ref BlendAlphaTypeConst v, fileformat.BinaryFormat.Header header)
                {
                    v = (BlendAlphaTypeConst)binaryReader.ReadUInt32(stream, position);
                    position += sizeof(BlendAlphaTypeConst);
                }
                protected void Mapping(ref int position, byte[] stream, ref TransformTypeConst v, fileformat.BinaryFormat.Header header)
                {
                    v = (TransformTypeConst)binaryReader.ReadUInt32(stream, position);
                    position += sizeof(TransformTypeConst);
                }
                protected void Mapping(ref int position, byte[] stream, ref QuadTypeConst v, fileformat.BinaryFormat.Header header)
                {
                    v = (QuadTypeConst)binaryReader.ReadUInt32(stream, position);
                    position += sizeof(QuadTypeConst);
                }
                protected void Mapping(ref int position, byte[] stream, ref ModelTypeConst v, fileformat.BinaryFormat.Header header)
                {
                    v = (ModelTypeConst)binaryReader.ReadUInt32(stream, position);
                    position += sizeof(ModelTypeConst);
                }
                protected void Mapping(ref int position, byte[] stream, ref StripeTypeConst v, fileformat.BinaryFormat.Header header)
                {
                    v = (StripeTypeConst)binaryReader.ReadUInt32(stream, position);
                    position += sizeof(StripeTypeConst);
                }
                protected void Mapping(ref int position, byte[] stream, ref FacingTypeConst v, fileformat.BinaryFormat.Header header)
                {
                    v = (FacingTypeConst)binaryReader.ReadUInt32(stream, position);
                    position += sizeof(FacingTypeConst);
                }
                protected void Mapping(ref int position, byte[] stream, ref AlphaTestTypeConst v, fileformat.BinaryFormat.Header header)
                {
                    v = (AlphaTestTypeConst)binaryReader.ReadUInt32(stream, position);
                    position += sizeof(AlphaTestTypeConst);
                }
                /// <summary>
                /// Last of the enum decoders; any value outside the defined members is stored as is
                /// after the cast.
                /// </summary>
                protected void Mapping(ref int position, byte[] stream, ref DepthTestTypeConst v, fileformat.BinaryFormat.Header header)
                {
                    v = (DepthTestTypeConst)binaryReader.ReadUInt32(stream, position);
                    position += sizeof(DepthTestTypeConst);
                }

            }
        }
    }
}
