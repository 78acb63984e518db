// Tests of the UnityScript runtime stand-in (stubs/Boo.Lang): late-bound operators, members, Array and slices.
using Boo.Lang.Runtime;
using UnityScript.Lang;
using Xunit;

public class RuntimeTests
{
	class Holder
	{
		public int Count;

		string _name = "a";

		public string Name
		{
			get { return _name; }
			set { _name = value; }
		}
	}

	[Fact]
	public void BinaryOperatorsPromoteNumbersAndConcatenateStrings()
	{
		Assert.Equal(3.5f, RuntimeServices.InvokeBinaryOperator("op_Addition", 2, 1.5f));
		Assert.Equal("x2", RuntimeServices.InvokeBinaryOperator("op_Addition", "x", 2));
		Assert.Equal(3, RuntimeServices.InvokeBinaryOperator("op_Division", 7, 2));
		Assert.Equal(true, RuntimeServices.InvokeBinaryOperator("op_LessThan", 1, 1.5));
	}

	[Fact]
	public void GetPropertyAndSetPropertyReachFieldsAndProperties()
	{
		Holder holder = new Holder();
		RuntimeServices.SetProperty(holder, "Count", 4.0f);
		RuntimeServices.SetProperty(holder, "Name", "b");
		Assert.Equal(4, holder.Count);
		Assert.Equal(4, UnityRuntimeServices.GetProperty(holder, "Count"));
		Assert.Equal("b", UnityRuntimeServices.GetProperty(holder, "Name"));
	}

	[Fact]
	public void ArrayGrowsShrinksAndConvertsToBuiltin()
	{
		Array array = new Array();
		array.Push(1);
		array.Push(2);
		array.Push(3);
		Assert.Equal(3, array.Pop());
		array.length = 4;
		Assert.Null(array[3]);
		array.RemoveAt(3);
		array.RemoveAt(2);
		int[] builtin = (int[])array.ToBuiltin(typeof(int));
		Assert.Equal(new int[] { 1, 2 }, builtin);
	}

	[Fact]
	public void GetSliceCountsNegativeIndicesFromTheEnd()
	{
		int[] values = new int[] { 5, 6, 7 };
		Assert.Equal(7, RuntimeServices.GetSlice(values, "", new object[] { -1 }));
		Assert.Equal('c', RuntimeServices.GetSlice("abc", "", new object[] { -1 }));
	}
}
