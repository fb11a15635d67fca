/*
 * Adds print and stock-check actions to the outgoing-movement list. Each print action pairs a
 * Pode... predicate, which tests the selected row's type, delivery flag and situation, with an
 * async method. That method shows a loader, reloads the movement through
 * ObterItemSelecionadoAtualizado, builds a report, and sends it to the non-fiscal printer or to a
 * preview dialog. Exceptions are shown through HelperException, and the loader is hidden in
 * finally on success, failure and early return. The ...Visivel properties reuse the same
 * predicates, and VerificarQuantidades runs its check through the list's queue instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using DevExpress.XtraReports.UI;
using MelriRa.Application.Main.Dto.Cadastros.Grupos;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Helpers;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Report.Extensions;
using MelriRa.Infrastructure.Crosscutting.Report.Models;
using Otus.Infraestrutura.Helpers;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.Reports;
using Otus.Infraestrutura.Reports.Dav;
using Otus.Infraestrutura.Reports.DavOs;
using Otus.Modulo.Movimentacoes.Reports;

namespace Otus.Modulo.Movimentacoes.Saidas.ViewModels
{
    public partial class MovimentacaoSaidaListaViewModel
    {
        public PessoaDto Fornecedor { get; set; }

        #region Property Extesnsoes

        #region ImprimirRomaneio

        private bool PodeImprimirRomaneio()
        {
            // Romaneio needs a non-delivery Venda or CupomFiscal whose situation passes
            // Is<Aguardando>, Is<Aprovado> or IsExactlyObject<Concluido>. Concluido is the only
            // situation tested with the exact-object helper.
            return HelperObject.IsNotNull(Itens) && Itens.SelecionadoValido &&
                   Itens.Selecionado.Dto.IsDelivery == false &&
                   (Itens.Selecionado.Dto.Tipo == TipoMovimentacao.Venda ||
                    Itens.Selecionado.Dto.Tipo == TipoMovimentacao.CupomFiscal) &&
                   (HelperObject.Is<Aguardando>(Itens.Selecionado.ViewModel.Situacao) ||
                    HelperObject.IsExactlyObject<Concluido>(Itens.Selecionado.ViewModel.Situacao) ||
                    HelperObject.Is<Aprovado>(Itens.Selecionado.ViewModel.Situacao));
        }

        private async Task ImprimirRomaneio()
        {
            try
            {
                LoaderProcessoService.MostrarLoader("Imprimindo...");
                // The report is built from the awaited, freshly obtained movement, not from
                // Itens.Selecionado.Dto as shown in the grid.
                MovimentacaoDto dto = await ObterItemSelecionadoAtualizado();
                Relatorio rel;
                // Behind the predicate only Venda and CupomFiscal reach this point, so the
                // service-order romaneio layout is the one used for CupomFiscal.
                if (dto.Tipo != TipoMovimentacao.Venda)
                {
                    rel = new RelatorioRomaneioOrdemServico(dto);
                }
                else
                {
                    rel = new RelatorioRomaneio(dto);
                }
                // No printer path is passed here, so the service picks the destination for "other
                // prints" itself.
                _impressoraNaoFiscalService.ImprimirImpressoraNaoFiscalOutrosImpressos(rel);
            }
            catch (Exception ex)
            {
                HelperException.ShowLastException(ex);
            }
            finally
            {
                LoaderProcessoService.EsconderLoader();
            }
        }

        #endregion

     

        #region ImprimirRelatorioSeparacaoItens40Colunas

        private bool PodeImprimirRelatorioSeparacaoItens40Colunas()
        {
            // Same situation and delivery rules as the romaneio, but the allowed types are Venda,
            // VendaOrcamento and Pedido.
            return HelperObject.IsNotNull(Itens) && Itens.SelecionadoValido &&
                   Itens.Selecionado.Dto.IsDelivery == false &&
                   (Itens.Selecionado.Dto.Tipo == TipoMovimentacao.Venda ||
                    Itens.Selecionado.Dto.Tipo == TipoMovimentacao.VendaOrcamento ||
                    Itens.Selecionado.Dto.Tipo == TipoMovimentacao.Pedido) &&
                   (HelperObject.Is<Aguardando>(Itens.Selecionado.ViewModel.Situacao) ||
                    HelperObject.IsExactlyObject<Concluido>(Itens.Selecionado.ViewModel.Situacao) ||
                    HelperObject.Is<Aprovado>(Itens.Selecionado.ViewModel.Situacao));
        }

        private async Task ImprimirRelatorioSeparacaoItens40Colunas()
        {
            try
            {
                LoaderProcessoService.MostrarLoader("Imprimindo...");

                MovimentacaoDto dto = await ObterItemSelecionadoAtualizado();

                // One service call fetches the company product records for the references of all
                // non-cancelled items, passed together as an array.
                var produtosServicosEmpresa = DadosSistema
                    .GetService()
                    .Canal<IProdutoServicoModuleService, IEnumerable<ProdutoServicoEmpresaDto>>(service =>
                        service.ObterProdutoServicoEmpresaPorId(dto.Itens.Where(x => !x.Cancelado)
                            .Select(x => x.ProdutoServicoEmpresaReferencia).ToArray()));

                // Items whose product has ImpressoraDtoNull are dropped, and the rest are grouped
                // by printer description plus path. Example: A and B set to (Cozinha, X), C to
                // (Bar, Y), and D with no printer give two groups, and D appears on no slip.
                var porImpressora = produtosServicosEmpresa.Where(x => x.Impressora.IsNot<ImpressoraDtoNull>())
                    .GroupBy(x => new { x.Impressora.Descricao, x.Impressora.Caminho })
                    .ToDictionary(g => g.Key, g => g.ToList());

                // With no group there is nothing to print. The dialog explains why, and the return
                // still runs the finally block, which hides the loader.
                if (!porImpressora.Any())
                {
                    DialogoFactory.MostrarDialogoConfirma(
                        "Ambiente de impressão não indicado no cadastro de nenhum item da movimentação", false,
                        HorizontalAlignment.Center);
                    return;
                }

                // A 1-based counter that labels each slip against the group total, e.g. "(1/2)"
                // and then "(2/2)" for two printers.
                var i = 1;
                foreach (var kvp in porImpressora)
                {
                    var produtosDoAgrupamento = kvp.Value.Select(x => x.Id);
                    // A movement item is assigned to this group when its
                    // ProdutoServicoEmpresaReferencia equals the Id of one of the group's product
                    // records.
                    var itensDto = dto.Itens.Where(x => produtosDoAgrupamento.Contains(x.ProdutoServicoEmpresaReferencia));
                    var titulo = $"({i}/{porImpressora.Count})";

                    IRelatorio relOrdemSeparacao;

                    // Every roll size other than Mm55 uses the 79/80 mm layout; only Mm55 selects
                    // the 56–58 mm layout. Both receive the same margin and roll settings.
                    if (DadosSistema.TamanhoBobina != TamanhoBobina.Mm55)
                    {
                        relOrdemSeparacao = new RelatorioOrdemSeparacao79Mm80Mm(dto, itensDto, kvp.Key.Descricao, titulo, DadosSistema.MargemEsquerdaImpressoraNaoFiscal, DadosSistema.RollPaper);
                    }
                    else
                    {
                        relOrdemSeparacao = new RelatorioOrdemSeparacao56Mm57Mm58Mm(dto, itensDto, kvp.Key.Descricao, titulo, DadosSistema.MargemEsquerdaImpressoraNaoFiscal, DadosSistema.RollPaper);
                    }

                    // Each group is sent to its own printer path, so every production area gets
                    // only its own items.
                    _impressoraNaoFiscalService.Imprimir(relOrdemSeparacao, kvp.Key.Caminho);

                    i++;
                }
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

        #endregion

        #region ImprimirItensDevolvidos

        private bool PodeImprimirItensDevolvidos()
        {
            // The null-conditional chain turns a missing Dto or HistoricosDavDevolvido into false.
            // At least one returned-item history entry is required.
            return HelperObject.IsNotNull(Itens)
                   && Itens.SelecionadoValido
                   && Itens.Selecionado.Dto.IsDelivery == false
                   && (Itens.Selecionado.Dto.Tipo == TipoMovimentacao.Venda || Itens.Selecionado.Dto.Tipo == TipoMovimentacao.VendaOrcamento)
                   && Itens.Selecionado.Dto?.HistoricosDavDevolvido?.Any() == true;
        }
        /// <summary>
        /// Prints the returned-items report for the reloaded movement on the non-fiscal printer,
        /// following the same loader and error handling as the other actions.
        /// </summary>
        private async Task ImprimirItensDevolvidos()
        {
            try
            {
                LoaderProcessoService.MostrarLoader("Imprimindo...");

                MovimentacaoDto dto = await ObterItemSelecionadoAtualizado();

                var rel = new RelatorioItensDevolvidoDav(dto);

                _impressoraNaoFiscalService.ImprimirImpressoraNaoFiscalOutrosImpressos(rel);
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
        #endregion

        #region ImprimirEtiquetaVolume

        private bool PodeImprimirEtiquetaVolume()
        {
            // Volume labels are allowed for any valid selection, whatever its type or situation.
            return HelperObject.IsNotNull(Itens) && Itens.SelecionadoValido;
        }

        /// <summary>
        /// Re-evaluates the predicate on every read, so visibility follows the current selection.
        /// </summary>
        public bool ImprimirEtiquetaVolumeVisivel => PodeImprimirEtiquetaVolume();

        private async Task ImprimirEtiquetaVolume()
        {
            try
            {
                LoaderProcessoService.MostrarLoader("Imprimindo...");

                MovimentacaoDto dto = await ObterItemSelecionadoAtualizado();

                // A configuration flag chooses between continuous-paper and sheet labels. The cast
                // to Relatorio gives both branches of the conditional a common type.
                var rel = DadosSistema.ConfiguracaoDto.Saida.ImprimirEtiquetaVolumeEmPapelContinuo.Valor
                    ? (Relatorio)new EtiquetaVolumesContinua(dto)
                    : new EtiquetaVolumes(dto);

                // The labels are processed and then opened in a preview dialog instead of being
                // sent straight to a printer.
                rel.Processar()
                    .ShowPreviewDialog();
            }
            catch (Exception ex)
            {
                HelperException.ShowLastException(ex);
            }
            finally
            {
                LoaderProcessoService.EsconderLoader();
            }
        }

        #endregion

        #region ImprimirEtiquetaObjetos

        private bool PodeImprimirEtiquetaObjetos()
        {
            // Object labels are limited to OrdemServico movements and are refused whenever
            // DadosSistema.IsPet is true.
            return HelperObject.IsNotNull(Itens) && Itens.SelecionadoValido &&
                   Itens.Selecionado.Dto.Tipo == TipoMovimentacao.OrdemServico
                   && DadosSistema.IsPet == false;
        }

        public bool ImprimirEtiquetaObjetosVisivel => PodeImprimirEtiquetaObjetos();

        private async Task ImprimirEtiquetaObjetos()
        {
            try
            {
                LoaderProcessoService.MostrarLoader("Imprimindo...");

                MovimentacaoDto dto = await ObterItemSelecionadoAtualizado();

                // As with volume labels, a separate configuration flag chooses the continuous or
                // sheet object-label layout.
                var rel = DadosSistema.ConfiguracaoDto.Saida.ImprimirEtiquetaObjetoEmPapelContinuo.Valor
                    ? (Relatorio)new EtiquetaObjetosContinua(dto)
                    : new EtiquetaObjetos(dto);

                rel.Processar()
                    .ShowPreviewDialog();
            }
            catch (Exception ex)
            {
                HelperException.ShowLastException(ex);
            }
            finally
            {
                LoaderProcessoService.EsconderLoader();
            }
        }
        #endregion

        #region ImprimirTicketTroca
        private bool PodeImprimirTicketTroca()
        {
            // The exchange ticket applies only to TrocaParcial movements.
            return HelperObject.IsNotNull(Itens) && Itens.SelecionadoValido && Itens.Selecionado.Dto.Tipo == TipoMovimentacao.TrocaParcial;
        }

        public bool ImprimirTicketTrocaVisivel => PodeImprimirTicketTroca();

        private async Task ImprimirTicketTroca()
        {
            try
            {
                LoaderProcessoService.MostrarLoader("Imprimindo...");

                MovimentacaoDto dto = await ObterItemSelecionadoAtualizado();

                IRelatorio rel;
                // Uses the same roll-width rule as the separation slips: only Mm55 uses the narrow
                // layout.
                if (DadosSistema.TamanhoBobina != TamanhoBobina.Mm55)
                {
                    rel = new RelatorioTicketTroca79Mm80Mm(dto, DadosSistema.MargemEsquerdaImpressoraNaoFiscal,
                        DadosSistema.RollPaper);
                }
                else
                {
                    rel = new RelatorioTicketTroca56Mm57Mm58Mm(dto, DadosSistema.MargemEsquerdaImpressoraNaoFiscal,
                        DadosSistema.RollPaper);
                }

                // Unlike the separation slips, no printer path is given, so the ticket goes to the
                // service's default non-fiscal printer.
                _impressoraNaoFiscalService.Imprimir(rel);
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

        #endregion

        #region VerificarQuantidades

        private bool PodeVerificarQuantidades()
        {
            // Unlike the other predicates, this one skips the delivery check and the situation
            // check; only the type matters.
            return Itens.IsNotNull()
                   && Itens.SelecionadoValido
                   && (Itens.Selecionado.Dto.Tipo == TipoMovimentacao.Venda || Itens.Selecionado.Dto.Tipo == TipoMovimentacao.VendaOrcamento || Itens.Selecionado.Dto.Tipo == TipoMovimentacao.Pedido);
        }

        private async Task VerificarQuantidades()
        {
            // The check is enqueued on Itens.Fila, so it runs in turn with other work queued on
            // the list. The await lasts as long as the enqueue call itself.
            await Itens.Fila.Enqueue(async () =>
            {
                // A true result from VerificarSaldosItensMovimentoValido shows the
                // inconsistent-stock error and stops. Only a false result reaches the "Estoque OK"
                // toast.
                if (await MovimentacaoComum.VerificarSaldosItensMovimentoValido())
                {
                    EstoqueService.IsToasterService.ShowToastError("Estoque inconsistente! Regularize o estoque antes de finalizar o envio!");
                    return;
                }
                
                HelperToast.ShowToastInformation("Estoque OK");
            });
        }

        #endregion

        #endregion
    }
}
