using System;
using System.Reactive.Subjects;
using System.Reactive.Linq;
using System.Collections.Concurrent;

namespace MelriRa.Infrastructure.Crosscutting.NetFramework.Event
{
    /// <summary>
    /// Classe do pudlicador de evento
    /// Cria um evento de dominio baseado em subjects
    /// </summary>
    public class EventPublisher : Crosscutting.Event.IEventPublisher
    {
        /// <summary>
        /// Concurrent Dictionary para armazenar o observable.
        /// </summary>
        private readonly ConcurrentDictionary<Type, object> _dicOfSubjectByType = new ConcurrentDictionary<Type, object>();

        /// <summary>
        /// Retorna um evento de tipo TEventType
        /// </summary>
        /// <typeparam name="TEvent">qual evento você necessita</typeparam>
        public IObservable<TEvent> GetEvent<TEvent>()
        {
            return (_dicOfSubjectByType.GetOrAdd(typeof(TEvent), t => new Subject<TEvent>()) as Subject<TEvent>).AsObservable();
        }

        /// <summary>
        /// Publica um evento de tipo TEventType
        /// </summary>
        ///<param name="sampleEvent">Evento que deseja ser publicado</param>
        /// <typeparam name="TEvent">Tipo do evento que deseja ser publicado</typeparam>
        public void Publish<TEvent>(TEvent sampleEvent)
        {
            object subject;
            if (_dicOfSubjectByType.TryGetValue(typeof(TEvent), out subject))
            {
                ((Subject<TEvent>)subject).OnNext(sampleEvent);
            }
        }

        /// <summary>
        /// Retorna um evento de tipo TEventType e a action a ser realizada
        /// </summary>
        /// <typeparam name="TEvent">qual evento você necessita</typeparam>
        public IDisposable GetEvent<TEvent>(Action<TEvent> action)
        {
            return (_dicOfSubjectByType.GetOrAdd(typeof(TEvent), t => new Subject<TEvent>()) as Subject<TEvent>).AsObservable().Subscribe(action);
        }

        /// <summary>
        /// Retorna o Subject para permitir ilimitadas assinaturas
        /// </summary>
        /// <typeparam name="TEvent">qual evento você necessita</typeparam>
        public IObservable<TEvent> GetSubject<TEvent>()
        {
            return (_dicOfSubjectByType.GetOrAdd(typeof(TEvent), t => new Subject<TEvent>()) as Subject<TEvent>);
        }
    }
}
