// Stand-in for Unity's UnityEngine.MonoBehaviour: coroutines and Invoke on top of Behaviour.
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartRoutine(this, routine, null);

        public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);

        /// <summary>Runs the method of that name (private or public) that returns an IEnumerator.</summary>
        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo m = Engine.FindMethod(GetType(), methodName, value);
            if (m == null)
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started: no such method taking " + (value?.GetType().Name ?? "no argument") + ".");
                return null;
            }
            object[] args = m.GetParameters().Length == 0 ? null : new[] { value };
            return Engine.StartRoutine(this, (IEnumerator)m.Invoke(this, args), methodName);
        }

        public void StopCoroutine(IEnumerator routine) => Engine.StopRoutines(this, r => r._root == routine);

        public void Invoke(string methodName, float time) => Engine.AddInvoke(this, methodName, time, 0f);

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.AddInvoke(this, methodName, time, repeatRate);
        }

        public void CancelInvoke(string methodName) => Engine.Invokes.RemoveAll(i => i.Owner == this && i.Method == methodName);
    }
}
