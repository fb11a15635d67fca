/*
 * Header view model for a purchase invoice, extending the generic invoice view model with
 * sub-series, a nested document view model and the extemporaneous-note period.
 * ProjectedAsViewModel reads these values from the movement dto and AtualizarDto writes them back.
 * DateTime.MinValue in the dto serves as the marker for a note that is not extemporaneous. Changes
 * inside the nested document view model are re-raised as a change of this view model's
 * DocumentoFiscalViewModel property, and Dispose removes that link.
 */
using System;
using System.Linq.Expressions;
using System.Windows;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.FinalidadesEmissaoNFe;
using MelriRa.Infrastructure.Crosscutting.Model.NaturezasOperacao;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Attributes;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using Otus.Modulo.Movimentacoes.Base.ViewModels;
using Otus.Modulo.Movimentacoes.Resources;

namespace Otus.Modulo.Movimentacoes.Entradas.ViewModels.NotaFiscalCompra
{
    public class NotaFiscalCompraViewModel : NotaFiscalViewModel<FinalidadeEmissaoNFeCompra, INaturezaOperacaoCompra>
    {
        /// <summary>
        /// Leaves the dto and Tipo untouched; only the dto constructor stamps the type.
        /// </summary>
        public NotaFiscalCompraViewModel() { }

        public NotaFiscalCompraViewModel(MovimentacaoBaseDto dto) : base(dto)
        {
            // Stamps the movement type on the passed dto itself.
            dto.Tipo = TipoMovimentacao.NotaFiscalCompra;
        }

        public string SubSerie
        {
            get { return GetProperty(() => SubSerie); }
            // Writes through to the dto immediately as well as storing the value; the form listens
            // for the "SubSerie" change.
            set
            {
                MovimentacaoDto.SubSerie = value;
                SetProperty(() => SubSerie, value);
            }
        }

        [Valid]
        public DocumentoFiscalViewModel DocumentoFiscalViewModel
        {
            get { return GetProperty(() => DocumentoFiscalViewModel); }
            set { SetProperty(() => DocumentoFiscalViewModel, value); }
        }

        /// <summary>
        /// Set to true during projection when the dto's period is anything other than
        /// DateTime.MinValue.
        /// </summary>
        public bool NotaFiscalExtemporanea
        {
            get { return GetProperty(() => NotaFiscalExtemporanea); }
            set { SetProperty(() => NotaFiscalExtemporanea, value); }
        }

        public DateTime PeriodoApuracaoSpedFiscalNotaFiscalExtemporanea
        {
            get { return GetProperty(() => PeriodoApuracaoSpedFiscalNotaFiscalExtemporanea); }
            set { SetProperty(() => PeriodoApuracaoSpedFiscalNotaFiscalExtemporanea, value); }
        }

        protected override void CalculadoPeloSistemaProjectedAsViewModel()
        {
            // This view model always reports false here.
            CalculadoPeloSistema = false;
        }

        public override void ProjectedAsViewModel()
        {
            SubSerie = MovimentacaoDto.SubSerie;
            DocumentoFiscalViewModel = new DocumentoFiscalViewModel(MovimentacaoDto);
            // The handler is attached before the nested projection runs, so changes made during
            // that projection are already forwarded.
            DocumentoFiscalViewModel.PropertyChanged += DocumentoFiscalViewModelOnPropertyChanged;
            DocumentoFiscalViewModel.ProjectedAsViewModel();
            NotaFiscalExtemporanea = MovimentacaoDto.PeriodoApuracaoSpedFiscalNotaFiscalExtemporanea != DateTime.MinValue;
            // When the dto holds MinValue, the flag becomes false and the editable period defaults
            // to today.
            PeriodoApuracaoSpedFiscalNotaFiscalExtemporanea = MovimentacaoDto.PeriodoApuracaoSpedFiscalNotaFiscalExtemporanea == DateTime.MinValue
                ? DateTime.Today
                : MovimentacaoDto.PeriodoApuracaoSpedFiscalNotaFiscalExtemporanea;
            base.ProjectedAsViewModel();
        }

        private void DocumentoFiscalViewModelOnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // Lets listeners of this view model react to any nested change as a change of
            // DocumentoFiscalViewModel.
            RaisePropertyChanged(() => DocumentoFiscalViewModel);
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var movimentacaoDto = dto as MovimentacaoDto;
            // Dtos that are not MovimentacaoDto are left unchanged.
            if (movimentacaoDto.IsNull()) return;

            movimentacaoDto.SubSerie = SubSerie;

            // A period chosen while the flag is off is discarded; MinValue is stored instead.
            movimentacaoDto.PeriodoApuracaoSpedFiscalNotaFiscalExtemporanea = NotaFiscalExtemporanea
                ? PeriodoApuracaoSpedFiscalNotaFiscalExtemporanea
                : DateTime.MinValue;

            // Nested fields are written before the base fields.
            DocumentoFiscalViewModel.AtualizarDto(ref movimentacaoDto);
            base.AtualizarDto(ref movimentacaoDto);
        }

        protected override ValidateParameterPessoa<PessoaDto> ValidatePessoaCommandParameter
        {
            get
            {
                // Accepts only persons whose Fornecedor is exactly a FornecedorDto; anyone else is
                // rejected with the supplier registration message and type.
                return new ValidateParameterPessoa<PessoaDto>(pessoaDto => pessoaDto.Fornecedor.IsExactlyObject<FornecedorDto>(), Messages.CadastroTipoFornecedor, TipoPessoaCadastro.Fornecedor, HorizontalAlignment.Center);
            }
        }

        public override Type ObterTipoFormulario() { return typeof (NotaFiscalCompraFormulario); }

        public override Type ObterTipoViewModelPrincipal() { return typeof(NotaFiscalCompraViewModel); }

        public override string FichaAtualizar { get { return "NotaFiscalCompraFichaAtualizarView"; } }

        public override int Modulo { get { return 41; } }

        public override int DireitoManter { get { return 15; } }

        /// <summary>
        /// Editing is allowed only while the situation is Aguardando.
        /// </summary>
        public override bool PodeEditar { get { return Situacao.Is<Aguardando>(); } }

        public override string ToTituloFicha() { return TipoMovimentacao.NotaFiscalCompra.RetornarDescricao();}

        public override void Dispose()
        {
            // DocumentoFiscalViewModel is assigned only in ProjectedAsViewModel, so this relies on
            // projection having run first.
            DocumentoFiscalViewModel.PropertyChanged -= DocumentoFiscalViewModelOnPropertyChanged;
            DocumentoFiscalViewModel.Dispose();
            base.Dispose();
        }
    }
}
