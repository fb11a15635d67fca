/*
 * Correction letter events for an electronic invoice (NF-e) are transmitted here, and the tax
 * service's answer is recorded on the CartaCorrecao passed in. Transmitir first builds a
 * ConfiguracaoNfe from the server configuration and the company it references. It then draws a lot
 * number for the user's company and asks the status service for a timestamp. With these it
 * assembles an EnvEvento and sends it through EnvioEventoService. The status code, reason,
 * protocol and registration time from the reply go to cartaCorrecao.Efetivar, and the same
 * instance is returned. The injected repositories and services are stored once in the constructor
 * and are only read afterwards.
 */
using System.Runtime.CompilerServices;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.CartasCorrecao;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.SequenciaisMovimentacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Services.MovimentacoesSer.Interfaces;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.Eventos;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Enums;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Services.Classes;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Services.Eventos;
using MelriRa.Infrastructure.Crosscutting.DFe.Util.Configuracoes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Services.MovimentacoesSer
{
    [DoNotVirtualize]
    public class CartaCorrecaoService : ICartaCorrecaoService
    {
        private readonly IConfiguracaoServidorRepositoryRead _configuracaoServidorRepositoryRead;
        private readonly ISequenciaMovimentacaoRepositoryWrite _sequenciaMovimentacaoRepositoryWrite;
        private readonly IStatusServicoNfeService _statusServicoNfeService;
        private readonly IPessoaRepositoryRead _pessoaRepositoryRead;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CartaCorrecaoService(IConfiguracaoServidorRepositoryRead configuracaoServidorRepositoryRead,
            ISequenciaMovimentacaoRepositoryWrite sequenciaMovimentacaoRepositoryWrite, IStatusServicoNfeService statusServicoNfeService, IPessoaRepositoryRead pessoaRepositoryRead)
        {
            _configuracaoServidorRepositoryRead = configuracaoServidorRepositoryRead;
            _sequenciaMovimentacaoRepositoryWrite = sequenciaMovimentacaoRepositoryWrite;
            _statusServicoNfeService = statusServicoNfeService;
            _pessoaRepositoryRead = pessoaRepositoryRead;
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public CartaCorrecao Transmitir(IUsuarioIdentity usuarioIdentity, CartaCorrecao cartaCorrecao)
        {
            var configNfe = ObterConfiguracoes(usuarioIdentity);

            // The lot sequence is keyed by the company id taken from the identity. ObjectId.Parse
            // throws if IdEmpresa is not a valid ObjectId string.
            var lote = _sequenciaMovimentacaoRepositoryWrite.Proximo<SequenciaLoteCCe>(ObjectId.Parse(usuarioIdentity.IdEmpresa));

            // The event timestamp is dhRecbto from a live status query, not the local clock, so
            // every transmission makes a status round trip before sending.
            var envioCce = EnvEvento.Criar(lote.ToString(),
                cartaCorrecao.CodigoIbgeUfEmitente,
                configNfe.TipoAmbiente,
                HelperString.RemoveCaracteresAlfanumerico(configNfe.CpfCnpjEmitente),
                cartaCorrecao.ChaveAcessoNFe,
                _statusServicoNfeService.ConsultarStatusServico(usuarioIdentity).dhRecbto,
                EventoNFe.LetraCorrecao, cartaCorrecao.Sequencia, cartaCorrecao.MensagemCorrecao);


            var enviar = new EnvioEventoService(configNfe, envioCce);
            // EnviarXml must run before ObterRetorno, because the reply is read from the same
            // EnvioEventoService instance.
            enviar.EnviarXml();

            var retorno = enviar.ObterRetorno();

            // Only the single retEvento in the reply is read. This method does not branch on
            // cStat, so acceptance or rejection is left to Efetivar.
            var cStatus = retorno.retEvento.infEvento.cStat;

            cartaCorrecao.Efetivar(usuarioIdentity.NomeUsuario, cStatus, retorno.retEvento.infEvento.xMotivo, retorno.retEvento.infEvento.nProt,retorno.retEvento.infEvento.dhRegEvento);

            return cartaCorrecao;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private ConfiguracaoNfe ObterConfiguracoes(IUsuarioIdentity usuarioIdentity)
        {
            // The repository result is cast to ConfiguracaoServidor, which throws
            // InvalidCastException if another type is returned.
            var configServidor = (ConfiguracaoServidor)_configuracaoServidorRepositoryRead.Get(usuarioIdentity);

            // The emitter is the company referenced by the server configuration, not the IdEmpresa
            // used for the lot number.
            var pessoaInterna = _pessoaRepositoryRead.GetById(configServidor.EmpresaReferencia);

            // The UF code comes from the company's main national address. The environment and
            // emission type are cast from stored Valor fields, the certificate is located by
            // thumbprint, and the proxy comes from the general settings.
            return ConfiguracaoNfe.Criar(pessoaInterna.Carteira.EnderecoPrincipalNacional.Municipio.Uf.CodigoIbge,
                pessoaInterna.CpfCnpj, (TipoAmbiente)configServidor.NFe.TipoAmbiente.Valor,
                (TipoEmissao)configServidor.NFe.TipoEmissaoNFe.Valor, 0,
                CertificadoDigital.Criar(configServidor.NFe.CertificadoDigitalNFeThumbPrint.Valor),
                configServidor.Geral.ObterProxy());
        }
    }
}
