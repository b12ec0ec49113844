/*
 * Reads the browser's time zone offset and name once and keeps them for every consumer. The first
 * caller of EnsureInitializedAsync makes two JS calls while holding a one-slot semaphore. Later
 * callers return at the flag check without locking. Until then TimeZoneId is null and ClientOffset
 * is zero.
 */
using com.seltenex.UI.WASM.Interfaces;
using Microsoft.JSInterop;

namespace com.seltenex.UI.WASM.Services;

public sealed class ClientContext : IClientContext
{
    private readonly SemaphoreSlim _lock = new(1, 1);
    private bool _initialized;

    public string? TimeZoneId { get; private set; }
    public TimeSpan ClientOffset { get; private set; }

    public async Task EnsureInitializedAsync(IJSRuntime js)
    {
        if (_initialized)
            return;

        await _lock.WaitAsync();
        try
        {
            // Checked again inside the lock, so a caller that waited behind the first one does not
            // read the browser again.
            if (_initialized)
                return;

            Console.WriteLine("Reading Browser Context");

            var offsetMinutes = await js.InvokeAsync<int>(
                "getTimezoneOffsetMinutes");

            // The reported minutes are negated: -120 becomes an offset of +02:00.
            ClientOffset = TimeSpan.FromMinutes(-offsetMinutes);

            var zone = await js.InvokeAsync<string?>(
                "getTimezoneName");

            TimeZoneId = zone;

            _initialized = true;
        }
        finally
        {
            _lock.Release();
        }
    }
}
