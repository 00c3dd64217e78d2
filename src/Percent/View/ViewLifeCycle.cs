/*
 * changeState passes each status to every onStateChange subscriber, and does nothing when none is
 * subscribed.
 */
using System;

namespace Percent.View
{
    public class ViewLifeCycle
    {
        public enum Status { INIT, LOAD_SUCCESS, LOAD_FAIL, SHOW, HIDE }

        public event Action<Status> onStateChange;

        internal void changeState(Status state)
        {
            if (onStateChange != null) onStateChange(state);
        }
    }
}
