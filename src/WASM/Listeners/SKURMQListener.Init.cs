using com.seltenex.UI.WASM.Interfaces;
using Microsoft.Extensions.Logging;

namespace com.seltenex.UI.WASM.Listeners
{
    public partial class SKURMQListener
    {
        /// <summary>
        /// Binds to the SKU exchange for every SKU event, on the default queue.
        /// </summary>
        public SKURMQListener(IUOMRuleCacheService uomRuleCache, IMetadataCacheService metadataCache, ILogger<SKURMQListener> logger)
        {
            _uomRuleCache = uomRuleCache;
            _metadataCache = metadataCache;
            _logger = logger;
            TargetExchangeName = "lorlelix.sku";
            Topic = "lorlelix.sku.sku.*";
            LocalQueueName = "ui.sku.sku.queue";
        }
    }
}
