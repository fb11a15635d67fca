/*
 * Code 4 type: on selling N or more items, every unit gets X percent off. Prefixo precedes N,
 * Sufixo precedes X, and Adendo, the percent sign, follows X, as in Descricao.
 */
namespace Otus.Modulo.ProdutosServicos.ViewModels.CondicoesEspecial.Tipos
{
    public class PercentualDescontoTodosOsItensAPartirDeterminadaQuantidade : Tipo
    {
        public override int Codigo
        {
            get { return 4; }
        }

        public override string Descricao
        {
            get { return @"Na venda de 'N' ou mais itens, o preço unitário de todos terá 'X' % de desconto"; }
        }

        public override string Prefixo
        {
            get { return @"Na venda de"; }
        }

        public override string Sufixo
        {
            get { return @"ou mais itens, o preço de todos terá"; }
        }

        public override string Adendo
        {
            get { return @"% de desconto"; }
        }
    }
}
