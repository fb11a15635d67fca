/*
 * Turns flattened multi-object query rows into distinct MovimentacaoDocumentoFiscal instances and
 * links their related objects. Get deduplicates the documents by Id. Map overwrites one document's
 * single references with what To returns for each type, and builds its observation and
 * person-history lists from the objects whose foreign key matches that document's Id.
 */
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.Framework.Helpers;
using TalriBex.ServiceG5.Objects.Movimentacoes;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.ServiceG5.Mappers.Base.Movimentacoes
{
    public class MapperProjectionMovimentacaoDocumentoFiscal : MapperBaseProjection<MovimentacaoDocumentoFiscal>
    {
        public override IEnumerable<MovimentacaoDocumentoFiscal> Get(IEnumerable<object[]> allObjs)
        {
            // OfType drops nulls and other types, and GroupBy keeps first-seen order, so documents
            // 7, 7, 9 spread across rows yield the first 7, then 9; ToList evaluates the query
            // once.
            return allObjs.SelectMany(x => x).OfType<MovimentacaoDocumentoFiscal>().GroupBy(x => x.Id).Select(x => x.FirstOrDefault()).ToList();
        }

        public override MovimentacaoDocumentoFiscal Map(MovimentacaoDocumentoFiscal movimentacaoDocumentoFiscal, params object[] objects)
        {
            movimentacaoDocumentoFiscal.NaturezaOperacao = objects.To<Objects.NaturezasOperacao.NaturezaOperacao>();
            movimentacaoDocumentoFiscal.MovimentacaoIdentificacaoNfe = objects.To<MovimentacaoIdentificacaoNfe>();
            movimentacaoDocumentoFiscal.MovimentacaoExportacao = objects.To<MovimentacaoExportacao>();
            movimentacaoDocumentoFiscal.MovimentacaoDocumentoFiscalEcf = objects.To<MovimentacaoDocumentoFiscalEcf>();
            // Filtering on MovimentacaoDocumentoFiscalId keeps observations that belong to other
            // documents in the same objects out of this document's list.
            movimentacaoDocumentoFiscal.MovimentacoesObservacao = objects.ToAll<MovimentacaoObservacao>(x => x.MovimentacaoDocumentoFiscalId == movimentacaoDocumentoFiscal.Id).ToList();
            movimentacaoDocumentoFiscal.MovimentacoesPessoaHistorico = objects.ToAll<MovimentacaoPessoaHistorico>(x => x.MovimentacaoDocumentoFiscalId == movimentacaoDocumentoFiscal.Id).ToList();
            movimentacaoDocumentoFiscal.Ecf = objects.To<Objects.Ecfs.Ecf>();
            movimentacaoDocumentoFiscal.Sat = objects.To<Objects.Sats.Sat>();
            movimentacaoDocumentoFiscal.Mfe = objects.To<Objects.Mfes.Mfe>();
            return movimentacaoDocumentoFiscal;
        }
    }
}
