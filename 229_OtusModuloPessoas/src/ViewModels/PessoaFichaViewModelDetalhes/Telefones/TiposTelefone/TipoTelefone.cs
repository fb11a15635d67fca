/*
 * Base for phone types: Codigo identifies a type when types are deduplicated, and deriving from
 * Movel selects MovelViewModel.
 */
using DevExpress.Mvvm;

namespace Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Telefones.TiposTelefone
{
    public abstract class TipoTelefone : BindableBase
    {
        public abstract string Descricao { get; }
        public abstract int Codigo { get; }
    }

    public abstract class Movel : TipoTelefone
    {
    }
}
