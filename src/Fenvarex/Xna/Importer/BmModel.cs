namespace Fenvarex.Xna.Importer {
    using static EffectSystem.model;
    using Microsoft.Xna.Framework.Graphics;
    using System;
    using System.IO;
    using Microsoft.Xna.Framework;

    /// <summary>
    /// x360 用 Bmビューワーモデルハンドル
    /// </summary>
    public class BmModel : M3dgModelHandle, IDisposable {
        /// <summary>
        /// デバイス
        /// </summary>
        GraphicsDevice device;
        /// <summary>
        /// なまえ
        /// </summary>
        string name_;

        byte[] image_;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="name"></param>
        public BmModel(string name) {
            name_ = name;
        }

        /// <summary>
        /// デストラクタ
        /// </summary>
        ~BmModel() {
            Dispose();
        }

        /// <summary>
        /// 破棄処理
        /// </summary>
        public void Dispose() {
            device = null;
            image_ = null;
            name_ = string.Empty;
        }

        /// <summary>
        /// 元データを参照する
        /// </summary>
        public byte[] Data { get { return image_; } }

        /// <summary>
        /// モデル情報を作成する
        /// </summary>
        /// <param name="device"></param>
        public void Initialize(GraphicsDevice device) {
            this.device = device;
            Initialize(image_, device);
        }

        /// <summary>
        /// コンテンツリーダーから読み込む時の処理
        /// </summary>
        /// <param name="reader"></param>

        public void Load(Microsoft.Xna.Framework.Content.ContentReader reader) {
            //データサイズを取得
            int size = reader.ReadInt32();
            //データを読み取る
            image_ = reader.ReadBytes(size);
        }

        /// <summary>
        /// ストリームから読み込む時の処理
        /// </summary>
        /// <param name="stream"></param>
        public void Load(Stream stream) {
            try {
                //データバッファを確保
                image_ = new byte[stream.Length];
                //データを読み込む
                stream.Read(image_, 0, (int)stream.Length);
            } catch(Exception e) {
                //データを破棄
                image_ = null;
                //例外を再送出
                throw e;
            }
        }
    }

}
