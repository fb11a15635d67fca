/*
 * Five option view models each wrap the same ArquivoEstoque DTO. Each carries a fixed Codigo and
 * Descricao set in its constructor, with codes 1 to 5, and a DataReferencia that
 * ProjectedAsViewModel seeds from the clock. GestaoArquivoEstoqueViewModel creates all five over
 * one shared DTO and, when updating, calls AtualizarDto only on the selected one. That call writes
 * the option's date into the DTO and then hands the DTO to the base class. Only EstoqueAnoAnterior
 * changes the date on the way: it defaults to one month back and is written as 31 December of that
 * year. The other four copy their date unchanged.
 */
using System;
using Otus.Infraestrutura.ViewModels;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace Otus.Modulo.GestaoArquivosPafEcf.ViewModels
{
    /// <summary>
    /// DTO shared by every option; its one field holds whichever date the selected option writes
    /// last.
    /// </summary>
    public class ArquivoEstoque
    {
        public DateTime DataReferencia { get; set; }
    }

    /// <summary>
    /// Option with Codigo 1, whose date is reduced to the last day of its year when written.
    /// </summary>
    public class EstoqueAnoAnterior : ViewModelDtoBase<ArquivoEstoque>, ITipo
    {
        public EstoqueAnoAnterior(ArquivoEstoque dto)
            : base(dto)
        {
            Codigo = 1;
            Descricao = "Estoque do ano anterior";
        }

        public DateTime DataReferencia
        {
            get { return this.GetProperty(() => DataReferencia); }
            set { this.SetProperty(() => DataReferencia, value); }
        }

        public int Codigo
        {
            get { return this.GetProperty(() => Codigo); }
            set { this.SetProperty(() => Codigo, value); }
        }

        public string Descricao
        {
            get { return this.GetProperty(() => Descricao); }
            set { this.SetProperty(() => Descricao, value); }
        }

        public override void ProjectedAsViewModel()
        {
            // Going back one month matters only in January: a run in January of year Y gives a
            // December date of Y-1, so the written date becomes 31 December of Y-1. In any other
            // month the year stays the current one.
            this.DataReferencia = DateTime.Now.AddMonths(-1);
        }

        public override void AtualizarDto<Dto>(ref Dto dto)
        {
            // The as cast yields null for any DTO that is not an ArquivoEstoque; then nothing is
            // written and the base update is skipped as well.
            var dat = dto as ArquivoEstoque;
            if (HelperObject.IsNull(dat))
                return;

            // Only the year is kept. The month and day are forced to 31 December and the time is
            // midnight, so a date of 20 June of year Y is stored as 31 December of Y.
            dat.DataReferencia = new DateTime(DataReferencia.Year, 12, 31);
            // Called after the date is set, so the base class receives the DTO already holding the
            // new date.
            base.AtualizarDto(ref dat);
        }
    }
    /// <summary>
    /// Option with Codigo 5. Its date defaults to the current moment, time included, and is passed
    /// through as is.
    /// </summary>
    public class EstoqueAtual : ViewModelDtoBase<ArquivoEstoque>, ITipo
    {
        public EstoqueAtual(ArquivoEstoque dto)
            : base(dto)
        {
            Codigo = 5;
            Descricao = "Estoque atual";
        }

        public DateTime DataReferencia
        {
            get { return this.GetProperty(() => DataReferencia); }
            set { this.SetProperty(() => DataReferencia, value); }
        }

        public int Codigo
        {
            get { return this.GetProperty(() => Codigo); }
            set { this.SetProperty(() => Codigo, value); }
        }

        public string Descricao
        {
            get { return this.GetProperty(() => Descricao); }
            set { this.SetProperty(() => Descricao, value); }
        }

        public override void ProjectedAsViewModel()
        {
            this.DataReferencia = DateTime.Now;
        }

        public override void AtualizarDto<Dto>(ref Dto dto)
        {
            var dat = dto as ArquivoEstoque;
            // Same guard as in the other options: a DTO of another type leaves everything
            // untouched.
            if (HelperObject.IsNull(dat))
                return;

            dat.DataReferencia = DataReferencia;
            base.AtualizarDto(ref dat);
        }
    }
    /// <summary>
    /// Option with Codigo 4; it stores its date without change.
    /// </summary>
    public class EstoqueMudancaRegime : ViewModelDtoBase<ArquivoEstoque>, ITipo
    {
        public EstoqueMudancaRegime(ArquivoEstoque dto)
            : base(dto)
        {
            Codigo = 4;
            Descricao = "Estoque mudança de regime";
        }

        public DateTime DataReferencia
        {
            get { return this.GetProperty(() => DataReferencia); }
            set { this.SetProperty(() => DataReferencia, value); }
        }

        public int Codigo
        {
            get { return this.GetProperty(() => Codigo); }
            set { this.SetProperty(() => Codigo, value); }
        }

        public string Descricao
        {
            get { return this.GetProperty(() => Descricao); }
            set { this.SetProperty(() => Descricao, value); }
        }

        public override void ProjectedAsViewModel()
        {
            this.DataReferencia = DateTime.Now;
        }

        public override void AtualizarDto<Dto>(ref Dto dto)
        {
            var dat = dto as ArquivoEstoque;
            if (HelperObject.IsNull(dat))
                return;

            dat.DataReferencia = DataReferencia;
            base.AtualizarDto(ref dat);
        }
    }
    /// <summary>
    /// Option with Codigo 2; it stores its date without change.
    /// </summary>
    public class EstoqueMudancaTributacao : ViewModelDtoBase<ArquivoEstoque>, ITipo
    {
        public EstoqueMudancaTributacao(ArquivoEstoque dto)
            : base(dto)
        {
            Codigo = 2;
            Descricao = "Estoque mudança de tributação";
        }

        public DateTime DataReferencia
        {
            get { return this.GetProperty(() => DataReferencia); }
            set { this.SetProperty(() => DataReferencia, value); }
        }

        public int Codigo
        {
            get { return this.GetProperty(() => Codigo); }
            set { this.SetProperty(() => Codigo, value); }
        }

        public string Descricao
        {
            get { return this.GetProperty(() => Descricao); }
            set { this.SetProperty(() => Descricao, value); }
        }

        public override void ProjectedAsViewModel()
        {
            this.DataReferencia = DateTime.Now;
        }

        public override void AtualizarDto<Dto>(ref Dto dto)
        {
            var dat = dto as ArquivoEstoque;
            if (HelperObject.IsNull(dat))
                return;

            dat.DataReferencia = DataReferencia;
            base.AtualizarDto(ref dat);
        }
    }
    /// <summary>
    /// Option with Codigo 3; it stores its date without change.
    /// </summary>
    public class EstoqueSuspensaoBaixaIe : ViewModelDtoBase<ArquivoEstoque>, ITipo
    {
        public EstoqueSuspensaoBaixaIe(ArquivoEstoque dto)
            : base(dto)
        {
            Codigo = 3;
            Descricao = "Estoque suspensão ou baixa de IE";
        }

        public DateTime DataReferencia
        {
            get { return this.GetProperty(() => DataReferencia); }
            set { this.SetProperty(() => DataReferencia, value); }
        }

        public int Codigo
        {
            get { return this.GetProperty(() => Codigo); }
            set { this.SetProperty(() => Codigo, value); }
        }

        public string Descricao
        {
            get { return this.GetProperty(() => Descricao); }
            set { this.SetProperty(() => Descricao, value); }
        }

        public override void ProjectedAsViewModel()
        {
            this.DataReferencia = DateTime.Now;
        }

        public override void AtualizarDto<Dto>(ref Dto dto)
        {
            var dat = dto as ArquivoEstoque;
            if (HelperObject.IsNull(dat))
                return;

            dat.DataReferencia = DataReferencia;
            base.AtualizarDto(ref dat);
        }
    }
}
