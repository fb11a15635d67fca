/*
 * Raca option with code 3, added fourth to RacasViewComboBoxModel, between Branca and Parda.
 */
namespace Otus.Infraestrutura.ViewModels.PessoaViewModel.InformacaoAdicionalPessoaFisica.Racas
{
    public class Indigena: Raca
    {
        public override int Codigo
        {
            get { return 3; }
        }

        public override string Descricao
        {
            get { return "Indígena"; }
        }
    }
}
