/*
 * Base for special price condition types: a numeric code, a full description, and the text pieces
 * placed around N and X.
 */
namespace Otus.Modulo.ProdutosServicos.ViewModels.CondicoesEspecial.Tipos
{
    public abstract class Tipo
    {
        public abstract int Codigo { get; }
        public abstract string Descricao { get; }
        public abstract string Prefixo { get; }
        public abstract string Sufixo { get; }
        public abstract string Adendo { get; }
    }
}
