/*
 * Point-of-sale panel that takes a mesa/conta number, loads its open items for selection, and then
 * closes the chosen items and passes them to PainelDocumentoFiscal. A search first asks the
 * service for unused credits on that number and fetches the items only if there are none, filling
 * the shared list field on the UI thread. F2 is enabled only while at least one item is selected;
 * it closes items by one of two routes depending on DadosSistema.IsPafEcf, returns to the previous
 * panel and emits the fiscal document. About two seconds later it offers to import waiting
 * pre-sales with the same numbers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using Otus.Infraestrutura.Models;
using Otus.Modulo.PontoDeVendas.Interfaces;
using Otus.Modulo.PontoDeVendas.ViewModels.ItensInteracao;
using MelriRa.Application.Main.Dto.Auxiliares.Restaurantes;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.KeyGesture;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using DevExpress.Xpf.Editors;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
    public class PainelImportacaoParcialMesaConta : PainelInteracao<PainelImportacaoParcialMesaConta>, IItemMenuRibbon, ITitulo
    {
        /// <summary>
        /// Holds the typed number; its command runs PesquisarNumero only while the text is not
        /// blank.
        /// </summary>
        private readonly InteracaoComando<string> _interacaoNumero;
        /// <summary>
        /// Shared list field: PesquisarNumero fills it, CanF2Method and F2MethodAsync read its
        /// selection, and UnLoad empties it.
        /// </summary>
        private readonly ItemInteracaoListaItemMesaConta _interacaoListaItemMesaConta;
        private readonly IEmissorService _emissorService;

        /// <summary>
        /// Leaves every readonly field and Service null; only CanF2Method guards against that,
        /// through its null-conditional access.
        /// </summary>
        public PainelImportacaoParcialMesaConta()
        {
        }

        public PainelImportacaoParcialMesaConta(IWService service, IEmissorService emissorService, Seletor<IPainel> seletor)
            : base(seletor)
        {
            _emissorService = emissorService;
            Service = service;

            _interacaoNumero = InteracaoComando<string>.Criar()
                .ComComando(new AsyncCommand(PesquisarNumero, PodePesquisarPorNumero))
                .Build();

            var itemInteracaoNumero = ItemInteracaoInteiroComandoFocusable.Criar()
                .ComDescricao("Número")
                .ComValor(_interacaoNumero)
                .ComGlyphKind(GlyphKind.Edit)
                .Build();

            _interacaoListaItemMesaConta = ItemInteracaoListaItemMesaConta.Criar()
                .ComDescricao(string.Empty)
                .ComValor(new Lista<ItemMesaConta>())
                .Build();

            // Inserting at positions 0 and 1 puts the number field and the item list ahead of any
            // fields already in Campos.
            Campos.Insert(0, itemInteracaoNumero);
            Campos.Insert(1, _interacaoListaItemMesaConta);

            // The F2 key runs F2MethodAsync through this async command, which is why the F2Method
            // override below is empty.
            F2Command = new AsyncCommand(F2MethodAsync, CanF2Method);
        }

        private bool PodePesquisarPorNumero()
        {
            return !string.IsNullOrWhiteSpace(_interacaoNumero.Dado);
        }

        private async Task PesquisarNumero()
        {
            _interacaoListaItemMesaConta.Valor.Limpar();

            // Non-digit characters are stripped before conversion, so "12-a3" becomes "123" and
            // then 123.
            var numero = HelperString.ToLong(HelperString.ApenasNumeros(_interacaoNumero.Dado));

            // Results are handled in ContinueWith and sent through ThreadPrincipal.Executar
            // because the callbacks update UI fields and show dialogs.
            await DadosSistema.GetService().Canal<IRestauranteModuleService, Task<IEnumerable<MesaContaCreditoDto>>>(x => x.ObterMesaContaCreditoNaoUtilizado(new List<long> { numero }))
                .ContinueWith(task =>
                {
                    ThreadPrincipal.Executar(async () =>
                    {
                        // IsFaulted is checked first because reading Result on a faulted task
                        // rethrows its exception.
                        if (task.IsFaulted)
                        {
                            task.Exception.ShowLastException();
                        }
                        else if (task.Result.Any())
                        {
                            // Any returned credit blocks the partial import, and the item request
                            // is never made.
                            DialogoFactory.MostrarDialogoConfirma(string.Format("A {0} contém créditos e seus itens não podem ser importados parcialmente.", DadosSistema.TipoRestaurante));
                        }
                        else
                        {
                            await Service.Canal<IRestauranteModuleService, Task<IEnumerable<ItemMesaContaDto>>>(x => x.ObterItensMesaConta(numero))
                           .ContinueWith(task2 =>
                           {
                               ThreadPrincipal.Executar(() =>
                               {
                                   if (task2.IsFaulted)
                                   {
                                       task2.Exception.ShowLastException();
                                   }
                                   else if (!task2.Result.Any())
                                   {
                                       // An empty item list is reported as a closed mesa/conta.
                                       DialogoFactory.MostrarDialogoConfirma(string.Format("{0} {1} fechada!", DadosSistema.TipoRestaurante, numero));
                                   }
                                   else
                                   {
                                       _interacaoListaItemMesaConta.AlterarDescricao($"Selecione os itens da {DadosSistema.TipoRestaurante} {numero}");

                                       // Items are added ordered by Descricao, and the cursor is
                                       // then placed on the first one.
                                       foreach (var itemMesaContaDto in task2.Result.OrderBy(x => x.Descricao))
                                       {
                                           _interacaoListaItemMesaConta.Valor.Adicionar(ItemMesaConta.Criar(itemMesaContaDto));
                                       }

                                       _interacaoListaItemMesaConta.Valor.PosicionarNoPrimeiro();
                                   }

                                   // The number input is cleared only here, so it keeps its text
                                   // when the first call fails or credits are found.
                                   _interacaoNumero.Limpar(() => string.Empty);
                               });
                           });
                        }
                    });
                });
        }

        #region IPainel

        public IWService Service { get; set; }

        public override void Load()
        {
        }

        public override void UnLoad()
        {
            // Clearing the list and its description makes a reopened panel start empty.
            _interacaoListaItemMesaConta.Valor.Limpar();
            _interacaoListaItemMesaConta.AlterarDescricao(string.Empty);
        }

        public override bool PodeVoltar()
        {
            // Leaving the panel is never blocked.
            return true;
        }

        public override void Dispose()
        {
        }

        #region Teclas

        protected override void F2Method()
        {
        }

        protected override bool CanF2Method()
        {
            // Comparing with true turns the null produced by the parameterless constructor into
            // false.
            return _interacaoListaItemMesaConta?.Valor.Itens.Any(x => x.Selecionado) == true;
        }

        protected async Task F2MethodAsync()
        {
            // Stops without a message when the fiscal panel says a document cannot be opened.
            if (!Seletor.Get<PainelDocumentoFiscal>().PodeAbrirDocumentoTurno())
            {
                return;
            }

            try
            {
                IEnumerable<ItemMesaContaDto> itensFechadosMesaAtual;
                var numerosImportados = new List<long>();

                // In this branch, unselected items are moved to a temporary random number. Items
                // for the document are then requested for the current number, and whatever the
                // first transfer returned is moved back.
                if (DadosSistema.IsPafEcf)
                {
                    // The list cannot be empty here, because CanF2Method requires a selected item.
                    // The first item's numbers are used for the whole list.
                    var numeroMesaContaAtual = _interacaoListaItemMesaConta.Valor.Itens.FirstOrDefault().Dto.NumeroMesaConta;
                    var numeroMesaAtual = _interacaoListaItemMesaConta.Valor.Itens.FirstOrDefault().Dto.NumeroMesa;
                    // This is a deferred query; it is evaluated by Any and again when passed to
                    // the transfer call.
                    var itensNaoSelecionados = _interacaoListaItemMesaConta.Valor.Itens.Where(x => !x.Selecionado).Select(x => x.Dto);

                    if (itensNaoSelecionados.Any())
                    {
                        var numeroMesaContaNova = await ObterNumeroMesaContaDisponivel();

                        var itensNaoImportadosMesaContaNova =
                            await Service.Canal<IRestauranteModuleService, Task<IEnumerable<ItemMesaContaDto>>>(service =>
                                service.TransferirItensMesaConta(itensNaoSelecionados, numeroMesaContaNova, false, numeroMesaAtual));

                        itensFechadosMesaAtual =
                            await Service.Canal<IRestauranteModuleService, Task<IEnumerable<ItemMesaContaDto>>>(service =>
                                service.ObterItensParaDocumentoFiscal(_emissorService.RetornarNumeroDocumento(), _emissorService.RetornarNumeroFabricacao(), new[] { numeroMesaContaAtual }));

                        // Returns the items that went to the temporary number back to the current
                        // one, so only the selected items were fetched for the document.
                        await Service.Canal<IRestauranteModuleService, Task<IEnumerable<ItemMesaContaDto>>>(service =>
                            service.TransferirItensMesaConta(itensNaoImportadosMesaContaNova, numeroMesaContaAtual, false, numeroMesaAtual));
                    }
                    else
                    {
                        itensFechadosMesaAtual = await Service.Canal<IRestauranteModuleService, Task<IEnumerable<ItemMesaContaDto>>>(x =>
                                x.ObterItensParaDocumentoFiscal(_emissorService.RetornarNumeroDocumento(), _emissorService.RetornarNumeroFabricacao(), new[] { numeroMesaContaAtual }));
                    }
                }
                else
                {
                    // Cancelled items are sent along with the selected ones, and the items the
                    // service returns are the ones used for the document.
                    var itensSelecionados = _interacaoListaItemMesaConta.Valor.Itens
                      .Where(x => x.Selecionado || x.Dto.Cancelado)
                      .Select(x => x.ObterDto());

                    itensFechadosMesaAtual =
                        await Service.Canal<IRestauranteModuleService, Task<IEnumerable<ItemMesaContaDto>>>(service => service.FecharItensMesasContas(itensSelecionados));
                }

                // Collects the distinct numbers of the selected items; for example, items on 5, 5
                // and 7 give [5, 7].
                numerosImportados.AddRange(_interacaoListaItemMesaConta.Valor.Itens.Where(a => a.Selecionado).Select(a => a.Dto.NumeroMesaConta).Distinct());

                // Returns to the previous panel before the fiscal document is emitted on
                // PainelDocumentoFiscal.
                Seletor.Voltar();
                Seletor.Get<PainelDocumentoFiscal>().EmitirDocumentoFiscal(itensFechadosMesaAtual);
                Seletor.Get<PainelDocumentoFiscal>().PreDocumentoFiscal?.SetarNumerosMesasContasClienteImportadas(numerosImportados);

                // Takes NumeroMesaContaPedirMenu from every returned item, duplicates included,
                // and hands them to the pre-document.
                var numeroMesaContaPedirMenu = new List<long>(itensFechadosMesaAtual.Select(x => x.NumeroMesaContaPedirMenu));
                Seletor.Get<PainelDocumentoFiscal>().PreDocumentoFiscal?.SetarNumerosMesasContasClientePedirMenuImportadas(numeroMesaContaPedirMenu);

                // After 2000 ms, a blocking service call checks for waiting pre-sales with the
                // imported numbers. If the user says yes, those numbers are passed to
                // PainelBuscaPreVenda and that panel is selected.
                DormirAsync(2000, x =>
                {
                    if (Service.Canal<IPreVendaModuleService, bool>(service => service.VerificarExistenciaPreVendaAguardando(numerosImportados)))
                    {
                        if (DialogoFactory.MostrarDialogoSimNao("Existe(m) pré-venda(s) com o(s) número(s) informado(s). Deseja importá-la(s)?") == MessageBoxResult.Yes)
                        {
                            Seletor.Get<PainelBuscaPreVenda>().AdicionarNumeros(numerosImportados);
                            Seletor.Selecionar<PainelBuscaPreVenda>();
                        }
                    }
                });
            }
            catch (Exception ex)
            {
                // Any exception from the service calls above is shown, and the method returns
                // without emitting.
                ex.ShowLastException();
            }
        }

        /// <summary>
        /// Makes up to three attempts, using 0 to mean failure. For example, if the first candidate
        /// is taken and the second is free, the second is returned. If all three attempts return 0,
        /// an exception is thrown, which F2MethodAsync catches and shows.
        /// </summary>
        private async Task<long> ObterNumeroMesaContaDisponivel()
        {
            long numeroMesa = 0;
            int tentativas = 0;

            while (numeroMesa == 0 && tentativas < 3)
            {
                numeroMesa = await CriarNumeroMesaContaDisponivel();
                tentativas++;
            }
            if (numeroMesa == 0)
            {
                throw new Exception("Falha ao obter número mesa/conta cliente");
            }
            return numeroMesa;
        }

        private async Task<long> CriarNumeroMesaContaDisponivel()
        {
            try
            {
                // The upper bound of Random.Next is exclusive, so candidates run from 1073741823
                // to int.MaxValue - 1 and are never 0.
                int numeroMesaConta = new Random().Next(1073741823, int.MaxValue);

                var itensPedido = await Service.Canal<IRestauranteModuleService, Task<MesaContaDto>>(x => x.Obter(numeroMesaConta));

                // A number whose Obter result has items counts as taken; an exception also returns
                // 0 and uses up one attempt.
                return itensPedido.Itens.Any() ? 0 : numeroMesaConta;
            }
            catch (Exception)
            {
                return 0;
            }
        }

        #endregion

        #endregion

        #region ITitulo

        /// <summary>
        /// The title follows DadosSistema.TipoRestaurante, and ToolTip reuses it.
        /// </summary>
        public override string Titulo => string.Format("Importação parcial {0}", DadosSistema.TipoRestaurante);

        #endregion

        #region IItemMenuRibbon

        /// <summary>
        /// Ctrl+G opens this panel from the ribbon; a new gesture object is created on each read.
        /// </summary>
        public KeyGestureCustom Key => new KeyGestureCustom(System.Windows.Input.Key.G, ModifierKeys.Control);

        public string ToolTip => Titulo;

        #endregion
    }
}
