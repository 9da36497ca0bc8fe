/*
 * A tree node that holds a value, a parent link and its children. New children go to the front, so
 * the latest one added comes first in lookup and in traversal.
 */
using System.Collections.Generic;

namespace Trees
{
    internal class NTree<T>
    {
        private T data;
        private LinkedList<NTree<T>> children;
        private NTree<T> parent = null;

        public NTree(T data)
        {
            this.data = data;
            children = new LinkedList<NTree<T>>();
        }
        public NTree(T data, NTree<T> parent)
        {
            this.data = data;
            this.parent = parent;
            children = new LinkedList<NTree<T>>();
        }
        public void AddChild(T data)
        {
            // The new child gets this node as its parent, and adding to the front makes it the
            // first child.
            children.AddFirst(new NTree<T>(data,this));
        }
        public NTree<T> Parent()
        {
            return parent;
        }
        public NTree<T> Current()
        {
            // Returns the most recently added child, and throws NullReferenceException when the
            // node has no children.
            return children.First.Value;
        }
        public T CurrentData()
        {
            return data;
        }
        /// <summary>
        /// The index is 1-based, counting from the newest child, so GetChild(1) returns it. An
        /// index of 0, or one beyond the child count, returns null.
        /// </summary>
        public NTree<T> GetChild(int i)
        {
            foreach (NTree<T> node in children)
                if (--i == 0)
                    return node;
            return null;
        }
        /// <summary>
        /// Visits the given node's value before its children, recursing newest child first; the
        /// node this is called on plays no part.
        /// </summary>
        public void Traverse(NTree<T> node, TreeVisitor<T> visitor)
        {
            visitor(node.data);
            foreach (NTree<T> kid in node.children)
                Traverse(kid, visitor);
        }
    }
}
