/*
 * Keeps one stack of reusable objects per concrete type. Pools.obtain creates a type's pool on
 * first request, then pops a recycled instance or, when the stack is empty, builds a new one
 * through its parameterless constructor. Pools.recycle routes an object back by its runtime type,
 * and clearAllPooledObj empties every stack before forcing a garbage collection.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class Pools
{
	public interface Poolable
	{
		void init(bool isPooled);
		void recycled();
	}
	
	public class Pool
	{
		private System.Type type;
		private Stack<Poolable> pooledObjects = new Stack<Poolable>();
		
		public Pool(System.Type type)
		{
			this.type = type;
		}
		
		private static System.Type[] emptyTypes = new System.Type[0];
		private static object[] emptyObjs = new object[0];
		/// <summary>
		/// init gets true for a reused instance and false for a newly built one, so the object can
		/// tell a reset from a first setup.
		/// </summary>
		public Poolable obtain()
		{
			Poolable returnObj = null;
			
			if(pooledObjects.Count != 0)
			{
				returnObj = pooledObjects.Pop();
			}

			if(returnObj == null)
			{
				System.Reflection.ConstructorInfo cons = type.GetConstructor(emptyTypes);
				returnObj = cons.Invoke(emptyObjs) as Poolable;	
				
				returnObj.init(false);
			}
			else
			{
				returnObj.init(true);
			}
			return returnObj;
		}
		
		public void recycle(Poolable obj)
		{			
			// Objects that are not instances of this pool's type are dropped instead of being
			// pushed.
			if(type.IsInstanceOfType(obj))
			{
				obj.recycled();
				
				pooledObjects.Push(obj);
			}

		}
		
		public void clearAll()
		{
			pooledObjects.Clear();
		}
	}
	
	private static Dictionary<System.Type, Pool> pools = new Dictionary<System.Type, Pool>(); //different type per-pool
	
	public Pools()
	{
	}
	
	public static Poolable obtain( System.Type type )
	{
		if(type == null)
		{
			return null;
		}
		if(! pools.ContainsKey(type) )
		{
			Pool newPool = new Pool(type);

			pools.Add(type, newPool);
		}
		
		return pools[type].obtain();
	}
	
	public static void recycle( Poolable pooledObj )
	{	
		System.Type type = pooledObj.GetType();
		Pool pool;
		pools.TryGetValue(type, out pool);
		
		if(pool != null)
		{
			pool.recycle(pooledObj);
		}
	}
	
	public static void clearAllPooledObj()
	{
		foreach(System.Type type in pools.Keys)
        {
        	pools[type].clearAll();
        }
		
		System.GC.Collect();
	}
}
