/*
 * Loads metadata for one SKU id; the result may be null.
 */
using com.seltenex.UI.WASM.DTOs;

namespace com.seltenex.UI.WASM.Interfaces
{
    public interface IMetadataFetcher
    {
        Task<SKUMetaDataDTO?> FetchMetaDataAsync(long skuid);
    }
}
