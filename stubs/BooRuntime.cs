// Stand-in for the UnityScript/Boo runtime (Boo.Lang.Runtime, UnityScript.Lang): no package serves it,
// so the few calls that the game's converted scripts make are done here by reflection.
using System;
using System.Reflection;

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		// A negative index counts from the end, as in UnityScript.
		public static int NormalizeArrayIndex(Array array, int index)
		{
			return index < 0 ? index + array.Length : index;
		}

		public static string op_Addition(int lhs, string rhs)
		{
			return lhs.ToString() + rhs;
		}

		public static void SetProperty(object target, string name, object value)
		{
			Type type = target.GetType();
			PropertyInfo property = type.GetProperty(name);
			if (property != null)
				property.SetValue(target, Coerce(value, property.PropertyType));
			else
			{
				FieldInfo field = type.GetField(name);
				field.SetValue(target, Coerce(value, field.FieldType));
			}
		}

		public static object Coerce(object value, Type toType)
		{
			if (value == null || toType.IsInstanceOfType(value))
				return value;
			return Convert.ChangeType(value, toType);
		}
	}
}

namespace UnityScript.Lang
{
	public static class UnityRuntimeServices
	{
		// Late-bound call: the method of that name whose parameters take the arguments.
		public static object Invoke(object target, string name, object[] args, Type scriptBaseType)
		{
			foreach (MethodInfo method in target.GetType().GetMethods())
			{
				if (method.Name != name || method.IsGenericMethodDefinition)
					continue;
				ParameterInfo[] parameters = method.GetParameters();
				if (parameters.Length != args.Length)
					continue;
				bool fits = true;
				for (int i = 0; i < args.Length; i++)
					if (args[i] != null && !parameters[i].ParameterType.IsInstanceOfType(args[i]))
						fits = false;
				if (fits)
					return method.Invoke(target, args);
			}
			throw new MissingMethodException(target.GetType().Name, name);
		}
	}
}
