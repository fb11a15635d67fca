/*
 * Code 1 type: on selling N items, only the last unit costs X. CondicaoEspecialViewModel gives
 * this type the n0 mask, with no decimals. Adendo is empty.
 */
namespace Otus.Modulo.ProdutosServicos.ViewModels.CondicoesEspecial.Tipos
{
    public class PrecoDiferenciadoUltimoItem : Tipo
    {
        public override int Codigo
        {
            get { return 1; }
        }

        public override string Descricao
        {
            get { return @"Na venda de 'N' itens, o preço unitário do último será 'X'"; }
        }

        public override string Prefixo
        {
            get { return @"Na venda de"; }
        }

        public override string Sufixo
        {
            get { return @"itens, o preço do último será de"; }
        }

        public override string Adendo
        {
            get { return string.Empty; }
        }
    }
}
