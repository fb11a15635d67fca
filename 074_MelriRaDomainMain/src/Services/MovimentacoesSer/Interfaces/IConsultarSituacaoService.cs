/*
 * Queries the status of an electronic fiscal movement and acts on the answer. It has separate
 * handlers for a duplicate whose access key differs, and for cancelled, denied and authorized
 * returns. Other methods add history, recreate or write XML files and finalize a pre-document.
 * Generic methods receive the fiscal-document service as T. PreencherRepositorios supplies the
 * movement, person and product readers, the movement writer, and the NFC-e and NF-e services the
 * other methods rely on.
 */
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.Retorno;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor;
using MongoDB.Bson;
using MelriRa.Infrastructure.Crosscutting.DFe.Util;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;

namespace MelriRa.Domain.Main.Services.MovimentacoesSer.Interfaces
{
    using Aggregates.MovimentacoesAgg;

    public interface IConsultarSituacaoService
    {
        /// <summary>
        /// A movement already loaded by the caller can be passed as movimentacaoDaBase alongside
        /// its reference.
        /// </summary>
        Movimentacao ConsultarSituacao(string movimentacaoReferencia, IUsuarioIdentity usuarioIdentity, Movimentacao movimentacaoDaBase = null);
        /// <summary>
        /// Receives the query return and gives back an IRetornoConsultaSituacaoFacade, which the
        /// caller uses in place of the original return.
        /// </summary>
        IRetornoConsultaSituacaoFacade TratarDuplicidadeComDiferencaChaveAcesso<T>(T service, IUsuarioIdentity usuarioIdentity, IRetornoConsultaSituacaoFacade retorno, Movimentacao movimentacao);
        Movimentacao TratarCancelamento(IUsuarioIdentity usuarioIdentity, IRetornoConsultaSituacaoFacade retorno, Movimentacao movimentacao);
        Movimentacao TratarDenegada(IUsuarioIdentity usuarioIdentity, IRetornoConsultaSituacaoFacade retorno, Movimentacao movimentacao);
        Movimentacao TratarAutorizada(IUsuarioIdentity usuarioIdentity, IRetornoConsultaSituacaoFacade retorno, Movimentacao movimentacao);
        void AdicionarHistoricoAutorizado(IUsuarioIdentity usuarioIdentity, IRetornoConsultaSituacaoFacade retorno, Movimentacao movimentacao);
        /// <summary>
        /// The recriarXml flag comes in with the movement, so the caller decides whether the XML is
        /// recreated.
        /// </summary>
        void RecriarArquivoXml(IUsuarioIdentity usuarioIdentity, Movimentacao movimentacao, bool recriarXml);
        void CriarXmlMovimentacaoConsultaSituacao<T>(T service, Movimentacao movimentacao, IUsuarioIdentity usuarioIdentity);
        /// <summary>
        /// A GeradorArquivos is passed in to write the XML built from the receipt query.
        /// </summary>
        void CriarArquivoXmlConsultaRecibo<T>(T service, IUsuarioIdentity usuarioIdentity, Movimentacao movimentacao, GeradorArquivos geradorArquivos);
        /// <summary>
        /// Finalizes the pre-document identified by reference, using the given server
        /// configuration.
        /// </summary>
        void EfetivarPreDocumentoComAtualizacao(string movimentacaoReferencia, ConfiguracaoServidor configuracaoServidor, IUsuarioIdentity usuarioIdentity);
        void PreencherRepositorios(IMovimentacaoRepositoryRead movimentacaoRepositoryRead, IPessoaRepositoryRead pessoaRepositoryRead,
            IProdutoServicoEmpresaRepositoryRead produtoServicoEmpresaRepositoryRead, IMovimentacaoRepositoryWrite movimentacaoRepositoryWrite,
            INotaFiscalConsumidorEletronicaService notaFiscalConsumidorEletronicaService, INotaFiscalEletronicaService notaFiscalEletronicaService);
    }
}
