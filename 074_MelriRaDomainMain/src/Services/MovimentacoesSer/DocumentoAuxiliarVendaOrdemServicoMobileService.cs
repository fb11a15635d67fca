/*
 * Turns a mobile order into a sales or service-order auxiliary document and, separately, renders
 * such a document as a base64 PDF. CriarDocumentoAuxiliarVendaOrdemServico loads the company
 * configuration and builds the document through PreencherDependencias. It then updates the stored
 * record when the order carries a server id, or numbers and adds a new one. After that it raises
 * an event and calls GerarRequisicaoExterna and NotificarPedido, in that order. The "SemEfetivar"
 * variant stops after the build. The base class receives the sequence writer, the external-request
 * writer, the PafEcf writer and the event publisher.
 */
using System;
using System.IO;
using System.Linq;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using MelriRa.Domain.Core;
using MelriRa.Domain.Core.Events;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.SequenciaisMovimentacoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Abastecimentos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Objetos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.RelacoesEspecieConta;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TabelasPreco;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.FormasPagamento;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PedidosMobile;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.RegistrosPafEcf;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.RequisicoesExternas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Domain.Main.Events.MovimentacoesEv;
using MelriRa.Domain.Main.Projections;
using MelriRa.Domain.Main.Services.MovimentacoesSer.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Report.Models.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Report.OrdemServico;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Services.MovimentacoesSer
{
    [DoNotVirtualize]
    public class DocumentoAuxiliarVendaOrdemServicoMobileService : DocumentoAuxiliarMobileServiceBase, IDocumentoAuxiliarVendaOrdemServicoMobileService
    {
        /// <summary>
        /// These read repositories are handed unchanged to PreencherDependencias. The only
        /// exceptions are the movimentacao repositories, which serve the edit path, and the
        /// configuration repository, which the public methods also query directly.
        /// </summary>
        private readonly IRepositoryRead<TabelaPreco> _tabelaRepositoryRead;
        private readonly IRepositoryRead<FormaPagamento> _formaPagamentoRepositoryRead;
        private readonly IRepositoryRead<OperacaoFiscal> _operacaoFiscalRepositoryRead;
        private readonly IRepositoryRead<RegistroAbastecimento> _abastecimentoRepositoryRead;
        private readonly IContaRepositoryRead _contaRepositoryRead;
        private readonly IPessoaRepositoryRead _pessoaRepositoryRead;
        private readonly IConfiguracaoRepositoryRead _configuracaoRepositoryRead;
        private readonly IMovimentacaoRepositoryWrite _movimentacaoRepositoryWrite;
        private readonly IMovimentacaoRepositoryRead _movimentacaoRepositoryRead;
        private readonly ISequenciaMovimentacaoRepositoryRead _sequenciaMovimentacaoRepositoryRead;
        private readonly IProdutoServicoEmpresaRepositoryRead _produtoServicoEmpresaRepositoryRead;
        private readonly IObjetoRepositoryRead _objetoRepositoryRead;
        private readonly IRepositoryEmpresaRead<RelacaoEspecieConta> _relacaoEspecieContaRepositoryRead;
        private readonly IConfiguracaoServidorRepositoryRead _configuracaoServidorRepositoryRead;

        /// <summary>
        /// Four dependencies go to the base class and the rest are stored in fields. The sequence
        /// repository arrives in two forms: the write side goes to the base, and the read side is
        /// passed on to PreencherDependencias.
        /// </summary>
        public DocumentoAuxiliarVendaOrdemServicoMobileService(
            IRepositoryRead<TabelaPreco> tabelaRepositoryRead,
            IRepositoryRead<FormaPagamento> formaPagamentoRepositoryRead,
            IRepositoryRead<OperacaoFiscal> operacaoFiscalRepositoryRead,
            IRepositoryRead<RegistroAbastecimento> abastecimentoRepositoryRead,
            IContaRepositoryRead contaRepositoryRead,
            IPessoaRepositoryRead pessoaRepositoryRead,
            IConfiguracaoRepositoryRead configuracaoRepositoryRead,
            IMovimentacaoRepositoryWrite movimentacaoRepositoryWrite,
            ISequenciaMovimentacaoRepositoryRead sequenciaMovimentacaoRepositoryRead,
            IProdutoServicoEmpresaRepositoryRead produtoServicoEmpresaRepositoryRead,
            ISequenciaMovimentacaoRepositoryWrite sequenciaMovimentacaoRepositoryWrite,
            IRequisicaoExternaRepositoryWrite requisicaoExternaRepositoryWrite,
            IRegistroPafEcfRepositoryWrite registroPafEcfRepositoryWrite,
            IEventPublisher eventPublisher,
            IObjetoRepositoryRead objetoRepositoryRead,
            IRepositoryEmpresaRead<RelacaoEspecieConta> relacaoEspecieContaRepositoryRead,
            IMovimentacaoRepositoryRead movimentacaoRepositoryRead,
            IConfiguracaoServidorRepositoryRead configuracaoServidorRepositoryRead) :
            base(
                sequenciaMovimentacaoRepositoryWrite,
                requisicaoExternaRepositoryWrite,
                registroPafEcfRepositoryWrite,
                eventPublisher)
        {
            _tabelaRepositoryRead = tabelaRepositoryRead;
            _formaPagamentoRepositoryRead = formaPagamentoRepositoryRead;
            _operacaoFiscalRepositoryRead = operacaoFiscalRepositoryRead;
            _abastecimentoRepositoryRead = abastecimentoRepositoryRead;
            _contaRepositoryRead = contaRepositoryRead;
            _pessoaRepositoryRead = pessoaRepositoryRead;
            _configuracaoRepositoryRead = configuracaoRepositoryRead;
            _movimentacaoRepositoryWrite = movimentacaoRepositoryWrite;
            _sequenciaMovimentacaoRepositoryRead = sequenciaMovimentacaoRepositoryRead;
            _produtoServicoEmpresaRepositoryRead = produtoServicoEmpresaRepositoryRead;
            _objetoRepositoryRead = objetoRepositoryRead;
            _relacaoEspecieContaRepositoryRead = relacaoEspecieContaRepositoryRead;
            _movimentacaoRepositoryRead = movimentacaoRepositoryRead;
            _configuracaoServidorRepositoryRead = configuracaoServidorRepositoryRead;
        }

        /// <summary>
        /// Builds the document, saves it as new or as an edit of an existing record, then publishes
        /// it. The returned instance is the one that was persisted.
        /// </summary>
        public Movimentacao CriarDocumentoAuxiliarVendaOrdemServico(Emitente empresa, PedidoMobile pedidoMobile, IUsuarioIdentity usuarioIdentity)
        {
            // The configuration is keyed by the user's company. The same instance feeds both the
            // build and Numerar, so numbering follows the same settings used to fill the document.
            var configuracao = _configuracaoRepositoryRead.Get(usuarioIdentity.IdEmpresa);
            var movimentacao = CriarDocumentoAuxiliarVendaOrdemServicoCore(configuracao, empresa, pedidoMobile, usuarioIdentity);

            // A non-empty IdServidor marks the order as a resend of a document already stored on
            // the server. Only that case takes the update path.
            if (!HelperString.IsNullOrEmpty(pedidoMobile.IdServidor))
            {
                // The stored record supplies the number and version that the freshly built
                // instance needs before Update.
                var movimentacaoEdicao = _movimentacaoRepositoryRead.GetById(HelperObjectId.TryParseReferencia(pedidoMobile.IdServidor));

                // Reusing the stored id makes Update overwrite that record instead of creating
                // another.
                movimentacao.SetarId(HelperObjectId.TryParseReferencia(pedidoMobile.IdServidor));

                // An edit keeps its original number, so no new sequential number is taken from
                // Numerar on this path.
                movimentacao.SetarNumero(movimentacaoEdicao.Numero);

                // Copies the stored version onto the new instance before Update, since the rebuilt
                // object starts from the mobile order's data.
                movimentacao.AtualizarVersao(movimentacaoEdicao.Versao);
                _movimentacaoRepositoryWrite.Update(movimentacao);
            }
            else
            {
                // Numbering must happen before Add so that the number is saved with the new
                // record.
                Numerar(movimentacao, configuracao);
                _movimentacaoRepositoryWrite.Add(movimentacao);
            }

            // Raised on both paths, only after the write has been issued, so handlers see a
            // document that already has its id and number.
            DomainEvent.Raise(new AdicionouDocumentoAuxiliarVendaEvent(movimentacao));

            GerarRequisicaoExterna(movimentacao);

            // The second argument is true exactly when the update path was taken, letting the
            // notification distinguish an edit from a new document.
            NotificarPedido(movimentacao, !HelperString.IsNullOrEmpty(pedidoMobile.IdServidor));

            return movimentacao;
        }

        /// <summary>
        /// Shared by both creation methods. The cast throws InvalidCastException if the built
        /// object is not a DocumentoAuxiliarVendaOrdemServico. The positional arguments include a
        /// null, a 0 and TipoMovimentacao.Saida, which are passed as they stand.
        /// </summary>
        private DocumentoAuxiliarVendaOrdemServico CriarDocumentoAuxiliarVendaOrdemServicoCore(Configuracao configuracao, Emitente empresa, PedidoMobile pedidoMobile, IUsuarioIdentity usuarioIdentity)
        {
            var movimentacao = (DocumentoAuxiliarVendaOrdemServico)pedidoMobile.PreencherDependencias(
                _objetoRepositoryRead,
                _formaPagamentoRepositoryRead,
                _tabelaRepositoryRead,
                _configuracaoRepositoryRead,
                _configuracaoServidorRepositoryRead,
                _pessoaRepositoryRead,
                _sequenciaMovimentacaoRepositoryRead,
                null,
                _produtoServicoEmpresaRepositoryRead,
                _abastecimentoRepositoryRead,
                _operacaoFiscalRepositoryRead,
                _contaRepositoryRead,
                _relacaoEspecieContaRepositoryRead,
                empresa,
                usuarioIdentity.NomeUsuario,
                0,
                TipoMovimentacao.Saida,
                configuracao).CriarDocumentoAuxiliarVendaOrdemServico();

            return movimentacao;
        }

        /// <summary>
        /// Returns the built document without a number, without persistence, without the event, and
        /// without the external request or notification calls.
        /// </summary>
        public Movimentacao CriarDocumentoAuxiliarVendaOrdemServicoSemEfetivar(Emitente empresa, PedidoMobile pedidoMobile, IUsuarioIdentity usuarioIdentity)
        {
            var configuracao = _configuracaoRepositoryRead.Get(usuarioIdentity.IdEmpresa);

            return CriarDocumentoAuxiliarVendaOrdemServicoCore(configuracao, empresa, pedidoMobile, usuarioIdentity);
        }

        /// <summary>
        /// Produces the PDF as a base64 string, optionally appending already-rendered pages after
        /// the report's own pages.
        /// </summary>
        public string ObterImpressaoBase64(DocumentoAuxiliarVendaOrdemServico movimentacao, Emitente emitente, PageList paginasAnexas = null)
        {
            // A missing document or emitente yields an empty string instead of an exception.
            if (movimentacao == null || emitente == null)
                return "";

            // This configuration is looked up by the emitente's id, not by a user identity as in
            // the creation methods.
            var configuracao = _configuracaoRepositoryRead.Get(emitente.Id.ToString());

            var relatorio = MovimentacaoReportProjection.Morfar(movimentacao, emitente);

            using (var stream = new MemoryStream())
            {
                // The report is built from the projection, not from the domain object directly.
                var report = new RelatorioOrdemServico(relatorio).Processar();

                // Both a null list and an empty list skip the append step, so the PDF then
                // contains only the report.
                if (paginasAnexas != null)
                {
                    if (paginasAnexas.Count > 0)
                    {
                        // CreateDocument generates the report's pages first. Without it, the
                        // appended pages would not follow a generated document.
                        report.CreateDocument();

                        report.Pages.AddRange(paginasAnexas);
                    }
                }

                // When protection is on, the open password is derived from the customer's CpfCnpj.
                if (configuracao.Geral.ProtegerPdfExportadoComSenha.Valor)
                {
                    // The cleaned value must have at least six characters. For example, a value of
                    // length 5 falls through to an unprotected export even though protection is
                    // enabled.
                    if (movimentacao.Pessoa.CpfCnpj.RemoveCaracteresAlfanumerico().Length >= 6)
                    {
                        report.ExportToPdf(stream, new PdfExportOptions
                        {
                            PasswordSecurityOptions =
                            {
                                OpenPassword = movimentacao.Pessoa.CpfCnpj.RemoveCaracteresAlfanumerico().CopiarTexto(6)
                            }
                        });
                    }
                    else
                    {
                        // A short or too-short document number silently disables the password
                        // instead of failing the export.
                        report.ExportToPdf(stream);
                    }
                }
                else
                {
                    report.ExportToPdf(stream);
                }

                // The full buffer is converted before the using block disposes the stream.
                return Convert.ToBase64String(stream.ToArray());
            }
        }
    }
}
