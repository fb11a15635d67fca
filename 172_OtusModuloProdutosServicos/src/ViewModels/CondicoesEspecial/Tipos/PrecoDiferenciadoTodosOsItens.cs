/*
 * Code 2 type: on selling N items, every unit costs X. Prefixo comes before N and Sufixo before X.
 * Adendo is empty, so nothing follows X.
 */
namespace Otus.Modulo.ProdutosServicos.ViewModels.CondicoesEspecial.Tipos
{
    public class PrecoDiferenciadoTodosOsItens : Tipo
    {
        public override int Codigo
        {
            get { return 2; }
        }

        public override string Descricao
        {
            get { return @"Na venda de 'N' itens, o preço unitário de todos será 'X'"; }
        }

        public override string Prefixo
        {
            get { return @"Na venda de"; }
        }

        public override string Sufixo
        {
            get { return @"itens, o preço de todos será de"; }
        }

        public override string Adendo
        {
            get { return string.Empty; }
        }
    }
}
