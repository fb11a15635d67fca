/*
 * Deduplicates MovimentacaoPessoaHistorico records from query rows by Id, keeping the first seen,
 * and in Map attaches five child history lists to a record. Each list holds only the passed
 * objects whose MovimentacaoPessoaHistoricoId equals that record's Id, so children of other person
 * histories present in the same objects are left out.
 */
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.Framework.Helpers;
using TalriBex.ServiceG5.Objects.Movimentacoes;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.ServiceG5.Mappers.Base.Movimentacoes
{
    public class MapperProjectionMovimentacaoPessoaHistorico : MapperBaseProjection<MovimentacaoPessoaHistorico>
    {
        public override IEnumerable<MovimentacaoPessoaHistorico> Get(IEnumerable<object[]> allObjs)
        {
            return allObjs.SelectMany(x => x).OfType<MovimentacaoPessoaHistorico>().GroupBy(x => x.Id).Select(x => x.FirstOrDefault());
        }

        public override MovimentacaoPessoaHistorico Map(MovimentacaoPessoaHistorico movimentacaoPessoaHistorico, params object[] objects)
        {
            // Example: if histories 3 and 4 are both among the objects, a
            // MovimentacaoDocumentoHistorico carrying MovimentacaoPessoaHistoricoId 4 goes only
            // into history 4's list.
            movimentacaoPessoaHistorico.MovimentacoesDocumentosHistorico = objects.ToAll<MovimentacaoDocumentoHistorico>(x => x.MovimentacaoPessoaHistoricoId == movimentacaoPessoaHistorico.Id).ToList();
            movimentacaoPessoaHistorico.MovimentacoesEnderecosHistorico = objects.ToAll<MovimentacaoEnderecoHistorico>(x => x.MovimentacaoPessoaHistoricoId == movimentacaoPessoaHistorico.Id).ToList();
            movimentacaoPessoaHistorico.MovimentacoesTelefonesHistorico = objects.ToAll<MovimentacaoTelefoneHistorico>(x => x.MovimentacaoPessoaHistoricoId == movimentacaoPessoaHistorico.Id).ToList();
            movimentacaoPessoaHistorico.MovimentacoesEmailsHistorico = objects.ToAll<MovimentacaoEmailHistorico>(x => x.MovimentacaoPessoaHistoricoId == movimentacaoPessoaHistorico.Id).ToList();
            movimentacaoPessoaHistorico.MovimentacoesVeiculosHistorico = objects.ToAll<MovimentacaoVeiculoHistorico>(x => x.MovimentacaoPessoaHistoricoId == movimentacaoPessoaHistorico.Id).ToList();
            return movimentacaoPessoaHistorico;
        }
    }
}
