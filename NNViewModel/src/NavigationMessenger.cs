using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace NNViewModel
{
    /// <summary>
    /// Delivers a message to every action registered for its type. An action runs on the thread
    /// that registered it: a message sent from another thread is posted to that thread's context.
    /// </summary>
    public static class NavigationMessenger
    {
        #region Fields

        class Registration
        {
            public object Recipient;
            public Delegate Action;
            public SynchronizationContext Context;
            public int ThreadId;
        }

        static readonly Dictionary<Type, List<Registration>> _registrations = new Dictionary<Type, List<Registration>>();

        #endregion

        #region Method

        public static void Register<T>(object recipient, Action<T> action)
        {
            lock (_registrations)
            {
                if (!_registrations.TryGetValue(typeof(T), out List<Registration> list))
                {
                    _registrations[typeof(T)] = list = new List<Registration>();
                }
                list.Add(new Registration { Recipient = recipient, Action = action, Context = SynchronizationContext.Current, ThreadId = Environment.CurrentManagedThreadId });
            }
        }

        /// <summary>
        /// With a recipient given, only that recipient's actions receive the message.
        /// </summary>
        public static void Send<T>(T message, object recipient = null)
        {
            Registration[] registrations;
            lock (_registrations)
            {
                if (!_registrations.TryGetValue(typeof(T), out List<Registration> list)) return;
                registrations = list.Where(r => recipient == null || ReferenceEquals(r.Recipient, recipient)).ToArray();
            }

            foreach (var registration in registrations)
            {
                var action = (Action<T>)registration.Action;
                if (registration.Context != null && registration.ThreadId != Environment.CurrentManagedThreadId)
                {
                    registration.Context.Post(_ => action(message), null);
                }
                else
                {
                    action(message);
                }
            }
        }

        #endregion
    }
}
