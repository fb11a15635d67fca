/*
 * Extension that turns a ConhecimentoTransporteEletronico's DocumentosAutorizadosObterXml into the
 * AutXML list of the ConhecimentoTransporteOutrosServicos classes. It creates one AutXML per
 * document, each built with Criar() and then ComDocumento.
 */
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ConhecimentosTransporteEletronico;
using MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporteOutrosServicos.AutorizacaoXml;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.ConhecimentosTransporteEletronicoTransporte
{
    public static class AutXmlCteOsProjection
    {
        /// <summary>
        /// RTC - Estrutura de Dados - Grupo de Informações dos Autorizados para Acesso do XML
        /// </summary>
        public static List<AutXML> MorfarAutXmlCteOs(this ConhecimentoTransporteEletronico cte)
        {
            if (!cte.DocumentosAutorizadosObterXml.Any())
            {
                // With no documents the caller receives null, not an empty list.
                return null;
            }

            return cte.DocumentosAutorizadosObterXml.Select(x => AutXML
                .Criar()
                .ComDocumento(x)).ToList();
        }
    }
}
