/*
 * Option with code 3, added fourth to the OpcoesDeficiencia list, between Visual and Multipla.
 */
namespace Otus.Infraestrutura.ViewModels.PessoaViewModel.InformacaoAdicionalPessoaFisica.OpcoesDeficiencias
{
    public class Intelectual : OpcoesDeficiencia
    {
        public override int Codigo { get { return 3; } }

        public override string Descricao { get { return "Deficiência Intelectual"; } }

    }
}
