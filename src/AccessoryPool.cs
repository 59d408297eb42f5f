/*
 * Keeps one static queue of spare accessory objects for reuse, parked off-screen at x = -1000
 * until the next call to unused takes them out.
 */
using UnityEngine;
using System.Collections.Generic;

public class AccessoryPool {

	static Queue<GameObject> pool;

	/// <summary>
	/// A second call empties the queue but keeps the same instance, so any previously recycled
	/// objects are dropped from the pool.
	/// </summary>
	public static void init(){
		if (pool != null) {
			pool.Clear();
			return;
		}

		pool= new Queue<GameObject>();
	}

	/// <summary>
	/// Does nothing before init, so the object stays where it is and is not marked recycled.
	/// </summary>
	public static void recycle(GameObject go){
		if (pool != null) {
			Accessory a= go.GetComponent<Accessory>();
			a.recycled= true;
			pool.Enqueue(go);
			Vector3 p= go.transform.position;
			p.x= -1000.0f;
			go.transform.position= p;
		}
	}

	public static GameObject unused(){
		if (pool != null) {
			// Dequeue throws on an empty queue, so callers check empty() first.
			return pool.Dequeue();
		}
		return null;
	}

	/// <summary>
	/// Before init this returns false, even though unused() would then return null.
	/// </summary>
	public static bool empty(){
		return (pool != null && pool.Count == 0) ? true : false;
	}
}
