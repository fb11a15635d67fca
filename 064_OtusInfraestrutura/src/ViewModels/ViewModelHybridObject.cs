/*
 * Base for view models of DTOs that carry an Editavel flag. It exposes the flag read live from the
 * current DTO; TDto needs a parameterless constructor.
 */
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace Otus.Infraestrutura.ViewModels
{
    public abstract class ViewModelHybridObject<TDto> : ViewModelAtivoBase<TDto> where TDto : class, IHybridObject, new()
    {
        protected ViewModelHybridObject()
        {
        }

        protected ViewModelHybridObject(TDto dto) : base(dto)
        {
        }
        
        public bool Editavel => Dto.Editavel;
        
    }

}
