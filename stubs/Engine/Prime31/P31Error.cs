// Stand-in for Prime31's error type, which src only names as a parameter type.
namespace Prime31
{
	public class P31Error { }
}
