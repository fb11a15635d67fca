/*
 * Deficiencia option with code 0, added first and matched when the incoming DTO carries code 0.
 */
namespace Otus.Infraestrutura.ViewModels.PessoaViewModel.InformacaoAdicionalPessoaFisica.Deficiencias
{
    public class NaoInformar : Deficiencia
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
