/*
 * Maps a TributacaoFederalConversao to a TributacaoFederalPersistencia that holds the description
 * and the Mongo ids of its IPI and PIS/COFINS taxations; each id becomes ObjectId.Empty when the
 * input holds the matching null object.
 */
using TalriBex.Framework.Errors;
using TalriBex.Framework.Models.Cadastros.TributacoesFederais;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal;
using System;

namespace TalriBex.Framework.Projections.TributacoesFederais
{
    public static class TributacaoFederalProjection
    {
        public static TributacaoFederalPersistencia RetornaObjetoTributacaoFederal(this TributacaoFederalConversao tributacaoFederalConversao)
        {
            // The last two arguments are always true and TimeSpan.Zero. There is no try/catch
            // here, so errors reach the caller unchanged.
            var tributacaoFederal = new TributacaoFederalPersistencia(tributacaoFederalConversao.Descricao, 
                tributacaoFederalConversao.TributacaoIpi.Morfar(), 
                tributacaoFederalConversao.TributacaoPisCofins.Morfar(), true, TimeSpan.Zero);

            return tributacaoFederal;
        }
    }
}
