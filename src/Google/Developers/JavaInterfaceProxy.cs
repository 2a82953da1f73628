/*
 * Abstract base for C# objects that implement a named Java interface on Android.
 */
using UnityEngine;

namespace Google.Developers
{
    public abstract class JavaInterfaceProxy : AndroidJavaProxy
    {
        public JavaInterfaceProxy(string interfaceName)
            : base(interfaceName)
        {
        }
    }
}
