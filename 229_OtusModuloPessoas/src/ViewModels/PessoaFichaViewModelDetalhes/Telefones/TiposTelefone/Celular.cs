/*
 * Mobile type with code 5; every combo offers it, and saving sends these entries to the mobile
 * list.
 */
namespace Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Telefones.TiposTelefone
{
    public class Celular : Movel
    {
        public override string Descricao
        {
            get { return "Celular"; }
        }

        public override int Codigo
        {
            get { return 5; }
        }
    }
}
