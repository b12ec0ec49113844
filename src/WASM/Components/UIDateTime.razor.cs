/*
 * Renders DateTimeValue, taken as UTC, in the browser's local time using Format. The browser's
 * zone comes from the shared IClientContext, which reads it through JS only after the first
 * render. The first output therefore uses whatever the context held at that moment and is
 * recomputed once initialization finishes. Any parameter change converts again straight away.
 */
using com.seltenex.UI.WASM.Interfaces;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;

namespace com.seltenex.UI.WASM.Components;

public class UIDateTime : ComponentBase
{
    [Inject] private IClientContext ClientContext { get; set; } = null!;
    [Inject] private IJSRuntime JS { get; set; } = null!;

    [Parameter] public DateTime? DateTimeValue { get; set; }
    [Parameter] public string Format { get; set; } = "g";

    private DateTime? result;

    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        __builder.AddContent(0, result?.ToString(Format));
    }

    protected override async Task OnParametersSetAsync()
    {
        result = ToClientTime(DateTimeValue);

        await InvokeAsync(StateHasChanged);
    }

    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (firstRender)
        {
            await ClientContext.EnsureInitializedAsync(JS);

            result = ToClientTime(DateTimeValue);

            await InvokeAsync(StateHasChanged);
        }
    }

    /// <summary>
    /// Uses the named time zone when there is one, so that zone's daylight-saving rules apply to
    /// the given date. If there is no zone name, or the lookup or conversion throws, it adds the
    /// fixed offset captured at initialization: 12:00 UTC with +02:00 gives 14:00.
    /// </summary>
    private DateTime? ToClientTime(DateTime? utc)
    {
        if (!utc.HasValue)
            return null;

        var zone = ClientContext.TimeZoneId;
        var offset = ClientContext.ClientOffset;

        if (zone is not null)
        {
            try
            {
                var tz = TimeZoneInfo.FindSystemTimeZoneById(zone);
                return TimeZoneInfo.ConvertTimeFromUtc(utc.Value, tz);
            }
            catch
            {
                Console.WriteLine("TimeZone " + zone + " not found. Fallback to offset conversion.");
                return utc + offset;
            }
        }
        else
        {
            return utc + offset;
        }
    }
}
