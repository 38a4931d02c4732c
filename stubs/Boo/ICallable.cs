// Stand-in for Boo.Lang.ICallable (Boo 0.9 runtime library).
namespace Boo.Lang {
	public interface ICallable {
		object Call(object[] args);
	}
}
