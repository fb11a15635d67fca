/*
 * Option with code 2, added third to the list and selected when the DTO's Codigo is 2.
 */
namespace Otus.Infraestrutura.ViewModels.PessoaViewModel.InformacaoAdicionalPessoaFisica.OpcoesDeficiencias
{
    public class Visual : OpcoesDeficiencia
    {
        public override int Codigo { get { return 2; } }

        public override string Descricao { get { return "Deficiência Visual"; } }

    }
}
