// Stand-in for Unity's UnityEngine.Animator: parameters kept, no state machine run.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        private readonly HashSet<string> _triggers = new HashSet<string>();

        public void SetTrigger(string name)
        {
            _triggers.Add(name);
        }
    }
}
