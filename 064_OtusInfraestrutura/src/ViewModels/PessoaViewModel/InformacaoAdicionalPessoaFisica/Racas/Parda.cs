/*
 * Raca option with code 4, added fifth to RacasViewComboBoxModel and selected when RacaDto.Codigo
 * equals 4.
 */
namespace Otus.Infraestrutura.ViewModels.PessoaViewModel.InformacaoAdicionalPessoaFisica.Racas
{
    public class Parda : Raca
    {
        public override int Codigo
        {
            get { return 4; }
        }

        public override string Descricao
        {
            get { return "Parda"; }
        }
    }
}
