/*
 * Renders Pagination and PopupModal under bUnit and checks page navigation and the modal's show
 * flag, using the markup and the reported start indexes.
 */
using Bunit;
using com.seltenex.UI.WASM.Components;
using Microsoft.AspNetCore.Components;

namespace com.seltenex.UI.Tests;

public class PaginationPopupTests : BunitContext
{
    /// <summary>
    /// Answers console.log as a void call, so a log from the component doesn't fail the render as
    /// an unplanned interop call.
    /// </summary>
    public PaginationPopupTests() => JSInterop.SetupVoid("console.log", _ => true).SetVoidResult();

    /// <summary>
    /// 25 items at 10 per page make three pages, with start indexes 0, 10 and 20; each
    /// OnPageChanged value is appended to the given list.
    /// </summary>
    private IRenderedComponent<Pagination> RenderPages(List<int> changes) =>
        Render<Pagination>(ps => ps
            .Add(p => p.StartIndex, 0)
            .Add(p => p.ItemsPerPage, 10)
            .Add(p => p.TotalItems, 25)
            .Add(p => p.OnPageChanged, changes.Add));

    [Fact]
    public void Pagination_ShowsPagesAndNextMovesToTheNextStartIndex()
    {
        var changes = new List<int>();
        var cut = RenderPages(changes);
        Assert.Contains("1 / 3", cut.Markup);

        // The second button moves to the next page: start index 0 plus 10 gives 10.
        cut.FindAll("button")[1].Click();

        Assert.Equal(new[] { 10 }, changes);
        Assert.Contains("2 / 3", cut.Markup);
    }

    [Fact]
    public void Pagination_PrevOnTheFirstPageDoesNothing()
    {
        var changes = new List<int>();
        var cut = RenderPages(changes);

        cut.FindAll("button")[0].Click();

        Assert.Empty(changes);
        Assert.Contains("1 / 3", cut.Markup);
    }

    [Fact]
    public void PopupModal_ShowsItsContentOnlyWhileIsShow()
    {
        RenderFragment body = b => b.AddContent(0, "Hello");
        var cut = Render<PopupModal>(ps => ps.Add(p => p.IsShow, false).Add(p => p.ChildContent, body));
        Assert.Empty(cut.Markup);

        // Only IsShow is passed here, yet the content set on the first render still shows.
        cut.Render(ps => ps.Add(p => p.IsShow, true));

        Assert.Equal("Hello", cut.Find(".modal-content").TextContent);
    }
}
