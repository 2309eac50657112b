/*
 * Static helpers for the effect system: a count of texture references per draw type, precomputed
 * grid-crop tables that give each frame's UV origin and size, vertex declarations for a fixed set
 * of vertex layouts, and per-component interpolation between a left and a right keyframe.
 * TextureReferenceCount and Texture_Layer_AnimCrop index static arrays by the enum's integer
 * value, so each array's order has to follow the enum's numbering. The crop tables are built once
 * by static initializers that run top to bottom, and the last table reads the ones above it. The
 * interpolation overloads repeat one five-way choice keyed on the left key's type and differ only
 * in how many components they handle and where they write.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
namespace Fenvarex;

public partial class EffectSystem
{
    private const String BASE_CONTENT_FOLDER = "Shaders/";
    //テクスチャ参照数：Basic, Alpha, Add, Sub, Reverse, Normalmapping(法線マップは1層目のUVを共有)
    private static int[] TextureDrawTypeConst_Table = { 1, 2, 2, 2, 2, 1 };

    #region アニメーション
    //概要：テクスチャの参照数を取得
    public static int TextureReferenceCount(TextureDrawTypeConst t)
    {
        // The assert only rejects types outside the six listed. The lookup below then uses (int)t
        // with no range check, so the six members must have the values 0 to 5 in the table's
        // order.
        MathUtil.ML_ASSERT(t == TextureDrawTypeConst.TextureDrawTypeConst_Basic ||
                     t == TextureDrawTypeConst.TextureDrawTypeConst_Alpha ||
                     t == TextureDrawTypeConst.TextureDrawTypeConst_Add ||
                     t == TextureDrawTypeConst.TextureDrawTypeConst_Sub ||
                     t == TextureDrawTypeConst.TextureDrawTypeConst_Reverse ||
                     t == TextureDrawTypeConst.TextureDrawTypeConst_Normalmapping);//テクスチャの参照数取得：対応していないタイプが入力されています

        // Returns 2 for Alpha, Add, Sub and Reverse and 1 for Basic and Normalmapping, provided
        // the enum numbering matches the table.
        return TextureDrawTypeConst_Table[(int)t];
    }

    //テクスチャのアニメーション情報構造体：テクスチャ表示情報構造体
    public struct TextureCoordinate
    {
        /// <summary>
        /// The crop tables below set only u_ and v_, so top_left_ and bottom_right_ stay zero
        /// there. In crop_size entries, u_ and v_ are a frame's width and height as fractions of
        /// the texture. In origin entries, they are the frame's top-left UV.
        /// </summary>
        public Vector2 top_left_;//座標左上
        public Vector2 bottom_right_;//座標右下
        public float u_;//U（左上位置または幅）
        public float v_;//V（左上位置または高さ）
    }

    //テクスチャのアニメーション情報構造体：テクスチャアニメーションの切取情報構造体
    //元画像を何枚に切り取るのか

    public struct AnimCrop
    {
        /// <summary>
        /// In anim_crop_array this equals the length of anim_crop_ and the value
        /// Texture_Layer_TextureCropAnimationCount returns for the same type.
        /// </summary>
        public int count_;              //切り取る数
        public TextureCoordinate[] anim_crop_;    //切取情報配列
        /// <summary>
        /// A read-only second name for anim_crop_ that returns the same array, not a copy.
        /// </summary>
        public TextureCoordinate[] origin_ { get { return anim_crop_; } }   //各コマの左上
        /// <summary>
        /// One value for the whole grid, since every cell of a grid has the same size.
        /// </summary>
        public TextureCoordinate size_;         //1コマの幅・高さ
    }

    /// <summary>
    /// Computes the frame count from the grid dimensions instead of reading count_ from
    /// anim_crop_array, and both give the same numbers. An unsupported type asserts and then falls
    /// back to 1.
    /// </summary>
    public static int Texture_Layer_TextureCropAnimationCount(TextureCropAnimationTypeConst type)//Texture_Layer_TextureCropAnimationCount
    {
        switch (type)
        {
            case TextureCropAnimationTypeConst.TextureCropAnimationTypeConst__1x1: return 1 * 1;      //こちらで計算した方が早い     1x1   で切りとるなら 1*1
            // Written as 1 * 2 but still 2, the same as count_ = 2 * 1 in anim_crop_array.
            case TextureCropAnimationTypeConst.TextureCropAnimationTypeConst__2x1: return 1 * 2;      //2x1   で切りとるなら 1*2
            case TextureCropAnimationTypeConst.TextureCropAnimationTypeConst__2x2: return 2 * 2;      //2x2   で切りとるなら 2*2
            case TextureCropAnimationTypeConst.TextureCropAnimationTypeConst__4x1: return 4 * 1;      //4x1   で切りとるなら 4*1
            case TextureCropAnimationTypeConst.TextureCropAnimationTypeConst__4x4: return 4 * 4;      //4x4   で切りとるなら 4*4
            case TextureCropAnimationTypeConst.TextureCropAnimationTypeConst__8x8: return 8 * 8;      //8x8   で切りとるなら 8*8
            default:MathUtil.ML_ASSERT(false); return 1;        //テクスチャのアニメーションの切取情報の個数：対応していないタイプが入力されています
        }
    }

    /// <summary>
    /// Indexes anim_crop_array by the enum's integer value with no range check, so the array order
    /// (1x1, 2x1, 4x1, 2x2, 4x4, 8x8) must follow the enum numbering. The returned struct is a
    /// copy, but its anim_crop_ field is the same array instance held in the static table. Writing
    /// into that array changes what every later call returns.
    /// </summary>
    public static AnimCrop Texture_Layer_AnimCrop(TextureCropAnimationTypeConst type)
    {
        return anim_crop_array[(int)type];
    }

    //横x個、縦y個に切り取った1コマのサイズ
    private static TextureCoordinate CropSize(int x, int y)
    {
        // Each cell is 1/x of the texture wide and 1/y tall. For example, CropSize(4, 1) gives u_
        // = 0.25 and v_ = 1.0.
        return new TextureCoordinate { u_ = 1.0f / x, v_ = 1.0f / y };
    }
    //各コマの左上（左から右、上から下の順）
    private static TextureCoordinate[] CropOrigin(int x, int y)
    {
        TextureCoordinate[] origin = new TextureCoordinate[x * y];
        for (int i = 0; i < origin.Length; ++i)
        {
            // The column is i % x, scaled into UV. For a 4x4 grid, frame 6 is column 2, so u_ =
            // 0.5.
            origin[i].u_ = (float)(i % x) / x;
            // i / x is integer division, which gives the row before the cast to float. Frame 6 of
            // a 4x4 grid is row 1, so v_ = 0.25. A 2x2 grid yields (0,0), (0.5,0), (0,0.5) and
            // (0.5,0.5) in that order.
            origin[i].v_ = (float)(i / x) / y;
        }
        return origin;
    }

    //TextureCropAnimationTypeConst 順：1x1, 2x1, 4x1, 2x2, 4x4, 8x8
    public static TextureCoordinate[] crop_size = { CropSize(1, 1), CropSize(2, 1), CropSize(4, 1), CropSize(2, 2), CropSize(4, 4), CropSize(8, 8) };
    /// <summary>
    /// Static initializers run in textual order, so crop_size and these origin tables must stay
    /// above anim_crop_array. If they were moved below it, reading crop_size would fail and the
    /// origin references would still be null.
    /// </summary>
    private static TextureCoordinate[] origin1x1 = CropOrigin(1, 1);
    private static TextureCoordinate[] origin2x1 = CropOrigin(2, 1);
    private static TextureCoordinate[] origin4x1 = CropOrigin(4, 1);
    private static TextureCoordinate[] origin2x2 = CropOrigin(2, 2);
    private static TextureCoordinate[] origin4x4 = CropOrigin(4, 4);
    private static TextureCoordinate[] origin8x8 = CropOrigin(8, 8);
    /// <summary>
    /// Entry k pairs crop_size[k] with the matching origin table. crop_size and this array
    /// therefore share one order, which is also the order Texture_Layer_AnimCrop relies on.
    /// </summary>
    private static AnimCrop[] anim_crop_array = {
        new AnimCrop { count_ = 1 * 1, size_ = crop_size[0], anim_crop_ = origin1x1 },
        new AnimCrop { count_ = 2 * 1, size_ = crop_size[1], anim_crop_ = origin2x1 },
        new AnimCrop { count_ = 4 * 1, size_ = crop_size[2], anim_crop_ = origin4x1 },
        new AnimCrop { count_ = 2 * 2, size_ = crop_size[3], anim_crop_ = origin2x2 },
        new AnimCrop { count_ = 4 * 4, size_ = crop_size[4], anim_crop_ = origin4x4 },
        new AnimCrop { count_ = 8 * 8, size_ = crop_size[5], anim_crop_ = origin8x8 },
    };
    #endregion

    #region 頂点宣言

    /// <summary>
    /// Builds every element array on each call but wraps only the selected one, returning a new
    /// VertexDeclaration each time. An unlisted type asserts and returns null, so callers must
    /// handle null. Offsets are in bytes, counted in floats through sizeof(float).
    /// </summary>
    public static VertexDeclaration GetDeclaration(VertexDeclarationType decl_type)
    {
        VertexElement[] va_p = new VertexElement[]{
            new VertexElement(sizeof(float) * 0,VertexElementFormat.Vector3,VertexElementUsage.Position,0),
                };

        VertexElement[] va_pn = new VertexElement[]{
            new VertexElement(sizeof(float) * 0,VertexElementFormat.Vector3,VertexElementUsage.Position,0),
            new VertexElement(sizeof(float) * 3,VertexElementFormat.Vector3,VertexElementUsage.Normal,0),
                };

        // Color is a Vector4 of four floats (16 bytes), not a packed byte color, so matching
        // vertex data must store color as four floats.
        VertexElement[] va_pc = new VertexElement[]{
            new VertexElement(sizeof(float) * 0,VertexElementFormat.Vector3,VertexElementUsage.Position,0),
            new VertexElement(sizeof(float) * 3,VertexElementFormat.Vector4,VertexElementUsage.Color,0),
                };

        // Texture coordinates use usage index 2, so a shader reads them as TEXCOORD2 rather than
        // TEXCOORD0. Every layout below keeps this index for its first UV set.
        VertexElement[] va_pt = new VertexElement[]{
            new VertexElement(sizeof(float) * 0,VertexElementFormat.Vector3,VertexElementUsage.Position,0),
            new VertexElement(sizeof(float) * 3,VertexElementFormat.Vector2,VertexElementUsage.TextureCoordinate,2),
                };

        VertexElement[] va_pct = new VertexElement[]{
            new VertexElement(sizeof(float) * 0,VertexElementFormat.Vector3,VertexElementUsage.Position,0),
            new VertexElement(sizeof(float) * 3,VertexElementFormat.Vector4,VertexElementUsage.Color,0),
            new VertexElement(sizeof(float) * 7,VertexElementFormat.Vector2,VertexElementUsage.TextureCoordinate,2),
                };

        VertexElement[] va_pnc = new VertexElement[]{
            new VertexElement(sizeof(float) * 0,VertexElementFormat.Vector3,VertexElementUsage.Position,0),
            new VertexElement(sizeof(float) * 3,VertexElementFormat.Vector3,VertexElementUsage.Normal,0),
            new VertexElement(sizeof(float) * 6,VertexElementFormat.Vector4,VertexElementUsage.Color,0),
                };

        VertexElement[] va_pnt = new VertexElement[]{
            new VertexElement(sizeof(float) * 0,VertexElementFormat.Vector3,VertexElementUsage.Position,0),
            new VertexElement(sizeof(float) * 3,VertexElementFormat.Vector3,VertexElementUsage.Normal,0),
            new VertexElement(sizeof(float) * 6,VertexElementFormat.Vector2,VertexElementUsage.TextureCoordinate,2),
                };

        // Worked offsets: position at bytes 0–11, normal at 12–23, color at 24–39 and UV at 40, so
        // one vertex spans 48 bytes.
        VertexElement[] va_pnct = new VertexElement[]{
            new VertexElement(sizeof(float) *  0,VertexElementFormat.Vector3,VertexElementUsage.Position,0),
            new VertexElement(sizeof(float) *  3,VertexElementFormat.Vector3,VertexElementUsage.Normal,0),
            new VertexElement(sizeof(float) *  6,VertexElementFormat.Vector4,VertexElementUsage.Color,0),
            new VertexElement(sizeof(float) * 10,VertexElementFormat.Vector2,VertexElementUsage.TextureCoordinate,2),
                };

        // The second UV set follows the first at usage index 3, so the two-UV layouts expose
        // TEXCOORD2 and TEXCOORD3.
        VertexElement[] va_ptt = new VertexElement[]{
            new VertexElement(sizeof(float) * 0,VertexElementFormat.Vector3,VertexElementUsage.Position,0),
            new VertexElement(sizeof(float) * 3,VertexElementFormat.Vector2,VertexElementUsage.TextureCoordinate,2),
            new VertexElement(sizeof(float) * 5,VertexElementFormat.Vector2,VertexElementUsage.TextureCoordinate,3),
                };

        VertexElement[] va_pntt = new VertexElement[]{
            new VertexElement(sizeof(float) * 0,VertexElementFormat.Vector3,VertexElementUsage.Position,0),
            new VertexElement(sizeof(float) * 3,VertexElementFormat.Vector3,VertexElementUsage.Normal,0),
            new VertexElement(sizeof(float) * 6,VertexElementFormat.Vector2,VertexElementUsage.TextureCoordinate,2),
            new VertexElement(sizeof(float) * 8,VertexElementFormat.Vector2,VertexElementUsage.TextureCoordinate,3),
                };

        VertexElement[] va_pnctt = new VertexElement[]{
            new VertexElement(sizeof(float) *  0,VertexElementFormat.Vector3,VertexElementUsage.Position,0),
            new VertexElement(sizeof(float) *  3,VertexElementFormat.Vector3,VertexElementUsage.Normal,0),
            new VertexElement(sizeof(float) *  6,VertexElementFormat.Vector4,VertexElementUsage.Color,0),
            new VertexElement(sizeof(float) * 10,VertexElementFormat.Vector2,VertexElementUsage.TextureCoordinate,2),
            new VertexElement(sizeof(float) * 12,VertexElementFormat.Vector2,VertexElementUsage.TextureCoordinate,3),
                };

        VertexElement[] va_pctt = new VertexElement[]{
            new VertexElement(sizeof(float) * 0,VertexElementFormat.Vector3,VertexElementUsage.Position,0),
            new VertexElement(sizeof(float) * 3,VertexElementFormat.Vector4,VertexElementUsage.Color,0),
            new VertexElement(sizeof(float) * 7,VertexElementFormat.Vector2,VertexElementUsage.TextureCoordinate,2),
            new VertexElement(sizeof(float) * 9,VertexElementFormat.Vector2,VertexElementUsage.TextureCoordinate,3),
                };

        // Position, color and one UV set come first. Tangent, binormal and normal follow at floats
        // 9, 12 and 15 (bytes 36, 48 and 60), so a vertex ends at 18 floats, or 72 bytes.
        VertexElement[] va_normalmapping = new VertexElement[]{
            new VertexElement(sizeof(float) * 0,VertexElementFormat.Vector3,VertexElementUsage.Position,0),
            new VertexElement(sizeof(float) * 3,VertexElementFormat.Vector4,VertexElementUsage.Color,0),
            new VertexElement(sizeof(float) * 7,VertexElementFormat.Vector2,VertexElementUsage.TextureCoordinate,2),
            new VertexElement(sizeof(float) * 9,VertexElementFormat.Vector3,VertexElementUsage.Tangent,0),
            new VertexElement(sizeof(float) * 12,VertexElementFormat.Vector3,VertexElementUsage.Binormal,0),
            new VertexElement(sizeof(float) * 15,VertexElementFormat.Vector3,VertexElementUsage.Normal,0),
                };
        switch (decl_type)
        {
            case VertexDeclarationType.VertexDeclaration_P: return new VertexDeclaration(va_p);
            case VertexDeclarationType.VertexDeclaration_PN: return new VertexDeclaration(va_pn);
            case VertexDeclarationType.VertexDeclaration_PC: return new VertexDeclaration(va_pc);
            case VertexDeclarationType.VertexDeclaration_PT: return new VertexDeclaration(va_pt);
            case VertexDeclarationType.VertexDeclaration_PCT: return new VertexDeclaration(va_pct);
            case VertexDeclarationType.VertexDeclaration_PNC: return new VertexDeclaration(va_pnc);
            case VertexDeclarationType.VertexDeclaration_PNT: return new VertexDeclaration(va_pnt);
            case VertexDeclarationType.VertexDeclaration_PNCT: return new VertexDeclaration(va_pnct);
            case VertexDeclarationType.VertexDeclaration_PTT: return new VertexDeclaration(va_ptt);
            case VertexDeclarationType.VertexDeclaration_PNTT: return new VertexDeclaration(va_pntt);
            case VertexDeclarationType.VertexDeclaration_PNCTT: return new VertexDeclaration(va_pnctt);
            case VertexDeclarationType.VertexDeclaration_PCTT: return new VertexDeclaration(va_pctt);
            case VertexDeclarationType.VertexDeclaration_Normalmapping: return new VertexDeclaration(va_normalmapping);
        }

        // Reached only when decl_type matches none of the cases above.
        MathUtil.ML_ASSERT(false);
        return null;
    }

    #endregion

    #region キーフレームアニメーション

    /// <summary>
    /// Writes only dst_array[index] and leaves the other elements untouched. Only the left key's
    /// type picks the method; the right key supplies just its value and a slope. All five arrays
    /// need more than index elements.
    /// </summary>
    public static void InterpolateKeyframe(int index, ref float[] dst_array, float rate,
        float[] src_left_array, float[] src_right_array, KeyframeElementInfo[] left_info_array, KeyframeElementInfo[] right_info_array)
    {
        switch (left_info_array[index].keyframe_type_)
        {
            case KeyframeTypeConst.KeyframeTypeConst_Constant:
              // Holds the left value until rate reaches 1.0 and then takes the right one. For
              // example, rate 0.99 yields the left value and 1.0 yields the right.
              dst_array[index] = (rate - 1.0f >= 0.0f )? src_right_array[index] : src_left_array[index];
                break;
            case KeyframeTypeConst.KeyframeTypeConst_Linear:
                dst_array[index] = MathUtil.lerp(rate, src_left_array[index], src_right_array[index]);
                break;
            case KeyframeTypeConst.KeyframeTypeConst_Spline:
                // Passes the left key's slope_l_ and the right key's slope_r_ to hermite.
                dst_array[index] = MathUtil.hermite(rate, src_left_array[index], src_right_array[index], left_info_array[index].slope_l_, right_info_array[index].slope_r_);
                break;
            case KeyframeTypeConst.KeyframeTypeConst_BreakSpline:   // 左キーの右（出）側と右キーの左（入）側の傾き
                dst_array[index] = MathUtil.hermite(rate, src_left_array[index], src_right_array[index], left_info_array[index].slope_r_, right_info_array[index].slope_l_);
                break;
            case KeyframeTypeConst.KeyframeTypeConst_Bezier:
                // The left key's slope_r_ and the right key's slope_l_ sit between the two values,
                // in the middle argument positions of bezier.
                dst_array[index] = MathUtil.bezier(rate, src_left_array[index], left_info_array[index].slope_r_, right_info_array[index].slope_l_, src_right_array[index]);
                break;
            default:
                // After the assert, 0.0f is written instead of leaving the previous value in
                // place.
                MathUtil.ML_ASSERT(false);
                dst_array[index] = 0.0f;
                break;
        }
    }
    /// <summary>
    /// Single-value form of the switch above. It reads the type and slopes from element 0 of both
    /// info arrays and writes the result to dst_array, which here is one float despite its name.
    /// </summary>
    public static void InterpolateKeyframe1(ref float dst_array, float rate,
        float src_left_array, float src_right_array, KeyframeElementInfo[] left_info_array, KeyframeElementInfo[] right_info_array)
    {
        int index = (int)0;
        switch (left_info_array[index].keyframe_type_)
        {
            case KeyframeTypeConst.KeyframeTypeConst_Constant:
               dst_array = (rate - 1.0f >=0.0f)? src_right_array : src_left_array; 
                break;
            case KeyframeTypeConst.KeyframeTypeConst_Linear:
                dst_array = MathUtil.lerp(rate, src_left_array, src_right_array);
                break;
            case KeyframeTypeConst.KeyframeTypeConst_Spline:
                dst_array = MathUtil.hermite(rate, src_left_array, src_right_array, left_info_array[index].slope_l_, right_info_array[index].slope_r_);
                break;
            case KeyframeTypeConst.KeyframeTypeConst_BreakSpline:   // 左キーの右（出）側と右キーの左（入）側の傾き
                dst_array = MathUtil.hermite(rate, src_left_array, src_right_array, left_info_array[index].slope_r_, right_info_array[index].slope_l_);
                break;
            case KeyframeTypeConst.KeyframeTypeConst_Bezier:
                dst_array = MathUtil.bezier(rate, src_left_array, left_info_array[index].slope_r_, right_info_array[index].slope_l_, src_right_array);
                break;
            default:
                MathUtil.ML_ASSERT(false);
                dst_array = 0.0f;
                break;
        }
    }
    /// <summary>
    /// Interpolates components 0 and 1, each with its own info entry, so the two components can use
    /// different interpolation types.
    /// </summary>
    public static void InterpolateKeyframe2(ref float[] dst_array, float rate,
        float[] src_left_array, float[] src_right_array, KeyframeElementInfo[] left_info_array, KeyframeElementInfo[] right_info_array)
    {
        InterpolateKeyframe(0, ref dst_array, rate, src_left_array, src_right_array, left_info_array, right_info_array);
        InterpolateKeyframe(1, ref dst_array, rate, src_left_array, src_right_array, left_info_array, right_info_array);
    }
    /// <summary>
    /// Vector form in which each axis uses its own left info's type through the returning overload
    /// below. The infos are passed by ref but are only read.
    /// </summary>
    public static void InterpolateKeyframe3(ref MathUtil.vector3d dst_array, float rate,
        MathUtil.vector3d src_left_array, MathUtil.vector3d src_right_array, KeyframeElementInfo[] left_info_array, KeyframeElementInfo[] right_info_array)
    {
        dst_array[0] = InterpolateKeyframe(rate, src_left_array[0], src_right_array[0], left_info_array[0].keyframe_type_, ref left_info_array[0], ref right_info_array[0]);
        dst_array[1] = InterpolateKeyframe(rate, src_left_array[1], src_right_array[1], left_info_array[1].keyframe_type_, ref left_info_array[1], ref right_info_array[1]);
        dst_array[2] = InterpolateKeyframe(rate, src_left_array[2], src_right_array[2], left_info_array[2].keyframe_type_, ref left_info_array[2], ref right_info_array[2]);
    }

    /// <summary>
    /// Covers the same five cases as the array form, but the type arrives as an argument and the
    /// result is returned rather than stored. An unknown type asserts and returns 0.0f.
    /// </summary>
    public static float InterpolateKeyframe(float rate,
        float src_left_array, float src_right_array, KeyframeTypeConst keyType, ref KeyframeElementInfo left_info_array, ref KeyframeElementInfo right_info_array)
    {
        switch (keyType)
        {
            case KeyframeTypeConst.KeyframeTypeConst_Constant:
                // Any rate of 1.0 or more gives the right value. Anything lower, including
                // negative values, gives the left.
                return (rate - 1.0f >= 0.0f) ? src_right_array : src_left_array;
            case KeyframeTypeConst.KeyframeTypeConst_Linear:
                return MathUtil.lerp(rate, src_left_array, src_right_array);
            case KeyframeTypeConst.KeyframeTypeConst_Spline:
                return MathUtil.hermite(rate, src_left_array, src_right_array, left_info_array.slope_l_, right_info_array.slope_r_);
            case KeyframeTypeConst.KeyframeTypeConst_BreakSpline:   // 左キーの右（出）側と右キーの左（入）側の傾き
                return MathUtil.hermite(rate, src_left_array, src_right_array, left_info_array.slope_r_, right_info_array.slope_l_);
            case KeyframeTypeConst.KeyframeTypeConst_Bezier:
                return MathUtil.bezier(rate, src_left_array, left_info_array.slope_r_, right_info_array.slope_l_, src_right_array);
            default:
                MathUtil.ML_ASSERT(false);
                return 0.0f;
        }
    }
    /// <summary>
    /// Same as the vector3d overload but for plain float arrays, writing elements 0 to 2 in place;
    /// each array needs at least three entries.
    /// </summary>
    public static void InterpolateKeyframe3(ref float[] dst_array, float rate,
        float[] src_left_array, float[] src_right_array, KeyframeElementInfo[] left_info_array, KeyframeElementInfo[] right_info_array)
    {
        InterpolateKeyframe(0, ref dst_array, rate, src_left_array, src_right_array, left_info_array, right_info_array);
        InterpolateKeyframe(1, ref dst_array, rate, src_left_array, src_right_array, left_info_array, right_info_array);
        InterpolateKeyframe(2, ref dst_array, rate, src_left_array, src_right_array, left_info_array, right_info_array);
    }
    /// <summary>
    /// Writes elements 0 to 3 in place, each following its own left info's type; every array needs
    /// at least four entries.
    /// </summary>
    public static void InterpolateKeyframe4(ref float[] dst_array, float rate,
        float[] src_left_array, float[] src_right_array, KeyframeElementInfo[] left_info_array, KeyframeElementInfo[] right_info_array)
    {
        InterpolateKeyframe(0, ref dst_array, rate, src_left_array, src_right_array, left_info_array, right_info_array);
        InterpolateKeyframe(1, ref dst_array, rate, src_left_array, src_right_array, left_info_array, right_info_array);
        InterpolateKeyframe(2, ref dst_array, rate, src_left_array, src_right_array, left_info_array, right_info_array);
        InterpolateKeyframe(3, ref dst_array, rate, src_left_array, src_right_array, left_info_array, right_info_array);
    }

    #endregion
};
