/*
 * Row and form view model for one fiscal operation, mirroring DTO fields in observable properties.
 * ProjectedAsViewModel copies the DTO into the properties, and AtualizarDto writes them back
 * before calling the base. The CFOP is picked through a selection parameter whose callback sets
 * the property, and its setter refreshes the derived display text and the edit flag. The
 * Selecionado flag supports multi-selection in the list, and CriarFormulario builds the edit form
 * from the current DTO.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.CsFOP;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;
using System.ComponentModel.DataAnnotations;

namespace Otus.Modulo.OperacoesFiscais.ViewModels
{
    public class OperacaoFiscalViewModel : ViewModelAtivoBase<OperacaoFiscalDto>, IViewModelPrincipal
    {
        public OperacaoFiscalViewModel() { }
        public OperacaoFiscalViewModel(OperacaoFiscalDto dto) : base(dto) { }

        /// <summary>
        /// A new parameter is built on each read; it targets "CFOPListaView", and its callback
        /// assigns the chosen CFOP through the setter so dependent notifications fire.
        /// </summary>
        public SelecaoCommandParameter<CFOPDto> CfopCommandParameter =>
           new SelecaoCommandParameter<CFOPDto>("CFOPListaView", cfop =>
           {
               CFOP = cfop;
           }, true);

        public CFOPDto CFOP
        {
            get => this.GetProperty(() => CFOP);
            set
            {
                // CodigoDescricaoCFOP and PodeAlterarCfop are computed from CFOP, so both are
                // raised here.
                this.SetProperty(() => CFOP, value);
                RaisePropertyChanged(() => CodigoDescricaoCFOP);
                RaisePropertyChanged(() => PodeAlterarCfop);
            }
        }
        /// <summary>
        /// The CFOP can be changed only while Dto.IsTransient() returns true.
        /// </summary>
        public bool PodeAlterarCfop =>
            Dto.IsTransient();
        /// <summary>
        /// Required validation applies to the computed text, which is null when CFOP is null or a
        /// CFOPDtoNull, so a missing CFOP fails validation; for example, Codigo 1 and Descricao X
        /// give "1 - X".
        /// </summary>
        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'CFOP' é obrigatório.")]
        public string CodigoDescricaoCFOP
        {
            get => CFOP.IsNotNull() && !CFOP.Is<CFOPDtoNull>() ?
                $"{CFOP.Codigo} - {CFOP.Descricao}" : null;
        }
        public string CodigoContabil
        {
            get => this.GetProperty(() => CodigoContabil);
            set => this.SetProperty(() => CodigoContabil, value);
        }

        public bool MovimentaEstoque
        {
            get => this.GetProperty(() => MovimentaEstoque);
            set => this.SetProperty(() => MovimentaEstoque, value);
        }
        public bool MovimentaFinanceiro
        {
            get => this.GetProperty(() => MovimentaFinanceiro);
            set => this.SetProperty(() => MovimentaFinanceiro, value);
        }
        public bool CompoeTotalNota
        {
            get => this.GetProperty(() => CompoeTotalNota);
            set => this.SetProperty(() => CompoeTotalNota, value);
        }
        public bool GeraCreditoPisCofins
        {
            get => this.GetProperty(() => GeraCreditoPisCofins);
            set => this.SetProperty(() => GeraCreditoPisCofins, value);
        }
        public bool GeraComissao
        {
            get => this.GetProperty(() => GeraComissao);
            set => this.SetProperty(() => GeraComissao, value);
        }
        /// <summary>
        /// CFOP is assigned through its setter, so the display text and edit flag are refreshed
        /// along with it.
        /// </summary>
        public override void ProjectedAsViewModel() 
        {
            CFOP = Dto.Cfop;
            CodigoContabil = Dto.CodigoContabil;
            MovimentaEstoque = Dto.MovimentaEstoque;
            MovimentaFinanceiro = Dto.MovimentaFinanceiro;
            GeraCreditoPisCofins = Dto.GeraCreditoPisCofins;
            CompoeTotalNota = Dto.CompoeTotalNota;
            GeraComissao = Dto.GeraComissao;
            Ativo = Dto.Ativo;
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            // A DTO of another type is left untouched, and the base update is not called either.
            if (!(dto is OperacaoFiscalDto))
                return;

            var operacaoFiscalDto = dto as OperacaoFiscalDto;
            operacaoFiscalDto.Ativo = Ativo;
            operacaoFiscalDto.Cfop = CFOP;
            operacaoFiscalDto.CodigoContabil = CodigoContabil;
            operacaoFiscalDto.MovimentaEstoque = MovimentaEstoque;
            operacaoFiscalDto.MovimentaFinanceiro = MovimentaFinanceiro;
            operacaoFiscalDto.GeraCreditoPisCofins = GeraCreditoPisCofins;
            operacaoFiscalDto.CompoeTotalNota = CompoeTotalNota;
            operacaoFiscalDto.GeraComissao = GeraComissao;

            // The base runs after this class's fields are written onto the same DTO instance.
            base.AtualizarDto(ref operacaoFiscalDto);
        }
        public bool Selecionado
        {
            get => this.GetProperty(() => this.Selecionado);
            set => this.SetProperty(() => this.Selecionado, value);
        }
        /// <summary>
        /// Each call flips the flag, so calling it twice restores the original state.
        /// </summary>
        public void Selecionar()
        {
            this.Selecionado = !this.Selecionado;
        }
        /// <summary>
        /// Each call builds a new form around the current Dto.
        /// </summary>
        public IFormulario CriarFormulario()
        {
            return new OperacaoFiscalFormulario(Dto);
        }

        public string ToTituloLista()
        {
            return "Operações fiscais";
        }

        public string ToTituloFicha()
        {
            return "Operação fiscal";
        }
    }
}
