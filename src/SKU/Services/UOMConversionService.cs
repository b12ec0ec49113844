/*
 * Turns a quantity in base units into text such as a count and unit name per rule, using the SKU's
 * cached conversion rules.
 */
using com.seltenex.UI.SKU.Interfaces;

namespace com.seltenex.UI.SKU.Services
{
    internal class UOMConversionService
    {
        IUOMRuleCacheService _cache;
        public UOMConversionService(IUOMRuleCacheService cache) { _cache = cache; }
        internal async Task<List<com.seltenex.SKU.Common.DTOs.UOMConvertDTO>> GetRulesAsync(long skuId, IUOMFetcher fetcher)
        {
            return await _cache.GetRulesAsync(skuId,fetcher);
        }
        
        internal async Task<string> ConvertQtyToTextAsync(long skuId, decimal qty, IUOMFetcher fetcher)
        {
            var rules = await GetRulesAsync(skuId, fetcher);               // cached per SKU
            var parts = new List<string>();
            var remaining = qty;
            // Works greedily from the largest QtyBase: with rules 12 and 1 and a qty of 30,
            // floor(30/12)=2 and 30%12=6, then 6 units of the 1-rule, giving "2 … 6 …".
            foreach (var r in rules.OrderByDescending(r => r.QtyBase))
            {
                // A QtyBase of zero throws DivideByZeroException here.
                var unitCount = Math.Floor(remaining / r.QtyBase);
                // Skips units larger than what remains, drops any leftover smaller than every
                // QtyBase, and returns an empty string when nothing fits.
                if (unitCount <= 0) continue;
                parts.Add($"{unitCount} {r.UOM.UOMName}");
                remaining %= r.QtyBase;
            }
            return string.Join(" ", parts);
        }
    }
}
