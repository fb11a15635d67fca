/*
 * High-level SAT operations: each method takes a typed input and returns the matching typed
 * result, rather than the native pointers of the declaration layer. ConsultarSat takes just the
 * bare session-number contract, matching the pointer-level ConsultarSat, which needs no activation
 * code.
 */
using MelriRa.Infrastructure.Crosscutting.Attribute;
using System;
using System.Xml.Serialization;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Types;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Interfaces;
using static System.Int32;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Interfaces
{
    public interface ISatFactory
    {
        /// <summary>
        /// ISatAtivar, like ISatEnviarDadosVenda and ISatCancelarUltimaVenda, carries no activation
        /// code, although the pointer-level counterparts require one; ISatMarcaFactory.CriarSat
        /// accepts an activation code.
        /// </summary>
        ISatAtivarSatRetorno AtivarSat(ISatAtivar ativarSat);
        ISatCertificadoDigitalIcpBrasilRetorno ComunicarCertificadoIcpBrasil(
            ISatCertificadoDigitalIcpBrasil certificadoDigitalIcpBrasil);
        
        ISatConsultarSatRetorno ConsultarSat(ISatNumeroSessao numeroSessao);
        ISatStatusOperacionalRetorno ConsultarStatusOperacional(ISatStatusOperacional statusOperacional);
        ISatAssociarAssinaturaRetorno AssociarAssinatura(ISatAssociarAssinatura associarAssinatura);
        ISatAtualizarSoftwareSatRetorno AtualizarSoftwareSat(ISatAtualizarSoftwareSat atualizarSoftwareSat);
        ISatBloquearSatRetorno BloquearSat(ISatBloquearSat bloquearSat);
        ISatDesbloquearSatRetorno DesbloquearSat(ISatDesbloquearSat desbloquearSat);
        ISatConfigurarInterfaceRedeRetorno ConfigurarInterfaceDeRede(ISatConfigurarInterfaceRede configurarInterfaceRede);
        ISatTesteFimAFimRetorno TesteFimAFim(ISatTesteFimAFim testeFimAFim);
        /// <summary>
        /// isMfe is the only extra flag here; neither the sale input nor the pointer-level
        /// EnviarDadosVenda carries it.
        /// </summary>
        ISatEnviarDadosVendaRetorno EnviarDadosVenda(ISatEnviarDadosVenda enviarDadosVenda, bool isMfe);
        ISatCancelarUltimaVendaRetorno CancelarUltimaVenda(ISatCancelarUltimaVenda cancelarUltimaVenda);
        ISatExtrairLogsRetorno ExtrairLogs(ISatExtrairLogs extrairLogs);
    }
}
