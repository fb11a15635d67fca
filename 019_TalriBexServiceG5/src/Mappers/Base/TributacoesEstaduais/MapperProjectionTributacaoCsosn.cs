/*
 * Produces TributacaoCsosn objects from query rows, one per Id. Map then attaches the Observacao,
 * Cfop, Csosn and OrigemMercadoria objects whose Ids equal the matching foreign-key properties.
 */
using System.Collections.Generic;
using System.Linq;
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.Framework.Helpers;
using TalriBex.ServiceG5.Objects.Cfops;
using TalriBex.ServiceG5.Objects.Tributacoes.Estaduais;

namespace TalriBex.ServiceG5.Mappers.Base.TributacoesEstaduais
{
    public class MapperProjectionTributacaoCsosn : MapperBaseProjection<TributacaoCsosn>
    {
        public override IEnumerable<TributacaoCsosn> Get(IEnumerable<object[]> allObjs)
        {
            // When joins repeat the same Id across rows, only the first instance is kept and the
            // later copies are discarded.
            return allObjs.SelectMany(x => x).OfType<TributacaoCsosn>().GroupBy(x => x.Id).Select(x => x.FirstOrDefault());
        }

        /// <summary>
        /// The four lookups are independent, so their order does not matter. The entity is changed
        /// in place and returned.
        /// </summary>
        public override TributacaoCsosn Map(TributacaoCsosn tributacaoCsosn, params object[] objects)
        {
            tributacaoCsosn.Observacao = objects.To<Observacao>(x => x.Id == tributacaoCsosn.ObservacaoId);
            tributacaoCsosn.Cfop = objects.To<Cfop>(x => x.Id == tributacaoCsosn.CfopId);
            tributacaoCsosn.Csosn = objects.To<Csosn>(x => x.Id == tributacaoCsosn.CsosnId);
            tributacaoCsosn.OrigemMercadoria = objects.To<OrigemMercadoria>(x => x.Id == tributacaoCsosn.OrigemMercadoriaId);

            return tributacaoCsosn;
        }
    }
}
