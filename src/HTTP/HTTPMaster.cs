/*
 * Declares a delegate type for callbacks that take no arguments and return nothing.
 */
namespace HTTP
{
	public delegate void ContentsChangedDelegate();
}
