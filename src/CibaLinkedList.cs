/*
 * A linked list that drops every element matching a predicate in one pass.
 */
using System;
using System.Collections.Generic;

public class CibaLinkedList<T> : LinkedList<T>
{
    public void RemoveAll(Predicate<T> match)
    {
        LinkedListNode<T> node = First;
        while (node != null)
        {
            // Next is read before removal, because a removed node no longer links onward.
            LinkedListNode<T> next = node.Next;
            if (match(node.Value))
            {
                Remove(node);
            }
            node = next;
        }
    }
}
