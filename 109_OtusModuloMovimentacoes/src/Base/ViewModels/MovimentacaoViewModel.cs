/*
 * Abstract base view model for a movement that owns a child person-detail view model built from
 * Dto.Pessoa. When that child reports a chosen person, this class raises its own
 * AlterouPessoaEvent, stores the person on the Dto and publishes an AlterouPessoaEvent through the
 * system event publisher. AtualizarDto copies the child's person back into a MovimentacaoDto
 * before the base class updates the rest. The child is rebuilt on every full projection, after the
 * previous one is unhooked and disposed, and it is disposed together with this view model.
 */
using System;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Domain.Main.Entities;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Attributes;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using Otus.Infraestrutura.Controllers.Abstract;
using Otus.Infraestrutura.Controllers.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels.PessoaViewModel;
using Otus.Modulo.Movimentacoes.Events;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels
{
    public abstract class MovimentacaoViewModel : MovimentacaoBaseViewModel
    {
        protected Action<string, Action<PessoaDto>> ActionSetVendedor;

        public event EventHandler<PessoaDto> AlterouPessoaEvent;

        protected MovimentacaoViewModel()
        {
        }

        protected MovimentacaoViewModel(MovimentacaoBaseDto dto)
            : base(dto)
        {
        }

        /// <summary>
        /// Callback the person-detail child invokes with the selected person. Local subscribers are
        /// notified before Dto.Pessoa is assigned, so they still see the old person on the Dto
        /// while receiving the new one as the argument; the global publish happens after the
        /// assignment.
        /// </summary>
        protected virtual void CallBackSetPropriedadePessoa(PessoaDto pessoa)
        {
            OnAlterouPessoaEvent(pessoa);
            Dto.Pessoa = pessoa;

            DadosSistema.GetEventPublisher()
            .Publish<AlterouPessoaEvent>(new AlterouPessoaEvent(pessoa));
        }

        /// <summary>
        /// Supplied by each derived class and passed to the person-detail child to check the
        /// selected person.
        /// </summary>
        protected abstract ValidateParameterPessoa<PessoaDto> ValidatePessoaCommandParameter { get; }

        [Valid]
        public PessoaDetalheViewModel PessoaDetalheViewModel
        {
            get { return GetProperty(() => PessoaDetalheViewModel); }
            set { SetProperty(() => PessoaDetalheViewModel, value); }
        }

        public override void ProjectedAsListaViewModel()
        {
            base.ProjectedAsViewModel();
        }

        public override void ProjectedAsViewModel()
        {
            CriarPessoaDetalheViewModel();
            base.ProjectedAsViewModel();
        }

        protected virtual void CriarPessoaDetalheViewModel()
        {
            // Unhooks and disposes any earlier child so repeated projections do not leave old
            // instances raising PropertyChanged into this view model.
            DisposePessoaDetalhe();
            PessoaDetalheViewModel = new PessoaDetalheViewModel(Dto.Pessoa, CallBackSetPropriedadePessoa,
                ValidatePessoaCommandParameter, true);

            // Re-raises any change inside the child as a change of PessoaDetalheViewModel itself,
            // so listeners of this view model see edits made in the child.
            PessoaDetalheViewModel.PropertyChanged += PessoaDetalheViewModelOnPropertyChanged;
            PessoaDetalheViewModel.SetarDuplicando(Duplicando);

            PessoaDetalheViewModel.ProjectedAsViewModel();
        }

        protected bool Duplicando
        {
            // False whenever Dto is not a MovimentacaoDto; otherwise mirrors that Dto's Duplicando
            // flag.
            get { return Dto.Is<MovimentacaoDto>() && Dto.To<MovimentacaoDto>().Duplicando; }
        }

        protected void PessoaDetalheViewModelOnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            RaisePropertyChanged(() => PessoaDetalheViewModel);
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var movimentacaoDto = dto as MovimentacaoDto;

            // A non-MovimentacaoDto turns into null through the cast, and the method returns
            // without calling the base update.
            if (movimentacaoDto.IsNull())
                return;

            // Needs PessoaDetalheViewModel, so ProjectedAsViewModel must have run before this.
            movimentacaoDto.Pessoa = PessoaDetalheViewModel.ObterDto();
            base.AtualizarDto(ref movimentacaoDto);
        }

        protected virtual void OnAlterouPessoaEvent(PessoaDto e)
        {
            AlterouPessoaEvent?.Invoke(this, e);
        }

        protected void DisposePessoaDetalhe()
        {
            // Returns without doing anything when no child has been created yet, so Dispose also
            // works before any projection.
            if (PessoaDetalheViewModel.IsNull())
                return;

            PessoaDetalheViewModel.PropertyChanged -= PessoaDetalheViewModelOnPropertyChanged;
            PessoaDetalheViewModel.Dispose();
        }

        public override void Dispose()
        {
            DisposePessoaDetalhe();
            base.Dispose();
        }

        public void SetarObterPessoaPorId(Action<string, Action<PessoaDto>> actionSetVendedor)
        {
            ActionSetVendedor = actionSetVendedor;
        }
    }
}
