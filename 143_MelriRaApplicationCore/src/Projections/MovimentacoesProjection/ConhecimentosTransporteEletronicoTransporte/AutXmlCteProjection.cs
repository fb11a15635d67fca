/*
 * Extension that maps a ConhecimentoTransporteEletronico's DocumentosAutorizadosObterXml to the
 * AutXML list of the ConhecimentoTransporte classes. The logic matches the other-services variant;
 * only the target AutXML type differs.
 */
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ConhecimentosTransporteEletronico;
using MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.AutorizacaoXml;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.ConhecimentosTransporteEletronicoTransporte
{
    public static class AutXmlCteProjection
    {
        /// <summary>
        /// RTC - Estrutura de Dados - Grupo de Informações dos Autorizados para Acesso do XML
        /// </summary>
        public static List<AutXML> MorfarAutXml(this ConhecimentoTransporteEletronico cte)
        {
            if (!cte.DocumentosAutorizadosObterXml.Any())
            {
                return null;
            }

            // Select keeps the source order, so three documents give a three-item list in that
            // order, each a fresh AutXML filled through ComDocumento.
            return cte.DocumentosAutorizadosObterXml.Select(x => AutXML
                .Criar()
                .ComDocumento(x)).ToList();
        }
    }
}
