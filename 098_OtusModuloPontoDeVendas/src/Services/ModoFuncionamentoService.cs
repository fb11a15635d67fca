/*
 * Builds the list of sale operating modes the point of sale offers, resolving each one from the
 * Unity container according to flags of the logged company, its state code and the configured PAF
 * operating mode. Before choosing, it initializes the scale and generates a backup. A MEI company
 * takes its own branch and returns early. A non-MEI company in state SC with advanced mode gets
 * only the PAF NFC-e mode. Any other company gets one mode per fiscal device or permission it has,
 * and the manual-note modes are tied to events of the fiscal-coupon mode so they switch on with
 * its state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Enum.ProgramasAplicativosFiscais;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using Microsoft.Practices.Unity;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Modulo.PontoDeVendas.Interfaces;
using Otus.Modulo.PontoDeVendas.ViewModels;

namespace Otus.Modulo.PontoDeVendas.Services
{
    public class ModoFuncionamentoService : IModoFuncionamentoService
    {
        private readonly IUnityContainer _container;
        private readonly IBalancaService _balancaService;
        private readonly IBackupPontoDeVendaService _backupPontoDeVendaService;
        private readonly IConfiguracaoClientService _configuracaoClientService;

        public ModoFuncionamentoService(
            IUnityContainer container,
            IBalancaService balancaService,
            IBackupPontoDeVendaService backupPontoDeVendaService,
            IConfiguracaoClientService configuracaoClientService)
        {
            _container = container;
            _balancaService = balancaService;
            _backupPontoDeVendaService = backupPontoDeVendaService;
            _configuracaoClientService = configuracaoClientService;
        }

        public IList<IModoFuncionamento> ObterModosFuncionamento()
        {
            // A failure in scale initialization or backup is only shown to the user; the mode list
            // is still built and returned.
            try
            {
                _balancaService.Inicializar(false);
                _backupPontoDeVendaService.GerarBackup();
            }
            catch (Exception e)
            {
                HelperException.ShowLastException(e);
            }

            // Read once here because both the MEI branch and the SC check below depend on it.
            bool modoAvancado =
                _configuracaoClientService.ObterConfiguracao().ModoFuncionamentoPaf == ModoFuncionamento.Avancado;

            var modos = new List<IModoFuncionamento>();
            // This branch returns on its own, so none of the ECF, SAT, NFC-e or MFe checks below
            // apply to MEI companies.
            if (DadosSistema.IsMEI)
            {
                modos.Add(_container.Resolve<ModoFuncionamentoRegistroVenda>());
                if (!DadosSistema.IsSistemaZenriZoMEI && !DadosSistema.UFEmpresaLogada.Sigla.Equals("SC"))
                {
                    modos.Add(_container.Resolve<ModoFuncionamentoNfce>());
                }

                // This condition is the SC counterpart of the one above, so a MEI company gets
                // NFC-e outside SC or PAF NFC-e inside SC in advanced mode, never both.
                if (!DadosSistema.IsSistemaZenriZoMEI && DadosSistema.UFEmpresaLogada.Sigla.Equals("SC") && modoAvancado)
                {
                    modos.Add(_container.Resolve<ModoFuncionamentoPafNfce>());
                }

                if (!modos.Any())
                {
                    modos.Add(_container.Resolve<ModoFuncionamentoRegistroVenda>());
                }

                return modos;
            }

            // Here the result is a single PAF NFC-e mode, and any ECF, SAT, NFC-e or MFe the
            // company has is not offered.
            if (DadosSistema.UFEmpresaLogada.Sigla.Equals("SC") && modoAvancado)
            {
                return new List<IModoFuncionamento> {_container.Resolve<ModoFuncionamentoPafNfce>()};
            }

            // List order is insertion order. For example, a company with one ECF, manual-note
            // permission, no fuel station, no SAT and NFC-e allowed gets CupomFiscal, NotaManual,
            // Nfce.
            if (DadosSistema.EmpresaLogada.PontoDeVenda.Ecfs.Any())
            {
                var modoCupomFiscal = _container.Resolve<ModoFuncionamentoCupomFiscal>();
                modos.Add(modoCupomFiscal);
                if (DadosSistema.PodeEmitirNotaManualPontoDeVenda)
                {
                    var modoNotaManual = _container.Resolve<ModoFuncionamentoNotaManual>();
                    // The manual note is enabled only while the coupon state is
                    // DocumentoFiscalFechado and is disabled for any other state.
                    modoCupomFiscal.WhenEstadoCupomFiscalChangedEvent.Subscribe(estadoDocumentoFiscal =>
                        modoNotaManual.HabilitarModoFuncionamento(estadoDocumentoFiscal
                            is ViewModels.Paineis.DocumentoFiscalFechado));
                    modos.Add(modoNotaManual);
                }

                if (DadosSistema.IsPostoCombustivel)
                {
                    var modoNotaManual = _container.Resolve<ModoFuncionamentoNotaManualPosto>();
                    // The fuel-station variant does not test a state; it takes the flag carried by
                    // WhenHabilitouNotaManualEvent as is.
                    modoCupomFiscal.WhenHabilitouNotaManualEvent.Subscribe(x =>
                        modoNotaManual.HabilitarModoFuncionamento(x));
                    modos.Add(modoNotaManual);

                }
            }

            // SAT is left out when MFe emission is allowed, so the SAT and MFe modes are never
            // offered together.
            if (DadosSistema.EmpresaLogada.PontoDeVenda.Sats.Any() && !DadosSistema.PodeEmitirMfe)
            {
                modos.Add(_container.Resolve<ModoFuncionamentoSat>());
            }    
            
            if (DadosSistema.PodeEmitirNFCe)
            {
                modos.Add(_container.Resolve<ModoFuncionamentoNfce>());
            }
            
            if (DadosSistema.PodeEmitirMfe)
            {
                modos.Add(_container.Resolve<ModoFuncionamentoMFe>());
            }
            
            return modos;
        }
    }
}
