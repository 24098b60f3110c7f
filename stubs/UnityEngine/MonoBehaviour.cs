// Stand-in for Unity's MonoBehaviour: coroutines and invokes, run by the frame loop in Engine.cs.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
    public class MonoBehaviour : Behaviour {
        private class Routine {
            public IEnumerator Body;
            public float WakeAt;
            public int Frame;
        }

        private class Invocation {
            public string Method;
            public float Next;
            public float Rate;
        }

        private List<Routine> routines = new List<Routine>();
        private List<Invocation> invocations = new List<Invocation>();
        internal bool awoken;
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine) {
            Routine r = new Routine { Body = routine };
            routines.Add(r);
            Step(r);
            return new Coroutine();
        }

        public void StopAllCoroutines() {
            routines.Clear();
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate) {
            invocations.Add(new Invocation { Method = methodName, Next = Time.time + time, Rate = repeatRate });
        }

        public void CancelInvoke() {
            invocations.Clear();
        }

        private void Step(Routine r) {
            if (!r.Body.MoveNext()) {
                routines.Remove(r);
                return;
            }
            r.Frame = Engine.frameCount;
            // Any yield other than WaitForSeconds waits only one frame here, even a nested
            // IEnumerator or Coroutine. Unity waits for a yielded coroutine to finish.
            WaitForSeconds wait = r.Body.Current as WaitForSeconds;
            r.WakeAt = Time.time + (wait == null ? 0f : wait.seconds);
        }

        // Runs the invokes and coroutines that are due; a yield waits at least until the next frame.
        internal void RunDue() {
            foreach (Invocation call in invocations.ToList()) {
                if (invocations.Contains(call) && Time.time >= call.Next && IsRunning) {
                    call.Next += call.Rate;
                    Engine.Call(this, call.Method, null);
                }
            }
            foreach (Routine r in routines.ToList()) {
                // A disabled behaviour's coroutines pause here. Unity keeps running them until the
                // GameObject is deactivated or the behaviour is destroyed.
                if (routines.Contains(r) && r.Frame < Engine.frameCount && Time.time >= r.WakeAt && IsRunning) {
                    Step(r);
                }
            }
        }

        internal void Halt() {
            routines.Clear();
            invocations.Clear();
        }

        internal bool IsRunning {
            get { return enabled && gameObject.Live && !destroyed; }
        }

        internal override Component CloneFor(GameObject copy) {
            MonoBehaviour clone = (MonoBehaviour)base.CloneFor(copy);
            clone.routines = new List<Routine>();
            clone.invocations = new List<Invocation>();
            clone.awoken = clone.started = false;
            return clone;
        }
    }

    public sealed class Coroutine {
    }

    public class WaitForSeconds {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) {
            this.seconds = seconds;
        }
    }
}
