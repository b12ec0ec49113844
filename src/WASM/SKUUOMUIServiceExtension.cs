/*
 * Registers the SKU metadata and unit-of-measure services. The two caches and SKURMQListener (as
 * an IRMQListener) are singletons, so they live for the whole app. UOMConversionService and
 * MetaDataService are scoped and reach the caches through them.
 */
using com.seltenex.RabbitMQ.Common.Interfaces;
using com.seltenex.UI.WASM.Interfaces;
using com.seltenex.UI.WASM.Listeners;
using com.seltenex.UI.WASM.Services;
using Microsoft.Extensions.DependencyInjection;

namespace com.seltenex.UI.WASM
{
    public static class SKUUOMUIServiceExtension
    {
        public static void AddSKUCacheService(this IServiceCollection service)
        {
            service.AddSingleton<IUOMRuleCacheService, UOMRuleCacheService>();
            service.AddSingleton<IMetadataCacheService, MetaDataCacheService>();

            service.AddScoped<UOMConversionService>();
            service.AddScoped<MetaDataService>();

            service.AddSingleton<IRMQListener, SKURMQListener>();
        }
    }
}
