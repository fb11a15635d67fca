/*
 * Genero option with code 1, added second, between Nenhum and Feminino in the list.
 */
namespace Otus.Infraestrutura.ViewModels.PessoaViewModel.InformacaoAdicionalPessoaFisica.Generos
{
    public class Masculino : Genero
    {
        public override int Codigo
        {
            get { return 1; }
        }

        public override string Descricao
        {
            get { return "Masculino"; }
        }
    }
}
