/*
 * Holds per-particle state for mass-particle effects: lifetime, position, speed, gravity,
 * deceleration, noise and color, plus a routine that resets a reused particle. Every life query on
 * a particle goes to the Life_Group object in life_, so that object alone decides whether the
 * particle is active, expired or on its first frame. PrimitiveManipulator groups the batch
 * operations over lists of these particles. Each one is given either an index range or an
 * active-index array together with the count of valid entries in it.
 */
using System.Collections.Generic;

namespace Fenvarex
{
    public partial class EffectSystem
    {
        public partial class Primitives
        {
            public unsafe partial class massparticle
            {
                /// <summary>
                /// One mass particle. alpha_ and user_object_ are not declared here; Initialize
                /// resets them together with life_.
                /// </summary>
                public class Primitive : BasePrimitive
                {
                    /// <summary>
                    /// Owns this particle's lifetime. The four life queries below all read from it,
                    /// so replacing this object changes all of them at once.
                    /// </summary>
                    public policy.Life_Group life_ = new EffectSystem.policy.Life_Group();             // 生存管理
                    public float scale_ = 1.0f;                  // 球の中心からのベクトルに対する掛け合わせ量 
                    public MathUtil.vector3d position_ = new MathUtil.vector3d();
                    public float velocity_ = 0.0f;              // 現在の移動速度
                    public MathUtil.vector3d gravity_ = new MathUtil.vector3d(); // 重力（xyz = direction, w = strength）
                    public float deceleration_ = 0.0f;          // 減衰（乗算）
                    public float noise_scale_ = 0.0f;           // ノイズ強度
                    public float noise_frequency_ = 0.0f;       // ノイズ成分での1周期あたりの時間
                    public ColorParam color_center_ = new ColorParam();       // 段階間の線形補間によるカラー遷移
                    public float generate_scale_;           // 発生時の初期scale
                    public bool is_updated_;
                    public float update_frame_;

                    /// <summary>
                    /// Resets a reused particle. Opacity goes back to 1, the lifetime is rebuilt
                    /// from the resource using the given random source, and the user slot is
                    /// cleared to 0. Position, velocity, gravity, noise and color are not touched
                    /// here.
                    /// </summary>
                    public void Initialize(Resources.MassParticle res, MathUtil.random random)
                    {
                        alpha_ = 1.0f;

                        life_.Initialize(res, random);

                        user_object_ = 0;
                    }

                    public bool IsActive()
                    {
                        return life_.IsActive();
                    }

                    public bool IsExpired()
                    {
                        return life_.IsExpired();
                    }

                    /// <summary>
                    /// Lifetime progress exactly as life_ reports it. Nothing is rescaled or
                    /// clamped here.
                    /// </summary>
                    public float LifeRate()
                    {
                        return life_.LifeRate();
                    }

                    public bool IsFirstFrame()
                    {
                        return life_.IsFirstFrame();
                    }
                }

                /// <summary>
                /// Batch operations over a particle list. Ranges are [start, end). Active-index
                /// arrays are read only up to active_node_count.
                /// </summary>
                public class PrimitiveManipulator
                {
                    public static void Initialize(List<Primitive> prim, int start, int end, Resources.MassParticle res, MathUtil.random random, uint random_seed)
                    {
                    }

                    public static void SetDriveMatrix(List<EffectSystem.Primitives.Packet> packet_array, List<Primitive> prim, int active_node_count, List<int> active_node_index_array, Resources.MassParticle res, List<ParentParam> parent_param)
                    {
                    }


                    public static int Update(List<Primitive> prim, int start, int end, List<int> active_node_index, int offset_index, EffectSystem.UpdateInfo update_info, Resources.MassParticle res, MathUtil.random random)
                    {
                        int active_node_count = 0;

                        return active_node_count;
                    }

                    public static void MakeVertex(
                        Drawing.MassParticle dst, 
                        List<Primitive> prim,
                        int active_node_count, 
                        List<int> active_node_index_array,
                        int index_begin,
                        EffectSystem.DrawInfo draw_info, 
                        EffectSystem.PacketDrawInfo packet_draw_info, 
                        Resources.MassParticle res, 
                        int vertex_offset,
                        bool is_interchanged_bm2
                        )
                    {

                    }

                    public static void SetFacingSetting(EffectSystem.PacketDrawInfo pdi, EffectSystem.DrawInfo draw_info, Resources.MassParticle res)
                    {

                    }
                }
            }
        }
    }
}
