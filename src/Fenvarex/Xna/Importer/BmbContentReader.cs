/*
 * Builds a RefBmsln from a content asset, named after the asset; only its raw bytes are read, so
 * Initialize must follow.
 */
namespace Fenvarex.Xna.Importer {
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;

    public class BmbContentReader : Microsoft.Xna.Framework.Content.ContentTypeReader<RefBmsln> {
        protected override RefBmsln Read(Microsoft.Xna.Framework.Content.ContentReader input, RefBmsln existingInstance) {
            // Supplied instances are returned unread.
            if (existingInstance != null) {
                return existingInstance;
            }
            var result = new RefBmsln(input.AssetName);
            result.Load(input);
            return result;
        }
    }
}
