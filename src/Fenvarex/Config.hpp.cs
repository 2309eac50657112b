/*
 * Declares a config class with one method that takes an int and does nothing.
 */
namespace Fenvarex {
	public partial class EffectSystem {
		public class Config {
			public void BM3_ASSUME(int a) {
			}
		}
	}
}
