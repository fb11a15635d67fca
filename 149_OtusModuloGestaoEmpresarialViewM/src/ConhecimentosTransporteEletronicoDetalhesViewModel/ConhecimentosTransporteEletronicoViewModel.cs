/*
 * Builds the Formulario for ConhecimentoTransporteEletronicoDto records in one of two ways: around
 * a single DTO given to the constructor, or, through CriarFormulario, around a search callback.
 * The callback queues the service query on IExecutarProcessoService, then either passes the
 * resulting list to the form's refresh action or shows the error in a dialog. Dispose releases the
 * form before handing over to the base class.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.ConhecimentosTransporteEletronico;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Service;
using Otus.Infraestrutura.Interfaces;
using Otus.Modulo.GestaoEmpresarial.Interfaces;

namespace Otus.Modulo.GestaoEmpresarial.ViewModels.ConhecimentosTransporteEletronicoDetalhesViewModel
{
    public class ConhecimentosTransporteEletronicoViewModel : ViewModelValidationBase, IViewModelGestaoEmpresarial
    {
        private readonly IWService _service;
        private readonly IImpressaoRelatorioService _impressaoRelatorioService;
        private readonly IExecutarProcessoService _executarProcessoService;

        /// <summary>
        /// Builds the form straight from the given DTO and leaves all three service fields null.
        /// </summary>
        public ConhecimentosTransporteEletronicoViewModel(ConhecimentoTransporteEletronicoDto conhecimentoTransporteEletronico, IImpressaoRelatorioService impressaoRelatorioService)
        {
            Formulario = new ConhecimentosTransporteEletronicoFormulario(conhecimentoTransporteEletronico, impressaoRelatorioService);
        }

        /// <summary>
        /// Only stores the services; Formulario stays unset until CriarFormulario is called.
        /// </summary>
        public ConhecimentosTransporteEletronicoViewModel(IWService service, IImpressaoRelatorioService impressaoRelatorioService, IExecutarProcessoService executarProcessoService)
        {
            _service = service;
            _impressaoRelatorioService = impressaoRelatorioService;
            _executarProcessoService = executarProcessoService;
        }
        
        public Formulario Formulario
        {
            get { return GetProperty(() => Formulario); }
            set { SetProperty(() => Formulario, value); }
        }

        /// <summary>
        /// Passes the search method as a delegate, so each search the form triggers uses the
        /// services stored by the second constructor.
        /// </summary>
        public void CriarFormulario()
        {
            Formulario = new ConhecimentosTransporteEletronicoFormulario(PesquisarConhecimentosTransporteEletronico, _impressaoRelatorioService);
        }

        private void PesquisarConhecimentosTransporteEletronico(PesquisaDto opcoesPesquisa, Action<IEnumerable<ConhecimentoTransporteEletronicoDto>> atualizarListaAction)
        {
            // Shared between the two lambdas: the work lambda assigns the query result here and
            // the completion lambda reads it, because retorno is only checked for being an
            // Exception.
            IEnumerable<ConhecimentoTransporteEletronicoDto> conhecimentosTransporteEletronico = null;
            _executarProcessoService.AdicionarProcesso(() =>
            {
                conhecimentosTransporteEletronico = _service
                    .Canal<IGestaoEmpresarialModuleService, IEnumerable<ConhecimentoTransporteEletronicoDto>>(
                        (service) => service.ObterConhecimentosTransporteEletronico(opcoesPesquisa));
            },
                retorno =>
                {
                    try
                    {
                        // A failure arrives as the retorno object, and rethrowing it sends it to
                        // the same catch as an error from the refresh action, so both end in one
                        // dialog.
                        if (retorno is Exception)
                            throw (Exception)retorno;

                        atualizarListaAction(conhecimentosTransporteEletronico);
                    }
                    catch (Exception ex)
                    {
                        DialogoFactory.MostrarDialogoConfirma(ex.Message, false, HorizontalAlignment.Center);
                    }
                });
        }

        public override void Dispose()
        {
            Formulario?.Dispose();
            Formulario = null;
            base.Dispose();
        }
    }
}
