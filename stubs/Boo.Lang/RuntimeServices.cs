// Stand-in for the Boo compiler runtime (Boo.Lang.Runtime) that the scripts converted from
// UnityScript call. Only what they call is here.
namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		/// <summary>The converted scripts' '+' on untyped operands: joins the two as text.</summary>
		public static string op_Addition(object left, object right)
		{
			return System.Convert.ToString(left, System.Globalization.CultureInfo.InvariantCulture)
				+ System.Convert.ToString(right, System.Globalization.CultureInfo.InvariantCulture);
		}
	}
}
