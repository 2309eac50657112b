/*
 * Defines the numeric codes that describe effect nodes, emitters, fields, rendering and resources.
 * Most enums follow one pattern: members numbered from 0, a _MAX member equal to the number of
 * real choices, and a _FORCE32 member at int.MaxValue that is not a choice. A few break it: the
 * Translate enums start at -1 for Off, DrawColor's values are positions rather than factors,
 * OptimizeBit holds powers of two to be combined, and some enums end at Max or MAX with no
 * FORCE32.
 */
namespace Fenvarex
{
    public partial class EffectSystem
    {
        /// <summary>
        /// Off is 0 and On is 1, so a stored 0 or 1 maps directly, and MAX is 2, the count of real
        /// choices.
        /// </summary>
        public enum AlphaParentNodeInfluenceTypeConst
        {
            AlphaParentNodeInfluenceTypeConst_Off = 0,
            AlphaParentNodeInfluenceTypeConst_On = 1,
            AlphaParentNodeInfluenceTypeConst_MAX = 2,
            /// <summary>
            /// 0x7fffffff lies above MAX, so a value-below-MAX test rejects it along with any other
            /// out-of-range code.
            /// </summary>
            AlphaParentNodeInfluenceTypeConst_FORCE32 = 0x7fffffff,
        }

        /// <summary>
        /// Comparison functions for the alpha test, coded 0..7 in the same order and with the same
        /// values as DepthTestTypeConst, so Greater is 2 in both.
        /// </summary>
        public enum AlphaTestTypeConst
        {
            AlphaTestTypeConst_Less = 0,
            AlphaTestTypeConst_LessEqual = 1,
            AlphaTestTypeConst_Greater = 2,
            AlphaTestTypeConst_GreaterEqual = 3,
            AlphaTestTypeConst_Equal = 4,
            AlphaTestTypeConst_NotEqual = 5,
            AlphaTestTypeConst_Never = 6,
            AlphaTestTypeConst_Always = 7,
            AlphaTestTypeConst_MAX = 8,
            AlphaTestTypeConst_FORCE32 = 0x7fffffff,
        }

        /// <summary>
        /// Alpha is either a fixed value (0) or follows a curve (1), the same 0/1 split used by
        /// ColorTypeConst and the Field Constant/Curve enums.
        /// </summary>
        public enum BlendAlphaTypeConst
        {
            BlendAlphaTypeConst_Constant = 0,
            BlendAlphaTypeConst_Curve = 1,
            BlendAlphaTypeConst_MAX = 2,
            BlendAlphaTypeConst_FORCE32 = 0x7fffffff,
        }

        /// <summary>
        /// Non is the first of seven modes coded 0..6, so MAX = 7 can size a table indexed by blend
        /// mode.
        /// </summary>
        public enum BlendTypeConst
        {
            BlendTypeConst_Non = 0,
            BlendTypeConst_Semitrans = 1,
            BlendTypeConst_SemiAdd = 2,
            BlendTypeConst_SemiSub = 3,
            BlendTypeConst_Add = 4,
            BlendTypeConst_Sub = 5,
            BlendTypeConst_Reverse = 6,
            BlendTypeConst_MAX = 7,
            BlendTypeConst_FORCE32 = 0x7fffffff,
        }

        /// <summary>
        /// Camera kinds appear in the same order in NodeTypeConst's camera block, 19 higher:
        /// FileReference is 3 here and 22 there.
        /// </summary>
        public enum CameraTypeConst
        {
            CameraTypeConst_Lookat = 0,
            CameraTypeConst_Handy = 1,
            CameraTypeConst_Driving = 2,
            CameraTypeConst_FileReference = 3,
            CameraTypeConst_MAX = 4,
            CameraTypeConst_FORCE32 = 0x7fffffff,
        }

        public enum ColorTypeConst
        {
            ColorTypeConst_Constant = 0,
            ColorTypeConst_Curve = 1,
            ColorTypeConst_MAX = 2,
            ColorTypeConst_FORCE32 = 0x7fffffff,
        }

        /// <summary>
        /// Seven conversion steps coded 0..6, with the three Inverse codes (4..6) after Scale,
        /// Rotate, Translate and Vertex; MAX = 7 counts all of them.
        /// </summary>
        public enum CoordinateSystemConvertTypeConst
        {
            CoordinateSystemConvertTypeConst_Scale = 0,
            CoordinateSystemConvertTypeConst_Rotate = 1,
            CoordinateSystemConvertTypeConst_Translate = 2,
            CoordinateSystemConvertTypeConst_Vertex = 3,
            CoordinateSystemConvertTypeConst_Inverse = 4,
            CoordinateSystemConvertTypeConst_InverseAngle = 5,
            CoordinateSystemConvertTypeConst_InverseAngleHalf = 6,
            CoordinateSystemConvertTypeConst_MAX = 7,
            CoordinateSystemConvertTypeConst_FORCE32 = 0x7fffffff,
        }

        /// <summary>
        /// Uses the same eight codes as AlphaTestTypeConst, but the two are separate types, so
        /// moving a value between them takes an explicit cast.
        /// </summary>
        public enum DepthTestTypeConst
        {
            DepthTestTypeConst_Less = 0,
            DepthTestTypeConst_LessEqual = 1,
            DepthTestTypeConst_Greater = 2,
            DepthTestTypeConst_GreaterEqual = 3,
            DepthTestTypeConst_Equal = 4,
            DepthTestTypeConst_NotEqual = 5,
            DepthTestTypeConst_Never = 6,
            DepthTestTypeConst_Always = 7,
            DepthTestTypeConst_MAX = 8,
            DepthTestTypeConst_FORCE32 = 0x7fffffff,
        }

        /// <summary>
        /// Values are positions, not factors: Multiplier4 is 3, not 4, so the value cannot be used
        /// as the multiplier as it stands. MAX = 4 counts Nothing and the three multipliers, and
        /// there is no FORCE32 member.
        /// </summary>
        public enum DrawColor
        {
            Nothing = 0,
            Multiplier1 = 1,
            Multiplier2 = 2,
            Multiplier4 = 3,
            MAX = 4,
        }

        /// <summary>
        /// Opacity (0) orders before Translucence (1) when phases are compared as numbers.
        /// </summary>
        public enum DrawPhaseTypeConst
        {
            DrawPhaseTypeConst_Opacity = 0,
            DrawPhaseTypeConst_Translucence = 1,
            DrawPhaseTypeConst_MAX = 2,
            DrawPhaseTypeConst_FORCE32 = 0x7fffffff,
        }

        /// <summary>
        /// Seven rotation modes coded 0..6 with Nothing as 0 and MAX = 7; like the other Draw enums
        /// it has no FORCE32 member.
        /// </summary>
        public enum DrawRotate
        {
            Nothing = 0,
            Billboard_Z = 1,
            Polyline = 2,
            XYZ = 3,
            Directional = 4,
            DirectionalPolyline = 5,
            Facing = 6,
            MAX = 7,
        }

        /// <summary>
        /// The value equals the number of axes in the member's name: X is 1, XY is 2, XYZ is 3, and
        /// Nothing (0) names none.
        /// </summary>
        public enum DrawScale
        {
            Nothing = 0,
            X = 1,
            XY = 2,
            XYZ = 3,
            MAX = 4,
        }

        /// <summary>
        /// Normal takes code 1, so Crop to Transform sit at 2..5, one higher than in
        /// TextureAnimationTypeConst: Crop is 2 here and 1 there, and a plain cast between the two
        /// enums gives the wrong member.
        /// </summary>
        public enum DrawTexture
        {
            Nothing = 0,
            Normal = 1,
            Crop = 2,
            Scroll = 3,
            Pattern = 4,
            Transform = 5,
            MAX = 6,
        }

        /// <summary>
        /// Six emitter kinds coded 0..5; NodeTypeConst lists the same kinds in the same order from
        /// 2 to 7, so Stripe is 5 here and 7 there.
        /// </summary>
        public enum EmitterTypeConst
        {
            EmitterTypeConst_Quad = 0,
            EmitterTypeConst_Particle = 1,
            EmitterTypeConst_SimpleParticle = 2,
            EmitterTypeConst_MassParticle = 3,
            EmitterTypeConst_Model = 4,
            EmitterTypeConst_Stripe = 5,
            EmitterTypeConst_MAX = 6,
            EmitterTypeConst_FORCE32 = 0x7fffffff,
        }

        public enum ExpirationTypeConst
        {
            ExpirationTypeConst_Life = 0,
            ExpirationTypeConst_AllChildExpired = 1,
            ExpirationTypeConst_MAX = 2,
            ExpirationTypeConst_FORCE32 = 0x7fffffff,
        }

        public enum FacingTypeConst
        {
            FacingTypeConst_Root = 0,
            FacingTypeConst_Camera = 1,
            FacingTypeConst_User = 2,
            FacingTypeConst_MAX = 3,
            FacingTypeConst_FORCE32 = 0x7fffffff,
        }

        /// <summary>
        /// Infinit (0) comes before Constant and Curve, so here Constant is 1 and Curve 2, not 0
        /// and 1 as in the two-member Constant/Curve enums.
        /// </summary>
        public enum FieldAreaTypeConst
        {
            FieldAreaTypeConst_Infinit = 0,
            FieldAreaTypeConst_Constant = 1,
            FieldAreaTypeConst_Curve = 2,
            FieldAreaTypeConst_MAX = 3,
            FieldAreaTypeConst_FORCE32 = 0x7fffffff,
        }

        public enum FieldAxisTypeConst
        {
            FieldAxisTypeConst_Constant = 0,
            FieldAxisTypeConst_Curve = 1,
            FieldAxisTypeConst_MAX = 2,
            FieldAxisTypeConst_FORCE32 = 0x7fffffff,
        }

        /// <summary>
        /// Plane 0, Sphere 1, Cube 2: Cube and Sphere are in the opposite order to
        /// FieldGoalShapeTypeConst and GenerateShapeTypeConst, where Cube is 1 and Sphere 2.
        /// </summary>
        public enum FieldCollisionShapeTypeConst
        {
            FieldCollisionShapeTypeConst_Plane = 0,
            FieldCollisionShapeTypeConst_Sphere = 1,
            FieldCollisionShapeTypeConst_Cube = 2,
            FieldCollisionShapeTypeConst_MAX = 3,
            FieldCollisionShapeTypeConst_FORCE32 = 0x7fffffff,
        }

        public enum FieldCollisionSizeTypeConst
        {
            FieldCollisionSizeTypeConst_Constant = 0,
            FieldCollisionSizeTypeConst_Curve = 1,
            FieldCollisionSizeTypeConst_MAX = 2,
            FieldCollisionSizeTypeConst_FORCE32 = 0x7fffffff,
        }

        public enum FieldCollisionSlopeTypeConst
        {
            FieldCollisionSlopeTypeConst_Constant = 0,
            FieldCollisionSlopeTypeConst_Curve = 1,
            FieldCollisionSlopeTypeConst_MAX = 2,
            FieldCollisionSlopeTypeConst_FORCE32 = 0x7fffffff,
        }

        public enum FieldDirectionTypeConst
        {
            FieldDirectionTypeConst_Constant = 0,
            FieldDirectionTypeConst_Curve = 1,
            FieldDirectionTypeConst_MAX = 2,
            FieldDirectionTypeConst_FORCE32 = 0x7fffffff,
        }

        /// <summary>
        /// Shares codes 0..4 with GenerateShapeTypeConst, so Model is 4 in both and MAX is 5 in
        /// both.
        /// </summary>
        public enum FieldGoalShapeTypeConst
        {
            FieldGoalShapeTypeConst_Point = 0,
            FieldGoalShapeTypeConst_Cube = 1,
            FieldGoalShapeTypeConst_Sphere = 2,
            FieldGoalShapeTypeConst_Cylinder = 3,
            FieldGoalShapeTypeConst_Model = 4,
            FieldGoalShapeTypeConst_MAX = 5,
            FieldGoalShapeTypeConst_FORCE32 = 0x7fffffff,
        }

        public enum FieldInfluenceTypeConst
        {
            FieldInfluenceTypeConst_Position = 0,
            FieldInfluenceTypeConst_Speed = 1,
            FieldInfluenceTypeConst_MAX = 2,
            FieldInfluenceTypeConst_FORCE32 = 0x7fffffff,
        }

        /// <summary>
        /// default(T) of any enum here is its 0 member, so a zeroed field of this type reads as
        /// Touch.
        /// </summary>
        public enum FieldJudgeTypeConst
        {
            FieldJudgeTypeConst_Touch = 0,
            FieldJudgeTypeConst_Inside = 1,
            FieldJudgeTypeConst_Outside = 2,
            FieldJudgeTypeConst_MAX = 3,
            FieldJudgeTypeConst_FORCE32 = 0x7fffffff,
        }

        public enum FieldMagnitudeTypeConst
        {
            FieldMagnitudeTypeConst_Constant = 0,
            FieldMagnitudeTypeConst_Curve = 1,
            FieldMagnitudeTypeConst_MAX = 2,
            FieldMagnitudeTypeConst_FORCE32 = 0x7fffffff,
        }

        /// <summary>
        /// Starts with Infinit (0), as FieldAreaTypeConst does, followed by Circle 1 and Square 2.
        /// </summary>
        public enum FieldPlaneShapeTypeConst
        {
            FieldPlaneShapeTypeConst_Infinit = 0,
            FieldPlaneShapeTypeConst_Circle = 1,
            FieldPlaneShapeTypeConst_Square = 2,
            FieldPlaneShapeTypeConst_MAX = 3,
            FieldPlaneShapeTypeConst_FORCE32 = 0x7fffffff,
        }

        /// <summary>
        /// Planes named by axis pair, XY 0, YZ 1, ZX 2, with MAX = 3.
        /// </summary>
        public enum FieldPlaneTypeConst
        {
            FieldPlaneTypeConst_PlaneXY = 0,
            FieldPlaneTypeConst_PlaneYZ = 1,
            FieldPlaneTypeConst_PlaneZX = 2,
            FieldPlaneTypeConst_MAX = 3,
            FieldPlaneTypeConst_FORCE32 = 0x7fffffff,
        }

        /// <summary>
        /// FieldPosTypeConst and FieldPositionTypeConst carry identical codes but are distinct
        /// types, so a value of one needs a cast to be used as the other.
        /// </summary>
        public enum FieldPosTypeConst
        {
            FieldPosTypeConst_Constant = 0,
            FieldPosTypeConst_Curve = 1,
            FieldPosTypeConst_MAX = 2,
            FieldPosTypeConst_FORCE32 = 0x7fffffff,
        }

        public enum FieldPositionTypeConst
        {
            FieldPositionTypeConst_Constant = 0,
            FieldPositionTypeConst_Curve = 1,
            FieldPositionTypeConst_MAX = 2,
            FieldPositionTypeConst_FORCE32 = 0x7fffffff,
        }

        /// <summary>
        /// Seven field kinds coded 0..6; NodeTypeConst repeats them in this order from 9 to 15, so
        /// Gravity is 0 here and 9 there.
        /// </summary>
        public enum FieldTypeConst
        {
            FieldTypeConst_Gravity = 0,
            FieldTypeConst_Wind = 1,
            FieldTypeConst_Vortex = 2,
            FieldTypeConst_Radialpower = 3,
            FieldTypeConst_Deceleration = 4,
            FieldTypeConst_Collision = 5,
            FieldTypeConst_Goal = 6,
            FieldTypeConst_MAX = 7,
            FieldTypeConst_FORCE32 = 0x7fffffff,
        }

        public enum GenerateShapeTypeConst
        {
            GenerateShapeTypeConst_Point = 0,
            GenerateShapeTypeConst_Cube = 1,
            GenerateShapeTypeConst_Sphere = 2,
            GenerateShapeTypeConst_Cylinder = 3,
            GenerateShapeTypeConst_Model = 4,
            GenerateShapeTypeConst_MAX = 5,
            GenerateShapeTypeConst_FORCE32 = 0x7fffffff,
        }

        public enum GenerateTypeConst
        {
            GenerateTypeConst_Constant = 0,
            GenerateTypeConst_Timing = 1,
            GenerateTypeConst_MAX = 2,
            GenerateTypeConst_FORCE32 = 0x7fffffff,
        }

        /// <summary>
        /// BackGround = 0 is the only real member, so MAX is 1; the matching node code in
        /// NodeTypeConst is Image2dBackGround = 24.
        /// </summary>
        public enum Image2dTypeConst
        {
            Image2dTypeConst_BackGround = 0,
            Image2dTypeConst_MAX = 1,
            Image2dTypeConst_FORCE32 = 0x7fffffff,
        }

        public enum KeyframeTypeConst
        {
            KeyframeTypeConst_Constant = 0,
            KeyframeTypeConst_Linear = 1,
            KeyframeTypeConst_Spline = 2,
            KeyframeTypeConst_BreakSpline = 3,
            KeyframeTypeConst_Bezier = 4,
            KeyframeTypeConst_MAX = 5,
            KeyframeTypeConst_FORCE32 = 0x7fffffff,
        }

        /// <summary>
        /// Four matrix slots coded 0..3 that end in Max = 4 with no FORCE32 member, as
        /// TextureParamType does.
        /// </summary>
        public enum MatrixParamType
        {
            MatrixParamTypeConst_world_view_proj = 0,
            MatrixParamTypeConst_world_view = 1,
            MatrixParamTypeConst_world_view_proj_tex = 2,
            MatrixParamTypeConst_inverse_proj = 3,
            MatrixParamTypeConst_Max = 4,
        }

        /// <summary>
        /// Off 0, On 1 and OnGenerateTime 2, the same codes as the Rotate and Scale
        /// parent-influence enums; TranslateParentNodeInfluenceTypeConst moves them down by one.
        /// </summary>
        public enum MatrixParentNodeInfluenceTypeConst
        {
            MatrixParentNodeInfluenceTypeConst_Off = 0,
            MatrixParentNodeInfluenceTypeConst_On = 1,
            MatrixParentNodeInfluenceTypeConst_OnGenerateTime = 2,
            MatrixParentNodeInfluenceTypeConst_MAX = 3,
            MatrixParentNodeInfluenceTypeConst_FORCE32 = 0x7fffffff,
        }

        public enum MemoryCategory
        {
            General = 0,
            Shader = 1,
        }

        /// <summary>
        /// QuadTypeConst shares Billboard (0) and Facing (2) but puts Directional at 4 and
        /// DirectionalPolyline at 5, one higher than here.
        /// </summary>
        public enum ModelTypeConst
        {
            ModelTypeConst_Billboard = 0,
            ModelTypeConst_Standard = 1,
            ModelTypeConst_Facing = 2,
            ModelTypeConst_Directional = 3,
            ModelTypeConst_DirectionalPolyline = 4,
            ModelTypeConst_MAX = 5,
            ModelTypeConst_FORCE32 = 0x7fffffff,
        }

        /// <summary>
        /// Node kinds are grouped in blocks: control 0..1, emitters 2..8, fields 9..16, object
        /// 17..18, cameras 19..23 and 2D images 24..25. Each block ends with an XXX member, so a
        /// block's real kinds are the codes below it, and MAX = 26 counts every member below
        /// FORCE32.
        /// </summary>
        public enum NodeTypeConst
        {
            NodeTypeConst_ControlNull = 0,
            NodeTypeConst_ControlXXX = 1,
            NodeTypeConst_EmitterQuad = 2,
            NodeTypeConst_EmitterParticle = 3,
            NodeTypeConst_EmitterSimpleParticle = 4,
            NodeTypeConst_EmitterMassParticle = 5,
            NodeTypeConst_EmitterModel = 6,
            NodeTypeConst_EmitterStripe = 7,
            NodeTypeConst_EmitterXXX = 8,
            NodeTypeConst_FieldGravity = 9,
            NodeTypeConst_FieldWind = 10,
            NodeTypeConst_FieldVortex = 11,
            NodeTypeConst_FieldRadialpower = 12,
            NodeTypeConst_FieldDeceleration = 13,
            NodeTypeConst_FieldCollision = 14,
            NodeTypeConst_FieldGoal = 15,
            NodeTypeConst_FieldXXX = 16,
            NodeTypeConst_ObjectReference = 17,
            NodeTypeConst_ObjectXXX = 18,
            NodeTypeConst_CameraLookat = 19,
            NodeTypeConst_CameraHandy = 20,
            NodeTypeConst_CameraDriving = 21,
            NodeTypeConst_CameraFileReference = 22,
            NodeTypeConst_CameraXXX = 23,
            NodeTypeConst_Image2dBackGround = 24,
            NodeTypeConst_Image2dXXX = 25,
            NodeTypeConst_MAX = 26,
            NodeTypeConst_FORCE32 = 0x7fffffff,
        }

        public enum NormalTypeConst
        {
            NormalTypeConst_Standard = 0,
            NormalTypeConst_CameraDirectory = 1,
            NormalTypeConst_MAX = 2,
            NormalTypeConst_FORCE32 = 0x7fffffff,
        }

        /// <summary>
        /// Reference = 0 is the only real member, so MAX is 1; the matching node code is
        /// ObjectReference = 17.
        /// </summary>
        public enum ObjectTypeConst
        {
            ObjectTypeConst_Reference = 0,
            ObjectTypeConst_MAX = 1,
            ObjectTypeConst_FORCE32 = 0x7fffffff,
        }

        /// <summary>
        /// Each member is a distinct power of two, so several can be set in one value with |
        /// (NoField | FixQuad is 9) and tested with &amp;, and None is 0, meaning no bit set.
        /// Without the Flags attribute, a combined value such as 9 formats as its number.
        /// </summary>
        public enum OptimizeBit
        {
            None = 0,
            NoField = 1,
            FixColor = 2,
            FixRotate = 4,
            FixQuad = 8,
            FixQuadPivot = 16,
        }

        /// <summary>
        /// Six quad orientations coded 0..5 with MAX = 6; Billboard 0, Polygon 1 and Facing 2 match
        /// StripeTypeConst, which stops there with MAX = 3.
        /// </summary>
        public enum QuadTypeConst
        {
            QuadTypeConst_Billboard = 0,
            QuadTypeConst_Polygon = 1,
            QuadTypeConst_Facing = 2,
            QuadTypeConst_Polyline = 3,
            QuadTypeConst_Directional = 4,
            QuadTypeConst_DirectionalPolyline = 5,
            QuadTypeConst_MAX = 6,
            QuadTypeConst_FORCE32 = 0x7fffffff,
        }

        public enum RandomSeedTypeConst
        {
            RandomSeedTypeConst_RootNode = 0,
            RandomSeedTypeConst_RootNodeSeedAssign = 1,
            RandomSeedTypeConst_MAX = 2,
            RandomSeedTypeConst_FORCE32 = 0x7fffffff,
        }

        /// <summary>
        /// Four states coded 0..3 with MAX = 4 and no FORCE32, so MAX can bound a loop over all
        /// four.
        /// </summary>
        public enum RenderState
        {
            Culling = 0,
            DepthTest = 1,
            DepthWrite = 2,
            AlphaTest = 3,
            MAX = 4,
        }

        /// <summary>
        /// Undefined is a real code (3), not the zero value: a zeroed field reads as Texture, and
        /// MAX = 4 counts Undefined too.
        /// </summary>
        public enum ResourceTypeConst
        {
            ResourceTypeConst_Texture = 0,
            ResourceTypeConst_Model = 1,
            ResourceTypeConst_Bmsln = 2,
            ResourceTypeConst_Undefined = 3,
            ResourceTypeConst_MAX = 4,
            ResourceTypeConst_FORCE32 = 0x7fffffff,
        }

        /// <summary>
        /// Off 0 and On 1 with no MAX, unlike TranslateModeTypeConst, where Off is -1 and On is 0.
        /// </summary>
        public enum RotateModeTypeConst
        {
            RotateModeTypeConst_Off = 0,
            RotateModeTypeConst_On = 1,
        }

        public enum RotateParentNodeInfluenceTypeConst
        {
            RotateParentNodeInfluenceTypeConst_Off = 0,
            RotateParentNodeInfluenceTypeConst_On = 1,
            RotateParentNodeInfluenceTypeConst_OnGenerateTime = 2,
            RotateParentNodeInfluenceTypeConst_MAX = 3,
            RotateParentNodeInfluenceTypeConst_FORCE32 = 0x7fffffff,
        }

        /// <summary>
        /// Constant 0, NewtonDynamics 1, CurveValue 2, CurveSpeed 3, the same codes as
        /// ScaleTypeConst and TranslateTypeConst.
        /// </summary>
        public enum RotateTypeConst
        {
            RotateTypeConst_Constant = 0,
            RotateTypeConst_NewtonDynamics = 1,
            RotateTypeConst_CurveValue = 2,
            RotateTypeConst_CurveSpeed = 3,
            RotateTypeConst_MAX = 4,
            RotateTypeConst_FORCE32 = 0x7fffffff,
        }

        public enum ScaleModeTypeConst
        {
            ScaleModeTypeConst_Off = 0,
            ScaleModeTypeConst_On = 1,
        }

        public enum ScaleParentNodeInfluenceTypeConst
        {
            ScaleParentNodeInfluenceTypeConst_Off = 0,
            ScaleParentNodeInfluenceTypeConst_On = 1,
            ScaleParentNodeInfluenceTypeConst_OnGenerateTime = 2,
            ScaleParentNodeInfluenceTypeConst_MAX = 3,
            ScaleParentNodeInfluenceTypeConst_FORCE32 = 0x7fffffff,
        }

        public enum ScaleTypeConst
        {
            ScaleTypeConst_Constant = 0,
            ScaleTypeConst_NewtonDynamics = 1,
            ScaleTypeConst_CurveValue = 2,
            ScaleTypeConst_CurveSpeed = 3,
            ScaleTypeConst_MAX = 4,
            ScaleTypeConst_FORCE32 = 0x7fffffff,
        }

        public enum StripeTypeConst
        {
            StripeTypeConst_Billboard = 0,
            StripeTypeConst_Polygon = 1,
            StripeTypeConst_Facing = 2,
            StripeTypeConst_MAX = 3,
            StripeTypeConst_FORCE32 = 0x7fffffff,
        }

        public enum TextureAddressTypeConst
        {
            TextureAddressTypeConst_Clamp = 0,
            TextureAddressTypeConst_Repeat = 1,
            TextureAddressTypeConst_Mirror = 2,
            TextureAddressTypeConst_MAX = 3,
            TextureAddressTypeConst_FORCE32 = 0x7fffffff,
        }

        public enum TextureAnimationTypeConst
        {
            TextureAnimationTypeConst_Nothing = 0,
            TextureAnimationTypeConst_Crop = 1,
            TextureAnimationTypeConst_Scroll = 2,
            TextureAnimationTypeConst_Pattern = 3,
            TextureAnimationTypeConst_Transform = 4,
            TextureAnimationTypeConst_MAX = 5,
            TextureAnimationTypeConst_FORCE32 = 0x7fffffff,
        }

        /// <summary>
        /// Effect 0 and Model 1; this is the category argument taken by
        /// RegisterResourceProcessInterface.TextureHandle.
        /// </summary>
        public enum TextureCategory
        {
            Effect = 0,
            Model = 1,
        }

        public enum TextureContainer
        {
            File = 0,
            Movie = 1,
        }

        /// <summary>
        /// Codes are list positions, not grid sizes: __4x4 is 4 and __8x8 is 5, so the cell count
        /// cannot be read off the value.
        /// </summary>
        public enum TextureCropAnimationTypeConst
        {
            TextureCropAnimationTypeConst__1x1 = 0,
            TextureCropAnimationTypeConst__2x1 = 1,
            TextureCropAnimationTypeConst__4x1 = 2,
            TextureCropAnimationTypeConst__2x2 = 3,
            TextureCropAnimationTypeConst__4x4 = 4,
            TextureCropAnimationTypeConst__8x8 = 5,
            TextureCropAnimationTypeConst_MAX = 6,
            TextureCropAnimationTypeConst_FORCE32 = 0x7fffffff,
        }

        public enum TextureDrawTypeConst
        {
            TextureDrawTypeConst_Basic = 0,
            TextureDrawTypeConst_Alpha = 1,
            TextureDrawTypeConst_Add = 2,
            TextureDrawTypeConst_Sub = 3,
            TextureDrawTypeConst_Reverse = 4,
            TextureDrawTypeConst_Normalmapping = 5,
            TextureDrawTypeConst_MAX = 6,
            TextureDrawTypeConst_FORCE32 = 0x7fffffff,
        }

        public enum TextureFilterTypeConst
        {
            TextureFilterTypeConst_Nearest = 0,
            TextureFilterTypeConst_Linear = 1,
            TextureFilterTypeConst_MAX = 2,
            TextureFilterTypeConst_FORCE32 = 0x7fffffff,
        }

        /// <summary>
        /// Two layers, First 0 and Second 1, with Max = 2 as their count.
        /// </summary>
        public enum TextureLayer
        {
            First = 0,
            Second = 1,
            Max = 2,
        }

        /// <summary>
        /// Texture slots base 0, sub 1 and depth 2, with Max = 3 and no FORCE32.
        /// </summary>
        public enum TextureParamType
        {
            TextureParamTypeConst_base = 0,
            TextureParamTypeConst_sub = 1,
            TextureParamTypeConst_depth = 2,
            TextureParamTypeConst_Max = 3,
        }

        public enum TexturePictureTypeConst
        {
            TexturePictureTypeConst_File = 0,
            TexturePictureTypeConst_Generate = 1,
            TexturePictureTypeConst_FrameBuffer = 2,
            TexturePictureTypeConst_MAX = 3,
            TexturePictureTypeConst_FORCE32 = 0x7fffffff,
        }

        /// <summary>
        /// World is the single slot (0), so Max is 1.
        /// </summary>
        public enum TransformMatrix
        {
            World = 0,
            Max = 1,
        }

        /// <summary>
        /// Vertex (2) follows Constant and Curve, so those two match the two-member Constant/Curve
        /// enums but MAX here is 3.
        /// </summary>
        public enum TransformTypeConst
        {
            TransformTypeConst_Constant = 0,
            TransformTypeConst_Curve = 1,
            TransformTypeConst_Vertex = 2,
            TransformTypeConst_MAX = 3,
            TransformTypeConst_FORCE32 = 0x7fffffff,
        }

        public enum TranslateModeTypeConst
        {
            /// <summary>
            /// Off is -1 and On is 0, whereas RotateModeTypeConst and ScaleModeTypeConst use 0 and
            /// 1, so default(TranslateModeTypeConst) is On.
            /// </summary>
            TranslateModeTypeConst_Off = -1,
            TranslateModeTypeConst_On = 0,
        }

        /// <summary>
        /// Codes are one lower than in the Rotate and Scale parent-influence enums: On is 0 and
        /// OnGenerateTime 1. A raw 1 therefore means OnGenerateTime here but On there, so one
        /// int-to-enum mapping cannot serve both. default of this enum is On, and MAX = 2 leaves
        /// Off (-1) out of the count.
        /// </summary>
        public enum TranslateParentNodeInfluenceTypeConst
        {
            TranslateParentNodeInfluenceTypeConst_Off = -1, // ファイルには無い値 (Off を持たない)
            TranslateParentNodeInfluenceTypeConst_On = 0,
            TranslateParentNodeInfluenceTypeConst_OnGenerateTime = 1,
            TranslateParentNodeInfluenceTypeConst_MAX = 2,
            TranslateParentNodeInfluenceTypeConst_FORCE32 = 0x7fffffff,
        }

        public enum TranslateTypeConst
        {
            TranslateTypeConst_Constant = 0,
            TranslateTypeConst_NewtonDynamics = 1,
            TranslateTypeConst_CurveValue = 2,
            TranslateTypeConst_CurveSpeed = 3,
            TranslateTypeConst_MAX = 4,
            TranslateTypeConst_FORCE32 = 0x7fffffff,
        }

        /// <summary>
        /// Six element kinds coded 0..5 with Bool last at 5; MAX = 6.
        /// </summary>
        public enum UserDataElementTypeConst
        {
            UserDataElementTypeConst_Int = 0,
            UserDataElementTypeConst_Float = 1,
            UserDataElementTypeConst_String = 2,
            UserDataElementTypeConst_Vector = 3,
            UserDataElementTypeConst_Color = 4,
            UserDataElementTypeConst_Bool = 5,
            UserDataElementTypeConst_MAX = 6,
            UserDataElementTypeConst_FORCE32 = 0x7fffffff,
        }
    }
}
