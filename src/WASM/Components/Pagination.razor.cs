/*
 * Shows previous and next buttons around a "page / pages" counter for a list addressed by the item
 * offset StartIndex. Each button asks ChangePage for an offset one ItemsPerPage step away.
 * ChangePage accepts the offset only if it lies in [0, TotalItems), then stores it and reports it
 * through OnPageChanged. Page numbers are computed from the offset and never stored.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;

namespace com.seltenex.UI.WASM.Components;

public class Pagination : ComponentBase
{
    [Parameter] public int StartIndex { get; set; } = 1;
    [Parameter] public int ItemsPerPage { get; set; } = 10;
    [Parameter] public int TotalItems { get; set; } = 1;

    [Parameter] public EventCallback<int> OnPageChanged { get; set; }
    [Inject] private IJSRuntime JS { get; set; } = null!;

    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        __builder.OpenElement(0, "div");
        __builder.AddAttribute(1, "class", "pagination-wrapper");
        __builder.AddAttribute(2, "b-1ciff32w7q");
        __builder.OpenElement(3, "div");
        __builder.AddAttribute(4, "class", "pagination-container");
        __builder.AddAttribute(5, "b-1ciff32w7q");
        __builder.OpenElement(6, "button");
        __builder.AddAttribute(7, "class", "nav-button");
        __builder.AddAttribute(8, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, onPrev));
        __builder.AddAttribute(9, "b-1ciff32w7q");
        __builder.AddContent(10, "<");
        __builder.CloseElement();
        __builder.AddMarkupContent(11, "\r\n        ");
        __builder.AddContent(12, CurrentPage);
        __builder.AddContent(13, " / ");
        __builder.AddContent(14, TotalPages);
        __builder.AddMarkupContent(15, "\r\n        ");
        __builder.OpenElement(16, "button");
        __builder.AddAttribute(17, "class", "nav-button");
        __builder.AddAttribute(18, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, onNext));
        __builder.AddAttribute(19, "b-1ciff32w7q");
        __builder.AddContent(20, ">");
        __builder.CloseElement();
        __builder.CloseElement();
        __builder.CloseElement();
    }


    /// <summary>
    /// Reading gives the current page number. Assigning a page number jumps to it through
    /// HandlePageJump.
    /// </summary>
    private int CurrentPageProxy
    {
        get => CurrentPage;
        set => HandlePageJump(value);
    }

    bool disabledPrev() => StartIndex == 0;

    async Task onPrev() => await ChangePage(StartIndex - ItemsPerPage);

    bool disabledNext() => StartIndex + ItemsPerPage >= TotalItems;

    async Task onNext() => await ChangePage(StartIndex + ItemsPerPage);

    /// <summary>
    /// For example, StartIndex 20 with ItemsPerPage 10 is page 3. The result is never below 1.
    /// </summary>
    int CurrentPage => Math.Max(1, StartIndex / ItemsPerPage + 1);
    /// <summary>
    /// Rounds up: 25 items at 10 per page gives (25 + 9) / 10 = 3 pages. Zero items still shows 1
    /// page.
    /// </summary>
    int TotalPages => Math.Max(1, (TotalItems + ItemsPerPage - 1) / ItemsPerPage);

    private async Task ChangePage(int newIndex)
    {
        await JS.InvokeVoidAsync("console.log", newIndex);
        // Out-of-range offsets are ignored, so "<" on the first page (negative) and ">" on the
        // last page (>= TotalItems) do nothing. A valid offset is stored locally so the counter
        // updates before the parent passes it back.
        if (newIndex >= 0 && newIndex < TotalItems)
        {
            StartIndex = newIndex;
            await OnPageChanged.InvokeAsync(StartIndex);
        }
    }

    private async Task HandlePageJump(int pageNumber)
    {
        // Clamps a 1-based page to [1, TotalPages] and turns it into an offset. For example, page
        // 3 at 10 per page gives offset 20.
        var clamped = Math.Max(1, Math.Min(pageNumber, TotalPages));
        var newIndex = (clamped - 1) * ItemsPerPage;
        await ChangePage(newIndex);
    }
}
