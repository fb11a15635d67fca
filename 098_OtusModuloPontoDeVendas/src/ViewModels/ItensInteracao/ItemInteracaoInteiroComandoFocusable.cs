/*
 * Focusable interaction item whose value is an InteracaoComando of string, paired with a
 * DevExpress GlyphKind. GlyphKind can be set in the constructor or later through the fluent
 * ComGlyphKind. Build carries it over together with Descricao and Valor.
 */
using DevExpress.Xpf.Editors;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.PontoDeVendas.ViewModels.ItensInteracao
{
    public class ItemInteracaoInteiroComandoFocusable  : ItemInteracaoBase<ItemInteracaoInteiroComandoFocusable, InteracaoComando<string>>
    {
        public ItemInteracaoInteiroComandoFocusable()
        {
        }

        public ItemInteracaoInteiroComandoFocusable(string descricao, InteracaoComando<string> valor, GlyphKind glyphKind)
            : base(descricao, valor)
        {
            GlyphKind = glyphKind;
        }

        /// <summary>
        /// Clearing hands the command value a factory that yields an empty string as its new text.
        /// </summary>
        public override void Limpar() => Valor.Limpar(() => string.Empty);

        public GlyphKind GlyphKind { get; protected set; }

        /// <summary>
        /// Fluent setter: returns this same item, so calls can be chained.
        /// </summary>
        public ItemInteracaoInteiroComandoFocusable ComGlyphKind(GlyphKind glyphKind)
        {
            GlyphKind = glyphKind;
            return this;
        }

        /// <summary>
        /// Creates a new item with the same description, command value and glyph.
        /// </summary>
        public override ItemInteracaoInteiroComandoFocusable Build()
        {
            return new ItemInteracaoInteiroComandoFocusable(Descricao, Valor, GlyphKind);
        }
    }
}
