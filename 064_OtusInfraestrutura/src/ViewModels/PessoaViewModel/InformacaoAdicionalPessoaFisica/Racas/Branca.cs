/*
 * Raca option with code 2, the third entry added, preselected when the incoming RacaDto carries
 * code 2.
 */
namespace Otus.Infraestrutura.ViewModels.PessoaViewModel.InformacaoAdicionalPessoaFisica.Racas
{
    public class Branca : Raca
    {
        public override int Codigo
        {
            get { return 2; }
        }

        public override string Descricao
        {
            get { return "Branca"; }
        }
    }
}
