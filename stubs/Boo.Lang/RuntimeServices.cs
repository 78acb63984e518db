// Replaces Boo.Lang.Runtime.RuntimeServices of UnityScript's runtime: late-bound (duck-typed) member access,
// operators and conversions, done here through reflection.
using System;
using System.Collections;
using System.Numerics;
using System.Reflection;

namespace Boo.Lang.Runtime
{
	/// <summary>
	/// Each call looks its member up again through reflection, unlike Boo's RuntimeServices, which
	/// caches the dispatcher it builds for a given type and member name.
	/// </summary>
	public static class RuntimeServices
	{
		const BindingFlags InstanceFlags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

		const BindingFlags StaticFlags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static;

		public static object Invoke(object target, string name, object[] args)
		{
			Type type = TypeOf(target);
			BindingFlags flags = target is Type ? StaticFlags : InstanceFlags;
			object[] callArgs;
			MethodBase method = FindMethod(type, name, flags, args, out callArgs);
			if (method == null)
			{
				throw new MissingMethodException(type.FullName, name);
			}
			return Call(method, target is Type ? null : target, callArgs);
		}

		public static object GetProperty(object target, string name)
		{
			Type type = TypeOf(target);
			BindingFlags flags = target is Type ? StaticFlags : InstanceFlags;
			object instance = target is Type ? null : target;
			for (Type t = type; t != null; t = t.BaseType)
			{
				PropertyInfo property = t.GetProperty(name, flags | BindingFlags.DeclaredOnly);
				if (property != null && property.GetIndexParameters().Length == 0 && property.CanRead)
				{
					return Call(property.GetGetMethod(true), instance, new object[0]);
				}
				FieldInfo field = t.GetField(name, flags | BindingFlags.DeclaredOnly);
				if (field != null)
				{
					return field.GetValue(instance);
				}
			}
			throw new MissingMemberException(type.FullName, name);
		}

		public static object SetProperty(object target, string name, object value)
		{
			Type type = TypeOf(target);
			BindingFlags flags = target is Type ? StaticFlags : InstanceFlags;
			object instance = target is Type ? null : target;
			for (Type t = type; t != null; t = t.BaseType)
			{
				PropertyInfo property = t.GetProperty(name, flags | BindingFlags.DeclaredOnly);
				if (property != null && property.GetIndexParameters().Length == 0 && property.CanWrite)
				{
					Call(property.GetSetMethod(true), instance, new object[] { Coerce(value, property.PropertyType) });
					return value;
				}
				FieldInfo field = t.GetField(name, flags | BindingFlags.DeclaredOnly);
				if (field != null)
				{
					field.SetValue(instance, Coerce(value, field.FieldType));
					return value;
				}
			}
			throw new MissingMemberException(type.FullName, name);
		}

		// target.name[args] (or target[args] when name is empty); negative indices count from the end.
		public static object GetSlice(object target, string name, object[] args)
		{
			object collection = string.IsNullOrEmpty(name) ? target : GetProperty(target, name);
			if (args.Length == 1 && IsInteger(args[0]))
			{
				string text = collection as string;
				if (text != null)
				{
					return text[Index(args[0], text.Length)];
				}
				IList list = collection as IList;
				if (list != null)
				{
					return list[Index(args[0], list.Count)];
				}
			}
			return Invoke(collection, "get_Item", args);
		}

		// target.name[args[0..n-2]] = args[n-1] (or target[...] when name is empty).
		public static object SetSlice(object target, string name, object[] args)
		{
			object collection = string.IsNullOrEmpty(name) ? target : GetProperty(target, name);
			object value = args[args.Length - 1];
			if (args.Length == 2 && IsInteger(args[0]))
			{
				System.Array array = collection as System.Array;
				if (array != null)
				{
					array.SetValue(Coerce(value, array.GetType().GetElementType()), Index(args[0], array.Length));
					return value;
				}
				IList list = collection as IList;
				if (list != null)
				{
					list[Index(args[0], list.Count)] = value;
					return value;
				}
			}
			Invoke(collection, "set_Item", args);
			return value;
		}

		public static System.Array AddArrays(Type elementType, System.Array lhs, System.Array rhs)
		{
			System.Array result = System.Array.CreateInstance(elementType, lhs.Length + rhs.Length);
			System.Array.Copy(lhs, 0, result, 0, lhs.Length);
			System.Array.Copy(rhs, 0, result, lhs.Length, rhs.Length);
			return result;
		}

		public static string op_Addition(string lhs, string rhs)
		{
			return lhs + rhs;
		}

		public static string op_Addition(string lhs, object rhs)
		{
			return lhs + rhs;
		}

		public static string op_Addition(object lhs, string rhs)
		{
			return lhs + rhs;
		}

		public static bool ToBool(object value)
		{
			if (value == null)
			{
				return false;
			}
			if (value is bool)
			{
				return (bool)value;
			}
			string text = value as string;
			if (text != null)
			{
				return text.Length > 0;
			}
			if (IsNumeric(value.GetType()))
			{
				return Convert.ToDouble(value) != 0.0;
			}
			// A UnityEngine.Object counts as false once destroyed, through its implicit bool operator.
			MethodInfo toBool = FindConversion(value.GetType(), value.GetType(), typeof(bool));
			if (toBool != null)
			{
				return (bool)Call(toBool, null, new object[] { value });
			}
			return true;
		}

		public static int UnboxInt32(object value)
		{
			return value is int ? (int)value : ((IConvertible)value).ToInt32(null);
		}

		public static float UnboxSingle(object value)
		{
			return value is float ? (float)value : ((IConvertible)value).ToSingle(null);
		}

		public static bool UnboxBoolean(object value)
		{
			return value is bool ? (bool)value : ((IConvertible)value).ToBoolean(null);
		}

		public static object Coerce(object value, Type toType)
		{
			if (value == null || toType.IsInstanceOfType(value))
			{
				return value;
			}
			Type fromType = value.GetType();
			if (toType.IsEnum && IsInteger(value))
			{
				return Enum.ToObject(toType, value);
			}
			if (IsNumeric(toType) && (IsNumeric(fromType) || fromType.IsEnum))
			{
				return Convert.ChangeType(value, toType);
			}
			MethodInfo conversion = FindConversion(toType, fromType, toType) ?? FindConversion(fromType, fromType, toType);
			if (conversion != null)
			{
				return Call(conversion, null, new object[] { value });
			}
			throw new InvalidCastException("Cannot convert " + fromType.FullName + " to " + toType.FullName + ".");
		}

		public static bool EqualityOperator(object lhs, object rhs)
		{
			if (lhs != null && rhs != null && IsNumeric(lhs.GetType()) && IsNumeric(rhs.GetType()))
			{
				return Convert.ToDouble(lhs) == Convert.ToDouble(rhs);
			}
			object result;
			if (TryUserOperator("op_Equality", lhs, rhs, out result))
			{
				return (bool)result;
			}
			return object.Equals(lhs, rhs);
		}

		public static object InvokeBinaryOperator(string operatorName, object lhs, object rhs)
		{
			if (operatorName == "op_Addition" && (lhs is string || rhs is string))
			{
				return string.Concat(lhs, rhs);
			}
			if (operatorName == "op_Equality")
			{
				return EqualityOperator(lhs, rhs);
			}
			if (operatorName == "op_Inequality")
			{
				return !EqualityOperator(lhs, rhs);
			}
			// An enum counts by its number, as Boo reads its type code (ShipType > 2).
			if (lhs != null && rhs != null && (IsNumeric(lhs.GetType()) || lhs is Enum) && (IsNumeric(rhs.GetType()) || rhs is Enum))
			{
				return NumericOperator(operatorName, lhs, rhs);
			}
			object result;
			if (TryUserOperator(operatorName, lhs, rhs, out result))
			{
				return result;
			}
			throw new InvalidOperationException(operatorName + " is not defined for " + TypeName(lhs) + " and " + TypeName(rhs) + ".");
		}

		// Arithmetic and comparison on two boxed numbers, promoted to double, float, long or int as C# does.
		static object NumericOperator(string operatorName, object lhs, object rhs)
		{
			Type l = lhs.GetType();
			Type r = rhs.GetType();
			if (l == typeof(double) || r == typeof(double) || l == typeof(decimal) || r == typeof(decimal))
			{
				return Arithmetic(operatorName, Convert.ToDouble(lhs), Convert.ToDouble(rhs));
			}
			if (l == typeof(float) || r == typeof(float))
			{
				return Arithmetic(operatorName, Convert.ToSingle(lhs), Convert.ToSingle(rhs));
			}
			if (l == typeof(long) || r == typeof(long) || l == typeof(ulong) || r == typeof(ulong) || l == typeof(uint) || r == typeof(uint))
			{
				return Arithmetic(operatorName, Convert.ToInt64(lhs), Convert.ToInt64(rhs));
			}
			return Arithmetic(operatorName, Convert.ToInt32(lhs), Convert.ToInt32(rhs));
		}

		// One operator on two numbers of the promoted type.
		static object Arithmetic<T>(string operatorName, T a, T b) where T : INumber<T>
		{
			switch (operatorName)
			{
				case "op_Addition": return a + b;
				case "op_Subtraction": return a - b;
				case "op_Multiply": return a * b;
				case "op_Division": return a / b;
				case "op_Modulus": return a % b;
			}
			return Compare(operatorName, a.CompareTo(b));
		}

		static object Compare(string operatorName, int order)
		{
			switch (operatorName)
			{
				case "op_LessThan": return order < 0;
				case "op_LessThanOrEqual": return order <= 0;
				case "op_GreaterThan": return order > 0;
				case "op_GreaterThanOrEqual": return order >= 0;
			}
			throw new InvalidOperationException(operatorName + " is not defined for numbers.");
		}

		// A user-defined operator (Vector3 * float, Object == Object...) declared on either operand's type.
		static bool TryUserOperator(string operatorName, object lhs, object rhs, out object result)
		{
			object[] args = new object[] { lhs, rhs };
			foreach (object operand in args)
			{
				if (operand == null)
				{
					continue;
				}
				object[] callArgs;
				MethodBase method = FindMethod(operand.GetType(), operatorName, BindingFlags.Public | BindingFlags.Static, args, out callArgs);
				if (method != null)
				{
					result = Call(method, null, callArgs);
					return true;
				}
			}
			result = null;
			return false;
		}

		// An op_Implicit or op_Explicit declared on declaringType that takes fromType and returns toType.
		static MethodInfo FindConversion(Type declaringType, Type fromType, Type toType)
		{
			foreach (MethodInfo method in declaringType.GetMethods(BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy))
			{
				if ((method.Name == "op_Implicit" || method.Name == "op_Explicit") && method.ReturnType == toType)
				{
					ParameterInfo[] parameters = method.GetParameters();
					if (parameters.Length == 1 && parameters[0].ParameterType.IsAssignableFrom(fromType))
					{
						return method;
					}
				}
			}
			return null;
		}

		// The overload of name that best fits the argument types; callArgs gets the arguments converted to it
		// (with a params array packed).
		static MethodBase FindMethod(Type type, string name, BindingFlags flags, object[] args, out object[] callArgs)
		{
			MethodBase best = null;
			int bestScore = -1;
			callArgs = null;
			for (Type t = type; t != null; t = t.BaseType)
			{
				foreach (MethodInfo method in t.GetMethods(flags | BindingFlags.DeclaredOnly))
				{
					if (method.Name != name || method.ContainsGenericParameters)
					{
						continue;
					}
					object[] converted;
					int score = Score(method.GetParameters(), args, out converted);
					if (score > bestScore)
					{
						best = method;
						bestScore = score;
						callArgs = converted;
					}
				}
			}
			return best;
		}

		// How well args fit parameters (higher is better, -1 when they do not); converted gets the arguments to pass.
		static int Score(ParameterInfo[] parameters, object[] args, out object[] converted)
		{
			converted = null;
			int count = parameters.Length;
			bool isParams = count > 0 && parameters[count - 1].IsDefined(typeof(ParamArrayAttribute), false);
			int fixedCount = isParams ? count - 1 : count;
			if (args.Length < fixedCount || (!isParams && args.Length > count))
			{
				return -1;
			}
			// An argument that already is the params array is passed as it is.
			if (isParams && args.Length == count && (args[count - 1] == null || parameters[count - 1].ParameterType.IsInstanceOfType(args[count - 1])))
			{
				isParams = false;
				fixedCount = count;
			}
			object[] result = new object[count];
			int score = 1;
			for (int i = 0; i < fixedCount; i++)
			{
				int fit = Fit(parameters[i].ParameterType, args[i], out result[i]);
				if (fit < 0)
				{
					return -1;
				}
				score += fit;
			}
			if (isParams)
			{
				Type elementType = parameters[count - 1].ParameterType.GetElementType();
				System.Array rest = System.Array.CreateInstance(elementType, args.Length - fixedCount);
				for (int i = fixedCount; i < args.Length; i++)
				{
					object item;
					if (Fit(elementType, args[i], out item) < 0)
					{
						return -1;
					}
					rest.SetValue(item, i - fixedCount);
				}
				result[count - 1] = rest;
			}
			else
			{
				score += 1;
			}
			converted = result;
			return score;
		}

		// 3 for the exact type, 2 for a base type, 1 for a conversion, -1 when the value does not fit.
		static int Fit(Type parameterType, object value, out object converted)
		{
			converted = value;
			if (value == null)
			{
				return parameterType.IsValueType && Nullable.GetUnderlyingType(parameterType) == null ? -1 : 2;
			}
			if (value.GetType() == parameterType)
			{
				return 3;
			}
			if (parameterType.IsInstanceOfType(value))
			{
				return 2;
			}
			try
			{
				converted = Coerce(value, parameterType);
				return 1;
			}
			catch (InvalidCastException)
			{
				return -1;
			}
			catch (OverflowException)
			{
				return -1;
			}
		}

		static object Call(MethodBase method, object target, object[] args)
		{
			try
			{
				return method.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				throw;
			}
		}

		static int Index(object index, int length)
		{
			int i = Convert.ToInt32(index);
			return i < 0 ? i + length : i;
		}

		static Type TypeOf(object target)
		{
			if (target == null)
			{
				throw new NullReferenceException("Object reference not set to an instance of an object.");
			}
			return target as Type ?? target.GetType();
		}

		static string TypeName(object value)
		{
			return value == null ? "null" : value.GetType().FullName;
		}

		static bool IsInteger(object value)
		{
			return value is int || value is long || value is short || value is byte || value is sbyte || value is ushort || value is uint || value is ulong;
		}

		static bool IsNumeric(Type type)
		{
			switch (Type.GetTypeCode(type))
			{
				case TypeCode.Byte:
				case TypeCode.SByte:
				case TypeCode.Int16:
				case TypeCode.UInt16:
				case TypeCode.Int32:
				case TypeCode.UInt32:
				case TypeCode.Int64:
				case TypeCode.UInt64:
				case TypeCode.Single:
				case TypeCode.Double:
				case TypeCode.Decimal:
					return !type.IsEnum;
			}
			return false;
		}
	}
}
