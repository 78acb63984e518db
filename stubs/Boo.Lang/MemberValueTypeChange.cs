// Replaces UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange of UnityScript's runtime: a changed
// struct to store back in a field or property of its owner.
using Boo.Lang.Runtime;

namespace UnityScript.Lang
{
	public static partial class UnityRuntimeServices
	{
		public class MemberValueTypeChange : ValueTypeChange
		{
			public string Member;

			public MemberValueTypeChange(object target, string member, object value) : base(target, value)
			{
				Member = member;
			}

			public override void Propagate()
			{
				RuntimeServices.SetProperty(Target, Member, Value);
			}
		}
	}
}
