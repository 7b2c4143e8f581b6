// Stand-in for the Prime31 plugins' manager host ("prime31ManagerHost"): the native side of a
// Prime31 plugin answers through UnitySendMessage to a persistent object, so a manager's event
// comes on a later frame, never inside the call that asked for it. The stand-ins keep that order.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
	internal class ManagerHost : MonoBehaviour
	{
		private static readonly Queue<Action> pending = new Queue<Action>();
		private static ManagerHost host;

		// Delivers the callback on the next frame, as a message from the native side would come.
		public static void later(Action callback)
		{
			if (host == null)
			{
				// a host destroyed with its world takes that world's undelivered answers along
				pending.Clear();
				GameObject go = new GameObject("prime31ManagerHost");
				UnityEngine.Object.DontDestroyOnLoad(go);
				host = go.AddComponent<ManagerHost>();
			}
			pending.Enqueue(callback);
		}

		void Update()
		{
			// only what was asked before this frame; answers asked by these callbacks come next frame
			int count = pending.Count;
			for (int i = 0; i < count; i++)
				pending.Dequeue()();
		}
	}
}
