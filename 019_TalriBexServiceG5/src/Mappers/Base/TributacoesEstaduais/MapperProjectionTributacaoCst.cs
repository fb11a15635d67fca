/*
 * Produces TributacaoCst objects from query rows, one per Id. Map attaches the related Observacao,
 * Cfop, Cst and OrigemMercadoria objects, each found by comparing its Id with the matching
 * foreign-key value.
 */
using System.Collections.Generic;
using System.Linq;
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.Framework.Helpers;
using TalriBex.ServiceG5.Objects.Cfops;
using TalriBex.ServiceG5.Objects.Tributacoes.Estaduais;

namespace TalriBex.ServiceG5.Mappers.Base.TributacoesEstaduais
{
    public class MapperProjectionTributacaoCst : MapperBaseProjection<TributacaoCst>
    {

        public override IEnumerable<TributacaoCst> Get(IEnumerable<object[]> allObjs)
        {
            // GroupBy yields groups in the order their Id first appears, and no group is empty, so
            // FirstOrDefault always returns an instance here.
            return allObjs.SelectMany(x => x).OfType<TributacaoCst>().GroupBy(x => x.Id).Select(x => x.FirstOrDefault());
        }

        /// <summary>
        /// Mirrors the Csosn mapper, but links a Cst by CstId instead of a Csosn.
        /// </summary>
        public override TributacaoCst Map(TributacaoCst tributacaoCst, params object[] objects)
        {
            tributacaoCst.Observacao = objects.To<Observacao>(x => x.Id == tributacaoCst.ObservacaoId);
            tributacaoCst.Cfop = objects.To<Cfop>(x => x.Id == tributacaoCst.CfopId);
            tributacaoCst.Cst = objects.To<Cst>(x => x.Id == tributacaoCst.CstId);
            tributacaoCst.OrigemMercadoria = objects.To<OrigemMercadoria>(x => x.Id == tributacaoCst.OrigemMercadoriaId);

            return tributacaoCst;
        }
    }
}
