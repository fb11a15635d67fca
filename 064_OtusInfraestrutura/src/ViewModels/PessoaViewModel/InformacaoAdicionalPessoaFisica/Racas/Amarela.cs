/*
 * Raca option with code 1, added second to RacasViewComboBoxModel, right after the NaoInformar
 * entry.
 */
namespace Otus.Infraestrutura.ViewModels.PessoaViewModel.InformacaoAdicionalPessoaFisica.Racas
{
    public class Amarela : Raca
    {
        public override int Codigo
        {
            get { return 1; }
        }

        public override string Descricao
        {
            get { return "Amarela"; }
        }
    }
}
