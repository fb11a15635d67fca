using DevExpress.XtraPrinting;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Abastecimentos;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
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
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.RegistrosPafEcf;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.RequisicoesExternas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Domain.Main.Projections;
using MelriRa.Domain.Main.Services.MovimentacoesSer.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Report;
using MelriRa.Infrastructure.Crosscutting.Report.Models.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Report.PedidoVenda;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using System;
using System.IO;

namespace MelriRa.Domain.Main.Services.MovimentacoesSer
{
    [DoNotVirtualize]
    public class DocumentoAuxiliarVendaMobileService : DocumentoAuxiliarMobileServiceBase, IDocumentoAuxiliarVendaMobileService
    {
        private readonly IRepositoryRead<TabelaPreco> _tabelaRepositoryRead;
        private readonly IRepositoryRead<FormaPagamento> _formaPagamentoRepositoryRead;
        private readonly IRepositoryRead<OperacaoFiscal> _operacaoFiscalRepositoryRead;
        private readonly IRepositoryRead<RegistroAbastecimento> _abastecimentoRepositoryRead;
        private readonly IContaRepositoryRead _contaRepositoryRead;
        private readonly IPessoaRepositoryRead _pessoaRepositoryRead;
        private readonly IConfiguracaoRepositoryRead _configuracaoRepositoryRead;
        private readonly IConfiguracaoServidorRepositoryRead _configuracaoServidorRepositoryRead;
        private readonly IMovimentacaoRepositoryWrite _movimentacaoRepositoryWrite;
        private readonly IMovimentacaoRepositoryRead _movimentacaoRepositoryRead;
        private readonly ISequenciaMovimentacaoRepositoryRead _sequenciaMovimentacaoRepositoryRead;
        private readonly IProdutoServicoEmpresaRepositoryRead _produtoServicoEmpresaRepositoryRead;
        private readonly IObjetoRepositoryRead _objetoRepositoryRead;
        private readonly IRepositoryEmpresaRead<RelacaoEspecieConta> _relacaoEspecieContaRepositoryRead;

        /// <summary>
        /// Cria uma nova instancia do serviço
        /// </summary>
        /// <param name="tabelaRepositoryRead">Carrega a interface do repositorio de preços</param>
        /// <param name="formaPagamentoRepositoryRead">Carrega a interface do repositorio Read da forma de pagamento</param>
        /// <param name="operacaoFiscalRepositoryRead">Carrega a interface do repositorio de Read das operações fiscais</param>
        /// <param name="abastecimentoRepositoryRead">Carrega a interface do repositorio de Read de registro de abastecimento</param>
        /// <param name="contaRepositoryRead">Carrega a interface do repositorio Read de contas</param>
        /// <param name="pessoaRepositoryRead">Carrega a interface do repositorio Read da pessoa</param>
        /// <param name="configuracaoRepositoryRead">Carrega a interface do repositorio Read de configurações</param>
        /// <param name="movimentacaoRepositoryWrite">Carrega a interface do repositorio Write de movimentações</param>
        /// <param name="sequenciaMovimentacaoRepositoryRead">Carrega a interface do repositorio Read de sequências de movimentações</param>
        /// <param name="produtoServicoEmpresaRepositoryRead">Carrega a interface do repositorio Read de produto serviço emitente</param>
        /// <param name="objetoRepositoryRead">Carrega a interface do repositorio Read de objetos</param>
        /// <param name="relacaoEspecieContaRepositoryRead">Carrega a interface do repositorio Read de relações espécie de conta</param>
        /// <param name="movimentacaoRepositoryRead">Carrega a interface do repositorio Read de movimentações</param>
        /// <param name="configuracaoServidorRepositoryRead">Carrega a interface do repositorio Read de configurações de servidor</param>
        public DocumentoAuxiliarVendaMobileService(IRepositoryRead<TabelaPreco> tabelaRepositoryRead, IRepositoryRead<FormaPagamento> formaPagamentoRepositoryRead,
                                    IRepositoryRead<OperacaoFiscal> operacaoFiscalRepositoryRead,
                                    IRepositoryRead<RegistroAbastecimento> abastecimentoRepositoryRead, IContaRepositoryRead contaRepositoryRead,
                                    IPessoaRepositoryRead pessoaRepositoryRead, IConfiguracaoRepositoryRead configuracaoRepositoryRead,
                                    IMovimentacaoRepositoryWrite movimentacaoRepositoryWrite, ISequenciaMovimentacaoRepositoryRead sequenciaMovimentacaoRepositoryRead,
                                    IProdutoServicoEmpresaRepositoryRead produtoServicoEmpresaRepositoryRead, ISequenciaMovimentacaoRepositoryWrite sequenciaMovimentacaoRepositoryWrite,
                                    IRequisicaoExternaRepositoryWrite requisicaoExternaRepositoryWrite,
                                    IRegistroPafEcfRepositoryWrite registroPafEcfRepositoryWrite, IEventPublisher eventPublisher, IObjetoRepositoryRead objetoRepositoryRead,
                                    IRepositoryEmpresaRead<RelacaoEspecieConta> relacaoEspecieContaRepositoryRead, IMovimentacaoRepositoryRead movimentacaoRepositoryRead,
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

        /// <summary>
        /// Cria um novo documento auxiliar de venda do mobile
        /// </summary>
        /// <param name="empresa">Carrega a empresa da qual foi efetuada a movimentação</param>
        /// <param name="pedidoMobile">Carrega o pedido mobile a ser processado</param>
        /// <param name="usuarioIdentity">Carrega o usuário</param>
        /// <returns></returns>
        public Movimentacao CriarDocumentoAuxiliarVenda(Emitente empresa, PedidoMobile pedidoMobile, IUsuarioIdentity usuarioIdentity)
        {
            // Configuration is read for the user's company, which drives numbering and document
            // building; the printing method instead reads it by the emitente's id.
            var configuracao = _configuracaoRepositoryRead.Get(usuarioIdentity.IdEmpresa);

            var documentoAuxiliarVenda = CriarDocumentoAuxiliarVenda(configuracao, empresa, pedidoMobile, usuarioIdentity);

            //Verifica se o pedido já foi processado, caso positivo carrega apenas os dados basicos para "Atualizar" o processamento
            if (!pedidoMobile.IdServidor.IsNullOrEmpty())
            {
                // The stored record is loaded only to recover its number and version; the document
                // itself is always rebuilt from the mobile order, so changes made on the server
                // are replaced by what the app sent.
                var movimentacao = _movimentacaoRepositoryRead.GetById(HelperObjectId.TryParseReferencia(pedidoMobile.IdServidor));

                documentoAuxiliarVenda.SetarId(HelperObjectId.TryParseReferencia(pedidoMobile.IdServidor));
                // Keeping the stored number stops a reprocessed order from taking a new sequence
                // value and leaving a gap or a duplicate in the numbering.
                documentoAuxiliarVenda.SetarNumero(movimentacao.Numero);
                // Carrying the stored version onto the rebuilt document lets Update target the
                // current record; without it the update would carry the version of a fresh object
                // instead.
                documentoAuxiliarVenda.AtualizarVersao(movimentacao.Versao);

                _movimentacaoRepositoryWrite.Update(documentoAuxiliarVenda);
            }
            else
            {
                // Numbering happens only for new orders and before Add, so the number is saved
                // with the document and the sequence advances once per order.
                Numerar(documentoAuxiliarVenda, configuracao);

                _movimentacaoRepositoryWrite.Add(documentoAuxiliarVenda);
            }

            // The external request and the notification run after the write on both paths, so an
            // updated order is announced again each time it is reprocessed.
            GerarRequisicaoExterna(documentoAuxiliarVenda);

            // The flag tells the notification whether this was an update of an existing order
            // (true) or a new one (false), computed from the same IdServidor check as above.
            NotificarPedido(documentoAuxiliarVenda, !pedidoMobile.IdServidor.IsNullOrEmpty());

            return documentoAuxiliarVenda;
        }

        /// <summary>
        /// Cria um documento auxiliar de venda sem efetivar o mesmo no banco de dados, apenas irá retornar os dados para efetivar o mesmo.
        /// </summary>
        /// <param name="empresa">Carrega a empresa da qual foi efetuada a movimentação</param>
        /// <param name="pedidoMobile">Carrega o pedido mobile a ser processado</param>
        /// <param name="usuarioIdentity">Carrega o usuário</param>
        /// <returns></returns>
        public Movimentacao CriarDocumentoAuxiliarVendaSemEfetivar(Emitente empresa, PedidoMobile pedidoMobile, IUsuarioIdentity usuarioIdentity)
        {
            var configuracao = _configuracaoRepositoryRead.Get(usuarioIdentity.IdEmpresa);

            return CriarDocumentoAuxiliarVenda(configuracao, empresa, pedidoMobile, usuarioIdentity);
        }

        /// <summary>
        /// Cria um novo documento auxiliar de venda do mobile
        /// </summary>
        /// <param name="configuracao">Carrega a configuração a ser aplicada</param>
        /// <param name="empresa">Carrega a empresa da qual foi efetuada a movimentação</param>
        /// <param name="pedidoMobile">Carrega o pedido mobile a ser processado</param>
        /// <param name="usuarioIdentity">Carrega o usuário</param>
        /// <returns></returns>
        private DocumentoAuxiliarVenda CriarDocumentoAuxiliarVenda(Configuracao configuracao, Emitente empresa, PedidoMobile pedidoMobile, IUsuarioIdentity usuarioIdentity)
        {
            // The null argument and the zero passed with TipoMovimentacao.Saida are fixed for
            // every mobile sales order; the cast assumes CriarDocumentoAuxiliarVenda on the filled
            // order returns a DocumentoAuxiliarVenda and throws InvalidCastException otherwise.
            return (DocumentoAuxiliarVenda)pedidoMobile.PreencherDependencias(_objetoRepositoryRead, _formaPagamentoRepositoryRead, _tabelaRepositoryRead,
                                                        _configuracaoRepositoryRead, _configuracaoServidorRepositoryRead, _pessoaRepositoryRead, _sequenciaMovimentacaoRepositoryRead, null,
                                                        _produtoServicoEmpresaRepositoryRead, _abastecimentoRepositoryRead, _operacaoFiscalRepositoryRead, _contaRepositoryRead,
                                                        _relacaoEspecieContaRepositoryRead, empresa, usuarioIdentity.NomeUsuario, 0, TipoMovimentacao.Saida, configuracao)
                                                        .CriarDocumentoAuxiliarVenda();
        }

        /// <summary>
        /// Retorna a versão da movimentação em base 64
        /// </summary>
        /// <param name="movimentacao">Carrega a movimentação a ser impressa</param>
        /// <param name="emitente">Carrega o emitente a ser consultado</param>
        /// <returns></returns>
        public string ObterImpressaoBase64(DocumentoAuxiliarVenda movimentacao, Emitente emitente)
        {
            // A missing document or emitente gives an empty string rather than an exception, so
            // callers must treat "" as no report.
            if (movimentacao == null || emitente == null)
                return "";

            var configuracao = _configuracaoRepositoryRead.Get(emitente.Id.ToString());
            // The document is projected together with the emitente into the report model; the
            // report is built from this projection, not from the document directly.
            var movimentacaoReport = (MovimentacaoReport)MovimentacaoReportProjection.Morfar(movimentacao, emitente);

            // The PDF is written fully into memory before encoding, so the whole file and its
            // Base64 text, about four thirds of its size, are held at once.
            using (var memory = new MemoryStream())
            {
                var relatorio = new RelatorioPedidoVenda(movimentacaoReport);
                var relatorioProcesado = relatorio.Processar();

                // Protection needs both the setting on and a tax number with more than five
                // characters once RemoveCaracteresAlfanumerico has run; shorter or empty numbers
                // fall through to the plain export rather than produce a short password.
                if (configuracao.Geral.ProtegerPdfExportadoComSenha.Valor && movimentacao.Pessoa.CpfCnpj.RemoveCaracteresAlfanumerico().Length > 5)
                {
                    PdfExportOptions options = new PdfExportOptions();
                    // The open password is taken from the same cleaned tax number through
                    // CopiarTexto(6); a cleaned value "12345678" goes through as the six-character
                    // input, so the customer opens the PDF with the start of their own number.
                    options.PasswordSecurityOptions.OpenPassword = movimentacao.Pessoa.CpfCnpj.RemoveCaracteresAlfanumerico().CopiarTexto(6);

                    relatorioProcesado.ExportToPdf(memory, options);
                }
                else
                    relatorioProcesado.ExportToPdf(memory);

                // ToArray copies only the written bytes, so the Base64 string matches the exported
                // PDF exactly and does not include unused buffer space.
                var arrayBytes = memory.ToArray();
                return Convert.ToBase64String(arrayBytes);
            }
        }
    }
}
