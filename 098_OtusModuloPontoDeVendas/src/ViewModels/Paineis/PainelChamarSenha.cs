/*
 * Collects ticket numbers to call and sends each one to the ticket service. A number typed in the
 * first field is added to the second field's list through AdicionarNumero, with a display panel
 * when the configuration defines more than one. Del removes an entry and F2 sends every entry,
 * then returns to the previous panel. The input field and the ticket list are shared by these
 * handlers, and UnLoad empties the list so pending tickets do not carry over to the next opening.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using DevExpress.Xpf.Editors;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.KeyGesture;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Modulo.PontoDeVendas.Interfaces;
using Otus.Modulo.PontoDeVendas.ViewModels.ItensInteracao;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
    public class PainelChamarSenha : PainelInteracao<PainelChamarSenha>, IItemMenuRibbon, ITitulo
    {
        public IWService Service { get; set; }
        private readonly InteracaoComando<string> _interacaoNumero;
        private readonly ItemInteracaoListaSenha _interacaoListaSenha;

        public PainelChamarSenha() { }
        public PainelChamarSenha(IWService service, Seletor<IPainel> seletor) : base(seletor)
        {
            this.Service = service;
            // The add command is enabled only while the typed text is not blank.
            this._interacaoNumero = InteracaoComando<string>.Criar()
                .ComComando(new DelegateCommand(this.AdicionarNumero, this.PodePesquisarPorNumero))
                .Build();
            var itemInteracaoNumero = ItemInteracaoInteiroComandoFocusable.Criar().ComDescricao("Número").ComValor(this._interacaoNumero).ComGlyphKind(GlyphKind.Info).Build();
            this._interacaoListaSenha = ItemInteracaoListaSenha.Criar().ComDescricao("Senha(s) selecionada(s)").ComValor(new Lista<Senha>()).Build();
            // Inserted at positions 0 and 1, so the number field comes first and the list comes
            // second, ahead of any fields the base already holds.
            this.Campos.Insert(0, itemInteracaoNumero);
            this.Campos.Insert(1, this._interacaoListaSenha);
            this.DelCommand = new DelegateCommand<object>(this.RemoverItem);
            this.F2Command = new DelegateCommand(this.F2Method, CanF2Method, false);
        }

        private bool PodePesquisarPorNumero() => !string.IsNullOrWhiteSpace(this._interacaoNumero.Dado);

        private void AdicionarNumero()
        {
            try
            {
                // Only the digits are kept before the conversion, so "A-12" becomes 12; a failure
                // here lands in the catch below.
                var numero = HelperString.ToLong(HelperString.ApenasNumeros(this._interacaoNumero.Dado));
                // A number already in the list is skipped silently, but the finally block still
                // clears the input.
                if (!this._interacaoListaSenha.Valor.Itens.Any((a) => { return a.Numero.Equals(numero); }))
                {
                    if (DadosSistema.ConfiguracaoDto.Saida.QuantidadePaineisSenha.Valor > 1)
                    {
                        // Key 0 means all panels, followed by one entry per panel; with 3 panels
                        // the keys are 0, 1, 2 and 3.
                        var lista = new List<KeyValuePair<int, string>> { new KeyValuePair<int, string>(0, "Todos") };
                        for (int i = 1; i <= DadosSistema.ConfiguracaoDto.Saida.QuantidadePaineisSenha.Valor; i++)
                        {
                            lista.Add(new KeyValuePair<int, string>(i, $"Painel {i}"));
                        }
                        KeyValuePair<int, string> item = DialogoFactory.MostrarDialogoComboBox("Selecione o painel", "Painel de senha", lista, "Value", true);
                        var numeroPainel = item.Key;
                        if (numeroPainel == 0)
                            this._interacaoListaSenha.Valor.Adicionar(Documento<Senha>.Criar().ComNumero(numero).ComCommand(DelCommand).Build());
                        else
                            this._interacaoListaSenha.Valor.Adicionar(Documento<Senha>.Criar().ComNumero(numero).ComNumeroPainel(item.Key).ComCommand(DelCommand).Build());
                    }
                    else
                        this._interacaoListaSenha.Valor.Adicionar(Documento<Senha>.Criar().ComNumero(numero).ComCommand(DelCommand).Build());
                }
            }
            catch (System.Exception erro)
            {
                // Every error, including a failed number conversion, is shown as a message instead
                // of being propagated.
                DialogoFactory.MostrarDialogoConfirma(erro.Message);
            }
            finally
            {
                // Runs on success, on duplicates and on errors alike, so the field is always empty
                // and focused for the next number.
                this._interacaoNumero.Limpar(() => string.Empty);
                this._interacaoNumero.SetarFocoNoDado();
            }
        }

        private void RemoverItem(object item)
        {
            // The ticket passed as the command parameter is used first; otherwise the list's
            // selected item is removed.
            var senha = item as Senha ?? this._interacaoListaSenha.Valor.ItemSelecionado;
            this._interacaoListaSenha.Valor.Remover(senha);
            // Moves focus to the next element, wrapping around, so focus does not stay on the
            // removed row.
            Application.Current.MainWindow.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next) { Wrapped = true });
        }

        public override void Load() { }
        public override void UnLoad() => this._interacaoListaSenha.Valor.Limpar();
        public override bool PodeVoltar() => true;
        public override void Dispose() { }

        protected override void F2Method()
        {
            foreach (var item in this._interacaoListaSenha.Valor.Itens)
            {
                // A panel number of zero or less leaves NumeroPainel unset in the DTO, so the call
                // goes to all panels.
                var senha = item.NumeroPainel <= 0 ?
                  new SenhaDto { Valor = item.Numero.ToStringOrEmpty() } : new SenhaDto { Valor = item.Numero.ToStringOrEmpty(), NumeroPainel = item.NumeroPainel };
                Chamar(senha);
            }
            // Chamar does not wait for the service, so this returns before the calls complete.
            Seletor.Voltar();
        }

        private void Chamar(SenhaDto senha)
        {
            // Each call runs without being awaited; a faulted task is reported only through the
            // continuation.
            DadosSistema.GetService().Canal<ISenhaModuleService>((service) =>
            {
                service
                    .AdicionarAsync(senha, true)
                    .ContinueWith((task) =>
                    {
                        if (task.IsFaulted)
                            HelperException.ShowLastException(task.Exception);
                    });
            });
        }

        public override string Titulo => "Chamar senha";
        public KeyGestureCustom Key => new KeyGestureCustom(System.Windows.Input.Key.N, ModifierKeys.Control);
        public string ToolTip => this.Titulo;
        public ICommand DelCommand { get; protected set; }
    }
}
