// A working replacement of the cInput input manager that the game calls: the key names it offers as constants.
public static class Keys
{
	public const string Spacebar = "Space";
}
