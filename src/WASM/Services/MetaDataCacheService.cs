/*
 * Caches SKU metadata by id, storing the fetch Task itself. Concurrent requests for one id share
 * the fetch already in progress, and later ones get the completed result. A fetch that throws is
 * removed so the next request retries. A null result stays cached until Invalidate.
 */
using System.Collections.Concurrent;
using com.seltenex.UI.WASM.DTOs;
using com.seltenex.UI.WASM.Interfaces;

namespace com.seltenex.UI.WASM.Services
{
    internal class MetaDataCacheService : IMetadataCacheService
    {
        private readonly ConcurrentDictionary<long, Task<SKUMetaDataDTO?>> _taskCache = new();

        public async Task<SKUMetaDataDTO?> GetMetaDataAsync(long skuId, IMetadataFetcher fetcher)
        {
            var task = _taskCache.GetOrAdd(skuId, _ => fetcher.FetchMetaDataAsync(skuId));
            try
            {
                return await task;
            }
            catch
            {
                // Evicts the faulted task before rethrowing, so the failure is not cached for this
                // id.
                _taskCache.TryRemove(skuId, out _);
                throw;
            }
        }

        public void Invalidate(long skuId)
        {
            _taskCache.TryRemove(skuId, out _);
        }

        public async Task PreloadAsync(IEnumerable<long> skuIds, IMetadataFetcher fetcher)
        {
            // Fetches in parallel. If any fetch fails, WhenAll throws after all of them finish,
            // and the failed ids have already been evicted.
            await Task.WhenAll(skuIds.Select(id => GetMetaDataAsync(id, fetcher)));
        }
    }
}
