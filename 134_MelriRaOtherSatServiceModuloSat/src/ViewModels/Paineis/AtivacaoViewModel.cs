/*
 * View model for SAT activation. It fills its company list from HabilitacaoSatResponse events and
 * its certificate-type list from the TipoCertificadoSat enum. The activate command sends the
 * selected company's CNPJ, IBGE state code and certificate type through ISatService and shows
 * either the success message or the error text in a dialog. ProjectedAsViewModel has to run before
 * activating, because it fills and positions TiposCertificado.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;

using DevExpress.Mvvm;

using MelriRa.Other.SatService.Infraestrutura;
using MelriRa.Other.SatService.Infraestrutura.Events;

namespace MelriRa.Other.SatService.Modulo.Sat.ViewModels.Paineis
{
    using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes;
    using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Types;
    using MelriRa.Infrastructure.Crosscutting.Dto;
    using MelriRa.Infrastructure.Crosscutting.Event;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using MelriRa.Infrastructure.Crosscutting.Mvvm;
    using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
    using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.UFs;

    public class AtivacaoViewModel : ViewModelValidationBase, IViewModelBase
    {
        private readonly ISatService _satService;
        /// <summary>
        /// Each HabilitacaoSatResponse replaces this whole list. Its ItemSelecionado supplies both
        /// the CNPJ and the UF abbreviation used by Ativar.
        /// </summary>
        public Lista<DadosEmpresasHabilitacaoSat> DadosEmpresas { get; set; } = new Lista<DadosEmpresasHabilitacaoSat>();

        public AtivacaoViewModel(ISatService satService, IEventPublisher eventPublisher)
        {
            this._satService = satService;

            this.TiposCertificado = new Lista<KeyValuePair<string, TipoCertificadoSat>>();

            // The command is enabled only while the validation base reports Valido.
            this.AtivarCommand = new DelegateCommand(this.Ativar, () => this.Valido);

            // The list is cleared before being refilled, so the latest response replaces earlier
            // ones instead of adding to them.
            eventPublisher.GetEvent<HabilitacaoSatResponse>((response) =>
            {
                this.DadosEmpresas.Limpar();
                this.DadosEmpresas.Adicionar(response.DadosEmpresas);   

                this.RaisePropertyChanged(()=> this.DadosEmpresas);
            });
        }       

        private void Ativar()
        {
            try
            {
                // The null-conditional covers both a missing service and a missing Sat. Either
                // case raises the SatNaoConfigurado message, which the catch below shows in a
                // dialog.
                if (this._satService?.Sat == null)
                {
                    throw new Exception(new SatNaoConfigurado().Mensagem);
                }

                // CodigoUf is found by looking up the selected company's UF abbreviation in
                // UFValueObjectService. Any exception thrown while building or sending the request
                // ends in the error dialog.
                var retorno = this._satService.Sat.AtivarSat(new SatAtivar()
                {
                    Cnpj = this.DadosEmpresas.ItemSelecionado.Cnpj,
                    TipoCertificado = this.TiposCertificado.ItemSelecionado.Value,
                    CodigoUf = UFValueObjectService.ObterPorSigla(this.DadosEmpresas.ItemSelecionado.SiglaUf).CodigoIbge                    
                });
                
                DialogoFactory.MostrarDialogoConfirma(retorno.MensagemDeOperacaoConcluidaComSucesso, false, HorizontalAlignment.Center);
            }
            catch (Exception e)
            {
                DialogoFactory.MostrarDialogoConfirma(e.Message, false, HorizontalAlignment.Center);
                return;
            }
        }

        public void ProjectedAsViewModel()
        {
            // The enum pairs are added and the first one is selected, so
            // TiposCertificado.ItemSelecionado has a value before Ativar reads its Value.
            this.TiposCertificado.Adicionar(HelperEnum.ObterParDeValores<TipoCertificadoSat>());
            this.TiposCertificado.PosicionarNoPrimeiro();

            this.RaisePropertyChanged(() => this.TiposCertificado);
        }

        public void ProjectedAsListaViewModel()
        {
            
        }


        public Lista<KeyValuePair<string, TipoCertificadoSat>> TiposCertificado { get; set; }

        public ICommand AtivarCommand { get; set; }
    }
}
