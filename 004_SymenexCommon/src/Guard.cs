/*
 * Throws ArgumentNullException, named after the argument, when the value is null.
 */
using System;

namespace Symenex.Common
{
	public static class Guard
	{
		public static void ArgumentNotNull(object argumentValue, string argumentName)
		{
			if (argumentValue == null)
			{
				throw new ArgumentNullException(argumentName);
			}
		}
	}
}
