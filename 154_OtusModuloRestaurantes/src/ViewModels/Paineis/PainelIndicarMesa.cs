/*
 * Panel where a table number is entered, or a room number when DadosSistema.IsRestaurante is
 * false. The constructor picks the prompt text once and Load shows it as the title. EnterCommand
 * runs IndicarNumero, which sends the flow to the waiter panel, the person panel, or straight to
 * PainelMesaConta depending on DadosSistema settings. The number itself is held in NumeroMesa.
 */
namespace Otus.Modulo.Restaurantes.ViewModels.Paineis
{
    using System.Linq;
    using System.Windows.Input;
    using DevExpress.Mvvm;
    using MelriRa.Application.Main.Dto.Auxiliares.Restaurantes;
    using MelriRa.Infrastructure.Crosscutting;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using MelriRa.Infrastructure.Crosscutting.Mvvm;
    using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
    using MelriRa.Infrastructure.Crosscutting.ViewModel;
    using Otus.Infraestrutura.Models;

    public class PainelIndicarMesa : UpdateViewBindableBase, IPainel
    {
        private readonly Seletor<IPainel> _seletor;

        public PainelIndicarMesa(Seletor<IPainel> seletor)
        {
            _seletor = seletor;
            EnterCommand = new DelegateCommand(this.IndicarNumero);

            // Chosen once, at construction. The same text is reused as the panel title in Load.
            this.InformeNumeroMesaQuarto = DadosSistema.IsRestaurante ? "Informe o número da mesa" : "Informe o número do quarto";
        }

        private void IndicarNumero()
        {
            ThreadPrincipal.Executar(() =>
            {
                // The waiter check comes first. PainelGarcom performs the person check itself
                // after a waiter is chosen, so that check is skipped here in this case.
                if (DadosSistema.DeveSolicitarGarcomAoAbrirMesaConta)
                {
                    this._seletor.Selecionar<PainelGarcom>();
                    return;
                }

                // A person is asked for only when none is set yet on PainelPessoa.
                if (DadosSistema.DeveSolicitarPessoaAoAbrirMesaConta && _seletor.Get<PainelPessoa>().Pessoa.IsNull())
                {
                    this._seletor.Selecionar<PainelPessoa>();
                    return;
                }

                _seletor.Selecionar<PainelMesaConta>();
            });
        }

        public void FecharMethod()
        {
            
        }

        public string InformeNumeroMesaQuarto
        {
            get => this.GetProperty(() => this.InformeNumeroMesaQuarto);
            set => this.SetProperty(() => this.InformeNumeroMesaQuarto, value);
        }

        #region Implementação IPainel

        public void Load()
        {
            _seletor.Get<IPainelTitulo>().AlterarTitulo(InformeNumeroMesaQuarto);
        }

        public void UnLoad()
        {
            
        }

        public bool PodeVoltar()
        {
            return true;
        }

        #endregion Implementação IPainel


        #region Propriedades

        public int NumeroMesa
        {
            get { return GetProperty(() => this.NumeroMesa); }
            set { SetProperty(() => this.NumeroMesa, value); }

        }

        #endregion

        #region Metodos

        /// <summary>
        /// Zero stands for no table chosen, and SetarNumeroMesa uses the same value for an empty
        /// list.
        /// </summary>
        public void Limpar()
        {
            NumeroMesa = 0;
        }

        public void SetarNumero(int numero)
        {
            NumeroMesa = numero;
        }

        #endregion

        #region Commands

        public ICommand EnterCommand { get; set; }

        #endregion

        /// <summary>
        /// Takes the number of the last item. For example, items with tables 3, 3 and 7 give 7, and
        /// an empty sequence gives 0. itens must not be null, because LastOrDefault throws on null.
        /// </summary>
        public void SetarNumeroMesa(System.Collections.Generic.IEnumerable<ItemMesaContaDto> itens)
        {
            this.NumeroMesa = itens.LastOrDefault()?.NumeroMesa ?? 0;
        }
    }
}
