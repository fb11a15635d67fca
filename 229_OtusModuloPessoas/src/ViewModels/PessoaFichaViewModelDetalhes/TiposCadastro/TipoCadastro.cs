/*
 * Serves as the shared base for each registration-type section. Selecionado is true exactly when
 * the DTO is not of the null-object type TDtoNull. Changes to Selecionado raise SelecionouEvent so
 * that a parent can react.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.Helper;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.TiposCadastro
{
    public abstract class TipoCadastro<TDto, TDtoNull> : ViewModelDtoBase<TDto> where TDto : class, new()
    {
        public event EventHandler SelecionouEvent;

        protected TipoCadastro(TDto dto) : base(dto)
        {
        }

        public bool Selecionado
        {
            get { return GetProperty(() => Selecionado); }
            set { SetProperty(() => Selecionado, value, OnSelecionouEvent); }
        }

        public override void ProjectedAsViewModel()
        {
            // A TDtoNull instance means the person lacks this role. If the value changes,
            // SetProperty runs OnSelecionouEvent and notifies listeners.
            Selecionado = !HelperObject.Is<TDtoNull>(Dto);
        }

        protected virtual void OnSelecionouEvent()
        {
            SelecionouEvent?.Invoke(this, EventArgs.Empty);
        }

        public override bool Valido
        {
            // An unselected section is always valid. A selected one is valid only when Valid is
            // true.
            get { return !Selecionado || (Selecionado && Valid); }
        }
    }
}
