/*
 * Turns a chosen movement, or several checked ones, into a new movement and opens it in an entry
 * form. Duplication and conversion each get a DTO through the service channel and show any message
 * the server puts in Texto. They then fill in the default observation, account plan and cost
 * center, and navigate to the form view given as T. Both are async void and catch every exception
 * themselves, showing it through HelperException, so a caller gets no task to await and sees no
 * exception. Two helpers fetch a refreshed DTO for the selected item and the print data for a DFe.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using Otus.Infraestrutura.ExportarImportar;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.Movimentacoes.Entradas.Importacoes.XmlImportar.Views;
using Otus.Modulo.Movimentacoes.Views;
using DevExpress.Xpf.Editors.Settings;
using Otus.Modulo.Movimentacoes.Entradas.EntradaMateriais.Views;
using Otus.Modulo.Movimentacoes.Entradas.Devolucao.ViewModels;
using Otus.Modulo.Movimentacoes.Entradas.Devolucao.Views;
using Otus.Modulo.Movimentacoes.Entradas.Importacoes.Interface.BSoft.Views;
using DevExpress.Data.Filtering.Exceptions;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Config;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;

using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm.View;
using MelriRa.Infrastructure.Crosscutting.Report;
using MelriRa.Infrastructure.Crosscutting.Validacao;
using MelriRa.Distributed.Wcf.Main.Contracts;
using Otus.Modulo.Movimentacoes.Entradas.Importacoes.Interface.Sisnema;
using Otus.Modulo.Movimentacoes.Saidas.BaixaCte.Views;
using Otus.Modulo.Movimentacoes.Saidas.Fiscal.Baixa.NotasFiscaisServico.Views;
using Otus.Modulo.Movimentacoes.Saidas.Fiscal.Baixa.Nfes.Views;
using Otus.Modulo.Movimentacoes.Saidas.NotasFiscais.Views;
using Otus.Wpf.Otus.Wpf.Base.Views;
using Otus.Wpf.Otus.Wpf.Views;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels
{
    /// <summary>
    /// Classe usada para pesquisar por id
    /// </summary>
    /// <typeparam name="TViewModel"></typeparam>
    /// <typeparam name="TService"></typeparam>
    /// <typeparam name="TModulo"></typeparam>
    public abstract partial class ListaMovimentacao<TViewModel, TService, TModulo, TOrigem> : ListaReferencia
        <MovimentacaoBaseDto, TViewModel, TService, TModulo>
        where TViewModel : ViewModelAtivoBase<MovimentacaoBaseDto>, IViewModelPrincipal, IViewModelSelecao, new()
        where TService : IMovimentacaoService<MovimentacaoBaseDto>

    {

        /// <summary>
        /// Duplicates the selected movement as tipoMovimentacao through the TModuleService contract
        /// and opens the copy in the form T, or in viewAdicionarFicha when it is given.
        /// </summary>
        public async void DuplicarModuleService<T, TModuleService>(TipoMovimentacao tipoMovimentacao, bool atualizarDepartamentoVendaDosItens = false, string viewAdicionarFicha = null) where T : IViewFicha where TModuleService : IMovimentacaoService<MovimentacaoBaseDto>
        {
            try
            {
                // Reads Itens.Selecionado, so a selection must exist; without one the failure is
                // caught below and shown as an error.
                var dto = await _service.Canal<TModuleService, Task<MovimentacaoBaseDto>>(service => service.DuplicarMovimentacao(Itens.Selecionado.Dto.Id, tipoMovimentacao));

                // When requested, every duplicated item has its department reference replaced by
                // the configured sales department.
                if (atualizarDepartamentoVendaDosItens)
                {
                    var configuracao = DadosSistema.ObterDepartamentoVenda();
                    foreach (var item in dto.Itens)
                    {
                        item.DepartamentoReferencia = configuracao.DepartamentoVendaReferencia;
                    }
                }

                // The message is shown only when it is non-empty, and before the form opens.
                if (!string.IsNullOrEmpty(dto.Texto))
                    DialogoFactory.MostrarDialogoConfirma(dto.Texto);


                // Defaults are filled before navigation so the form opens with them already set.
                PreencherObservacaoPadrao(dto);
                PreencherPlanoContaECentroCustoSaidaLocal(dto);

                NavegarFicha(viewAdicionarFicha, typeof(T), dto);

                // Runs after the form has been opened, on the DTO converted to MovimentacaoDto.
                ItensImportacao.VerificarProdutosImportados(dto.To<MovimentacaoDto>(), false);
            }
            catch (Exception ex)
            {
                Mvvm.HelperException.ShowLastException(ex);
            }
        }

        /// <summary>
        /// Converte a nota para outro tipo de Movimentação
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="tipoMovimentacao"></param>
        /// <returns></returns>
        public virtual async void Converter<T>(TipoMovimentacao tipoMovimentacao, bool mesclandoDocumentoAuxiliarVendaOrcamento = false, bool mesclandoDocumentoAuxiliarVendaOrdemServico = false, string[] idsMovimentacoesFaturar = null, string viewAdicionarFicha = null, bool importandoServicos = false, bool importantoProdutosEServicos = false) where T : IViewFicha
        {
            try
            {
                MovimentacaoBaseDto dto;

                // The typed DTO only carries the request, namely the ids to merge, to the merge
                // services.
                var movimentacaoDto = CriarMovimentacaoDtoPorTipo(tipoMovimentacao);

                // Explicit ids take precedence over the grid. For example, with five rows of which
                // two are checked and no ids passed, the array holds those two ids.
                movimentacaoDto.idsMovimentacoesSeleciondas = idsMovimentacoesFaturar ?? Itens.Data.Where(x => x.Selecionado).Select(x => x.Dto.Id).ToArray();

                // With no ids at all, only the single selected item is converted, and both merge
                // flags are ignored.
                if (movimentacaoDto.idsMovimentacoesSeleciondas.IsEmpty())
                    dto = await _service.Canal(service => service.ConverterNotaManualMovimentacao(Itens.Selecionado.Dto.Id, tipoMovimentacao));
                else if (mesclandoDocumentoAuxiliarVendaOrdemServico)
                {
                    var dtoMesclagem = await _service.Canal<IMovimentacaoSaidaModuleService, Task<MovimentacaoDto>>(service => service.ConverterNotaManualMovimentacaoMesclandoVendaOrdemServico(movimentacaoDto));

                    if (!string.IsNullOrEmpty(dtoMesclagem.Texto))
                    {
                        DialogoFactory.MostrarDialogoConfirma(dtoMesclagem.Texto);
                    }
                    dto = dtoMesclagem;
                }
                else if (mesclandoDocumentoAuxiliarVendaOrcamento)
                {
                    var dtoMesclagem = await _service.Canal<IMovimentacaoSaidaModuleService, Task<MovimentacaoDto>>(service => service.MesclarOrcamentoParaVenda(movimentacaoDto));
                    if (!string.IsNullOrEmpty(dtoMesclagem.Texto))
                    {
                        DialogoFactory.MostrarDialogoConfirma(dtoMesclagem.Texto);
                    }
                    dto = dtoMesclagem;
                }
                else
                {
                    // The default merge goes through the list's own TService rather than the
                    // outgoing movement contract.
                    var dtoMesclagem = await _service.Canal<TService, Task<MovimentacaoDto>>(service => service.MesclarMovimentacoesDocumentosAuxiliares(movimentacaoDto));

                    if (!string.IsNullOrEmpty(dtoMesclagem.Texto))
                    {
                        DialogoFactory.MostrarDialogoConfirma(dtoMesclagem.Texto);
                    }

                    dto = dtoMesclagem;
                }

                // Item filtering and numbering apply only to a manual fiscal note being imported.
                if (tipoMovimentacao == TipoMovimentacao.NotaFiscalManual && (importandoServicos || importantoProdutosEServicos))
                {
                    // When both import flags are set, importandoServicos wins, and only
                    // non-cancelled service items are kept.
                    if (importandoServicos)
                    {
                        dto.To<MovimentacaoDto>().Itens = dto.To<MovimentacaoDto>()?.Itens?.Where(x => x.ProdutoServico.Tipo == TipoProdutoServico.Servico && !x.Cancelado).ToListEmptyWhenNull();
                    }
                    else
                    {
                        // Keeps all items that are not cancelled, both products and services.
                        dto.To<MovimentacaoDto>().Itens = dto.To<MovimentacaoDto>()?.Itens?.Where(x => !x.Cancelado).ToListEmptyWhenNull();
                    }

                    // The next manual note number is read through the channel as a plain long,
                    // with no await.
                    dto.Numero = _service.Canal<INotaManualModuleService, long>(service => service.ProximoNumeroNotaManual());
                    // Marks the DTO as coming from an import before it reaches the form.
                    dto.Importando = true;
                }

                PreencherObservacaoPadrao(dto);
                PreencherPlanoContaECentroCustoSaidaLocal(dto);
                NavegarFicha(viewAdicionarFicha, typeof(T), dto);
            }
            catch (Exception ex)
            {
                Mvvm.HelperException.ShowLastException(ex);
            }
        }

        /// <summary>
        /// Refreshes the DTO of the selected grid item through the overload that takes a DTO.
        /// </summary>
        protected virtual async Task<MovimentacaoDto> AtualizarDto()
        {
            return await AtualizarDto(Itens.ObterDtoItemSelecionado());
        }

        /// <summary>
        /// Loads the DANFE print data for the movement id and requires its DFe content to be
        /// non-empty; otherwise it throws, and the caller has to handle that.
        /// </summary>
        private async Task<ImpressaoDFeDto> ObterDto(EntityBaseDto dto)
        {
            var produtoDto = await _service.Canal<IMovimentacaoSaidaModuleService, Task<ImpressaoDFeDto>>(service => service.ObterDanfeParaImpressaoAsync(dto.Id));

            if (string.IsNullOrEmpty(produtoDto.DFe))
                throw new Exception("XML da nota não encontrado na pasta DFe");

            return produtoDto;
        }
    }
}
