/*
 * Raca option with code 5, the last of the six entries added to RacasViewComboBoxModel.
 */
namespace Otus.Infraestrutura.ViewModels.PessoaViewModel.InformacaoAdicionalPessoaFisica.Racas
{
    public class Preta : Raca
    {
        public override int Codigo
        {
            get { return 5; }
        }

        public override string Descricao
        {
            get { return "Preta"; }
        }
    }
}
