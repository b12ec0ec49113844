/*
 * Renders a span whose text comes from the caller's ContentFunc, applied to SKU metadata loaded
 * once after the first render. This lets one component show any field of the metadata. The span
 * stays empty until both the data and ContentFunc are present. A missing Fetcher or a null result
 * blocks later renders.
 */
using com.seltenex.UI.WASM.DTOs;
using com.seltenex.UI.WASM.Interfaces;
using com.seltenex.UI.WASM.Services;
using Microsoft.AspNetCore.Components;

namespace com.seltenex.UI.WASM.Components.SKU;

public class SKULabel : ComponentBase
{
    [Inject] private MetaDataService MDService { get; set; } = null!;

    [Parameter] public long SKUId { get; set; }
    [Parameter] public string? ClassNames { get; set; }
    [Parameter] public string? Id { get; set; }

    [Parameter] public IMetadataFetcher? Fetcher { get; set; }

    [Parameter] public Func<SKUMetaDataDTO, string?>? ContentFunc { get; set; }

    private bool _hasError = false;
    private SKUMetaDataDTO? skuData;

    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        __builder.OpenElement(0, "span");
        __builder.AddAttribute(1, "class", ClassNames);
        __builder.AddAttribute(2, "id", Id);
        // Before loading finishes skuData is null, and without ContentFunc there is nothing to
        // show, so both are checked.
        if (ContentFunc is not null && skuData is not null)
            __builder.AddContent(3, ContentFunc?.Invoke(skuData));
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

        skuData = await MDService.GetMetaDataAsync(SKUId, Fetcher);

        if (skuData is null)
        {
            _hasError = true;
            return;
        }

        // Called directly, not through InvokeAsync. A failed load returns before reaching this
        // line.
        StateHasChanged();
    }

    protected override bool ShouldRender()
    {
        return !_hasError;
    }
}
