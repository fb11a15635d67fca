/*
 * Collects mesa/conta numbers into a list, either one at a time through the Número field or all
 * pending ones with Ctrl+A when the configuration allows it. On F2 it fetches their items for a
 * fiscal document and hands them to PainelDocumentoFiscal. When the numbers are handed over, the
 * screen returns through Voltar, the imported numbers are recorded on the pre-document, and the
 * user is then offered any waiting pré-vendas with the same numbers. If the fetch fails, the same
 * pré-venda offer is made after returning. UnLoad empties the collected list.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Auxiliares.Restaurantes;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.KeyGesture;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.NetFramework.Logging;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using Otus.Infraestrutura.Models;
using Otus.Modulo.PontoDeVendas.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using Otus.Domain.Core.Data;
using Otus.Modulo.PontoDeVendas.ViewModels.ItensInteracao;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
    public class PainelImportarMesaConta : PainelInteracao<PainelImportarMesaConta>, IItemMenuRibbon, ITitulo
    {
        #region [ Construtores ]

        public PainelImportarMesaConta() { }

        public PainelImportarMesaConta(IWService service, IEmissorService emissorService, Seletor<IPainel> seletor)
            : base(seletor)
        {
            this._emissorService = emissorService;

            this.Service = service;

            // Enter/search on the Número field runs AdicionarNumero, which is enabled only when
            // the typed text is not blank.
            this._interacaoNumero = InteracaoComando<string>.Criar().ComComando(new DelegateCommand(this.AdicionarNumero, this.PodePesquisarPorNumero)).Build();
            ItemInteracaoInteiroComandoFocusable itemInteracaoIdentidade = ItemInteracaoInteiroComandoFocusable.Criar().ComDescricao("Número").ComValor(this._interacaoNumero).ComGlyphKind(DevExpress.Xpf.Editors.GlyphKind.Search).Build();
            this._interacaoListaMesaConta = ItemInteracaoListaMesaConta.Criar().ComDescricao(DadosSistema.TipoRestaurante + "(s) selecionada(s)").ComValor(new Lista<MesaConta>()).Build();

            this.Campos.Insert(0, itemInteracaoIdentidade);
            this.Campos.Insert(1, this._interacaoListaMesaConta);

            // DelCommand is attached to every row added to the list, so each row can remove itself
            // through RemoverItem.
            this.DelCommand = new DelegateCommand<object>(this.RemoverItem);

            // F2 is wired to the async F2MethodAsync, while the F2Method override is left empty.
            this.F2Command = new AsyncCommand(this.F2MethodAsync, this.CanF2Method);

            this.CtrlACommand = new DelegateCommand(this.CtrlAMethod, this.CanCtrlAMethod);
        }

        #endregion

        #region [ Métodos Privados ]

        private bool CanCtrlAMethod()
        {
            // If the configuration, its Saida section or the option is missing, the result is
            // false and Ctrl+A is disabled.
            return DadosSistema.ConfiguracaoDto?.Saida?.MostrarOpcaoImportarTodasPendentes.Valor ?? false;
        }

        private void CtrlAMethod()
        {
            // The dialog's default is false, and anything other than Yes aborts before the service
            // is called.
            if (DialogoFactory.MostrarDialogoSimNao($"ATENÇÃO! Tem certeza que deseja importar todas as {DadosSistema.TipoRestaurante}(s) pendentes de fechamento?", false) != MessageBoxResult.Yes)
                return;

            // This call goes through DadosSistema.GetService() rather than the Service property.
            // The using disposes the enumerator even if adding a row throws.
            using (var mesas = DadosSistema.GetService().Canal<IRestauranteModuleService, IEnumerable<long>>(service => service.ObterNumerosMesasPendentesFechamento()).GetEnumerator())
            {
                while (mesas.MoveNext())
                {
                    long mesa = mesas.Current;

                    // Numbers already in the list are skipped, so repeating Ctrl+A or mixing it
                    // with manual entry never duplicates a row.
                    if (!this._interacaoListaMesaConta.Valor.Itens.Any(a => a.Numero.Equals(mesa)))
                    {
                        this._interacaoListaMesaConta.Valor.Adicionar(
                            ItensInteracao.Documento<MesaConta>.Criar()
                                .ComNumero(mesa)
                                .ComCommand(this.DelCommand)
                                .Build()
                        );
                    }
                }
            }
        }

        private bool PodePesquisarPorNumero()
        {
            return !string.IsNullOrWhiteSpace(this._interacaoNumero.Dado);
        }

        private void AdicionarNumero()
        {
            try
            {
                // The text goes through ApenasNumeros and ToLong. If that throws, the catch shows
                // the message and nothing is added.
                long mesa = this._interacaoNumero.Dado.ApenasNumeros().ToLong();

                // If the number is already listed, the entry is ignored without any message. For
                // example, typing 12 a second time adds nothing.
                if (!this._interacaoListaMesaConta.Valor.Itens.Any(a => a.Numero.Equals(mesa)))
                {
                    this._interacaoListaMesaConta.Valor.Adicionar(
                        ItensInteracao.Documento<MesaConta>.Criar()
                            .ComNumero(mesa)
                            .ComCommand(this.DelCommand)
                            .Build()
                    );
                }
            }
            catch (Exception e)
            {
                DialogoFactory.MostrarDialogoConfirma(e.Message, true);
            }
            finally
            {
                // Runs after both success and failure, so the field is always emptied and
                // refocused for the next number.
                this._interacaoNumero.Limpar(() => string.Empty);
                this._interacaoNumero.SetarFocoNoDado();
            }
        }

        private void RemoverItem(object item)
        {
            // When the command parameter is not a MesaConta, the list's currently selected item is
            // removed instead.
            var parametro = item as MesaConta;

            this._interacaoListaMesaConta.Valor.Remover(parametro ?? this._interacaoListaMesaConta.Valor.ItemSelecionado);

            // After the removal, focus moves to the next element from the main window, wrapping
            // around, so the keyboard focus is not left on the removed row.
            var mainWindow = System.Windows.Application.Current.MainWindow;
            var tRequest = new TraversalRequest(FocusNavigationDirection.Next)
            {
                Wrapped = true
            };
            mainWindow.MoveFocus(tRequest);
        }

        #endregion

        public IWService Service { get; set; }

        #region [ IPainel ]

        public override void Load()
        {
        }

        public override void UnLoad()
        {
            // Leaving the panel empties the collected numbers, so the next visit starts with an
            // empty list.
            this._interacaoListaMesaConta.Valor.Limpar();
        }

        public override bool PodeVoltar()
        {
            return true;
        }

        public override void Dispose()
        {
        }

        #endregion

        #region [ Dependências ]
        private readonly IEmissorService _emissorService;

        private readonly InteracaoComando<string> _interacaoNumero;
        private readonly ItemInteracaoListaMesaConta _interacaoListaMesaConta;

        #endregion

        protected override void F2Method()
        {
        }

        protected async Task F2MethodAsync()
        {
            // Nothing is fetched unless PainelDocumentoFiscal allows a document to be opened for
            // the turno.
            if (!this.Seletor.Get<PainelDocumentoFiscal>().PodeAbrirDocumentoTurno())
                return;

            await ObterMesaConta(mesaConta =>
            {
                // The numbers are copied before Voltar. The copy is kept apart from the live list,
                // which UnLoad empties.
                var numeroMesaContaImportadas = new List<long>(this._interacaoListaMesaConta.Valor.Itens.Select(x => x.Numero));

                this.Seletor.Voltar();

                this.Seletor.Get<PainelDocumentoFiscal>().EmitirDocumentoFiscal(mesaConta);

                // The ?. skips recording when there is no PreDocumentoFiscal. The same applies to
                // the PedirMenu numbers taken from each returned item.
                this.Seletor.Get<PainelDocumentoFiscal>().PreDocumentoFiscal?.SetarNumerosMesasContasClienteImportadas(numeroMesaContaImportadas);
                
                var numeroMesaContaPedirMenu = new List<long>(mesaConta.Select(x => x.NumeroMesaContaPedirMenu));

                this.Seletor.Get<PainelDocumentoFiscal>().PreDocumentoFiscal?.SetarNumerosMesasContasClientePedirMenuImportadas(numeroMesaContaPedirMenu);

                // The same mesa/conta numbers are then checked as pré-venda numbers.
                this.VerificarPreVendas(numeroMesaContaImportadas);
            });
        }

        private void VerificarPreVendas(List<long> numeroPreVendas)
        {
            // The user is asked only if the service reports a waiting pré-venda. On Yes, the
            // numbers are passed to PainelBuscaPreVenda and that panel is selected.
            if (Service.Canal<IPreVendaModuleService, bool>(service => service.VerificarExistenciaPreVendaAguardando(numeroPreVendas)))
            {
                if (DialogoFactory.MostrarDialogoSimNao($"Existe(m) pré-venda(s) com o(s) número(s) informado(s). Deseja importá-la(s)?", false) == MessageBoxResult.Yes)
                {
                    this.Seletor.Get<PainelBuscaPreVenda>().AdicionarNumeros(numeroPreVendas);
                    this.Seletor.Selecionar<PainelBuscaPreVenda>();
                }
            }
        }

        private async Task ObterMesaConta(Action<IEnumerable<ItemMesaContaDto>> callback)
        {
            var numeroPreVendas = new List<long>(this._interacaoListaMesaConta.Valor.Itens.Select(x => x.Numero));

            try
            {
                // The emissor's document number and fabrication number are sent along with the
                // listed numbers.
                var mesaConta = await Service.Canal<IRestauranteModuleService, Task<IEnumerable<ItemMesaContaDto>>>(service => service.ObterItensParaDocumentoFiscal(this._emissorService.RetornarNumeroDocumento(), this._emissorService.RetornarNumeroFabricacao(), numeroPreVendas.ToArray()));
                // The result is turned into a list by ToListEmptyWhenNull before the emptiness
                // check, and an empty result only shows a message.
                var mesa = HelperIEnumerable.ToListEmptyWhenNull(mesaConta);

                if (!mesa.Any())
                {
                    DialogoFactory.MostrarDialogoConfirma($"Nenhuma {DadosSistema.TipoRestaurante} encontrada.");
                    return;
                }                

                // The callback runs inside the try, so an exception thrown while handing off to
                // PainelDocumentoFiscal also reaches the catch below.
                callback(mesa);
            }
            catch (Exception e)
            {
                // After an error, the panel still goes back and still offers the pré-venda import
                // for the numbers that were listed.
                HelperException.ShowLastException(e, string.Empty);

                this.Seletor.Voltar();
                this.VerificarPreVendas(numeroPreVendas);
            }
        }

        public override string Titulo => $"Importar {DadosSistema.TipoRestaurante}";

        #region [ Implementation of IMenuItem ]

        /// <summary>
        /// The gesture is Ctrl+F, and the ToolTip reuses the title built from
        /// DadosSistema.TipoRestaurante.
        /// </summary>
        public KeyGestureCustom Key => new KeyGestureCustom(System.Windows.Input.Key.F, ModifierKeys.Control);

        public string ToolTip => this.Titulo;

        public ICommand DelCommand { get; protected set; }


        public ICommand CtrlACommand { get; protected set; }

        #endregion
    }
}
