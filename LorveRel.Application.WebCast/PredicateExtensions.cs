/*
 * Builds query filters step by step: start from True, then chain And calls, each of which returns
 * one lambda whose body joins the conditions with AndAlso.
 */
using System;
using System.Linq.Expressions;

namespace LorveRel.Application.WebCast
{
    /// <summary>
    /// 组合查询条件。And 把右边条件的参数换成左边的参数，得到一个普通的 a &amp;&amp; b 表达式，
    /// LINQ to SQL 可以直接翻译。
    /// </summary>
    public static class PredicateExtensions
    {
        public static Expression<Func<T, bool>> True<T>()
        {
            // A neutral start: true && x behaves like x, so a chain begun here filters only by the
            // conditions added later.
            return f => true;
        }

        public static Expression<Func<T, bool>> And<T>(this Expression<Func<T, bool>> left, Expression<Func<T, bool>> right)
        {
            // Without the rebind, the combined lambda would use a parameter it does not declare,
            // and compiling or translating it would fail.
            Expression rightBody = new ParameterRebinder(right.Parameters[0], left.Parameters[0]).Visit(right.Body);
            return Expression.Lambda<Func<T, bool>>(Expression.AndAlso(left.Body, rightBody), left.Parameters);
        }

        /// <summary>
        /// 把表达式中的一个参数换成另一个参数
        /// </summary>
        private class ParameterRebinder : ExpressionVisitor
        {
            private ParameterExpression m_From;
            private ParameterExpression m_To;

            public ParameterRebinder(ParameterExpression from, ParameterExpression to)
            {
                m_From = from;
                m_To = to;
            }

            protected override Expression VisitParameter(ParameterExpression node)
            {
                // The comparison is by reference, so only right's exact parameter object is
                // replaced and any other parameter stays as it is.
                return node == m_From ? m_To : node;
            }
        }
    }
}
