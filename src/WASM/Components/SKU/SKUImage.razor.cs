/*
 * Renders one img for an SKU, with src and title taken from metadata loaded once after the first
 * render through the shared MetaDataService cache. The src joins the trimmed ImageServerBaseURL
 * and the image id. A failed image load switches once to FallbackImageURL. A missing Fetcher or a
 * null result blocks every later render.
 */
using com.seltenex.UI.WASM.DTOs;
using com.seltenex.UI.WASM.Interfaces;
using com.seltenex.UI.WASM.Services;
using Microsoft.AspNetCore.Components;

namespace com.seltenex.UI.WASM.Components.SKU;

public class SKUImage : ComponentBase
{
    [Inject] private MetaDataService MDService { get; set; } = null!;

    [Parameter] public long SKUId { get; set; }
    [Parameter] public string? ImageServerBaseURL { get; set; } = "";
    [Parameter] public string FallbackImageURL { get; set; } = "./icon.png";
    [Parameter] public string? ClassNames { get; set; }
    [Parameter] public string? Id { get; set; }
    [Parameter] public string? Style { get; set; } = string.Empty;

    [Parameter] public IMetadataFetcher? Fetcher { get; set; }

    private bool _hasError = false;
    private SKUMetaDataDTO? skuData;

    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        __builder.OpenElement(0, "img");
        __builder.AddAttribute(1, "src", ImageServerBaseURL?.Trim('/') + "/" + skuData?.ImgId);
        __builder.AddAttribute(2, "class", ClassNames);
        __builder.AddAttribute(3, "id", Id);
        __builder.AddAttribute(4, "title", skuData?.SKUCode + " - " + skuData?.ItemName);
        // Clearing onerror after the first swap stops a broken fallback URL from firing the
        // handler again.
        __builder.AddAttribute(5, "onerror", "this.src='" + FallbackImageURL + "';this.onerror='';");
        __builder.AddAttribute(6, "style", Style);
        __builder.CloseElement();
    }

    protected override void OnAfterRender(bool firstRender)
    {
        if (firstRender)
        {
            _ = LoadMetaDataAsync();
        }
    }

    private async Task LoadMetaDataAsync()
    {
        if (Fetcher is null)
        {
            _hasError = true;
            return;
        }

        // A null result is stored and a render is still requested. Because _hasError is set first,
        // ShouldRender turns that render down.
        skuData = await MDService.GetMetaDataAsync(SKUId, Fetcher);

        if (skuData is null)
        {
            _hasError = true;
        }

        await InvokeAsync(StateHasChanged);
    }

    protected override bool ShouldRender()
    {
        return !_hasError;
    }
}
