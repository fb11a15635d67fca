/*
 * Turns a mobile order into an electronic fiscal coupon (CF-e) and returns a printable receipt for
 * it. It publishes a send request through the event publisher and loops until one of the three
 * reply handlers registered in the constructor stores a reply in DadoRecebido, which is shared
 * state cleared before every send. A failure or error reply is turned into an exception. A success
 * reply is persisted, and the movement is then finalized on a background thread while the receipt
 * is built from the returned CF-e. A second entry point rebuilds the same receipt from the stored
 * SAT XML of an existing document.
 */
namespace MelriRa.Domain.Main.Services.MovimentacoesSer
{
    using System;
    using System.Linq;
    using System.IO;
    using System.Threading;
    using System.Drawing.Imaging;
    using DevExpress.XtraPrinting;
    using DevExpress.XtraReports.UI;
    using MelriRa.Infrastructure.Crosscutting.Enum;
    using MelriRa.Infrastructure.Crosscutting.DFe.Util;
    using MelriRa.Infrastructure.Crosscutting.Attribute;
    using MelriRa.Infrastructure.Crosscutting.Event;
    using MelriRa.Infrastructure.Crosscutting.Logging;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using MelriRa.Infrastructure.Crosscutting.Dto.PedidosMobile;
    using MelriRa.Infrastructure.Crosscutting.Model;
    using MelriRa.Infrastructure.Crosscutting.Model.RegimesTributario;
    using MelriRa.Infrastructure.Crosscutting.Model.Impressao;
    using MelriRa.Infrastructure.Crosscutting.Report.ExtratoSat;
    using MelriRa.Infrastructure.Data.Core.Interfaces;
    using MelriRa.Domain.Core;
    using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
    using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PedidosMobile;
    using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
    using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes;
    using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico;
    using MelriRa.Domain.Main.Services.MovimentacoesSer.Interfaces;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Enderecos;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
    using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas;
    using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
    using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor;
    using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Abastecimentos;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TabelasPreco;
    using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.FormasPagamento;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Objetos;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscal;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.RelacoesEspecieConta;

    [DoNotVirtualize]
    public class CupomFiscalEletronicoMobileService : ICupomFiscalEletronicoMobileService
    {
        private readonly IEventPublisher _eventPublisher;
        private readonly IPessoaRepositoryRead _pessoaRepositoryRead;
        private readonly IProdutoServicoEmpresaRepositoryRead _produtoServicoEmpresaRepositoryRead;
        private readonly IRepositoryRead<RegistroAbastecimento> _abastecimentoRepositoryRead;
        private readonly IRepositoryRead<OperacaoFiscal> _operacaoFiscalRepositoryRead;
        private readonly IMovimentacaoRepositoryWrite _movimentacaoRepositoryWrite;
        private readonly IContaRepositoryRead _contaRepositoryRead;
        private readonly IConfiguracaoRepositoryRead _configuracaoRepositoryRead;
        private readonly IConfiguracaoServidorRepositoryRead _configuracaoServidorRepositoryRead;
        private readonly IRepositoryRead<TabelaPreco> _tabelaRepositoryRead;
        private readonly IRepositoryRead<FormaPagamento> _formaPagamentoRepositoryRead;
        private readonly IObjetoRepositoryRead _objetoRepositoryRead;
        private readonly IRepositoryEmpresaRead<RelacaoEspecieConta> _relacaoEspecieContaRepositoryRead;
        private readonly IMovimentacaoRepositoryRead _movimentacaoRepositoryRead;
        /// <summary>
        /// Holds the last reply delivered by the event publisher: an EnviarDadosVendaResponse,
        /// ErroCFeResponse or FalhaCFeResponse. Readers cast it with "as", so only the cast that
        /// matches the stored type yields a non-null value.
        /// </summary>
        protected object DadoRecebido { get; private set; }

        public CupomFiscalEletronicoMobileService(IEventPublisher eventPublisher,
                                                  IPessoaRepositoryRead pessoaRepositoryRead,
                                                  IProdutoServicoEmpresaRepositoryRead produtoServicoEmpresaRepositoryRead,
                                                  IRepositoryRead<RegistroAbastecimento> abastecimentoRepositoryRead,
                                                  IRepositoryRead<OperacaoFiscal> operacaoFiscalRepositoryRead,
                                                  IMovimentacaoRepositoryWrite movimentacaoRepositoryWrite,
                                                  IContaRepositoryRead contaRepositoryRead,
                                                  IConfiguracaoRepositoryRead configuracaoRepositoryRead,
                                                  IRepositoryRead<TabelaPreco> tabelaRepositoryRead,
                                                  IRepositoryRead<FormaPagamento> formaPagamentoRepositoryRead,
                                                  IObjetoRepositoryRead objetoRepositoryRead,
                                                  IRepositoryEmpresaRead<RelacaoEspecieConta> relacaoEspecieContaRepositoryRead,
                                                  IMovimentacaoRepositoryRead movimentacaoRepositoryRead,
                                                  IConfiguracaoServidorRepositoryRead configuracaoServidorRepositoryRead)
        {
            _eventPublisher = eventPublisher;
            _pessoaRepositoryRead = pessoaRepositoryRead;
            _produtoServicoEmpresaRepositoryRead = produtoServicoEmpresaRepositoryRead;
            _abastecimentoRepositoryRead = abastecimentoRepositoryRead;
            _operacaoFiscalRepositoryRead = operacaoFiscalRepositoryRead;
            _movimentacaoRepositoryWrite = movimentacaoRepositoryWrite;
            _contaRepositoryRead = contaRepositoryRead;
            _configuracaoRepositoryRead = configuracaoRepositoryRead;
            _tabelaRepositoryRead = tabelaRepositoryRead;
            _formaPagamentoRepositoryRead = formaPagamentoRepositoryRead;
            _objetoRepositoryRead = objetoRepositoryRead;
            _relacaoEspecieContaRepositoryRead = relacaoEspecieContaRepositoryRead;
            _movimentacaoRepositoryRead = movimentacaoRepositoryRead;
            _configuracaoServidorRepositoryRead = configuracaoServidorRepositoryRead;

            // The same handler is passed for all three reply types, so whichever reply arrives
            // first ends the wait in AguardarRetorno.
            eventPublisher.GetEvent<EnviarDadosVendaResponse>(RetornoEnvioRecebido);
            eventPublisher.GetEvent<ErroCFeResponse>(RetornoEnvioRecebido);
            eventPublisher.GetEvent<FalhaCFeResponse>(RetornoEnvioRecebido);
        }

        /// <summary>
        /// Overwrites any earlier value, so only the most recent reply is kept.
        /// </summary>
        private void RetornoEnvioRecebido(object retorno) => DadoRecebido = retorno;

        /// <summary>
        /// Builds the CF-e DTO, sends it and blocks until a reply arrives. It throws on a failure
        /// or error reply; otherwise it saves and finalizes the coupon and returns the receipt
        /// lines built from the CF-e that came back.
        /// </summary>
        public Impressao CriarCupomFiscalEletronico(Emitente empresa, string nomeUsuario, PedidoMobile pedidoMobile, int numeroCaixa, LarguraImpressoMobile larguraImpressora)
        {
            // The order fills in its related data from the repositories, company, user and cash
            // register number, with three arguments passed as null. It is then projected into the
            // DTO that is sent for the sale.
            var cFeDto = pedidoMobile.PreencherDependencias(
                    _objetoRepositoryRead, _formaPagamentoRepositoryRead, _tabelaRepositoryRead, _configuracaoRepositoryRead,
                    _configuracaoServidorRepositoryRead, _pessoaRepositoryRead, null, null, _produtoServicoEmpresaRepositoryRead,
                    _abastecimentoRepositoryRead, _operacaoFiscalRepositoryRead, _contaRepositoryRead, _relacaoEspecieContaRepositoryRead,
                    empresa, nomeUsuario, numeroCaixa, TipoMovimentacao.CupomFiscalEletronico, null)
                .CriarCFeDto();

            // Returns only after a reply has been stored in DadoRecebido.
            EnviarDadosVenda(cFeDto);

            // Failure is checked before error, and each one throws a plain Exception carrying the
            // reply's message. Execution goes past these two lines only when the reply is neither
            // type.
            LancarExcecaoCasoFalha(DadoRecebido as FalhaCFeResponse);
            LancarExcecaoCasoErro(DadoRecebido as ErroCFeResponse);

            // Persists the coupon and starts its finalization. It does nothing when the reply is
            // not a success reply.
            EfetivarCasoRetorneSemErro(DadoRecebido as EnviarDadosVendaResponse, pedidoMobile);

            // Both other reply types have already thrown, so the reply here is the success reply.
            // Its CFe, as returned, is what gets printed.
            return ObterCupomFiscalEletronico((DadoRecebido as EnviarDadosVendaResponse).CFe, empresa, larguraImpressora);
        }

        private void EnviarDadosVenda(CFeDto cFe)
        {
            // Clearing the reply first is required. Without it, the wait would end at once on the
            // reply left over from a previous sale.
            DadoRecebido = null;

            _eventPublisher.Publish(new EnviarDadosVendaRequest(cFe, false));

            // If the publisher delivers the reply synchronously inside Publish, the wait ends at
            // once because DadoRecebido is already set.
            AguardarRetorno();
        }

        private void AguardarRetorno()
        {
            // Empty loop that keeps checking until a handler stores any non-null reply.
            while (DadoRecebido == null)
            {
            }
        }

        private void LancarExcecaoCasoFalha(FalhaCFeResponse falha)
        {
            // Null means the reply was of some other type, so there is nothing to raise.
            if (falha == null)
                return;

            throw new Exception(falha.Mensagem);
        }

        private void LancarExcecaoCasoErro(ErroCFeResponse erro)
        {
            // Null means the reply was not an error reply.
            if (erro == null)
                return;

            throw new Exception(erro.Mensagem);
        }

        private void EfetivarCasoRetorneSemErro(EnviarDadosVendaResponse retorno, PedidoMobile pedidoMobile)
        {
            // Returns when the reply is not a success reply, so nothing is saved in that case.
            if (retorno.IsNull())
                return;

            // Builds the movement from the order, using the CF-e returned by the reply.
            var cupomFiscalEletronico = pedidoMobile.CriarCupomFiscalEletronico(retorno.CFe);

            // The coupon is saved before finalization starts, so it is stored even if Efetivar
            // later fails or has not finished yet.
            _movimentacaoRepositoryWrite.Update(cupomFiscalEletronico);

            // Finalization runs on its own background, lowest-priority thread. The caller gets the
            // receipt without waiting for Efetivar, and the thread does not keep the process
            // alive.
            var thread = new Thread(() =>
            {
                try
                {
                    cupomFiscalEletronico.Efetivar(pedidoMobile.NomeUsuario);
                }
                catch (Exception ex)
                {
                    // Finalization errors are logged with the coupon number and not rethrown. The
                    // caller that received the receipt never sees them.
                    LoggerFactory
                        .CreateLog()
                        .LogError($"Falha ao efetivar CF-e #{cupomFiscalEletronico.Numero}", ex);
                }
                finally
                {
                    // Saves again whether Efetivar succeeded or threw, so any state it changed
                    // before the exception is persisted as well.
                    _movimentacaoRepositoryWrite.Update(cupomFiscalEletronico);
                }
            })
            {
                IsBackground = true,
                Priority = ThreadPriority.Lowest
            };

            thread.Start();
        }

        /// <summary>
        /// Assembles the receipt as a sequence of lines. Each InformacaoImpressao line holds one or
        /// more Coluna cells, and ComPeso sets a cell's width weight relative to the other cells on
        /// the same line.
        /// </summary>
        private Impressao ObterCupomFiscalEletronico(CFeDto cFe, Emitente emitente, LarguraImpressoMobile larguraImpressora)
        {
            var impressao = new Impressao();

            // Every width other than 48mm also gets a rendered image as base64. For 48mm only the
            // text lines are produced. The image value is null if rendering failed.
            if (larguraImpressora != LarguraImpressoMobile._48mm)
                impressao.RelatorioBase64 = ObterImpressoBase64(cFe, emitente, larguraImpressora);

            impressao.Add(InformacaoImpressao.Criar().Add(Coluna.Criar().ComTexto(cFe.FantasiaEmitente).IsCentralizado().ComDestaque()));
            impressao.Add(InformacaoImpressao.Criar().Add(Coluna.Criar().ComTexto(cFe.NomeEmitente).IsCentralizado().ComDestaque()));
            // The postal code is split after five characters, so "12345678" prints as "12345-678".
            // The municipality is upper-cased.
            impressao.Add(InformacaoImpressao.Criar().Add(Coluna.Criar().ComTexto($"{cFe.LogradouroEmitente}, {cFe.NumeroEmitente} - {cFe.BairroEmitente} {cFe.CepEmitente.CopiarTexto(5)}-{cFe.CepEmitente.CopiarTexto(5, 3, true)} {$"{cFe.MunicipioEmitente}".ToUpper()}")));

            // Convert.ToUInt64 throws when the cleaned CNPJ is empty or not numeric. Because
            // parsing drops leading zeros, the 14-digit mask restores them: 1234567000189 prints
            // as "01.234.567/0001-89".
            ulong cnpj = Convert.ToUInt64(cFe.CnpjEmitente.RemoveCaracteresAlfanumerico());
            var cnpjFormatado = cnpj.ToString("00\\.000\\.000\\/0000\\-00");
            impressao.Add(InformacaoImpressao.Criar().Add(Coluna.Criar().ComTexto($"CNPJ: {cnpjFormatado}").IsCentralizado()));
            impressao.Add(InformacaoImpressao.Criar().Add(Coluna.Criar().ComTexto($"IE: {cFe.IeEmitente} IM: {cFe.ImEmitente}").IsCentralizado()));

            impressao.Add(InformacaoImpressao.Criar().Add(Coluna.Criar().ComTexto("--------------------------------").IsCentralizado()));
            impressao.Add(InformacaoImpressao.Criar().Add(Coluna.Criar().ComTexto($"Extrato No.: {cFe.NumeroExtrato}").IsCentralizado().ComDestaque()));
            impressao.Add(InformacaoImpressao.Criar().Add(Coluna.Criar().ComTexto("CUPOM FISCAL ELETRÔNICO - SAT").IsCentralizado().ComDestaque()));
            impressao.Add(InformacaoImpressao.Criar().Add(Coluna.Criar().ComTexto("--------------------------------").IsCentralizado()));

            impressao.Add(InformacaoImpressao.Criar().Add(Coluna.Criar().ComTexto($"CPF/CNPJ do Consumidor: {cFe.DocumentoCliente}")));
            impressao.Add(InformacaoImpressao.Criar().Add(Coluna.Criar().ComTexto($"Razão Social/Nome: {cFe.NomeCliente}")));
            impressao.Add(InformacaoImpressao.Criar().Add(Coluna.Criar().ComTexto("--------------------------------").IsCentralizado()));

            // Column header for the item rows. The 4:1 weight leaves most of the width to the
            // description.
            impressao.Add(InformacaoImpressao
                .Criar()
                .Add(Coluna.Criar().ComTexto("# CÓDIGO  DESCRIÇÃO QTD  UNIT (TRIB)*").ComPeso(4))
                .Add(Coluna.Criar().ComTexto("TOTAL").IsAlinhadoDireita()));

            foreach (var produto in cFe.Produtos)
            {
                // The barcode is printed when it is present and non-empty; otherwise the internal
                // product code is printed.
                var codigo = produto.CodigoBarras.ToStringEmptyWhenNull().Length > 0 ? produto.CodigoBarras : produto.Codigo;

                // At 80mm each item fits on one row with the total in its own column. Narrower
                // widths use two rows per item plus a separator.
                if (larguraImpressora == LarguraImpressoMobile._80mm)
                {
                    // Quantity prints with up to four decimals, and the unit price with two to
                    // four decimals, in the current culture. For example, quantity 2, unit "UN"
                    // and price 3.456 print as 2UNx3.456, followed by the item's approximate tax
                    // in parentheses.
                    impressao.Add(InformacaoImpressao
                        .Criar()
                        .Add(Coluna.Criar().ComTexto($"{produto.NumeroItem} {codigo} {produto.Descricao.ToUpper()} {produto.Quantidade:#0.####}{produto.UnidadeMedida}x{produto.PrecoUnitario:#0.00##} ({produto.Imposto.ValorImpostoAproximado:n2})=").ComPeso(4))
                        .Add(Coluna.Criar().ComTexto($"{produto.ValorTotal:n2}").IsAlinhadoDireita()));
                }
                else
                {
                    var linha = $"{produto.NumeroItem} {codigo} {produto.Descricao.ToUpper()}";

                    impressao.Add(InformacaoImpressao.Criar().Add(
                        Coluna.Criar().ComTexto(linha).ComPeso(4)));
                    impressao.Add(InformacaoImpressao.Criar().Add(
                        Coluna.Criar().ComTexto($"{produto.Quantidade:#0.####}{produto.UnidadeMedida}x{produto.PrecoUnitario:#0.00##} ({produto.Imposto.ValorImpostoAproximado:n2})={produto.ValorTotal:n2}").IsAlinhadoDireita()));
                    impressao.Add(InformacaoImpressao.Criar().Add(Coluna.Criar().ComTexto("--------------------------------")));
                }
            }

            impressao.Add(InformacaoImpressao.Criar().Add(Coluna.Criar().ComTexto("--------------------------------").IsCentralizado()));
            impressao.Add(InformacaoImpressao
                .Criar()
                .Add(Coluna.Criar().ComTexto("SUBTOTAL").ComPeso(3))
                .Add(Coluna.Criar().ComTexto(cFe.TotalBruto.ToString("c2")).IsAlinhadoDireita()));

            // The discount shown combines the subtotal discount and every item's own discount. The
            // row appears only when that sum is positive.
            var desconto = cFe.DescontoSubtotal + cFe.Produtos.Sum(x => x.ValorDesconto);
            if (desconto > 0)
            {
                impressao.Add(InformacaoImpressao
                    .Criar()
                    .Add(Coluna.Criar().ComTexto("DESCONTO"))
                    .Add(Coluna.Criar().ComTexto(desconto.ToString("c2")).IsAlinhadoDireita()));
            }

            if (cFe.AcrescimoSubtotal > 0)
            {
                impressao.Add(InformacaoImpressao
                    .Criar()
                    .Add(Coluna.Criar().ComTexto("ACRÉSCIMO"))
                    .Add(Coluna.Criar().ComTexto(cFe.AcrescimoSubtotal.ToString("c2")).IsAlinhadoDireita()));
            }

            // The total comes straight from the CF-e and is not recomputed from the rows above.
            impressao.Add(InformacaoImpressao
                .Criar()
                .Add(Coluna.Criar().ComTexto("TOTAL").ComDestaque())
                .Add(Coluna.Criar().ComTexto(cFe.Total.ToString("c2")).IsAlinhadoDireita().ComDestaque()));

            impressao.Add(InformacaoImpressao.Criar().Add(Coluna.Criar().ComTexto("--------------------------------").IsCentralizado()));
            impressao.Add(InformacaoImpressao.Criar().Add(Coluna.Criar().ComTexto("MEIOS DE PGTO")));

            // One row per payment method, printed in the order the CF-e lists them.
            foreach (var pgto in cFe.Pagamentos)
            {
                impressao.Add(
                    InformacaoImpressao
                    .Criar()
                    .Add(Coluna.Criar().ComTexto(pgto.Descricao))
                    .Add(Coluna.Criar().ComTexto(pgto.Valor.ToString("c2")).IsAlinhadoDireita()));
            }

            // The change row and its separator appear only when the change is positive.
            if (cFe.Troco > 0)
            {
                impressao.Add(InformacaoImpressao
                    .Criar()
                    .Add(Coluna.Criar().ComTexto("TROCO"))
                    .Add(Coluna.Criar().ComTexto(cFe.Troco.ToString("c2")).IsAlinhadoDireita()));
                impressao.Add(InformacaoImpressao.Criar().Add(Coluna.Criar().ComTexto("--------------------------------").IsCentralizado()));
            }

            // Every regime other than RegimeNormal gets the Simples Nacional ICMS notice.
            if (emitente.RegimeTributario.IsNot<RegimeNormal>())
            {
                impressao.Add(InformacaoImpressao.Criar().Add(Coluna.Criar().ComTexto("ICMS a ser recolhido conforme LC123/2006 - Simples Nacional")));
                impressao.Add(InformacaoImpressao.Criar().Add(Coluna.Criar().ComTexto("--------------------------------").IsCentralizado()));
            }

            // The Any check keeps the closing separator from printing when there are no
            // tax-authority notes.
            if (cFe.ObservacoesFisco.Any())
            {
                foreach (var item in cFe.ObservacoesFisco)
                {
                    impressao.Add(InformacaoImpressao.Criar().Add(Coluna.Criar().ComTexto(item.Texto)));
                }

                impressao.Add(InformacaoImpressao.Criar().Add(Coluna.Criar().ComTexto("--------------------------------").IsCentralizado()));
            }

            // The delivery block is printed only when a delivery street is present. The recipient
            // shown is the customer name.
            if (string.IsNullOrEmpty(cFe.LogradouroEntrega) == false)
            {
                impressao.Add(InformacaoImpressao.Criar().Add(Coluna.Criar().ComTexto("DADOS PARA ENTREGA")));
                impressao.Add(InformacaoImpressao.Criar().Add(Coluna.Criar().ComTexto($"Destinatário: {cFe.NomeCliente}")));
                impressao.Add(InformacaoImpressao.Criar().Add(Coluna.Criar().ComTexto($"{cFe.LogradouroEntrega}, {cFe.NumeroEntrega} - {cFe.ComplementoEntrega} - {cFe.BairroEntrega} {$"{cFe.MunicipioEntrega}-{cFe.UfEntrega}".ToUpper()}")));
                impressao.Add(InformacaoImpressao.Criar().Add(Coluna.Criar().ComTexto("--------------------------------").IsCentralizado()));
            }

            impressao.Add(InformacaoImpressao.Criar().Add(Coluna.Criar().ComTexto("OBSERVAÇÕES DO CONTRIBUINTE")));

            // Sums the approximate tax of all items for the total tax line.
            impressao.Add(InformacaoImpressao
                .Criar()
                .Add(Coluna.Criar().ComTexto("Valor aproximado dos tributos").ComPeso(3))
                .Add(Coluna.Criar().ComTexto(cFe.Produtos.Sum(x => x.Imposto.ValorImpostoAproximado).ToString("c2")).IsAlinhadoDireita()));

            impressao.Add(InformacaoImpressao.Criar().Add(Coluna.Criar().ComTexto("(conforme lei federal 12.741/2012)")));
            impressao.Add(InformacaoImpressao.Criar().Add(Coluna.Criar().ComTexto("*Valor aproximado dos tributos do item")));
            impressao.Add(InformacaoImpressao.Criar().Add(Coluna.Criar().ComTexto(cFe.InformacaoAdicional.Texto)));
            impressao.Add(InformacaoImpressao.Criar().Add(Coluna.Criar().ComTexto("--------------------------------").IsCentralizado()));

            impressao.Add(InformacaoImpressao.Criar().Add(Coluna.Criar().ComTexto($"SAT No.: {cFe.NumeroSerie}").IsCentralizado().ComDestaque()));
            impressao.Add(InformacaoImpressao.Criar().Add(Coluna.Criar().ComTexto($"{cFe.DataEmissao:d} - {cFe.HoraEmissao:T}").IsCentralizado().ComDestaque()));

            // The extracted access key is printed in groups of four characters. Positions 0 to 23
            // go on the first line as six groups, and positions 24 to 43 go on the second line as
            // five groups.
            var chaveAcesso = HelperString.ExtrairChaveDfe(cFe.ChaveAcesso);

            impressao.Add(InformacaoImpressao.Criar().Add(Coluna.Criar().ComTexto(
                $"{chaveAcesso.CopiarTexto(0, 4, true)} {chaveAcesso.CopiarTexto(4, 4, true)} {chaveAcesso.CopiarTexto(8, 4, true)} {chaveAcesso.CopiarTexto(12, 4, true)} {chaveAcesso.CopiarTexto(16, 4, true)} {chaveAcesso.CopiarTexto(20, 4, true)}").IsCentralizado()));
            impressao.Add(InformacaoImpressao.Criar().Add(Coluna.Criar().ComTexto(
                $"{chaveAcesso.CopiarTexto(24, 4, true)} {chaveAcesso.CopiarTexto(28, 4, true)} {chaveAcesso.CopiarTexto(32, 4, true)} {chaveAcesso.CopiarTexto(36, 4, true)} {chaveAcesso.CopiarTexto(40, 4, true)}").IsCentralizado()));

            // The key is split into two barcodes: the first 22 characters, then the 22 characters
            // starting at index 22.
            impressao.Add(InformacaoImpressao.Criar()
                .Add(Coluna.Criar().ComTexto(chaveAcesso.CopiarTexto(22)).IsCodigoBarras().IsCentralizado()));
            impressao.Add(InformacaoImpressao.Criar()
                .Add(Coluna.Criar().ComTexto(chaveAcesso.CopiarTexto(22, 22, true)).IsCodigoBarras().IsCentralizado()));

            impressao.Add(InformacaoImpressao
                .Criar()
                .Add(Coluna.Criar().ComTexto(cFe.RetornarInformacaoQrCode()).IsQrCode().IsCentralizado()));

            // Any missing link in the address chain yields null. Null is not 35, so the second app
            // name is chosen in that case.
            var codigoIbgeUf = emitente.Carteira?.EnderecoPrincipal?.To<EnderecoNacional>()?.Municipio?.Uf?.CodigoIbge;
            var aplicativo = codigoIbgeUf == 35 ? "De olho na nota" : "Sua nota tem valor";

            impressao.Add(InformacaoImpressao.Criar().Add(Coluna.Criar().ComTexto($"Consulte o QR Code pelo aplicativo \"{aplicativo}\", disponível na AppStore (Apple) e PlayStore (Android)")));
            impressao.Add(InformacaoImpressao.Criar().Add(Coluna.Criar().ComTexto("--------------------------------").IsCentralizado()));
            impressao.Add(InformacaoImpressao.Criar().Add(Coluna.Criar().ComTexto("Sistema ZenriZo " + InformacoesSistema.ObterReleaseSistema()).IsCentralizado()));
            impressao.Add(InformacaoImpressao.Criar().Add(Coluna.Criar().ComTexto("--------------------------------").IsCentralizado()));

            // Attaches the extract number and SAT serial number as the document's number and
            // series.
            impressao.ComInformacaoDocumento(InformacaoDocumento.Criar().ComNumero(cFe.NumeroExtrato).ComSerie(cFe.NumeroSerie));

            return impressao;
        }

        /// <summary>
        /// Renders the CF-e with the report layout for the given width, exports it as a 600 dpi PNG
        /// and returns it as base64. Any exception is logged and null is returned instead.
        /// </summary>
        public string ObterImpressoBase64(CFeDto cfe, Emitente emitente, LarguraImpressoMobile larguraImpressora)
        {
            try
            {
                var stream = new MemoryStream();

                // Covers the three Simples Nacional regimes. Any other regime leaves the flag
                // false.
                var empresaSimplesNacional = emitente.RegimeTributario.Is<SimplesNacional>()
                                             || emitente.RegimeTributario.Is<SimplesNacionalMei>()
                                             || emitente.RegimeTributario.Is<SimplesNacionalMe>();

                // Only 58mm selects the 56/57/58mm layout. Every other width, including 80mm, uses
                // the 79/80mm layout.
                if (larguraImpressora == LarguraImpressoMobile._58mm)
                {
                    // When the emitter's state code cannot be resolved from its main address, 35
                    // is passed instead.
                    var relatorio = ExtratoCfeSatAutorizado56Mm57Mm58Mm.Criar()
                        .ComCFe(cfe)
                        .ComMargemEsquerda(0)
                        .ComRollPaper(true)
                        .ComEmpresaSimplesNacional(empresaSimplesNacional)
                        .ComEmpresaLogadaImagemComprimida(emitente.Imagem)
                        .ComCodigoIbgeUf(emitente.Carteira?.EnderecoPrincipal?.To<EnderecoNacional>()?.Municipio?.Uf?.CodigoIbge ?? 35)
                        .Build()
                        .Processar();

                    relatorio.ExportToImage(stream, new ImageExportOptions() { Resolution = 600, Format = ImageFormat.Png });
                }
                else
                {
                    var relatorio = ExtratoCfeSatAutorizado79Mm80Mm.Criar()
                        .ComCFe(cfe)
                        .ComMargemEsquerda(0)
                        .ComRollPaper(true)
                        .ComEmpresaSimplesNacional(empresaSimplesNacional)
                        .ComEmpresaLogadaImagemComprimida(emitente.Imagem)
                        .ComCodigoIbgeUf(emitente.Carteira?.EnderecoPrincipal?.To<EnderecoNacional>()?.Municipio?.Uf?.CodigoIbge ?? 35)
                        .Build()
                        .Processar();

                    relatorio.ExportToImage(stream, new ImageExportOptions() { Resolution = 600, Format = ImageFormat.Png });
                }

                var base64 = Convert.ToBase64String(stream.GetBuffer());

                return base64;
            }
            catch (Exception ex)
            {
                // Only the exception message is logged, not the full exception.
                LoggerFactory.CreateLog().LogError("Erro ao gerar impressão base64", ex.Message);

                return null;
            }
        }

        /// <summary>
        /// Looks up the movement by the parsed id and regenerates its SAT XML from the stored
        /// files. It projects that XML into a CF-e DTO and reuses the same receipt builder. Returns
        /// null when no movement is found.
        /// </summary>
        public Impressao ObterImpressoPorDocumentoFiscalId(Emitente empresa, string documentoFiscalId, LarguraImpressoMobile larguraImpressao)
        {
            var cupomFiscalEletronico = _movimentacaoRepositoryRead.GetById(documentoFiscalId.TryParseReferencia());
            if (cupomFiscalEletronico.IsNotNull())
            {
                // The XML is located by the movement's company CPF/CNPJ, the access key extracted
                // from the coupon, the emission date and time, and the Convertida flag. A null
                // result becomes an empty string.
                var xmlCfe = new GeradorArquivos(cupomFiscalEletronico.Empresa.CpfCnpj)
                    .ObterXmlSat(HelperString.ExtrairChaveDfe(cupomFiscalEletronico.To<CupomFiscalEletronico>().ChaveAcesso), cupomFiscalEletronico.DataHoraEmissao, cupomFiscalEletronico.Convertida)
                    .ToStringEmptyWhenNull();
                // The receipt uses the caller's emitente for the regime, address and logo, not the
                // company stored on the movement.
                return ObterCupomFiscalEletronico(xmlCfe.ProjectedAsCFeDto(), empresa, larguraImpressao);
            }

            return null;
        }
    }
}
