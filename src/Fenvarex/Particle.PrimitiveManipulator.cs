/*
 * Runs the per-frame work for the particle primitives of one emitter. SetDriveMatrix builds each
 * active primitive's parent matrix and parent scale from the parent node's hierarchy, following
 * the resource's rotate, scale and translate influence modes. Update advances life, scale,
 * rotation, translation, texture layers, alpha and color, and packs the indices of live primitives
 * into an index list that it returns the count for. MakeVertex, ZSort and SetDriveMatrix walk the
 * first active_node_count entries of such an index list, each entry indexing the primitive list.
 * Static scratch matrices and vectors are shared between these methods and overwritten on each
 * use.
 */
using System.Collections.Generic;

namespace Fenvarex {

/// <summary>
/// プリミティブマニピュレータ
/// </summary>
public partial class EffectSystem
{
  public partial class Primitives
  {
    public partial class particle
    {
      /// <summary> プリミティブマニピュレータ </summary>
      public partial class PrimitiveManipulator
      {
        /// <summary> 行列計算用の作業領域 </summary>
        private static MathUtil.matrix44 scratchMatrix = new MathUtil.matrix44();
        /// <summary> スケール計算用の作業領域 </summary>
        private static MathUtil.vector3d scratchVector0 = new MathUtil.vector3d();

        /// <summary>
        /// ドライブマトリクス設定
        /// </summary>
        /// <param name="packet_array">パケット配列</param>
        /// <param name="prim">プリミティブ</param>
        /// <param name="active_node_count">描画リストノード設定</param>
        /// <param name="active_node_index_array">描画リストノードインデックス配列</param>
        /// <param name="res">リソース</param>
        /// <param name="parent_param">親ノードパラメータ</param>
        public static void SetDriveMatrix(
          List<Packet> packet_array,
          List<particle.Primitive> prim,
          int active_node_count, List<int> active_node_index_array,
          Resources.Particle res,
          List<ParentParam> parent_param)
        {
          // The three rotate modes are pinned to 0, 1 and 2 with a MAX of 3, so the rotate switch
          // below covers every legal value and anything else falls to the assert in its default
          // branch.
          MathUtil.ML_STATIC_ASSERT( (int)RotateParentNodeInfluenceTypeConst.RotateParentNodeInfluenceTypeConst_MAX == 3 );
          MathUtil.ML_STATIC_ASSERT( (int)RotateParentNodeInfluenceTypeConst.RotateParentNodeInfluenceTypeConst_Off == 0 );
          MathUtil.ML_STATIC_ASSERT( (int)RotateParentNodeInfluenceTypeConst.RotateParentNodeInfluenceTypeConst_On  == 1 );
          MathUtil.ML_STATIC_ASSERT( (int)RotateParentNodeInfluenceTypeConst.RotateParentNodeInfluenceTypeConst_OnGenerateTime  == 2 );
          
          // The scale modes are pinned to the same 0, 1, 2 layout as the rotate modes, which the
          // scale switch relies on.
          MathUtil.ML_STATIC_ASSERT( (int)ScaleParentNodeInfluenceTypeConst.ScaleParentNodeInfluenceTypeConst_MAX == 3 );
          MathUtil.ML_STATIC_ASSERT( (int)ScaleParentNodeInfluenceTypeConst.ScaleParentNodeInfluenceTypeConst_Off == 0 );
          MathUtil.ML_STATIC_ASSERT( (int)ScaleParentNodeInfluenceTypeConst.ScaleParentNodeInfluenceTypeConst_On  == 1 );
          MathUtil.ML_STATIC_ASSERT( (int)ScaleParentNodeInfluenceTypeConst.ScaleParentNodeInfluenceTypeConst_OnGenerateTime  == 2 );
          
          // Translation has only two modes, On at 0 and OnGenerateTime at 1, and no Off, so the
          // translate switch always writes a translation taken from either the live or the
          // captured parent matrix.
          MathUtil.ML_STATIC_ASSERT( (int)TranslateParentNodeInfluenceTypeConst.TranslateParentNodeInfluenceTypeConst_MAX == 2 );
          MathUtil.ML_STATIC_ASSERT( (int)TranslateParentNodeInfluenceTypeConst.TranslateParentNodeInfluenceTypeConst_On  == 0 );
          MathUtil.ML_STATIC_ASSERT( (int)TranslateParentNodeInfluenceTypeConst.TranslateParentNodeInfluenceTypeConst_OnGenerateTime  == 1 );

          // The three influence modes are read once from the resource before the loop, because
          // they are the same for every primitive of this emitter.
          var translate_parent_influence_type  = res.Basic_ParentNodeInfluence_TranslateParentNodeInfluenceType();
          var rotate_parent_influence_type     = res.Basic_ParentNodeInfluence_RotateParentNodeInfluenceType();
          var scale_parent_influence_type      = res.Basic_ParentNodeInfluence_ScaleParentNodeInfluenceType();

          // Each index taken from active_node_index_array is used for prim, packet_array and
          // parent_param alike, so all three lists must be at least as long as the largest index
          // stored in the first active_node_count entries.
          for ( int i = 0 ; i < active_node_count ; i++ )
          {
            int           prim_index = active_node_index_array[i];
            particle.Primitive cp          = prim[prim_index];
            Packet packet     = packet_array[prim_index];

            var           parent_info  = parent_param[prim_index];
          
            // Both scratch values are reset to unit on every iteration, because they still hold
            // the previous primitive's results.
            scratchMatrix .set_unit();
            scratchVector0.set_unit();

            var m   = scratchMatrix;
            var sp  = scratchVector0;
            // hpm is the parent's live hierarchy matrix and hpr its per-row lengths, that is, the
            // parent's scale along x, y and z; the three switches take rotation, scale and
            // translation either from these or from the values the primitive captured when it was
            // generated.
            var hpm = parent_info.Base().HierarchyMatrix();
            var hpr = parent_info.Base().HierarchyMatrixRowLength();

            // 回転成分の算出
            switch ( rotate_parent_influence_type )
            {
            case RotateParentNodeInfluenceTypeConst.RotateParentNodeInfluenceTypeConst_Off:
              // Off discards the parent's rotation and leaves an identity basis.
              m.set_unit();
            break;
            case RotateParentNodeInfluenceTypeConst.RotateParentNodeInfluenceTypeConst_On:
              // On copies the whole live parent matrix, scale and translation included; the scale
              // and translate switches below then rewrite those parts.
              m.set( hpm );
            break;
            case RotateParentNodeInfluenceTypeConst.RotateParentNodeInfluenceTypeConst_OnGenerateTime:
              // m is rebound to the packet's own matrix, so this write and every later write for
              // this primitive lands in the packet's generate-time matrix instead of the static
              // scratch; it is filled with the parent matrix stored on the primitive at
              // generation.
              m = packet.generate_time_hierarchy_parent_matrix_;			
              m.set( cp.GetGenerateTimeParentMatrix() );
            break;
            default:
              // An unknown mode only asserts, and m keeps the unit matrix set above.
              MathUtil.ML_ASSERT( false );
            break;
            }

            // スケール成分の算出
            switch ( scale_parent_influence_type )
            {
            case ScaleParentNodeInfluenceTypeConst.ScaleParentNodeInfluenceTypeConst_Off:
          	  // With a unit-scale parent the basis is given scale 1 directly; otherwise each of
          	  // the three rows is normalized, removing the parent's scale while keeping each row's
          	  // direction.
          	  if ( hpr.is_unit() )
                m.set_scale( 1.0f, 1.0f, 1.0f );
          	  else
          	  {
          	    // sp is passed by ref as working storage to normalize_row, which is why it is
          	    // reset to 1 after these calls.
          	    m.normalize_row( ref sp, MathUtil.matrix44.row.x );
          	    m.normalize_row( ref sp, MathUtil.matrix44.row.y );
          	    m.normalize_row( ref sp, MathUtil.matrix44.row.z );
          	  }
              // With scale influence off the reported parent scale is 1 on every axis, so a parent
              // scaled (2, 3, 1) still yields sp = (1, 1, 1).
              sp.set( 1.0f, 1.0f, 1.0f, 1.0f ); 
            break;
            case ScaleParentNodeInfluenceTypeConst.ScaleParentNodeInfluenceTypeConst_On:
              // Each basis row is set to the parent's current row length, so a parent with row
              // lengths (2, 2, 0.5) gives rows of exactly those lengths whatever rotation the
              // first switch left in m.
              m.set_row_length( ref sp, MathUtil.matrix44.row.x, hpr.X );
              m.set_row_length( ref sp, MathUtil.matrix44.row.y, hpr.Y );
              m.set_row_length( ref sp, MathUtil.matrix44.row.z, hpr.Z );
              // The reported parent scale becomes the parent's live row lengths.
              sp = hpr; 
            break;
            case ScaleParentNodeInfluenceTypeConst.ScaleParentNodeInfluenceTypeConst_OnGenerateTime:
              // sp is rebound to the packet's stored row-length vector before use, so in this mode
              // the results go to the packet's vector and scratchVector0 keeps its unit value.
              sp = packet.generate_time_hierarchy_parent_matrix_row_length_;
              // Rows take the scale captured at generation, so later changes to the parent's scale
              // do not reach this primitive.
              m.set_row_length( ref sp, MathUtil.matrix44.row.x, cp.GetGenerateTimeParentScale().X );
              m.set_row_length( ref sp, MathUtil.matrix44.row.y, cp.GetGenerateTimeParentScale().Y );
              m.set_row_length( ref sp, MathUtil.matrix44.row.z, cp.GetGenerateTimeParentScale().Z );

              // After the row calls have used sp as working storage, it is overwritten with the
              // captured scale, which becomes the reported parent scale.
              sp.set( cp.GetGenerateTimeParentScale() ); 
            break;
            default:
              MathUtil.ML_ASSERT( false );
            break;
            }

            // 平行移動成分の算出
            switch ( translate_parent_influence_type )
            {
            case TranslateParentNodeInfluenceTypeConst.TranslateParentNodeInfluenceTypeConst_On:
              // The live parent translation is extracted into scratchVector1 and written into m;
              // ZSort also writes scratchVector1, so its value only matters between these two
              // lines.
              hpm.translate( ref scratchVector1 );
              m.set_translate( scratchVector1 );
            break;
            case TranslateParentNodeInfluenceTypeConst.TranslateParentNodeInfluenceTypeConst_OnGenerateTime:
              // The translation captured at generation is used, so the primitive does not follow
              // later movement of the parent.
              cp.GetGenerateTimeParentMatrix().translate( ref scratchVector1 );
              m.set_translate( scratchVector1 );
            break;
            default:
              MathUtil.ML_ASSERT( false );
            break;
            }

            // m and sp are handed to the primitive as its parent matrix and parent scale; they are
            // either the shared scratch objects or the packet's fields, and are reset or rewritten
            // on the next iteration.
            cp.SetParentMatrixCopy( m );
            cp.SetParentScaleCopy( sp );
          }
        }

        /// <summary>
        /// ノードの更新
        /// </summary>
        /// <param name="prim">プリミティブ配列</param>
        /// <param name="start">スタート</param>
        /// <param name="end">エンド</param>
        /// <param name="update_info">更新情報</param>
        /// <param name="res">リソース</param>
        /// <param name="random">乱数ジェネレータ</param>
        /// <returns>アクティブなノード数</returns>
        public static int Update
        (
          List<particle.Primitive> prim,
          int start, int end, List<int> active_node_index,
          int offset_index,
          UpdateInfo update_info,
          EffectSystem.Resources.Particle res,
          MathUtil.random random 
        )
        {
          // テクスチャのレファレンス数を取得
          int texture_reference_count = TextureReferenceCount(res.Texture_Basic_TextureDrawType());

          // active_index counts the live primitives found so far and, offset by offset_index, is
          // also the next slot to write in active_node_index.
          int active_index = 0;

          // Primitives in [start, end) are visited in ascending order, so the written indices are
          // ascending too; with start == end nothing is written and 0 is returned.
          for ( int i = start; i < end ; ++i )
          {
            particle.Primitive cp = prim[i];

            // The first-frame flag is taken before life_.Update so it describes the primitive as
            // it was before this frame's advance.
            bool is_first_frame = cp.IsFirstFrame();

            cp.life_.Update( update_info );

            // Inactive primitives write no slot, so live indices are packed: if only 3 and 5 in
            // [2, 6) are active, slots offset_index and offset_index + 1 receive 3 and 5 and the
            // method returns 2.
            if ( cp.IsActive() )
            {
              // アクティブなノードのインデックス配列を更新
              active_node_index[offset_index + active_index] = i;
              
              uint random_seed = cp.random_seed_;
              
              // The shared primitiveUpdateInfo carries this primitive's life rate and seed to the
              // curve-based policies below, so it is refilled for every live primitive before any
              // of them run.
              primitiveUpdateInfo.life_rate_   = cp.LifeRate();
              primitiveUpdateInfo.random_seed_ = random_seed;
              
              // On the first frame the scale, rotate, translate and texture updates are skipped
              // and the initialized values stand; alpha and color below are still prepared.
              if ( is_first_frame == false )
              {
                // Constant and NewtonDynamics scale take only the frame info and the Square
                // setting, while the two curve modes also read the range, the curve and
                // primitiveUpdateInfo.
                switch ( res.Scale_Basic_ScaleType() )
                {
                case ScaleTypeConst.ScaleTypeConst_Constant:
                  policy.Implementations.MatrixScale_Constant.Update( ref cp.scale_, update_info, res.Scale_Basic_Square() );
                break;
                case ScaleTypeConst.ScaleTypeConst_NewtonDynamics:
                  policy.Implementations.MatrixScale_Newtondynamics.Update( ref cp.scale_, update_info, res.Scale_Basic_Square() );
                break;
                case ScaleTypeConst.ScaleTypeConst_CurveValue: 
                  policy.Implementations.MatrixScale_CurveValue.Update( ref cp.scale_, update_info, res.Scale_Basic_Square(), res.Scale_Value_Range(), res.Scale_Value_Curve(),
                    primitiveUpdateInfo );
                break;
                case ScaleTypeConst.ScaleTypeConst_CurveSpeed:
                  policy.Implementations.MatrixScale_CurveSpeed.Update( ref cp.scale_, update_info, res.Scale_Basic_Square(), res.Scale_Speed_Range(), res.Scale_Speed_Curve(),
                    primitiveUpdateInfo );
                break;
                default: 
                  MathUtil.ML_ASSERT(false);
                break;
                }
                // Rotation follows the same four-mode pattern as scale, with only the curve modes
                // reading the range, curve and primitiveUpdateInfo.
                switch ( res.Rotate_Basic_RotateType() )
                {
                case RotateTypeConst.RotateTypeConst_Constant:
                  policy.Implementations.MatrixRotate_Constant.Update( ref cp.rotate_, update_info );
                break;
                case RotateTypeConst.RotateTypeConst_NewtonDynamics:
                  policy.Implementations.MatrixRotate_Newtondynamics.Update( ref cp.rotate_, update_info );
                break;
                case RotateTypeConst.RotateTypeConst_CurveValue: 
                  policy.Implementations.MatrixRotate_CurveValue.Update( ref cp.rotate_, update_info, res.Rotate_Value_Range(), res.Rotate_Value_Curve(), primitiveUpdateInfo ); 
                break;
                case RotateTypeConst.RotateTypeConst_CurveSpeed:
                  policy.Implementations.MatrixRotate_CurveSpeed.Update( ref cp.rotate_, update_info, res.Rotate_Speed_Range(), res.Rotate_Speed_Curve(), primitiveUpdateInfo );
                break;
                default: 
                  MathUtil.ML_ASSERT(false);
                break;
                }
                // Translation uses the same four modes; Constant and NewtonDynamics advance from
                // the frame info alone.
                switch ( res.Translate_Basic_TranslateType() )
                {
                case TranslateTypeConst.TranslateTypeConst_Constant:
                  policy.Implementations.MatrixTranslate_Constant.Update( ref cp.translate_, update_info );
                break;
                case TranslateTypeConst.TranslateTypeConst_NewtonDynamics:
                  policy.Implementations.MatrixTranslate_Newtondynamics.Update( ref cp.translate_, update_info );
                break;
                case TranslateTypeConst.TranslateTypeConst_CurveValue: 
                  policy.Implementations.MatrixTranslate_CurveValue.Update( ref cp.translate_, update_info, res.Translate_Value_Range(), res.Translate_Value_Curve(), primitiveUpdateInfo );
                break;
                case TranslateTypeConst.TranslateTypeConst_CurveSpeed:
                  policy.Implementations.MatrixTranslate_CurveSpeed.Update( ref cp.translate_, update_info, res.Translate_Speed_Range(), res.Translate_Speed_Curve(), primitiveUpdateInfo );
                break;
                default: 
                  MathUtil.ML_ASSERT(false);
                break;
                }

                // Layer 1 animates only when the draw type references at least one texture and
                // layer 2 only when it references two or more, so texture_[1] is left alone for
                // single-texture draw types.
                if ( texture_reference_count >= 1 )
                {
                  switch ( res.Texture_Layer1_TextureAnimationType() )
                  {
                  case TextureAnimationTypeConst.TextureAnimationTypeConst_Nothing:
                    policy.Implementations.Texture_Nothing.Update( ref cp.texture_[0], update_info );
                  break;
                  case TextureAnimationTypeConst.TextureAnimationTypeConst_Crop:
                    // Crop and Pattern also receive the shared random generator and the layer's
                    // crop-random setting, unlike Scroll and Transform.
                    policy.Implementations.Texture_Crop.Update( ref cp.texture_[0], update_info, random, res.Texture_Layer1_CropRandom(), res.Texture_Layer1_AnimationSpeed(), res.Texture_Layer1_TextureCropAnimationType() );
                  break;
                  case TextureAnimationTypeConst.TextureAnimationTypeConst_Scroll:
                    policy.Implementations.Texture_Scroll.Update( ref cp.texture_[0], update_info, res.Texture_Layer1_VScrollSpeed(), res.Texture_Layer1_HScrollSpeed() );
                  break;
                  case TextureAnimationTypeConst.TextureAnimationTypeConst_Pattern:
                    policy.Implementations.Texture_Pattern.Update( ref cp.texture_[0], update_info, random, res.Texture_Layer1_CropRandom(), res.Texture_Layer1_AnimationSpeed(), res.Texture_Layer1_Pattern() );
                  break;
                  case TextureAnimationTypeConst.TextureAnimationTypeConst_Transform:
                    policy.Implementations.Texture_Transform.Update( ref cp.texture_[0], update_info );
                  break;
                  default:
                    MathUtil.ML_ASSERT( false );
                  break;
                  }
                }

                if ( texture_reference_count >= 2 )
                {
                  switch ( res.Texture_Layer2_TextureAnimationType() )
                  {
                  case TextureAnimationTypeConst.TextureAnimationTypeConst_Nothing:
                    policy.Implementations.Texture_Nothing.Update( ref cp.texture_[1], update_info );
                  break;
                  case TextureAnimationTypeConst.TextureAnimationTypeConst_Crop:
                    policy.Implementations.Texture_Crop.Update( ref cp.texture_[1], update_info, random, res.Texture_Layer2_CropRandom(), res.Texture_Layer2_AnimationSpeed(), res.Texture_Layer2_TextureCropAnimationType() );
                  break;
                  case TextureAnimationTypeConst.TextureAnimationTypeConst_Scroll:
                    policy.Implementations.Texture_Scroll.Update( ref cp.texture_[1], update_info, res.Texture_Layer2_VScrollSpeed(), res.Texture_Layer2_HScrollSpeed() );
                  break;
                  case TextureAnimationTypeConst.TextureAnimationTypeConst_Pattern:
                    policy.Implementations.Texture_Pattern.Update( ref cp.texture_[1], update_info, random, res.Texture_Layer2_CropRandom(), res.Texture_Layer2_AnimationSpeed(), res.Texture_Layer2_Pattern() );
                  break;
                  case TextureAnimationTypeConst.TextureAnimationTypeConst_Transform:
                    policy.Implementations.Texture_Transform.Update( ref cp.texture_[1], update_info );
                  break;
                  default:
                    MathUtil.ML_ASSERT( false );
                  break;
                  }
                }
              }
              // Alpha is prepared before color because both color policies take cp.alpha_ as
              // input; Constant alpha needs no per-frame work.
              switch ( res.Blend_Basic_BlendAlphaType() )
              {
              case BlendAlphaTypeConst.BlendAlphaTypeConst_Constant:
              break;
              case BlendAlphaTypeConst.BlendAlphaTypeConst_Curve:
                // The curve alpha is evaluated at the current life rate with this primitive's own
                // seed.
                policy.Implementations.Blend_Curve.Prepare( ref cp.alpha_, res.Blend_Basic_Range(), res.Blend_Basic_Curve(), cp.LifeRate(), random_seed );
              break;
              default:
                MathUtil.ML_ASSERT( false );
              break;
              }
              switch ( res.Color_Basic_ColorType() )
              {
              case ColorTypeConst.ColorTypeConst_Constant:
                policy.Implementations.Color_Constant.Prepare( ref cp.color_center_, cp.alpha_ );
              break;
              case ColorTypeConst.ColorTypeConst_Curve:
                // Curve color is evaluated at the current life rate with the primitive's seed,
                // honoring the channel-sync setting, and is combined with the alpha prepared
                // above.
                policy.Implementations.Color_Curve.Prepare( ref cp.color_center_, res.Color_Center_Range(), res.Color_Center_Curve(), res.Color_Center_RandomChannelSync(), cp.LifeRate(), random_seed, cp.alpha_ );
              break;
              default:
                MathUtil.ML_ASSERT( false );
              break;
              }

              // The slot advances only after the primitive has been fully processed; the final
              // value is the number of indices written from offset_index.
              ++active_index;
            }
          }

          return active_index;
        }

        /// <summary>
        /// 頂点作成
        /// </summary>
        /// <param name="dst">頂点配列先</param>
        /// <param name="prim_list">プリミティブ</param>
        /// <param name="active_node_count">描画ノード数</param>
        /// <param name="active_node_index_array">描画ノードインデックス</param>
        /// <param name="index_begin">プリミティブ配列の開始座標</param>
        /// <param name="draw_info">描画情報</param>
        /// <param name="packet_draw_info">パケット描画情報</param>
        /// <param name="res">リソース</param>
        public static void MakeVertex( EffectSystem.Drawing.Particle dst,
          List<particle.Primitive> prim_list,
          int active_node_count, List<int> active_node_index_array,
          int index_begin,
          DrawInfo draw_info, PacketDrawInfo packet_draw_info,
          Resources.Particle res, int vertex_offset, bool is_interchanged_bm2 )
        {
          // 頂点情報登録
          dst.PushRange( prim_list,
            active_node_count, active_node_index_array,
            index_begin,
            draw_info,
            packet_draw_info,
            res, vertex_offset, is_interchanged_bm2);
         
          // 衝突判定を使っているかどうか
          // 使っていなかったら処理しないようにして、処理無駄コストを削減する。
          bool is_used_field_collision = false;
          // Any direct child node of type FieldCollision turns on previous-position tracking; with
          // no such child the loop below is skipped entirely.
          var prim_children = res.ChildArray();
          foreach ( var ch in prim_children )
          {
            if ( ch.NodeType == NodeTypeConst.NodeTypeConst_FieldCollision )
              is_used_field_collision = true;
          }

          // Previous positions are recorded after PushRange, from each active primitive's current
          // parent matrix, so the stored value is this frame's position when the next frame runs.
          if ( is_used_field_collision )
          {
            // 登録したプリミティブの直前のパーティクルを記録する
            for ( int i = 0 ; i < active_node_count ; i++ )
            {
              int           prim_index = active_node_index_array[i];
              particle.Primitive cp          = prim_list[prim_index];
              cp.SetPreviousPosition( cp.GetParentMatrix() );
           }
          }
        }

        /// <summary>
        /// カメラ依存型の描画設定
        /// </summary>
        /// <param name="pdi">プリミティブ描画情報</param>
        /// <param name="draw_info">描画情報</param>
        /// <param name="res">リソース</param>
        public static void SetFacingSetting( PacketDrawInfo pdi, DrawInfo draw_info, Resources.Particle res )
        {
        }
        
        /// <summary>
        /// Ｚソート
        /// </summary>
        /// <param name="prim_list">プリミティブ</param>
        /// <param name="active_node_count">描画ノード数</param>
        /// <param name="active_node_index_array">描画ノードインデックス</param>
        /// <param name="draw_info">描画情報</param>
        /// <param name="res">リソース</param>
        /// <param name="z_info">Ｚ値情報</param>
        /// <param name="z_list">Ｚ値リスト</param>
        public static void ZSort( List<particle.Primitive> prim_list,
                                  int active_node_count, List<int> active_node_index_array,
                                  DrawInfo draw_info,
                                  Resources.Particle res, WholeZInfo z_info, PrimZList z_list )
        {
          // With whole-emitter Z enabled, the indices are always sorted and one PrimZInfo per
          // active primitive is appended to z_list; otherwise the indices are sorted only if the
          // resource asks for a local Z sort, and z_list is not touched.
          if ( z_info.is_enabled_ )
          {
            // 全体Ｚソート
            ZSort( prim_list, active_node_count, active_node_index_array, draw_info );

            // Ｚ値リストを生成
            MakeZInfoList( prim_list, active_node_count, active_node_index_array, z_list, z_info );
          }
          else
          {
            // 描画情報のＺソート情報から、型チェックを行う
            if ( res.Basic_Basic_ZSort() )
            {
              // ローカルＺソート
              ZSort( prim_list, active_node_count, active_node_index_array, draw_info );
            }
          }
        }
        
        /// <summary> ソート用にＺ値を保存する領域 </summary>
        private static MathUtil.vector3d scratchVector1 = new MathUtil.vector3d();
        /// <summary> 座標計算用の作業領域 </summary>
        private static MathUtil.vector3d pos = new MathUtil.vector3d();
        
        /// <summary>
        /// Ｚソート
        /// </summary>
        /// <param name="prim_list">プリミティブ配列</param>
        /// <param name="active_node_count">アクティブなノード数</param>
        /// <param name="active_node_index_array">インデックス配列</param>
        /// <param name="draw_info">描画情報</param>
        private static void ZSort( List<particle.Primitive> prim_list, int active_node_count, List<int> active_node_index_array, DrawInfo draw_info )
        {
          // The translation of the inverse view matrix is the camera position; it is kept in the
          // shared scratchVector1, replacing any value SetDriveMatrix left there.
          draw_info.InverseViewMatrix().translate( ref scratchVector1 );
          var v1 = scratchVector1;

          // 描画すべきアクティブなパケットを設定
          for ( int i = 0 ; i < active_node_count ; i++ )
          {
            // アクティブなインデックスを取得
            int           prim_index = active_node_index_array[i];
            particle.Primitive cp          = prim_list[prim_index];

            // Ｚ値を求める
            Drawing.policy.MakeCenterPosition( ref pos, cp.translate_, cp.field_info_, cp.GetParentMatrix() );
            
            // The primitive's center, built from translation, field info and parent matrix, is
            // moved into view space before its depth is taken.
            pos.mul( draw_info.ViewMatrix() );

            // The stored depth is the view-space Z minus the camera Z, so a view-space Z of 12
            // with a camera Z of 2 stores 10.
            cp.SetZ( pos.Z - v1.Z );
          }

          // アクティブなパケットをソート
          z_comparer.SetList( prim_list );
          // The comparer is first pointed at prim_list because the sorted values are indices into
          // it; only the first active_node_count entries are reordered, ascending by stored Z.
          active_node_index_array.Sort( 0, active_node_count, z_comparer ); 
        }
        
        /// <summary> データソート用の作業領域(スタックの都合でグローバルに宣言することしかできない) </summary>
        private static ZComparer z_comparer = new ZComparer( null );
        /// <summary>
        /// Ｚリストを生成
        /// </summary>
        /// <param name="prim_list">プリミティブ配列</param>
        /// <param name="active_node_count">アクティブなノード数</param>
        /// <param name="active_node_index_array">インデックス配列</param>
        /// <param name="z_list">Ｚリスト</param>
        /// <param name="z_info">Ｚ値情報</param>
        private static void MakeZInfoList( List<particle.Primitive> prim_list,
                                           int active_node_count, List<int> active_node_index_array,
                                           PrimZList z_list, WholeZInfo z_info )
        {
          // 描画すべきアクティブなパケットを設定
          for ( int i = 0 ; i < active_node_count ; i++ )
          {
            // アクティブなインデックスを取得
            int           prim_index = active_node_index_array[i];
            particle.Primitive cp         = prim_list[prim_index];
            
            // One entry is pushed per active primitive, in the index array's current order, which
            // is the sorted order when called from the public ZSort.
            PrimZInfo z_info_local = z_list.Push();

            z_info_local.emitter_index_  = z_info.emitter_index_;
            // Each primitive's vertices are located by its position i in that order: with
            // vertex_head_ 100 and prim_vtx_size_ 4, i = 2 gives 108.
            z_info_local.vertex_buffer_  = z_info.vertex_head_ + i * z_info.prim_vtx_size_;
            // Each entry covers exactly one primitive.
            z_info_local.draw_count_     = 1;
            // The Z value written by ZSort is copied, so ZSort must run first, as the public ZSort
            // does.
            z_info_local.z_value_        = cp.GetZ();
          }
        }

        /// <summary> データソート評価用 </summary>
        public class ZComparer : IComparer<int>
        {
          /// <summary> 評価するリストの参照 </summary>
          private List<particle.Primitive> list_;

          /// <summary>
          /// The list may be null at construction, as the static instance is created; SetList must
          /// be called before the comparer is used in a sort.
          /// </summary>
          public ZComparer( List<particle.Primitive> list )
          {
            list_ = list;
          }

          /// <summary> ソートするパケットリスト設定 </summary>
          /// <param name="list">パケットリストの参照</param>
          public void SetList( List<particle.Primitive> list )
          {
            list_ = list;
          }

          /// <summary> 比較メソッド（よりZ値が大きいかを判定）</summary>
          /// <param name="x">左辺</param>
          /// <param name="y">右辺</param>
          /// <returns>Z値</returns>
          public int Compare( int x, int y )
          {
            // Returns -1 when x has the smaller Z and +1 otherwise, giving ascending order; Z
            // values 5 and 3 compare as +1, placing the index with Z 3 first.
            return ( list_[x].GetZ() < list_[y].GetZ() ) ? -1 : +1 ;
          }
        }
      }
    }
  }
}

}
