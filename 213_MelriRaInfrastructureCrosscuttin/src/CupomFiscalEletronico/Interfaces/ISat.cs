/*
 * Defines the operations of a SAT device, where each call takes a request interface and returns a
 * matching result interface. The calls cover activation, certificate, session and status queries,
 * signature association, software update, locking, network setup, tests, sales, cancellation, logs
 * and activation code change. ComCodigoAtivacao and ComSatDeclaracoes return ISat, so
 * configuration can be chained before operations are invoked.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Types;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Interfaces
{
    public interface ISat
    {
        ISat ComCodigoAtivacao(string codigoAtivacao);

        ISat ComSatDeclaracoes(ISatDeclaracoes satDeclaracoes);

        /// <summary>
        /// SatDeclaracoes is read as ISatDadosTeste, while ComSatDeclaracoes takes an
        /// ISatDeclaracoes.
        /// </summary>
        ISatDadosTeste SatDeclaracoes { get; }

        VersaoLayoutXml VersaoLayoutXml { get; }

        ISatAtivarSatRetorno AtivarSat(ISatAtivar ativarSat);

        ISatCertificadoDigitalIcpBrasilRetorno ComunicarCertificadoIcpBrasil(ISatCertificadoDigitalIcpBrasil certificadoDigitalIcpBrasil);

        ISatConsultarSatRetorno ConsultarSat(ISatNumeroSessao numeroSessao);

        ISatStatusOperacionalRetorno ConsultarStatusOperacional(ISatStatusOperacional statusOperacional);

        ISatAssociarAssinaturaRetorno AssociarAssinatura(ISatAssociarAssinatura associarAssinatura);

        ISatAtualizarSoftwareSatRetorno AtualizarSoftwareSat(ISatAtualizarSoftwareSat atualizarSoftwareSat);

        ISatBloquearSatRetorno BloquearSat(ISatBloquearSat bloquearSat);

        ISatDesbloquearSatRetorno DesbloquearSat(ISatDesbloquearSat desbloquearSat);

        ISatConfigurarInterfaceRedeRetorno ConfigurarInterfaceDeRede(ISatConfigurarInterfaceRede configurarInterfaceRede);

        ISatTesteFimAFimRetorno TesteFimAFim(ISatTesteFimAFim testeFimAFim);

        /// <summary>
        /// EnviarDadosVenda is the only call that takes an extra boolean, isMfe, besides its
        /// request object.
        /// </summary>
        ISatEnviarDadosVendaRetorno EnviarDadosVenda(ISatEnviarDadosVenda enviarDadosVenda, bool isMfe);

        ISatCancelarUltimaVendaRetorno CancelarUltimaVenda(ISatCancelarUltimaVenda cancelarUltimaVenda);

        ISatExtrairLogsRetorno ExtrairLogs(ISatExtrairLogs extrairLogs);

        ISatTrocarCodigoDeAtivacaoRetorno TrocarCodigoDeAtivacao(ISatTrocarCodigoDeAtivacao trocarCodigoDeAtivacao);

        ISatConsultarNumeroSessaoRetorno ConsultarNumeroSessao(ISatConsultarNumeroSessao consultarNumeroSessao);
    }
}
