/*
 * Returns the member name in a lambda like () => Count, here "Count"; any other body throws at the
 * cast.
 */
using System;
using System.Linq.Expressions;

public static class MemberNameHelper
{
	public static string GetMemberName<T>(Expression<Func<T>> expression)
	{
		MemberExpression memberExpression = (MemberExpression)expression.Body;
		string name = memberExpression.Member.Name;
		return name;
	}
}
