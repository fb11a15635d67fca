/*
 * Deficiencia option with code 2 and text "Não", the last item added to the list.
 */
namespace Otus.Infraestrutura.ViewModels.PessoaViewModel.InformacaoAdicionalPessoaFisica.Deficiencias
{
    public class Nao : Deficiencia
    {
        public override int Codigo
        {
            get { return 2; }
        }

        public override string Descricao
        {
            get { return "Não"; }
        }
    }
}
