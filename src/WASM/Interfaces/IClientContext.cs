/*
 * Exposes a client time zone id and offset, initialized through JavaScript interop.
 */
using Microsoft.JSInterop;

namespace com.seltenex.UI.WASM.Interfaces
{
    public interface IClientContext
    {
        string TimeZoneId { get; }
        TimeSpan ClientOffset { get; }
        Task EnsureInitializedAsync(IJSRuntime js);
    }
}
