/*
 * Abstract code and description contract for each Raca option in the list.
 */
namespace Otus.Infraestrutura.ViewModels.PessoaViewModel.InformacaoAdicionalPessoaFisica.Racas
{
    public abstract class Raca
    {
        public abstract int Codigo { get; }
        public abstract string Descricao { get; }
    }
}
