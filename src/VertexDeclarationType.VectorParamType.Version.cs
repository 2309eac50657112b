/*
 * Declares three enums nested in EffectSystem: kinds of vertex layout, slots for vector shader
 * parameters, and a version triple. None has explicit values apart from those written, so each
 * member's number comes from its position in the list.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System.Xml.Serialization;
namespace Fenvarex;

public partial class EffectSystem
{
    /// <summary>
    /// Members take implicit values 0 through 12 in declaration order, so inserting or reordering a
    /// member changes the number of every member after it.
    /// </summary>
    public enum VertexDeclarationType
    {
        VertexDeclaration_P ,
        VertexDeclaration_PN ,
        VertexDeclaration_PC ,
        VertexDeclaration_PT ,
        VertexDeclaration_PCT ,
        VertexDeclaration_PNC ,
        VertexDeclaration_PNT ,
        VertexDeclaration_PNCT ,
        VertexDeclaration_PTT ,
        VertexDeclaration_PNTT ,
        VertexDeclaration_PNCTT ,
        VertexDeclaration_PCTT ,
        VertexDeclaration_Normalmapping ,
    }

    public enum VectorParamType
    {
        VectorParamTypeConst_diffuse_color = 0,				///< ディフューズカラーです
        VectorParamTypeConst_specular_color_and_power ,		///< スペキュラカラーです
        VectorParamTypeConst_color_scale ,						///< カラースケールです
        VectorParamTypeConst_offset_position ,					///< ポジションオフセットです
        VectorParamTypeConst_ambient_light_color ,				///< アンビエント環境光です
        VectorParamTypeConst_light_color ,						///< 平行光源の色です
        VectorParamTypeConst_light_dir ,						///< ライトの方向です。
        VectorParamTypeConst_emission_color ,					///< エミッションカラーです。
        VectorParamTypeConst_texture0_scroll ,					///< テクスチャースクロールです。
        VectorParamTypeConst_texture1_scroll ,					///< テクスチャー１スクロールです
        VectorParamTypeConst_camera_dir ,
        VectorParamTypeConst_soft_threshold ,
        VectorParamTypeConst_model_vertex_count ,
        VectorParamTypeConst_point_sprite_scale ,
        VectorParamTypeConst_fog_color ,						// フォグの色
        VectorParamTypeConst_fog_area ,							// フォグの範囲
        VectorParamTypeConst_ps_specular_color_and_power ,		///< スペキュラカラーです
        /// <summary>
        /// Counts the members before it: diffuse is 0 and ps_specular is 16, so this is 17. It
        /// serves as an array length or loop bound, not as a real parameter.
        /// </summary>
        VectorParamTypeConst_Max 							// 終端	
    }

    // バージョン宣言
    public enum Version
    {
        /// <summary>
        /// Major and patch both have value 0, so casting 0 to Version or calling ToString on it
        /// cannot tell them apart. Read each number through its named member.
        /// </summary>
        VersionMajor = 0,
        VersionMinor = 1,
        VersionPatch = 0,
    }
}
