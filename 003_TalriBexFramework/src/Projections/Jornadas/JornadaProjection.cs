/*
 * Turns a work-period conversion into a domain Jornada for the selected company, carrying over its
 * opening and closing. The nozzle list passed in is always empty.
 */
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Jornadas;
using TalriBex.Framework.Services.Dados;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Jornadas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Types;
using System;
using System.Linq;

namespace TalriBex.Framework.Projections.Jornadas
{
    public static class JornadaProjection
    {
        public static Jornada RetornaObjetoJornada(this JornadaConversao jornadaConversao)
        {
            try
            {
                // EmpresaSelecionada is read from shared state. If it is null, the resulting
                // exception is logged and rethrown with the Jornada id.
                return new Jornada(InformacaoPadrao.EmpresaSelecionada.Id, jornadaConversao.Abertura,
                    jornadaConversao.Fechamento, Enumerable.Empty<BicoJornada>());
            }
            catch (Exception ex)
            {
                Errors.ErrorInfo.GerarLog(jornadaConversao);
                throw new Exception($"{ex.Message} - Id Jornada - {jornadaConversao.Id}", ex.InnerException);
            }
        }
    }
}
