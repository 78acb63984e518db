// Replaces UnityScript.Lang.UnityRuntimeServices.ValueTypeChange of UnityScript's runtime: a changed struct
// that has to be stored back on its owner.
namespace UnityScript.Lang
{
	public static partial class UnityRuntimeServices
	{
		public abstract class ValueTypeChange
		{
			public object Target;

			public object Value;

			protected ValueTypeChange(object target, object value)
			{
				Target = target;
				Value = value;
			}

			public abstract void Propagate();
		}
	}
}
