/*
 * Queries the status of the NF-e web service for the company linked to a user's server
 * configuration. Both public methods build a ConfiguracaoNfe from that configuration and the
 * reference company record. They pass it to ConsultaStatusNfe, which sends a status request and
 * returns the parsed reply. One method returns the reply object itself, the other a readable text
 * summary.
 */
using System;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Services.MovimentacoesSer.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.Status;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Services.Classes;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Services.Eventos;
using MelriRa.Infrastructure.Crosscutting.DFe.Util.Configuracoes;

namespace MelriRa.Domain.Main.Services.MovimentacoesSer
{
    [DoNotVirtualize]
    public class StatusServicoNfeService : IStatusServicoNfeService
    {
        private readonly IConfiguracaoServidorRepositoryRead _configuracaoServidorRepository;
        private readonly IPessoaRepositoryRead _pessoaRepository;

        public StatusServicoNfeService(IConfiguracaoServidorRepositoryRead configuracaoServidorRepositoryRead, IPessoaRepositoryRead pessoaRepositoryRead)
        {
            _configuracaoServidorRepository = configuracaoServidorRepositoryRead;
            _pessoaRepository = pessoaRepositoryRead;
        }

        /// <summary>
        /// Returns three lines of text: the reply's reason, the mean response time, and the
        /// certificate validity message taken from the same configuration used for the request.
        /// </summary>
        public string ConsultarSituacaoServico(IUsuarioIdentity usuarioIdentity)
        {
            var configuracao = CriarConfiguracaoNf(usuarioIdentity);
            var retorno = (RetConsStatServ)ConsultaStatusNfe(configuracao);

            // Picks the singular only when tMed is exactly 1, so tMed 3 gives "3 segundos" and
            // tMed 0 gives "0 segundos".
            var tempoMedio = (retorno.tMed == 1) ? "segundo" : "segundos";
            return string.Format("Status: {0} {1}Tempo Médio: {2} {3}{4}{5}",
                retorno.xMotivo,
                Environment.NewLine,
                retorno.tMed,
                tempoMedio,
                Environment.NewLine,
                configuracao.CertificadoDigital.MensagemValidade);
        }

        public RetConsStatServ ConsultarStatusServico(IUsuarioIdentity usuarioIdentity)
        {
            return (RetConsStatServ) ConsultaStatusNfe(CriarConfiguracaoNf(usuarioIdentity));
        }

        /// <summary>
        /// The parameter is typed object and cast to ConfiguracaoNfe at each use, so any other type
        /// throws InvalidCastException.
        /// </summary>
        private static RetConsStatServ ConsultaStatusNfe(object configuracao)
        {
            var consStatServ = new ConsStatServ();
            consStatServ.cUF = ((ConfiguracaoNfe) configuracao).CodigoUfEmitente;
            consStatServ.tpAmb = (int) ((ConfiguracaoNfe) configuracao).TipoAmbiente;
            // Sends the request first, then reads the return from the same ConsultaStatusService
            // instance that holds the configuration and request.
            var consultaStatus = new ConsultaStatusService((ConfiguracaoNfe) configuracao, consStatServ);
            consultaStatus.EnviarXml();
            return consultaStatus.ObterRetorno();
        }

        private ConfiguracaoNfe CriarConfiguracaoNf(IUsuarioIdentity usuarioIdentity)
        {
            // The server configuration's EmpresaReferencia id selects the company whose address
            // and CPF/CNPJ feed the request.
            var configuracaoServidor = (ConfiguracaoServidor)_configuracaoServidorRepository.Get(usuarioIdentity);
            var empresaReferencia = _pessoaRepository.GetById(configuracaoServidor.EmpresaReferencia);
            // The state code is read through the company's main national address and municipality,
            // and a null link anywhere in that chain throws NullReferenceException. The document
            // type is fixed to NFe, and the certificate is picked by its configured thumbprint.
            return ConfiguracaoNfe.Criar(empresaReferencia.Carteira.EnderecoPrincipalNacional.Municipio.Uf.CodigoIbge,
                empresaReferencia.CpfCnpj,
                (TipoAmbiente)configuracaoServidor.NFe.TipoAmbiente.Valor,
                (TipoEmissao)configuracaoServidor.NFe.TipoEmissaoNFe.Valor,
                TipoDocumento.NFe,
                CertificadoDigital.Criar(configuracaoServidor.NFe.CertificadoDigitalNFeThumbPrint.Valor),
                configuracaoServidor.Geral.ObterProxy());
        }
    }
}
