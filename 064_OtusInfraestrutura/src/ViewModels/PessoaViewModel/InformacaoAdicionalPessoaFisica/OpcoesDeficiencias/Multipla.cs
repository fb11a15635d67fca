/*
 * Option with code 4, the last of the five entries added to the OpcoesDeficiencia list.
 */
namespace Otus.Infraestrutura.ViewModels.PessoaViewModel.InformacaoAdicionalPessoaFisica.OpcoesDeficiencias
{
    public class Multipla : OpcoesDeficiencia
    {
        public override int Codigo { get { return 4; } }

        public override string Descricao { get { return "Deficiência Múltipla"; } }

    }
}
