/*
 * Pricing type "Margem bruta" with code 1 and no markup values. Each read of Dto returns a new
 * MarkupDtoNull, so the combo box shows no markup editor for it.
 */
using MelriRa.Application.Main.Dto.Cadastros.AlteracoesPreco;

namespace Otus.Modulo.CalculosPrecoVenda.ViewModels.TiposPrecificacao
{
    public class MargemBruta : TipoPrecificacao
    {
        public override string Descricao
        {
            get { return "Margem bruta"; }
        }

        public override int Codigo
        {
            get { return 1; }
        }

        public override MarkupDto Dto
        {
            get { return new MarkupDtoNull() ; }
        }
    }
}
