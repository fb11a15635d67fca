/*
 * Adds sales to the open fiscal document, keeps the consumer, seller and price table in step with
 * the pending pre-document, and resets everything when the document is finalized. Each sale path
 * loads the product from the read repository and applies the current local price table (an empty
 * id when there is none). It then builds the item through fluent factories and either calls
 * ExecutarVenda or has the built local product sell itself. AssinarEventos must run to wire the
 * menu, quick-menu, observation and iFood events, and it disposes earlier subscriptions before
 * subscribing again. Menu events sell on a background thread that marshals each sale to the main
 * thread in order.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Disposables;
using System.Threading;
using System.Windows;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Config;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Right;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;
using Otus.Infraestrutura.Events;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels.MenuRapido.Events;
using Otus.Infraestrutura.ViewModels.Restaurante.Events;
using Otus.Modulo.PontoDeVendas.Events;
using Otus.Modulo.PontoDeVendas.Aggregates;
using Otus.Modulo.PontoDeVendas.Interfaces;
using Otus.Modulo.PontoDeVendas.Services;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels.Restaurante;

#endregion

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
    public partial class PainelDocumentoFiscal : PainelInformacao<PainelDocumentoFiscal, ItemDocumentoFiscal, InformacaoDocumentoFiscal>, IPainelDocumentoFiscal, IAtalhos, IMenuRibbon
    {
        #region Métodos

        public IEnumerable<IAbastecimento> EmitirAbastecimentos(IEnumerable<IAbastecimento> abastecimentos, bool registroAbastecimentoManual = false)
        {
            // Marks that a dispensing import is in progress; the finally block clears it on every
            // exit path, including the early return and thrown exceptions.
            _importandoParaDocumentoFiscal = true;

            try
            {
                // Opens the document when it can be opened, or when the emitter is a manual-note
                // service and the document is currently closed.
                if (PodeAbrir() || (_emissorService is INotaManualService && (Estado is DocumentoFiscalFechado)))
                    ExecutarAbertura();

                var listaRetorno = new List<IAbastecimento>();

                // The department configuration is read once and shared by every item in the batch.
                ConfiguracaoDepartamentoVenda configDepVenda = DadosSistema.ObterDepartamentoVenda();

                foreach (var abastecimento in abastecimentos)
                {
                    // The product is looked up by the dispensing's product id.
                    var produtoServicoEmpresa = ProdutoServicoEmpresaRepositoryRead.FindOne(EntityBaseSpecification<ProdutoServicoEmpresa>.PorId(abastecimento.IdProduto));

                    // The price table is applied to the product before the local product and the
                    // item are built, and the same table, seller and discount-limit permission go
                    // onto the item.
                    var itemDocumentoFiscal = FluentFactory<ItemDocumentoFiscalFactory>.Init()
                        .ComProdutoServicoLocal(
                          FluentFactory<ProdutoServicoLocalFactory>.Init()
                            .ComProdutoServicoEmpresa(produtoServicoEmpresa.SetarTabelaPreco(TabelaPrecoLocal?.Id ?? ObjectId.Empty))
                            .Criar())
                        .ComAbastecimento(abastecimento)
                        .ComRegistroAbastecimentoManual(registroAbastecimentoManual)
                        .ComTabelaPreco(TabelaPrecoLocal)
                        .Criar().ComPermitirVenderAcimaDoLimiteDeDesconto(PermitirVenderAcimaDoLimiteDeDesconto)
                        .ComVendedor(Vendedor)
                        .ComDepartamentoReferencia(configDepVenda.DepartamentoVendaReferencia);
                    // Stops at the first failure: the exception is shown and only the dispensings
                    // sold so far are returned. For example, with three dispensings where the
                    // second throws, the result holds just the first, and the third is never
                    // attempted.
                    try
                    {
                        ExecutarVenda(itemDocumentoFiscal);
                    }
                    catch (Exception ex)
                    {
                        HelperException.ShowLastException(ex);
                        return listaRetorno;
                    }

                    // A dispensing is added only after its sale succeeded, so callers can tell
                    // which ones made it into the document.
                    listaRetorno.Add(abastecimento);
                }

                Informacao.ControlarFoco();

                return listaRetorno;
            }
            finally
            {
                _importandoParaDocumentoFiscal = false;
            }
        }

        /// <summary>
        /// When the information panel clears, the title falls back to the selected list item or is
        /// emptied, and a clear-image event is published.
        /// </summary>
        private void InformacaoOnLimpouEvent(object sender, EventArgs eventArgs)
        {
            if (Lista.PossuiItemSelecionado)
                PainelTitulo.AlterarTitulo(Lista.ItemSelecionado.ToString());
            else
                PainelTitulo.LimparTitulo();

            _eventPublisher.Publish(new LimparImagemEvent());
        }

        private void ListaProdutoServicoOnAlterouItemSelecionadoEvent(object sender, ProdutoServicoLocal produtoServico)
        {
            // A null selection leaves the title and image untouched.
            if (produtoServico == null)
                return;

            PainelTitulo.AlterarTitulo(produtoServico.ToString());
            // The published image comes from the product or the service, depending on the runtime
            // type of the local item.
            _eventPublisher.Publish(new SelecionouItemDocumentoFiscalProdutoEvent(HelperObject.Is<ProdutoLocal>(produtoServico) ? HelperObject.To<ProdutoLocal>(produtoServico)?.Imagem : HelperObject.To<ServicoLocal>(produtoServico)?.Imagem));
        }



        /// <summary>
        /// Sets the consumer and copies it to the pre-document. It can then switch the price table
        /// and the seller to the ones referenced by the consumer's client record.
        /// </summary>
        public void IndicarConsumidor(ConsumidorLocal consumidorLocal)
        {
            if (HelperObject.IsNull(consumidorLocal))
                return;

            Consumidor = consumidorLocal;

            // Only valid consumers are identified to the emitter; invalid ones are still stored
            // locally.
            if (consumidorLocal.Valido)
                _emissorService.IdentificarConsumidor(consumidorLocal);

            PreDocumentoFiscal?.SetarConsumidor(consumidorLocal);

            // Gives the consumer a deferred way to fetch its client DTO through the person service
            // channel, keyed by the consumer id.
            Consumidor.ComFuncAtualizarClienteDto(() => DadosSistema.GetService().Canal<MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo.IPessoaModuleService, MelriRa.Application.Main.Dto.Cadastros.Pessoas.ClienteDto>(service => service.ObterClienteDto(consumidorLocal.Id.ToString())));

            // The price table is taken from the price-table search panel's items; a missing person
            // or client makes the compared reference null.
            var tabelaPreco = Seletor.Get<PainelBuscaTabelaPreco>().Lista.Itens.FirstOrDefault(a => a.Id == consumidorLocal.Pessoa?.Cliente?.TabelaPrecoReferencia);
            if (tabelaPreco != null)
            {
                // Asks for repricing and marks the table as coming from the person, which changes
                // the confirmation text.
                IndicarTabelaPreco(tabelaPreco, true, true);

                //se for setar no inicio da venda, ele não deveria solicitar a atualização da tabela de preço nos itens, como é feito em IndicarTabelaPreco do PainelBuscaProdutoServico
                if (Lista.Numero <= 0)
                    _setouTabelaPrecoConsumidorSemItemLancado = true;
            }

            var vendedor = Seletor.Get<PainelBuscaVendedor>().Lista.Itens.FirstOrDefault(a => a.Id == consumidorLocal.Pessoa?.Cliente?.VendedorReferencia);
            // A seller matched as the "none" entry is ignored.
            if (vendedor != null && !vendedor.IsNenhum)
                IndicarVendedor(vendedor);
        }

        public void IndicarVendedor(VendedorLocal vendedorLocal)
        {
            // A null seller is ignored; otherwise it is stored, copied to the pre-document, and
            // the ExibirVendedor binding is refreshed.
            if (HelperObject.IsNull(vendedorLocal))
                return;

            Vendedor = vendedorLocal;
            PreDocumentoFiscal?.SetarVendedor(vendedorLocal);
            RaisePropertyChanged(() => ExibirVendedor);
        }

        public void IndicarTabelaPreco(TabelaPrecoLocal tabelaPrecoLocal, bool solicitarRecalculo = false, bool tabelaPrecoIndicadaPessoa = false)
        {
            // Re-selecting the same table returns at once; two nulls compare equal and also
            // return.
            if (TabelaPrecoLocal?.Id == tabelaPrecoLocal?.Id)
                return;

            // With no table set yet, choosing the "none" entry changes nothing.
            if (TabelaPrecoLocal == null && tabelaPrecoLocal.IsNenhuma)
                return;

            TabelaPrecoLocal = tabelaPrecoLocal;
            TabelaPreco = tabelaPrecoLocal?.DescricaoToView;
            PreDocumentoFiscal?.SetarTabelaPreco(tabelaPrecoLocal);

            // The table is already stored at this point; repricing is skipped for an ECF emitter,
            // when not requested, or when the list has no items.
            if (HelperObject.Is<IEcfService>(_emissorService) || !solicitarRecalculo || Lista.Numero <= 0)
                return;


            // Any answer other than Yes keeps the current item prices although the new table stays
            // selected.
            if (DialogoFactory.MostrarDialogoSimNao(tabelaPrecoIndicadaPessoa ? $"Deseja recalcular os preços dos itens utilizando a tabela de preço '{tabelaPrecoLocal.Descricao}', indicada na pessoa?" : $"Deseja recalcular os preços dos itens utilizando a tabela de preço '{tabelaPrecoLocal.Descricao}'?") != MessageBoxResult.Yes)
                return;


            // Below-cost authorization is requested at most until it is granted once; every later
            // below-cost item reuses it. If it is denied, that item keeps its old price and the
            // next below-cost item asks again. For example, with items A and B both below cost and
            // A granted, both are repriced and one authorization is recorded.
            var permiteAlterarPreco = false;
            foreach (var item in Lista.Itens)
            {
                var produtoServicoEmpresa = ProdutoServicoEmpresaRepositoryRead.GetOneBy(x => x.Id, item.ProdutoServicoLocal.ProdutoServicoEmpresaReferencia);
                produtoServicoEmpresa.SetarTabelaPreco(TabelaPrecoLocal.Id);

                // The product is re-read and set to the new table so PrecoVendaVigente reflects
                // that table's price.
                var preco = produtoServicoEmpresa.Preco.PrecoVendaVigente;

                // A price below the product's cost needs the sell-below-cost permission before it
                // is applied.
                if (preco < produtoServicoEmpresa.Preco.Custo.Valor)
                {
                    if (permiteAlterarPreco)
                    {
                        item.ComPrecoItemMesaConta(preco);
                        _emissorService.AlterarPrecoUnitario(item, preco);
                        item.ProcessarComissaoTabelaPreco(TabelaPrecoLocal);
                        item.ComTabelaPreco(TabelaPrecoLocal);
                    }
                    else
                    {
                        var autorizacaoDto = DadosSistema.AutenticacaoService.Instancia.VerificarPermissao<PontoDeVenda, PermitirVenderAbaixoPrecoCusto>();

                        if (autorizacaoDto != null)
                        {
                            PreDocumentoFiscal?.AdicionarAutorizacao(autorizacaoDto);

                            item.ComPrecoItemMesaConta(preco);
                            _emissorService.AlterarPrecoUnitario(item, preco);
                            item.ProcessarComissaoTabelaPreco(TabelaPrecoLocal);
                            item.ComTabelaPreco(TabelaPrecoLocal);
                            permiteAlterarPreco = true;
                        }
                    }
                }
                else
                {
                    // At or above cost, the price, the emitter's unit price, the commission and
                    // the item's table are updated without any check.
                    item.ComPrecoItemMesaConta(preco);
                    _emissorService.AlterarPrecoUnitario(item, preco);
                    item.ProcessarComissaoTabelaPreco(TabelaPrecoLocal);
                    item.ComTabelaPreco(TabelaPrecoLocal);
                }

                // Desonerated ICMS is recalculated for every item, including below-cost items left
                // at their old price.
                item.CalcularValorIcmsDesonerado(PreDocumentoFiscal);
            }

            // The subtotal is rebuilt from the items' net totals after repricing.
            Subtotal = Lista.Itens.Sum(x => x.TotalLiquido);


            RecalculouPrecoTabelaPreco = true;
        }

        /// <summary>
        /// Stores the vehicle/machine/equipment data and mirrors it on the pre-document when one
        /// exists.
        /// </summary>
        public void IndicarDadosVeiculoMaquinaEquipamento(DadosVeiculoMaquinaEquipamento dadosVeiculoMaquinaEquipamento)
        {
            DadosVeiculoMaquinaEquipamento = dadosVeiculoMaquinaEquipamento;
            PreDocumentoFiscal?.SetarDadosVeiculoMaquinaEquipamento(dadosVeiculoMaquinaEquipamento);
        }

        /// <summary>
        /// Only the flag is kept locally; the used amount is passed to the pre-document alone.
        /// </summary>
        public void DescontouCashback(bool utilizouCashback, decimal valorCashbackUtilizado)
        {
            UtilizouCashback = utilizouCashback;
            PreDocumentoFiscal?.SetarUtilizouCashback(utilizouCashback,valorCashbackUtilizado);
        }

        /// <summary>
        /// Returns the panel to a closed, empty document. Local state and the search panels are
        /// reset first, the state becomes closed before the emitter verifies and finalizes, and all
        /// stored pre-documents are deleted afterwards.
        /// </summary>
        public void FinalizarDocumentoFiscal()
        {
            PreDocumentoFiscal = null;
            DadosVeiculoMaquinaEquipamento = null;
            UtilizouCashback = false;
            RecalculouPrecoTabelaPreco = false;
            Limpar();
            Lista.Limpar();
            Subtotal = 0;
            QuantidadeTotalDosItens = string.Empty;
            Consumidor = null;
            Vendedor = null;
            Seletor.Get<PainelBuscaTabelaPreco>().ResetToDefault();
            Seletor.Get<PainelObservacao>().ResetToDefault();
            Seletor.Get<PainelObservacaoPosto>()?.ResetToDefault();
            PainelTitulo.LimparTitulo();
            Estado = DocumentoFiscalFechado.Criar();
            _emissorService.VerificarEstado();
            _emissorService.FinalizarDocumentoFiscal();
            _preDocumentoFiscalRepositoryWrite.DeleteAll();

            // From the totalization panel the left selector goes back to its start, reopening the
            // quick menu if it was anywhere in the history.
            if (SeletorEsquerdo.Painel is PainelEsquerdoTotalizacao)
            {
                var existeMenuRapidoNoHistorico = SeletorEsquerdo.Historico.Any(x => x is PainelMenuRapidoPontoDeVenda);
                SeletorEsquerdo.VoltarTudo();
                if (existeMenuRapidoNoHistorico)
                    SeletorEsquerdo.Selecionar<PainelMenuRapidoPontoDeVenda>();
            }

            // The product image on the commerce panel is cleared if that panel is present.
            SeletorEsquerdo.Get<PainelEsquerdoComercio>()?.LimparImagemProduto();
        }

        public void AssinarEventos()
        {
            // Earlier subscriptions are disposed first so repeated calls do not leave duplicate
            // handlers.
            _eventosCardapioDispose?.Dispose();
            _eventosObservacaoDispose?.Dispose();
            _eventosMenuRapidoDispose?.Dispose();
            _eventoFaturarPedidoIfoodDispose?.Dispose();

            _eventoFaturarPedidoIfoodDispose = _eventPublisher.GetEvent<FaturarPedidoIfoodPdvEvent>(
                @event =>
                {
                    AgendarImportacaoPedidoIfood();
                });
            // iFood order import is scheduled immediately as well as on each billing event.
            AgendarImportacaoPedidoIfood();
            _eventosCardapioDispose = new CompositeDisposable { _eventPublisher.GetEvent<ItemCardapioSelecionadoPontoDeVendaEvent>(VenderItemCardapio) };
            _eventosObservacaoDispose = new CompositeDisposable
            {
                _eventPublisher.GetEvent<ObservacaoSelecionadaPontoDeVendaEvent>(@event =>
                {
                    // Observations apply only to the selected item; saving the observation, saving
                    // the pre-document and restoring focus run on the main thread.
                    if (Lista.PossuiItemSelecionado)
                    {
                        ThreadPrincipal.Executar(() =>
                        {
                            Lista.ItemSelecionado.SalvarObservacao(@event.Observacao);
                            PreDocumentoFiscal.Salvar();
                            Informacao.ControlarFoco();
                        });
                    }
                })
            };
            _eventosMenuRapidoDispose = new CompositeDisposable { _eventPublisher.GetEvent<ItemMenuRapidoSelecionadoPontoDeVendaEvent>(VenderItemMenuRapido) };
        }

        /// <summary>
        /// Shows the loader and sells on a new thread. The finally block hides the loader once the
        /// item and its additions have been processed.
        /// </summary>
        private void VenderItemCardapio(ItemCardapioSelecionadoPontoDeVendaEvent @event)
        {
            LoaderProcessoService.MostrarLoader("Processando...");

            new Thread(() =>
            {
                try
                {
                    // The main item is sold before its additions so they follow it in the
                    // document.
                    ThreadPrincipal.Executar(() => ExecutarVenderItem(@event));

                    // Each selected addition is sold as its own item, one main-thread call per
                    // addition.
                    foreach (var itemAdicionalViewModel in @event.ItemCardapioViewModel.AdicionaisSelecionados)
                    {
                        ThreadPrincipal.Executar(() => ExecutarVenderAdicional(@event, itemAdicionalViewModel));
                    }
                }
                finally
                {
                    LoaderProcessoService.EsconderLoader();
                }
            }).Start();
        }

        /// <summary>
        /// Sells a menu item with its printer, the negative-stock permission and its removed
        /// components; a quantity of zero or less sells 1.
        /// </summary>
        private void ExecutarVenderItem(ItemCardapioSelecionadoPontoDeVendaEvent @event)
        {

            var produtoServicoEmpresa = ProdutoServicoEmpresaRepositoryRead.FindOne(EntityBaseSpecification<ProdutoServicoEmpresa>.PorId(@event.ItemCardapioViewModel.ItemCardapio.ProdutoServicoEmpresa.Id));

            FluentFactory<ProdutoServicoLocalFactory>.Init()
                            .ComProdutoServicoEmpresa(produtoServicoEmpresa.SetarTabelaPreco(TabelaPrecoLocal?.Id ?? ObjectId.Empty))
                            .ComSeletor(Seletor)
                            .ComImpressora(@event.ItemCardapioViewModel.Impressora)
                            .ComPermissaoEstoqueNegativo(_perfilEmpresa.Configuracao.PermitirEstoqueNegativo)
                            .ComComponentesRevemovidos(@event.ItemCardapioViewModel.ComponentesRemovidos.Select(componente => componente.Dto))
                            .Criar()
                            .Vender(@event.ItemCardapioViewModel.ItemCardapio.Quantidade > 0 ? @event.ItemCardapioViewModel.ItemCardapio.Quantidade : 1);
        }

        /// <summary>
        /// The addition's quantity is read after converting the view model to the selected-addition
        /// type.
        /// </summary>
        private void ExecutarVenderAdicional(ItemCardapioSelecionadoPontoDeVendaEvent @event, ItemAdicionalViewModel itemAdicionalViewModel)
        {
            var produtoServicoEmpresa = ProdutoServicoEmpresaRepositoryRead.FindOne(EntityBaseSpecification<ProdutoServicoEmpresa>.PorId(itemAdicionalViewModel.ItemAdicional.ProdutoServicoEmpresa.Id));

            FluentFactory<ProdutoServicoLocalFactory>.Init()
                .ComProdutoServicoEmpresa(produtoServicoEmpresa.SetarTabelaPreco(TabelaPrecoLocal?.Id ?? ObjectId.Empty))
                .ComSeletor(Seletor)
                .ComImpressora(@event.ItemCardapioViewModel.Impressora)
                .ComPermissaoEstoqueNegativo(_perfilEmpresa.Configuracao.PermitirEstoqueNegativo)
                .Criar()
                .Vender(HelperObject.To<ItemAdicionalSelecionadoViewModel>(itemAdicionalViewModel).Quantidade);
        }

        /// <summary>
        /// Same loader and threading pattern as the menu sale: the item first, then its additions,
        /// each on the main thread.
        /// </summary>
        private void VenderItemMenuRapido(ItemMenuRapidoSelecionadoPontoDeVendaEvent @event)
        {
            LoaderProcessoService.MostrarLoader("Processando...");

            new Thread(() =>
            {
                try
                {
                    ThreadPrincipal.Executar(() => ExecutarVenderItem(@event));
                    ThreadPrincipal.Executar(() => ExecutarVenderAdicional(@event));
                }
                finally
                {
                    LoaderProcessoService.EsconderLoader();
                }
            }).Start();
        }

        /// <summary>
        /// Builds the quick-menu item with its observations, description and base-item flag.
        /// Zero-value sales are allowed for any emitter that is not an ECF.
        /// </summary>
        private void ExecutarVenderItem(ItemMenuRapidoSelecionadoPontoDeVendaEvent @event)
        {
            var produtoServicoEmpresa = ProdutoServicoEmpresaRepositoryRead.FindOne(EntityBaseSpecification<ProdutoServicoEmpresa>.PorId(@event.ItemMenuRapidoViewModel.ItemMenuRapido.ProdutoServicoEmpresa.Id));

            FluentFactory<ProdutoServicoLocalFactory>.Init()
                .ComProdutoServicoEmpresa(produtoServicoEmpresa.SetarTabelaPreco(TabelaPrecoLocal?.Id ?? ObjectId.Empty))
                .ComSeletor(Seletor)
                .ComImpressora(@event.ItemMenuRapidoViewModel.Impressora)
                .ComPermissaoEstoqueNegativo(_perfilEmpresa.Configuracao.PermitirEstoqueNegativo)
                .ComComponentesRevemovidos(@event.ItemMenuRapidoViewModel.ComponentesRemovidos.Select(componente => componente.Dto))
                .ComObservacoes(@event.ItemMenuRapidoViewModel.ObservacoesSelecionados)
                .ComValorDescontarBeneficio(@event.ItemMenuRapidoViewModel.ItemMenuRapido.ItemBase ? produtoServicoEmpresa.SetarTabelaPreco(TabelaPrecoLocal?.Id ?? ObjectId.Empty).Preco.PrecoVendaVigente : 0)
                .ComDescricaoMenuRapido(@event.ItemMenuRapidoViewModel.ItemMenuRapido.DescricaoTela)
                .ComItemBase(@event.ItemMenuRapidoViewModel.ItemMenuRapido.ItemBase)
                .ComVenderComValorZerado(HelperObject.IsNot<EcfService>(_emissorService))
                .ComQuantidadeImprimirAmbienteProducao(@event.ItemMenuRapidoViewModel.ItemMenuRapido.Quantidade > 0 ? @event.ItemMenuRapidoViewModel.ItemMenuRapido.Quantidade : 1)
                .Criar()
                .Vender(@event.ItemMenuRapidoViewModel.ItemMenuRapido.ItemBase && HelperObject.IsNot<EcfService>(_emissorService) ? 0 : @event.ItemMenuRapidoViewModel.ItemMenuRapido.Quantidade > 0 ? @event.ItemMenuRapidoViewModel.ItemMenuRapido.Quantidade : 1);
        }

        #endregion
    }
}
