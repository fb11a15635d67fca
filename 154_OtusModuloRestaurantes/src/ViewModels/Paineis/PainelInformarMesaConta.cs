/*
 * A panel view model takes a table or tab number, or starts a delivery, before the order panel
 * opens. AbrirMesaConta loads the MesaContaDto for Numero through the service channel and checks
 * the configured number limit and any reservation. It then passes the items and the customer data
 * to sibling panels reached through the shared Seletor. AbrirDelivery instead takes the next
 * delivery number from the service. Both paths end in ExecutarAbertura, which chooses the next
 * panel. Numero and IsDelivery carry the state between these calls, and Limpar resets both.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Auxiliares.Restaurantes;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Right;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using Otus.Infraestrutura.Models;

namespace Otus.Modulo.Restaurantes.ViewModels.Paineis
{
    public class PainelInformarMesaConta : UpdateViewBindableBase, IPainel
    {
        #region Campos
        /// <summary>
        /// Selector shared with the sibling panels: Get is used to call into another panel and
        /// Selecionar to switch to it.
        /// </summary>
        private readonly Seletor<IPainel> _seletor;
        private readonly IWService _service;
        #endregion

        #region Construtor
        public PainelInformarMesaConta
            (
            Seletor<IPainel> seletor,
            IWService service)
        {
            _seletor = seletor;
            _service = service;
            // The Enter command is gated by PodeAbrirMesaConta, so it is disabled until Numero is
            // positive.
            EnterCommand = new AsyncCommand(AbrirMesaConta, PodeAbrirMesaConta);
            DeliveryCommand = new DelegateCommand(AbrirDelivery);
            PesquisarCommand = new DelegateCommand(AbrirPainelPesquisarMesaConta);
        }

        #endregion

        #region Propriedades

        /// <summary>
        /// A plain auto-property, so setting it raises no change notification. It is set by
        /// AbrirDelivery, or by AbrirMesaConta when the last item came from delivery, and cleared
        /// on a delivery failure or by Limpar.
        /// </summary>
        public bool IsDelivery { get; set; }

        #endregion

        #region Interface Publica

        /// <summary>
        /// Missing configuration and a missing delivery sequence are thrown as exceptions, so the
        /// single catch both shows the message and leaves IsDelivery false.
        /// </summary>
        private void AbrirDelivery()
        {
            try
            {
                if (HelperObject.IsNull(DadosSistema.ConfiguracaoDto))
                {
                    throw new Exception("Servidor Off-line! Verifique.");
                }
                if (string.IsNullOrEmpty(DadosSistema.ConfiguracaoDto.Saida.SequenciaDeliveryRestaurante.Referencia))
                {
                    throw new Exception("Sequência de numeração para entregas (Delivery) não encontrada!");
                }

                // The number the user typed is replaced by the next delivery number from the
                // service.
                Numero = _service.Canal<IDeliveryModuleService, long>(service => service.ProximoNumeroDeliveryRestaurante());
                IsDelivery = true;

                // A new delivery starts with its delivery or pickup time set to the current
                // moment.
                _seletor.Get<PainelEntregaRetirada>().DataHoraEntregaRetirada=DateTime.Now;
                ExecutarAbertura();
            }
            catch (Exception ex)
            {
                IsDelivery = false;
                HelperException.ShowLastException(ex);
            }
        }


        public void SetarNumero(int numero)
        {
            Numero = numero;
        }

        private bool PodeAbrirMesaConta()
        {
            return Numero > 0;
        }

        private void AbrirPainelPesquisarMesaConta()
        {
            _seletor.Selecionar<PainelPesquisarMesaConta>();
        }

        public async Task AbrirMesaConta()
        {
            try
            {
                // Without permission the method returns silently and nothing is opened.
                if (!DadosSistema.VerificarPermissao<Restaurante, Adicionar>())
                    return;

                var mesaConta = await _service.Canal<IRestauranteModuleService, Task<MesaContaDto>>(x => x.Obter(Numero));

                var mesaContaDto = mesaConta;
                // The limit applies only to an empty tab and only when the configured maximum is
                // positive. With a maximum of 50, an empty number 60 is rejected and Numero resets
                // to 0, which disables Enter. A number 60 that already has items still opens.
                if (!mesaContaDto.Itens.Any() && DadosSistema.ConfiguracaoDto.Saida.NumeroMaximoMesasContasCliente.Valor > 0 &&
                    Numero > DadosSistema.ConfiguracaoDto.Saida.NumeroMaximoMesasContasCliente.Valor)
                {
                    DialogoFactory.MostrarDialogoConfirma("Número informado fora do limite estabelecido",true);
                    Numero = 0;
                    return;
                }
                // A tab with no reservation carries a ReservaMesaDtoNull object, so the prompt
                // appears only for a real reservation, and answering No aborts the opening.
                if (HelperObject.IsNot<ReservaMesaDtoNull>(mesaContaDto.Reserva) &&
                    DialogoFactory.MostrarDialogoSimNao(
                        $"Essa mesa possui reserva às {mesaContaDto.Reserva.DataHora:HH:mm}h. Deseja continuar?", false) ==
                    MessageBoxResult.No) return;


                // The table panel gets the items first, then the items are added to the order
                // panel and awaited before customer and delivery data are restored.
                _seletor.Get<PainelIndicarMesa>().SetarNumeroMesa(mesaContaDto.Itens);

                await _seletor.Get<PainelMesaConta>().AdicionarItens(mesaContaDto.Itens);

                // The customer is restored from the last item, and only when at least one of CPF,
                // name or cellphone is filled.
                var item = mesaContaDto.Itens.LastOrDefault();
                if (item != null) {
                if (!string.IsNullOrEmpty(item.PessoaCpf) ||
                    !string.IsNullOrEmpty(item.PessoaNome) ||
                    !string.IsNullOrEmpty(item.PessoaCelular))
                    _seletor.Get<PainelPessoa>()
                        .IndicarPessoa(new PessoaRestaurante(item.PessoaId, item.PessoaNome, item.PessoaCpf,
                            item.PessoaCelular,item.PessoaTabelaPrecoReferencia, item.PessoaTabelaPrecoDescricao));
                }

                // A tab created by delivery reopens in delivery mode with its stored delivery or
                // pickup time.
                if (item?.CriadoPeloDelivery== true)
                {
                    IsDelivery = true;
                    _seletor.Get<PainelEntregaRetirada>().DataHoraEntregaRetirada = item.DataHoraEntregaRetirada;

                }
                ExecutarAbertura();

            }
            catch (Exception ex)
            {
                HelperException.ShowLastException(ex);
            }
        }

        /// <summary>
        /// Picks the first panel that applies, in this order: table number, waiter, customer (only
        /// if none is set yet), otherwise the order panel. When both the table-number and waiter
        /// prompts are enabled, the table panel wins.
        /// </summary>
        private void ExecutarAbertura()
        {
            ThreadPrincipal.Executar(() =>
            {
                if (DadosSistema.DeveSolicitarNumeroMesaAoAbrirConta)
                    _seletor.Selecionar<PainelIndicarMesa>();
                else if (DadosSistema.DeveSolicitarGarcomAoAbrirMesaConta)
                    _seletor.Selecionar<PainelGarcom>();
                else if (DadosSistema.DeveSolicitarPessoaAoAbrirMesaConta &&
                         HelperObject.IsNull(_seletor.Get<PainelPessoa>().Pessoa))
                    _seletor.Selecionar<PainelPessoa>();
                else
                    _seletor.Selecionar<PainelMesaConta>();
            });
        }
        #endregion

        #region Propriedades

        

        /// <summary>
        /// Backed by GetProperty/SetProperty so bound views are notified when it changes.
        /// </summary>
        public long Numero
        {
            get { return GetProperty(() => Numero); }
            set { SetProperty(() => Numero, value); }
        }

        #endregion

        #region Métodos
        public void FecharMethod()
        {
        }

        #endregion

        #region IPainel Membros
        public void Load()
        {
            _seletor.Get<IPainelTitulo>().AlterarTitulo($"Informe o número da {DadosSistema.TipoRestaurante} para continuar");
        }

        public void UnLoad()
        {
            
        }
        #endregion

        public void Limpar()
        {
            Numero = 0;
            IsDelivery = false;
        }

        /// <summary>
        /// Always false, so this panel does not allow going back.
        /// </summary>
        public bool PodeVoltar()
        {
            return false;
        }

        #region [ EnterCommand ]
        public ICommand EnterCommand { get; set; }
        public ICommand DeliveryCommand { get; set; }

        public ICommand PesquisarCommand { get; set; }
        #endregion
    }
}
