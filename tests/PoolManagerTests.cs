using System.Collections.Generic;
using PoolManager;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

// The pools the list panels fill their grids from.
public class PoolManagerTests : System.IDisposable
{
    private readonly PoolGroup m_group;
    private readonly Transform m_prefab;
    private readonly Transform m_grid;

    public PoolManagerTests()
    {
        Player.Reset();
        m_prefab = new GameObject("b_t_reward").transform;
        m_grid = new GameObject("b_reward_grid").transform;
        // Each test instance creates its own group, and Dispose destroys it.
        m_group = PoolManager.PoolManager.groups.Create("test");
        m_group.CreatePool(new PrefabPool { prefab = m_prefab, logMessages = false });
    }

    public void Dispose()
    {
        m_group.Destroy();
        Player.Reset();
    }

    // DespawnAll takes every instance back; the next spawns reuse them, active, in spawn order
    // under the grid.
    [Fact]
    public void SpawnReusesDespawnedInstancesInOrder()
    {
        Transform a = m_group.Spawn(m_prefab, m_grid);
        Transform b = m_group.Spawn(m_prefab, m_grid);
        Assert.NotSame(a, b);
        m_group.DespawnAll();
        Assert.False(a.gameObject.activeSelf);
        Assert.False(m_group.IsSpawned(b));

        Transform first = m_group.Spawn(m_prefab, m_grid);
        Transform second = m_group.Spawn(m_prefab, m_grid);
        Assert.Contains(first, new[] { a, b });
        Assert.Contains(second, new[] { a, b });
        Assert.Equal(new[] { first, second }, ActiveChildren());
    }

    // Panels give a row's old rewards back by walking the grid's children by index
    // (ui_achievement, ui_realtime_pvp_main, ui_task_day), then spawn the new ones in order.
    [Fact]
    public void DespawningAGridsChildrenByIndexTakesThemAllBack()
    {
        Transform[] old = { m_group.Spawn(m_prefab, m_grid), m_group.Spawn(m_prefab, m_grid), m_group.Spawn(m_prefab, m_grid) };
        // The count is read once before the loop, and the IsSpawned check skips any child that is
        // not a spawned instance.
        int count = m_grid.childCount;
        for (int i = 0; i < count; i++)
        {
            Transform child = m_grid.GetChild(i);
            if (m_group.IsSpawned(child))
            {
                m_group.Despawn(child);
            }
        }
        Assert.All(old, t => Assert.False(m_group.IsSpawned(t)));

        Transform first = m_group.Spawn(m_prefab, m_grid);
        Transform second = m_group.Spawn(m_prefab, m_grid);
        Assert.Contains(first, old);
        Assert.Contains(second, old);
        // The third old instance stays despawned and inactive, so only the two new spawns should
        // count here.
        Assert.Equal(new[] { first, second }, ActiveChildren());
    }

    /// <summary>
    /// Walks the grid's children by sibling index and keeps those with activeSelf set, so the list
    /// follows child order.
    /// </summary>
    private List<Transform> ActiveChildren()
    {
        List<Transform> shown = new List<Transform>();
        for (int i = 0; i < m_grid.childCount; i++)
        {
            if (m_grid.GetChild(i).gameObject.activeSelf)
            {
                shown.Add(m_grid.GetChild(i));
            }
        }
        return shown;
    }
}
