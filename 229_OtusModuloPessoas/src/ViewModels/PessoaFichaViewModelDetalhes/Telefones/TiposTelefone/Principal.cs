/*
 * Fixed type with code 3; legal-entity lists require one while Emitente is selected.
 */
namespace Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Telefones.TiposTelefone
{
    public class Principal : TipoTelefone
    {
        public override string Descricao
        {
            get { return "Principal"; }
        }

        public override int Codigo
        {
            get { return 3; }
        }
    }
}
