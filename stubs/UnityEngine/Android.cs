// Stand-in for the Unity engine's bridge to Android's Java classes: each call is printed.
namespace UnityEngine {
	public class AndroidJavaObject {
		protected string className;

		public AndroidJavaObject (string className, params object[] args)
		{
			this.className = className;
		}

		public void Call (string method, params object[] args)
		{
			Debug.Log ("java: " + className + "." + method + "(" + string.Join (", ", args) + ")");
		}

		public override string ToString ()
		{
			return className;
		}
	}

	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass (string className) : base (className)
		{
		}

		public void CallStatic (string method, params object[] args)
		{
			Call (method, args);
		}

		public T GetStatic<T> (string field)
		{
			// Unity reads the Java field; this stub returns an object named after it.
			return (T)(object)new AndroidJavaObject (field);
		}
	}
}
