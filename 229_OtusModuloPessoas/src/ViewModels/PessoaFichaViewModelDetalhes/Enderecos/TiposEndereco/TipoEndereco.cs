/*
 * Base of address types; availability checks and the combo compare types by Codigo, not instance.
 */
namespace Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Enderecos.TiposEndereco
{
    public abstract class TipoEndereco
    {
        public abstract string Descricao { get; }
        public abstract int Codigo { get; }
    }
}
