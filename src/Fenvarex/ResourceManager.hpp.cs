/*
 * Keeps three name-to-handle tables, for textures, models and bone sequences, behind one lazily
 * created shared instance. The tables come in through RegisterHash, and most accessors assert
 * their table is set, so RegisterHash must run before any register, lookup or unregister call.
 * Lookups return null for unknown names, and the renderer and category arguments play no part in
 * them. ResetInfo only carries a RendererInfo.
 */
using Microsoft.Xna.Framework.Graphics;

namespace Fenvarex {
	public partial class EffectSystem {
		public class ResourceManager:System.IDisposable{
			/// <summary>
			/// Equals the number of slots RegisterHash reads from its array.
			/// </summary>
			public const int UseHashCount = 3;    //!< 管理するハッシュの数

			//! インスタンス取得関数
			static public ResourceManager instance() {
				if (instance_ == null) {
					instance_ = new ResourceManager();
				}
				return instance_;
			}

			//! プラットフォームに依存した初期化函数
			public void initialize() {
			}

			//! 終了関数
			public void Dispose() {
				// Only drops the static reference; the next instance() call builds a manager with
				// no tables, so RegisterHash is needed again.
				instance_ = null;
			}

			private ResourceManager() {
				texture_hash_ = null;
				model_hash_ = null;
				bmsln_hash_ = null;
			}

			//! ハッシュの登録
			/*!
				@param[in] hash_array   登録するハッシュの配列
				@attention
				設定する引数はres::hash_name_t配列でTypeでインデックスを引いたものです
			*/
			public void RegisterHash(EffectSystem.HashInterface[] hash_array) {
				// ハッシュの登録
				texture_hash_ = hash_array[0];
				// Slots are fixed by position: 0 textures, 1 models, 2 bone sequences. An array
				// shorter than UseHashCount throws IndexOutOfRangeException, and tables set
				// earlier are replaced, not merged.
				model_hash_ = hash_array[1];
				bmsln_hash_ = hash_array[2];
			}

			//! テクスチャのハンドルを名前から取得する
			public Texture2D TextureHandleFromName(string name, EffectSystem.RendererInfo renderer, TextureCategory category) {
				// category plays no part; the lookup is the same as the two-argument overload.
				return TextureHandleFromName(name, renderer);
			}

			//! テクスチャのハンドルを名前から取得する
			public Texture2D TextureHandleFromName(string name, EffectSystem.RendererInfo renderer) {
				MathUtil.ML_PTR_ASSERT(texture_hash_ != null);
				// null is passed as the second argument to Value; a null result stays null and
				// anything else is cast, so only Texture2D entries can be read back here even
				// though RegisterTexture accepts any Texture.
				object value = texture_hash_.Value(name, null);
				return value != null ? (Texture2D)value : null;
			}

			//! モデルのハンドルを名前から取得する
			public EffectSystem.model.HandleBase ModelHandleFromName(string name, EffectSystem.RendererInfo renderer) {
				MathUtil.ML_PTR_ASSERT(model_hash_ != null);
				object value = model_hash_.Value(name, null);
				return value != null ? (EffectSystem.model.HandleBase)value : null;
			}

			//! m3r画像ハンドルを名前から取得する
			public EffectSystem.model.M3dgModelHandle M3rImageFromName(string name) {
				// Reads the model table shared with ModelHandleFromName and casts the result
				// directly; a missing name gives null.
				EffectSystem.model.M3dgModelHandle handle = (EffectSystem.model.M3dgModelHandle)model_hash_.Value(name, null);
				return handle;
			}

			//! ボーンシーケンスのハンドルを名前から取得する
			public EffectSystem.ResourceLinks.HandleBase BmslnHandleFromName(string name) {
				MathUtil.ML_PTR_ASSERT(bmsln_hash_ != null);
				object value = bmsln_hash_.Value(name, null);
				return value != null ? (EffectSystem.ResourceLinks.HandleBase)value : null;
			}


			//! テクスチャを名前で登録する
			/*!
				@param[in]  name   登録する名前
				@param[in]  handle 登録するハンドル
			*/
			public void RegisterTexture(string name, Texture handle) {
				MathUtil.ML_PTR_ASSERT(texture_hash_ != null);
				// Registration, removal and existence checks for all three tables go straight to
				// the table's Add, Erase, Clear and IsExist with no extra logic here.
				texture_hash_.Add(name, handle);
			}

			//! モデルを名前で登録する
			/*!
				@param[in]  name   登録する名前
				@param[in]  handle 登録するハンドル
			*/
			public void RegisterModel(string name, EffectSystem.model.HandleBase handle) {
				MathUtil.ML_PTR_ASSERT(model_hash_ != null);
				model_hash_.Add(name, handle);
			}

			//! ボーンシーケンスを名前で登録する
			/*!
				@param[in]  name   登録する名前
				@param[in]  handle 登録するハンドル
			*/
			public void RegisterBmsln(string name, EffectSystem.ResourceLinks.HandleBase handle) {
				MathUtil.ML_PTR_ASSERT(bmsln_hash_ != null);
				bmsln_hash_.Add(name, handle);
			}

			//! テクスチャを名前で登録解除する
			/*!
				@param[in]  name   登録するハンドルの名前
			*/
			public void UnregisterTexture(string name) {
				MathUtil.ML_PTR_ASSERT(texture_hash_ != null);
				texture_hash_.Erase(name);
			}

			//! モデルを名前で登録解除する
			/*!
				@param[in]  name   登録するハンドルの名前
			*/
			public void UnregisterModel(string name) {
				MathUtil.ML_PTR_ASSERT(model_hash_ != null);
				model_hash_.Erase(name);
			}

			//! ボーンシーケンスを名前で登録解除する
			/*!
				@param[in]  name   登録するハンドルの名前
			*/
			public void UnregisterBmsln(string name) {
				MathUtil.ML_PTR_ASSERT(bmsln_hash_ != null);
				bmsln_hash_.Erase(name);
			}

			//! テクスチャを登録全解除する
			public void UnregisterAllTexture() {
				MathUtil.ML_PTR_ASSERT(texture_hash_ != null);
				texture_hash_.Clear();
			}

			//! モデルを登録全解除する
			public void UnregisterAllModel() {
				MathUtil.ML_PTR_ASSERT(model_hash_ != null);
				model_hash_.Clear();
			}

			//! ボーンシーケンスを登録全解除する
			public void UnregisterAllBmsln() {
				MathUtil.ML_PTR_ASSERT(bmsln_hash_ != null);
				bmsln_hash_.Clear();
			}

			//! テクスチャが名前ですでに登録されているかチェックする
			/*!
				@param[in] name  チェックする名前
			*/
			public bool IsRegisteredTexture(string name) {
				MathUtil.ML_PTR_ASSERT(texture_hash_ != null);
				return texture_hash_.IsExist(name);
			}

			//! モデルが名前ですでに登録されているかチェックする
			/*!
				@param[in] name  チェックする名前
			*/
			public bool IsRegisteredModel(string name) {
				MathUtil.ML_PTR_ASSERT(model_hash_ != null);
				return model_hash_.IsExist(name);
			}

			//! ボーンシーケンスが名前ですでに登録されているかチェックする
			/*!
				@param[in] name  チェックする名前
			*/
			public bool IsRegisteredBmsln(string name) {
				MathUtil.ML_PTR_ASSERT(bmsln_hash_ != null);
				return bmsln_hash_.IsExist(name);
			}

			//////////////////////////////////////////////////////////////////////////////////
			static private ResourceManager instance_ = null;
			HashInterface texture_hash_;     //!< テクスチャハンドルのハッシュ
			HashInterface model_hash_;       //!< モデルハンドルのハッシュ
			HashInterface bmsln_hash_;       //!< ボーンシーケンスハンドルのハッシュ
		}

		/// <summary>
		/// 削除前の挙動用のメンバ関数
		/// </summary>
		public class ResetInfo {
			public ResetInfo() {
			}

			/// <summary>
			/// Returns null until SetRenderer has been called.
			/// </summary>
			public RendererInfo Renderer() {
				return renderer_info_;
			}

			public void SetRenderer(RendererInfo r) {
				renderer_info_ = r;
			}

			RendererInfo renderer_info_;
		}
	}
}
