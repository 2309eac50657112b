/*
 * Declares the contract an effect system uses to reserve vertex memory in a float buffer and issue
 * draw calls, plus a plain struct for one whole-Z block. Alloc(VertexMemoryInfo) returns an int,
 * while Alloc(int) reports success as a bool and is matched by Free(int). The interface pairs each
 * Begin call with an End call, but it does not enforce that order itself.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System.Xml.Serialization;
namespace Fenvarex;

public partial class EffectSystem
{
    // 頂点の確保と描画を行うためのInterface。
    public interface VertexManagerInterface
    {
        // エフェクトの開始時に呼ぶ。
        void	BeginEffect( BeginVertexInfo info  ) ;

        // エフェクトの終了時に呼ぶ。
        void	EndEffect(  EndVertexInfo info  );

        // 頂点作成を開始する。
        void	BeginMakeVertex( DrawInfo draw_info , VertexMemoryInfo vertex_info );

        // 頂点作成を終了する。
        void	EndMakeVertex( DrawInfo draw_info , VertexMemoryInfo vertex_info );

        // 頂点バッファを返す。
        float[]	VertexBuffer( );

        // 頂点のメモリを割り当てる。
        int		Alloc( VertexMemoryInfo info );

        // 使用した頂点の数だけメモリを割り当てる。
        bool	Alloc( int size );

        // 使用した頂点の数分のメモリを解放する
        void	Free( int size );
        // 現在の頂点への参照
        int		MakeVertexIndex( );

        // 描画用の頂点へのインデックス
        int		DrawIndex( );

        // 現在の頂点バッファのカウント数を返す。
        int		VertexBufferCount( );

        // 描画の実行などを行うにあたってコンテキストをセット
        void	PrepareDrawPrimitive( DrawInfo draw_info , VertexContext ctx );

        // 描画を開始
        void	DrawPrimitive( DrawInfo draw_info , VertexContext ctx );
    }

    /// <summary> 
    /// WholeZRender構造体 
    /// </summary> 
    public struct WholeZInfo
    {
        /// <summary> 
        /// フラグ 
        /// </summary> 
        public bool is_enabled_ ;

        /// <summary> 
        /// 使用されるバーテックスの頭の番号 
        /// </summary> 
        public int vertex_head_ ;

        /// <summary> 
        /// プリミティブサイズ 
        /// </summary> 
        public int prim_vtx_size_ ;

        /// <summary>
        /// As with vertex_head_ and prim_vtx_size_, a default WholeZInfo leaves this at 0, while
        /// is_enabled_ starts false.
        /// </summary>
        public int emitter_index_ ;
    }
}
