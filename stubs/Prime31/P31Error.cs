// Stand-in for Prime31's shared helpers (P31Error, Utils): the error the plugins' failure events
// carry, and the object logger.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
	public class P31Error
	{
		public string message { get; private set; }

		public P31Error(string message)
		{
			this.message = message;
		}

		public override string ToString()
		{
			return "P31Error: " + message;
		}
	}


	public static class Utils
	{
		// Prints an object (dictionaries and lists with their contents) on one line.
		public static void logObject(object obj)
		{
			Debug.Log(describe(obj));
		}

		private static string describe(object obj)
		{
			if (obj == null)
				return "null";
			if (obj is string)
				return (string)obj;

			IDictionary dict = obj as IDictionary;
			if (dict != null)
			{
				List<string> parts = new List<string>();
				foreach (DictionaryEntry entry in dict)
					parts.Add(entry.Key + ": " + describe(entry.Value));
				return "{ " + string.Join(", ", parts.ToArray()) + " }";
			}

			IEnumerable list = obj as IEnumerable;
			if (list != null)
			{
				List<string> parts = new List<string>();
				foreach (object item in list)
					parts.Add(describe(item));
				return "[ " + string.Join(", ", parts.ToArray()) + " ]";
			}

			return obj.ToString();
		}
	}
}
