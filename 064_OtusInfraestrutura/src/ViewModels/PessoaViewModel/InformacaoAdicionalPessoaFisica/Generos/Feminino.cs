/*
 * Genero option with code 2, the third entry added, selected when GeneroDto.Codigo is 2.
 */
namespace Otus.Infraestrutura.ViewModels.PessoaViewModel.InformacaoAdicionalPessoaFisica.Generos
{
    public class Feminino : Genero
    {
        public override int Codigo
        {
            get { return 2; }
        }

        public override string Descricao
        {
            get { return "Feminino"; }
        }
    }
}
