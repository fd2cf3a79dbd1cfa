// Stand-in for UnityEngine's Java bridge, the Android activity and its analytics SDK:
// a call prints the method and its arguments on one line, the event that would be reported.
using System;

namespace UnityEngine {
    public class AndroidJavaObject : IDisposable {
        public void Call(string methodName, params object[] args) {
            Console.WriteLine(methodName + "(" + string.Join(", ", args) + ")");
        }

        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject {
        public AndroidJavaClass(string className) { }

        public T GetStatic<T>(string fieldName) where T : AndroidJavaObject, new() {
            return new T();
        }
    }
}
