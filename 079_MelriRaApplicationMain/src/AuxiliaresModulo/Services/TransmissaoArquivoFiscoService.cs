/*
 * Sets up a fiscal file transmission service for the logged user's company and exposes the
 * inherited sign, save and transmit operations through ITransmissaoArquivoFiscoService. The
 * constructor reads the company's server configuration, resolves the issuing company and its
 * certificate, and calls the base Inicializar with them. It returns without initializing when the
 * configured thumbprint or the company is missing.
 */
using System;
using System.Security.Cryptography.X509Certificates;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.Configuracoes;
using MelriRa.Infrastructure.Crosscutting.EnvioPafEcf;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    public class TransmissaoArquivoFiscoService<TIn, TOut, TOutManutencao> : TransmissaoServidorService<TIn, TOut, TOutManutencao>,
        ITransmissaoArquivoFiscoService<TIn>
        where TIn : EnvioFisco<TIn>, new()
        where TOut : Resposta
        where TOutManutencao : RespostaManutencao
    {
        public TransmissaoArquivoFiscoService(IUsuarioIdentity usuarioIdentity,
            IPessoaRepositoryRead pessoaRepository, IConfiguracaoServidorRepositoryRead configuracaoServidorRepository)
        {
            
            var configuracaoServidor = configuracaoServidorRepository.Get(usuarioIdentity.IdEmpresa);

            // The null-conditional also makes a missing configuration count as empty, so both
            // cases skip initialization.
            if (string.IsNullOrEmpty(configuracaoServidor?.NFe.CertificadoDigitalNFeThumbPrint.Valor))
                return;

            var empresa = pessoaRepository.GetById(configuracaoServidor.EmpresaReferencia);

            if (empresa == null)
                return;

            X509Certificate2 certificado = null;
            // If loading the certificate throws, the exception is discarded, certificado stays
            // null and Inicializar still runs with that null.
            try
            {
                certificado = CertificadoDigitalFacadeFactory
               .Criar(configuracaoServidor.NFe.CertificadoDigitalNFeThumbPrint.Valor, configuracaoServidor.EmpresaReferencia.ToString())
              .Obter<Infrastructure.Crosscutting.DFe.Util.Configuracoes.CertificadoDigital>()?.Certificado;
            }
            catch (Exception) {               
            }

            // Passes the IBGE code of the state of the municipality on the company's main national
            // address.
            Inicializar(empresa.Carteira.EnderecoPrincipalNacional.Municipio.Uf.CodigoIbge,certificado);
        }

        /// <summary>
        /// The interface members are implemented explicitly, and each one forwards straight to the
        /// inherited method of the same name.
        /// </summary>
        TIn ITransmissaoArquivoFiscoService<TIn>.Assinar(TIn reducaoZ)
        {
            return Assinar(reducaoZ);
        }

        void ITransmissaoArquivoFiscoService<TIn>.Salvar(TIn reducaoZ)
        {
            Salvar(reducaoZ);
        }

        System.Threading.Tasks.Task<string> ITransmissaoArquivoFiscoService<TIn>.Transmitir()
        {
            return Transmitir();
        }
    }
}
