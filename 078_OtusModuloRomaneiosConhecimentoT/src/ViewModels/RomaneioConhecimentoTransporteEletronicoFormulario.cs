/*
 * Builds the form for one romaneio DTO with two tabs: the romaneio tab and a transport-volume tab,
 * and both work on the same Dto. The romaneio view model receives a callback that takes a CT-e and
 * an action. The callback asks the module service whether that CT-e is already referenced by
 * another romaneio, and it lets the action proceed only when this check allows it.
 */
using System;
using MelriRa.Application.Main.Dto.ConhecimentosTransporteEletronico;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.VendasModulo;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Extensions;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using Otus.Infraestrutura.Models;

namespace Otus.Modulo.RomaneiosConhecimentoTransporteEletronico.ViewModels
{
    public class RomaneioConhecimentoTransporteEletronicoFormulario : FormularioEntity<RomaneioConhecimentoTransporteEletronicoDto>
    {
        #region Construtor

        public RomaneioConhecimentoTransporteEletronicoFormulario(RomaneioConhecimentoTransporteEletronicoDto dto)
            : base(dto)
        {
            // Tab order follows argument order, so the romaneio tab comes before the volumes tab.
            AdicionarProjetarAbas(
                new RomaneioConhecimentoTransporteEletronicoAbaViewModel(new RomaneioConhecimentoTransporteEletronicoViewModel(Dto, IsConhecimentoTransporteEletronicoReferenciadoAnteriormente)),
                new VolumeTransporteAbaViewModel(new VolumeTransporteViewModel(Dto))
            );
        }

        /// <summary>
        /// Runs the action when the CT-e is not referenced elsewhere. When it is referenced, the
        /// action runs only if the user answers Yes to the confirmation; any other answer drops it
        /// without notice.
        /// </summary>
        private void IsConhecimentoTransporteEletronicoReferenciadoAnteriormente(ConhecimentoTransporteEletronicoDto conhecimentoTransporteEletronicoDto, Action action)
        {
            ThreadPrincipal.Executar(() =>
            {
                try
                {
                    // Only the CT-e's Id is sent to the service, and the call returns a plain
                    // bool.
                    var conhecimentoTransporteEletronicoReferenciadoAnteriormente = DadosSistema.GetService().Canal<IRomaneioConhecimentoTransporteEletronicoModuleService,bool>(c => c.IsConhecimentoTransporteEletronicoReferenciadoAnteriormente(conhecimentoTransporteEletronicoDto.Id));

                     
                    if(conhecimentoTransporteEletronicoReferenciadoAnteriormente)
                    {
                        if(DialogoFactory.MostrarDialogoSimNao($"CT-e número {conhecimentoTransporteEletronicoDto.Numero} já está referenciado em outro romaneio de CT-e. Deseja continuar?")== System.Windows.MessageBoxResult.Yes)
                        {
                            // If action is null, the null-conditional call does nothing, and
                            // neither branch treats this as an error.
                            action?.Invoke();
                        }
                        
                    }
                    else
                    {
                        action?.Invoke();
                    }
                    
                }
                catch (Exception ex)
                {
                    // Exceptions from the service call and from the action itself are both caught
                    // here and shown to the user instead of propagating.
                    HelperException.ShowLastException(ex);
                }
            });
            
        }
        #endregion
    }
}
