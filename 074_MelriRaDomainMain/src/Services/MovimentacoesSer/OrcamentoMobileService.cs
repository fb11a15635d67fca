/*
 * Turns a mobile order into a quote (Orcamento) and renders quotes as base64 PDF text.
 * CriarOrcamento loads the company configuration and builds the quote through PreencherOrcamento.
 * It then either overwrites the server record named by the order's IdServidor or numbers and adds
 * a new one, and afterwards calls the inherited GerarRequisicaoExterna and NotificarPedido.
 * CriarOrcamentoSemEfetivar runs only the building step, and ObterImpressaoBase64 projects a quote
 * into a report model that GerarRelatorio exports, with a password when the configuration asks for
 * one. Read repositories are held in readonly fields, while the four write-side dependencies go
 * only to the base class.
 */
using System;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Abastecimentos;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Gerais;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.SequenciaisMovimentacoes;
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
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.RegistrosPafEcf;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.RequisicoesExternas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Domain.Main.Projections;
using MelriRa.Domain.Main.Services.MovimentacoesSer.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Exception;
using MelriRa.Infrastructure.Crosscutting.Extensao;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Report.Models.Movimentacoes;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using DevExpress.XtraPrinting;
using MelriRa.Infrastructure.Crosscutting.Report.Orcamento;
using System.IO;
using MongoDB.Bson;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using MelriRa.Infrastructure.Crosscutting;

namespace MelriRa.Domain.Main.Services.MovimentacoesSer
{
    [DoNotVirtualize]
    public class OrcamentoMobileService : DocumentoAuxiliarMobileServiceBase, IOrcamentoMobileService
    {
        #region atributos

        /// <summary>
        /// Read repositories in this group are handed to PedidoMobile.PreencherDependencias so the
        /// order can resolve the references it carries while the quote is built.
        /// </summary>
        private readonly IRepositoryRead<TabelaPreco> _tabelaRepositoryRead;
        private readonly IRepositoryRead<FormaPagamento> _formaPagamentoRepositoryRead;
        private readonly IRepositoryRead<OperacaoFiscal> _operacaoFiscalRepositoryRead;
        private readonly IRepositoryRead<RegistroAbastecimento> _abastecimentoRepositoryRead;
        private readonly IContaRepositoryRead _contaRepositoryRead;
        private readonly IPessoaRepositoryRead _pessoaRepositoryRead;
        private readonly IConfiguracaoRepositoryRead _configuracaoRepositoryRead;
        /// <summary>
        /// Persists the quote: Add for a new quote, Update when the order already names a server
        /// record.
        /// </summary>
        private readonly IMovimentacaoRepositoryWrite _movimentacaoRepositoryWrite;
        /// <summary>
        /// Used only to load the existing record when the order carries an IdServidor, so its
        /// number and version can be kept.
        /// </summary>
        private readonly IMovimentacaoRepositoryRead _movimentacaoRepositoryRead;
        private readonly ISequenciaMovimentacaoRepositoryRead _sequenciaMovimentacaoRepositoryRead;
        private readonly IProdutoServicoEmpresaRepositoryRead _produtoServicoEmpresaRepositoryRead;
        private readonly IObjetoRepositoryRead _objetoRepositoryRead;
        private readonly IRepositoryEmpresaRead<RelacaoEspecieConta> _relacaoEspecieContaRepositoryRead;
        private readonly IConfiguracaoServidorRepositoryRead _configuracaoServidorRepositoryRead;
        #endregion

        #region construtores

        /// <summary>
        /// The sequence write, external request write, PAF-ECF write and event publisher
        /// dependencies go straight to the base constructor; the rest are stored in fields for this
        /// class.
        /// </summary>
        public OrcamentoMobileService(IRepositoryRead<TabelaPreco> tabelaRepositoryRead,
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
            IConfiguracaoServidorRepositoryRead configuracaoServidorRepositoryRead)
            : base(sequenciaMovimentacaoRepositoryWrite, requisicaoExternaRepositoryWrite, registroPafEcfRepositoryWrite, eventPublisher)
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

        #endregion

        #region Métodos Públicos
        public Movimentacao CriarOrcamento(Emitente empresa, PedidoMobile pedidoMobile, IUsuarioIdentity usuarioIdentity)
        {
            // Configuration is looked up by the user's company id and cast to Configuracao; the
            // same instance drives both the building of the quote and, for new quotes, the
            // numbering.
            var configuracao = (Configuracao)_configuracaoRepositoryRead.Get(usuarioIdentity.IdEmpresa);

            var orcamento = PreencherOrcamento(configuracao, empresa, pedidoMobile, usuarioIdentity);

            // A non-empty IdServidor marks a quote already saved on the server, so the update path
            // runs instead of creating a new number.
            if (!pedidoMobile.IdServidor.IsNullOrEmpty())
            {
                // The id, number and version all come from the stored record, so the rebuilt quote
                // replaces that record under its existing number instead of taking a new one.
                var result = _movimentacaoRepositoryRead.GetById(pedidoMobile.IdServidor.TryParseReferencia());

                orcamento.SetarId(pedidoMobile.IdServidor.TryParseReferencia());
                orcamento.SetarNumero(result.Numero);
                orcamento.AtualizarVersao(result.Versao);

                // Person data is merged from the stored record only when the person's runtime type
                // is exactly ConsumidorHistorico, not a subtype.
                if (HelperObject.IsExactlyObject<ConsumidorHistorico>(orcamento.Pessoa))
                    orcamento.Pessoa.ProcessarDadosPessoa(result.Pessoa);

                _movimentacaoRepositoryWrite.Update(orcamento);
            }
            else
            {
                // New quotes are numbered from the configuration before being added, so they reach
                // the repository with their number already set.
                Numerar(orcamento, configuracao);

                _movimentacaoRepositoryWrite.Add(orcamento);
            }

            // Runs after persisting on both paths.
            GerarRequisicaoExterna(orcamento);

            // The flag passed here is true on the update path and false for a newly added quote.
            NotificarPedido(orcamento, !pedidoMobile.IdServidor.IsNullOrEmpty());

            return orcamento;
        }

        /// <summary>
        /// PreencherDependencias takes the repositories, the company, the user name, 0, a null slot
        /// and TipoMovimentacao.Orcamento. Its CriarOrcamento result is cast to Orcamento, and the
        /// cast throws InvalidCastException if any other type comes back.
        /// </summary>
        Orcamento PreencherOrcamento(Aggregates.AuxiliaresAgg.Configuracoes.Configuracao configuracao, Emitente empresa, PedidoMobile pedidoMobile, IUsuarioIdentity usuarioIdentity)
        {
            return (Orcamento)pedidoMobile.PreencherDependencias(
                _objetoRepositoryRead,
                _formaPagamentoRepositoryRead,
                _tabelaRepositoryRead,
                _configuracaoRepositoryRead,
                _configuracaoServidorRepositoryRead, _pessoaRepositoryRead, _sequenciaMovimentacaoRepositoryRead, null, _produtoServicoEmpresaRepositoryRead, _abastecimentoRepositoryRead, _operacaoFiscalRepositoryRead,
                _contaRepositoryRead, _relacaoEspecieContaRepositoryRead, empresa, usuarioIdentity.NomeUsuario, 0, TipoMovimentacao.Orcamento, configuracao)
                .CriarOrcamento();
        }

        /// <summary>
        /// Builds the quote exactly as CriarOrcamento does but assigns no id or number, saves
        /// nothing and neither creates the external request nor notifies.
        /// </summary>
        public Movimentacao CriarOrcamentoSemEfetivar(Emitente empresa, PedidoMobile pedidoMobile, IUsuarioIdentity usuarioIdentity)
        {
            var configuracao = (Configuracao)_configuracaoRepositoryRead.Get(usuarioIdentity.IdEmpresa);

            return PreencherOrcamento(configuracao, empresa, pedidoMobile, usuarioIdentity);
        }

        public string ObterImpressaoBase64(Orcamento movimentacao, Emitente emitente)
        {
            // A null quote or a null emitter yields an empty string rather than an exception.
            if (movimentacao.IsNull())
                return "";

            if (emitente.IsNull())
                return "";

            // Here the configuration is keyed by the emitter's Id, whereas CriarOrcamento keys it
            // by the user's company id.
            var configuracao = (Configuracao)_configuracaoRepositoryRead.Get(emitente.Id.ToString());

            var movimentacaoReport = (MovimentacaoReport)MovimentacaoReportProjection.Morfar(movimentacao, emitente);

            // The quote person's CpfCnpj is passed on as the source of the PDF password.
            var impressao = Convert.ToBase64String(GerarRelatorio(movimentacaoReport, (Geral)configuracao.Geral, movimentacao.Pessoa.CpfCnpj));

            return impressao;
        }
        #endregion

        #region Service
        /// <summary>
        /// Builds the quote report from the projected model and exports it as PDF into memory,
        /// returning the bytes.
        /// </summary>
        private byte[] GerarRelatorio(MovimentacaoReport movimento, Geral configuracoesGeral, string cpfCnpj)
        {
            byte[] result;
            using (var outputStream = new MemoryStream())
            {
                var report = new RelatorioOrcamento(movimento);
                var documentos = report.Processar();
                if (configuracoesGeral.ProtegerPdfExportadoComSenha.Valor)
                {
                    // With protection on, the CpfCnpj is reduced by RemoveCaracteresAlfanumerico.
                    // If 6 or more characters remain, for example 11, CopiarTexto(6) of that text
                    // becomes the open password; with 4 left, the PDF is exported unprotected.
                    var formatedCpfCnpj = cpfCnpj.RemoveCaracteresAlfanumerico();
                    if (formatedCpfCnpj.Length >= 6)
                        documentos.ExportToPdf(outputStream, new PdfExportOptions { PasswordSecurityOptions = { OpenPassword = formatedCpfCnpj.CopiarTexto(6) } });
                    else
                        documentos.ExportToPdf(outputStream);
                }
                else
                {
                    documentos.ExportToPdf(outputStream);
                }

                // The bytes are taken from the stream inside the using block and returned after
                // the stream has been disposed.
                result = outputStream.GetBuffer();
            }
            return result;
        }
        #endregion
    }
}
