/*
 * Deficiencia option with code 1 and text "Sim", selected when the incoming DTO's Codigo is 1.
 */
namespace Otus.Infraestrutura.ViewModels.PessoaViewModel.InformacaoAdicionalPessoaFisica.Deficiencias
{
    public class Sim : Deficiencia
    {
        public override int Codigo
        {
            get { return 1; }
        }

        public override string Descricao
        {
            get { return "Sim"; }
        }
    }
}
