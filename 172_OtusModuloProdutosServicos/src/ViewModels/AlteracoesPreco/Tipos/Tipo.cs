/*
 * Abstract calculation-type option that supplies a numeric code and a display label.
 */
namespace Otus.Modulo.ProdutosServicos.ViewModels.AlteracoesPreco.Tipos
{
    public abstract class Tipo
    {
        public abstract int Codigo { get; }
        public abstract string Descricao { get; }
    }
}
