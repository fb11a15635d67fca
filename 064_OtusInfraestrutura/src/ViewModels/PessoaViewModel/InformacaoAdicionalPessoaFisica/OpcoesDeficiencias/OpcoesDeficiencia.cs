/*
 * Abstract code and description pair implemented by each option in the OpcoesDeficiencia list.
 */
namespace Otus.Infraestrutura.ViewModels.PessoaViewModel.InformacaoAdicionalPessoaFisica.OpcoesDeficiencias
{
    public abstract class OpcoesDeficiencia
    {
        public abstract int Codigo { get; }
        public abstract string Descricao { get; }
    }
}
