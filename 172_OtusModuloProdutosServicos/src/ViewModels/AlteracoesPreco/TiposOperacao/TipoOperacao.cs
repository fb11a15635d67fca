/*
 * Abstract operation option for the percentage form, giving a numeric code and a display label.
 */
namespace Otus.Modulo.ProdutosServicos.ViewModels.AlteracoesPreco.TiposOperacao
{
    public abstract class TipoOperacao
    {
        public abstract int Codigo { get; }

        public abstract string Descricao { get; }
    }
}
