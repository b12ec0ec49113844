// In-memory cache for SKU meta data, keyed by SKU id
using System.Collections.Concurrent;
using com.seltenex.UI.SKU.DTOs;
using com.seltenex.UI.SKU.Interfaces;

namespace com.seltenex.UI.SKU.Services
{ 
    internal class MetaDataCacheService : IMetadataCacheService
    {
        /// <summary>
        /// Stores the fetch task rather than its result, so concurrent callers for one id share a
        /// single request; null results stay cached.
        /// </summary>
        private readonly ConcurrentDictionary<long, Task<SKUMetaDataDTO?>> _taskCache = new();
        
        public async Task<SKUMetaDataDTO?> GetMetaDataAsync(long skuId, IMetadataFetcher fetcher)
        {
            // The first caller's fetcher decides what is cached for an id until the entry is
            // removed, and every caller awaits the one stored task.
            var task = _taskCache.GetOrAdd(skuId, _ => fetcher.FetchMetaDataAsync(skuId));
            // A failed fetch is evicted so that the next call retries, but every caller already
            // awaiting that task still gets the exception.
            try { return await task; }
            catch { _taskCache.TryRemove(skuId, out _); throw; }
        }
        public void Invalidate(long skuId) => _taskCache.TryRemove(skuId, out _);
        /// <summary>
        /// Starts every lookup at once and fails if any of them fails, while the successful ones
        /// stay cached.
        /// </summary>
        public async Task PreloadAsync(IEnumerable<long> skuIds, IMetadataFetcher fetcher)
            => await Task.WhenAll(skuIds.Select(id => GetMetaDataAsync(id, fetcher)));
    }
}
