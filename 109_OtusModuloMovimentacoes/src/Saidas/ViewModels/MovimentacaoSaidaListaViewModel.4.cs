/*
 * Turns a stock shortfall list into a saved purchase order and can print it, previews the
 * shortfall report, exports a sale's XML and DANFe PDF, and reacts to navigation parameters.
 * Callback stores the supplier in Fornecedor, and CriarItemDto then reads it for every item it
 * builds. The order's observation, the report subtitle and the exported file names all come from
 * Itens.Selecionado, so an item must be selected. Navigation searches run only while
 * _podeSelecionar is set.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Forms;
using DevExpress.XtraReports.UI;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Entradas.SugestaoCompra;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.EntradasModulo;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.OrigensPesquisaMovimentacao;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.Reports;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.Movimentacoes.Base.ViewModels;
using Otus.Modulo.Movimentacoes.Reports;
using Prism.Regions;
using ISelecaoNavigateParameterCallBack = MelriRa.Infrastructure.Crosscutting.Mvvm.Commands.ISelecaoNavigateParameterCallBack;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;

namespace Otus.Modulo.Movimentacoes.Saidas.ViewModels
{
    public partial class MovimentacaoSaidaListaViewModel : ListaMovimentacao<MovimentacaoListaItemViewModel, IMovimentacaoSaidaModuleService, MovimentacaoSaida, IOrigemSaida>
    {
        /// <summary>
        /// Calls the entry, product, person and purchase-order services through _service.Canal and
        /// waits on each result with .Result. Any exception is shown to the user, and the loader is
        /// hidden in finally.
        /// </summary>
        private void Callback(PessoaDto pessoa, IEnumerable<QuantidadeNecessariaDto> quantidadesNecessarias)
        {
            // Must come before the item loop, because CriarItemDto puts Fornecedor on each item as
            // PessoaMovimentacao.
            Fornecedor = pessoa;
            LoaderProcessoService.MostrarLoader("Processando...");
            try
            {
                var movimentacaoDto = new MovimentacaoDto(TipoMovimentacao.PedidoCompra);
                // Asks the entry module for a blank purchase-order DTO, which is then filled with
                // the supplier, the items and an observation.
                var dto = _service.Canal<IMovimentacaoEntradaModuleService, Task<MovimentacaoBaseDto>>(x => x.AtualizarDtoAsync(movimentacaoDto)).Result;
                dto.Pessoa = Fornecedor;
                // Each shortfall line becomes an order suggestion whose quantity to order is that
                // line's DiferencaEstoque.
                var itensPedidoCompraSugestao = quantidadesNecessarias
                    .Select(compraDto => new ItemPedidoCompraSugestaoDto
                    {
                        ProdutoEmpresaReferencia = compraDto.ProdutoEmpresaReferencia,
                        QuantidadePedir = compraDto.DiferencaEstoque,
                        EstoqueNecessario = compraDto.EstoqueNecessario
                    })
                    .ToListEmptyWhenNull();
                var itensDto = new List<ItemDto>();
                var produtosSemPrecoCusto = new List<string>();
                // Only lines with a positive quantity are ordered, so lines with zero or negative
                // quantities produce no item.
                foreach (var item in itensPedidoCompraSugestao.Where(x => x.QuantidadePedir > 0))
                {
                    // Makes one remote lookup per line. If no product comes back, the line is
                    // skipped.
                    var produtoServicoEmpresa = _service.Canal<IProdutoServicoModuleService, IEnumerable<ProdutoServicoEmpresaDto>>(x => x.ObterProdutoServicoEmpresaPorId(new[] { item.ProdutoEmpresaReferencia })).FirstOrDefault();
                    if (produtoServicoEmpresa.IsNull()) continue;
                    // A zero cost does not drop the item. Its name is kept for the warning shown
                    // after saving, and CriarItemDto prices it at the sale price.
                    if (produtoServicoEmpresa.Preco.Custo.Valor == 0)
                    {
                        produtosSemPrecoCusto.Add(produtoServicoEmpresa.ToText);
                    }
                    var dto1 = CriarItemDto(produtoServicoEmpresa, item.QuantidadePedir, item.EstoqueNecessario);
                    // Items that the service returns as ItemDtoNull are dropped before numbering,
                    // so numbers stay consecutive. For example, if the second of three items is
                    // dropped, the rest are numbered 1 and 2.
                    if (dto1.Is<ItemDtoNull>()) continue;
                    dto1.Numero = itensDto.Count + 1;
                    itensDto.Add(dto1);
                }

                dto.ToDo<MovimentacaoDto>(x => x.Itens = itensDto);
                // The observation names the type and number of the selected movement that the
                // shortfall check was run on.
                dto.ToDo<MovimentacaoDto>(x => x.Observacao = $"Pedido de compra gerado a partir da verificação de quantidade do {Itens.Selecionado.Dto.TipoText} número {Itens.Selecionado.Dto.Numero}");


                // The order is saved before any warning or question is shown, so cancelling the
                // print prompt does not undo the save.
                var resultado = _service.Canal<IPedidoCompraModuleService, Task<MovimentacaoDto>>(x => x.AdicionarAsync((MovimentacaoDto)dto)).Result;
                if (produtosSemPrecoCusto.Any())
                {
                    DialogoFactory.MostrarDialogoConfirma($"Os produtos abaixo relacionados serão gerados no pedido de compra com preço de venda, pois não possuem preço de custo:\n{string.Join(Environment.NewLine, produtosSemPrecoCusto)}", false, System.Windows.HorizontalAlignment.Left);
                }
                // If the user declines printing, the method returns here. The finally block still
                // hides the loader.
                if (DialogoFactory.MostrarDialogoSimNao($"Pedido de compra {resultado.Numero} adicionado com sucesso. Deseja imprimir?") != MessageBoxResult.Yes) return;
                // Printing runs on a background task that is not awaited, so the loader is hidden
                // at once. Failures while refreshing the order are handled in the continuation,
                // not in the catch below.
                Task.Factory.StartNew(async () =>
                {
                    await AtualizarDto(resultado).ContinueWith(task =>
                    {
                        // A faulted refresh shows the exception. Otherwise the refreshed order is
                        // printed as a purchase-order report on the non-fiscal printer.
                        if (!task.IsFaulted)
                        {
                            var relatorioPedidoCompra = new RelatorioPedidoCompra(task.Result, _service);
                            _impressoraNaoFiscalService.ImprimirImpressoraNaoFiscalOutrosImpressos(relatorioPedidoCompra);
                        }
                        else
                        {
                            HelperException.ShowLastException(task.Exception);
                        }
                    });
                });
            }
            catch (Exception e)
            {
                HelperException.ShowLastException(e);
            }
            finally
            {
                LoaderProcessoService.EsconderLoader();
            }
        }

        /// <summary>
        /// Builds the item locally, then returns whatever the entry service's CriarItemMovimentacao
        /// gives back, which may be an ItemDtoNull. The logged-in company is fetched again on every
        /// call.
        /// </summary>
        private ItemDto CriarItemDto(ProdutoServicoEmpresaDto produtoServicoEmpresa, decimal quantidade, EstoqueDto estoqueNecessario)
        {
            var pessoaDto = _service.Canal<IPessoaModuleService, PessoaDto>(x => x.ObterPessoaPorId(DadosSistema.EmpresaLogada.Id));
            var itemDto = new ItemDto
            {
                PessoaMovimentacao = Fornecedor,
                ProdutoServicoEmpresaReferencia = produtoServicoEmpresa.Id,
                PrecoUnitarioInformado = (produtoServicoEmpresa.Preco?.Custo?.Valor ?? 0) == 0 ? produtoServicoEmpresa.Preco?.Venda?.Valor ?? 0 : produtoServicoEmpresa.Preco?.Custo?.Valor ?? 0,
                QuantidadeInformada = quantidade,
                Estoque = estoqueNecessario,
                CondicaoEspecial = produtoServicoEmpresa.CondicaoEspecial,
                LimiteDesconto = produtoServicoEmpresa.LimiteDesconto,
                CalculadoPeloSistema = false,
                EmpresaMovimentacao = pessoaDto,
                QuantidadeVendidaMovimentacao = quantidade,
                DepartamentoReferencia = DadosSistema.ObterDepartamentoVenda().DepartamentoVendaReferencia,
                TipoMovimentacao = TipoMovimentacao.PedidoCompra,
            };
            return _service.Canal<IMovimentacaoEntradaModuleService, Task<ItemDto>>(x => x.CriarItemMovimentacao(itemDto)).Result;
        }

        /// <summary>
        /// Builds a landscape report with the shortfall lines as a sub-report, titled for the
        /// selected movement, and opens it in a modal preview.
        /// </summary>
        private void ImprimirQuantidadesNecessarias(IEnumerable<QuantidadeNecessariaDto> quantidadesNecessarias)
        {
            var report = new QuantidadeNecessaria(quantidadesNecessarias).Processar();
            var relatorio = RelatorioPaisagem.Criar().ComEmpresa(DadosSistema.EmpresaLogada).ComTitulo("Quantidade necessária para completar a movimentação").ComSubTitulo($"{Itens.Selecionado.Dto.Tipo.RetornarDescricao()} nº {Itens.Selecionado.Dto.Numero}").ComSubReport(report).Build();
            relatorio.ShowPreviewDialog();
        }

        /// <summary>
        /// Only Venda and VendaConsumidor are handled. Any other type reaches the
        /// NotImplementedException, which the catch shows to the user.
        /// </summary>
        protected override async Task SepararArquivos()
        {
            LoaderProcessoService.MostrarLoader("Processando...");
            try
            {
                switch (Itens.Selecionado.Dto.Tipo)
                {
                    case TipoMovimentacao.Venda:
                    case TipoMovimentacao.VendaConsumidor:
                        var item = await ObterImpressaoDfe(Itens.Selecionado.Dto);
                        var nfeProc = ObterNfeProc(item.DFe);
                        // Venda uses the DANFe layout and VendaConsumidor the NFC-e layout. The
                        // report is built before the user is asked for a folder.
                        var relatorio = Itens.Selecionado.Dto.Tipo == TipoMovimentacao.Venda ? ObterDanfe(nfeProc) : ObterDanfeNfce(nfeProc, 1);
                        var result = DialogoFactory.MostrarDialogoConfirma($"Informe um diretório para salvar o XML e DANFe da {Itens.Selecionado.Dto.Tipo.RetornarDescricaoCurta()}.");
                        // Cancelling either the confirmation or the folder dialog returns without
                        // writing anything.
                        if (result != MessageBoxResult.OK) return;
                        using (var folderBrowserDialog = new FolderBrowserDialog())
                        {
                            var dialogResult = folderBrowserDialog.ShowDialog();
                            if (dialogResult != DialogResult.OK || string.IsNullOrWhiteSpace(folderBrowserDialog.SelectedPath)) return;
                            // Both files are named after the selected movement's access key,
                            // giving "<key>-procNFe.xml" for the stored DFe text and
                            // "<key>-DANFe.pdf" for the report.
                            File.WriteAllText(Path.Combine(folderBrowserDialog.SelectedPath, $"{Itens.Selecionado.Dto.ChaveAcesso}-procNFe.xml"), item.DFe);
                            relatorio.ExportToPdf(Path.Combine(folderBrowserDialog.SelectedPath, $"{Itens.Selecionado.Dto.ChaveAcesso}-DANFe.pdf"));
                        }
                        return;
                }
                throw new NotImplementedException($"SepararArquivos: {Itens.Selecionado.Dto.Tipo.RetornarDescricao()}");
            }
            catch (Exception e)
            {
                HelperException.ShowLastException(e);
            }
            finally
            {
                LoaderProcessoService.EsconderLoader();
            }
        }

        /// <summary>
        /// Each parameter present triggers its own step in order, so several search parameters lead
        /// to several searches. The last one to run decides what is shown.
        /// </summary>
        protected override void OnParametroInformado(object sender, NavigationParameters navigationParameters)
        {
            base.OnParametroInformado(sender, navigationParameters);
            var ocultarCheckbox = navigationParameters["OcultarCheckbox"] as bool? ?? false;
            _selecaoNavigateParameterCallBackWithService = navigationParameters["ISelecaoNavigateParameterCallBack"] as ISelecaoNavigateParameterCallBack;
            // The checkbox shows only when OcultarCheckbox is not true and no selection callback
            // was passed. A callback being present hides it.
            CheckBoxVisibility = ocultarCheckbox ? Visibility.Collapsed : _selecaoNavigateParameterCallBackWithService.IsNull() ? Visibility.Visible : Visibility.Collapsed;

            var dto = navigationParameters["MovimentacaoDto"] as MovimentacaoDto;
            // Only for a VendaConsumidor that matches the row currently selected: shows its
            // history observation and refreshes that row in place.
            if (dto.IsNotNull() && Itens.IsNotNull() && Itens.SelecionadoValido && Itens.Selecionado.Dto.Id == dto.Id && dto.Tipo == TipoMovimentacao.VendaConsumidor)
            {
                Notificacao.MostrarNotificacao(dto.Historico.Observacao);
                Itens.Atualizar(dto);
            }
            var movimentacaoDto = navigationParameters["PesquisarDavOs"] as MovimentacaoDto;
            // Searches the movement number followed by the highlighted field text, for example
            // "152 ABC", across highlighted fields with no number filter.
            if (movimentacaoDto != null && _podeSelecionar)
            {
                var campoDestaque = navigationParameters["CampoDestaque"] as string;
                PesquisarOnParametroInformado((int)TipoPesquisaCampo.PorCampoDestaque, (int)TipoPresetFiltroNumero.TodosNumeros, $"{movimentacaoDto.Numero} {campoDestaque}");
            }
            var dav = navigationParameters["PesquisarDav"] as MovimentacaoDto;
            if (dav != null && _podeSelecionar)
            {
                // Searches for a movement whose number equals the DAV number.
                PesquisarOnParametroInformado((int)TipoPesquisaCampo.PorNumero, (int)TipoPresetFiltroNumero.IgualA, dav.Numero.ToString());
            }

            var nfe = navigationParameters["PesquisarNfe"] as MovimentacaoDto;
            if (nfe != null && _podeSelecionar)
            {
                // Searches for a movement whose invoice number equals the given NF-e number.
                PesquisarOnParametroInformado((int)TipoPesquisaCampo.PorNumeroNota, (int)TipoPresetFiltroNumero.IgualA, nfe.Numero.ToString());
            }

            var identificador = navigationParameters["Identificador"] as string;
            if (!string.IsNullOrEmpty(identificador) && _podeSelecionar)
            {
                // Searches the identifier text across all fields with no number filter.
                PesquisarOnParametroInformado((int)TipoPesquisaCampo.TodosCampos, (int)TipoPresetFiltroNumero.TodosNumeros, identificador);
            }

            var pesquisarNfesconferencia = navigationParameters["PesquisarNfesConferencia"] as string;
            if (pesquisarNfesconferencia != null && _podeSelecionar)
            {
                // Searches the conferencing text across all fields using the equal-to number
                // preset.
                PesquisarOnParametroInformado((int)TipoPesquisaCampo.TodosCampos, (int)TipoPresetFiltroNumero.IgualA, pesquisarNfesconferencia);
            }

            var teste = navigationParameters["Titulo"] as string;

            // For the daily routine screen, the resolution is restored and InformacaoPesquisa is
            // searched whatever the value of _podeSelecionar. The next block may then search the
            // same text again by highlighted field.
            if (teste.Contains("Gerenciamento de rotina diária"))
            {
                var resolucao = Resolucao as ResolucaoBase;
                resolucao?.Restaurar();
                var informacaoPesquisa3 = navigationParameters["InformacaoPesquisa"] as string;
                if (informacaoPesquisa3 != null)
                {
                    PesquisarOnParametroInformado((int)TipoPesquisaCampo.TodosCampos, (int)TipoPresetFiltroNumero.TodosNumeros, informacaoPesquisa3);
                }
            }

            var informacaoPesquisa = navigationParameters["InformacaoPesquisa"] as string;
            if (!string.IsNullOrEmpty(informacaoPesquisa) && _podeSelecionar)
            {
                // Searches the text by highlighted field with no number filter, but only while
                // _podeSelecionar is set.
                PesquisarOnParametroInformado((int)TipoPesquisaCampo.PorCampoDestaque, (int)TipoPresetFiltroNumero.TodosNumeros, informacaoPesquisa);
            }

            var pessoaDocumento = navigationParameters["PessoaDocumento"] as string;
            if (!string.IsNullOrEmpty(pessoaDocumento) && _podeSelecionar)
            {
                // Searches the person's document across all fields with the document preset.
                PesquisarOnParametroInformado((int)TipoPesquisaCampo.TodosCampos, (int)TipoPresetFiltroNumero.PorDocumento, pessoaDocumento);
                _podeSelecionar = true;
            }

            // Runs after all searches, so any service-note handling sees the list as they left it.
            ProcessarNotaServico(navigationParameters);
        }
    }
}
