/*
 * Contract for objects that receive a TimerUpdate call taking and returning nothing.
 */
namespace SimpleFramework {
    using UnityEngine;

    public interface ITimerBehaviour {
        void TimerUpdate();
    }
}
