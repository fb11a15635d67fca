/*
 * Add-record form view model: it closes the generic FichaBaseAdicionar over the record DTO, its
 * view model and its module service contract, and passes the injected IWService to the base.
 */
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Otus.Infraestrutura.ViewModels;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto.Cadastros.PropriedadesRurais;

namespace Otus.Modulo.PropriedadesRurais.ViewModels
{
    public class PropriedadeRuralFichaAdicionarViewModel : FichaBaseAdicionar<PropriedadeRuralDto, PropriedadeRuralViewModel, IPropriedadeRuralModuleService>
    {
        public PropriedadeRuralFichaAdicionarViewModel(IWService service)
            : base(service)
        {
        }
    }
}
