/*
 * Assembles state tax rules from one set of joined query rows, where each child mapper extracts
 * its own entity from the same rows. First come the plain lists: Ufs, Cfops, observations, Csosns,
 * Csts and merchandise origins. Next the Csosn and Cst taxations are built with those lists as
 * context, and then the state percentages are built from both taxation lists and the Ufs. Last,
 * each distinct TributacaoEstadual Id becomes one object holding its percentages, so the steps
 * must keep this order.
 */
using System.Collections.Generic;
using System.Linq;
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.Framework.Helpers;
using TalriBex.ServiceG5.Mappers.Base.Ufs;
using TalriBex.ServiceG5.Mappers.Base.TributacoesEstaduais;
using TalriBex.ServiceG5.Objects.Cfops;
using TalriBex.ServiceG5.Objects.Tributacoes.Estaduais;
using TalriBex.ServiceG5.Objects.Ufs;

namespace TalriBex.ServiceG5.Mappers
{
    public class MapperProjectionTributacaoEstadual : MapperProjection<TributacaoEstadual>
    {
        /// <summary>
        /// The child mappers are created once in the constructor and reused on every Map call.
        /// </summary>
        private readonly MapperProjectionUf _mapperProjectionUf;
        private readonly MapperProjectionObservacao _mapperProjectionObservacao;
        private readonly MapperProjectionCfop _mapperProjectionCfop;
        private readonly MapperProjectionCsosn _mapperProjectionCsosn;
        private readonly MapperProjectionCst _mapperProjectionCst;
        private readonly MapperProjectionOrigemMercadoria _mapperProjectionOrigemMercadoria;
        private readonly MapperProjectionTributacaoCsosn _mapperProjectionTributacaoCsosn;
        private readonly MapperProjectionTributacaoCst _mapperProjectionTributacaoCst;
        private readonly MapperProjectionPercentualEstadual _mapperProjectionPercentualEstadual;

        public MapperProjectionTributacaoEstadual()
        {
            _mapperProjectionUf = new MapperProjectionUf();
            _mapperProjectionObservacao = new MapperProjectionObservacao();
            _mapperProjectionCfop = new MapperProjectionCfop();
            _mapperProjectionCsosn = new MapperProjectionCsosn();
            _mapperProjectionCst = new MapperProjectionCst();
            _mapperProjectionOrigemMercadoria = new MapperProjectionOrigemMercadoria();
            _mapperProjectionTributacaoCsosn = new MapperProjectionTributacaoCsosn();
            _mapperProjectionTributacaoCst = new MapperProjectionTributacaoCst();
            _mapperProjectionPercentualEstadual = new MapperProjectionPercentualEstadual();
        }

        public override IEnumerable<TributacaoEstadual> Map(IEnumerable<object[]> allObjs)
        {
            var objs = new List<TributacaoEstadual>();
            // ToList turns each list into a list once, so the per-item lookups below search
            // finished lists instead of extracting from allObjs again.
            var ufs = _mapperProjectionUf.Get(allObjs).ToList();
            var cfops = _mapperProjectionCfop.Map(allObjs).ToList();
            var observacoes = _mapperProjectionObservacao.Get(allObjs).ToList();
            var csosns = _mapperProjectionCsosn.Get(allObjs).ToList();
            var csts = _mapperProjectionCst.Get(allObjs).ToList();
            var origensMercadorias = _mapperProjectionOrigemMercadoria.Get(allObjs).ToList();
            // Each extracted Csosn taxation is completed from the observations, Cfops, Csosns and
            // origins passed in the object array.
            var tributacoesCsosn = _mapperProjectionTributacaoCsosn.Get(allObjs).Select(tributacaoCsosn =>
                _mapperProjectionTributacaoCsosn.Map(tributacaoCsosn,
                    new object[] {observacoes, cfops, csosns, origensMercadorias})).ToList();
            // The Cst taxations are built the same way, with the Cst list in place of the Csosn
            // list.
            var tributacoesCsts = _mapperProjectionTributacaoCst.Get(allObjs).Select(tributacaoCst =>
                _mapperProjectionTributacaoCst.Map(tributacaoCst,
                    new object[] {observacoes, cfops, csts, origensMercadorias})).ToList();
            // Percentages need both taxation lists and the Ufs, so they must be built after the
            // taxations.
            var percentuaisEstaduais = _mapperProjectionPercentualEstadual.Get(allObjs).Select(percentualEstadual =>
                    _mapperProjectionPercentualEstadual.Map(percentualEstadual,
                        new object[] {tributacoesCsts, tributacoesCsosn, ufs})).ToList();

            // No row is filtered out. Each distinct Id in the first element gives one object,
            // converted from its first row.
            foreach (var tribuEstadual in allObjs.GroupBy(tributacaoEstadual => ((TributacaoEstadual)tributacaoEstadual[0]).Id).Select(x => x.FirstOrDefault()))
            {
                var tributacaoEstadual = tribuEstadual.To<TributacaoEstadual>();
                // A deferred Where matches percentages by EstadualId on each enumeration. When
                // none match, the result is an empty sequence.
                tributacaoEstadual.Percentuais = percentuaisEstaduais.Where(x => x.EstadualId == tributacaoEstadual.Id);
                objs.Add(tributacaoEstadual);
            }

            return objs;
        }
    }
}
