using com.seltenex.Localizer.Services;
using com.seltenex.RabbitMQ.Common.Interfaces;
using com.seltenex.UI.WASM;
using com.seltenex.UI.WASM.Extensions;
using com.seltenex.UI.WASM.Interfaces;
using Example;
using Example.Components;

var builder = WebApplication.CreateBuilder(args);
// Serves the library's files under _content/ from the build output in any environment.
builder.WebHost.UseStaticWebAssets();

builder.Services.AddRazorComponents().AddInteractiveServerComponents();
builder.Services.AddSKUCacheService();
builder.Services.AddUIDateTimeContext();
builder.Services.AddSingleton<ILocalizer, ConfigurationLocalizer>();
builder.Services.AddSingleton<IMetadataFetcher, ConfigurationSkuFetcher>();
builder.Services.AddSingleton<IUOMFetcher, ConfigurationSkuFetcher>();

var app = builder.Build();

app.UseAntiforgery();
app.MapStaticAssets();
app.MapRazorComponents<App>().AddInteractiveServerRenderMode();

// Stand-in for the message bus: hands the event name and the request body to every registered
// listener, as the RabbitMQ consumer does in production.
app.MapPost("/bus/{eventName}", async (string eventName, HttpRequest request, IEnumerable<IRMQListener> listeners) =>
{
    var payload = await new StreamReader(request.Body).ReadToEndAsync();
    foreach (var listener in listeners)
        await listener.OnMessageReceived(eventName, payload);
});

app.Run();
