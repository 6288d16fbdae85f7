/*
 * Binds every serialized type to this assembly, whatever assembly name the data records.
 */
using System;
using System.Reflection;
using System.Runtime.Serialization;

internal sealed class TypeNameBinder : SerializationBinder
{
	public TypeNameBinder()
	{
	}

	public override Type BindToType(string assemblyName, string typeName)
	{
		assemblyName = Assembly.GetExecutingAssembly().FullName;
		Type result = Type.GetType(string.Format("{0}, {1}", typeName, assemblyName));
		if (result == null)
		{
			// The fallback replaces that name inside typeName and searches without an assembly
			// name; a type still not found stays null.
			result = Type.GetType(typeName.Replace("NoMoreAdsEngine", "PrivoVex"));
		}
		return result;
	}
}
