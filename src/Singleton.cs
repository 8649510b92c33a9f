using UnityEngine;

public class Singleton<T> where T:class,new() 
{
	static T m_instance;
	
	public static T instance
	{
		get
		{
			// Created on first access; after Destory the next access makes a fresh instance.
			if (m_instance == null)
			{
                m_instance = new T();
			}
			return m_instance;
		}
	}

    // The name TD.Singleton uses, for the configs that write Singleton<TDRoot>.Instance.
    public static T Instance { get { return instance; } }

    public static void Destory()
    {
        m_instance = null;
    }
}
