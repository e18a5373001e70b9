/*
 * Lets code post an action, with or without a priority of Normal or Render.
 */
using System;

namespace Common.Infrastructure.ApplicationEnvironment
{
    public enum DispatcherPriority
    {
        Normal,
        Render
    }

    public interface IDispatcher
    {
        void BeginInvoke(Action action);

        void BeginInvoke(Action action, DispatcherPriority priority);
    }
}
