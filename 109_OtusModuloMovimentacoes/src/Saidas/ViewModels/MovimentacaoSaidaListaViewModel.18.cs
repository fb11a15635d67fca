/*
 * Two asynchronous actions run on the item selected in a list of outgoing movements: transmitting
 * an electronic service invoice (NFS-e), and checking whether stock covers the item's quantities
 * so the user can start a purchase order. Both calls go through the module service's `Canal`, show
 * a loader and hide it in `finally`. Transmission also disables the list through `Ativo` and
 * raises `_transmitindoNfse` while it runs. The purchase-order path does not create the order
 * here: it navigates to the person list and hands the shortfall list to `Callback` once a supplier
 * is chosen.
 */
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.OrigensPesquisaMovimentacao;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.Services;
using Otus.Modulo.Movimentacoes.Base.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;

namespace Otus.Modulo.Movimentacoes.Saidas.ViewModels
{
    public partial class MovimentacaoSaidaListaViewModel
            : ListaMovimentacao<MovimentacaoListaItemViewModel, IMovimentacaoSaidaModuleService, MovimentacaoSaida, IOrigemSaida>
    {
        #region campos

        public async Task TransmitirNotaFiscalServicoEletronica()
        {
            try
            {
                // The list is disabled and the transmitting flag raised before the service call,
                // and the `finally` block clears both, so they are restored even when the call
                // throws.
                this.Ativo = false;
                this._transmitindoNfse = true;
                LoaderProcessoService.MostrarLoader("Transmitindo...");

                var dto = this.Itens.ObterDtoItemSelecionado();

                var movimentacaoDto = await this._service
                                                .Canal<INotaFiscalServicoModuleService, Task<MovimentacaoDto>>(x => x.EfetivarAsync(dto.Id));
                // The list is updated, a notification shown and boletos checked only when `Itens`
                // is not null after the await.
                if (!HelperObject.IsNull(this.Itens))
                {
                    this.Itens.Atualizar(movimentacaoDto);
                    this.Notificacao.MostrarNotificacao(string.Format("NFS-e nº {0} - {1}", movimentacaoDto.Numero, movimentacaoDto.Historico.Observacao));

                    // Boleto printing is checked only when the returned movement reports a boleto.
                    if (movimentacaoDto.TemBoleto)
                    {
                        ImpressaoBoletoService.Init().ComBoletoProxyService(this._boletoProxyService).VerificarImpressaoBoletos(movimentacaoDto);
                    }
                }
            }
            catch (Exception ex)
            {
                // An error message containing "Tente novamente" lets the user retry. The retry
                // runs inside this catch, so the outer `finally` runs only after the retried call
                // has finished.
                if (ex.Message.Contains("Tente novamente"))
                {
                    if (DialogoFactory.MostrarDialogoSimNao(ex.Message, false, 5, HorizontalAlignment.Center) == MessageBoxResult.Yes)
                    {
                        await this.TransmitirNotaFiscalServicoEletronica();
                    }
                }
                else
                {
                    // On any other failure, the selected item's DTO is fetched again and written
                    // back into the list before the error is shown. If that DTO is not a
                    // `MovimentacaoDto`, the `as` cast passes null to `Atualizar`.
                    var dtoSelecionado = await this.ObterDtoItemSelecionado();
                    var dtoJaAtualizado = dtoSelecionado as MovimentacaoDto;

                    this.Itens.Atualizar(dtoJaAtualizado);

                    DialogoFactory.MostrarDialogoConfirma(ex.Message, posicaoPadraoDialogo: HorizontalAlignment.Center);
                }
            }

            finally
            {
                this.Ativo = true;
                this._transmitindoNfse = false;
                LoaderProcessoService.EsconderLoader();
            }
        }

        public async Task GerarPedidoCompraParaCobertura()
        {
            try
            {
                LoaderProcessoService.MostrarLoader("Processando...");

                IEnumerable<QuantidadeNecessariaDto> quantidadesNecessarias;

                // The selected DTO is cast to `MovimentacaoSaidaDto`. A failing cast or service
                // error lands in the catch below and is shown by `HelperException`.
                quantidadesNecessarias = await this._service
                                             .Canal<IMovimentacaoSaidaModuleService, Task<IEnumerable<QuantidadeNecessariaDto>>>(x => x.VerificarQuantidadeItensDaMovimentacaoAsync((MovimentacaoSaidaDto)this.Itens.Selecionado.Dto));

                // An empty result means every item has enough quantity, so no purchase order is
                // offered.
                if (!quantidadesNecessarias.Any())
                {
                    DialogoFactory.MostrarDialogoConfirma(
                        string.Format("Todos os itens possuem quantidade suficiente para atender ao {0} selecionado",
                            this.Itens.Selecionado.Dto.Tipo.RetornarDescricao()),
                        posicaoPadraoDialogo: HorizontalAlignment.Center);

                }
                else
                {
                    // The shortfall is printed before the user is asked whether to create a
                    // purchase order.
                    this.ImprimirQuantidadesNecessarias(quantidadesNecessarias);

                    if (DialogoFactory.MostrarDialogoSimNao("Deseja gerar um pedido de compra dos itens necessários?", posicaoPadraoDialogo: HorizontalAlignment.Center) == MessageBoxResult.Yes)
                    {
                        // The selection parameter wires the chosen person and the shortfall list
                        // into `Callback`. The validator accepts a person only if its `TipoPessoa`
                        // flags include `Fornecedor`. For example, a person flagged both `Cliente`
                        // and `Fornecedor` passes the mask test, while one flagged only `Cliente`
                        // is rejected with the message.
                        var parametroDestinoFaturamento = new SelecaoValidacaoCommandParameter<PessoaDto>("PessoaListaView", pessoaDto =>
                        {
                            this.Callback(pessoaDto, quantidadesNecessarias);
                        }, new ValidateParameterPessoa<PessoaDto>(pessoaDto =>
                        {
                            return (pessoaDto.TipoPessoa & TipoPessoaCadastro.Fornecedor) == TipoPessoaCadastro.Fornecedor;
                        }, "Selecione uma pessoa do tipo 'Fornecedor'!", TipoPessoaCadastro.Fornecedor, HorizontalAlignment.Center));

                        parametroDestinoFaturamento.Parametros.Add("TipoPessoaCadastro", TipoPessoaCadastro.Fornecedor);

                        // The navigation result handler is empty, because the work happens in the
                        // selection callback above.
                        this.Navegar("PessoaListaView", resultadoNavegacao => { }, parametroDestinoFaturamento.Parametros);
                    }
                }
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
    }
}
