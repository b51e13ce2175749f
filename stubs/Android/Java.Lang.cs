// Stand-in of Mono.Android's Java.Lang namespace: only the members that the app calls, run headless.
using System;

namespace Java.Lang
{
    public class Object : IDisposable
    {
        public void Dispose()
        {
        }
    }
}
