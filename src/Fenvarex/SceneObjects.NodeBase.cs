/*
 * Builds the scene-object side of effect nodes from loaded binary resources. Reference looks up
 * another loaded resource by name when it first needs it and mirrors that root's top-level
 * children as control and emitter objects. From then on it forwards each setup, update, expiry and
 * vertex call to those children, and Initialize must run before Update or MakeVertex, which assert
 * that a root is set. ObjectBase turns per-node translate, rotate and scale influence settings
 * (On, Off or OnGenerateTime) into a matrix built from the live parent and from the parent
 * captured at generation time. NodeBase keeps those two matrices with cached row lengths and
 * passes them, with its parent's, to ObjectBase to produce its hierarchy matrix. RootNodeBase adds
 * life tracking and a sortable list of emitter resource entries looked up by index.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Fenvarex
{
    public partial class EffectSystem
    {
        public partial class SceneObjects
        {
            /// <summary>
            /// Serves only as the enclosing scope for Reference; its constructor does nothing.
            /// </summary>
            public class object_
            {
                public object_()
                {
                }

                // =============================
                // Reference Impl
                // =============================
                public class Reference : ObjectInterface
                {
                    /// <summary>
                    /// 参照先情報
                    /// </summary>
                    private Resources.Reference res_ = null;

                    /// <summary>
                    /// 参照先Root Node
                    /// </summary>
                    protected RootNodeBase root_ = null;

                    /// <summary>
                    /// 子配列
                    /// </summary>
                    protected List<ObjectInterface> child_buffer_ = new List<ObjectInterface>();

                    /// <summary>
                    /// 参照したbmsln中のハンドル
                    /// </summary>
                    private ResourceLinks.HandleBase ref_handle_ = null;

                    /// <summary>
                    /// The explicit cast throws InvalidCastException if res is a non-null resource
                    /// of another type. No lookup of the referenced data happens here; that waits
                    /// until Allocate.
                    /// </summary>
                    public Reference(fileformat.BinaryFormat.Base res)
                    {
                        res_ = (Resources.Reference)res;
                    }

                    /// <summary>
                    /// The argument is not consulted. The children are built from the root of the
                    /// resource named by res_, so a false result means that name could not be
                    /// resolved.
                    /// </summary>
                    public bool Allocate(fileformat.BinaryFormat.Base res)
                    {
                        return AllocateChild(res);
                    }

                    /// <summary>
                    /// 子の確保
                    /// </summary>
                    private bool AllocateChild(fileformat.BinaryFormat.Base res)
                    {
                        // A null handle means the referenced name is not loaded. In that case the
                        // method returns false and leaves child_buffer_ untouched.
                        ResourceLinks.HandleBase handle = RefHandle();
                        if (handle != null)
                        {
                            // 参照先リソースの取得
                            Resources.Root res_root = (Resources.Root)handle.Image();

                            // Only the top-level children of the referenced root are mirrored, and
                            // each becomes a new object held in child_buffer_. A second Allocate
                            // call appends another full set after the first.
                            List<fileformat.BinaryFormat.Base> child_array = res_root.ChildArray();
                            for (int i = 0; i < child_array.Count; i++)
                            {
                                switch (child_array[i].NodeType)
                                {
                                    // Null
                                    case NodeTypeConst.NodeTypeConst_ControlNull:
                                        // Only Null control nodes get Allocate called here, which
                                        // lets them build their own children. The emitter kinds
                                        // are constructed from their resource alone.
                                        control.Null child = new control.Null(child_array[i]);
                                        child.Allocate(child_array[i]);
                                        child_buffer_.Add(child);
                                        break;

                                    case NodeTypeConst.NodeTypeConst_EmitterQuad:
                                        child_buffer_.Add(new emitter.Quad(child_array[i]));
                                        break;

                                    case NodeTypeConst.NodeTypeConst_EmitterParticle:
                                        child_buffer_.Add(new emitter.Particle(child_array[i]));
                                        break;

                                    case NodeTypeConst.NodeTypeConst_EmitterSimpleParticle:
                                        child_buffer_.Add(new emitter.SimpleParticle(child_array[i]));
                                        break;

                                    case NodeTypeConst.NodeTypeConst_EmitterModel:
                                        child_buffer_.Add(new emitter.Model(child_array[i]));
                                        break;

                                    case NodeTypeConst.NodeTypeConst_EmitterStripe:
                                        child_buffer_.Add(new emitter.Stripe(child_array[i]));
                                        break;
                                    // A node type outside these six cases trips the assertion and
                                    // is not added to child_buffer_, so it receives none of the
                                    // calls this class forwards later.
                                    default:
                                        MathUtil.ML_ASSERT(false);
                                        break;
                                }
                            }
                            // Returns true once the handle resolved, even if the default case
                            // skipped some children.
                            return true;

                        }
                        else return false;
                    }

                    /// <summary>
                    /// 参照ハンドルの取得
                    /// </summary>
                    private ResourceLinks.HandleBase RefHandle()
                    {
                        // The lookup by name runs only while no handle is cached. Once it
                        // succeeds, the handle is reused and the validity check below never runs
                        // again. While the name stays unresolved, every call repeats the lookup.
                        if (ref_handle_ == null)
                        {
                            ref_handle_ = ResourceManager.instance().BmslnHandleFromName(res_.Basic_Basic_ReferenceNodeName());
                            // After a successful lookup, the referenced root's children are
                            // checked for reference nodes before the handle is used.
                            if (ref_handle_ != null)
                            {
                                // 参照先リソースの取得
                                Resources.Root res_root = (Resources.Root)ref_handle_.Image();

                                // ObjectReferenceの協力性チェック
                                MathUtil.ML_ASSERT(IsValidedRefData(res_root.ChildArray()));
                            }
                        }
                        return ref_handle_;
                    }

                    /// <summary>
                    /// 参照するBMB協力性のチェック
                    /// </summary>
                    private bool IsValidedRefData(List<fileformat.BinaryFormat.Base> child_array)
                    {
                        // Walks the child list and recurses into Null control nodes. An
                        // ObjectReference entry trips the assertion and sets the flag to false,
                        // and emitter entries leave the flag as it is. An empty list returns true.
                        bool is_valided = true;
                        for (int i = 0; i < child_array.Count; i++)
                        {
                            fileformat.BinaryFormat.Base res = child_array[i];
                            switch (res.node_header.node_type_)
                            {
                                case NodeTypeConst.NodeTypeConst_ControlNull:
                                    is_valided = IsValidedRefData(res.ChildArray());
                                    break;
                                case NodeTypeConst.NodeTypeConst_ObjectReference:
                                    MathUtil.ML_ASSERT(false);
                                    is_valided = false;
                                    break;
                            }
                        }
                        return is_valided;
                    }

                    /// <summary>
                    /// The parent's maximum generation count taken from info becomes the starting
                    /// count handed to every child.
                    /// </summary>
                    public int FixGenCount(InitialAllocInfo info, float gen_scale)
                    {
                        return FixChildGenCount(info.ParentMaxGenCount(), gen_scale);
                    }

                    private int FixChildGenCount(int node_count, float gen_scale)
                    {
                        int child_gen = 0;

                        // Each child gets its own fresh InitialAllocInfo built from the same
                        // count, and the result is the largest value any child reports. For
                        // example, children reporting 3, 7 and 5 give 7; with no children the
                        // result is 0.
                        foreach ( ObjectInterface child in child_buffer_ ){
                            InitialAllocInfo param = new InitialAllocInfo(node_count);
                            child_gen = MathUtil.maximum(child_gen, child.FixGenCount(param, gen_scale));
                        }
                                
                        return child_gen;
                    }

                    /// <summary>
                    /// Any call trips the assertion, and the method returns true either way.
                    /// </summary>
                    public bool AllocGenerator(int node_count)
                    {
                        MathUtil.ML_ASSERT(false);	// error
                        return true;
                    }

                    /// <summary>
                    /// 初期化用情報の生成
                    /// </summary>
                    public bool AllocateParam()
                    {
                        // AllocateChildParam always returns true, so this branch is always the one
                        // taken.
                        if (AllocateChildParam())
                        {
                            return true;
                        }
                        else return false;
                    }

                    /// <summary>
                    /// ChildParamの生成
                    /// </summary>
                    private bool AllocateChildParam()
                    {
                        // The children's AllocateParam results are discarded, so a child that
                        // reports failure does not change the true returned below.
                        foreach (ObjectInterface child in child_buffer_)
                        {
                            child.AllocateParam();
                        }

                        return true;
                    }

                    public int CalcEmitterCount()
                    {
                        // The emitter count is a plain sum over the children. For example,
                        // children reporting 2 and 1 give 3, and an empty child list gives 0.
                        int count = 0;
                        foreach (ObjectInterface child in child_buffer_)
                        {
                            count += child.CalcEmitterCount();
                        }
                        return count;
                    }

                    /// <summary>
                    /// Every child receives the same InitializeInfo in list order, so the children
                    /// register their emitter information in that order.
                    /// </summary>
                    public void SetResEmitterInfo(InitializeInfo initialize_info)
                    {
                        foreach (ObjectInterface child in child_buffer_)
                        {
                            child.SetResEmitterInfo(initialize_info);
                        }
                    }

                    public int MaxPrimCount()
                    {
                        // Like CalcEmitterCount, this is a sum over the children, unlike
                        // FixGenCount, which takes the maximum.
                        int count = 0;
                        foreach (ObjectInterface child in child_buffer_)
                        {
                            count += child.MaxPrimCount();
                        }
                        return count;
                    }

                    public void Initialize(fileformat.BinaryFormat.Base res, InitializeInfo initialize_info)
                    {
                        // Storing root_ is what IsInitialized checks. Update and MakeVertex assert
                        // until this method has run with an info whose Root() is non-null.
                        root_ = initialize_info.Root();

                        foreach (ObjectInterface child in child_buffer_)
                        {
                            InitializeInfo info = new InitializeInfo(root_, initialize_info.GenScale());
                            // Each child is given the caller's initialize_info unchanged, together
                            // with its own resource from Res().
                            child.Initialize(child.Res(), initialize_info);
                        }

                    }

                    /// <summary>
                    /// The caller's parent is passed straight through, so children see that node as
                    /// their parent rather than this reference.
                    /// </summary>
                    public void ActivateGenerator(SceneObjects.NodeBase parent)
                    {
                        foreach (ObjectInterface child in child_buffer_)
                        {
                            child.ActivateGenerator(parent);
                        }
                    }

                    public void SetMaxParticleCount()
                    {
                        foreach (ObjectInterface child in child_buffer_)
                        {
                            child.SetMaxParticleCount();
                        }
                    }


                    public void Update(UpdateInfo info)
                    {
                        // Children are updated below whether or not the reference is shown. The
                        // display flag only decides what happens afterwards.
                        MathUtil.ML_ASSERT(IsInitialized());

                        // 表示、非表示　共通処理
                        UpdateChild(info);

                        // 非表示の場合
                        if (!res_.Basic_Meta_Display())
                        {
                            // Hidden references have already advanced their children above.
                            // Resetting the children's active counts afterwards is the only effect
                            // of the display flag here.
                            ResetActiveCount();
                            return;
                        }
                    }

                    private void UpdateChild(UpdateInfo info)
                    {
                        foreach (ObjectInterface child in child_buffer_)
                        {
                            child.Update(info);
                        }
                    }

                    /// <summary>
                    /// Only fans out to the children; the reference keeps no count of its own.
                    /// </summary>
                    public void ResetActiveCount()
                    {
                        foreach (ObjectInterface child in child_buffer_)
                        {
                            child.ResetActiveCount();
                        }
                    }

                    public bool IsExpired()
                    {
                        // 参照要素は自身のライフ弄らない
                        return false;
                    }
                    public bool IsAllExpired()
                    {
                        // True only when every child reports all-expired. An empty child list
                        // counts as expired, so a reference whose name never resolved reports true
                        // at once.
                        return Child_IsExpired();
                    }

                    private bool Child_IsExpired()
                    {
                        foreach (ObjectInterface child in child_buffer_)
                        {
                            if (!child.IsAllExpired()) return false;
                        }
                        return true;
                    }


                    /// <summary>
                    /// 描画情報の生成
                    /// </summary>
                    public void MakeVertex(DrawInfo info)
                    {
                        // Unlike Update, no display check is made here, so children build their
                        // vertices whether or not this reference is shown.
                        MathUtil.ML_ASSERT(IsInitialized());
                        // 表示、非表示　共通処理

                        MakeChildVertex(info);
                    }

                    /// <summary>
                    /// 子の描画情報生成
                    /// </summary>
                    private void MakeChildVertex(DrawInfo info)
                    {
                        foreach (ObjectInterface child in child_buffer_)
                        {
                            child.MakeVertex(info);
                        }
                    }

                    /// <summary>
                    /// Returns the Resources.Reference taken by the constructor, typed as the base
                    /// resource.
                    /// </summary>
                    public fileformat.BinaryFormat.Base Res()
                    {
                        return res_;
                    }

                    private bool IsInitialized()
                    {
                        // root_ is assigned only in Initialize, so this becomes true once
                        // Initialize has stored a non-null root.
                        return (root_ != null);
                    }
                };

            };
            /// <summary>
            /// Static helpers shared by every node kind. Each resource-typed overload only reads
            /// the three parent-influence settings and forwards them, so the behavior lives in the
            /// overloads that take the three enum values.
            /// </summary>
            public class ObjectBase
            {

                /// <summary>
                /// 生成支配親のベース行列を固定する。
                /// </summary>

                // 生成時の親の補正値
                public static void FixGenerateTimeMatix(MathUtil.matrix44 dst, Resources.Quad res)
                {
                    // The five FixGenerateTimeMatix overloads differ only in the resource type
                    // they read the settings from.
                    FixGenerateTimeMatix(dst, res.Basic_ParentNodeInfluence_TranslateParentNodeInfluenceType(),
                        res.Basic_ParentNodeInfluence_RotateParentNodeInfluenceType(), res.Basic_ParentNodeInfluence_ScaleParentNodeInfluenceType());
                }
                public static void FixGenerateTimeMatix(MathUtil.matrix44 dst, Resources.Particle res)
                {
                    FixGenerateTimeMatix(dst, res.Basic_ParentNodeInfluence_TranslateParentNodeInfluenceType(),
                        res.Basic_ParentNodeInfluence_RotateParentNodeInfluenceType(), res.Basic_ParentNodeInfluence_ScaleParentNodeInfluenceType());
                }
                public static void FixGenerateTimeMatix(MathUtil.matrix44 dst, Resources.SimpleParticle res)
                {
                    FixGenerateTimeMatix(dst, res.Basic_ParentNodeInfluence_TranslateParentNodeInfluenceType(),
                        res.Basic_ParentNodeInfluence_RotateParentNodeInfluenceType(), res.Basic_ParentNodeInfluence_ScaleParentNodeInfluenceType());
                }
                public static void FixGenerateTimeMatix(MathUtil.matrix44 dst, Resources.Model res)
                {
                    FixGenerateTimeMatix(dst, res.Basic_ParentNodeInfluence_TranslateParentNodeInfluenceType(),
                        res.Basic_ParentNodeInfluence_RotateParentNodeInfluenceType(), res.Basic_ParentNodeInfluence_ScaleParentNodeInfluenceType());
                }
                public static void FixGenerateTimeMatix(MathUtil.matrix44 dst, Resources.Stripe res)
                {
                    FixGenerateTimeMatix(dst, res.Basic_ParentNodeInfluence_TranslateParentNodeInfluenceType(),
                        res.Basic_ParentNodeInfluence_RotateParentNodeInfluenceType(), res.Basic_ParentNodeInfluence_ScaleParentNodeInfluenceType());
                }

                /// <summary>
                /// Writes to dst. Translation is never changed here: the translate setting only
                /// matters for the two early-return cases, and the rest depends on scale and
                /// rotation alone.
                /// </summary>
                public static void FixGenerateTimeMatix(
                        MathUtil.matrix44 dst,
                        TranslateParentNodeInfluenceTypeConst t,
                        RotateParentNodeInfluenceTypeConst r,
                        ScaleParentNodeInfluenceTypeConst s)
                {
                    MathUtil.ML_STATIC_ASSERT(true);
                    MathUtil.ML_STATIC_ASSERT(true);
                    MathUtil.ML_STATIC_ASSERT(true);
                    MathUtil.ML_STATIC_ASSERT(true);
                    
                    MathUtil.ML_STATIC_ASSERT(true);
                    MathUtil.ML_STATIC_ASSERT(true);
                    MathUtil.ML_STATIC_ASSERT(true);
                    MathUtil.ML_STATIC_ASSERT(true);
                    
                    MathUtil.ML_STATIC_ASSERT(true);
                    MathUtil.ML_STATIC_ASSERT(true);
                    MathUtil.ML_STATIC_ASSERT(true);

                    // 戻りを独自で計算するので作るも作らないも一緒
                    if (t == TranslateParentNodeInfluenceTypeConst.TranslateParentNodeInfluenceTypeConst_On &&
                            r == RotateParentNodeInfluenceTypeConst.RotateParentNodeInfluenceTypeConst_On &&
                            s == ScaleParentNodeInfluenceTypeConst.ScaleParentNodeInfluenceTypeConst_On)
                    {
                        // With all three On, MakeObjectHierarchyMatrix returns the live parent
                        // matrix and never reads the captured one, so there is nothing to adjust.
                        return;
                    }


                    // 生成支配親の仕様のため、生成支配時に計算済みの行列に対しデータを破壊したい場合は複製する必要がある
                    if (t == TranslateParentNodeInfluenceTypeConst.TranslateParentNodeInfluenceTypeConst_OnGenerateTime &&
                        r == RotateParentNodeInfluenceTypeConst.RotateParentNodeInfluenceTypeConst_OnGenerateTime &&
                        s == ScaleParentNodeInfluenceTypeConst.ScaleParentNodeInfluenceTypeConst_OnGenerateTime)
                    {
                        // With all three OnGenerateTime, the captured matrix is returned unchanged
                        // by MakeObjectHierarchyMatrix and IsAllDeriveGenerateParentNode reports
                        // true, so it is left exactly as captured.
                        return;
                    }

                    // Records that the rows were normalized, so the rotation step knows they
                    // already have length 1.
                    bool is_scale_processable = false;
                    if (s == ScaleParentNodeInfluenceTypeConst.ScaleParentNodeInfluenceTypeConst_Off)
                    {
                        // Scale Off scales the x, y and z rows to length 1, removing the parent's
                        // scale while keeping its rotation. ObjectScratchVector serves as
                        // temporary storage for these calls.
                        dst.normalize_row(ref ObjectScratchVector, MathUtil.matrix44.row.x);
                        dst.normalize_row(ref ObjectScratchVector, MathUtil.matrix44.row.y);
                        dst.normalize_row(ref ObjectScratchVector, MathUtil.matrix44.row.z);

                        is_scale_processable = true;
                    }

                    if (r == RotateParentNodeInfluenceTypeConst.RotateParentNodeInfluenceTypeConst_Off)
                    {
                        if (is_scale_processable)
                        {
                            // The rows already have unit length, so dropping the rotation leaves
                            // only the identity in the 3x3 part.
                            dst.set_unit33();
                        }
                        else
                        {
                            // Rotation Off with scale kept makes the 3x3 part a diagonal of the
                            // row lengths. For example, rows of length 2, 3 and 4 give diag(2, 3,
                            // 4), with the rotation discarded.
                            float x_row_length = dst.get_row(ref ObjectScratchVector, MathUtil.matrix44.row.x).length();
                            float y_row_length = dst.get_row(ref ObjectScratchVector, MathUtil.matrix44.row.y).length();
                            float z_row_length = dst.get_row(ref ObjectScratchVector, MathUtil.matrix44.row.z).length();
                            dst.set33(x_row_length, 0.0f, 0.0f, 0.0f, y_row_length, 0.0f, 0.0f, 0.0f, z_row_length);
                        }

                        // After set33 or set_unit33, the fourth column is expected to read (0, 0,
                        // 0, 1), and these asserts check it.
                        MathUtil.ML_ASSERT(dst.M03 == 0.0f);
                        MathUtil.ML_ASSERT(dst.M13 == 0.0f);
                        MathUtil.ML_ASSERT(dst.M23 == 0.0f);
                        MathUtil.ML_ASSERT(dst.M33 == 1.0f);
                    }
                }


                /// <summary>
                /// 親行列を計算する
                /// </summary>
                public static MathUtil.matrix44 MakeObjectHierarchyMatrix(
                        MathUtil.matrix44 dst,
                        MathUtil.matrix44 parent,
                        MathUtil.vector3d parent_row_length,
                        MathUtil.matrix44 generate_time_parent,
                        MathUtil.vector3d generate_time_parent_row_length,
                        TranslateParentNodeInfluenceTypeConst t,
                        RotateParentNodeInfluenceTypeConst r,
                        ScaleParentNodeInfluenceTypeConst s)
                {
                    MathUtil.ML_STATIC_ASSERT(true);
                    MathUtil.ML_STATIC_ASSERT(true);
                    MathUtil.ML_STATIC_ASSERT(true);
                    MathUtil.ML_STATIC_ASSERT(true);
                    
                    MathUtil.ML_STATIC_ASSERT(true);
                    MathUtil.ML_STATIC_ASSERT(true);
                    MathUtil.ML_STATIC_ASSERT(true);
                    MathUtil.ML_STATIC_ASSERT(true);
                    
                    MathUtil.ML_STATIC_ASSERT(true);
                    MathUtil.ML_STATIC_ASSERT(true);
                    MathUtil.ML_STATIC_ASSERT(true);

                    // 自身のMatrix作るも作らないも一緒。親Matrixそのものを返す
                    if (t == TranslateParentNodeInfluenceTypeConst.TranslateParentNodeInfluenceTypeConst_On &&
                            r == RotateParentNodeInfluenceTypeConst.RotateParentNodeInfluenceTypeConst_On &&
                            s == ScaleParentNodeInfluenceTypeConst.ScaleParentNodeInfluenceTypeConst_On)
                    {
                        // All On returns the parent's hierarchy matrix itself, and dst is not
                        // written.
                        return parent;
                    }

                    // 生成支配親だけの場合は親計算済みの行列を返す
                    if (t == TranslateParentNodeInfluenceTypeConst.TranslateParentNodeInfluenceTypeConst_OnGenerateTime &&
                        r == RotateParentNodeInfluenceTypeConst.RotateParentNodeInfluenceTypeConst_OnGenerateTime &&
                        s == ScaleParentNodeInfluenceTypeConst.ScaleParentNodeInfluenceTypeConst_OnGenerateTime)
                    {
                        // All OnGenerateTime returns the captured matrix as it is, and dst is not
                        // written.
                        return generate_time_parent;
                    }


                    // Every other combination starts from identity in dst, so whatever the
                    // caller's buffer held before is overwritten.
                    dst.set_unit();
                    // ここの switch 文は破棄する対象の計算のみを行い、
                    // 最後に親を乗算する処理になっている
                    switch (r)
                    {
                        // Rotation Off keeps the identity rotation from set_unit.
                        case RotateParentNodeInfluenceTypeConst.RotateParentNodeInfluenceTypeConst_Off:
                            break;
                        case RotateParentNodeInfluenceTypeConst.RotateParentNodeInfluenceTypeConst_On:
                            // 回転は移動も持っちゃう
                            dst.set(parent);
                            break;
                        case RotateParentNodeInfluenceTypeConst.RotateParentNodeInfluenceTypeConst_OnGenerateTime:
                            // Generation-time rotation copies the whole captured matrix. The scale
                            // and translation steps below then overwrite those parts.
                            dst.set(generate_time_parent);
                            break;
                        default:
                            MathUtil.ML_ASSERT(false);
                            break;
                    }

                    switch (s)
                    {
                        case ScaleParentNodeInfluenceTypeConst.ScaleParentNodeInfluenceTypeConst_Off:
                            // When parent_row_length reports unit, set_scale(1, 1, 1) is applied.
                            // Otherwise each of the x, y and z rows is normalized, which takes
                            // away whatever scale the copied rotation source carried.
                            if (parent_row_length.is_unit())
                            {
                                dst.set_scale(1.0f, 1.0f, 1.0f);
                            }
                            else
                            {
                                dst.normalize_row(ref ObjectScratchVector, MathUtil.matrix44.row.x);
                                dst.normalize_row(ref ObjectScratchVector, MathUtil.matrix44.row.y);
                                dst.normalize_row(ref ObjectScratchVector, MathUtil.matrix44.row.z);
                            }
                            break;
                        case ScaleParentNodeInfluenceTypeConst.ScaleParentNodeInfluenceTypeConst_On:
                            // Scale On keeps each row's direction and resizes it to the parent's
                            // length on that axis. For example, with rotation Off and parent
                            // lengths (2, 3, 4), the identity rows become diag(2, 3, 4).
                            dst.set_row_length(ref ObjectScratchVector, MathUtil.matrix44.row.x, parent_row_length.X);
                            dst.set_row_length(ref ObjectScratchVector, MathUtil.matrix44.row.y, parent_row_length.Y);
                            dst.set_row_length(ref ObjectScratchVector, MathUtil.matrix44.row.z, parent_row_length.Z);
                            break;
                        case ScaleParentNodeInfluenceTypeConst.ScaleParentNodeInfluenceTypeConst_OnGenerateTime:
                            // The same resizing as above, but using the row lengths captured at
                            // generation time instead of the live parent's.
                            dst.set_row_length(ref ObjectScratchVector, MathUtil.matrix44.row.x, generate_time_parent_row_length.X);
                            dst.set_row_length(ref ObjectScratchVector, MathUtil.matrix44.row.y, generate_time_parent_row_length.Y);
                            dst.set_row_length(ref ObjectScratchVector, MathUtil.matrix44.row.z, generate_time_parent_row_length.Z);
                            break;
                        default:
                            MathUtil.ML_ASSERT(false);
                            break;
                    }

                    // Translation is applied last, so it lands on top of the rotated and scaled
                    // rows. ObjectScratchVector carries the translation from the source matrix
                    // into dst.
                    switch (t)
                    {
                        case TranslateParentNodeInfluenceTypeConst.TranslateParentNodeInfluenceTypeConst_On:
                            parent.translate(ref ObjectScratchVector);
                            dst.set_translate(ObjectScratchVector);
                            break;
                        case TranslateParentNodeInfluenceTypeConst.TranslateParentNodeInfluenceTypeConst_OnGenerateTime:
                            generate_time_parent.translate(ref ObjectScratchVector);
                            dst.set_translate(ObjectScratchVector);
                            break;
                        default:
                            MathUtil.ML_ASSERT(false);
                            break;
                    }

                    return dst;
                }

                /// <summary>
                /// 親の情報をすべて参照しているかチェック
                /// </summary>
                public static bool IsAllDeriveParentNode(Resources.Null res)
                {
                    // Like the FixGenerateTimeMatix overloads, each of these only picks out the
                    // three settings; a Null resource is also accepted here.
                    return IsAllDeriveParentNode(res.Basic_ParentNodeInfluence_TranslateParentNodeInfluenceType(),
                            res.Basic_ParentNodeInfluence_RotateParentNodeInfluenceType(), res.Basic_ParentNodeInfluence_ScaleParentNodeInfluenceType());
                }

                public static bool IsAllDeriveParentNode(Resources.Quad res)
                {
                    return IsAllDeriveParentNode(res.Basic_ParentNodeInfluence_TranslateParentNodeInfluenceType(),
                        res.Basic_ParentNodeInfluence_RotateParentNodeInfluenceType(), res.Basic_ParentNodeInfluence_ScaleParentNodeInfluenceType());
                }

                public static bool IsAllDeriveParentNode(Resources.Particle res)
                {
                    return IsAllDeriveParentNode(res.Basic_ParentNodeInfluence_TranslateParentNodeInfluenceType(),
                        res.Basic_ParentNodeInfluence_RotateParentNodeInfluenceType(), res.Basic_ParentNodeInfluence_ScaleParentNodeInfluenceType());
                }

                public static bool IsAllDeriveParentNode(Resources.SimpleParticle res)
                {
                    return IsAllDeriveParentNode(res.Basic_ParentNodeInfluence_TranslateParentNodeInfluenceType(),
                        res.Basic_ParentNodeInfluence_RotateParentNodeInfluenceType(), res.Basic_ParentNodeInfluence_ScaleParentNodeInfluenceType());
                }

                public static bool IsAllDeriveParentNode(Resources.Model res)
                {
                    return IsAllDeriveParentNode(res.Basic_ParentNodeInfluence_TranslateParentNodeInfluenceType(),
                        res.Basic_ParentNodeInfluence_RotateParentNodeInfluenceType(), res.Basic_ParentNodeInfluence_ScaleParentNodeInfluenceType());
                }

                public static bool IsAllDeriveParentNode(Resources.Stripe res)
                {
                    return IsAllDeriveParentNode(res.Basic_ParentNodeInfluence_TranslateParentNodeInfluenceType(),
                        res.Basic_ParentNodeInfluence_RotateParentNodeInfluenceType(), res.Basic_ParentNodeInfluence_ScaleParentNodeInfluenceType());
                }

                /// <summary>
                /// True only for On/On/On, the case in which MakeObjectHierarchyMatrix returns the
                /// parent's matrix directly and FixGenerateTimeMatix changes nothing.
                /// </summary>
                public static bool IsAllDeriveParentNode(TranslateParentNodeInfluenceTypeConst t, RotateParentNodeInfluenceTypeConst r, ScaleParentNodeInfluenceTypeConst s)
                {
                    MathUtil.ML_STATIC_ASSERT(true);
                    MathUtil.ML_STATIC_ASSERT(true);
                    MathUtil.ML_STATIC_ASSERT(true);
                    MathUtil.ML_STATIC_ASSERT(true);

                    MathUtil.ML_STATIC_ASSERT(true);
                    MathUtil.ML_STATIC_ASSERT(true);
                    MathUtil.ML_STATIC_ASSERT(true);
                    MathUtil.ML_STATIC_ASSERT(true);

                    MathUtil.ML_STATIC_ASSERT(true);
                    MathUtil.ML_STATIC_ASSERT(true);
                    MathUtil.ML_STATIC_ASSERT(true);

                    if (t == TranslateParentNodeInfluenceTypeConst.TranslateParentNodeInfluenceTypeConst_On &&
                            r == RotateParentNodeInfluenceTypeConst.RotateParentNodeInfluenceTypeConst_On &&
                            s == ScaleParentNodeInfluenceTypeConst.ScaleParentNodeInfluenceTypeConst_On)
                    {
                        return true;
                    }
                    else
                        return false;
                }


                /// <summary>
                /// 生成時の親をすべて参照しているかチェック
                /// </summary>
                public static bool IsAllDeriveGenerateParentNode(Resources.Null res)
                {
                    return IsAllDeriveGenerateParentNode(res.Basic_ParentNodeInfluence_TranslateParentNodeInfluenceType(),
                        res.Basic_ParentNodeInfluence_RotateParentNodeInfluenceType(), res.Basic_ParentNodeInfluence_ScaleParentNodeInfluenceType());
                }

                public static bool IsAllDeriveGenerateParentNode(Resources.Quad res)
                {
                    return IsAllDeriveGenerateParentNode(res.Basic_ParentNodeInfluence_TranslateParentNodeInfluenceType(),
                        res.Basic_ParentNodeInfluence_RotateParentNodeInfluenceType(), res.Basic_ParentNodeInfluence_ScaleParentNodeInfluenceType());
                }

                public static bool IsAllDeriveGenerateParentNode(Resources.Particle res)
                {
                    return IsAllDeriveGenerateParentNode(res.Basic_ParentNodeInfluence_TranslateParentNodeInfluenceType(),
                        res.Basic_ParentNodeInfluence_RotateParentNodeInfluenceType(), res.Basic_ParentNodeInfluence_ScaleParentNodeInfluenceType());
                }

                public static bool IsAllDeriveGenerateParentNode(Resources.SimpleParticle res)
                {
                    return IsAllDeriveGenerateParentNode(res.Basic_ParentNodeInfluence_TranslateParentNodeInfluenceType(),
                        res.Basic_ParentNodeInfluence_RotateParentNodeInfluenceType(), res.Basic_ParentNodeInfluence_ScaleParentNodeInfluenceType());
                }

                public static bool IsAllDeriveGenerateParentNode(Resources.Model res)
                {
                    return IsAllDeriveGenerateParentNode(res.Basic_ParentNodeInfluence_TranslateParentNodeInfluenceType(),
                        res.Basic_ParentNodeInfluence_RotateParentNodeInfluenceType(), res.Basic_ParentNodeInfluence_ScaleParentNodeInfluenceType());
                }

                public static bool IsAllDeriveGenerateParentNode(Resources.Stripe res)
                {
                    return IsAllDeriveGenerateParentNode(res.Basic_ParentNodeInfluence_TranslateParentNodeInfluenceType(),
                        res.Basic_ParentNodeInfluence_RotateParentNodeInfluenceType(), res.Basic_ParentNodeInfluence_ScaleParentNodeInfluenceType());
                }

                /// <summary>
                /// True only when all three are OnGenerateTime, the case in which
                /// MakeObjectHierarchyMatrix returns the captured matrix unchanged.
                /// </summary>
                public static bool IsAllDeriveGenerateParentNode(TranslateParentNodeInfluenceTypeConst t, RotateParentNodeInfluenceTypeConst r, ScaleParentNodeInfluenceTypeConst s)
                {
                    MathUtil.ML_STATIC_ASSERT(true);
                    MathUtil.ML_STATIC_ASSERT(true);
                    MathUtil.ML_STATIC_ASSERT(true);
                    MathUtil.ML_STATIC_ASSERT(true);

                    MathUtil.ML_STATIC_ASSERT(true);
                    MathUtil.ML_STATIC_ASSERT(true);
                    MathUtil.ML_STATIC_ASSERT(true);
                    MathUtil.ML_STATIC_ASSERT(true);

                    MathUtil.ML_STATIC_ASSERT(true);
                    MathUtil.ML_STATIC_ASSERT(true);
                    MathUtil.ML_STATIC_ASSERT(true);

                    if (TranslateParentNodeInfluenceTypeConst.TranslateParentNodeInfluenceTypeConst_OnGenerateTime == t &&
                            RotateParentNodeInfluenceTypeConst.RotateParentNodeInfluenceTypeConst_OnGenerateTime == r &&
                            ScaleParentNodeInfluenceTypeConst.ScaleParentNodeInfluenceTypeConst_OnGenerateTime == s)
                    {
                        return true;
                    }
                    else
                        return false;
                }

                /// <summary>
                /// A static scratch vector shared by every ObjectBase call. Each use writes it
                /// before reading it, and no value is kept in it from one call to the next.
                /// </summary>
                private static MathUtil.vector3d ObjectScratchVector = new MathUtil.vector3d();
            };
            /// <summary>
            /// Holds per-node transform state: the live hierarchy matrix and the one captured from
            /// the generating parent, each with cached row lengths, plus the parent link, a
            /// child-generation flag and a blend color.
            /// </summary>
            public class NodeBase : ObjectBase
            {
                /// <summary>
                /// The constructor sets this to true, and DisableChildGenerated is the only method
                /// in this class that changes it.
                /// </summary>
                protected bool is_enabled_childgenerated_;

                /// <summary>
                /// ハイアラキ行列
                /// </summary>
                private MathUtil.matrix44 matrix_MakeHierarchyMatrix = new MathUtil.matrix44();
                /// <summary>
                /// Returned by Matrix(); no method in this class assigns it.
                /// </summary>
                protected MathUtil.matrix44 matrix_ = new MathUtil.matrix44();

                /// <summary>
                /// 生成時 ハイアラキ親行列
                /// </summary>
                protected MathUtil.matrix44 generate_time_hierarchy_parent_matrix_ = new MathUtil.matrix44();

                /// <summary>
                /// 生成時 ハイアラキ親行列の長さ
                /// </summary>
                protected MathUtil.vector3d generate_time_hierarchy_parent_matrix_row_length_ = new MathUtil.vector3d();

                /// <summary>
                /// ハイアラキ行列
                /// </summary>
                protected MathUtil.matrix44 hierarchy_matrix_ = new MathUtil.matrix44();

                /// <summary>
                /// ハイアラキ行列 長さ
                /// </summary>
                protected MathUtil.vector3d hierarchy_matrix_row_length_ = new MathUtil.vector3d();

                // 彼らのオーナー
                protected NodeBase parent_ = null;

                // 適用色
                protected MathUtil.color_rgba blended_color_ = new MathUtil.color_rgba();

                /// <summary>
                /// Child generation starts enabled, and the blend color starts as (1, 1, 1, 1),
                /// replacing the object made by the field initializer.
                /// </summary>
                public NodeBase()
                {
                    is_enabled_childgenerated_ = true;

                    blended_color_ = new MathUtil.color_rgba(1.0f, 1.0f, 1.0f, 1.0f);
                }

                public MathUtil.matrix44 Matrix()
                {
                    return matrix_;
                }
                /// <summary>
                /// 生成時の親行列
                /// </summary>
                public MathUtil.matrix44 GenerateTimeHierarchyParentMatrix()
                {
                    return generate_time_hierarchy_parent_matrix_;
                }
                /// <summary>
                /// 最初の親行列の、長さのベクトル
                /// </summary>
                public MathUtil.vector3d GenerateTimeHierarchyParentMatrixRowLength()
                {
                    return generate_time_hierarchy_parent_matrix_row_length_;
                }

                public MathUtil.matrix44 HierarchyMatrix()
                {
                    // MakeHierarchyMatrix reads a parent's values through HierarchyMatrix and
                    // HierarchyMatrixRowLength, so whatever a node stores here feeds its
                    // children's next computation.
                    return hierarchy_matrix_;
                }

                public MathUtil.vector3d HierarchyMatrixRowLength()
                {
                    return hierarchy_matrix_row_length_;
                }

                public void SetMatrix(MathUtil.matrix44 m)
                {
                    // Sets both the generation-time matrix and the live hierarchy matrix to m and
                    // recomputes both row-length caches, so after this call the two sets of state
                    // match.
                    generate_time_hierarchy_parent_matrix_.set(m);

                    hierarchy_matrix_.set(m);
                    generate_time_hierarchy_parent_matrix_row_length_.set(generate_time_hierarchy_parent_matrix_.row_length(ref NodeScratchVector));
                    hierarchy_matrix_row_length_.set(hierarchy_matrix_.row_length(ref NodeScratchVector));
                }
                public void SetMatrix(ref Matrix m)
                {
                    // Same as the overload above, but takes an XNA Matrix by reference.
                    generate_time_hierarchy_parent_matrix_.set(ref m);

                    hierarchy_matrix_.set(ref m);
                    generate_time_hierarchy_parent_matrix_row_length_.set(generate_time_hierarchy_parent_matrix_.row_length(ref NodeScratchVector));
                    hierarchy_matrix_row_length_.set(hierarchy_matrix_.row_length(ref NodeScratchVector));
                }
                public void SetHierarchyMatrix(MathUtil.matrix44 m)
                {
                    // Only the matrix changes. hierarchy_matrix_row_length_ keeps its old value
                    // until SetHierarchyMatrixRowLength is called, so both need updating to stay
                    // consistent.
                    hierarchy_matrix_.set(m);
                }
                public void AddHierarchyMatrixTranslation(MathUtil.vector3d trans)
                {
                    // The cached row lengths are not recomputed here.
                    hierarchy_matrix_.add_translate(trans);
                }

                public void SetHierarchyMatrixRowLength(MathUtil.vector3d v)
                {
                    hierarchy_matrix_row_length_.set(v);
                }

                public void SetGenerateTimeHierarchyParentMatrix(MathUtil.matrix44 m)
                {
                    // Like SetHierarchyMatrix, this leaves the matching row-length cache
                    // unchanged.
                    generate_time_hierarchy_parent_matrix_.set(m);
                }

                public void SetGenerateTimeHierarchyParentMatrixRowLength(MathUtil.vector3d v)
                {
                    generate_time_hierarchy_parent_matrix_row_length_.set(v);
                }

                public void FixGenerateTimeMatix(
                        TranslateParentNodeInfluenceTypeConst t,
                        RotateParentNodeInfluenceTypeConst r,
                        ScaleParentNodeInfluenceTypeConst s)
                {
                    // Applies ObjectBase.FixGenerateTimeMatix to this node's captured matrix.
                    // generate_time_hierarchy_parent_matrix_row_length_ is not refreshed
                    // afterwards, so it still holds the lengths from before normalization.
                    ObjectBase.FixGenerateTimeMatix(generate_time_hierarchy_parent_matrix_, t, r, s);
                }
                // 親Matrixの作成
                public MathUtil.matrix44 MakeHierarchyMatrix(
                        MathUtil.matrix44 current,
                        TranslateParentNodeInfluenceTypeConst t,
                        RotateParentNodeInfluenceTypeConst r,
                        ScaleParentNodeInfluenceTypeConst s)
                {
                    // Needs parent_ to be set, because the parent's live matrix and row lengths
                    // are read. The influence matrix is built in matrix_MakeHierarchyMatrix, or on
                    // the shortcut paths taken from the parent or the captured matrix.
                    // hierarchy_matrix_.mul is then given current and that matrix, and its return
                    // value is passed back. hierarchy_matrix_row_length_ is not updated here.
                    return hierarchy_matrix_.mul(current,
                        MakeObjectHierarchyMatrix(
                            matrix_MakeHierarchyMatrix,
                            parent_.HierarchyMatrix(),
                            parent_.HierarchyMatrixRowLength(),
                            generate_time_hierarchy_parent_matrix_,
                            generate_time_hierarchy_parent_matrix_row_length_,
                            t, r, s)
                    );
                }


                public void SetParent(SceneObjects.NodeBase parent)
                {
                    // Only stores the link; the parent keeps no list of its children here.
                    parent_ = parent;
                }

                public SceneObjects.NodeBase Parent()
                {
                    return parent_;
                }

                public void DisableChildGenerated()
                {
                    // Nothing in this class sets the flag back to true.
                    is_enabled_childgenerated_ = false;
                }
                public bool IsEnabledChildGenerated()
                {
                    return is_enabled_childgenerated_;
                }

                public void SetBlendColor(MathUtil.color_rgba c)
                {
                    // Writes into the color object created by the constructor instead of replacing
                    // the reference.
                    blended_color_.set(c);
                }

                public MathUtil.color_rgba BlendColor()
                {
                    return blended_color_;
                }

                /// <summary>
                /// A static scratch vector shared by all NodeBase instances and used only while
                /// SetMatrix computes row lengths.
                /// </summary>
                private static MathUtil.vector3d NodeScratchVector = new MathUtil.vector3d();
            };


            public partial class RootNodeBase : NodeBase
            {
                /// <summary>
                /// BMB情報
                /// </summary>
                private fileformat.BinaryFormat.Header bmb_header_;

                public void Initialize()
                {
                    // Restarts the life from RootLife() and clears every bit of flag_ at once, not
                    // just selected ones.
                    life_.Initialize(RootLife());
                    flag_ = 0;      // Reset で RequestRetire も解除する
                }
                /// <summary>
                /// Life advances only through life_, and IsExpired reads the same object, so expiry
                /// reflects the updates made here.
                /// </summary>
                public void Update(UpdateInfo update_info)
                    {	life_.Update(update_info);	}
                public bool IsExpired()
                { return life_.IsExpired();	}

                public void SetBmbHeader(fileformat.BinaryFormat.Header header)
                {
                    bmb_header_ = header;
                }

                public  fileformat.BinaryFormat.Header BmbHeader()
                {
                    return bmb_header_;
                }

                public void SetGenScale( float scale )
                { gen_scale_ = scale; }

                public  float GenScale()
                { return gen_scale_; }

                public  int VertexBufferCount()
                 {  return vertex_buffer_count_; }

                public void SetVertexBufferCount( int count )
                { vertex_buffer_count_ = count; }

                public void SetEnableBm2( bool flag )
                { is_interchanged_bm2_ = flag; }

                public  bool IsEnabledBm2()
                { return is_interchanged_bm2_; }

                public bool AllocResEmitterInfo( int count )
                {
                    // The count only sets the new list's initial capacity; the list starts empty
                    // and is filled by SetResEmitterInfo. Any earlier list and its entries are
                    // dropped. Because new never yields null, this always returns true, and a
                    // negative count throws ArgumentOutOfRangeException.
                    res_emitter_info_ = new List<ResEmitterInfo>( count );
                    if( res_emitter_info_ == null )
                        return false;
                    else
                        return true;
                }


                public void SetResEmitterInfo( float prio, EmitterTypeConst type, fileformat.BinaryFormat.Base res )
                {
                    // Appends one entry to the list made by AllocResEmitterInfo. Entries keep call
                    // order until SortResEmitterInfo runs, and adding the same resource twice is
                    // not rejected.
                    ResEmitterInfo info = new ResEmitterInfo();
                    info.priority_ = prio;
                    info.type_ = type;
                    info.resource_ = res;
                    res_emitter_info_.Add(info);
                }

                public void SortResEmitterInfo()
                {
                    // List.Sort is not stable, so entries the comparer ranks equal may swap
                    // places. Indices returned by EmitterIndex before a sort no longer match the
                    // entries after it.
                    ResEmitterComparer rec = new ResEmitterComparer();
                    res_emitter_info_.Sort(rec);
                }

                public int ResourceEmitterCount()
                {
                    // Counts the entries added so far, not the capacity given to
                    // AllocResEmitterInfo.
                    return res_emitter_info_.Count; 
                }

                /// <summary>
                /// ノードリストの初期化
                /// </summary>
                public bool InitializeNodeList(int emitter_count)
                {
                        // Replaces both lists with emitter_count zeros each and always returns
                        // true. A count of 0 leaves both empty, and a negative count throws
                        // ArgumentOutOfRangeException.
                        child_count_list_ = new List<int>(emitter_count);
                        push_count_list_ = new List<int>(emitter_count);

                        for( int i=0; i<emitter_count; i++ ){
                            child_count_list_.Add(0);
                            push_count_list_.Add(0);
                        }

                        return true;
                }

                /// <summary>
                /// エミッターリソースの取得
                /// </summary>
                public fileformat.BinaryFormat.Base ResourceEmitter( int emitter_index )
                {
                    // An index outside 0 to ResourceEmitterCount() - 1 makes the list indexer
                    // throw ArgumentOutOfRangeException.
                    return res_emitter_info_[emitter_index].resource_;
                }

                public int EmitterIndex( fileformat.BinaryFormat.Base resource_address )
                {
                    // A linear search comparing each stored resource with resource_address using
                    // ==; the first match wins if a resource was added twice. For example, with
                    // three entries and a resource not among them, the loop ends at i = 3, the
                    // assertion fires and 3 is returned, an index ResourceEmitter would reject.
                    int i=0;
                    for (; i < ResourceEmitterCount(); i++)
                    {
                        if (ResourceEmitter(i) == resource_address)
                        {
                            break;
                        }
                    }
                    MathUtil.ML_ASSERT( i < ResourceEmitterCount() );
                    return i;
                }
            };
        }
    }
}
