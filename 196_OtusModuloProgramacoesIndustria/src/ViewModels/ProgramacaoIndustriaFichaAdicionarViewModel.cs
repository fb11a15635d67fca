/*
 * Add form for production programmings. The generic base is bound to the programming DTO, its view
 * model and the programming module service contract.
 */
using MelriRa.Application.Main.Dto.Industrias.Programacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.IndustriasModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Otus.Infraestrutura.ViewModels;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.ProgramacoesIndustria.ViewModels
{
    public class ProgramacaoIndustriaFichaAdicionarViewModel : FichaBaseAdicionar<
        ProgramacaoIndustriaDto,
        ProgramacaoIndustriaViewModel,
        IProgramacaoIndustriaModuleService>
    {
        /// <summary>
        /// Only forwards the injected service to the base.
        /// </summary>
        public ProgramacaoIndustriaFichaAdicionarViewModel(
            IWService service) : base(service)
        {
        }
    }
}
