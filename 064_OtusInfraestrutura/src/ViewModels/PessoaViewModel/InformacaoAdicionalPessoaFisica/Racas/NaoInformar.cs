/*
 * Raca option with code 0, added first to the list; it shares its class name and text with the
 * Deficiencias option.
 */
namespace Otus.Infraestrutura.ViewModels.PessoaViewModel.InformacaoAdicionalPessoaFisica.Racas
{
    public class NaoInformar : Raca
    {
        public override int Codigo
        {
            get { return 0; }
        }

        public override string Descricao
        {
            get { return "Prefiro não informar"; }
        }
    }
}
