/*
 * View model for one product line of a purchase suggestion. It wraps the DTO and builds one grade
 * view model for each grade in it. Every grade gets RecalcularQuantidadePedir as its change
 * callback. When a grade quantity is edited, the item's QuantidadePedir becomes the sum of all
 * grade quantities and is written to the DTO. Items with no grades keep their own editable
 * quantity.
 */
using MelriRa.Application.Main.Dto.Entradas.SugestaoCompra;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.ViewModels;
using System;
using System.Linq;

namespace Otus.Modulo.SugestaoCompras.ViewModels
{
    public class SugestaoCompraItemViewModel : ViewModelDtoBase<SugestaoCompraDto>
    {
        /// <summary>
        /// Stays null when the parameterless constructor is used.
        /// </summary>
        public Lista<SugestaoCompraGradeViewModel> Grades { get; private set; }

        public SugestaoCompraItemViewModel()
        {

        }

        public SugestaoCompraItemViewModel(SugestaoCompraDto dto)
            : base(dto)
        {
            Grades = new Lista<SugestaoCompraGradeViewModel>();
            // A null grade collection in the DTO becomes an empty list, so no grade view models
            // are created.
            Grades.AdicionarSemPosicionar(dto.Grades.ToListEmptyWhenNull().Select(grade => new SugestaoCompraGradeViewModel(grade, RecalcularQuantidadePedir)));

            ProjectedAsViewModel();
        }

        /// <summary>
        /// False when Grades is null or has no items. RecalcularQuantidadePedir uses it as its
        /// guard.
        /// </summary>
        public bool PossuiGrade => Grades != null && Grades.Itens.Any();

        #region Propriedades Dto

        public string DescricaoVariacoes => Dto.DescricaoVariacoes;

        public string ProdutoReferencia => Dto.ProdutoReferencia;

        public string ProdutoEmpresaReferencia => Dto.ProdutoEmpresaReferencia;

        public string ProdutoDescricao => Dto.ProdutoDescricao;

        public string CodigoBarras => Dto.CodigoBarras;

        public string CodigoInterno => Dto.CodigoInterno;

        public string UnidadeMedida => Dto.UnidadeMedida;

        public string Marca => Dto.Marca;

        public decimal QuantidadeEstoqueAtual => Dto.QuantidadeEstoqueAtual;

        public decimal Saldo => Dto.Saldo;

        public decimal QuantidadeVendidaPeriodo => Dto.QuantidadeVendidaPeriodo;

        public decimal VendaDiaria => Dto.VendaDiaria;

        public decimal Sugestao => Dto.Sugestao;

        public string Fornecedor => Dto.Fornecedor;

        public DateTime DataUltimaCompra => Dto.DataUltimaCompra;

        public decimal QuantidadePedir
        {
            get { return GetProperty(() => QuantidadePedir); }
            // Writes the value to the DTO as it is, with no clamping at zero as the grade rows do.
            set { SetProperty(() => QuantidadePedir, value, () => Dto.QuantidadePedir = QuantidadePedir); }
        }
        #endregion

        public override void ProjectedAsViewModel()
        {
            QuantidadePedir = Dto.QuantidadePedir;
        }

        private void RecalcularQuantidadePedir()
        {
            // Without grades there is nothing to add up, so a quantity typed on the item itself is
            // left unchanged.
            if (!PossuiGrade)
                return;

            // For example, grades holding 2, 0 and 5 set the item to 7, which the setter then
            // copies into the DTO.
            QuantidadePedir = Grades.Itens.Sum(x => x.QuantidadePedir);
            // DescricaoVariacoes reads from the DTO, so bindings are told to read it again after a
            // grade edit.
            RaisePropertyChanged(() => DescricaoVariacoes);
        }
    }
}
