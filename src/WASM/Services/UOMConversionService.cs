/*
 * Turns a base-unit quantity into readable text that lists the largest units first, using the
 * SKU's cached conversion rules.
 */
using com.seltenex.SKU.Common.DTOs;
using com.seltenex.UI.WASM.Interfaces;

namespace com.seltenex.UI.WASM.Services
{
    internal class UOMConversionService
    {

        public UOMConversionService(IUOMRuleCacheService cache)
        {
            _ruleCache = cache;
        }

        internal async Task<List<UOMConvertDTO>> GetRulesAsync(long skuId, IUOMFetcher fetcher)
        {
            return await _ruleCache.GetRulesAsync(skuId, fetcher);
        }

        internal async Task<string> ConvertQtyToTextAsync(long skuId, decimal qty, IUOMFetcher fetcher)
        {
            var rules = await GetRulesAsync(skuId, fetcher);
            var parts = new List<string>();
            var remaining = qty;
            // This is a greedy split. With rules of 12 and 1 base units, 27 becomes "2 <12-unit
            // name> 3 <1-unit name>". Units with a zero count are left out, and any remainder
            // smaller than the smallest rule is dropped.
            foreach (var rule in rules.OrderByDescending(r => r.QtyBase))
            {
                var count = Math.Floor(remaining / rule.QtyBase);
                if (count > 0)
                {
                    parts.Add($"{count} {rule.UOM.UOMName}");
                    remaining = remaining % rule.QtyBase;
                }
            }
            // Empty when there are no rules or the quantity is below every rule.
            return string.Join(" ", parts);
        }

        private IUOMRuleCacheService _ruleCache;
    }
}
