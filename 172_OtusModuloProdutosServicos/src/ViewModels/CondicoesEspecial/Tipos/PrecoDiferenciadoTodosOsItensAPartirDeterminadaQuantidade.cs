/*
 * Code 3 type: on selling N or more items, every unit costs X. Prefixo precedes N, Sufixo precedes
 * X, and the empty Adendo adds nothing after X.
 */
namespace Otus.Modulo.ProdutosServicos.ViewModels.CondicoesEspecial.Tipos
{
    public class PrecoDiferenciadoTodosOsItensAPartirDeterminadaQuantidade : Tipo
    {
        public override int Codigo
        {
            get { return 3; }
        }

        public override string Descricao
        {
            get { return @"Na venda de 'N' ou mais itens, o preço unitário de todos será 'X'"; }
        }

        public override string Prefixo
        {
            get { return @"Na venda de"; }
        }

        public override string Sufixo
        {
            get { return @"ou mais itens, o preço de todos será de"; }
        }

        public override string Adendo
        {
            get { return string.Empty; }
        }
    }
}
