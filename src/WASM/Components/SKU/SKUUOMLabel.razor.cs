/*
 * Shows an SKU quantity as text converted by UOMConversionService, loaded once after the first
 * render. If Fetcher is missing or Qty is 0, no conversion is requested. The span then keeps the
 * empty text it first rendered, because ShouldRender blocks any later render.
 */
using Microsoft.AspNetCore.Components;
using com.seltenex.UI.WASM.Interfaces;
using com.seltenex.UI.WASM.Services;

namespace com.seltenex.UI.WASM.Components.SKU;

public class SKUUOMLabel : ComponentBase
{
    [Inject] private UOMConversionService UOMService { get; set; } = null!;

    [Parameter] public long SKUId { get; set; }
    [Parameter] public decimal Qty { get; set; }
    [Parameter] public string? ClassNames { get; set; }
    [Parameter] public string? Id { get; set; }

    [Parameter] public IUOMFetcher? Fetcher { get; set; }

    private bool _hasError = false;
    /// <summary>
    /// Starts empty, so the first render shows a blank span.
    /// </summary>
    string convertedText = "";

    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        __builder.OpenElement(0, "span");
        __builder.AddAttribute(1, "id", Id);
        __builder.AddAttribute(2, "class", ClassNames);
        __builder.AddContent(3, convertedText);
        __builder.CloseElement();
    }

    protected override void OnAfterRender(bool firstRender)
    {
        if (firstRender)
        {
            _ = LoadConversionAsync();
        }
    }

    private async Task LoadConversionAsync()
    {
        // A quantity of zero is treated like a missing fetcher, so nothing is converted or shown.
        if (Fetcher is null || Qty == 0)
        {
            _hasError = true;
            return;
        }

        convertedText = await UOMService.ConvertQtyToTextAsync(SKUId, Qty, Fetcher);

        if (convertedText is not null)
        {
            await InvokeAsync(StateHasChanged);
        }
        else
        {
            _hasError = true;
        }
    }

    protected override bool ShouldRender()
    {
        return !_hasError;
    }
}
