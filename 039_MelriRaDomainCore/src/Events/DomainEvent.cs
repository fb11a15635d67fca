/*
 * Dispatches a domain event in two stages. It first calls every handler the shared Container
 * returns for the event. It then calls each callback registered on the current thread whose
 * delegate casts to Action<T>.
 */
using System;
using System.Collections.Generic;

namespace MelriRa.Domain.Core.Events
{
    public static class DomainEvent
    {
        [ThreadStatic] //so that each thread has its own callbacks  
        private static List<Delegate> actions;

        /// <summary>
        /// This is shared by all threads; while it is null, only the thread-local callbacks run.
        /// </summary>
        public static IEventContainer Container;

        //Registers a callback for the given domain event  
        public static void Register<T>(Action<T> callback) where T : IDomainEvent
        {
            if (actions == null)
                actions = new List<Delegate>();

            actions.Add(callback);
        }

        //Raises the given domain event  
        public static void Raise<T>(T domainEvent) where T : IDomainEvent
        {
            if (Container != null)
            {
                foreach (var handler in Container.Handlers(domainEvent))
                {
                    handler.Handle(domainEvent);
                }
            }

            if (actions == null)
                return;

            foreach (Delegate action in actions)
            {
                // A callback registered for an unrelated event type fails this cast and is
                // skipped.
                var e = action as Action<T>;
                if (e != null)
                {
                    e(domainEvent);
                }
            }
        }
    }
}
