/*
 * Lets the user build a list of table or tab numbers and print a check receipt for each, followed
 * by one totalisation print. Running the search command on a typed number adds it unless already
 * listed, and the delete command removes the row it is given or the selected row. F2 is bound to
 * an async command that prints each entry in turn on a separate task, prints the totals and
 * navigates back. The list survives that flow and is emptied only in UnLoad.
 */
using DevExpress.Mvvm;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.KeyGesture;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Modulo.PontoDeVendas.Interfaces;
using Otus.Modulo.PontoDeVendas.ViewModels.ItensInteracao;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
    public class PainelConferencia : PainelInteracao<PainelConferencia>, IItemMenuRibbon, ITitulo
    {
        private readonly IEmissorService _emissorService;
        private readonly InteracaoComando<string> _interacaoNumero;
        private readonly ItemInteracaoListaMesaConta _interacaoListaMesaConta;

        public PainelConferencia()
        {
        }

        public PainelConferencia(IEmissorService emissorService, Seletor<IPainel> seletor)
            : base(seletor)
        {
            _emissorService = emissorService;

            // The command is enabled only while the typed text is not blank or whitespace.
            _interacaoNumero = InteracaoComando<string>.Criar()
                .ComComando(new DelegateCommand(AdicionarNumero, PodePesquisarPorNumero))
                .Build();

            var campoNumero = ItemInteracaoInteiroComandoFocusable.Criar()
                .ComDescricao("Número")
                .ComValor(_interacaoNumero)
                .ComGlyphKind(DevExpress.Xpf.Editors.GlyphKind.Search)
                .Build();

            _interacaoListaMesaConta = ItemInteracaoListaMesaConta.Criar()
                .ComDescricao($"{DadosSistema.TipoRestaurante}(s) selecionada(s)")
                .ComValor(new Lista<MesaConta>())
                .Build();

            // Inserted at positions 0 and 1 so these two fields come before any fields already in
            // Campos.
            Campos.Insert(0, campoNumero);
            Campos.Insert(1, _interacaoListaMesaConta);

            // DelCommand is given to every added row, so each row's delete reaches RemoverItem.
            // F2Command is replaced by the async version, which does the real work instead of
            // F2Method.
            DelCommand = new DelegateCommand<object>(RemoverItem);
            F2Command = new AsyncCommand(F2MethodAsync, CanF2Method);
        }

        private bool PodePesquisarPorNumero()
        {
            return !string.IsNullOrWhiteSpace(_interacaoNumero.Dado);
        }

        private void AdicionarNumero()
        {
            try
            {
                // Any exception from converting the text or adding the row is shown in a dialog
                // instead of escaping the command.
                var numero = HelperString.ApenasNumeros(_interacaoNumero.Dado).ToLong();

                // A number already in the list is silently ignored, so each number is printed
                // once.
                if (!_interacaoListaMesaConta.Valor.Itens.Any(a => a.Numero.Equals(numero)))
                {
                    _interacaoListaMesaConta.Valor.Adicionar(
                        Documento<MesaConta>.Criar()
                        .ComNumero(numero)
                        .ComCommand(DelCommand)
                        .Build());
                }
            }
            catch (Exception exception)
            {
                DialogoFactory.MostrarDialogoConfirma(exception.Message, true, HorizontalAlignment.Center);
            }
            finally
            {
                // Runs even after an error or a duplicate, so the input is always emptied and
                // refocused for the next number.
                _interacaoNumero.Limpar(() => string.Empty);
                _interacaoNumero.SetarFocoNoDado();
            }
        }

        private void RemoverItem(object item)
        {
            // Uses the command parameter when it is a MesaConta, otherwise the currently selected
            // row; focus then moves to the next element of the main window, wrapping around.
            var documento = item as MesaConta ?? _interacaoListaMesaConta.Valor.ItemSelecionado;
            _interacaoListaMesaConta.Valor.Remover(documento);
            Application.Current.MainWindow.MoveFocus(new System.Windows.Input.TraversalRequest(System.Windows.Input.FocusNavigationDirection.Next) { Wrapped = true });
        }

        protected override bool CanF2Method()
        {
            return _interacaoListaMesaConta.Valor.Itens.Any();
        }

        /// <summary>
        /// Prints run one after another, each awaited before the next starts. If one throws, the
        /// remaining prints, the totalisation and Voltar do not run. The totalisation call runs on
        /// the calling thread with the numbers of every listed row.
        /// </summary>
        private async Task F2MethodAsync()
        {
            foreach (var item in _interacaoListaMesaConta.Valor.Itens)
            {

                await Task.Factory.StartNew(() => _emissorService.ImprimirConferenciaMesaConta(item.Numero, false));
            }

            _emissorService.ImprimirTotalizacaoConferenciaMesaConta(_interacaoListaMesaConta.Valor.Itens.Select(x => x.Numero), false);

            Seletor.Voltar();
        }

        /// <summary>
        /// Does nothing here; F2 is bound to F2MethodAsync in the constructor.
        /// </summary>
        protected override void F2Method()
        {

        }

        public override string Titulo
        {
            get { return $"Conferência de {DadosSistema.TipoRestaurante}"; }
        }

        public override void Load()
        {
        }

        public override void UnLoad()
        {
            _interacaoListaMesaConta.Valor.Limpar();
        }

        public override bool PodeVoltar()
        {
            return true;
        }

        public override void Dispose()
        {
        }

        public KeyGestureCustom Key
        {
            get { return new KeyGestureCustom(System.Windows.Input.Key.I, System.Windows.Input.ModifierKeys.Control); }
        }

        public string ToolTip
        {
            get { return $"Imprimir conferência de {DadosSistema.TipoRestaurante}"; }
        }

        public System.Windows.Input.ICommand DelCommand { get; protected set; }
    }
}
