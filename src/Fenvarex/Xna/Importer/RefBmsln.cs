namespace Fenvarex.Xna.Importer {
    using static EffectSystem.ResourceLinks;
    using static EffectSystem.Resources;
    using Microsoft.Xna.Framework.Graphics;
    using System;
    using System.IO;
    using Microsoft.Xna.Framework;

    /// <summary>
    /// x360 用 Bmビューワーモデルハンドル
    /// </summary>
    public class RefBmsln : HandleBase, IDisposable {
        /// <summary>
        /// デバイス
        /// </summary>
        GraphicsDevice device_;
        /// <summary>
        /// モデル情報
        /// </summary>
        Root root_;
        /// <summary>
        /// モデルデータバッファ
        /// </summary>
        byte[] image_;
        /// <summary>
        /// なまえ
        /// </summary>
        string name_;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="name"></param>
        public RefBmsln(string name) {
            name_ = name;
        }

        /// <summary>
        /// デストラクタ
        /// </summary>
        ~RefBmsln() {
            Dispose();
        }

        /// <summary>
        /// 破棄処理
        /// </summary>
        public void Dispose() {
            device_ = null;
            image_ = null;
            root_ = null;
            name_ = string.Empty;
        }

        public override Root Image() {
            return root_;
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
            device_ = device;
            root_ = EffectSystem.fileformat.BinaryFormat.Initialize(image_);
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
