/*
 * Shows an SKU's image beside its code, item name and category as two grid columns. The values
 * come from metadata fetched once after the first render. The fetch goes through MetaDataService
 * to a shared cache keyed by SKU id, so blocks for the same SKU reuse one result. Until data
 * arrives, the text fields are empty and the category shows the translated "uncategorized". If no
 * Fetcher is given or the lookup returns null, the block stops re-rendering.
 */
using com.seltenex.Localizer.Services;
using com.seltenex.UI.WASM.DTOs;
using com.seltenex.UI.WASM.Interfaces;
using com.seltenex.UI.WASM.Services;
using Microsoft.AspNetCore.Components;

namespace com.seltenex.UI.WASM.Components.SKU;

public class SKUColumnBlock : ComponentBase
{
    [Inject] private ILocalizer Loc { get; set; } = null!;
    [Inject] private MetaDataService MDService { get; set; } = null!;

    [Parameter] public long SKUId { get; set; }
    [Parameter] public string? ImageServerBaseURL { get; set; } = "";
    [Parameter] public string FallbackImageURL { get; set; } = "./icon.png";
    [Parameter] public string? ClassNames { get; set; }
    [Parameter] public string? Id { get; set; }

    [Parameter] public IMetadataFetcher? Fetcher { get; set; }

    private string lang(string key, params object[] args) => Loc.Translate(key, args);


    private bool _hasError = false;
    private SKUMetaDataDTO? skuData;

    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        __builder.OpenElement(0, "div");
        __builder.AddAttribute(1, "class", "col-3");
        __builder.OpenElement(2, "img");
        // Trim('/') strips slashes at both ends. A base of "/images/" with ImgId 42 gives
        // "images/42". Before the data loads, ImgId is null and the src ends in "/".
        __builder.AddAttribute(3, "src", ImageServerBaseURL?.Trim('/') + "/" + skuData?.ImgId);
        __builder.AddAttribute(4, "class", ClassNames);
        __builder.AddAttribute(5, "id", Id);
        __builder.AddAttribute(6, "title", skuData?.SKUCode + " - " + skuData?.ItemName);
        // Swaps to FallbackImageURL on the first error and then clears the handler, so a broken
        // fallback cannot trigger it again.
        __builder.AddAttribute(7, "onerror", "this.src='" + FallbackImageURL + "';this.onerror='';");
        __builder.CloseElement();
        __builder.CloseElement();
        __builder.AddMarkupContent(8, "\r\n");
        __builder.OpenElement(9, "div");
        __builder.AddAttribute(10, "class", "col-9");
        __builder.OpenElement(11, "h5");
        __builder.AddAttribute(12, "style", "word-wrap:break-word");
        __builder.AddContent(13, skuData?.SKUCode);
        __builder.CloseElement();
        __builder.AddMarkupContent(14, "\r\n    ");
        __builder.OpenElement(15, "p");
        __builder.AddAttribute(16, "style", "word-wrap:break-word");
        __builder.AddContent(17, skuData?.ItemName);
        __builder.CloseElement();
        __builder.AddMarkupContent(18, "\r\n    ");
        __builder.OpenElement(19, "p");
        __builder.AddAttribute(20, "style", "word-wrap:break-word");
        __builder.AddContent(21, skuData?.CategoryName ?? lang("uncategorized"));
        __builder.CloseElement();
        __builder.CloseElement();
    }

    /// <summary>
    /// Loading is not awaited, so the component has already rendered once with empty fields.
    /// </summary>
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
            // Setting the flag makes ShouldRender return false from now on, so the block keeps
            // whatever it last drew.
            _hasError = true;
            return;
        }

        var result = await MDService.GetMetaDataAsync(SKUId, Fetcher);

        if (result is not null)
        {
            skuData = result;
            // InvokeAsync returns the re-render to the renderer's context, because this code
            // resumes after an await outside the normal lifecycle.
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
