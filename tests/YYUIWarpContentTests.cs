/*
 * Checks that YYUIWarpContent.Init binds one cell per item, each under the b_partner_Grid child
 * with the b_t_ template hidden, and that a second Init with fewer items leaves only that many
 * cells.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

// The scroll lists of the bag, partner and role panels: each item is bound to a cell made from
// the b_t_ template in the content.
public class YYUIWarpContentTests
{
    [Fact]
    public void InitBindsOneCellPerItemAndReplacesTheLastOnes()
    {
        Player.Reset();
        GameObject view = new GameObject("b_ScrollView");
        Transform grid = new GameObject("b_partner_Grid").transform;
        grid.SetParent(view.transform, false);
        Transform template = new GameObject("b_t_partner_item").transform;
        template.SetParent(view.transform, false);
        YYUIWarpContent warp = view.AddComponent<YYUIWarpContent>();
        List<int> bound = new List<int>();
        List<GameObject> cells = new List<GameObject>();

        warp.Init(3, (cell, index) =>
        {
            bound.Add(index);
            cells.Add(cell);
        });
        Assert.Equal(new[] { 0, 1, 2 }, bound);
        Assert.All(cells, c => Assert.Same(grid, c.transform.parent));
        Assert.All(cells, c => Assert.True(c.activeSelf));
        Assert.False(template.gameObject.activeSelf);
        // After binding 3 items, isNeedInit is false for that same count and true for a different
        // one, here 2.
        Assert.False(warp.isNeedInit(3));
        Assert.True(warp.isNeedInit(2));

        bound.Clear();
        warp.Init(2, (cell, index) => bound.Add(index));
        // The second Init's bindings are checked only after a frame, by which time the grid holds
        // two cells rather than three.
        Player.Frame();
        Assert.Equal(new[] { 0, 1 }, bound);
        Assert.Equal(2, grid.childCount);
        Player.Reset();
    }
}
