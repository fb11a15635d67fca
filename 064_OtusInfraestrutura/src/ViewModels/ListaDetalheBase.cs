/*
 * Holds a DTO sequence and, in ProjectedAsViewModel, wraps each DTO in a TViewModel through its
 * DTO constructor and adds it to the base list.
 */
using System;
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Infraestrutura.ViewModels
{
    public abstract class ListaDetalheBase<TDto, TViewModel> : Lista<TViewModel>
        where TDto : class
    {
        protected ListaDetalheBase(IEnumerable<TDto> dtos)
        {
            Dtos = dtos;
        }

        public virtual void ProjectedAsViewModel()
        {
            // Dtos must be non-null; it is enumerated on every call.
            foreach (var dto in Dtos)
                Adicionar((TViewModel)Activator.CreateInstance(typeof(TViewModel), dto));
        }
        public IEnumerable<TDto> Dtos { get; protected set; }
    }
}
