/*
 * Adds index lookup on linked lists and removal of the last element from generic and non-generic
 * lists, each returning null or false for a null or out-of-range list.
 */
using System.Collections.Generic;
using System.Collections;


namespace Extensions
{
	public static class CollectionExtensions
	{
		public static LinkedListNode<T> NodeAt<T> (this LinkedList<T> list, int index)
		{
			if (list == null) {
				return null;
			}
			int size = list.Count;
			if (index < 0 || index >= size) {
				return null;
			}

			// The walk starts from the nearer end. For size 5 and index 2, 2 is not below 5 >> 1 =
			// 2, so it steps back twice from Last.
			LinkedListNode<T> node;
			if (index < (size >> 1)) {
				node = list.First;
				for (int i = 0; i < index; i++) {
					node = node.Next;
				}
			} else {
				node = list.Last;
				for (int i = size - 1; i > index; i--) {
					node = node.Previous;
				}
			}

			return node;
		}

		/// <summary>
		/// Returns false, changing nothing, when the list is null or empty.
		/// </summary>
		public static bool RemoveLast (this IList list)
		{
			if (list == null) {
				return false;
			}
			int count = list.Count;
			if (count <= 0) {
				return false;
			}
			list.RemoveAt (count - 1);
			return true;
		}

		public static bool RemoveLast<T> (this IList<T> list)
		{
			if (list == null) {
				return false;
			}
			int count = list.Count;
			if (count <= 0) {
				return false;
			}
			list.RemoveAt (count - 1);
			return true;
		}
	}
}
