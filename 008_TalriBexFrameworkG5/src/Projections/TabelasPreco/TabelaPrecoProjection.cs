/*
 * Projects price tables and their items into TabelaDePrecoConversao objects. The header fields of
 * each table are set first, and then one item is added per TabelaPrecoItens entry, carrying its
 * company product Id and its price. Failures are logged and rethrown with the table Id.
 */
using TalriBex.Framework.Errors;
using TalriBex.Framework.Models.Cadastros.TabelasDePrecos;
using TalriBex.ServiceG5.Objects.TabelasPreco;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.FrameworkG5.Projections.TabelasPreco
{
    public static class TabelaPrecoProjection
    {
        public static IEnumerable<TabelaDePrecoConversao> ProjectListModelAsConversao(this IEnumerable<TabelaPreco> tabelasPreco)
        {
            // There is no ToList here, so the conversion, and any exception it raises, happens
            // during enumeration.
            return tabelasPreco.Select(ProjectModelAsConversao);
        }

        private static TabelaDePrecoConversao ProjectModelAsConversao(this TabelaPreco tabelaPreco)
        {
            try
            {
                var tabelaDePrecoConversao = new TabelaDePrecoConversao();
                // TipoOperacao is passed as its ToString() text.
                tabelaDePrecoConversao.SetarTabelaPreco(tabelaPreco.Id, tabelaPreco.Ativo, tabelaPreco.Descricao, tabelaPreco.Percentual, tabelaPreco.TipoOperacao.ToString());

                // An empty TabelaPrecoItens produces a table with no items, while a null one
                // throws into the catch.
                foreach (var itemTabelaPreco in tabelaPreco.TabelaPrecoItens)
                {
                    tabelaDePrecoConversao.AdicionarItemTabelaPreco(itemTabelaPreco.ProdutoEServicoEmpresaId, itemTabelaPreco.Preco);
                }

                return tabelaDePrecoConversao;
            }
            catch (Exception ex)
            {
                ErrorInfo.GerarLog(tabelaPreco);
                throw new Exception($"{ex.Message} - Id Tabela de Preço - {tabelaPreco.Id}", ex.InnerException);
            }
        }
    }
}
