/// <summary>
/// Hands out the library's hidden strings by number. The strings themselves are not part of this
/// source, so each number stands for itself: what they name (the dns:// prefix, the update-check
/// addresses) matches nothing.
/// </summary>
internal static class f
{
	internal static string ao(int n)
	{
		return n.ToString();
	}
}
