/*
 * Form entity for a FarmaciaPopularDto whose constructor adds one tab, whose view model wraps the
 * Dto exposed by the base class.
 */
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.FarmaciasPopulares.ViewModels
{
    public class FarmaciaPopularFormulario : FormularioEntity<FarmaciaPopularDto>
    {
        public FarmaciaPopularFormulario(FarmaciaPopularDto dto) : base(dto)
        {
            AdicionarProjetarAbas(new FarmaciaPopularAbaViewModel(new FarmaciaPopularViewModel(Dto)));
        }
    }
}
