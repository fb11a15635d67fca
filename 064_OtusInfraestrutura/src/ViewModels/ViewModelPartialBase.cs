/*
 * Base for partial view models built around a model object. Both constructors and
 * AtualizarInformacoes store the model in Dto and then call ProjectedAsPartialViewModel. Because
 * that call runs in the base constructor, it happens before any subclass constructor body. The
 * parameterless constructor creates TModel by reflection.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Infraestrutura.ViewModels
{
    public abstract class ViewModelPartialBase<TModel> : ViewModelValidationBase
        where TModel : class
    {
        protected ViewModelPartialBase() : this(Activator.CreateInstance(typeof (TModel)) as TModel)
        {
        }

        protected ViewModelPartialBase(TModel model)
        {
            Dto = model;
            ProjectedAsPartialViewModel();
        }

        public TModel Dto { get; protected set; }

        public void AtualizarInformacoes(TModel dto)
        {
            Dto = dto;
            ProjectedAsPartialViewModel();
        }

        protected abstract void ProjectedAsPartialViewModel();

        public abstract void AtualizarDto<T>(ref T dto);
    }
}
