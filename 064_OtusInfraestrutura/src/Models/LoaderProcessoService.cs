/*
 * Shows and hides a loading indicator by publishing one reused LoaderEvent. SetarEventPublisher
 * must run first, because until then both the publisher and the event are null.
 */
using MelriRa.Infrastructure.Crosscutting.Event;

namespace Otus.Infraestrutura.Models
{
    public static class LoaderProcessoService
    {
        private static IEventPublisher _eventPublisher;
        private static LoaderEvent _loader;

        public static void SetarEventPublisher(IEventPublisher eventPublisher)
        {
            _eventPublisher = eventPublisher;
            _loader = new LoaderEvent();
        }

        public static void MostrarLoader(string mensagem = "Processando...")
        {
            _loader.Mostrar = true;
            _loader.Mensagem = mensagem;
            // The same object is mutated and published each time, so a subscriber that keeps a
            // reference to it sees later changes.
            _eventPublisher.Publish(_loader);
        }

        public static void EsconderLoader()
        {
            _loader.Mostrar = false;
            _loader.Mensagem = string.Empty;
            _eventPublisher.Publish(_loader);
        }
    }
}
