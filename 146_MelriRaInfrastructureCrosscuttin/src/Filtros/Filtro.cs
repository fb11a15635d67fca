/*
 * Base for filter descriptors; each subclass fixes a numeric code and a display text.
 */
using DevExpress.Mvvm;

namespace MelriRa.Infrastructure.Crosscutting.Mvvm.Filtros
{
    public abstract class Filtro : BindableBase
    {
        public abstract int Codigo { get; }
        public abstract string Descricao { get; }

        protected Filtro()
        {
        }
    }
}
