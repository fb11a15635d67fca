/*
 * Row view model for one grade entry of a purchase suggestion item. Most properties read straight
 * through to the DTO. QuantidadePedir is the editable value. Each change to it is written back to
 * the DTO and then reported to the owner through a callback.
 */
using MelriRa.Application.Main.Dto.Entradas.SugestaoCompra;
using Otus.Infraestrutura.ViewModels;
using System;

namespace Otus.Modulo.SugestaoCompras.ViewModels
{
    public class SugestaoCompraGradeViewModel : ViewModelDtoBase<SugestaoCompraGradeDto>
    {
        /// <summary>
        /// Set to the owning item's recalculation, and null when the parameterless constructor is
        /// used.
        /// </summary>
        private readonly Action _aoAlterarQuantidade;

        public SugestaoCompraGradeViewModel()
        {
        }

        public SugestaoCompraGradeViewModel(SugestaoCompraGradeDto dto, Action aoAlterarQuantidade)
            : base(dto)
        {
            _aoAlterarQuantidade = aoAlterarQuantidade;
            // Copies the DTO quantity into the bindable property. That can fire
            // AtualizarDtoENotificar and therefore the callback during construction.
            ProjectedAsViewModel();
        }
        #region Propriedades Dto
        public string Descricao => Dto.Descricao;

        public string Linha => Dto.Linha;

        public string Coluna => Dto.Coluna;

        public string CodigoBarras => Dto.CodigoBarras;

        public decimal QuantidadeEstoqueAtual => Dto.QuantidadeEstoqueAtual;

        public decimal Saldo => Dto.Saldo;

        public decimal QuantidadeVendidaPeriodo => Dto.QuantidadeVendidaPeriodo;

        public decimal VendaDiaria => Dto.VendaDiaria;

        public decimal Sugestao => Dto.Sugestao;

        public decimal QuantidadePedir
        {
            get { return GetProperty(() => QuantidadePedir); }
            set { SetProperty(() => QuantidadePedir, value, AtualizarDtoENotificar); }
        }
        #endregion

        public override void ProjectedAsViewModel()
        {
            QuantidadePedir = Dto.QuantidadePedir;
        }

        private void AtualizarDtoENotificar()
        {
            // Negative input is stored in the DTO as zero, but the property keeps the typed value.
            // For example, -3 leaves the property at -3 and Dto.QuantidadePedir at 0.
            Dto.QuantidadePedir = QuantidadePedir < 0  ? 0 : QuantidadePedir;
            // Runs after the DTO is updated, so the owner sees the new value.
            _aoAlterarQuantidade?.Invoke();
        }
    }
}
