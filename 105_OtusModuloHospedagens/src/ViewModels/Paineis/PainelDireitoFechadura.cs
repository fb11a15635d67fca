/*
 * Reads a door-lock key card through the card reader service, shows its data in bindable
 * properties, and writes a new card for the current stay. Preencher sets the stay, Load clears
 * LeuCartao, and LerCartao reads the card with the lock password from the system configuration and
 * fills the fields. Gravar then sends those fields back to the service and clears LeuCartao.
 * LeuCartao gates both commands, so reading and writing take turns. Closing, or a failed read,
 * refreshes the hospedagem ficha panel with the stay and selects it.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.Hospedagens;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.LeitorCartao.Classes;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Modulo.Hospedagens.Interfaces;
using Otus.Infraestrutura.Models;
using System;
using System.Windows.Input;

namespace Otus.Modulo.Hospedagens.ViewModels.Paineis
{
    public class PainelDireitoFechadura : UpdateViewBindableBase, IPainel
    {
        #region Atributos

        /// <summary>
        /// Used to reach the PainelFichaHospedagem panel and switch to it when leaving.
        /// </summary>
        private readonly Seletor<IPainel> _seletorDireito;
        private readonly ILeitorCartaoService _leitorCartaoService;
        #endregion

        #region Propriedades

        public HospedagemDto Hospedagem
        {
            get { return GetProperty(() => Hospedagem); }
            set { SetProperty(() => Hospedagem, value); }
        }
        public DateTime DataValidadeCartao
        {
            get { return GetProperty(() => DataValidadeCartao); }
            set { SetProperty(() => DataValidadeCartao, value); }
        }
        public int QuantidadesCartoesQuarto
        {
            get { return GetProperty(() => QuantidadesCartoesQuarto); }
            set { SetProperty(() => QuantidadesCartoesQuarto, value); }
        }
        public int NumeroCartao
        {
            get { return GetProperty(() => NumeroCartao); }
            set { SetProperty(() => NumeroCartao, value); }
        }
        public string NumeroQuarto
        {
            get { return GetProperty(() => NumeroQuarto); }
            set { SetProperty(() => NumeroQuarto, value); }
        }
        public string NumeroPortaPublica
        {
            get { return GetProperty(() => NumeroPortaPublica); }
            set { SetProperty(() => NumeroPortaPublica, value); }
        }
        public string NumeroInternoPorta
        {
            get { return GetProperty(() => NumeroInternoPorta); }
            set { SetProperty(() => NumeroInternoPorta, value); }
        }
        public int GuestSn
        {
            get { return GetProperty(() => GuestSn); }
            set { SetProperty(() => GuestSn, value); }
        }

        public string Titulo
        {
            get { return GetProperty(() => Titulo); }
            set { SetProperty(() => Titulo, value); }
        }

        /// <summary>
        /// True from a successful read until Gravar or Load runs. LerCartaoCommand is enabled only
        /// while it is false, and F7Command only while it is true.
        /// </summary>
        public bool LeuCartao
        {
            get { return GetProperty(() => LeuCartao); }
            set { SetProperty(() => LeuCartao, value); }
        }
        #endregion
        #region Contrutores

        public PainelDireitoFechadura(Seletor<IPainel> seletorDireito, ILeitorCartaoService leitorCartaoService)
        {
            _seletorDireito = seletorDireito;
            _leitorCartaoService = leitorCartaoService;

            FecharCommand = new DelegateCommand(FecharMethod);
            // F7 writes the card and can run only after a card has been read.
            F7Command = new DelegateCommand(Gravar, PodeGravar);
            LerCartaoCommand = new DelegateCommand(LerCartao, PodeLerCartao);
        }

        #endregion

        #region Metodos

       
        /// <summary>
        /// Must be called before LerCartao or Gravar, because both dereference Hospedagem (Quarto
        /// and DataInicialHospedagem).
        /// </summary>
        public void Preencher(HospedagemDto hospedagemDto)
        {
            Hospedagem = hospedagemDto;
            Titulo = "Controle de fechadura";
        }
        private bool PodeLerCartao()
        {
            return !LeuCartao;
        }

        private bool PodeGravar()
        {
            return LeuCartao;
        }
        private void Gravar()
        {
            var configuracaoFechadura = DadosSistema.ConfiguracaoDto ;

            // Before sending, the room number is filled with '0' to 6 characters and the public
            // door number to 8.
            var numeroSuitePadraoCartao = HelperString.PreencherComCaractereDireita(NumeroQuarto, 6, '0');

           _leitorCartaoService.EnviarInformacaoCartao(configuracaoFechadura.Geral.SenhaControleFechaduras.Valor,
                NumeroCartao, numeroSuitePadraoCartao,
                QuantidadesCartoesQuarto, GuestSn, Hospedagem.DataInicialHospedagem,
                DataValidadeCartao,HelperString.PreencherComCaractereEsquerda(NumeroPortaPublica,8,'0'));

            // Clearing the flag disables F7 and enables reading again, so another card must be
            // read before the next write.
            LeuCartao = false;
        }

        public void FecharMethod()
        {
            VoltarTelaHospedagem();
        }

        public void VoltarTelaHospedagem()
        {
            // The ficha panel is refreshed with the current stay before it is selected, so it
            // shows this stay.
            _seletorDireito.Get<PainelFichaHospedagem>().ProjetarHospedagem(Hospedagem);
            _seletorDireito.Selecionar<PainelFichaHospedagem>();
          
        }

        public void LerCartao()
        {
            try
            {
                var configuracaoFechadura = DadosSistema.ConfiguracaoDto;

                // Any failure from the reader or from the parsing below goes to the catch block.
                var cartaoFechadura = _leitorCartaoService.LerCartao(configuracaoFechadura.Geral.SenhaControleFechaduras.Valor);

                // EndTime is split into consecutive two-character fields at offsets 0, 2, 4, 6 and
                // 8. For example, "2405311430" gives year "24" via ConvertToYYYY, month 5, day 31,
                // and 14:30.
                var ano = HelperDate.ConvertToYYYY(HelperInteger.TryParseInteiro(HelperString.CopiarTexto(cartaoFechadura.EndTime, 0, 2)));
                var mes = HelperInteger.TryParseInteiro(HelperString.CopiarTexto(cartaoFechadura.EndTime, 2, 2));
                var dia = HelperInteger.TryParseInteiro(HelperString.CopiarTexto(cartaoFechadura.EndTime, 4, 2));
                var hora = HelperInteger.TryParseInteiro(HelperString.CopiarTexto(cartaoFechadura.EndTime, 6, 2));
                var min = HelperInteger.TryParseInteiro(HelperString.CopiarTexto(cartaoFechadura.EndTime, 8, 2));

                // Seconds are fixed at zero. An impossible date or time makes the DateTime
                // constructor throw, which the catch block handles.
                DataValidadeCartao= new DateTime(ano, mes, dia, hora, min, 0);
                // The room number comes from the stay, not from the card, so the written card uses
                // the stay's room.
                NumeroQuarto = Hospedagem.Quarto.ToString();
                NumeroCartao = cartaoFechadura.CardNo;
                NumeroInternoPorta = cartaoFechadura.SuitDoor;
                NumeroPortaPublica = cartaoFechadura.PubDoor;
                GuestSn = cartaoFechadura.GuestSN;
                LeuCartao = true;
            }
            catch (Exception ex)
            {
                // After showing the error, the panel leaves. LeuCartao is not changed, so F7 stays
                // disabled if Load had cleared it.
                HelperException.ShowLastException(ex);

                VoltarTelaHospedagem();
            }
            
        }
        #endregion

        #region IPainel
        public void Load()
        {
            // Resetting the flag here makes each visit start with the read step.
            LeuCartao = false;
        }

        public void UnLoad()
        {
        }
        /// <summary>
        /// Leaving this panel is never blocked.
        /// </summary>
        public bool PodeVoltar()
        {
            return true;
        }
        #endregion

        #region Commands

        public ICommand FecharCommand { get; set; }
        public ICommand F7Command { get; set; }
        public ICommand LerCartaoCommand { get; set; }

        #endregion

    }
}
