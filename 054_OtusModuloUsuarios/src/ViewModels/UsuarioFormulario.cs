/*
 * Builds the tabbed user form and adds or removes tabs as the user view model reports changes. The
 * view model gets delegates rather than services. The owning screen calls SetarService and
 * SetarImpressaoDigitalService after construction, and the delegates read those fields at call
 * time. Dispose detaches the event handlers from the view model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Cadastros.Usuarios;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Otus.Infraestrutura.Interfaces;

namespace Otus.Modulo.Usuarios.ViewModels
{
    public class UsuarioFormulario : FormularioEntity<UsuarioDto>
    {
        private readonly UsuarioViewModel usuarioViewModel;
        private IWService _service;
        private IImpressaoDigitalService _impressaoDigitalService;

        public UsuarioFormulario(UsuarioDto dto)
            : base(dto)
        {
            // Method groups are passed, so the view model reaches the service fields only when it
            // needs a fingerprint sequence or service.
            usuarioViewModel = new UsuarioViewModel(Dto, ObterSequenciaImpressaoDigital, ObterImpressaoDigitalService);
            usuarioViewModel.AlterouUsaFarmaciaPopularEvent += UsuarioViewModelOnAlterouUsaFarmaciaPopularEvent;
            usuarioViewModel.AlterouUsaDigiWebEvent += UsuarioViewModelOnAlterouUsaDigiWebEvent;

            // When UsuarioAdministrador is the null-object type, a profiles tab built from a copy
            // of Dto.Perfis is added. Otherwise only the user tab appears.
            if (!HelperObject.Is<UsuarioAdministradorDtoNull>(Dto.UsuarioAdministrador))
            {
                AdicionarProjetarAbas(new UsuarioAbaViewModel(usuarioViewModel));
            }
            else
            {
                var viewModelDtoBase = new PerfilEmpresaViewModel(new List<PerfilEmpresaDto>(Dto.Perfis));

                AdicionarProjetarAbas(new UsuarioAbaViewModel(usuarioViewModel),
                    new PerfilEmpresaAbaViewModel(viewModelDtoBase));
            }
        }

        private void UsuarioViewModelOnAlterouUsaDigiWebEvent(object sender, bool usaDigiWeb)
        {
            if (usaDigiWeb)
            {
                AdicionarProjetarAbas(new DigiWebAbaViewModel(new DigiWebViewModel(Dto)));
            } 
            else 
            {
                // When no DigiWeb tab exists, FirstOrDefault yields null, and that is what
                // RemoverAba receives.
                RemoverAba(Abas.FirstOrDefault(x => x is DigiWebAbaViewModel));    
            }
        }

        private void UsuarioViewModelOnAlterouUsaFarmaciaPopularEvent(object sender, bool usaFarmaciaPopular)
        {
            // The existing tab is removed before any add. Two true notifications in a row
            // therefore leave a single Farmacia Popular tab.
            RemoverAba(Abas.FirstOrDefault(x => x is UsuarioFarmaciaPopularAbaViewModel));
            
            if (usaFarmaciaPopular)
            {
                AdicionarProjetarAbas(new UsuarioFarmaciaPopularAbaViewModel(new UsuarioFarmaciaPopularViewModel(Dto.UsuarioFarmaciaPopular)));
            }
        }

        public long ObterSequenciaImpressaoDigital() 
        {
            try
            {
                // Asks the user module service for the next fingerprint sequence through the
                // service channel.
                return _service.Canal<IUsuarioModuleService, long>(service => service.ObterSequenciaImpressaoDigital());
            }
            catch (Exception exception)
            {
                HelperException.ShowLastException(exception);
            }

            // A failed call shows the exception and yields 0 instead of throwing.
            return 0;
        }

        private IImpressaoDigitalService ObterImpressaoDigitalService()
        {
            return _impressaoDigitalService;
        }

        public override void Dispose()
        {
            usuarioViewModel.AlterouUsaFarmaciaPopularEvent -= UsuarioViewModelOnAlterouUsaFarmaciaPopularEvent;
            usuarioViewModel.AlterouUsaDigiWebEvent -= UsuarioViewModelOnAlterouUsaDigiWebEvent;
            base.Dispose();
        }

        public void SetarService(IWService service)
        {
            _service = service;
        }

        public void SetarImpressaoDigitalService(IImpressaoDigitalService impressaoDigitalService)
        {
            _impressaoDigitalService = impressaoDigitalService;
        }
    }
}
