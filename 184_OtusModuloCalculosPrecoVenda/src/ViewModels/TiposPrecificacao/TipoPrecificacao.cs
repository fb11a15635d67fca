/*
 * Base for the pricing types offered in the combo box. Each type supplies a caption, a numeric
 * code and the MarkupDto to edit.
 */
using MelriRa.Application.Main.Dto.Cadastros.AlteracoesPreco;

namespace Otus.Modulo.CalculosPrecoVenda.ViewModels.TiposPrecificacao
{
    public abstract class TipoPrecificacao
    {
        public abstract string Descricao { get; }
        public abstract int Codigo { get; }
        public abstract MarkupDto Dto { get; }
    }
}
