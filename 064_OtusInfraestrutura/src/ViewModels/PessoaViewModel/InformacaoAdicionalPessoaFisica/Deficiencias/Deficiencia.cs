/*
 * Abstract code and description contract for each Deficiencia option in the list.
 */
namespace Otus.Infraestrutura.ViewModels.PessoaViewModel.InformacaoAdicionalPessoaFisica.Deficiencias
{
    public abstract class Deficiencia
    {
        public abstract int Codigo { get; }
        public abstract string Descricao { get; }
    }
}
