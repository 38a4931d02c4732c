/*
 * Adapter classes that hold a delegate in Target and expose a static Adapt. Adapt wraps that
 * delegate in a new delegate of another type, bound to the adapter's Invoke. Invoke passes its
 * arguments to Target unchanged, so calling the adapted delegate calls the original one.
 */
using System;
using Boo.Lang.Runtime;
using Boo.Lang;
namespace CompilerGenerated {
	[System.Serializable]
	internal sealed class TouchPlainAdapter  {
		protected ak Target;
		
		public TouchPlainAdapter( ak from ) {
			Target = from;
		}
		
		public void Invoke(global::BaconTouch arg0, global::BaconPlain arg1) {
			Target(arg0, arg1);
		}
		
		static public CompilerGenerated.__n2d3788c475b3cb32c5bb14ad Adapt(ak from) {
			return new CompilerGenerated.__n2d3788c475b3cb32c5bb14ad(new TouchPlainAdapter( from ).Invoke);
		}
	}
}

namespace CompilerGenerated {
	[System.Serializable]
	internal sealed class IntAdapter  {
		protected am Target;
		
		public IntAdapter( am from ) {
			Target = from;
		}
		
		public void Invoke(int value) {
			Target(value);
		}
		
		/// <summary>
		/// IntAdapter and ObjectIntAdapter both return the same delegate type, each built from a
		/// different source delegate type.
		/// </summary>
		static public CompilerGenerated.__n0a916e39d6423b1cd647c7fc Adapt(am from) {
			return new CompilerGenerated.__n0a916e39d6423b1cd647c7fc(new IntAdapter( from ).Invoke);
		}
	}
}

namespace CompilerGenerated {
	[System.Serializable]
	internal sealed class ObjectIntAdapter  {
		protected ao Target;
		
		public ObjectIntAdapter( ao from ) {
			Target = from;
		}
		
		public void Invoke(int value) {
			Target(value);
		}
		
		static public CompilerGenerated.__n0a916e39d6423b1cd647c7fc Adapt(ao from) {
			return new CompilerGenerated.__n0a916e39d6423b1cd647c7fc(new ObjectIntAdapter( from ).Invoke);
		}
	}
}
