/*
 * Loads one SKU's metadata by id, possibly null, for the cache to store.
 */
using com.seltenex.UI.SKU.DTOs;

namespace com.seltenex.UI.SKU.Interfaces
{
    public interface IMetadataFetcher
    {
        Task<SKUMetaDataDTO?> FetchMetaDataAsync(long skuid);
    }
}
