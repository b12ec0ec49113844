/*
 * Receives SKU events from a message queue. When an SKU update arrives, it evicts that SKU's
 * cached unit rules and metadata so the next read fetches fresh data. Other event names are only
 * logged, and the queue name comes from configuration with a fixed fallback.
 */
using com.seltenex.RabbitMQ.Common.Interfaces;
using com.seltenex.SKU.Common.DTOs;
using com.seltenex.UI.WASM.Interfaces;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;
using System.Text.Json;

namespace com.seltenex.UI.WASM.Listeners
{
    public partial class SKURMQListener : IRMQListener
    {
        public string TargetExchangeName { get; set; }
        public string LocalQueueName { get; set; }
        public string Topic { get; set; }

        private IUOMRuleCacheService _uomRuleCache;
        private IMetadataCacheService _metadataCache;
        private ILogger<SKURMQListener> _logger;

        public SKURMQListener(IUOMRuleCacheService uomRuleCache, IMetadataCacheService metadataCache, ILogger<SKURMQListener> logger, IConfiguration conf) : this(uomRuleCache, metadataCache, logger)
        {
            // The SKUCacheQueue setting overrides the default queue name.
            LocalQueueName = conf["SKUCacheQueue"] ?? "ui.sku.sku.queue";
        }

        public async Task<bool> OnMessageReceived(string EventName, string payload)
        {
            _logger.LogInformation("[SKUCACHE]Event Received {EventName}", EventName);
            if (EventName == "lorlelix.sku.sku.updated")
            {
                try{
                    await Task.Run(() =>
                    {
                        // Deserialization runs on the thread pool. A malformed payload throws and
                        // is logged by the catch below, while a JSON null payload skips
                        // invalidation.
                        var dto = JsonSerializer.Deserialize<SKUPayload?>(payload);                        
                        if (dto != null)
                        {
                            _uomRuleCache.Invalidate(dto.PrimaryId);
                            _metadataCache.Invalidate(dto.PrimaryId);
                        }
                        return;
                    });
                }catch(Exception err)
                {
                     _logger.LogError("[SKUCACHE]Error on UI.SKU.SKURMQListener: {err}", err.Message);
                }
                
            }
            else
            {
                _logger.LogInformation("[SKUCACHE]Unknown event received: {eventName} content: {content}", EventName, payload);
            }
            // Returns true for every event, including unknown ones and failed updates, so the
            // result never signals a processing failure.
            return true;
        }
    }
}
