/*
 * Builds a BmModel from a content asset, named after the asset; Load copies only the
 * length-prefixed bytes, leaving Initialize for later.
 */
namespace Fenvarex.Xna.Importer {
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;

    public class M3RContentReader : Microsoft.Xna.Framework.Content.ContentTypeReader<BmModel> {
        protected override BmModel Read(Microsoft.Xna.Framework.Content.ContentReader input, BmModel existingInstance) {
            // Reuses a supplied instance unread.
            if (existingInstance != null) {
                return existingInstance;
            }
            var result = new BmModel(input.AssetName);
            result.Load(input);
            return result;
        }
    }
}
