// Stand-in for Unity's Android bridge: there is no device. Each call (class, method, arguments)
// is recorded in AndroidJavaObject.calls and printed; it answers default values, or an
// AndroidJavaObject where one is asked for, and runs runOnUiThread's runnable at once.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public delegate void AndroidJavaRunnable();

    public class AndroidJavaProxy
    {
        public string javaInterface;

        public AndroidJavaProxy(string _javaInterface)
        {
            javaInterface = _javaInterface;
        }
    }

    public class AndroidJavaObject
    {
        public static List<object[]> calls = new List<object[]>();

        string className;

        public AndroidJavaObject(string _className, params object[] _args)
        {
            className = _className;
            Record("<init>", _args);
        }

        AndroidJavaObject(string _className, string _member)
        {
            className = _className + "." + _member;
        }

        void Record(string _method, object[] _args)
        {
            calls.Add(new object[] { className, _method }.Concat(_args).ToArray());
            Console.WriteLine("Android : " + className + "." + _method + "(" + string.Join(", ", _args) + ")");
        }

        T Answer<T>(string _member)
        {
            return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(className, _member) : default(T);
        }

        public void Call(string _methodName, params object[] _args)
        {
            Record(_methodName, _args);
            if (_methodName == "runOnUiThread")
            {
                ((AndroidJavaRunnable)_args[0])();
            }
        }

        public T Call<T>(string _methodName, params object[] _args)
        {
            Record(_methodName, _args);
            return Answer<T>(_methodName);
        }

        public void CallStatic(string _methodName, params object[] _args)
        {
            Record(_methodName, _args);
        }

        public T CallStatic<T>(string _methodName, params object[] _args)
        {
            Record(_methodName, _args);
            return Answer<T>(_methodName);
        }

        public T GetStatic<T>(string _fieldName)
        {
            Record(_fieldName, new object[0]);
            return Answer<T>(_fieldName);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        /// <summary>
        /// This records an &lt;init&gt; call as if an object were made, whereas Unity's
        /// AndroidJavaClass only looks the class up and creates no instance.
        /// </summary>
        public AndroidJavaClass(string _className) : base(_className)
        {
        }
    }
}
