/*
 * Fixed phone type with code 2, edited through FixoViewModel and saved to the fax slot.
 */
namespace Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Telefones.TiposTelefone
{
    public class Fax : TipoTelefone
    {
        public override string Descricao
        {
            get { return "Fax"; }
        }

        public override int Codigo
        {
            get { return 2; }
        }
    }
}
