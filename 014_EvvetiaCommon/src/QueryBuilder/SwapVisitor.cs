/*
 * Replaces each node in an expression tree that is the same instance as from with to, and leaves
 * every other node to the normal ExpressionVisitor walk.
 */
using System.Linq.Expressions;

namespace Evvetia.Common.QueryBuilder
{
    public class SwapVisitor : ExpressionVisitor
    {
        private readonly Expression from;
        private readonly Expression to;

        public SwapVisitor(Expression from, Expression to)
        {
            this.from = from;
            this.to = to;
        }

        public override Expression Visit(Expression node)
        {
            return node == from ? to : base.Visit(node);
        }
    }
}
