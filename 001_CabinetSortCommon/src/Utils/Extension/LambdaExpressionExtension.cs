/*
 * Rewrites a predicate written against one type into the same predicate over another type by
 * rebuilding its expression tree node by node. Cast creates a new parameter of the target type and
 * hands the original body to Parser. Parser recurses through unary, binary, call, lambda, member,
 * type-test, parameter and constant nodes. Each use of the original lambda parameter is swapped
 * for the new one, and each member access is looked up again by name on the rebuilt object's type,
 * so the target type needs members with the same names. Any other node kind makes Parser throw.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace TELNERIX.MCS.Common.Utils.Extension
{
    /// <summary>
    ///     <see cref="LambdaExpression" /> 扩展
    /// </summary>
    public static class LambdaExpressionExtension
    {
        /// <summary>
        ///     解析 <see cref="Expression{Func{TInput, TOuput}}" />
        /// </summary>
        /// <param name="parameter"><see cref="Expression{Func{TInput, TOuput}}" /> 参数</param>
        /// <param name="expression"><see cref="Expression{Func{TInput, TOuput}}" /> 解析表达式</param>
        /// <param name="source">被 <paramref name="parameter" /> 替换的原参数(内层 lambda 的参数保持不变)</param>
        /// <returns></returns>
        static Expression Parser(ParameterExpression parameter, Expression expression, ParameterExpression source)
        {
            // A missing child, such as a static call's Object or a binary node without Conversion,
            // comes back as null, so callers can pass it straight to the factory methods.
            if (expression == null)
                return null;

            switch (expression.NodeType)
            {
                case ExpressionType.ArrayLength:
                case ExpressionType.Convert:
                case ExpressionType.ConvertChecked:
                case ExpressionType.Negate:
                case ExpressionType.NegateChecked:
                case ExpressionType.Not:
                case ExpressionType.Quote:
                case ExpressionType.TypeAs:
                    var unaryExpression = expression as UnaryExpression;
                    // The operand is rebuilt first, and the original Type and Method are reused,
                    // so for Convert the target type stays the one from the source tree.
                    var operand = Parser(parameter, unaryExpression.Operand, source);
                    return Expression.MakeUnary(
                        expression.NodeType,
                        operand,
                        unaryExpression.Type,
                        unaryExpression.Method);
                case ExpressionType.Add:
                case ExpressionType.AddChecked:
                case ExpressionType.And:
                case ExpressionType.AndAlso:
                case ExpressionType.ArrayIndex:
                case ExpressionType.Coalesce:
                case ExpressionType.Divide:
                case ExpressionType.Equal:
                case ExpressionType.ExclusiveOr:
                case ExpressionType.GreaterThan:
                case ExpressionType.GreaterThanOrEqual:
                case ExpressionType.LeftShift:
                case ExpressionType.LessThan:
                case ExpressionType.LessThanOrEqual:
                case ExpressionType.Modulo:
                case ExpressionType.Multiply:
                case ExpressionType.MultiplyChecked:
                case ExpressionType.NotEqual:
                case ExpressionType.Or:
                case ExpressionType.OrElse:
                case ExpressionType.RightShift:
                case ExpressionType.Subtract:
                case ExpressionType.SubtractChecked:
                    var binaryExpression = expression as BinaryExpression;
                    var left = Parser(parameter, binaryExpression.Left, source);
                    var right = Parser(parameter, binaryExpression.Right, source);
                    var conversion = Parser(parameter, binaryExpression.Conversion, source);
                    if (binaryExpression.NodeType == ExpressionType.Coalesce && binaryExpression.Conversion != null)
                    {
                        // A conversion lambda has to go through Expression.Coalesce, because
                        // MakeBinary as called below takes no conversion argument.
                        return Expression.Coalesce(left, right, conversion as LambdaExpression);
                    }
                    // IsLiftedToNull and Method are carried over so that nullable comparisons and
                    // operator overloads behave as they did in the source tree.
                    return Expression.MakeBinary(
                        expression.NodeType,
                        left,
                        right,
                        binaryExpression.IsLiftedToNull,
                        binaryExpression.Method);
                case ExpressionType.Call:
                    var methodCallExpression = expression as MethodCallExpression;
                    var arguments = new List<Expression>();
                    foreach (var argument in methodCallExpression.Arguments)
                    {
                        arguments.Add(Parser(parameter, argument, source));
                    }
                    // A static call has a null Object, which comes back as null, so
                    // Expression.Call builds a static call. The MethodInfo is reused, so for an
                    // instance call the rebuilt object must fit the method's declaring type.
                    var obj = Parser(parameter, methodCallExpression.Object, source);
                    methodCallExpression = Expression.Call(obj, methodCallExpression.Method, arguments); // 这样修改的目的主要是加入 where in 情况，因为有可能直接取值。主要是为了屏蔽效果
                    return methodCallExpression;
                case ExpressionType.Lambda:
                    var lambdaExpression = expression as LambdaExpression;
                    // Only the body is rewritten; the inner lambda keeps its own parameters, which
                    // the Parameter case leaves alone because they are not source.
                    return Expression.Lambda(lambdaExpression.Type, Parser(parameter, lambdaExpression.Body, source), lambdaExpression.Parameters);
                case ExpressionType.MemberAccess:
                    var memberExpression = expression as MemberExpression;
                    if (memberExpression.Expression == null)
                    {
                        memberExpression = Expression.MakeMemberAccess(null, memberExpression.Member);
                    }
                    else
                    {
                        var expressionArg = Parser(parameter, memberExpression.Expression, source);
                        // The member is found by name on the rebuilt object's type. For example, x
                        // => x.Id > 0 becomes p => p.Id > 0, where Id is read from TToProperty. If
                        // no public member has that name, member is null and MakeMemberAccess
                        // throws. Captured variables arrive as fields on a constant, so they
                        // resolve to the same field.
                        var member = expressionArg.Type.GetMember(memberExpression.Member.Name).FirstOrDefault();
                        memberExpression = Expression.MakeMemberAccess(expressionArg, member);
                    }
                    return memberExpression;
                case ExpressionType.Parameter:
                    // This is a reference comparison, so only the outer lambda's own parameter
                    // object is replaced.
                    return expression == source ? parameter : expression;
                case ExpressionType.Constant:
                    return expression;
                case ExpressionType.TypeIs:
                    var typeBinaryExpression = expression as TypeBinaryExpression;
                    var valueExpression = Parser(parameter, typeBinaryExpression.Expression, source);
                    return Expression.TypeIs(valueExpression, typeBinaryExpression.TypeOperand);
                default:
                    // Node kinds not listed, such as conditional, new or invocation expressions,
                    // stop the whole conversion.
                    throw new Exception(string.Format("Unhandled expression type: '{0}'", expression.NodeType));
            }
        }

        /// <summary>
        ///     Expression类型转换
        /// </summary>
        /// <typeparam name="TInput">类型名称</typeparam>
        /// <typeparam name="TToProperty">类型名称</typeparam>
        /// <param name="expression">需要转换的类型</param>
        /// <returns><see cref="Expression{Func{TToProperty, bool}}" /></returns>
        public static Expression<Func<TToProperty, bool>> Cast<TInput, TToProperty>(
            this Expression<Func<TInput, bool>> expression)
        {
            var parameter = Expression.Parameter(typeof(TToProperty), "p");
            // Only the first parameter is mapped, which is the only one a Func<TInput, bool> has.
            var innerExpression = Parser(parameter, expression.Body, expression.Parameters[0]);
            return Expression.Lambda<Func<TToProperty, bool>>(innerExpression, parameter);
        }
    }
}
