/*
 * View model for the carrier part of a movement. It wraps Dto.Transportadora in a person-detail
 * child built without validation and copies the chosen carrier back in AtualizarDto.
 * CallbackSetPessoa and Totalizar do nothing here and are meant for derived classes.
 * ProjectedAsViewModel creates the child, so it must run before the methods that use it.
 */
using System.Windows;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.PessoaViewModel;
using Otus.Modulo.Movimentacoes.Resources;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels.Transportes
{
    public class TransporteViewModel : ViewModelDtoBase<MovimentacaoDto>, IViewModelMovimentacaoReferenciada
    {
        public TransporteViewModel(MovimentacaoDto dto)
            : base(dto)
        {
        }


        public PessoaDetalheViewModel PessoaDetalheViewModel
        {
            get { return GetProperty(() => PessoaDetalheViewModel); }
            set { SetProperty(() => PessoaDetalheViewModel, value); }
        }

        public override void ProjectedAsViewModel()
        {
            // The predicate accepts a person only when its Transportadora is exactly a
            // TransportadoraDto; otherwise Messages.CadastroTipoTransportadora is the message and
            // Transportadora is the register type.
            PessoaDetalheViewModel = new PessoaSemValidacaoDetalheViewModel(Dto.Transportadora,
            CallbackSetPessoa, new ValidateParameterPessoa<PessoaDto>(x => x.Transportadora.IsExactlyObject<TransportadoraDto>(), Messages.CadastroTipoTransportadora,
                TipoPessoaCadastro.Transportadora, HorizontalAlignment.Center));

            PessoaDetalheViewModel.ProjectedAsViewModel();
        }

        /// <summary>
        /// Called by the child when a carrier is set; empty here so derived classes can react.
        /// </summary>
        protected virtual void CallbackSetPessoa(PessoaDto pessoaDto)
        {

        }

        public virtual void SetarInformacoesMovimentacoesReferenciada(MovimentacaoDto dto)
        {
            // Only the child's Pessoa changes here; Dto.Transportadora is updated later, in
            // AtualizarDto.
            PessoaDetalheViewModel.Pessoa = dto.Transportadora;
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var movimentacaoDto = dto as MovimentacaoDto;

            // Non-MovimentacaoDto input returns without calling the base update.
            if (movimentacaoDto.IsNull())
                return;

            movimentacaoDto.Transportadora = PessoaDetalheViewModel.ObterDto();

            base.AtualizarDto(ref movimentacaoDto);
        }

        public override void Dispose()
        {
            PessoaDetalheViewModel.Dispose();
            base.Dispose();
        }

        public virtual void Totalizar()
        {
        }
    }
}
