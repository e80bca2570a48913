/*
 * Wraps a parameterless callback as a Unity GUI window function; Adapt returns a delegate bound to
 * a new adapter's Invoke.
 */
using System;
using UnityEngine;

namespace CompilerGenerated
{
    public delegate void StepCallback();

    [Serializable]
    sealed class CallableAdapter
    {
        private readonly StepCallback Callback;

        public CallableAdapter(StepCallback from)
        {
            Callback = from;
        }

        /// <summary>
        /// The int parameter only matches the WindowFunction signature and is ignored.
        /// </summary>
        public void Invoke(int item)
        {
            Callback();
        }

        public static GUI.WindowFunction Adapt(StepCallback from)
        {
            return new GUI.WindowFunction(new CallableAdapter(from).Invoke);
        }
    }
}
