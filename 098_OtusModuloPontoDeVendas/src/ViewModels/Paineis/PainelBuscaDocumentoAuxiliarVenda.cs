/*
 * Lists sales documents returned by a search and lets the user check them in the list. On Enter,
 * it fetches the chosen movements in full, returns to the previous panel and emits a fiscal
 * document for each one. It can also copy their observations into PainelObservacao. CtrlPCommand
 * prints the highlighted document on a background task. On ECF or PafNfceService emitters it
 * prints as plain managerial-report lines; otherwise it prints a report object sized to the
 * configured paper roll. On ECF emitters a reprint check runs before printing, and the device data
 * is recorded afterwards. Lista, Seletor, both services and the DadosSistema settings are the
 * state these steps share.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.KeyGesture;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.Reports.Dav;
using Otus.Infraestrutura.Reports.DavOs;
using Otus.Infraestrutura.Reports.Orcamento;
using Otus.Modulo.PontoDeVendas.Interfaces;
using Otus.Modulo.PontoDeVendas.Services;
using Otus.Modulo.PontoDeVendas.Views.Paineis;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
    /// <summary>
    /// Search panel whose rows are DocumentoAuxiliarVendaLocal items. The base class's Informacao
    /// object runs searches and raises the event handled in InformacaoOnPesquisouEvent.
    /// </summary>
    public class PainelBuscaDocumentoAuxiliarVenda : PainelBuscaBase<PainelBuscaDocumentoAuxiliarVenda,
                                                                     DocumentoAuxiliarVendaLocal,
                                                                     InformacaoBuscaDocumentoAuxiliarVenda>,
                                                     IAtalhos,
                                                     IPainelBusca,
                                                     IPainelBuscaService<DocumentoAuxiliarVendaLocal>,
                                                     IPainelLista<DocumentoAuxiliarVendaLocal>,
                                                     IItemMenuRibbon,
                                                     ITitulo,
                                                     IMenuRibbon
    {
        /// <summary>
        /// Emitter used to decide the print format, to print, and to read the ECF device counters.
        /// It is only assigned by the constructor that takes services.
        /// </summary>
        private readonly IEmissorService _emissorService;

        /// <summary>
        /// Sets neither service and creates no commands or list header.
        /// </summary>
        public PainelBuscaDocumentoAuxiliarVenda() { }

        /// <summary>
        /// Wires the commands before the header is set. Service is used for the ECF update, while
        /// fetches go through DadosSistema.GetService().
        /// </summary>
        public PainelBuscaDocumentoAuxiliarVenda(IWService service, 
                                                 IEmissorService emissorService,
                                                 Seletor<IPainel> seletor)
            : base(seletor)
        {
            _emissorService = emissorService;

            Service = service;

            // No can-execute predicate is given, so ImprimirDav checks for a highlighted item
            // itself.
            CtrlPCommand = new CustomDelegateCommand(new KeyGestureControl(System.Windows.Input.Key.P), ImprimirDav);
            // Insert and CtrlA are enabled only while PodeSelecionarCheckBox is true, which
            // guarantees that Lista.ItemSelecionado exists when Selecionar runs.
            InsertCommand = new DelegateCommand(Selecionar, () => PodeSelecionarCheckBox);
            CtrlACommand = new CustomDelegateCommand(new KeyGestureControl(System.Windows.Input.Key.A), SelecionarTodos, () => PodeSelecionarCheckBox);

            Lista.SetarCabecalho(Cabecalho<CabecalhoDocumentoAuxiliarVenda>.Criar());
        }

        private void Selecionar()
        {
            // Toggles the check mark of the highlighted row: checked becomes unchecked and vice
            // versa.
            Lista.ItemSelecionado.Selecionado = !Lista.ItemSelecionado.Selecionado;
        }

        private void SelecionarTodos()
        {
            // Only ever checks rows. Nothing here clears all checks at once; unchecking is done
            // one row at a time with Selecionar.
            foreach (var item in Lista.Itens)
                item.Selecionado = true;
        }

        public bool PodeSelecionarCheckBox
        {
            get
            {
                // False when the list is null or has no highlighted row, which disables both
                // selection commands.
                if (Lista == null || !Lista.PossuiItemSelecionado)
                    return false;

                return true;
            }
        }

        /// <summary>
        /// Runs after each search and replaces the list contents instead of appending to them.
        /// </summary>
        protected override void InformacaoOnPesquisouEvent(object sender, IEnumerable<DocumentoAuxiliarVendaLocal> lista)
        {
            Lista.Limpar();

            // Attaches the print command to each result before it enters the list, so every row
            // carries CtrlPCommand.
            foreach (var item in lista)
                item.ComCommand(CtrlPCommand);

            Lista.Adicionar(lista);

            // Highlights the first row, so PossuiItemSelecionado is normally true after a search
            // that returned results.
            Lista.PosicionarNoPrimeiro();

            Pesquisou = true;
        }

        public override string Titulo { get { return "Importar DAV"; } }

        /// <summary>
        /// Import flow. It resolves which movements to import, leaves this panel, emits them one by
        /// one, then optionally carries their observations over.
        /// </summary>
        public override void EnterMethod()
        {
            List<MovimentacaoDto> movimentacoesAImportar = new List<MovimentacaoDto>();

            // Sends the ids of all checked rows and blocks on .Result until the service replies.
            // The call is made even when nothing is checked, in which case an empty id sequence is
            // sent.
            var movimentacao = DadosSistema.GetService().Canal<IMovimentacaoSaidaModuleService, Task<IEnumerable<MovimentacaoDto>>>(
                service => service.ObterMovimentacoesPreenchidasPorReferencia(
                    Lista.Itens.Where(x => x.Selecionado).Select(a => a.ResumoMovimentacao.Id))).Result;

            movimentacoesAImportar.AddRange(movimentacao);

            // This check comes after the first fetch, so the fetch already ran before an empty
            // highlight is detected.
            if (!Lista.PossuiItemSelecionado)
                return;

            // Fallback when no checked rows produced movements. Example: nothing checked and row X
            // highlighted gives a second fetch for [X], and its first result becomes the only
            // movement imported.
            if (!movimentacoesAImportar.Any())
            {
                var idMovimentacao = new List<string>() {Lista.ItemSelecionado.ResumoMovimentacao.Id};
                var movimentacaoSelecionada =  DadosSistema.GetService().Canal<IMovimentacaoSaidaModuleService, Task<IEnumerable<MovimentacaoDto>>>(
                    service => service.ObterMovimentacoesPreenchidasPorReferencia(idMovimentacao)).Result;

                movimentacoesAImportar.Add(movimentacaoSelecionada.FirstOrDefault());
            }

            // Returns to the previous panel before emitting, so the emissions run against
            // PainelDocumentoFiscal after this panel has been left.
            Seletor.Voltar();

            movimentacoesAImportar.ForEach(item =>
            {
                // One EmitirDocumentoFiscal call per movement, in the order the service returned
                // them.
                Seletor.Get<PainelDocumentoFiscal>().EmitirDocumentoFiscal(item);
            });

            // Joins the observations with Environment.NewLine, and null observations join as empty
            // text. Example: "A" and null give "A" followed by a newline. That is not whitespace,
            // so the question is asked.
            var observacoes = string.Join(Environment.NewLine, movimentacoesAImportar.Select(x => x.Observacao));

            // The question is skipped entirely when every observation is empty or whitespace.
            if (!string.IsNullOrWhiteSpace(observacoes) && DialogoFactory.MostrarDialogoSimNao("Deseja utilizar a observação do documento importado na NFC-e/NF-e?", false, 0, HorizontalAlignment.Center) == MessageBoxResult.Yes)
            {
                // Loads the joined text first, so that the F2 command that follows acts on it.
                Seletor.Get<PainelObservacao>().Reload(observacoes);
                Seletor.Get<PainelObservacao>().F2Command.Execute(1);
            }
        }

        /// <summary>
        /// Built anew on every read. It lists the shortcuts shown to the user.
        /// </summary>
        public IReadOnlyCollection<string> Atalhos => new List<string>() { "[ Enter ] Selecionar", "[ Ctrl + P ] Imprimir" };

        /// <summary>
        /// A single ribbon entry that reuses the gesture description of CtrlPCommand and invokes
        /// the same command.
        /// </summary>
        public IEnumerable<ItemMenuAtalho> MenuRibbon
        {
            get
            {
                return new List<ItemMenuAtalho>()
                {
                    new ItemMenuAtalho(CtrlPCommand.KeyGesture.Descricao, "Imprimir", CtrlPCommand)
                };
            }
        }

        /// <summary>
        /// async void handler. It shows the loader, does the lookup and printing on a thread-pool
        /// task, and then hides the loader on the UI context.
        /// </summary>
        private async void ImprimirDav()
        {
            LoaderProcessoService.MostrarLoader("Imprimimdo DAV...");

            await Task.Factory
                .StartNew(() =>
                {
                    // Returns without printing when no row is highlighted. The continuation still
                    // runs and hides the loader.
                    if (!Lista.PossuiItemSelecionado)
                        return;

                    // Prints only the highlighted row, never the checked set, and fetches the full
                    // movement again by its id.
                    var idsMovimentacoes = new List<string>() { Lista.ItemSelecionado.ResumoMovimentacao.Id };
                    var movimentacao = DadosSistema.GetService().Canal<IMovimentacaoSaidaModuleService, Task<IEnumerable<MovimentacaoDto>>>(
                            service => service.ObterMovimentacoesPreenchidasPorReferencia(idsMovimentacoes)).Result;

                    // Any exception thrown here, such as the ECF reprint refusal, faults the task
                    // instead of reaching the caller.
                    ProcessarImpressao(movimentacao.FirstOrDefault());
                }).ContinueWith(task =>
                {
                    // Runs on the captured UI synchronization context, so the loader is hidden and
                    // the error is shown on the UI thread whether or not the task failed.
                    LoaderProcessoService.EsconderLoader();

                    if (task.IsFaulted)
                        HelperException.ShowLastException(task.Exception);
                }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        /// <summary>
        /// Order matters. The ECF reprint check can throw before anything is printed, and the ECF
        /// print data is recorded only after a print completes without error.
        /// </summary>
        private void ProcessarImpressao(MovimentacaoDto movimentacao)
        {
            VerificarDavImpressoEcf(movimentacao);

            // ECF emitters and PafNfceService receive text lines for a managerial report; every
            // other emitter receives a formatted IRelatorio.
            if (_emissorService.Tipo == TipoMovimentacao.Ecf || _emissorService.Is<PafNfceService>())
            {
                switch (movimentacao.Tipo)
                {
                    // Venda and Dav share the same DAV layout.
                    case TipoMovimentacao.Venda: case TipoMovimentacao.Dav:
                    {
                        _emissorService.ImprimirRelatorioGerencialDav(RetornarInformacoesRelatorioGerencialDav(movimentacao));
                        break;
                    }

                    case TipoMovimentacao.OrcamentoVenda: 
                    {
                        _emissorService.ImprimirRelatorioGerencialDavOrcamento(RetornarInformacoesRelatorioGerencialDav(movimentacao));
                        break;
                    }
                    
                    // Service orders use a separate line builder that adds object, priority and
                    // date details.
                    case TipoMovimentacao.OrdemServico: 
                    {
                        _emissorService.ImprimirRelatorioGerencialDavOs(RetornarInformacoesRelatorioGerencialDavOs(movimentacao));
                        break;
                    }   
                }
            }
            else
            {
                // Each document type maps to a roll-size-specific report object. A type outside
                // these four prints nothing, yet AtualizarDavImpressoEcf still runs afterwards.
                switch (movimentacao.Tipo)
                {
                    case TipoMovimentacao.Venda:
                    case TipoMovimentacao.Dav:
                        {
                            _emissorService.ImprimirRelatorioGerencialDavEOrcamentoEDavOs(RetornarImpressoDav(movimentacao));
                            break;
                        }

                    case TipoMovimentacao.OrcamentoVenda:
                        {
                            _emissorService.ImprimirRelatorioGerencialDavEOrcamentoEDavOs(RetornarImpressoOrcamento(movimentacao));
                            break;
                        }

                    case TipoMovimentacao.OrdemServico:
                        {
                            _emissorService.ImprimirRelatorioGerencialDavEOrcamentoEDavOs(RetornarImpressoDavOs(movimentacao));
                            break;
                        }
                }
            }

            // For ECF emitters this stores the device identifiers and counter against the
            // movement.
            AtualizarDavImpressoEcf(movimentacao);

        }

        /// <summary>
        /// Applies only to ECF emitters. A document already printed by ECF may be printed again
        /// only on its issue date. Example: issued yesterday with ImpressoEcf set throws, while
        /// issued today passes.
        /// </summary>
        private void VerificarDavImpressoEcf(MovimentacaoDto movimentacao)
        {
            if (_emissorService.Tipo != TipoMovimentacao.Ecf)
                return;

            if (movimentacao.ImpressoEcf)
            {
                if (movimentacao.DataHoraEmissao.Date != DateTime.Today.Date)
                    throw new Exception("É vedada a re-impressão de DAV impresso por ECF.");
             }
        }

        /// <summary>
        /// Does nothing for non-ECF emitters. Otherwise it reads five values from the device and
        /// sends them with the movement id.
        /// </summary>
        private void AtualizarDavImpressoEcf(EntityBaseDto movimentacao)
        {
            try
            {
                if (_emissorService.Tipo != TipoMovimentacao.Ecf)
                    return;

                var numeroFabricacao = _emissorService.RetornarNumeroFabricacao();
                var mfAdicional = _emissorService.RetornarMfAdicional();
                var marcaEcf = _emissorService.RetornarMarcaEcf();
                var modeloEcf = _emissorService.RetornarModelo();
                var coo = _emissorService.RetornarContadorOrdemOperacao();

                // Uses the injected Service rather than DadosSistema.GetService().
                Service.Canal<IMovimentacaoSaidaModuleService>(service => service.AtualizarDavImpressoEcf(numeroFabricacao, mfAdicional, marcaEcf, modeloEcf, coo, movimentacao.Id));
            }
            catch (Exception ex)
            {
                // Wraps any failure in a new exception that carries only the original message, not
                // the original exception as inner, so the caller sees the prefixed text.
                throw new Exception("Erro ao atualizar as informações do DAV impresso.\n" + ex.Message);
            }
        }

        /// <summary>
        /// Any roll size other than Tamanho66Milimetros selects the 79/80 mm layout; only the 66 mm
        /// setting selects the 56/57/58 mm class. The same rule applies to the two methods below.
        /// </summary>
        private IRelatorio RetornarImpressoOrcamento(MovimentacaoDto movimentacao)
        {
            if (DadosSistema.TamanhoBobina != TamanhoBobina.Tamanho66Milimetros)
                return new RelatorioOrcamento79Mm80Mm(movimentacao, DadosSistema.ImprimirItemResumidoEm40Colunas,
                                                                    DadosSistema.MargemEsquerdaImpressoraNaoFiscal,
                                                                    DadosSistema.RollPaper);

            return new RelatorioOrcamento56Mm57Mm58Mm(movimentacao, DadosSistema.MargemEsquerdaImpressoraNaoFiscal,
                                                                    DadosSistema.ImprimirItemResumidoEm40Colunas,
                                                                    DadosSistema.RollPaper);
        }

        /// <summary>
        /// Builds the DAV report for Venda and Dav movements, passing the three print settings in
        /// the same order to both size variants.
        /// </summary>
        private IRelatorio RetornarImpressoDav(MovimentacaoDto movimentacao)
        {
            if (DadosSistema.TamanhoBobina != TamanhoBobina.Tamanho66Milimetros)
                return new RelatorioDav79Mm80Mm(movimentacao, DadosSistema.ImprimirItemResumidoEm40Colunas,
                                                              DadosSistema.MargemEsquerdaImpressoraNaoFiscal,
                                                              DadosSistema.RollPaper);

            return new RelatorioDav56Mm57Mm58Mm(movimentacao, DadosSistema.ImprimirItemResumidoEm40Colunas,
                                                              DadosSistema.MargemEsquerdaImpressoraNaoFiscal,
                                                              DadosSistema.RollPaper);
        }

        /// <summary>
        /// Builds the service-order report for non-ECF emitters, choosing the size variant by the
        /// same roll rule.
        /// </summary>
        private IRelatorio RetornarImpressoDavOs(MovimentacaoDto movimentacao)
        {
            if (DadosSistema.TamanhoBobina != TamanhoBobina.Tamanho66Milimetros)
                return new RelatorioDavOs79Mm80Mm(movimentacao, DadosSistema.ImprimirItemResumidoEm40Colunas,
                                                                DadosSistema.MargemEsquerdaImpressoraNaoFiscal,
                                                                DadosSistema.RollPaper);

            return new RelatorioDavOs56Mm57Mm58Mm(movimentacao, DadosSistema.ImprimirItemResumidoEm40Colunas,
                                                                DadosSistema.MargemEsquerdaImpressoraNaoFiscal,
                                                                DadosSistema.RollPaper);
        }

        /// <summary>
        /// Builds the managerial-report lines for DAVs and quotes: a header, customer block, two
        /// lines per item, total, optional observations, installments and footer.
        /// </summary>
        private IEnumerable<string> RetornarInformacoesRelatorioGerencialDav(MovimentacaoDto movimentacao)
        {
            // The document number is zero-padded to 13 digits, for example 42 becomes
            // 0000000000042. Municipality and state fall back to empty text when absent.
            var dadosImpressao = new List<string>()
            {
                "NAO E VALIDO COMO RECIBO E COMO GARANTIA DE MERCADORIA - NAO COMPROVA PAGAMENTO",
                $"N. Documento: {movimentacao.Numero:0000000000000}",
                $"Situacao: {movimentacao.Situacao.Descricao}",
                "---------------------------------------",
                movimentacao.Empresa.Nome,
                movimentacao.Empresa.CpfCnpj,
                "---------------------------------------",
                $"Destinatario: {movimentacao.Pessoa.Nome}",
                $"CNPJ/CPF: {movimentacao.Pessoa.CpfCnpj}",
                $"End.: {movimentacao.Pessoa.EnderecoPrincipal.Logradouro}",
                $"N.: {movimentacao.Pessoa.EnderecoPrincipal.Numero}",
                $"Bairro.: {movimentacao.Pessoa.EnderecoPrincipal.Bairro}",
                $"Compl.: {movimentacao.Pessoa.EnderecoPrincipal.Complemento}",
                $"Cidade: {movimentacao.Pessoa.EnderecoPrincipal.Municipio?.Nome ?? string.Empty}",
                $"UF: {movimentacao.Pessoa.EnderecoPrincipal.Municipio?.UF?.Sigla ?? string.Empty}",
                $"CEP: {movimentacao.Pessoa.EnderecoPrincipal.Cep}",
                "---------------------------------------",
                "Item Codigo   Nome",
                "Und Qtd        Vl.Unit.  D/A R$  Vl.Total R$"
            };

            foreach (var item in movimentacao.Itens)
            {
                // Item number in three digits padded to 4 (7 becomes "007 "), then the code padded
                // to 10. PadRight never truncates, so longer values push later columns right.
                var itemNome = $"{item.Numero.ToString("000").PadRight(4)}{item.ProdutoServico.CodigoInterno.PadRight(10)}";
                // In PAF mode a cancelled item is marked inline: the 11 characters of
                // "(Cancelado)" plus a description padded to 15 keep the same 26-character minimum
                // as the normal case.
                itemNome += item.Cancelado && DadosSistema.IsPaf
                    ? $"(Cancelado){item.ProdutoServico.Descricao.PadRight(15)}"
                    : item.ProdutoServico.Descricao.PadRight(26);

                if (!item.ObservacaoDigitada.IsNullOrEmpty())
                    itemNome += $"OBS: {item.ObservacaoDigitada}";

                dadosImpressao.Add(itemNome);
                // Second item line, with columns padded to 4, 11, 10, 8 and 12 characters.
                // Example: a quantity of 1.5 renders as 1.500 in the current culture, padded to
                // 11.
                dadosImpressao.Add($"{item.UnidadeMedida.Sigla.PadRight(4)}{item.Quantidade.ToString("#,#####0.000").PadRight(11)}{item.PrecoUnitario.ToString("#,#####0.00").PadRight(10)}{item.DescontoDigitado.ToString("#,###0.00").PadRight(8)}{item.TotalLiquido.ToString("#,#######0.00").PadRight(12)}");

                // The salesperson line is added only when the item's salesperson is not the
                // PessoaDtoNull placeholder.
                if(item.VendedorResponsavel.IsNot<MelriRa.Application.Main.Dto.Cadastros.Pessoas.PessoaDtoNull>())
                    dadosImpressao.Add($"Vendedor: {item.VendedorResponsavel.Nome}");

                // Outside PAF mode, cancellation is shown as a separate line instead of inline.
                if (item.Cancelado && !DadosSistema.IsPaf)
                    dadosImpressao.Add($"Cancelado item: {item.Numero:000}");
            }

            dadosImpressao.Add("---------------------------------------");
            // C2 formats with the current culture's currency symbol and two decimals.
            dadosImpressao.Add($"TOTAL: {movimentacao.Total:C2}");
            dadosImpressao.Add("---------------------------------------");

            if (!movimentacao.Observacao.IsNullOrEmpty())
            {
                dadosImpressao.Add($"OBSERVAÇÕES: {movimentacao.Observacao}");
                dadosImpressao.Add("---------------------------------------");
            }

            dadosImpressao.Add("Forma de pagamento");
            dadosImpressao.Add("Parcela  Vencimento            Valor R$");
            
            // One line per installment, with order, due date and value padded to 9, 26 and 10
            // characters.
            foreach (var itemPagamento in movimentacao.PagamentosRecebimentos)
                dadosImpressao.Add($"{itemPagamento.Ordem.ToString().PadRight(9)}{itemPagamento.DataVencimento.ToString("dd/MM/yyyy").PadRight(26)}{itemPagamento.Valor.ToString("#,#####0.00").PadRight(10)}");

            dadosImpressao.Add("---------------------------------------");
            dadosImpressao.Add("   E VEDADA A AUTENTICACAO DESTE DOCUMENTO   ");
            dadosImpressao.Add("            NAO E DOCUMENTO FISCAL           ");

            return dadosImpressao;
        }

        /// <summary>
        /// Builds the service-order lines. The status is always printed as Concluido, each object
        /// gets a detail block, and items are regrouped by product code.
        /// </summary>
        private IEnumerable<string> RetornarInformacoesRelatorioGerencialDavOs(MovimentacaoDto movimentacao)
        {
            var dadosImpressao = new List<string>()
            {
                "NAO E VALIDO COMO RECIBO E COMO GARANTIA DE MERCADORIA - NAO COMPROVA PAGAMENTO",
                $"N. Documento: {movimentacao.Numero:0000000000000}",
                "Situacao: Concluido",
                $"Prioridade: {movimentacao.Prioridade.Descricao}",
                $"Atendimento: {movimentacao.Atendimento.Descricao}"
            };

            foreach (var movObjeto in movimentacao.Objetos)
            {
                dadosImpressao.Add($"Objeto: {movObjeto.Objeto.Descricao}");
                dadosImpressao.Add($"Marca: {movObjeto.Objeto.Marca}");
                dadosImpressao.Add($"Modelo: {movObjeto.Objeto.Modelo}");
                dadosImpressao.Add($"Placa: {movObjeto.Objeto.Placa}");
                dadosImpressao.Add($"Serial: {movObjeto.Objeto.Serial}");
                dadosImpressao.Add($"Renavam: {movObjeto.Objeto.Renavam}");
                dadosImpressao.Add($"Ano de fabricacao: {movObjeto.Objeto.AnoFabricacao}");
                dadosImpressao.Add($"Defeito/Servico solicitado: {movObjeto.Defeito}");
                dadosImpressao.Add($"Diagnostico/Solucao: {movObjeto.Diagnostico}");
                dadosImpressao.Add("---------------------------------------");
            }

            dadosImpressao.Add($"Data/hora recebimento: {movimentacao.DataHoraRecebimento:dd/MM/yyyy - HH:mm:ss}");
            dadosImpressao.Add($"Data/hora prevista: {movimentacao.DataHoraPrevisao:dd/MM/yyyy - HH:mm:ss}");

            // The delivery time is printed only when it is later than DateTime.MinValue, that is,
            // when it has been set.
            if (movimentacao.DataHoraEntrega > DateTime.MinValue)
                dadosImpressao.Add($"Data/hora entrega: {movimentacao.DataHoraEntrega:dd/MM/yyyy - HH:mm:ss}");

            dadosImpressao.Add("---------------------------------------");
            dadosImpressao.Add(movimentacao.Empresa.Nome);
            dadosImpressao.Add(movimentacao.Empresa.CpfCnpj);
            dadosImpressao.Add("---------------------------------------");
            dadosImpressao.Add($"Destinatario: {movimentacao.Pessoa.Nome}");
            dadosImpressao.Add($"CNPJ/CPF: {movimentacao.Pessoa.CpfCnpj}");
            dadosImpressao.Add($"End.: {movimentacao.Pessoa.EnderecoPrincipal.Logradouro}");
            dadosImpressao.Add($"N.: {movimentacao.Pessoa.EnderecoPrincipal.Numero}");
            dadosImpressao.Add($"Bairro.: {movimentacao.Pessoa.EnderecoPrincipal.Bairro}");
            dadosImpressao.Add($"Compl.: {movimentacao.Pessoa.EnderecoPrincipal.Complemento}");
            dadosImpressao.Add($"Cidade: {movimentacao.Pessoa.EnderecoPrincipal.Municipio?.Nome ?? string.Empty}");
            dadosImpressao.Add($"UF: {movimentacao.Pessoa.EnderecoPrincipal.Municipio?.UF?.Sigla ?? string.Empty}");
            dadosImpressao.Add($"CEP: {movimentacao.Pessoa.EnderecoPrincipal.Cep}");
            dadosImpressao.Add("Item Codigo   Nome");
            dadosImpressao.Add("Und Qtd        Vl.Unit.  D/A R$  Vl.Total R$");

            // Each tuple holds the product code, a running sequence number and the text line, so
            // lines can be grouped by code and still keep their original order.
            var list = new List<Tuple<string, int, string>>();

            // j runs across all items rather than restarting per item, so sorting by it within a
            // group reproduces insertion order.
            var j = 0;
            foreach (var item in movimentacao.Itens)
            {
                j++;
                var itemNome = $"{item.Numero.ToString("000").PadRight(4)}{item.ProdutoServico.CodigoInterno.ToString(CultureInfo.InvariantCulture).PadRight(10)}{item.ProdutoServico.Descricao.PadRight(26)}";

                if (!item.ObservacaoDigitada.IsNullOrEmpty())
                    itemNome += $"OBS: {item.ObservacaoDigitada.ToUpper()}";

                list.Add(new Tuple<string, int, string>(item.ProdutoServico.CodigoInterno, j, itemNome));

                j++;
                var itemDescricaoQtd =
                    $"{item.UnidadeMedida.Sigla.ToString(CultureInfo.InvariantCulture).PadRight(4)}{item.Quantidade.ToString("#,#####0.000").PadRight(11)}{item.PrecoUnitario.ToString("#,#####0.00").PadRight(10)}{item.DescontoDigitado.ToString("#,###0.00").PadRight(8)}{item.TotalLiquido.ToString("#,#######0.00").PadRight(12)}";

                list.Add(new Tuple<string, int, string>(item.ProdutoServico.CodigoInterno, j, itemDescricaoQtd));

                // Unlike the DAV builder, the cancellation line is added here regardless of PAF
                // mode.
                if (item.Cancelado)
                {
                    j++;

                    var cancelado = $"Cancelado item: {item.Numero:000}";
                    
                    list.Add(new Tuple<string, int, string>(item.ProdutoServico.CodigoInterno, j, cancelado));
                }

                
            }

            // GroupBy keeps groups in first-occurrence order. Example: items with codes A, B, A
            // print both A items' lines first, then B's.
            foreach (var enumerable in list.GroupBy(item => item.Item1).Select(item => item.ToList().OrderBy(i => i.Item2).Select(tuple => tuple.Item3)))
                dadosImpressao.AddRange(enumerable);

            dadosImpressao.Add("---------------------------------------");
            dadosImpressao.Add($"TOTAL: {movimentacao.Total:C2}");
            dadosImpressao.Add("---------------------------------------");

            if (!movimentacao.Observacao.IsNullOrEmpty())
            {
                // The observation is upper-cased with the current culture before printing.
                dadosImpressao.Add($"OBSERVAÇÕES: {movimentacao.Observacao.ToUpper()}");
                dadosImpressao.Add("---------------------------------------");
            }

            dadosImpressao.Add("Forma de pagamento");
            dadosImpressao.Add("Parcela  Vencimento            Valor R$");

            foreach (var itemPagamento in movimentacao.PagamentosRecebimentos)
                dadosImpressao.Add($"{itemPagamento.Ordem.ToString().PadRight(9)}{itemPagamento.DataVencimento.ToString("dd/MM/yyyy").PadRight(26)}{itemPagamento.Valor.ToString("#,#####0.00").PadRight(10)}");

            dadosImpressao.Add("---------------------------------------");
            dadosImpressao.Add("   E VEDADA A AUTENTICACAO DESTE DOCUMENTO   ");
            dadosImpressao.Add("            NAO E DOCUMENTO FISCAL           ");

            return dadosImpressao;
        }

        /// <summary>
        /// After the base load, it optionally runs the search for the latest records so that the
        /// list opens already filled.
        /// </summary>
        public override void Load()
        {
            base.Load();

            if (DadosSistema.CarregarQuantidadeRegistrosBuscaMovimentacao)
                Informacao.PesquisarUltimosRegistros();
        }

        public CustomDelegateCommand CtrlPCommand { get; set; }
        public CustomDelegateCommand CtrlACommand { get; set; }
        public ICommand InsertCommand { get; set; }

        /// <summary>
        /// F10 gesture for opening this panel from the ribbon. A new instance is created on every
        /// read.
        /// </summary>
        public KeyGestureCustom Key
        {
            get
            {
                return new KeyGestureCustom(System.Windows.Input.Key.F10);
            }
        }

        public string ToolTip { get { return "Importar Pedido de venda/Ordem de serviço/Orçamento"; } }

        /// <summary>
        /// Assigned by the constructor that takes services. It is used only to send the ECF print
        /// update.
        /// </summary>
        public IWService Service { get; protected set; }
    }
}
