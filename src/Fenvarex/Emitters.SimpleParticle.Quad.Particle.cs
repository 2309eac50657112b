/*
 * Runs three emitter kinds: SimpleParticle, Quad and Particle. Each splits one flat node buffer
 * into equal slices, one slice per generator. FixGenCount sizes those slices from the resource and
 * the parent's generator count. InitializePrimGenerator binds a generator to a parent and to its
 * slice. Each frame, UpdateGenerator turns a fractional spawn count into index ranges, and for
 * each range it calls ActivateNodeDependParent and then ActivateNode. The update, field and vertex
 * passes then walk the live nodes through active_node_index_. All the methods share res_, random_,
 * generator_array_, packet_array_, parent_info_array_ and field_buffer_ inherited from
 * emitter.Base.
 */
using System;
using System.Collections.Generic;

using Microsoft.Xna.Framework.Graphics;
namespace Fenvarex
{
	public partial class EffectSystem
	{
		public partial class SceneObjects
		{
			public partial class emitter
			{
				public partial class SimpleParticle : EffectSystem.SceneObjects.emitter.Base
				{
					/// <summary>
					/// Picks 0, 1 or 2 from the two derive flags of the resource. The same flags
					/// later decide whether ActivateNodeDependParent touches packet_array_ and
					/// whether MakeDeriveMatrix does any work.
					/// </summary>
					protected override int PacketSize()
					{
						// When every node derives from its parent node, ActivateNodeDependParent
						// never reads a packet, so the size is 0.
						if (EffectSystem.SceneObjects.ObjectBase.IsAllDeriveParentNode(res_))
						{
							return 0;
						}
						else
						{
							if (EffectSystem.SceneObjects.ObjectBase.IsAllDeriveGenerateParentNode(res_))
							{
								return 1;
							}
							else
							{
								return 2;
							}
						}
					}
					/// <summary>
					/// Registers this emitter's sort priority, emitter type and resource with the
					/// root node of the effect.
					/// </summary>
					public override void SetResEmitterInfo(EffectSystem.InitializeInfo initialize_info)
					{
						initialize_info.Root().SetResEmitterInfo(res_.Basic_Basic_SortPriority(), res_.Basic_Basic_EmitterType(), res_);
					}
					/// <summary>
					/// Seeds random_ from the seed type and seed stored in the resource's generate
					/// settings; the seed is reinterpreted as uint.
					/// </summary>
					public override void InitializeRandom()
					{
						InitializeRandom(res_.Generate_Basic_RandomSeedType(), (uint)res_.Generate_Basic_RandomSeed());
					}
					/// <summary>
					/// Binds the generator at current_gen_pointer_ to a new parent. This method
					/// neither advances current_gen_pointer_ nor changes active_gen_count_.
					/// </summary>
					public override void InitializePrimGenerator(EffectSystem.SceneObjects.NodeBase parent)
					{
						EffectSystem.SceneObjects.emitter.Base.PrimGenerator generator;
						// When every generator slot is in use, the slot is re-initialized in place
						// and keeps whatever buffer range it already had.
						if (active_gen_count_ == max_gen_count_)
						{
							generator = generator_array_[current_gen_pointer_];
							generator.Initialize(res_, random_, parent);
						}
						else
						{
							// A slot may still be null on its first use, so generators are created
							// lazily.
							generator = generator_array_[current_gen_pointer_];
							if (generator == null)
							{
								// Slice start = slot index × nodes per generator. With pointer 2
								// and 15 nodes per generator, the slice is nodes 30 to 44.
								generator = new EffectSystem.SceneObjects.emitter.Base.PrimGenerator(current_gen_pointer_ * max_node_count_per_gen_, max_node_count_per_gen_);
								generator.Initialize(res_, random_, parent);
								generator_array_[current_gen_pointer_] = generator;
							}
							else
							{
								// A slot that already holds a generator gets its slice recomputed
								// before Initialize, so it matches the current slot index.
								generator.SetStartBufferPoint(current_gen_pointer_ * max_node_count_per_gen_, max_node_count_per_gen_);
								generator.Initialize(res_, random_, parent);
							}
						}
					}
					/// <summary>
					/// Returns true only when at least one generator exists, every generator has
					/// produced all its children, and no node is still alive.
					/// </summary>
					public override bool IsExpired()
					{
						// With no generators yet, nothing has been emitted, so the emitter is not
						// treated as finished.
						if (active_gen_count_ == 0)
						{
							return false;
						}
						else
						{
							for (int i = 0; i < active_gen_count_; i++)
							{
								if (!(generator_array_[i].IsAllChildGenerated(res_, root_)))
								{
									return false;
								}
							}
							// All generators are done at this point, so expiry depends only on
							// whether live nodes remain.
							return (0 == active_node_count_);
						}
					}
					/// <summary>
					/// For each active generator, spawns whole nodes inside that generator's
					/// ring-shaped slice and then advances its pointers.
					/// </summary>
					public override void UpdateGenerator(EffectSystem.UpdateInfo info)
					{
						for (int i = 0; i < active_gen_count_; i++)
						{
							float generate_count;
							int node_count;
							EffectSystem.SceneObjects.emitter.Base.PrimGenerator generator = generator_array_[i];
							// The fractional count left over from the previous generator or frame
							// is added here. For example, 2.3 × 1.0 + 0.9 gives 3.2.
							generate_count = generator.Update(info, res_, random_, root_) * info.GenerateChildScale() + generate_child_remain_;
							node_count = ((int)(generate_count));
							// Truncation spawns 3 and carries 0.2. One remainder field is shared
							// by every generator in the loop and carries over from frame to frame.
							generate_child_remain_ = (generate_count) - node_count;
							if (0 < node_count)
							{
								// No more than a full slice can be spawned at once, so a range
								// never laps over itself.
								node_count = MathUtil.minimum(node_count, max_node_count_per_gen_);
								{
									int end_diff;
									// A positive end_diff means the range runs past the slice end.
									// For example, with the slice at 40 to 60, current 58 and
									// count 5, end_diff is 3.
									end_diff = generator.CurrentPointer() + node_count - generator.EndPointer();
									if (0 < end_diff)
									{
										// In that case the nodes are 58 and 59 and then 40 to 42.
										// Parent matrices are set for both pieces before either
										// piece is initialized.
										ActivateNodeDependParent(generator.CurrentPointer(), generator.EndPointer(), generator.GetParentParam());
										ActivateNodeDependParent(generator.StartPointer(), generator.StartPointer() + end_diff, generator.GetParentParam());
										ActivateNode(generator.CurrentPointer(), generator.EndPointer(), generator);
										ActivateNode(generator.StartPointer(), generator.StartPointer() + end_diff, generator);
									}
									else
									{
										ActivateNodeDependParent(generator.CurrentPointer(), generator.CurrentPointer() + node_count, generator.GetParentParam());
										ActivateNode(generator.CurrentPointer(), generator.CurrentPointer() + node_count, generator);
									}
								}
								// The pointers advance only after activation, so the activation
								// calls above see the values from before the move.
								generator.AddCurrent(node_count, max_node_count_per_gen_);
								generator.AddActive(node_count, max_node_count_per_gen_);
							}
						}
					}
					/// <summary>
					/// Records, for nodes [start, end), the parent transform they are attached to,
					/// in the form the derive mode chooses.
					/// </summary>
					protected override void ActivateNodeDependParent(int start_node_num, int end_node_num, EffectSystem.Primitives.ParentParam parent)
					{
						MathUtil.ML_ASSERT(start_node_num < end_node_num);
						// In full-derive mode, the parent's current hierarchy matrix goes straight
						// into each primitive and no packet is touched.
						if (EffectSystem.SceneObjects.ObjectBase.IsAllDeriveParentNode(res_))
						{
							EffectSystem.Primitives.CommonPrimitiveManipulator.SetAllDriveParentMatrix(prim_param_array_, start_node_num, end_node_num, parent.Base().HierarchyMatrix(), parent.Base().HierarchyMatrixRowLength());
						}
						else
						{
							// The packet at the first index of the range holds one snapshot of the
							// parent matrix, taken at spawn time, for the whole range.
							EffectSystem.Primitives.Packet packet = packet_array_[start_node_num];
							packet.generate_time_hierarchy_parent_matrix_.@set(parent.Base().HierarchyMatrix());
							packet.generate_time_hierarchy_parent_matrix_row_length_.@set(parent.Base().HierarchyMatrixRowLength());
							// The snapshot is adjusted according to the resource before it is
							// copied into any primitive.
							EffectSystem.SceneObjects.ObjectBase.FixGenerateTimeMatix(packet.generate_time_hierarchy_parent_matrix_, res_);
							// Generate-parent mode copies the snapshot into the primitives as the
							// parent matrix. Otherwise it is stored as the generate-time parent
							// matrix.
							if (EffectSystem.SceneObjects.ObjectBase.IsAllDeriveGenerateParentNode(res_))
							{
								EffectSystem.Primitives.CommonPrimitiveManipulator.SetAllDriveParentMatrix(prim_param_array_, start_node_num, end_node_num, packet.generate_time_hierarchy_parent_matrix_, packet.generate_time_hierarchy_parent_matrix_row_length_);
							}
							else
							{
								EffectSystem.Primitives.CommonPrimitiveManipulator.SetAllDriveGenerateTimeParentMatrix(prim_param_array_, start_node_num, end_node_num, packet.generate_time_hierarchy_parent_matrix_, packet.generate_time_hierarchy_parent_matrix_row_length_);
							}
						}
						// Each node keeps a reference to its parent param. MakeDeriveMatrix passes
						// these to SetDriveMatrix.
						for (int i = start_node_num;
						i < end_node_num; ++i)
						{
							parent_info_array_[i] = parent;
						}
					}
					/// <summary>
					/// Initializes the primitives in [start, end) and resets the per-node field
					/// state of each child in the resource.
					/// </summary>
					protected override void ActivateNode(int start_node_num, int end_node_num, EffectSystem.SceneObjects.emitter.Base.PrimGenerator gen)
					{
						MathUtil.ML_ASSERT(start_node_num < end_node_num);
						// Besides the emitter's own random_, initialization receives the static
						// root seed from RootNodeBase.
						EffectSystem.Primitives.simpleparticle.PrimitiveManipulator.Initialize(prim_param_array_, start_node_num, end_node_num, res_, random_, EffectSystem.SceneObjects.RootNodeBase.RandomSeed());
						// field_buffer_ can be null, and then only the primitives are initialized.
						if (field_buffer_ != null)
						{
							List<EffectSystem.fileformat.BinaryFormat.Base> child_array;
							child_array = Res().ChildArray();
							int child_size;
							child_size = child_array.Count;
							for (int i = start_node_num; i < end_node_num; i++)
							{
								for (int j = 0; j < child_size; j++)
								{
									// Field slots are stored node-major. With 3 children, node 5's
									// child 2 lives at 5 × 3 + 2 = 17.
									field_buffer_[i * child_size + j].Initialize(Res().ChildArray()[j], random_);
								}
							}
						}
					}
					/// <summary>
					/// Recomputes parent-derived matrices for live nodes, but only when neither
					/// derive flag is set, which is the case where PacketSize returns 2.
					/// </summary>
					protected override void MakeDeriveMatrix()
					{
						if (0 < active_node_count_)
						{
							// Both derive modes write their matrices once, at activation, so there
							// is nothing to redo each frame.
							if (EffectSystem.SceneObjects.ObjectBase.IsAllDeriveParentNode(res_))
							{
								return;
							}
							if (EffectSystem.SceneObjects.ObjectBase.IsAllDeriveGenerateParentNode(res_))
							{
								return;
							}
							EffectSystem.Primitives.simpleparticle.PrimitiveManipulator.SetDriveMatrix(packet_array_, prim_param_array_, active_node_count_, active_node_index_, res_, parent_info_array_);
						}
					}
					/// <summary>
					/// Updates buffer slots [begin, end) and returns how many are still alive.
					/// offset_index is passed through to the manipulator together with
					/// active_node_index_.
					/// </summary>
					protected override int UpdatePrimitive(EffectSystem.UpdateInfo info, int begin, int end, int offset_index)
					{
						MathUtil.ML_ASSERT(begin <= end);
						MathUtil.ML_ASSERT(end <= max_node_count_);
						int live_node_count;
						live_node_count = 0;
						// With no primitive list allocated, the count stays 0.
						if (prim_param_array_ != null)
						{
							live_node_count = EffectSystem.Primitives.simpleparticle.PrimitiveManipulator.Update(prim_param_array_, begin, end, active_node_index_, offset_index, info, res_, random_);
						}
						return live_node_count;
					}
					/// <summary>
					/// Advances every child field of each live node, using that node's life rate
					/// and random seed.
					/// </summary>
					protected override void UpdateField(EffectSystem.UpdateInfo info)
					{
						if (field_buffer_ != null)
						{
							List<EffectSystem.fileformat.BinaryFormat.Base> child_array;
							child_array = Res().ChildArray();
							int child_size;
							child_size = child_array.Count;
							for (int i = 0; i < active_node_count_; i++)
							{
								int offset;
								// active_node_index_ maps the i-th live node to its buffer slot.
								// That slot, not i, indexes both the primitive and the field
								// slots.
								offset = active_node_index_[i];
								EffectSystem.Primitives.simpleparticle.Primitive primitive;
								primitive = prim_param_array_[offset];
								EffectSystem.PrimitiveUpdateInfo primitive_info;
								// PrimitiveUpdateInfo is a value type, so filling both of its
								// fields here makes it usable without new.
								primitive_info.life_rate_ = primitive.LifeRate();
								primitive_info.random_seed_ = primitive.random_seed_;
								for (int child_index = 0; child_index < child_size; child_index++)
								{
									field_buffer_[offset * child_size + child_index].Update(info, Res().ChildArray()[child_index], primitive_info);
								}
							}
						}
					}
					/// <summary>
					/// For each live node, clears the accumulated field result and then lets each
					/// child field add to it.
					/// </summary>
					protected override void PrepareField(EffectSystem.UpdateInfo info)
					{
						if (field_buffer_ != null)
						{
							List<EffectSystem.fileformat.BinaryFormat.Base> child_array;
							child_array = Res().ChildArray();
							int child_size;
							child_size = child_array.Count;
							for (int i = 0; i < active_node_count_; i++)
							{
								int offset;
								offset = active_node_index_[i];
								EffectSystem.Primitives.simpleparticle.Primitive primitive;
								primitive = prim_param_array_[offset];
								EffectSystem.PrimitiveUpdateInfo primitive_info;
								primitive_info.life_rate_ = primitive.LifeRate();
								primitive_info.random_seed_ = primitive.random_seed_;
								// Reset must come before the child loop, because every Prepare
								// call receives field_info_ by ref and writes into it.
								primitive.field_info_.Reset();
								for (int child_index = 0; child_index < child_size; child_index++)
								{
									// Each child gets the node's parent matrix, translation,
									// scale, life rate and previous position.
									field_buffer_[offset * child_size + child_index].Prepare(ref primitive.field_info_, Res().ChildArray()[child_index], info, root_, primitive.GetParentMatrix(), primitive.translate_, primitive.scale_.value_, primitive.LifeRate(), primitive.GetPreviousPosition());
								}
							}
						}
					}
					/// <summary>
					/// Z-sorts the live nodes, then writes vertices one generator at a time. Each
					/// run uses its own vertex allocation and its parent's colour.
					/// </summary>
					protected override void MakeVertex(EffectSystem.Drawing.Interface dst, EffectSystem.DrawInfo info)
					{
						if (0 < active_node_count_)
						{
							EffectSystem.WholeZInfo zinfo;
							// A new z-info is created on every call here, whereas Quad reuses one
							// static instance.
							zinfo = new EffectSystem.WholeZInfo();
							zinfo.is_enabled_ = root_.IsEnableZSort();
							zinfo.vertex_head_ = root_.VertexBuffer(ResourceEmitterIndex(), 0);
							zinfo.prim_vtx_size_ = dst.VertexBufferSize(1);
							zinfo.emitter_index_ = ResourceEmitterIndex();
							// ZSort receives the vertex head and the per-primitive vertex size
							// from VertexBufferSize(1), along with prim_z_list_.
							EffectSystem.Primitives.simpleparticle.PrimitiveManipulator.ZSort(prim_param_array_, active_node_count_, active_node_index_, info, res_, zinfo, prim_z_list_);
							// drawInfo goes back to black, index 0 and the root's colour scale and
							// offset before any generator writes its colour.
							drawInfo.parent_color_.@set(MathUtil.color_rgba.Black);
							drawInfo.index_ = 0;
							drawInfo.color_scale_.@set(root_.ColorScale());
							drawInfo.offset_position_.@set(root_.OffsetPosition());
							// The root's translation is extracted into the static translateVector
							// and then copied into facing_position_.
							root_.HierarchyMatrix().translate(ref translateVector);
							drawInfo.facing_position_.@set(translateVector);
							EffectSystem.Primitives.simpleparticle.PrimitiveManipulator.SetFacingSetting(drawInfo, info, res_);
							dst.PrepareBeginMakeVertex(root_, ResourceEmitterIndex());
							int active_node_head;
							active_node_head = 0;
							// Generators are visited in slot order. active_node_head marks where
							// each generator's run starts in active_node_index_.
							for (int gen_index = 0; gen_index < active_gen_count_; gen_index++)
							{
								EffectSystem.SceneObjects.emitter.Base.PrimGenerator generator;
								int all_active_node_count;
								generator = generator_array_[gen_index];
								// A generator with no live nodes this frame opens no Begin/End
								// pair and allocates nothing.
								all_active_node_count = generator.ActiveCountPerFrame();
								if (all_active_node_count == 0)
								{
									continue;
								}
								dst.BeginMakeVertex(root_, ResourceEmitterIndex());
								{
									int vtx_allocated_head;
									// Asks for enough vertex space for this generator's nodes. A
									// result of -1 means no space was allocated.
									vtx_allocated_head = root_.VertexBuffer(ResourceEmitterIndex(), dst.VertexBufferSize(all_active_node_count));
									// Vertices are written only when the resource's display flag
									// is on and the allocation succeeded.
									if (res_.Basic_Meta_Display() && vtx_allocated_head != -1)
									{
										drawInfo.all_active_child_count_ = all_active_node_count;
										drawInfo.parent_color_.@set(generator.GetParentParam().ParentColor());
										// dst is cast to the SimpleParticle drawer, so passing any
										// other drawer type throws InvalidCastException.
										EffectSystem.Primitives.simpleparticle.PrimitiveManipulator.MakeVertex(((EffectSystem.Drawing.SimpleParticle)(dst)), prim_param_array_, all_active_node_count, active_node_index_, active_node_head, info, drawInfo, res_, vtx_allocated_head, root_.IsEnabledBm2());
										// The head advances by the count just drawn, so the next
										// generator starts after this run.
										active_node_head += all_active_node_count;
									}
								}
								dst.EndMakeVertex(root_, ResourceEmitterIndex());
							}
							dst.PrepareEndMakeVertex(root_, ResourceEmitterIndex());
						}
					}
					public override EffectSystem.fileformat.BinaryFormat.Base Res()
					{
						return res_;
					}
					/// <summary>
					/// Static scratch vector shared by every SimpleParticle instance and
					/// overwritten on each MakeVertex call.
					/// </summary>
					private static MathUtil.vector3d translateVector = new MathUtil.vector3d();
				}
				/// <summary>
				/// Quad emitter: the same generator, activation and vertex flow as SimpleParticle,
				/// applied to QuadPrimitives and the Quad drawer.
				/// </summary>
				public class Quad : EffectSystem.SceneObjects.emitter.Base
				{
					/// <summary>
					/// Accepts a base resource and casts it to Resources.Quad. Any other resource
					/// type throws InvalidCastException.
					/// </summary>
					public Quad(EffectSystem.fileformat.BinaryFormat.Base res)
					{
						res_ = ((EffectSystem.Resources.Quad)(res));
						// drawInfo lives for the whole life of the emitter and is reset on each
						// MakeVertex call.
						drawInfo = new EffectSystem.PacketDrawInfo();
						drawInfo.Initialize();
					}
					/// <summary>
					/// Sizes the buffers from the parent's generator count and returns the
					/// resource's total life span.
					/// </summary>
					public override int FixGenCount(EffectSystem.InitialAllocInfo info, float gen_scale)
					{
						max_gen_count_ = info.ParentMaxGenCount();
						// Nodes per generator = total spawn count × gen_scale, truncated. For
						// example, 30 × 0.5 gives 15.
						max_node_count_per_gen_ = ((int)(EffectSystem.policy.ChildGenerateTiming_Generate.CalcTotalGenerateNodeCount(res_) * gen_scale));
						// With 4 parent generators at 15 nodes each, the buffer holds 60 nodes.
						max_node_count_ = (info.ParentMaxGenCount() * max_node_count_per_gen_);
						return EffectSystem.policy.ChildGenerateTiming_Generate.CalcTotalLifeSpan(res_);
					}
					/// <summary>
					/// Makes sure at least count primitives exist, each a new
					/// QuadPrimitives.Primitive.
					/// </summary>
					protected override void AllocPrimitive(int count)
					{
						// The list is rebuilt only when it is missing or too short. A longer list
						// is kept as it is, with its old primitive objects.
						if (prim_param_array_ == null || ((prim_param_array_.Count) < count))
						{
							prim_param_array_ = new List<EffectSystem.Primitives.QuadPrimitives.Primitive>(count);
							for (int i = 0; i < count; ++i)
							{
								prim_param_array_.Add(new EffectSystem.Primitives.QuadPrimitives.Primitive());
							}
						}
					}
					/// <summary>
					/// Same three-way choice as SimpleParticle: 0 for full-derive, 1 for
					/// generate-parent-derive, 2 when packets drive per-frame matrices.
					/// </summary>
					protected override int PacketSize()
					{
						if (EffectSystem.SceneObjects.ObjectBase.IsAllDeriveParentNode(res_))
						{
							return 0;
						}
						else
						{
							if (EffectSystem.SceneObjects.ObjectBase.IsAllDeriveGenerateParentNode(res_))
							{
								return 1;
							}
							else
							{
								return 2;
							}
						}
					}
					/// <summary>
					/// Hands sort priority, emitter type and resource to the root node.
					/// </summary>
					public override void SetResEmitterInfo(EffectSystem.InitializeInfo initialize_info)
					{
						initialize_info.Root().SetResEmitterInfo(res_.Basic_Basic_SortPriority(), res_.Basic_Basic_EmitterType(), res_);
					}
					/// <summary>
					/// Seeds random_ from the resource; the seed is reinterpreted as uint.
					/// </summary>
					public override void InitializeRandom()
					{
						InitializeRandom(res_.Generate_Basic_RandomSeedType(), (uint)res_.Generate_Basic_RandomSeed());
					}
					/// <summary>
					/// Binds slot current_gen_pointer_ to parent, creating the generator on first
					/// use.
					/// </summary>
					public override void InitializePrimGenerator(EffectSystem.SceneObjects.NodeBase parent)
					{
						EffectSystem.SceneObjects.emitter.Base.PrimGenerator generator;
						// If every slot is taken, the slot is reused without recomputing its
						// buffer range.
						if (active_gen_count_ == max_gen_count_)
						{
							generator = generator_array_[current_gen_pointer_];
							generator.Initialize(res_, random_, parent);
						}
						else
						{
							generator = generator_array_[current_gen_pointer_];
							if (generator == null)
							{
								generator = new EffectSystem.SceneObjects.emitter.Base.PrimGenerator(current_gen_pointer_ * max_node_count_per_gen_, max_node_count_per_gen_);
								generator.Initialize(res_, random_, parent);
								generator_array_[current_gen_pointer_] = generator;
							}
							else
							{
								// An existing but idle generator gets its slice reset to slot
								// index × nodes per generator.
								generator.SetStartBufferPoint(current_gen_pointer_ * max_node_count_per_gen_, max_node_count_per_gen_);
								generator.Initialize(res_, random_, parent);
							}
						}
					}
					/// <summary>
					/// Expired means at least one generator exists, every generator is done
					/// spawning, and no node is alive.
					/// </summary>
					public override bool IsExpired()
					{
						if (active_gen_count_ == 0)
						{
							return false;
						}
						else
						{
							for (int i = 0; i < active_gen_count_; i++)
							{
								if (!(generator_array_[i].IsAllChildGenerated(res_, root_)))
								{
									return false;
								}
							}
							return (0 == active_node_count_);
						}
					}
					/// <summary>
					/// Turns each generator's spawn rate into whole nodes, carrying the fraction
					/// forward.
					/// </summary>
					public override void UpdateGenerator(EffectSystem.UpdateInfo info)
					{
						for (int i = 0; i < active_gen_count_; i++)
						{
							float generate_count;
							int node_count;
							EffectSystem.SceneObjects.emitter.Base.PrimGenerator generator = generator_array_[i];
							generate_count = generator.Update(info, res_, random_, root_) * info.GenerateChildScale() + generate_child_remain_;
							node_count = ((int)(generate_count));
							// The fractional part stays in generate_child_remain_, so partial
							// spawns add up across generators and frames.
							generate_child_remain_ = (generate_count) - node_count;
							if (0 < node_count)
							{
								// Capping at max_node_count_per_gen_ keeps a single spawn within
								// one lap of the slice.
								node_count = MathUtil.minimum(node_count, max_node_count_per_gen_);
								{
									int end_diff;
									end_diff = generator.CurrentPointer() + node_count - generator.EndPointer();
									// A range that crosses the slice end is split into a tail
									// piece and a piece starting at StartPointer.
									if (0 < end_diff)
									{
										ActivateNodeDependParent(generator.CurrentPointer(), generator.EndPointer(), generator.GetParentParam());
										ActivateNodeDependParent(generator.StartPointer(), generator.StartPointer() + end_diff, generator.GetParentParam());
										ActivateNode(generator.CurrentPointer(), generator.EndPointer(), generator);
										ActivateNode(generator.StartPointer(), generator.StartPointer() + end_diff, generator);
									}
									else
									{
										ActivateNodeDependParent(generator.CurrentPointer(), generator.CurrentPointer() + node_count, generator.GetParentParam());
										ActivateNode(generator.CurrentPointer(), generator.CurrentPointer() + node_count, generator);
									}
								}
								// The pointers move only after both activation calls, which read
								// the old current pointer.
								generator.AddCurrent(node_count, max_node_count_per_gen_);
								generator.AddActive(node_count, max_node_count_per_gen_);
							}
						}
					}
					/// <summary>
					/// Stores each new node's parent transform: live in full-derive mode, or as a
					/// spawn-time snapshot kept in packet_array_.
					/// </summary>
					protected override void ActivateNodeDependParent(int start_node_num, int end_node_num, EffectSystem.Primitives.ParentParam parent)
					{
						MathUtil.ML_ASSERT(start_node_num < end_node_num);
						if (EffectSystem.SceneObjects.ObjectBase.IsAllDeriveParentNode(res_))
						{
							EffectSystem.Primitives.CommonPrimitiveManipulator.SetAllDriveParentMatrix(prim_param_array_, start_node_num, end_node_num, parent.Base().HierarchyMatrix(), parent.Base().HierarchyMatrixRowLength());
						}
						else
						{
							// Only the packet at start_node_num is written. It holds one snapshot
							// for the whole range.
							EffectSystem.Primitives.Packet packet = packet_array_[start_node_num];
							packet.generate_time_hierarchy_parent_matrix_.@set(parent.Base().HierarchyMatrix());
							packet.generate_time_hierarchy_parent_matrix_row_length_.@set(parent.Base().HierarchyMatrixRowLength());
							EffectSystem.SceneObjects.ObjectBase.FixGenerateTimeMatix(packet.generate_time_hierarchy_parent_matrix_, res_);
							if (EffectSystem.SceneObjects.ObjectBase.IsAllDeriveGenerateParentNode(res_))
							{
								EffectSystem.Primitives.CommonPrimitiveManipulator.SetAllDriveParentMatrix(prim_param_array_, start_node_num, end_node_num, packet.generate_time_hierarchy_parent_matrix_, packet.generate_time_hierarchy_parent_matrix_row_length_);
							}
							else
							{
								EffectSystem.Primitives.CommonPrimitiveManipulator.SetAllDriveGenerateTimeParentMatrix(prim_param_array_, start_node_num, end_node_num, packet.generate_time_hierarchy_parent_matrix_, packet.generate_time_hierarchy_parent_matrix_row_length_);
							}
						}
						// parent_info_array_ keeps the parent of each node for the per-frame
						// SetDriveMatrix call.
						for (int i = start_node_num;
						i < end_node_num; ++i)
						{
							parent_info_array_[i] = parent;
						}
					}
					/// <summary>
					/// Initializes the quad primitives in [start, end) and then each of their child
					/// fields.
					/// </summary>
					protected override void ActivateNode(int start_node_num, int end_node_num, EffectSystem.SceneObjects.emitter.Base.PrimGenerator gen)
					{
						MathUtil.ML_ASSERT(start_node_num < end_node_num);
						EffectSystem.Primitives.QuadPrimitives.PrimitiveManipulator.Initialize(prim_param_array_, start_node_num, end_node_num, res_, random_, EffectSystem.SceneObjects.RootNodeBase.RandomSeed());
						if (field_buffer_ != null)
						{
							List<EffectSystem.fileformat.BinaryFormat.Base> child_array;
							child_array = Res().ChildArray();
							int child_size;
							child_size = child_array.Count;
							for (int i = start_node_num; i < end_node_num; i++)
							{
								for (int j = 0; j < child_size; j++)
								{
									// Slot i × child_size + j holds child j of node i.
									field_buffer_[i * child_size + j].Initialize(Res().ChildArray()[j], random_);
								}
							}
						}
					}
					/// <summary>
					/// Does per-frame parent matrix work only when packets are in use, meaning
					/// neither derive flag is set.
					/// </summary>
					protected override void MakeDeriveMatrix()
					{
						if (0 < active_node_count_)
						{
							if (EffectSystem.SceneObjects.ObjectBase.IsAllDeriveParentNode(res_))
							{
								return;
							}
							if (EffectSystem.SceneObjects.ObjectBase.IsAllDeriveGenerateParentNode(res_))
							{
								return;
							}
							// Uses the packets, the live index list and the recorded parents to
							// rebuild each live node's drive matrix.
							EffectSystem.Primitives.QuadPrimitives.PrimitiveManipulator.SetDriveMatrix(packet_array_, prim_param_array_, active_node_count_, active_node_index_, res_, parent_info_array_);
						}
					}
					/// <summary>
					/// Updates slots [begin, end) and returns the live count, or 0 when no
					/// primitives exist.
					/// </summary>
					protected override int UpdatePrimitive(EffectSystem.UpdateInfo info, int begin, int end, int offset_index)
					{
						MathUtil.ML_ASSERT(begin <= end);
						MathUtil.ML_ASSERT(end <= max_node_count_);
						int live_node_count;
						live_node_count = 0;
						if (prim_param_array_ != null)
						{
							live_node_count = EffectSystem.Primitives.QuadPrimitives.PrimitiveManipulator.Update(prim_param_array_, begin, end, active_node_index_, offset_index, info, res_, random_);
						}
						return live_node_count;
					}
					/// <summary>
					/// Updates every child field of each live quad with its life rate and seed.
					/// </summary>
					protected override void UpdateField(EffectSystem.UpdateInfo info)
					{
						if (field_buffer_ != null)
						{
							List<EffectSystem.fileformat.BinaryFormat.Base> child_array;
							child_array = Res().ChildArray();
							int child_size;
							child_size = child_array.Count;
							for (int i = 0; i < active_node_count_; i++)
							{
								int offset;
								// The slot from active_node_index_ indexes both prim_param_array_
								// and field_buffer_.
								offset = active_node_index_[i];
								EffectSystem.Primitives.QuadPrimitives.Primitive primitive;
								primitive = prim_param_array_[offset];
								EffectSystem.PrimitiveUpdateInfo primitive_info;
								primitive_info.life_rate_ = primitive.LifeRate();
								primitive_info.random_seed_ = primitive.random_seed_;
								for (int child_index = 0; child_index < child_size; child_index++)
								{
									field_buffer_[offset * child_size + child_index].Update(info, Res().ChildArray()[child_index], primitive_info);
								}
							}
						}
					}
					/// <summary>
					/// Resets and refills the accumulated field info of each live quad.
					/// </summary>
					protected override void PrepareField(EffectSystem.UpdateInfo info)
					{
						if (field_buffer_ != null)
						{
							// Declared once outside the loop; both fields are overwritten for
							// every node before use.
							EffectSystem.PrimitiveUpdateInfo primitive_info;
							List<EffectSystem.fileformat.BinaryFormat.Base> child_array;
							child_array = Res().ChildArray();
							int child_size;
							child_size = child_array.Count;
							for (int i = 0; i < active_node_count_; i++)
							{
								int offset = active_node_index_[i];
								EffectSystem.Primitives.QuadPrimitives.Primitive primitive;
								primitive = prim_param_array_[offset];
								primitive_info.life_rate_ = primitive.LifeRate();
								primitive_info.random_seed_ = primitive.random_seed_;
								primitive.field_info_.Reset();
								for (int child_index = 0; child_index < child_size; child_index++)
								{
									// Unlike SimpleParticle, only the X component of the quad's
									// scale is passed as the scale argument.
									field_buffer_[offset * child_size + child_index].Prepare(ref primitive.field_info_, Res().ChildArray()[child_index], info, root_, primitive.GetParentMatrix(), primitive.translate_, primitive.scale_.value_.X, primitive.LifeRate(), primitive.GetPreviousPosition());
								}
							}
						}
					}
					/// <summary>
					/// Z-sorts the live quads and writes vertices for each generator that has nodes
					/// this frame.
					/// </summary>
					protected override void MakeVertex(EffectSystem.Drawing.Interface dst, EffectSystem.DrawInfo info)
					{
						if (0 < active_node_count_)
						{
							// t_zinfo is static, so every Quad shares it, and each call rewrites
							// all four of its fields before ZSort.
							t_zinfo.is_enabled_ = root_.IsEnableZSort();
							t_zinfo.vertex_head_ = root_.VertexBuffer(ResourceEmitterIndex(), 0);
							t_zinfo.prim_vtx_size_ = dst.VertexBufferSize(1);
							t_zinfo.emitter_index_ = ResourceEmitterIndex();
							// ZSort works on the live index list and prim_z_list_, with the root's
							// z-sort flag and vertex head as inputs.
							EffectSystem.Primitives.QuadPrimitives.PrimitiveManipulator.ZSort(prim_param_array_, active_node_count_, active_node_index_, info, res_, t_zinfo, prim_z_list_);
							drawInfo.parent_color_.@set(MathUtil.color_rgba.Black);
							drawInfo.index_ = 0;
							drawInfo.color_scale_.@set(root_.ColorScale());
							drawInfo.offset_position_.@set(root_.OffsetPosition());
							root_.HierarchyMatrix().translate(ref translateVector);
							drawInfo.facing_position_.@set(translateVector);
							EffectSystem.Primitives.QuadPrimitives.PrimitiveManipulator.SetFacingSetting(drawInfo, info, res_);
							dst.PrepareBeginMakeVertex(root_, ResourceEmitterIndex());
							int active_node_head;
							active_node_head = 0;
							for (int gen_index = 0; gen_index < active_gen_count_; gen_index++)
							{
								EffectSystem.SceneObjects.emitter.Base.PrimGenerator generator = generator_array_[gen_index];
								int all_active_node_count;
								// ActiveCountPerFrame gives the length of this generator's run in
								// active_node_index_.
								all_active_node_count = generator.ActiveCountPerFrame();
								if (all_active_node_count == 0)
								{
									continue;
								}
								dst.BeginMakeVertex(root_, ResourceEmitterIndex());
								{
									int vtx_allocated_head;
									// Reserves vertex space for this generator's nodes. -1 signals
									// that nothing was allocated.
									vtx_allocated_head = root_.VertexBuffer(ResourceEmitterIndex(), dst.VertexBufferSize(all_active_node_count));
									// Both the resource's display flag and a successful allocation
									// are needed before any vertices are written.
									if (res_.Basic_Meta_Display() && vtx_allocated_head != -1)
									{
										drawInfo.all_active_child_count_ = all_active_node_count;
										drawInfo.parent_color_.@set(generator.GetParentParam().ParentColor());
										// dst must really be a Drawing.Quad; the cast throws
										// otherwise.
										EffectSystem.Primitives.QuadPrimitives.PrimitiveManipulator.MakeVertex(((EffectSystem.Drawing.Quad)(dst)), prim_param_array_, all_active_node_count, active_node_index_, active_node_head, info, drawInfo, res_, vtx_allocated_head, root_.IsEnabledBm2());
										active_node_head += all_active_node_count;
									}
								}
								// Every BeginMakeVertex is paired with EndMakeVertex, whether or
								// not vertices were written.
								dst.EndMakeVertex(root_, ResourceEmitterIndex());
							}
							dst.PrepareEndMakeVertex(root_, ResourceEmitterIndex());
						}
					}
					/// <summary>
					/// Exposes the resource typed as the base format. ChildArray is read through
					/// this in the field methods.
					/// </summary>
					public override EffectSystem.fileformat.BinaryFormat.Base Res()
					{
						return res_;
					}
					/// <summary>
					/// Per-instance draw state, reset at the start of each MakeVertex call.
					/// </summary>
					private EffectSystem.PacketDrawInfo drawInfo;
					private EffectSystem.Resources.Quad res_;
					/// <summary>
					/// The buffer of quad primitives, indexed by the node slot. It stays null until
					/// AllocPrimitive runs.
					/// </summary>
					protected List<EffectSystem.Primitives.QuadPrimitives.Primitive> prim_param_array_ = null;
					/// <summary>
					/// Static scratch vector shared by all Quad instances for the root translation.
					/// </summary>
					private static MathUtil.vector3d translateVector = new MathUtil.vector3d();
					/// <summary>
					/// Static z-sort info shared by all Quad instances and fully rewritten on each
					/// MakeVertex call.
					/// </summary>
					private static EffectSystem.WholeZInfo t_zinfo = new EffectSystem.WholeZInfo();
				}
				public partial class Particle : EffectSystem.SceneObjects.emitter.Base
				{
					/// <summary>
					/// Accepts a base resource and casts it to Resources.Particle, which throws
					/// InvalidCastException on any other type.
					/// </summary>
					public Particle(EffectSystem.fileformat.BinaryFormat.Base res)
					{
						res_ = ((EffectSystem.Resources.Particle)(res));
						drawInfo = new EffectSystem.PacketDrawInfo();
						drawInfo.Initialize();
					}
					/// <summary>
					/// Sets max_gen_count_, nodes per generator (spawn count × gen_scale,
					/// truncated) and the total node count, then returns the total life span.
					/// </summary>
					public override int FixGenCount(EffectSystem.InitialAllocInfo info, float gen_scale)
					{
						max_gen_count_ = info.ParentMaxGenCount();
						// For example, a total spawn count of 30 with gen_scale 0.5 gives 15 nodes
						// per generator.
						max_node_count_per_gen_ = ((int)(EffectSystem.policy.ChildGenerateTiming_Generate.CalcTotalGenerateNodeCount(res_) * gen_scale));
						max_node_count_ = (info.ParentMaxGenCount() * max_node_count_per_gen_);
						return EffectSystem.policy.ChildGenerateTiming_Generate.CalcTotalLifeSpan(res_);
					}
					/// <summary>
					/// Always replaces the primitive list with count new particle primitives,
					/// whatever its current size.
					/// </summary>
					protected override void AllocPrimitive(int count)
					{
						prim_param_array_ = new List<EffectSystem.Primitives.particle.Primitive>(count);
						for (int i = 0; i < count; ++i)
						{
							prim_param_array_.Add(new EffectSystem.Primitives.particle.Primitive());
						}
					}
					/// <summary>
					/// Returns 0 in full-derive mode, 1 in generate-parent-derive mode and 2
					/// otherwise, matching how the packet is used below.
					/// </summary>
					protected override int PacketSize()
					{
						if (EffectSystem.SceneObjects.ObjectBase.IsAllDeriveParentNode(res_))
						{
							return 0;
						}
						else
						{
							if (EffectSystem.SceneObjects.ObjectBase.IsAllDeriveGenerateParentNode(res_))
							{
								return 1;
							}
							else
							{
								return 2;
							}
						}
					}
					/// <summary>
					/// Registers sort priority, emitter type and resource with the root.
					/// </summary>
					public override void SetResEmitterInfo(EffectSystem.InitializeInfo initialize_info)
					{
						initialize_info.Root().SetResEmitterInfo(res_.Basic_Basic_SortPriority(), res_.Basic_Basic_EmitterType(), res_);
					}
					/// <summary>
					/// Seeds random_ from the resource's seed type and seed; the seed is cast to
					/// uint.
					/// </summary>
					public override void InitializeRandom()
					{
						InitializeRandom(res_.Generate_Basic_RandomSeedType(), (uint)res_.Generate_Basic_RandomSeed());
					}
					/// <summary>
					/// Attaches the generator at current_gen_pointer_ to parent and makes sure the
					/// generator exists.
					/// </summary>
					public override void InitializePrimGenerator(EffectSystem.SceneObjects.NodeBase parent)
					{
						EffectSystem.SceneObjects.emitter.Base.PrimGenerator generator;
						// With all slots in use, the slot keeps its old slice and is only
						// re-initialized.
						if (active_gen_count_ == max_gen_count_)
						{
							generator = generator_array_[current_gen_pointer_];
							generator.Initialize(res_, random_, parent);
						}
						else
						{
							generator = generator_array_[current_gen_pointer_];
							if (generator == null)
							{
								// A new generator's slice starts at slot index × nodes per
								// generator and spans nodes-per-generator entries.
								generator = new EffectSystem.SceneObjects.emitter.Base.PrimGenerator(current_gen_pointer_ * max_node_count_per_gen_, max_node_count_per_gen_);
								generator.Initialize(res_, random_, parent);
								generator_array_[current_gen_pointer_] = generator;
							}
							else
							{
								generator.SetStartBufferPoint(current_gen_pointer_ * max_node_count_per_gen_, max_node_count_per_gen_);
								generator.Initialize(res_, random_, parent);
							}
						}
					}
					/// <summary>
					/// Returns true only once generators exist, all of them are done spawning, and
					/// the live node count is 0.
					/// </summary>
					public override bool IsExpired()
					{
						if (active_gen_count_ == 0)
						{
							return false;
						}
						else
						{
							for (int i = 0; i < active_gen_count_; i++)
							{
								if (!(generator_array_[i].IsAllChildGenerated(res_, root_)))
								{
									return false;
								}
							}
							return (0 == active_node_count_);
						}
					}
					/// <summary>
					/// Spawns whole particles for each generator from its rate plus the shared
					/// carried fraction.
					/// </summary>
					public override void UpdateGenerator(EffectSystem.UpdateInfo info)
					{
						for (int i = 0; i < active_gen_count_; i++)
						{
							float generate_count;
							int node_count;
							EffectSystem.SceneObjects.emitter.Base.PrimGenerator generator = generator_array_[i];
							// The generator's rate is scaled by info.GenerateChildScale() before
							// the carried remainder is added.
							generate_count = generator.Update(info, res_, random_, root_) * info.GenerateChildScale() + generate_child_remain_;
							node_count = ((int)(generate_count));
							generate_child_remain_ = (generate_count) - node_count;
							if (0 < node_count)
							{
								node_count = MathUtil.minimum(node_count, max_node_count_per_gen_);
								{
									int end_diff;
									// For example, current 58, count 5 and end 60 give end_diff 3,
									// so the wrap path fills 58 and 59, then 40 to 42 when the
									// slice starts at 40.
									end_diff = generator.CurrentPointer() + node_count - generator.EndPointer();
									if (0 < end_diff)
									{
										ActivateNodeDependParent(generator.CurrentPointer(), generator.EndPointer(), generator.GetParentParam());
										ActivateNodeDependParent(generator.StartPointer(), generator.StartPointer() + end_diff, generator.GetParentParam());
										ActivateNode(generator.CurrentPointer(), generator.EndPointer(), generator);
										ActivateNode(generator.StartPointer(), generator.StartPointer() + end_diff, generator);
									}
									else
									{
										ActivateNodeDependParent(generator.CurrentPointer(), generator.CurrentPointer() + node_count, generator.GetParentParam());
										ActivateNode(generator.CurrentPointer(), generator.CurrentPointer() + node_count, generator);
									}
								}
								// AddCurrent and AddActive both take the slice size, and they run
								// after activation.
								generator.AddCurrent(node_count, max_node_count_per_gen_);
								generator.AddActive(node_count, max_node_count_per_gen_);
							}
						}
					}
					/// <summary>
					/// Writes the parent transform of new particles, either live or as a snapshot
					/// in the packet at start_node_num.
					/// </summary>
					protected override void ActivateNodeDependParent(int start_node_num, int end_node_num, EffectSystem.Primitives.ParentParam parent)
					{
						MathUtil.ML_ASSERT(start_node_num < end_node_num);
						if (EffectSystem.SceneObjects.ObjectBase.IsAllDeriveParentNode(res_))
						{
							EffectSystem.Primitives.CommonPrimitiveManipulator.SetAllDriveParentMatrix(prim_param_array_, start_node_num, end_node_num, parent.Base().HierarchyMatrix(), parent.Base().HierarchyMatrixRowLength());
						}
						else
						{
							EffectSystem.Primitives.Packet packet = packet_array_[start_node_num];
							packet.generate_time_hierarchy_parent_matrix_.@set(parent.Base().HierarchyMatrix());
							packet.generate_time_hierarchy_parent_matrix_row_length_.@set(parent.Base().HierarchyMatrixRowLength());
							// The snapshot is adjusted for the resource before it goes into the
							// primitives.
							EffectSystem.SceneObjects.ObjectBase.FixGenerateTimeMatix(packet.generate_time_hierarchy_parent_matrix_, res_);
							if (EffectSystem.SceneObjects.ObjectBase.IsAllDeriveGenerateParentNode(res_))
							{
								EffectSystem.Primitives.CommonPrimitiveManipulator.SetAllDriveParentMatrix(prim_param_array_, start_node_num, end_node_num, packet.generate_time_hierarchy_parent_matrix_, packet.generate_time_hierarchy_parent_matrix_row_length_);
							}
							else
							{
								EffectSystem.Primitives.CommonPrimitiveManipulator.SetAllDriveGenerateTimeParentMatrix(prim_param_array_, start_node_num, end_node_num, packet.generate_time_hierarchy_parent_matrix_, packet.generate_time_hierarchy_parent_matrix_row_length_);
							}
						}
						for (int i = start_node_num;
						i < end_node_num; ++i)
						{
							// Records each node's parent for later SetDriveMatrix calls.
							parent_info_array_[i] = parent;
						}
					}
					/// <summary>
					/// Initializes the particle primitives in [start, end) with random_ and the
					/// root seed, then resets their child fields.
					/// </summary>
					protected override void ActivateNode(int start_node_num, int end_node_num, EffectSystem.SceneObjects.emitter.Base.PrimGenerator gen)
					{
						MathUtil.ML_ASSERT(start_node_num < end_node_num);
						EffectSystem.Primitives.particle.PrimitiveManipulator.Initialize(prim_param_array_, start_node_num, end_node_num, res_, random_, EffectSystem.SceneObjects.RootNodeBase.RandomSeed());
						if (field_buffer_ != null)
						{
							List<EffectSystem.fileformat.BinaryFormat.Base> child_array;
							child_array = Res().ChildArray();
							int child_size;
							child_size = child_array.Count;
							for (int i = start_node_num; i < end_node_num; i++)
							{
								for (int j = 0; j < child_size; j++)
								{
									// Field slots are node-major: node i, child j is at i ×
									// child_size + j.
									field_buffer_[i * child_size + j].Initialize(Res().ChildArray()[j], random_);
								}
							}
						}
					}
					/// <summary>
					/// Skips all work when there are no live nodes or when either derive flag is
					/// set.
					/// </summary>
					protected override void MakeDeriveMatrix()
					{
						if (0 < active_node_count_)
						{
							if (EffectSystem.SceneObjects.ObjectBase.IsAllDeriveParentNode(res_))
							{
								return;
							}
							if (EffectSystem.SceneObjects.ObjectBase.IsAllDeriveGenerateParentNode(res_))
							{
								return;
							}
							// Rebuilds the drive matrices of live particles from packets and
							// recorded parents.
							EffectSystem.Primitives.particle.PrimitiveManipulator.SetDriveMatrix(packet_array_, prim_param_array_, active_node_count_, active_node_index_, res_, parent_info_array_);
						}
					}
					/// <summary>
					/// Updates slots [begin, end). The asserts require begin &lt;= end &lt;=
					/// max_node_count_.
					/// </summary>
					protected override int UpdatePrimitive(EffectSystem.UpdateInfo info, int begin, int end, int offset_index)
					{
						MathUtil.ML_ASSERT(begin <= end);
						MathUtil.ML_ASSERT(end <= max_node_count_);
						int live_node_count;
						live_node_count = 0;
						// A null primitive list yields a live count of 0.
						if (prim_param_array_ != null)
						{
							live_node_count = EffectSystem.Primitives.particle.PrimitiveManipulator.Update(prim_param_array_, begin, end, active_node_index_, offset_index, info, res_, random_);
						}
						return live_node_count;
					}
					/// <summary>
					/// Updates every child field of each live particle, passing its life rate and
					/// random seed.
					/// </summary>
					protected override void UpdateField(EffectSystem.UpdateInfo info)
					{
						if (field_buffer_ != null)
						{
							List<EffectSystem.fileformat.BinaryFormat.Base> child_array;
							child_array = Res().ChildArray();
							int child_size;
							child_size = child_array.Count;
							for (int i = 0; i < active_node_count_; i++)
							{
								int offset;
								// Index through active_node_index_, because live nodes are not
								// stored contiguously.
								offset = active_node_index_[i];
								EffectSystem.Primitives.particle.Primitive primitive;
								primitive = prim_param_array_[offset];
								EffectSystem.PrimitiveUpdateInfo primitive_info;
								primitive_info.life_rate_ = primitive.LifeRate();
								primitive_info.random_seed_ = primitive.random_seed_;
								for (int child_index = 0; child_index < child_size; child_index++)
								{
									// Every live particle visits all child_size fields in resource
									// order.
									field_buffer_[offset * child_size + child_index].Update(info, Res().ChildArray()[child_index], primitive_info);
								}
							}
						}
					}
					/// <summary>
					/// Draw state created and initialized in the constructor.
					/// </summary>
					private EffectSystem.PacketDrawInfo drawInfo;
					private EffectSystem.Resources.Particle res_;
					/// <summary>
					/// The particle primitive buffer, indexed by the node slot. AllocPrimitive
					/// replaces it.
					/// </summary>
					protected List<EffectSystem.Primitives.particle.Primitive> prim_param_array_ = null;
				}
			}
		}
	}
}
