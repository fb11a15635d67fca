/*
 * Form over the relation DTO. On construction it adds a single tab whose view model wraps the Dto
 * held by the base class.
 */
using MelriRa.Application.Main.Dto.Entradas.RelacoesPisCofinsEntrada;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.RelacoesPisCofinsEntrada.ViewModels
{
    public class RelacaoPisCofinsEntradaFormulario : FormularioEntity<RelacaoPisCofinsEntradaDto>
    {
        public RelacaoPisCofinsEntradaFormulario(RelacaoPisCofinsEntradaDto dto)
            : base(dto)
        {
            AdicionarProjetarAbas(new RelacaoPisCofinsEntradaAbaViewModel(new RelacaoPisCofinsEntradaViewModel(Dto)));
        }
    }
}
