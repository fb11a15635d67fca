/*
 * Base for alignment options, pairing a numeric code and a display name with a DevExpress
 * TextAlignment.
 */
using DevExpress.XtraPrinting;

namespace Otus.Modulo.Etiquetas.ViewModels.Tipos.Alinhamentos
{
    public abstract class AlinhamentoTexto
    {
        public abstract int Codigo { get; }
        public abstract TextAlignment Alinhamento { get; }
        public abstract string Descricao { get; }
    }
}
