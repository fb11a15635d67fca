/*
 * Abstract base for detail view models of a maintenance form; it passes the DTO to
 * ViewModelAtivoBase and adds no members.
 */
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Infraestrutura.ViewModels
{
    public abstract class FichaManutencaoDetalheBase<TDto>: ViewModelAtivoBase<TDto>
        where TDto: class
    {
        protected FichaManutencaoDetalheBase(TDto dto) : base(dto)
        {
        }
    }
}
