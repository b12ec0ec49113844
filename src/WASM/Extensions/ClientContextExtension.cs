/*
 * Adds service-collection extensions that register ClientContext as the scoped IClientContext;
 * AddUIDateTimeContext only forwards to AddClientContext, so both give the same registration.
 */
using com.seltenex.UI.WASM.Interfaces;
using com.seltenex.UI.WASM.Services;
using Microsoft.Extensions.DependencyInjection;

namespace com.seltenex.UI.WASM.Extensions
{
    public static class ClientContextExtension
    {
        public static void AddClientContext(this IServiceCollection service)
        {
            service.AddScoped<IClientContext, ClientContext>();
        }
        public static void AddUIDateTimeContext(this IServiceCollection service)
        {
            service.AddClientContext();
        }
    }
}
