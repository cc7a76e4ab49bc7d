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

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null) routine.m_done = true;
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine c in Engine.Coroutines)
            {
                if (c.m_owner == this && !c.m_isInvoke) c.m_done = true;
            }
        }

        // Calls the method by name after time seconds (scaled time).
        public void Invoke(string methodName, float time)
        {
            Coroutine c = StartCoroutine(InvokeAfter(methodName, time));
            if (c != null) c.m_isInvoke = true;
        }

        public void CancelInvoke()
        {
            foreach (Coroutine c in Engine.Coroutines)
            {
                if (c.m_owner == this && c.m_isInvoke) c.m_done = true;
            }
        }

        private IEnumerator InvokeAfter(string methodName, float time)
        {
            yield return new WaitForSeconds(time);
            Engine.Send(this, methodName);
        }
    }
}
