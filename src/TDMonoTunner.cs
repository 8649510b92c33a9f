/*
 * Unity component that records which table and row a game object takes its data from.
 * SetDataSource sets both at once, and each property reads or sets one of them.
 */
using UnityEngine;


public class TDMonoTunner : MonoBehaviour
{
    private TD.Row m_Row = null;

    private string m_TableName = null;

    public TD.Row Row
    {
        get { return m_Row; }
        set { m_Row = value; }
    }

    public string TableName
    {
        get { return m_TableName; }
        set { m_TableName = value; }
    }

    public void SetDataSource(string tableName, TD.Row line)
    {
        m_TableName = tableName;
        m_Row = line;
    }
}
