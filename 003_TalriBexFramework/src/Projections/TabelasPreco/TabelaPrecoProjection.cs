/*
 * Builds a domain TabelaPreco from a TabelaDePrecoConversao. The active flag, description and
 * percentage are copied, the operation type becomes the discount flag through
 * TipoOperacaoProjection, and the items go through ItemTabelaPrecoProjection.MorfarCollection.
 * Failures are logged with the input and rethrown with the table Id appended.
 */
using TalriBex.Framework.Errors;
using TalriBex.Framework.Models.Cadastros.TabelasDePrecos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TabelasPreco;
using MelriRa.Infrastructure.Crosscutting;
using System;

namespace TalriBex.Framework.Projections.TabelasPreco
{
    public static class TabelaPrecoProjection
    {
        public static TabelaPreco RetornaObjetoTabelaPreco(this TabelaDePrecoConversao tabelaDePreco)
        {
            try
            {
                return FluentFactory<TabelaPrecoFactory>.Init()
                .SetarAtivo(tabelaDePreco.Ativo)
                .SetarDescricao(tabelaDePreco.Descricao)
                .SetarPercentual(tabelaDePreco.Percentual)
                .SetarTabelaPrecoDesconto(tabelaDePreco.TipoOperacao.Morfar())
                .SetarItens(tabelaDePreco.Itens.MorfarCollection())
                .Criar();
            }
            catch (Exception ex)
            {
                ErrorInfo.GerarLog(tabelaDePreco);
                // The new exception carries the caught message plus the Id, and uses the caught
                // exception's InnerException as its inner exception.
                throw new Exception($"{ex.Message} - Id Tabelo Preço - {tabelaDePreco.Id}", ex.InnerException);
            }
        }
    }
}
