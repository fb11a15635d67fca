/*
 * Plain holder of a text and a message type; these auto-properties raise no change notifications.
 */
using DevExpress.Mvvm;

namespace MelriRa.Infrastructure.Crosscutting.Mvvm
{
    public class Informacao : BindableBase
    {
        public string Texto { get; set; }

        public string TipoMensagem { get; set; }

        public Informacao(){}
    }
}
