/*
 * Creates a provider instance from a type name given as a string. Any failure to resolve,
 * instantiate or cast the type is rethrown as one wrapped exception.
 */
using System;

namespace Priralor.Connection
{
	public class ProviderFactory
	{
		/// <summary>
		/// Provider生成
		/// </summary>
		/// <param name="argProviderType">Provider类型</param>
		/// <returns>Provider实例</returns>
		public static IProvider CreateProvider(string argProviderType)
		{
			try
			{
				// When the name cannot be resolved, Type.GetType returns null. Activator then
				// throws, and the catch below handles that too.
				return (IProvider)Activator.CreateInstance(Type.GetType(argProviderType));
			}
			catch (Exception ex)
			{
				string pravider = string.Format("システム構成のデータベースの供給者[{0}]が見つかりません。", argProviderType);
				// The message names the configured provider type, and the original error is kept
				// as the inner exception.
				throw new Exception(pravider, ex);
			}
		}
	}
}
