/*
 * Focusable text item whose value is an InteracaoComando of string, paired with a DevExpress
 * GlyphKind. Limpar gives the command an empty-string factory. Build copies the description, the
 * command value and the glyph. ComGlyphKind changes the glyph and returns the same item for
 * chaining.
 */
using DevExpress.Xpf.Editors;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.PontoDeVendas.ViewModels.ItensInteracao
{
    public class ItemInteracaoTextoComandoFocusable : ItemInteracaoBase<ItemInteracaoTextoComandoFocusable, InteracaoComando<string>>
    {
        public ItemInteracaoTextoComandoFocusable()
        {
        }

        public ItemInteracaoTextoComandoFocusable(string descricao, InteracaoComando<string> valor, GlyphKind glyphKind)
            : base(descricao, valor)
        {
            GlyphKind = glyphKind;
        }

        public GlyphKind GlyphKind { get; protected set; }

        public ItemInteracaoTextoComandoFocusable ComGlyphKind(GlyphKind glyphKind)
        {
            GlyphKind = glyphKind;
            return this;
        }

        public override void Limpar() => Valor.Limpar(() => string.Empty);

        public override ItemInteracaoTextoComandoFocusable Build() => new ItemInteracaoTextoComandoFocusable(Descricao, Valor, GlyphKind);

    }
}
