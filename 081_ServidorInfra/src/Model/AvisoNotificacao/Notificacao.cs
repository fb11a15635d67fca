/*
 * Static, shared notice list that every caller appends to through four helpers, one per notice
 * subclass. Because it is an ObservableCollection, each append or clear raises change
 * notifications for whatever is bound to it.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace Servidor.Infra.Model.AvisoNotificacao
{
    public static class Notificacao
    {
        public static void MostrarAviso(string mensagem)
        {
            // Inserting at Count places the notice at the end, keeping messages in arrival order.
            Avisos.Insert(Avisos.Count, new AvisoNormal {Mensagem = mensagem});
        }
        public static void MostrarErro(string mensagem)
        {
            Avisos.Insert(Avisos.Count, new AvisoErro {Mensagem = mensagem});
        }
        public static void MostrarInformacao(string mensagem)
        {
            Avisos.Insert(Avisos.Count, new AvisoInformacao {Mensagem = mensagem});
        }
        public static void MostrarNotificacao(string mensagem)
        {
            Avisos.Insert(Avisos.Count, new AvisoNotificacao {Mensagem = mensagem});
        }
        public static void Limpar()
        {
            Avisos.Clear();
        }
        /// <summary>
        /// Starts empty and has a public setter, so a replacement collection stops notifications
        /// for listeners bound to the previous one.
        /// </summary>
        public static ObservableCollection<AvisoBase> Avisos { get; set; } = Avisos ?? new ObservableCollection<AvisoBase>();
    }
}
