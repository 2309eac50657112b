namespace Fenvarex {
	/// <summary>
	/// EffectSystem名前空間
	/// </summary>
	public partial class EffectSystem {
		/// <summary>
		/// ファイルフォーマット名前空間
		/// </summary>
		public partial class fileformat {
			/// <summary>
			/// BinaryFormat名前空間
			/// </summary>
			public partial class BinaryFormat {
				/// <summary>
				/// EffectEmitter_Quad
				/// </summary>
				public partial class EffectEmitter_Quad : BinaryFormat.Base {

					// -プロパティ-----------------------
					// 基本情報
					/// <summary>
					/// 名前
					/// </summary>
					public string Basic_Meta_Name_;
					/// <summary>
					/// ノードのカラー
					/// </summary>
					public MathUtil.color_rgba Basic_Meta_NodeColor_;
					/// <summary>
					/// 表示
					/// </summary>
					public bool Basic_Meta_Display_;
					/// <summary>
					/// ノードタイプ
					/// </summary>
					public NodeTypeConst Basic_Meta_NodeType_;
					/// <summary>
					/// 最適化ビット
					/// </summary>
					public int Basic_Meta_OptimizeBit_;

					// 基本
					/// <summary>
					/// エミッタータイプ
					/// </summary>
					public EmitterTypeConst Basic_Basic_EmitterType_;
					/// <summary>
					/// 発生開始
					/// </summary>
					public int Basic_Basic_ActiveStart_;
					/// <summary>
					/// 発生開始範囲
					/// </summary>
					public int Basic_Basic_ActiveStartRange_;
					/// <summary>
					/// 寿命
					/// </summary>
					public int Basic_Basic_Life_;
					/// <summary>
					/// 寿命範囲
					/// </summary>
					public int Basic_Basic_LifeRange_;
					/// <summary>
					/// ソート優先度
					/// </summary>
					public float Basic_Basic_SortPriority_;
					/// <summary>
					/// Zソート
					/// </summary>
					public bool Basic_Basic_ZSort_;
					/// <summary>
					/// ユーザーデータ
					/// </summary>
					public embedded.UserData Basic_Basic_UserData_;

					// 親ノードの影響
					/// <summary>
					/// 移動
					/// </summary>
					public TranslateParentNodeInfluenceTypeConst Basic_ParentNodeInfluence_TranslateParentNodeInfluenceType_;
					/// <summary>
					/// 回転
					/// </summary>
					public RotateParentNodeInfluenceTypeConst Basic_ParentNodeInfluence_RotateParentNodeInfluenceType_;
					/// <summary>
					/// スケール
					/// </summary>
					public ScaleParentNodeInfluenceTypeConst Basic_ParentNodeInfluence_ScaleParentNodeInfluenceType_;
					/// <summary>
					/// アルファ
					/// </summary>
					public AlphaParentNodeInfluenceTypeConst Basic_ParentNodeInfluence_AlphaParentNodeInfluenceType_;
					/// <summary>
					/// 親アルファレート
					/// </summary>
					public float Basic_ParentNodeInfluence_ParentAlphaRate_;
					/// <summary>
					/// 親カラーレート
					/// </summary>
					public float Basic_ParentNodeInfluence_ParentColorRate_;

					/// <summary>
					/// Generate_Basic_GenerateType
					/// </summary>
					public GenerateTypeConst Generate_Basic_GenerateType_;
					/// <summary>
					/// ランダムシードタイプ
					/// </summary>
					public RandomSeedTypeConst Generate_Basic_RandomSeedType_;
					/// <summary>
					/// ランダムシード
					/// </summary>
					public int Generate_Basic_RandomSeed_;

					/// <summary>
					/// Generate_Constant_GenerateCount
					/// </summary>
					public int Generate_Constant_GenerateCount_;
					/// <summary>
					/// Generate_Constant_GenerateTime
					/// </summary>
					public int Generate_Constant_GenerateTime_;
					/// <summary>
					/// Generate_Constant_EndlessRepeat
					/// </summary>
					public bool Generate_Constant_EndlessRepeat_;
					/// <summary>
					/// Generate_Constant_RepeatTime
					/// </summary>
					public int Generate_Constant_RepeatTime_;
					/// <summary>
					/// 間隔
					/// </summary>
					public int Generate_Constant_Interval_;
					/// <summary>
					/// 間隔範囲
					/// </summary>
					public int Generate_Constant_IntervalRange_;

					/// <summary>
					/// Generate_Timing_EndlessRepeat
					/// </summary>
					public bool Generate_Timing_EndlessRepeat_;
					/// <summary>
					/// Generate_Timing_RepeatCount
					/// </summary>
					public int Generate_Timing_RepeatCount_;
					/// <summary>
					/// タイミング
					/// </summary>
					public embedded.CurveFloat Generate_Timing_Timing_;

					/// <summary>
					/// GenerateShape_Basic_GenerateShapeType
					/// </summary>
					public GenerateShapeTypeConst GenerateShape_Basic_GenerateShapeType_;
					/// <summary>
					/// 発生エリアを表示
					/// </summary>
					public bool GenerateShape_Basic_Display_;
					/// <summary>
					/// NormalDirectionのゼロベクトルを発生エリアの外向き方向にする
					/// </summary>
					public bool GenerateShape_Basic_Normal_;
					/// <summary>
					/// モデル相対ファイルパス
					/// </summary>
					public string GenerateShape_Basic_ModelRelativePath_;
					/// <summary>
					/// モデル名
					/// </summary>
					public string GenerateShape_Basic_ModelName_;
					/// <summary>
					/// 内側
					/// </summary>
					public float GenerateShape_Area_Inside_;
					/// <summary>
					/// 外側
					/// </summary>
					public MathUtil.vector3d GenerateShape_Area_Outside_;
					/// <summary>
					/// 傾き
					/// </summary>
					public MathUtil.vector3d GenerateShape_Area_Slope_;
					/// <summary>
					/// 拡大率
					/// </summary>
					public MathUtil.vector3d GenerateShape_Area_Scale_;
					/// <summary>
					/// 開始角度[0...360]
					/// </summary>
					public float GenerateShape_HorizontalArea_StartAngle_;
					/// <summary>
					/// 終了角度[0...360]
					/// </summary>
					public float GenerateShape_HorizontalArea_EndAngle_;
					/// <summary>
					/// 開始角度[-90...90]
					/// </summary>
					public float GenerateShape_VerticalArea_StartAngle_;
					/// <summary>
					/// 終了角度[-90...90]
					/// </summary>
					public float GenerateShape_VerticalArea_EndAngle_;

					/// <summary>
					/// Translate_Basic_TranslateType
					/// </summary>
					public TranslateTypeConst Translate_Basic_TranslateType_;
					/// <summary>
					/// Translate_Value_Initial
					/// </summary>
					public MathUtil.vector3d Translate_Value_Initial_;
					/// <summary>
					/// Translate_Value_Range
					/// </summary>
					public MathUtil.vector3d Translate_Value_Range_;
					/// <summary>
					/// Translate_Value_Curve
					/// </summary>
					public embedded.CurveVector3 Translate_Value_Curve_;
					/// <summary>
					/// Translate_Speed_Initial
					/// </summary>
					public MathUtil.vector3d Translate_Speed_Initial_;
					/// <summary>
					/// Translate_Speed_Range
					/// </summary>
					public MathUtil.vector3d Translate_Speed_Range_;
					/// <summary>
					/// Translate_Speed_Curve
					/// </summary>
					public embedded.CurveVector3 Translate_Speed_Curve_;
					/// <summary>
					/// Translate_Acceleration_Initial
					/// </summary>
					public MathUtil.vector3d Translate_Acceleration_Initial_;
					/// <summary>
					/// Translate_Acceleration_Range
					/// </summary>
					public MathUtil.vector3d Translate_Acceleration_Range_;

					/// <summary>
					/// Rotate_Basic_RotateType
					/// </summary>
					public RotateTypeConst Rotate_Basic_RotateType_;
					/// <summary>
					/// Rotate_Value_Initial
					/// </summary>
					public MathUtil.vector3d Rotate_Value_Initial_;
					/// <summary>
					/// Rotate_Value_Range
					/// </summary>
					public MathUtil.vector3d Rotate_Value_Range_;
					/// <summary>
					/// Rotate_Value_Curve
					/// </summary>
					public embedded.CurveVector3 Rotate_Value_Curve_;
					/// <summary>
					/// Rotate_Speed_Initial
					/// </summary>
					public MathUtil.vector3d Rotate_Speed_Initial_;
					/// <summary>
					/// Rotate_Speed_Range
					/// </summary>
					public MathUtil.vector3d Rotate_Speed_Range_;
					/// <summary>
					/// Rotate_Speed_Curve
					/// </summary>
					public embedded.CurveVector3 Rotate_Speed_Curve_;
					/// <summary>
					/// Rotate_Acceleration_Initial
					/// </summary>
					public MathUtil.vector3d Rotate_Acceleration_Initial_;
					/// <summary>
					/// Rotate_Acceleration_Range
					/// </summary>
					public MathUtil.vector3d Rotate_Acceleration_Range_;

					/// <summary>
					/// Scale_Basic_ScaleType
					/// </summary>
					public ScaleTypeConst Scale_Basic_ScaleType_;
					/// <summary>
					/// Scale_Basic_Square
					/// </summary>
					public bool Scale_Basic_Square_;
					/// <summary>
					/// Scale_Value_Initial
					/// </summary>
					public MathUtil.vector3d Scale_Value_Initial_;
					/// <summary>
					/// Scale_Value_Range
					/// </summary>
					public MathUtil.vector3d Scale_Value_Range_;
					/// <summary>
					/// Scale_Value_Curve
					/// </summary>
					public embedded.CurveVector3 Scale_Value_Curve_;
					/// <summary>
					/// Scale_Speed_Initial
					/// </summary>
					public MathUtil.vector3d Scale_Speed_Initial_;
					/// <summary>
					/// Scale_Speed_Range
					/// </summary>
					public MathUtil.vector3d Scale_Speed_Range_;
					/// <summary>
					/// Scale_Speed_Curve
					/// </summary>
					public embedded.CurveVector3 Scale_Speed_Curve_;
					/// <summary>
					/// Scale_Acceleration_Initial
					/// </summary>
					public MathUtil.vector3d Scale_Acceleration_Initial_;
					/// <summary>
					/// Scale_Acceleration_Range
					/// </summary>
					public MathUtil.vector3d Scale_Acceleration_Range_;

					/// <summary>
					/// Color_Basic_ColorType
					/// </summary>
					public ColorTypeConst Color_Basic_ColorType_;
					/// <summary>
					/// 単一
					/// </summary>
					public bool Color_Basic_Flat_;
					/// <summary>
					/// Color_VertexLeftTop_Value
					/// </summary>
					public MathUtil.color_rgba Color_VertexLeftTop_Value_;
					/// <summary>
					/// Color_VertexLeftTop_Range
					/// </summary>
					public MathUtil.color_rgba Color_VertexLeftTop_Range_;
					/// <summary>
					/// Color_VertexLeftTop_RandomChannelSync
					/// </summary>
					public bool Color_VertexLeftTop_RandomChannelSync_;
					/// <summary>
					/// Color_VertexLeftTop_Curve
					/// </summary>
					public embedded.CurveColor Color_VertexLeftTop_Curve_;
					/// <summary>
					/// Color_VertexRightTop_Value
					/// </summary>
					public MathUtil.color_rgba Color_VertexRightTop_Value_;
					/// <summary>
					/// Color_VertexRightTop_Range
					/// </summary>
					public MathUtil.color_rgba Color_VertexRightTop_Range_;
					/// <summary>
					/// Color_VertexRightTop_RandomChannelSync
					/// </summary>
					public bool Color_VertexRightTop_RandomChannelSync_;
					/// <summary>
					/// Color_VertexRightTop_Curve
					/// </summary>
					public embedded.CurveColor Color_VertexRightTop_Curve_;
					/// <summary>
					/// Color_VertexLeftBottom_Value
					/// </summary>
					public MathUtil.color_rgba Color_VertexLeftBottom_Value_;
					/// <summary>
					/// Color_VertexLeftBottom_Range
					/// </summary>
					public MathUtil.color_rgba Color_VertexLeftBottom_Range_;
					/// <summary>
					/// Color_VertexLeftBottom_RandomChannelSync
					/// </summary>
					public bool Color_VertexLeftBottom_RandomChannelSync_;
					/// <summary>
					/// Color_VertexLeftBottom_Curve
					/// </summary>
					public embedded.CurveColor Color_VertexLeftBottom_Curve_;
					/// <summary>
					/// Color_VertexRightBottom_Value
					/// </summary>
					public MathUtil.color_rgba Color_VertexRightBottom_Value_;
					/// <summary>
					/// Color_VertexRightBottom_Range
					/// </summary>
					public MathUtil.color_rgba Color_VertexRightBottom_Range_;
					/// <summary>
					/// Color_VertexRightBottom_RandomChannelSync
					/// </summary>
					public bool Color_VertexRightBottom_RandomChannelSync_;
					/// <summary>
					/// Color_VertexRightBottom_Curve
					/// </summary>
					public embedded.CurveColor Color_VertexRightBottom_Curve_;

					/// <summary>
					/// Blend_Basic_BlendType
					/// </summary>
					public BlendTypeConst Blend_Basic_BlendType_;
					/// <summary>
					/// Blend_Basic_BlendAlphaType
					/// </summary>
					public BlendAlphaTypeConst Blend_Basic_BlendAlphaType_;
					/// <summary>
					/// Blend_Basic_Alpha
					/// </summary>
					public float Blend_Basic_Alpha_;
					/// <summary>
					/// Blend_Basic_Range
					/// </summary>
					public float Blend_Basic_Range_;
					/// <summary>
					/// Blend_Basic_Curve
					/// </summary>
					public embedded.CurveFloat Blend_Basic_Curve_;
					/// <summary>
					/// Blend_Basic_AlphaTest
					/// </summary>
					public bool Blend_Basic_AlphaTest_;
					/// <summary>
					/// Blend_Basic_AlphaTestType
					/// </summary>
					public AlphaTestTypeConst Blend_Basic_AlphaTestType_;
					/// <summary>
					/// Blend_Basic_AlphaRef
					/// </summary>
					public float Blend_Basic_AlphaRef_;

					/// <summary>
					/// カリング
					/// </summary>
					public bool Material_DrawControl_Culling_;
					/// <summary>
					/// デプスライトを有効に
					/// </summary>
					public bool Material_DrawControl_DepthWrite_;
					/// <summary>
					/// Material_DrawControl_DepthTestType
					/// </summary>
					public DepthTestTypeConst Material_DrawControl_DepthTestType_;
					/// <summary>
					/// 霧との相性
					/// </summary>
					public float Material_DrawControl_FogEffect_;

					/// <summary>
					/// Texture_Basic_TextureDrawType
					/// </summary>
					public TextureDrawTypeConst Texture_Basic_TextureDrawType_;
					/// <summary>
					/// Texture_Basic_SpecularFactor
					/// </summary>
					public float Texture_Basic_SpecularFactor_;
					/// <summary>
					/// Texture_Basic_SpecularColor
					/// </summary>
					public MathUtil.color_rgba Texture_Basic_SpecularColor_;

					/// <summary>
					/// Texture_Layer1_PictureRelativePath
					/// </summary>
					public string Texture_Layer1_PictureRelativePath_;
					/// <summary>
					/// Texture_Layer1_PictureName
					/// </summary>
					public string Texture_Layer1_PictureName_;
					/// <summary>
					/// Texture_Layer1_TextureAddressType
					/// </summary>
					public TextureAddressTypeConst Texture_Layer1_TextureAddressType_;
					/// <summary>
					/// Texture_Layer1_TextureFilterType
					/// </summary>
					public TextureFilterTypeConst Texture_Layer1_TextureFilterType_;
					/// <summary>
					/// Texture_Layer1_TextureAnimationType
					/// </summary>
					public TextureAnimationTypeConst Texture_Layer1_TextureAnimationType_;
					/// <summary>
					/// Texture_Layer1_AnimationSpeed
					/// </summary>
					public int Texture_Layer1_AnimationSpeed_;
					/// <summary>
					/// Texture_Layer1_TextureCropAnimationType
					/// </summary>
					public TextureCropAnimationTypeConst Texture_Layer1_TextureCropAnimationType_;
					/// <summary>
					/// Texture_Layer1_CropRandom
					/// </summary>
					public bool Texture_Layer1_CropRandom_;
					/// <summary>
					/// Texture_Layer1_CropCount
					/// </summary>
					public int Texture_Layer1_CropCount_;
					/// <summary>
					/// Texture_Layer1_HScrollSpeed
					/// </summary>
					public float Texture_Layer1_HScrollSpeed_;
					/// <summary>
					/// Texture_Layer1_VScrollSpeed
					/// </summary>
					public float Texture_Layer1_VScrollSpeed_;
					/// <summary>
					/// Texture_Layer1_Pattern
					/// </summary>
					public embedded.Texture Texture_Layer1_Pattern_;

					/// <summary>
					/// Texture_Layer2_PictureRelativePath
					/// </summary>
					public string Texture_Layer2_PictureRelativePath_;
					/// <summary>
					/// Texture_Layer2_PictureName
					/// </summary>
					public string Texture_Layer2_PictureName_;
					/// <summary>
					/// Texture_Layer2_TextureAddressType
					/// </summary>
					public TextureAddressTypeConst Texture_Layer2_TextureAddressType_;
					/// <summary>
					/// Texture_Layer2_TextureFilterType
					/// </summary>
					public TextureFilterTypeConst Texture_Layer2_TextureFilterType_;
					/// <summary>
					/// Texture_Layer2_TextureAnimationType
					/// </summary>
					public TextureAnimationTypeConst Texture_Layer2_TextureAnimationType_;
					/// <summary>
					/// Texture_Layer2_AnimationSpeed
					/// </summary>
					public int Texture_Layer2_AnimationSpeed_;
					/// <summary>
					/// Texture_Layer2_TextureCropAnimationType
					/// </summary>
					public TextureCropAnimationTypeConst Texture_Layer2_TextureCropAnimationType_;
					/// <summary>
					/// Texture_Layer2_CropRandom
					/// </summary>
					public bool Texture_Layer2_CropRandom_;
					/// <summary>
					/// Texture_Layer2_CropCount
					/// </summary>
					public int Texture_Layer2_CropCount_;
					/// <summary>
					/// Texture_Layer2_HScrollSpeed
					/// </summary>
					public float Texture_Layer2_HScrollSpeed_;
					/// <summary>
					/// Texture_Layer2_VScrollSpeed
					/// </summary>
					public float Texture_Layer2_VScrollSpeed_;
					/// <summary>
					/// Texture_Layer2_Pattern
					/// </summary>
					public embedded.Texture Texture_Layer2_Pattern_;

					/// <summary>
					/// Deformation_Basic_TransformType
					/// </summary>
					public TransformTypeConst Deformation_Basic_TransformType_;
					/// <summary>
					/// Deformation_Basic_CenterPosition
					/// </summary>
					public MathUtil.vector3d Deformation_Basic_CenterPosition_;
					/// <summary>
					/// Deformation_Size_Value
					/// </summary>
					public MathUtil.vector3d Deformation_Size_Value_;
					/// <summary>
					/// Deformation_Size_Curve
					/// </summary>
					public embedded.CurveVector3 Deformation_Size_Curve_;
					/// <summary>
					/// Deformation_VertexLeftTop_Value
					/// </summary>
					public MathUtil.vector3d Deformation_VertexLeftTop_Value_;
					/// <summary>
					/// Deformation_VertexLeftTop_Range
					/// </summary>
					public MathUtil.vector3d Deformation_VertexLeftTop_Range_;
					/// <summary>
					/// Deformation_VertexRightTop_Value
					/// </summary>
					public MathUtil.vector3d Deformation_VertexRightTop_Value_;
					/// <summary>
					/// Deformation_VertexRightTop_Range
					/// </summary>
					public MathUtil.vector3d Deformation_VertexRightTop_Range_;
					/// <summary>
					/// Deformation_VertexLeftBottom_Value
					/// </summary>
					public MathUtil.vector3d Deformation_VertexLeftBottom_Value_;
					/// <summary>
					/// Deformation_VertexLeftBottom_Range
					/// </summary>
					public MathUtil.vector3d Deformation_VertexLeftBottom_Range_;
					/// <summary>
					/// Deformation_VertexRightBottom_Value
					/// </summary>
					public MathUtil.vector3d Deformation_VertexRightBottom_Value_;
					/// <summary>
					/// Deformation_VertexRightBottom_Range
					/// </summary>
					public MathUtil.vector3d Deformation_VertexRightBottom_Range_;

					/// <summary>
					/// Detail_Basic_QuadType
					/// </summary>
					public QuadTypeConst Detail_Basic_QuadType_;
					/// <summary>
					/// Detail_Basic_FacingType
					/// </summary>
					public FacingTypeConst Detail_Basic_FacingType_;
					/// <summary>
					/// ソフトを有効に
					/// </summary>
					public bool Detail_Soft_EnableSoft_;
					/// <summary>
					/// 閾値
					/// </summary>
					public float Detail_Soft_Threshold_;

					// -メソッド-------------------------
					/// <summary>
					/// Basic_Meta_Name_
					/// </summary>
					/// <returns></returns>
					public string Basic_Meta_Name() { return Basic_Meta_Name_; }
					/// <summary>
					/// Basic_Meta_NodeColor_
					/// </summary>
					/// <returns></returns>
					public MathUtil.color_rgba Basic_Meta_NodeColor() { return Basic_Meta_NodeColor_; }
					/// <summary>
					/// Basic_Meta_Display_
					/// </summary>
					/// <returns></returns>
					public bool Basic_Meta_Display() { return Basic_Meta_Display_; }
					/// <summary>
					/// Basic_Meta_NodeType_
					/// </summary>
					/// <returns></returns>
					public NodeTypeConst Basic_Meta_NodeType() { return Basic_Meta_NodeType_; }
					/// <summary>
					/// Basic_Meta_OptimizeBit_
					/// </summary>
					/// <returns></returns>
					public int Basic_Meta_OptimizeBit() { return Basic_Meta_OptimizeBit_; }

					/// <summary>
					/// Basic_Basic_EmitterType_
					/// </summary>
					/// <returns></returns>
					public EmitterTypeConst Basic_Basic_EmitterType() { return Basic_Basic_EmitterType_; }
					/// <summary>
					/// Basic_Basic_ActiveStart_
					/// </summary>
					/// <returns></returns>
					public int Basic_Basic_ActiveStart() { return Basic_Basic_ActiveStart_; }
					/// <summary>
					/// Basic_Basic_ActiveStartRange_
					/// </summary>
					/// <returns></returns>
					public int Basic_Basic_ActiveStartRange() { return Basic_Basic_ActiveStartRange_; }
					/// <summary>
					/// Basic_Basic_Life_
					/// </summary>
					/// <returns></returns>
					public int Basic_Basic_Life() { return Basic_Basic_Life_; }
					/// <summary>
					/// Basic_Basic_LifeRange_
					/// </summary>
					/// <returns></returns>
					public int Basic_Basic_LifeRange() { return Basic_Basic_LifeRange_; }
					/// <summary>
					/// Basic_Basic_SortPriority_
					/// </summary>
					/// <returns></returns>
					public float Basic_Basic_SortPriority() { return Basic_Basic_SortPriority_; }
					/// <summary>
					/// Basic_Basic_ZSort_
					/// </summary>
					/// <returns></returns>
					public bool Basic_Basic_ZSort() { return Basic_Basic_ZSort_; }
					/// <summary>
					/// Basic_Basic_UserData
					/// </summary>
					/// <returns></returns>
					public embedded.UserData Basic_Basic_UserData() { return Basic_Basic_UserData_; }

					/// <summary>
					/// Basic_ParentNodeInfluence_TranslateParentNodeInfluenceType_
					/// </summary>
					/// <returns></returns>
					public TranslateParentNodeInfluenceTypeConst Basic_ParentNodeInfluence_TranslateParentNodeInfluenceType() { return Basic_ParentNodeInfluence_TranslateParentNodeInfluenceType_; }
					/// <summary>
					/// Basic_ParentNodeInfluence_RotateParentNodeInfluenceType_
					/// </summary>
					/// <returns></returns>
					public RotateParentNodeInfluenceTypeConst Basic_ParentNodeInfluence_RotateParentNodeInfluenceType() { return Basic_ParentNodeInfluence_RotateParentNodeInfluenceType_; }
					/// <summary>
					/// Basic_ParentNodeInfluence_ScaleParentNodeInfluenceType_
					/// </summary>
					/// <returns></returns>
					public ScaleParentNodeInfluenceTypeConst Basic_ParentNodeInfluence_ScaleParentNodeInfluenceType() { return Basic_ParentNodeInfluence_ScaleParentNodeInfluenceType_; }
					/// <summary>
					/// Basic_ParentNodeInfluence_AlphaParentNodeInfluenceType_
					/// </summary>
					/// <returns></returns>
					public AlphaParentNodeInfluenceTypeConst Basic_ParentNodeInfluence_AlphaParentNodeInfluenceType() { return Basic_ParentNodeInfluence_AlphaParentNodeInfluenceType_; }
					/// <summary>
					/// Basic_ParentNodeInfluence_ParentAlphaRate_
					/// </summary>
					/// <returns></returns>
					public float Basic_ParentNodeInfluence_ParentAlphaRate() { return Basic_ParentNodeInfluence_ParentAlphaRate_; }
					/// <summary>
					/// Basic_ParentNodeInfluence_ParentColorRate_
					/// </summary>
					/// <returns></returns>
					public float Basic_ParentNodeInfluence_ParentColorRate() { return Basic_ParentNodeInfluence_ParentColorRate_; }

					/// <summary>
					/// Generate_Basic_GenerateType_
					/// </summary>
					/// <returns></returns>
					public GenerateTypeConst Generate_Basic_GenerateType() { return Generate_Basic_GenerateType_; }
					/// <summary>
					/// Generate_Basic_RandomSeedType_
					/// </summary>
					/// <returns></returns>
					public RandomSeedTypeConst Generate_Basic_RandomSeedType() { return Generate_Basic_RandomSeedType_; }
					/// <summary>
					/// Generate_Basic_RandomSeed_
					/// </summary>
					/// <returns></returns>
					public int Generate_Basic_RandomSeed() { return Generate_Basic_RandomSeed_; }

					/// <summary>
					/// Generate_Constant_GenerateCount_
					/// </summary>
					/// <returns></returns>
					public int Generate_Constant_GenerateCount() { return Generate_Constant_GenerateCount_; }
					/// <summary>
					/// Generate_Constant_GenerateTime_
					/// </summary>
					/// <returns></returns>
					public int Generate_Constant_GenerateTime() { return Generate_Constant_GenerateTime_; }
					/// <summary>
					/// Generate_Constant_EndlessRepeat_
					/// </summary>
					/// <returns></returns>
					public bool Generate_Constant_EndlessRepeat() { return Generate_Constant_EndlessRepeat_; }
					/// <summary>
					/// Generate_Constant_RepeatTime_
					/// </summary>
					/// <returns></returns>
					public int Generate_Constant_RepeatTime() { return Generate_Constant_RepeatTime_; }
					/// <summary>
					/// Generate_Constant_Interval_
					/// </summary>
					/// <returns></returns>
					public int Generate_Constant_Interval() { return Generate_Constant_Interval_; }
					/// <summary>
					/// Generate_Constant_IntervalRange_
					/// </summary>
					/// <returns></returns>
					public int Generate_Constant_IntervalRange() { return Generate_Constant_IntervalRange_; }
					/// <summary>
					/// Generate_Timing_EndlessRepeat_
					/// </summary>
					/// <returns></returns>
					public bool Generate_Timing_EndlessRepeat() { return Generate_Timing_EndlessRepeat_; }
					/// <summary>
					/// Generate_Timing_RepeatCount_
					/// </summary>
					/// <returns></returns>
					public int Generate_Timing_RepeatCount() { return Generate_Timing_RepeatCount_; }
					/// <summary>
					/// Generate_Timing_Timing_
					/// </summary>
					/// <returns></returns>
					public embedded.CurveFloat Generate_Timing_Timing() { return Generate_Timing_Timing_; }

					/// <summary>
					/// GenerateShape_Basic_GenerateShapeType_
					/// </summary>
					/// <returns></returns>
					public GenerateShapeTypeConst GenerateShape_Basic_GenerateShapeType() { return GenerateShape_Basic_GenerateShapeType_; }
					/// <summary>
					/// GenerateShape_Basic_Display_
					/// </summary>
					/// <returns></returns>
					public bool GenerateShape_Basic_Display() { return GenerateShape_Basic_Display_; }
					/// <summary>
					/// GenerateShape_Basic_Normal_
					/// </summary>
					/// <returns></returns>
					public bool GenerateShape_Basic_Normal() { return GenerateShape_Basic_Normal_; }
					/// <summary>
					/// GenerateShape_Basic_ModelRelativePath_
					/// </summary>
					/// <returns></returns>
					public string GenerateShape_Basic_ModelRelativePath() { return GenerateShape_Basic_ModelRelativePath_; }
					/// <summary>
					/// GenerateShape_Basic_ModelName_
					/// </summary>
					/// <returns></returns>
					public string GenerateShape_Basic_ModelName() { return GenerateShape_Basic_ModelName_; }
					/// <summary>
					/// GenerateShape_Area_Inside_
					/// </summary>
					/// <returns></returns>
					public float GenerateShape_Area_Inside() { return GenerateShape_Area_Inside_; }
					/// <summary>
					/// GenerateShape_Area_Outside_
					/// </summary>
					/// <returns></returns>
					public MathUtil.vector3d GenerateShape_Area_Outside() { return GenerateShape_Area_Outside_; }
					/// <summary>
					/// GenerateShape_Area_Slope_
					/// </summary>
					/// <returns></returns>
					public MathUtil.vector3d GenerateShape_Area_Slope() { return GenerateShape_Area_Slope_; }
					/// <summary>
					/// GenerateShape_Area_Scale_
					/// </summary>
					/// <returns></returns>
					public MathUtil.vector3d GenerateShape_Area_Scale() { return GenerateShape_Area_Scale_; }
					/// <summary>
					/// GenerateShape_HorizontalArea_StartAngle_
					/// </summary>
					/// <returns></returns>
					public float GenerateShape_HorizontalArea_StartAngle() { return GenerateShape_HorizontalArea_StartAngle_; }
					/// <summary>
					/// GenerateShape_HorizontalArea_EndAngle_
					/// </summary>
					/// <returns></returns>
					public float GenerateShape_HorizontalArea_EndAngle() { return GenerateShape_HorizontalArea_EndAngle_; }
					/// <summary>
					/// GenerateShape_VerticalArea_StartAngle_
					/// </summary>
					/// <returns></returns>
					public float GenerateShape_VerticalArea_StartAngle() { return GenerateShape_VerticalArea_StartAngle_; }
					/// <summary>
					/// GenerateShape_VerticalArea_EndAngle_
					/// </summary>
					/// <returns></returns>
					public float GenerateShape_VerticalArea_EndAngle() { return GenerateShape_VerticalArea_EndAngle_; }

					/// <summary>
					/// Translate_Basic_TranslateType_
					/// </summary>
					/// <returns></returns>
					public TranslateTypeConst Translate_Basic_TranslateType() { return Translate_Basic_TranslateType_; }
					/// <summary>
					/// Translate_Value_Initial_
					/// </summary>
					/// <returns></returns>
					public MathUtil.vector3d Translate_Value_Initial() { return Translate_Value_Initial_; }
					/// <summary>
					/// Translate_Value_Range_
					/// </summary>
					/// <returns></returns>
					public MathUtil.vector3d Translate_Value_Range() { return Translate_Value_Range_; }
					/// <summary>
					/// Translate_Value_Curve_
					/// </summary>
					/// <returns></returns>
					public embedded.CurveVector3 Translate_Value_Curve() { return Translate_Value_Curve_; }
					/// <summary>
					/// Translate_Speed_Initial_
					/// </summary>
					/// <returns></returns>
					public MathUtil.vector3d Translate_Speed_Initial() { return Translate_Speed_Initial_; }
					/// <summary>
					/// Translate_Speed_Range_
					/// </summary>
					/// <returns></returns>
					public MathUtil.vector3d Translate_Speed_Range() { return Translate_Speed_Range_; }
					/// <summary>
					/// Translate_Speed_Curve_
					/// </summary>
					/// <returns></returns>
					public embedded.CurveVector3 Translate_Speed_Curve() { return Translate_Speed_Curve_; }
					/// <summary>
					/// Translate_Acceleration_Initial_
					/// </summary>
					/// <returns></returns>
					public MathUtil.vector3d Translate_Acceleration_Initial() { return Translate_Acceleration_Initial_; }
					/// <summary>
					/// Translate_Acceleration_Range_
					/// </summary>
					/// <returns></returns>
					public MathUtil.vector3d Translate_Acceleration_Range() { return Translate_Acceleration_Range_; }

					/// <summary>
					/// Rotate_Basic_RotateType_
					/// </summary>
					/// <returns></returns>
					public RotateTypeConst Rotate_Basic_RotateType() { return Rotate_Basic_RotateType_; }
					/// <summary>
					/// Rotate_Value_Initial_
					/// </summary>
					/// <returns></returns>
					public MathUtil.vector3d Rotate_Value_Initial() { return Rotate_Value_Initial_; }
					/// <summary>
					/// Rotate_Value_Range_
					/// </summary>
					/// <returns></returns>
					public MathUtil.vector3d Rotate_Value_Range() { return Rotate_Value_Range_; }
					/// <summary>
					/// Rotate_Value_Curve_
					/// </summary>
					/// <returns></returns>
					public embedded.CurveVector3 Rotate_Value_Curve() { return Rotate_Value_Curve_; }
					/// <summary>
					/// Rotate_Speed_Initial_
					/// </summary>
					/// <returns></returns>
					public MathUtil.vector3d Rotate_Speed_Initial() { return Rotate_Speed_Initial_; }
					/// <summary>
					/// Rotate_Speed_Range_
					/// </summary>
					/// <returns></returns>
					public MathUtil.vector3d Rotate_Speed_Range() { return Rotate_Speed_Range_; }
					/// <summary>
					/// Rotate_Speed_Curve_
					/// </summary>
					/// <returns></returns>
					public embedded.CurveVector3 Rotate_Speed_Curve() { return Rotate_Speed_Curve_; }
					/// <summary>
					/// Rotate_Acceleration_Initial_
					/// </summary>
					/// <returns></returns>
					public MathUtil.vector3d Rotate_Acceleration_Initial() { return Rotate_Acceleration_Initial_; }
					/// <summary>
					/// Rotate_Acceleration_Range_
					/// </summary>
					/// <returns></returns>
					public MathUtil.vector3d Rotate_Acceleration_Range() { return Rotate_Acceleration_Range_; }

					/// <summary>
					/// Scale_Basic_ScaleType_
					/// </summary>
					/// <returns></returns>
					public ScaleTypeConst Scale_Basic_ScaleType() { return Scale_Basic_ScaleType_; }
					/// <summary>
					/// Scale_Basic_Square_
					/// </summary>
					/// <returns></returns>
					public bool Scale_Basic_Square() { return Scale_Basic_Square_; }
					/// <summary>
					/// Scale_Value_Initial_
					/// </summary>
					/// <returns></returns>
					public MathUtil.vector3d Scale_Value_Initial() { return Scale_Value_Initial_; }
					/// <summary>
					/// Scale_Value_Range_
					/// </summary>
					/// <returns></returns>
					public MathUtil.vector3d Scale_Value_Range() { return Scale_Value_Range_; }
					/// <summary>
					/// Scale_Value_Curve_
					/// </summary>
					/// <returns></returns>
					public embedded.CurveVector3 Scale_Value_Curve() { return Scale_Value_Curve_; }
					/// <summary>
					/// Scale_Speed_Initial_
					/// </summary>
					/// <returns></returns>
					public MathUtil.vector3d Scale_Speed_Initial() { return Scale_Speed_Initial_; }
					/// <summary>
					/// Scale_Speed_Range_
					/// </summary>
					/// <returns></returns>
					public MathUtil.vector3d Scale_Speed_Range() { return Scale_Speed_Range_; }
					/// <summary>
					/// Scale_Speed_Curve_
					/// </summary>
					/// <returns></returns>
					public embedded.CurveVector3 Scale_Speed_Curve() { return Scale_Speed_Curve_; }
					/// <summary>
					/// Scale_Acceleration_Initial_
					/// </summary>
					/// <returns></returns>
					public MathUtil.vector3d Scale_Acceleration_Initial() { return Scale_Acceleration_Initial_; }
					/// <summary>
					/// Scale_Acceleration_Range_
					/// </summary>
					/// <returns></returns>
					public MathUtil.vector3d Scale_Acceleration_Range() { return Scale_Acceleration_Range_; }

					/// <summary>
					/// Color_Basic_ColorType_
					/// </summary>
					/// <returns></returns>
					public ColorTypeConst Color_Basic_ColorType() { return Color_Basic_ColorType_; }
					/// <summary>
					/// Color_Basic_Flat_
					/// </summary>
					/// <returns></returns>
					public bool Color_Basic_Flat() { return Color_Basic_Flat_; }
					/// <summary>
					/// Color_VertexLeftTop_Value_
					/// </summary>
					/// <returns></returns>
					public MathUtil.color_rgba Color_VertexLeftTop_Value() { return Color_VertexLeftTop_Value_; }
					/// <summary>
					/// Color_VertexLeftTop_Range_
					/// </summary>
					/// <returns></returns>
					public MathUtil.color_rgba Color_VertexLeftTop_Range() { return Color_VertexLeftTop_Range_; }
					/// <summary>
					/// Color_VertexLeftTop_RandomChannelSync_
					/// </summary>
					/// <returns></returns>
					public bool Color_VertexLeftTop_RandomChannelSync() { return Color_VertexLeftTop_RandomChannelSync_; }
					/// <summary>
					/// Color_VertexLeftTop_Curve_
					/// </summary>
					/// <returns></returns>
					public embedded.CurveColor Color_VertexLeftTop_Curve() { return Color_VertexLeftTop_Curve_; }
					/// <summary>
					/// Color_VertexRightTop_Value_
					/// </summary>
					/// <returns></returns>
					public MathUtil.color_rgba Color_VertexRightTop_Value() { return Color_VertexRightTop_Value_; }
					/// <summary>
					/// Color_VertexRightTop_Range_
					/// </summary>
					/// <returns></returns>
					public MathUtil.color_rgba Color_VertexRightTop_Range() { return Color_VertexRightTop_Range_; }
					/// <summary>
					/// Color_VertexRightTop_RandomChannelSync_
					/// </summary>
					/// <returns></returns>
					public bool Color_VertexRightTop_RandomChannelSync() { return Color_VertexRightTop_RandomChannelSync_; }
					/// <summary>
					/// Color_VertexRightTop_Curve_
					/// </summary>
					/// <returns></returns>
					public embedded.CurveColor Color_VertexRightTop_Curve() { return Color_VertexRightTop_Curve_; }
					/// <summary>
					/// Color_VertexLeftBottom_Value_
					/// </summary>
					/// <returns></returns>
					public MathUtil.color_rgba Color_VertexLeftBottom_Value() { return Color_VertexLeftBottom_Value_; }
					/// <summary>
					/// Color_VertexLeftBottom_Range_
					/// </summary>
					/// <returns></returns>
					public MathUtil.color_rgba Color_VertexLeftBottom_Range() { return Color_VertexLeftBottom_Range_; }
					/// <summary>
					/// Color_VertexLeftBottom_RandomChannelSync_
					/// </summary>
					/// <returns></returns>
					public bool Color_VertexLeftBottom_RandomChannelSync() { return Color_VertexLeftBottom_RandomChannelSync_; }
					/// <summary>
					/// Color_VertexLeftBottom_Curve_
					/// </summary>
					/// <returns></returns>
					public embedded.CurveColor Color_VertexLeftBottom_Curve() { return Color_VertexLeftBottom_Curve_; }
					/// <summary>
					/// Color_VertexRightBottom_Value_
					/// </summary>
					/// <returns></returns>
					public MathUtil.color_rgba Color_VertexRightBottom_Value() { return Color_VertexRightBottom_Value_; }
					/// <summary>
					/// Color_VertexRightBottom_Range_
					/// </summary>
					/// <returns></returns>
					public MathUtil.color_rgba Color_VertexRightBottom_Range() { return Color_VertexRightBottom_Range_; }
					/// <summary>
					/// Color_VertexRightBottom_RandomChannelSync_
					/// </summary>
					/// <returns></returns>
					public bool Color_VertexRightBottom_RandomChannelSync() { return Color_VertexRightBottom_RandomChannelSync_; }
					/// <summary>
					/// Color_VertexRightBottom_Curve_
					/// </summary>
					/// <returns></returns>
					public embedded.CurveColor Color_VertexRightBottom_Curve() { return Color_VertexRightBottom_Curve_; }

					/// <summary>
					/// Blend_Basic_BlendType_
					/// </summary>
					/// <returns></returns>
					public BlendTypeConst Blend_Basic_BlendType() { return Blend_Basic_BlendType_; }
					/// <summary>
					/// Blend_Basic_BlendAlphaType_
					/// </summary>
					/// <returns></returns>
					public BlendAlphaTypeConst Blend_Basic_BlendAlphaType() { return Blend_Basic_BlendAlphaType_; }
					/// <summary>
					/// Blend_Basic_Alpha_
					/// </summary>
					/// <returns></returns>
					public float Blend_Basic_Alpha() { return Blend_Basic_Alpha_; }
					/// <summary>
					/// Blend_Basic_Range_
					/// </summary>
					/// <returns></returns>
					public float Blend_Basic_Range() { return Blend_Basic_Range_; }
					/// <summary>
					/// Blend_Basic_Curve_
					/// </summary>
					/// <returns></returns>
					public embedded.CurveFloat Blend_Basic_Curve() { return Blend_Basic_Curve_; }
					/// <summary>
					/// Blend_Basic_AlphaTest_
					/// </summary>
					/// <returns></returns>
					public bool Blend_Basic_AlphaTest() { return Blend_Basic_AlphaTest_; }
					/// <summary>
					/// Blend_Basic_AlphaTestType_
					/// </summary>
					/// <returns></returns>
					public AlphaTestTypeConst Blend_Basic_AlphaTestType() { return Blend_Basic_AlphaTestType_; }
					/// <summary>
					/// Blend_Basic_AlphaRef_
					/// </summary>
					/// <returns></returns>
					public float Blend_Basic_AlphaRef() { return Blend_Basic_AlphaRef_; }

					/// <summary>
					/// Material_DrawControl_Culling_
					/// </summary>
					/// <returns></returns>
					public bool Material_DrawControl_Culling() { return Material_DrawControl_Culling_; }
					/// <summary>
					/// Material_DrawControl_DepthWrite_
					/// </summary>
					/// <returns></returns>
					public bool Material_DrawControl_DepthWrite() { return Material_DrawControl_DepthWrite_; }
					/// <summary>
					/// Material_DrawControl_DepthTestType_
					/// </summary>
					/// <returns></returns>
					public DepthTestTypeConst Material_DrawControl_DepthTestType() { return Material_DrawControl_DepthTestType_; }
					/// <summary>
					/// Material_DrawControl_FogEffect_
					/// </summary>
					/// <returns></returns>
					public float Material_DrawControl_FogEffect() { return Material_DrawControl_FogEffect_; }

					/// <summary>
					/// Texture_Basic_TextureDrawType_
					/// </summary>
					/// <returns></returns>
					public TextureDrawTypeConst Texture_Basic_TextureDrawType() { return Texture_Basic_TextureDrawType_; }
					/// <summary>
					/// Texture_Basic_SpecularFactor_
					/// </summary>
					/// <returns></returns>
					public float Texture_Basic_SpecularFactor() { return Texture_Basic_SpecularFactor_; }
					/// <summary>
					/// Texture_Basic_SpecularColor_
					/// </summary>
					/// <returns></returns>
					public MathUtil.color_rgba Texture_Basic_SpecularColor() { return Texture_Basic_SpecularColor_; }

					/// <summary>
					/// Texture_Layer1_PictureRelativePath_
					/// </summary>
					/// <returns></returns>
					public string Texture_Layer1_PictureRelativePath() { return Texture_Layer1_PictureRelativePath_; }
					/// <summary>
					/// Texture_Layer1_PictureName_
					/// </summary>
					/// <returns></returns>
					public string Texture_Layer1_PictureName() { return Texture_Layer1_PictureName_; }
					/// <summary>
					/// Texture_Layer1_TextureAddressType_
					/// </summary>
					/// <returns></returns>
					public TextureAddressTypeConst Texture_Layer1_TextureAddressType() { return Texture_Layer1_TextureAddressType_; }
					/// <summary>
					/// Texture_Layer1_TextureFilterType_
					/// </summary>
					/// <returns></returns>
					public TextureFilterTypeConst Texture_Layer1_TextureFilterType() { return Texture_Layer1_TextureFilterType_; }
					/// <summary>
					/// Texture_Layer1_TextureAnimationType_
					/// </summary>
					/// <returns></returns>
					public TextureAnimationTypeConst Texture_Layer1_TextureAnimationType() { return Texture_Layer1_TextureAnimationType_; }
					/// <summary>
					/// Texture_Layer1_AnimationSpeed_
					/// </summary>
					/// <returns></returns>
					public int Texture_Layer1_AnimationSpeed() { return Texture_Layer1_AnimationSpeed_; }
					/// <summary>
					/// Texture_Layer1_TextureCropAnimationType_
					/// </summary>
					/// <returns></returns>
					public TextureCropAnimationTypeConst Texture_Layer1_TextureCropAnimationType() { return Texture_Layer1_TextureCropAnimationType_; }
					/// <summary>
					/// Texture_Layer1_CropRandom_
					/// </summary>
					/// <returns></returns>
					public bool Texture_Layer1_CropRandom() { return Texture_Layer1_CropRandom_; }
					/// <summary>
					/// Texture_Layer1_CropCount_
					/// </summary>
					/// <returns></returns>
					public int Texture_Layer1_CropCount() { return Texture_Layer1_CropCount_; }
					/// <summary>
					/// Texture_Layer1_HScrollSpeed_
					/// </summary>
					/// <returns></returns>
					public float Texture_Layer1_HScrollSpeed() { return Texture_Layer1_HScrollSpeed_; }
					/// <summary>
					/// Texture_Layer1_VScrollSpeed_
					/// </summary>
					/// <returns></returns>
					public float Texture_Layer1_VScrollSpeed() { return Texture_Layer1_VScrollSpeed_; }
					/// <summary>
					/// Texture_Layer1_Pattern_
					/// </summary>
					/// <returns></returns>
					public embedded.Texture Texture_Layer1_Pattern() { return Texture_Layer1_Pattern_; }

					/// <summary>
					/// Texture_Layer2_PictureRelativePath_
					/// </summary>
					/// <returns></returns>
					public string Texture_Layer2_PictureRelativePath() { return Texture_Layer2_PictureRelativePath_; }
					/// <summary>
					/// Texture_Layer2_PictureName_
					/// </summary>
					/// <returns></returns>
					public string Texture_Layer2_PictureName() { return Texture_Layer2_PictureName_; }
					/// <summary>
					/// Texture_Layer2_TextureAddressType_
					/// </summary>
					/// <returns></returns>
					public TextureAddressTypeConst Texture_Layer2_TextureAddressType() { return Texture_Layer2_TextureAddressType_; }
					/// <summary>
					/// Texture_Layer2_TextureFilterType_
					/// </summary>
					/// <returns></returns>
					public TextureFilterTypeConst Texture_Layer2_TextureFilterType() { return Texture_Layer2_TextureFilterType_; }
					/// <summary>
					/// Texture_Layer2_TextureAnimationType_
					/// </summary>
					/// <returns></returns>
					public TextureAnimationTypeConst Texture_Layer2_TextureAnimationType() { return Texture_Layer2_TextureAnimationType_; }
					/// <summary>
					/// Texture_Layer2_AnimationSpeed_
					/// </summary>
					/// <returns></returns>
					public int Texture_Layer2_AnimationSpeed() { return Texture_Layer2_AnimationSpeed_; }
					/// <summary>
					/// Texture_Layer2_TextureCropAnimationType_
					/// </summary>
					/// <returns></returns>
					public TextureCropAnimationTypeConst Texture_Layer2_TextureCropAnimationType() { return Texture_Layer2_TextureCropAnimationType_; }
					/// <summary>
					/// Texture_Layer2_CropRandom_
					/// </summary>
					/// <returns></returns>
					public bool Texture_Layer2_CropRandom() { return Texture_Layer2_CropRandom_; }
					/// <summary>
					/// Texture_Layer2_CropCount_
					/// </summary>
					/// <returns></returns>
					public int Texture_Layer2_CropCount() { return Texture_Layer2_CropCount_; }
					/// <summary>
					/// Texture_Layer2_HScrollSpeed_
					/// </summary>
					/// <returns></returns>
					public float Texture_Layer2_HScrollSpeed() { return Texture_Layer2_HScrollSpeed_; }
					/// <summary>
					/// Texture_Layer2_VScrollSpeed_
					/// </summary>
					/// <returns></returns>
					public float Texture_Layer2_VScrollSpeed() { return Texture_Layer2_VScrollSpeed_; }
					/// <summary>
					/// Texture_Layer2_Pattern_
					/// </summary>
					/// <returns></returns>
					public embedded.Texture Texture_Layer2_Pattern() { return Texture_Layer2_Pattern_; }

					/// <summary>
					/// Deformation_Basic_TransformType_
					/// </summary>
					/// <returns></returns>
					public TransformTypeConst Deformation_Basic_TransformType() { return Deformation_Basic_TransformType_; }
					/// <summary>
					/// Deformation_Basic_CenterPosition_
					/// </summary>
					/// <returns></returns>
					public MathUtil.vector3d Deformation_Basic_CenterPosition() { return Deformation_Basic_CenterPosition_; }
					/// <summary>
					/// Deformation_Size_Value_
					/// </summary>
					/// <returns></returns>
					public MathUtil.vector3d Deformation_Size_Value() { return Deformation_Size_Value_; }
					/// <summary>
					/// Deformation_Size_Curve_
					/// </summary>
					/// <returns></returns>
					public embedded.CurveVector3 Deformation_Size_Curve() { return Deformation_Size_Curve_; }
					/// <summary>
					/// Deformation_VertexLeftTop_Value_
					/// </summary>
					/// <returns></returns>
					public MathUtil.vector3d Deformation_VertexLeftTop_Value() { return Deformation_VertexLeftTop_Value_; }
					/// <summary>
					/// Deformation_VertexLeftTop_Range_
					/// </summary>
					/// <returns></returns>
					public MathUtil.vector3d Deformation_VertexLeftTop_Range() { return Deformation_VertexLeftTop_Range_; }
					/// <summary>
					/// Deformation_VertexRightTop_Value_
					/// </summary>
					/// <returns></returns>
					public MathUtil.vector3d Deformation_VertexRightTop_Value() { return Deformation_VertexRightTop_Value_; }
					/// <summary>
					/// Deformation_VertexRightTop_Range_
					/// </summary>
					/// <returns></returns>
					public MathUtil.vector3d Deformation_VertexRightTop_Range() { return Deformation_VertexRightTop_Range_; }
					/// <summary>
					/// Deformation_VertexLeftBottom_Value_
					/// </summary>
					/// <returns></returns>
					public MathUtil.vector3d Deformation_VertexLeftBottom_Value() { return Deformation_VertexLeftBottom_Value_; }
					/// <summary>
					/// Deformation_VertexLeftBottom_Range_
					/// </summary>
					/// <returns></returns>
					public MathUtil.vector3d Deformation_VertexLeftBottom_Range() { return Deformation_VertexLeftBottom_Range_; }
					/// <summary>
					/// Deformation_VertexRightBottom_Value_
					/// </summary>
					/// <returns></returns>
					public MathUtil.vector3d Deformation_VertexRightBottom_Value() { return Deformation_VertexRightBottom_Value_; }
					/// <summary>
					/// Deformation_VertexRightBottom_Range_
					/// </summary>
					/// <returns></returns>
					public MathUtil.vector3d Deformation_VertexRightBottom_Range() { return Deformation_VertexRightBottom_Range_; }

					/// <summary>
					/// Detail_Basic_QuadType_
					/// </summary>
					/// <returns></returns>
					public QuadTypeConst Detail_Basic_QuadType() { return Detail_Basic_QuadType_; }
					/// <summary>
					/// Detail_Basic_FacingType_
					/// </summary>
					/// <returns></returns>
					public FacingTypeConst Detail_Basic_FacingType() { return Detail_Basic_FacingType_; }
					/// <summary>
					/// Detail_Soft_EnableSoft_
					/// </summary>
					/// <returns></returns>
					public bool Detail_Soft_EnableSoft() { return Detail_Soft_EnableSoft_; }
					/// <summary>
					/// Detail_Soft_Threshold_
					/// </summary>
					/// <returns></returns>
					public float Detail_Soft_Threshold() { return Detail_Soft_Threshold_; }
				};
			}
		}
	}
}
