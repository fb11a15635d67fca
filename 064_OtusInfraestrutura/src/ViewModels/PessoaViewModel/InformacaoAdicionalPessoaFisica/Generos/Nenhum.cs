/*
 * Genero option with code 0, the first entry added, matched when GeneroDto.Codigo is 0.
 */
namespace Otus.Infraestrutura.ViewModels.PessoaViewModel.InformacaoAdicionalPessoaFisica.Generos
{
    public class Nenhum : Genero
    {
        public override int Codigo
        {
            get { return 0; }
        }

        public override string Descricao
        {
            get { return "Nenhum"; }
        }
    }
}
