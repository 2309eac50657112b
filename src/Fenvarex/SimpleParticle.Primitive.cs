/*
 * Defines the billboard particle primitive, which holds per-particle life, scale, rotation,
 * translation, center color, generation shape, previous position and field state, and a
 * manipulator that initializes a range of these primitives from the resource. The manipulator
 * seeds each primitive, sets up its life, then runs the scale, generation shape, translation,
 * alpha and color policies the resource selects, in an order where later policies read earlier
 * results: translation starts from the generated shape position and color takes the generated
 * alpha. SetPreviousPosition derives a center position from the translation, the field info and a
 * given matrix, and stores it only when it has changed.
 */
using System.Collections.Generic;

namespace Fenvarex {

/// <summary>
/// ビルボードパーティクル用もろもろ
/// </summary>
public partial class EffectSystem
{
  public partial class Primitives
  {
    public partial class simpleparticle
    {
      /// <summary>
      /// ビルボードパーティクルプリミティブクラス
      /// </summary>
      public class Primitive : BasePrimitive
      {
        // 寿命
        public policy.Life_Normal                   life_                     = new policy.Life_Normal();
        // スケール
        public ScalarParam                          scale_                    = new ScalarParam();
        // 回転
        public ScalarParam                          rotate_                   = new ScalarParam();
        // 平行移動
        public MatrixParam                          translate_                = new MatrixParam();
        // 中心色
        public ColorParam                           color_center_             = new ColorParam();
        // 生成形状
        public GenerateShape                        generate_shape_           = new GenerateShape();
        // 以降のパラメータは、データの更新で修正する必要はない(前回座標、時間情報)
        // 直前の位置情報
        public MathUtil.vector3d                    previous_position_        = new MathUtil.vector3d();
        /// <summary>
        /// field_info_ is combined with translate_ by MakeCenterPosition and is reset at the end of
        /// each manipulator initialization.
        /// </summary>
        public @field.FieldInfo                     field_info_               = new @field.FieldInfo();

        /// <summary>
        /// 初期化
        /// </summary>
        /// <param name="res">リソース</param>
        public void Initialize( Resources.SimpleParticle res, MathUtil.random random )
        {
          // Life is set up from the resource and random generator first and then forced active;
          // the remaining lines clear per-use state.
          life_.Initialize( res, random );
          life_.ForceActive();
          // user_object_ is cleared to 0 so nothing attached during an earlier use of this
          // primitive stays linked to it.
          user_object_ = 0;
          // previous_position_ is reset with set_unit so no position from an earlier use of this
          // primitive carries over.
          previous_position_.set_unit();
        }

        /// <summary>
        /// 生存状態の確認
        /// </summary>
        /// <returns>生存しているか</returns>
        public bool IsActive()
        {
          // This query and the three that follow all delegate to life_, so they reflect its most
          // recent update.
          return life_.IsActive();
        }

        /// <summary>
        /// 死亡しているか
        /// </summary>
        /// <returns>死んでいるか</returns>
        public bool IsExpired()
        {
          return life_.IsExpired();
        }

        /// <summary>
        /// ライフレート取得
        /// </summary>
        /// <returns>ライフレート</returns>
        public float LifeRate()
        {
          return life_.LifeRate();
        }

        /// <summary>
        /// 初回フレームかどうか
        /// </summary>
        /// <returns>初回フレームかどうか</returns>
        public bool IsFirstFrame()
        {
          return life_.IsFirstFrame();
        }

        /// <summary> 
        /// 並進成分取得
        /// </summary>
        public MathUtil.vector3d GetTranslate()
        {
          return translate_.value_;
        }

        /// <summary>
        /// 前回座標を取得
        /// </summary>
        /// <returns>前回座標</returns>
        public MathUtil.vector3d GetPreviousPosition()
        {
          return previous_position_;
        }
        /// <summary>
        /// 前回座標を設定
        /// </summary>
        public void SetPreviousPosition( MathUtil.matrix44 matrix )
        {
          // The center position is built into the shared ScratchVector from translate_,
          // field_info_ and the given matrix, so the caller's matrix decides the space of the
          // stored position.
          EffectSystem.Drawing.policy.MakeCenterPosition( ref ScratchVector, translate_, field_info_, matrix );

          // previous_position_ is written only when is_equal reports a difference; an unchanged
          // position leaves the field as it was.
          if ( ScratchVector.is_equal( previous_position_ ) == false )
          {
            previous_position_.set( ScratchVector );
          }
        }
      }

      /// <summary>
      /// プリミティブマニピュレータ
      /// </summary>
      public partial class PrimitiveManipulator
      {
        /// <summary>
        /// 初期化
        /// </summary>
        /// <param name="prim">プリミティブ配列</param>
        /// <param name="start">開始座標</param>
        /// <param name="end">終了座標</param>
        /// <param name="res">リソース</param>
        /// <param name="random">乱数ジェネレータ</param>
        public static void Initialize( List<simpleparticle.Primitive> prim, 
          int start, int end,
          Resources.SimpleParticle res, MathUtil.random random, uint random_seed )
        {
          // Every primitive in [start, end) is reinitialized; with start == end nothing changes.
          for ( int i = start ; i < end ; ++i )
          {
            simpleparticle.Primitive cp = prim[i];
            // Each primitive receives its own seed from RootNodeBase.RandomSeed().
            cp.random_seed_ = SceneObjects.RootNodeBase.RandomSeed();

            // pii carries that seed to the curve-based scale and translate policies, tying their
            // variation to this primitive.
            PrimitiveInitializeInfo pii; pii.random_seed_ = cp.random_seed_;

            // Base state is set before the policies, which then fill in scale, shape, translation,
            // alpha and color.
            cp.Initialize( res, random );

            // Scale here is a single scalar, so every mode reads only the X variants of the
            // resource's scale values.
            switch ( res.Scale_Basic_ScaleType() )
            {
            case ScaleTypeConst.ScaleTypeConst_Constant:
              policy.Implementations.MatrixScale_Constant.Initialize
              (
                ref cp.scale_,
                random,
                res.Scale_Value_InitialX(), res.Scale_Value_RangeX()
              );
            break;
            case ScaleTypeConst.ScaleTypeConst_NewtonDynamics:
              policy.Implementations.MatrixScale_Newtondynamics.Initialize
              (
                ref cp.scale_,
                random,
                res.Scale_Value_InitialX(), res.Scale_Value_RangeX(),
                res.Scale_Speed_InitialX(), res.Scale_Speed_RangeX(),
                res.Scale_Acceleration_InitialX(), res.Scale_Acceleration_RangeX()
              );
            break;
            case ScaleTypeConst.ScaleTypeConst_CurveValue:
              // The curve-value mode takes a range and curve instead of an initial value, plus pii
              // for the seed.
              policy.Implementations.MatrixScale_CurveValue.Initialize
              (
                ref cp.scale_,
                random,
                res.Scale_Value_RangeX(), res.Scale_Value_CurveX(), pii
              );
            break;
            case ScaleTypeConst.ScaleTypeConst_CurveSpeed:
              policy.Implementations.MatrixScale_CurveSpeed.Initialize
              (
                ref cp.scale_,
                random,
                res.Scale_Value_InitialX(), res.Scale_Value_RangeX(),
                res.Scale_Speed_RangeX(), res.Scale_Speed_CurveX(),
                pii
              );
            break;
            default: 
              MathUtil.ML_ASSERT(false);
            break;
            }

            // The generation shape must be chosen before translation, since every translate mode
            // starts from generate_shape_.position_ and NewtonDynamics also uses its direction_
            // with the Normal setting.
            switch ( res.GenerateShape_Basic_GenerateShapeType() )
            {
            case GenerateShapeTypeConst.GenerateShapeTypeConst_Point:
              // A point shape takes only the random generator, with no area settings.
              policy.Implementations.GenerateShape_Point.Initialize
              (
                ref cp.generate_shape_,
                random
              );
            break;
            case GenerateShapeTypeConst.GenerateShapeTypeConst_Sphere:
              policy.Implementations.GenerateShape_Sphere.Initialize
              (
                ref cp.generate_shape_,
                random,
                res.GenerateShape_Area_Inside(), res.GenerateShape_Area_Outside(),
                res.GenerateShape_HorizontalArea_StartAngle(), res.GenerateShape_HorizontalArea_EndAngle(),
                res.GenerateShape_VerticalArea_StartAngle(), res.GenerateShape_VerticalArea_EndAngle(),
                res.GenerateShape_Area_Slope()
              );
            break;
            case GenerateShapeTypeConst.GenerateShapeTypeConst_Cylinder:
              policy.Implementations.GenerateShape_Cylinder.Initialize
              (
                ref cp.generate_shape_,
                random,
                res.GenerateShape_Area_Inside(), res.GenerateShape_Area_Outside(),
                res.GenerateShape_HorizontalArea_StartAngle(), res.GenerateShape_HorizontalArea_EndAngle(),
                res.GenerateShape_Area_Slope()
              );
            break;
            case GenerateShapeTypeConst.GenerateShapeTypeConst_Cube:
              policy.Implementations.GenerateShape_Cube.Initialize
              (
                ref cp.generate_shape_,
                random,
                res.GenerateShape_Area_Inside(), res.GenerateShape_Area_Outside(),
                res.GenerateShape_Area_Slope()
              );
            break;
            case GenerateShapeTypeConst.GenerateShapeTypeConst_Model:
              // A model shape is configured by the model name and an area scale instead of inside,
              // outside and slope settings.
              policy.Implementations.GenerateShape_Model.Initialize
              (
                ref cp.generate_shape_,
                random,
                res.GenerateShape_Basic_ModelName(), res.GenerateShape_Area_Scale()
              );
            break;
            default:
              MathUtil.ML_ASSERT(false);
            break;
            }      
            // Each translate mode receives the generated position as its starting point.
            switch ( res.Translate_Basic_TranslateType() )
            {
            case TranslateTypeConst.TranslateTypeConst_Constant: 
              policy.Implementations.MatrixTranslate_Constant.Initialize
              (
                ref cp.translate_,
                random,
                res.Translate_Value_Initial(), res.Translate_Value_Range(),
                cp.generate_shape_.position_
              );
            break;
            case TranslateTypeConst.TranslateTypeConst_NewtonDynamics:
              policy.Implementations.MatrixTranslate_Newtondynamics.Initialize
              (
                ref cp.translate_,
                random,
                res.Translate_Value_Initial(), res.Translate_Value_Range(),
                res.Translate_Speed_Initial(), res.Translate_Speed_Range(),
                res.Translate_Acceleration_Initial(), res.Translate_Acceleration_Range(),
                cp.generate_shape_.position_,
                cp.generate_shape_.direction_, res.GenerateShape_Basic_Normal()
              );
            break;
            case TranslateTypeConst.TranslateTypeConst_CurveValue:
              policy.Implementations.MatrixTranslate_CurveValue.Initialize
              (
                ref cp.translate_,
                random,
                res.Translate_Value_Range(), res.Translate_Value_Curve(), pii,
                cp.generate_shape_.position_
              );
            break;
            case TranslateTypeConst.TranslateTypeConst_CurveSpeed:
              policy.Implementations.MatrixTranslate_CurveSpeed.Initialize
              (
                ref cp.translate_,
                random,
                res.Translate_Value_Initial(), res.Translate_Value_Range(),
                res.Translate_Speed_Range(), res.Translate_Speed_Curve(), pii,
                cp.generate_shape_.position_
              );
            break;
            default: 
              MathUtil.ML_ASSERT(false);
            break;
            }
            // Alpha is initialized before color because both color modes take cp.alpha_ as input.
            switch ( res.Blend_Basic_BlendAlphaType() )
            {
            case BlendAlphaTypeConst.BlendAlphaTypeConst_Constant:
              policy.Implementations.Blend_Constant.Initialize( ref cp.alpha_, random, res.Blend_Basic_Alpha(), res.Blend_Basic_Range() );
            break;
            case BlendAlphaTypeConst.BlendAlphaTypeConst_Curve:
              policy.Implementations.Blend_Curve.Initialize( ref cp.alpha_, random, res.Blend_Basic_Range(), res.Blend_Basic_Curve() );
            break;
            default:
              MathUtil.ML_ASSERT( false );
            break;
            }
            switch ( res.Color_Basic_ColorType() )
            {
            case ColorTypeConst.ColorTypeConst_Constant:
              // Constant color also takes the channel-sync setting, while curve color takes only
              // the value, range and alpha.
              policy.Implementations.Color_Constant.Initialize( ref cp.color_center_, random, res.Color_Center_Value(), res.Color_Center_Range(), res.Color_Center_RandomChannelSync(), cp.alpha_ );
            break;
            case ColorTypeConst.ColorTypeConst_Curve:
              policy.Implementations.Color_Curve.Initialize( ref cp.color_center_, random, res.Color_Center_Value(), res.Color_Center_Range(), cp.alpha_ );
            break;
            default:
              MathUtil.ML_ASSERT( false );
            break;
            }

            // Field info is cleared last, after every policy has run.
            cp.field_info_.Reset();
          }
        }
      }
    }
  }
}

}
