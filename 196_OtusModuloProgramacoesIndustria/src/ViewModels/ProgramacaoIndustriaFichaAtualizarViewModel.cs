/*
 * Update form for production programmings. The generic base is bound to the programming DTO, its
 * view model and the programming module service contract.
 */
using MelriRa.Application.Main.Dto.Industrias.Programacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.IndustriasModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.ProgramacoesIndustria.ViewModels
{
    public class ProgramacaoIndustriaFichaAtualizarViewModel : FichaBaseAtualizar<
        ProgramacaoIndustriaDto,
        ProgramacaoIndustriaViewModel,
        IProgramacaoIndustriaModuleService>
    {
        /// <summary>
        /// Only forwards the injected service to the base.
        /// </summary>
        public ProgramacaoIndustriaFichaAtualizarViewModel(
            IWService service) : base(service)
        {
        }
    }
}
