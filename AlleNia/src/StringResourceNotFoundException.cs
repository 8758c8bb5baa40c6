/*
 * An exception that carries a fixed message about a missing string resource.
 */
using System;

namespace Quavito.AlleNia
{
	public class StringResourceNotFoundException : Exception
	{
		public StringResourceNotFoundException () : base ( "String Resource Not Found Exception Happend." )
		{
		}
	}
}
