// Stand-in for Boo.Lang's ICallable (the Boo runtime package is not served): a callable object.
namespace Boo.Lang
{
	public interface ICallable
	{
		object Call(object[] args);
	}
}
