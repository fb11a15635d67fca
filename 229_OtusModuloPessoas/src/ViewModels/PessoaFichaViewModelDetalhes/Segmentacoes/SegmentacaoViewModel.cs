/*
 * Edits a person's segmentation: a type chosen from a selection view, an optional date and an
 * operator-alert flag. ProjectedAsViewModel copies the DTO into bindable properties. AtualizarDto
 * writes a new SegmentacaoDto back onto a PessoaDto. Between the two, DateTime.MinValue in the DTO
 * and null in the view model both mean "no date".
 */
using DevExpress.Mvvm;
using System;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Cadastros.TipoSegmentacoes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Segmentacoes
{
    public class SegmentacaoViewModel : ViewModelDtoBase<SegmentacaoDto>
    {
        public SegmentacaoViewModel(SegmentacaoDto dto) : base(dto)
        {
            RemoverTipoCommand = new DelegateCommand(RemoverTipo);
        }

        /// <summary>
        /// A new parameter is built on every read; the selection view named by the string reports
        /// the chosen type through the callback, which assigns it to Tipo.
        /// </summary>
        public virtual SelecaoCommandParameter<TipoSegmentacaoDto> TipoCommandParameter =>
            new SelecaoCommandParameter<TipoSegmentacaoDto>("TipoSegmentacaoListaView",
                tipoSegmentacao => Tipo = tipoSegmentacao, true);

        private void RemoverTipo()
        {
            // Clears the type with a null-object DTO instead of null, so code reading Tipo still
            // gets an instance.
            Tipo = new TipoSegmentacaoDtoNull();
        }

        #region Propriedades

        public DateTime? Data
        {
            get { return GetProperty(() => Data); }
            set { SetProperty(() => Data, value); }
        }

        public TipoSegmentacaoDto Tipo
        {
            get { return GetProperty(() => Tipo); }
            set { SetProperty(() => Tipo, value); }
        }

        public bool AlertarOperadorAoIndicarNaMovimentacao
        {
            get { return GetProperty(() => AlertarOperadorAoIndicarNaMovimentacao); }
            set { SetProperty(() => AlertarOperadorAoIndicarNaMovimentacao, value); }
        }

        #endregion

        public override void ProjectedAsViewModel()
        {
            Tipo = Dto.Tipo;
            // MinValue in the DTO means no date, so it becomes null for the bound editor; any
            // other date is kept as is.
            Data = Dto.Data == DateTime.MinValue ? default(DateTime?) : Dto.Data;
            AlertarOperadorAoIndicarNaMovimentacao = Dto.AlertarOperadorAoIndicarNaMovimentacao;
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var pessoa = dto as PessoaDto;

            // Only PessoaDto targets are updated; a null dto or any other type leaves it
            // untouched.
            if (pessoa.IsNull()) return;

            // Replaces the person's segmentation with a new object rather than changing the
            // existing one; a null Data is written as DateTime.MinValue, the inverse of
            // ProjectedAsViewModel.
            pessoa.Segmentacao = new SegmentacaoDto
            {
                Data = Data ?? DateTime.MinValue,
                Tipo = Tipo,
                AlertarOperadorAoIndicarNaMovimentacao = AlertarOperadorAoIndicarNaMovimentacao
            };

            base.AtualizarDto(ref pessoa);
        }

        /// <summary>
        /// Nothing on this tab is mandatory, so it never blocks validation.
        /// </summary>
        public override bool Valido => true;

        public DelegateCommand RemoverTipoCommand { get; set; }
    }
}
