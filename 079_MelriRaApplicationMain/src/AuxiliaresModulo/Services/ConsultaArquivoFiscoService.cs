/*
 * Prepares a generic fiscal-authority query service by loading the company's server configuration
 * and, when conditions allow, initializing the base ConsultaService with the company's digital
 * certificate. Consultar then runs a request through the base class and returns the response as
 * text. The constructor can return without initializing the base, either through an early return
 * or through a swallowed exception.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor;
using MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.Configuracoes;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.EnvioPafEcf;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System;
using MelriRa.Infrastructure.Crosscutting.EnvioPafEcf.EnvioReducaoZ;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using MelriRa.Infrastructure.Crosscutting.DFe.Util.Configuracoes;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{    
    public class ConsultaArquivoFiscoService<TIn, TOut> : ConsultaService<TIn, TOut>, IConsultaArquivoFiscoService<TIn>
           where TIn : EnvioFiscoBase
           where TOut : RespostaConsulta
    {        
        public ConsultaArquivoFiscoService(IUsuarioIdentity usuarioIdentity, IConfiguracaoServidorRepositoryRead configuracaoServidorRepository)
        {            
            var configuracaoServidor = configuracaoServidorRepository.Get(usuarioIdentity.IdEmpresa);
            var envioFisco = new EnderecoWebServicePafEcf();

            // Skips initialization when the file at the endpoint object's Arquivo path is absent,
            // when there is no configuration or thumbprint, or when the Bloco X sending start date
            // is after today.
            if (!File.Exists(envioFisco.Arquivo) || String.IsNullOrEmpty(configuracaoServidor?.NFe.CertificadoDigitalNFeThumbPrint.Valor) || configuracaoServidor.Revenda.DataInicioEnvioArquivosBlocoX.Date > DateTime.Now.Date)
            {
                return;
            }

            // Any failure while loading the certificate is caught and ignored, which leaves the
            // base class uninitialized.
            try
            {
                X509Certificate2 certificado = CertificadoDigitalFacadeFactory.Criar(configuracaoServidor.NFe.CertificadoDigitalNFeThumbPrint.Valor, configuracaoServidor.EmpresaReferencia.ToString())
                    .Obter<CertificadoDigital>().Certificado;
                base.Inicializar(certificado);
            }
            catch (Exception)
            {                
                //ignorado
            }            
        }

        public string Consultar(TIn envio)
        {           
            // The base result is cast to RespostaConsulta before it is converted to text.
            var resposta = (RespostaConsulta)base.ExecutarConsulta(envio);
            return resposta.ToText();
        }
    }
}
