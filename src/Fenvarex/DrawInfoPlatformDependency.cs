/*
 * Holds one flag, false until SetEnableSoftN changes it, which other code reads through
 * IsEnabledSoftN.
 */
namespace Fenvarex
{
	public partial class EffectSystem
	{
		public partial class DrawInfoPlatformDependency {
			//! ソフトパーティクルを SoftN（SFTN シェーダ）で描くか
			public void SetEnableSoftN(bool flag) {
				is_enabled_soft_n_ = flag;
			}
			public bool IsEnabledSoftN() {
				return is_enabled_soft_n_;
			}

			private bool is_enabled_soft_n_ = false;
		}
	}
}
