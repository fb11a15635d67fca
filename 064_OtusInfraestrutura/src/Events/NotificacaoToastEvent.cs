/*
 * Event for a toast notification that holds a title, a message and an Action callback; all three
 * are fixed at construction.
 */
using System;

namespace Otus.Infraestrutura.Events
{
    public class NotificacaoToastEvent
    {
        public NotificacaoToastEvent(string titulo, string mensagem, Action callback)
        {
            Titulo = titulo;
            Mensagem = mensagem;
            Callback = callback;
        }

        public string Titulo { get; }

        public string Mensagem { get; }

        public Action Callback { get; }
    }
}
