// Stand-in for the Unity engine (UnityEngine.MonoBehaviour): base of the scripts; the engine finds their messages (Awake, Start, Update...) by name, and runs their coroutines.
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool m_awoken;
        internal bool m_started;
        internal bool m_onEnabled;

        public static void print(object message) { Debug.Log(message); }

        // Runs the routine up to its first yield now; null (with an error) on an inactive object, as in Unity.
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine(this, routine);
            Engine.Coroutines.Add(c);
            c.Advance();
            return c;
        }

        // Calls the method by name after time seconds (scaled time).
        public void Invoke(string methodName, float time)
        {
            StartCoroutine(InvokeAfter(methodName, time));
        }

        private IEnumerator InvokeAfter(string methodName, float time)
        {
            yield return new WaitForSeconds(time);
            Engine.Send(this, methodName);
        }
    }
}
