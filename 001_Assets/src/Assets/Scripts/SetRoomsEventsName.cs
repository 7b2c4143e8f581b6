/*
 * Holds one static room name string that any code can read or set.
 */
using UnityEngine;
public static class SetRoomsEventsName {
	public static string RoomName;
}
