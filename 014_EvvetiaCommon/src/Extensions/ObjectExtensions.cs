/*
 * Small collection helpers: a pass-through enumerable wrapper, a null filter, the texts of tree
 * nodes, and a recursive list of a control and its descendants.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Evvetia.Common.Extensions
{
    /// <summary>
    /// Enumerates the wrapped source directly; both GetEnumerator forms delegate to it.
    /// </summary>
    public class JoinedEnumerable<T> : IEnumerable<T>
    {
        public readonly IEnumerable<T> Source;
        public bool IsOuter;

        public JoinedEnumerable(IEnumerable<T> source)
        {
            Source = source;
        }

        IEnumerator<T> IEnumerable<T>.GetEnumerator()
        {
            return Source.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return Source.GetEnumerator();
        }
    }


    public static class CollectionExtensions
    {
        /// <summary>
        /// A null source throws at once, while the filtering itself is deferred until enumeration.
        /// </summary>
        public static IEnumerable<TSource> SkipNull<TSource>(this IEnumerable<TSource> source) where TSource : class
        {
            if (source == null) throw new ArgumentNullException(nameof(source));

            return SkipNullOperation(source);
        }

        private static IEnumerable<TSource> SkipNullOperation<TSource>(IEnumerable<TSource> source) where TSource : class
        {
            return source.Where(x => x != null);
        }

        /// <summary>
        /// Lazily yields the Text of the collection's direct nodes only; child nodes are not
        /// visited.
        /// </summary>
        public static IEnumerable<string> Select(this TreeNodeCollection source)
        {
            foreach (TreeNode node in source)
                yield return node.Text;
        }

        /// <summary>
        /// Depth-first, descendants before their parent and source last: a form holding a panel
        /// with one button gives button, panel, form.
        /// </summary>
        public static IEnumerable<Control> AllChildControls(this Control source)
        {
            var controls = new List<Control>();
            foreach (Control control in source.Controls)
            {
                controls.AddRange(control.AllChildControls());
            }
            controls.Add(source);

            return controls;
        }
    }
}
