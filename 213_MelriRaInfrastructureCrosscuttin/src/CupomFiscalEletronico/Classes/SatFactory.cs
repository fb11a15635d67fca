/*
 * Wraps a brand-specific SAT implementation behind ISatFactory. The type argument T is a brand
 * factory that builds the ISat once, in the constructor, from the activation code. Every public
 * method then forwards its request unchanged to that single instance and returns its result. No
 * state besides the wrapped ISat is kept, so calls can come in any order the wrapped
 * implementation accepts.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Interfaces;
namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes
{
    /// <summary>
    /// T needs a parameterless constructor so the class can create the brand factory itself. For
    /// example, SatFactory&lt;Urano&gt;("codigo") builds its ISat through Urano.CriarSat.
    /// </summary>
    public class SatFactory<T> : ISatFactory
    where T : ISatMarcaFactory, new()
    {
        /// <summary>
        /// Created once per factory instance and shared by all forwarding methods. Being readonly,
        /// it is never replaced after construction.
        /// </summary>
        private readonly ISat _sat;

        public SatFactory(string codigoAtivacao)
        {
            // The brand factory instance is discarded right after CriarSat; only the ISat it
            // returns is kept.
            _sat = new T().CriarSat(codigoAtivacao);
        }

        #region Métodos

        public ISatAtivarSatRetorno AtivarSat(ISatAtivar ativarSat)
        {
            return _sat.AtivarSat(ativarSat); 
        }
        
        public ISatCertificadoDigitalIcpBrasilRetorno ComunicarCertificadoIcpBrasil(ISatCertificadoDigitalIcpBrasil certificadoDigitalIcpBrasil)
        {
            return _sat.ComunicarCertificadoIcpBrasil(certificadoDigitalIcpBrasil);
        }
        
        public ISatConsultarSatRetorno ConsultarSat(ISatNumeroSessao numeroSessao)
        {
            return _sat.ConsultarSat(numeroSessao); 
        }
        
        public ISatStatusOperacionalRetorno ConsultarStatusOperacional(ISatStatusOperacional statusOperacional)
        {
            return _sat.ConsultarStatusOperacional(statusOperacional); 
        }
        
        public ISatAssociarAssinaturaRetorno AssociarAssinatura(ISatAssociarAssinatura associarAssinatura)
        {
            return _sat.AssociarAssinatura(associarAssinatura); 
        }
        
        public ISatAtualizarSoftwareSatRetorno AtualizarSoftwareSat(ISatAtualizarSoftwareSat atualizarSoftwareSat)
        {
            return _sat.AtualizarSoftwareSat(atualizarSoftwareSat);
        }
        
        public ISatBloquearSatRetorno BloquearSat(ISatBloquearSat bloquearSat)
        {
            return _sat.BloquearSat(bloquearSat);
        }
        
        public ISatDesbloquearSatRetorno DesbloquearSat(ISatDesbloquearSat desbloquearSat)
        {
            return _sat.DesbloquearSat(desbloquearSat);
        }
        
        public ISatConfigurarInterfaceRedeRetorno ConfigurarInterfaceDeRede(ISatConfigurarInterfaceRede configurarInterfaceRede)
        {
            return _sat.ConfigurarInterfaceDeRede(configurarInterfaceRede);
        }
        
        public ISatTesteFimAFimRetorno TesteFimAFim(ISatTesteFimAFim testeFimAFim)
        { 
            return _sat.TesteFimAFim(testeFimAFim);
        }
        
        /// <summary>
        /// isMfe is passed through untouched, and the wrapped ISat decides what the flag changes in
        /// the sale request.
        /// </summary>
        public ISatEnviarDadosVendaRetorno EnviarDadosVenda(ISatEnviarDadosVenda enviarDadosVenda, bool isMfe) 
        { 
            return _sat.EnviarDadosVenda(enviarDadosVenda ,isMfe);
        }
        
        public ISatCancelarUltimaVendaRetorno CancelarUltimaVenda(ISatCancelarUltimaVenda cancelarUltimaVenda)
        {
            return _sat.CancelarUltimaVenda(cancelarUltimaVenda);
        }
        
        public ISatExtrairLogsRetorno ExtrairLogs(ISatExtrairLogs extrairLogs)
        {
            return _sat.ExtrairLogs(extrairLogs);
        }
        
        /// <summary>
        /// Only forwards the call: the stored _sat, built from the constructor's activation code,
        /// is not rebuilt here.
        /// </summary>
        public ISatTrocarCodigoDeAtivacaoRetorno TrocarCodigoDeAtivacao(ISatTrocarCodigoDeAtivacao trocarCodigoDeAtivacao)
        {
            return _sat.TrocarCodigoDeAtivacao(trocarCodigoDeAtivacao);
        }

        public ISatConsultarNumeroSessaoRetorno ConsultarNumeroSessao(ISatConsultarNumeroSessao consultarNumeroSessao)
        {
            return _sat.ConsultarNumeroSessao(consultarNumeroSessao);
        }

        #endregion
    }
}
