/*
 * Adds actions on the contract selected in the list: viewing its attachments, printing an
 * invoice-style report, invoicing it as a sale, cancelling it and requesting a report by id. Each
 * action reads the current selection through ObterDtoItemSelecionado, Itens.Selecionado.Dto or
 * ItensSelecionados, calls the remote module service through _service.Canal, and then navigates to
 * another view or prints. The first four methods catch their own exceptions and show the message
 * to the user. Imprimir and FaturarVenda share one path: CriarContratoFaturar and
 * ObterDtoCriarItem build movement items of type SaidaFiscal, and each item is created on the
 * server before it is used.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Financeiros.GestaoContratos;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Application.Main.Dto.Movimentacoes.Relatorios;
using MelriRa.Application.Main.Dto.Saidas;
using MelriRa.Distributed.Wcf.Main.Contracts.FinanceirosModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using Otus.Infraestrutura;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.Regions;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.Reports;
using Prism.Interactivity.InteractionRequest;
using Prism.Regions;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using Otus.ComponentModel.DataAnnotations;
using MelriRa.Infrastructure.Crosscutting.Module.Constants;
using MelriRa.Application.Main.Dto.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Helper;
using Otus.Infraestrutura.WindowsForms.Helper;

namespace Otus.Modulo.GestaoContratos.ViewModels
{
    public partial class GestaoContratoListaViewModel :
        ListaSelecaoReferencia<GestaoContratoDto, GestaoContratoViewModel, IGestaoContratoModuleService, GestaoContrato>
    {
        /// <summary>
        /// Loads the image and file attachments of the selected contract, turns each into a view
        /// model with its creation date formatted as date and time, and opens the attachment viewer
        /// with both lists.
        /// </summary>
        public async Task MostrarFichaDetalhesImagem()
        {
            try
            {
                var dto = await ObterDtoItemSelecionado();

                var anexos =
                    new Lista<AnexoContratoDto>();

                var anexosArquivo =
                    new Lista<AnexoContratoDto>();

                // The two service calls run one after the other, so the file request starts only
                // once the images have arrived.
                anexos.Adicionar(
                    await
                        _service.Canal(
                            async service =>
                                await service.ObterImagens(dto.Id)));

                anexosArquivo.Adicionar(
                    await
                        _service.Canal(
                            async service =>
                                await service.ObterArquivos(dto.Id)));

                // Imagens and Arquivos are rebuilt from scratch on each call, so attachments from
                // the previously shown contract are dropped.
                Imagens =
                    new Lista<ImagemViewModel>();

                foreach (var anexo in anexos.Itens)
                {
                    // The stored image data is converted to a BitmapSource so the viewer can
                    // display it.
                    var imagem =
                        new ImagemViewModel(anexo.Image.ToBitmapSource(),
                            anexo.FileName,
                            anexo.DataCriacao.FormatarData(FormatoData.DataHoraText));

                    Imagens.Adicionar(imagem);
                }

                Arquivos =
                    new Lista<ArquivoViewModel>();

                foreach (var anexo in anexosArquivo.Itens)
                {
                    var arquivo = new ArquivoViewModel(anexo.Arquivo,
                            anexo.FileName,
                            anexo.NomeArquivo,
                            anexo.DataCriacao.FormatarData(FormatoData.DataHoraText));

                    Arquivos.Adicionar(arquivo);
                }

                NavigationParameters p =
                   new NavigationParameters
                   {
                       {"ItemModuloCreator", 42}
                   };

                // The lists' Itens collections are passed, not the Lista wrappers themselves.
                p.Add("Imagens", Imagens.Itens);
                p.Add("Arquivos", Arquivos.Itens);

                Navegar("VisualizarAnexoFichaView", navigationResult =>
                {

                }, p);
            }
            catch (Exception ex)
            {
                // Any failure while loading or navigating is reported in a confirmation dialog.
                DialogoFactory.MostrarDialogoConfirma(ex.Message, false, HorizontalAlignment.Center);
            }
        }

        /// <summary>
        /// Fetches the contract model for the selected item and builds a FaturaFiscalDto from the
        /// company, the contract's person, its number and its notes.
        /// </summary>
        private async Task ImprimirContratoGestao()
        {
            try
            {
                var dto = await ObterDtoItemSelecionado();

                var modeloContrato =
                    await
                        _service.Canal(
                            async service =>
                                await service.ObterModeloContrato(dto.Id));

                var faturaFiscalDto =
                    new FaturaFiscalDto
                    {
                        Empresa = ObterEmpresa(),
                        Pessoa = dto.Pessoa,
                        Numero = dto.NumeroContrato,                
                        Observacao = dto.Observacao
                    };
            }
            catch (Exception ex)
            {
                ex.ShowLastException();
            }
        }

        private async Task Imprimir()
        {
            try
            {
                // The loader stays visible during item creation and printing, and the finally
                // block always hides it.
                LoaderProcessoService.MostrarLoader("Imprimindo...");

                var dto = Itens.Selecionado.Dto;


                // Task.WhenAll returns results in the order of the input items, so invoice lines
                // keep the order ObterDtoCriarItem produced even though the server calls run
                // concurrently.
                var itens =
                    await Task.WhenAll(
                        ObterDtoCriarItem(
                            CriarContratoFaturar(dto),
                            TipoMovimentacao.SaidaFiscal).Select(dt=>_service.Canal(async service => await service.CriarItemMovimentacao(dt))));


                // Each invoice line takes the product's internal code, its description and the net
                // total of the created item.
                var faturaFiscalDto =
                    new FaturaFiscalDto
                    {
                        Empresa = ObterEmpresa(),
                        Pessoa = dto.Pessoa,
                        Itens = itens.Select(x => new ItemFaturaFiscalDto
                        {
                            Codigo = x.ProdutoServico.CodigoInterno,
                            Descricao = x.ProdutoServico.Descricao,
                            TotalLiquido = x.TotalLiquido
                        }),
                        Numero = dto.NumeroContrato,
                        Observacao = dto.Observacao
                    };

                _impressoraNaoFiscalService.ImprimirImpressoraNaoFiscalOutrosImpressos(
                    new RelatorioFaturaFiscal(faturaFiscalDto));
            }
            catch (Exception ex)
            {
                ex.ShowLastException();
            }
            finally
            {
                LoaderProcessoService.EsconderLoader();
            }
        }

        /// <summary>
        /// Invoices the first selected contract. It creates its movement items, asks the server for
        /// a sale document built from those items, the selected contract and a payment record, and
        /// then opens the movement list at the new sale.
        /// </summary>
        private async Task FaturarVenda()
        {
            try
            {

                var recebimento =
                    ObterDtoCriarRecebimento();

                // If nothing is selected, FirstOrDefault passes null to CriarContratoFaturar.
                var itemDto =
                    ObterDtoCriarItem(
                        CriarContratoFaturar(ItensSelecionados.FirstOrDefault()),
                        TipoMovimentacao.SaidaFiscal);

                var itensCancelados = await Task.WhenAll(
                    itemDto.Select(
                        dto => _service.Canal(async service => await service.CriarItemMovimentacao(dto))));

                // If any created item is flagged CancelarItem, the method returns before any sale
                // is generated.
                if (itensCancelados.Any(x => x.CancelarItem))
                    return;

                var venda =
                    await
                        _service.Canal(
                            async service =>
                                await service.GerarDavOsGestaoContrato(itensCancelados, Itens.Selecionado.Dto, recebimento));

                // At this point the sale already exists on the server. When the configuration
                // requires an open shift and none is open, only the navigation to the movement
                // list is skipped.
                if (DadosSistema.ConfiguracaoDto.Geral.PermitirAcessoMovimentacaoFinanceiroSomenteComTurnoAberto.Valor &&
                    !DadosSistema.TurnoAberto)
                    return;

                var parametro =
                    new SelecaoCommandParameter<MovimentacaoDto>(
                        "MovimentacaoSaidaListaView",
                        movimentacao =>
                        {

                        },
                        true);

                // The new sale's id is sent to the movement list view under the key
                // "Identificador".
                parametro.AdicionarParametro("Identificador", venda.Id);

                Navegar(
                    parametro.View,
                    navigationResult =>
                    {

                    },
                    parametro.Parametros);
            }
            catch (Exception ex)
            {
                ex.ShowLastException();
            }
        }

        /// <summary>
        /// Builds a history record that holds the observation text and the selected contract's id,
        /// and passes it to the service's Cancelar call.
        /// </summary>
        private async Task CancelarGestao(string observacao)
        {
            var contratoCancelado =
                _service.Canal(
                    x =>
                        x.Cancelar(new GestaoContratoHistoricoDto
                        {
                            Observacao = observacao.ToStringEmptyWhenNull(),
                            IdContrato = Itens.Selecionado.Dto.Id
                        }));

        }

        /// <summary>
        /// Asks the service, through the same Canal wrapper, to generate a report for the given id.
        /// </summary>
        private async Task ChamarReportImpressoraNaoFiscal(int id)
        {
            var reportProducao =
                 await
                    _service.Canal(async
                         x =>
                         await x.GerarReport(id));
        }
    }
}
