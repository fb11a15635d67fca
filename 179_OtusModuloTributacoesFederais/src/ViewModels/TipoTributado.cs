/*
 * Abstract base for tax-type choices; Descricao returns the runtime class name, e.g. "Unidade".
 */
namespace Otus.Modulo.TributacoesFederais.ViewModels
{
    using MelriRa.Infrastructure.Crosscutting.Mvvm;

    public abstract class TipoTributado : ViewModelValidationBase
    {
        public virtual string Descricao
        {
            get { return GetType().Name; }
        }
    }
}
