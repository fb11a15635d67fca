/*
 * Item view model for one relation between supplier tax data (tax situation and CFOP) and entry
 * tax data (tax situation and fiscal operation). ProjectedAsViewModel copies the DTO into bindable
 * properties, and AtualizarDto copies them back. Each selected object has a read-only "code -
 * description" text that carries the Required validation, so a missing selection shows up as a
 * missing text. The selections are filled through command parameters that open a list view and
 * assign the chosen item through the matching setter.
 */
using System.ComponentModel.DataAnnotations;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Application.Main.Dto.Entradas.RelacoesDadosFornecedorEntrada;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.CsFOP;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.RelacoesDadosFornecedorEntrada.ViewModels
{
    public class RelacaoDadosFornecedorEntradaViewModel : ViewModelAtivoBase<RelacaoDadosFornecedorEntradaDto>, IViewModelPrincipal
    {
        /// <summary>
        /// Parameterless constructor; no DTO is passed to the base.
        /// </summary>
        public RelacaoDadosFornecedorEntradaViewModel()
        {

        }

        public RelacaoDadosFornecedorEntradaViewModel(RelacaoDadosFornecedorEntradaDto dto) : base(dto)
        {

        }

        /// <summary>
        /// Tax situation reported by the supplier. It backs the display text below.
        /// </summary>
        public SituacaoTributariaDto SituacaoTributariaFornecedor
        {
            get { return GetProperty(() => SituacaoTributariaFornecedor); }
            set
            {
                // The text property has no storage of its own, so a change must be raised for it
                // here or the bound text would keep showing the old value.
                SetProperty(() => SituacaoTributariaFornecedor, value);
                RaisePropertyChanged(() => CodigoDescricaoSituacaoTributariaFornecedor);
            }
        }

        /// <summary>
        /// Required validates this computed text rather than the object. It is null whenever
        /// nothing is selected, so the message appears until a selection is made.
        /// </summary>
        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Situação tributária do fornecedor' é obrigatório.")]
        public string CodigoDescricaoSituacaoTributariaFornecedor
        {
            get
            {
                // The cast makes ToText come from BaseDto; the null-conditional yields null when
                // no situation is set.
                return ((BaseDto)SituacaoTributariaFornecedor)?.ToText;
            }
        }

        public CFOPDto CfopFornecedor
        {
            get { return GetProperty(() => CfopFornecedor); }
            set
            {
                SetProperty(() => CfopFornecedor, value);
                RaisePropertyChanged(() => CodigoDescricaoCfopFornecedor);
            }
        }

        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'CFOP do fornecedor' é obrigatório.")]
        public string CodigoDescricaoCfopFornecedor
        {
            get
            {
                // Checks for both a real null and the CFOPDtoNull placeholder type, so an empty
                // placeholder also counts as no selection and fails validation. Code X with
                // description Y gives "X - Y".
                if (!HelperObject.IsNull(CfopFornecedor) && !HelperObject.Is<CFOPDtoNull>(CfopFornecedor))
                    return string.Format("{0} - {1}", CfopFornecedor.Codigo, CfopFornecedor.Descricao);
                return null;
            }
        }

        public SituacaoTributariaDto SituacaoTributariaEntrada
        {
            get { return GetProperty(() => SituacaoTributariaEntrada); }
            set
            {
                SetProperty(() => SituacaoTributariaEntrada, value);
                RaisePropertyChanged(() => CodigoDescricaoSituacaoTributariaEntrada);
            }
        }

        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Situação tributária de entrada' é obrigatório.")]
        public string CodigoDescricaoSituacaoTributariaEntrada
        {
            get
            {
                return ((BaseDto)SituacaoTributariaEntrada)?.ToText;
            }
        }

        public OperacaoFiscalDto OperacaoFiscalEntrada
        {
            get { return GetProperty(() => OperacaoFiscalEntrada); }
            set
            {
                SetProperty(() => OperacaoFiscalEntrada, value);
                RaisePropertyChanged(() => CodigoDescricaoOperacaoFiscalEntrada);
            }
        }

        /// <summary>
        /// The text comes from the operation's nested Cfop, not from the operation itself.
        /// </summary>
        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'CFOP de entrada' é obrigatório.")]
        public string CodigoDescricaoOperacaoFiscalEntrada
        {
            get
            {
                // The two formatted pieces together give "X - Y" for Cfop code X and description
                // Y.
                if (!HelperObject.IsNull(OperacaoFiscalEntrada) && !HelperObject.Is<OperacaoFiscalDtoNull>(OperacaoFiscalEntrada))
                    return string.Format("{0} - ", OperacaoFiscalEntrada.Cfop.Codigo) +
                       string.Format("{0}", OperacaoFiscalEntrada.Cfop.Descricao);
                return null;
            }
        }

        public SelecaoCommandParameter<CFOPDto> CfopFornecedorCommandParameter
        {
            // A new parameter is built on each read. It names the list view to open, and its
            // callback assigns through the setter so the display text is refreshed too.
            get { return new SelecaoCommandParameter<CFOPDto>("CFOPListaView", x => CfopFornecedor = x, true); }
        }

        public SelecaoCommandParameter<OperacaoFiscalDto> OperacaoFiscalEntradaCommandParameter
        {
            get { return new SelecaoCommandParameter<OperacaoFiscalDto>("OperacaoFiscalListaView", x => OperacaoFiscalEntrada = x, true); }
        }

        public SelecaoCommandParameter<SituacaoTributariaDto> SituacaoTributariaFornecedorCommandParameter
        {
            get { return new SelecaoCommandParameter<SituacaoTributariaDto>("SituacaoTributariaListaView", x => SituacaoTributariaFornecedor = x, true); }
        }

        /// <summary>
        /// Uses the same list view as the supplier tax situation; only the callback decides which
        /// property receives the pick.
        /// </summary>
        public SelecaoCommandParameter<SituacaoTributariaDto> SituacaoTributariaEntradaCommandParameter
        {
            get { return new SelecaoCommandParameter<SituacaoTributariaDto>("SituacaoTributariaListaView", x => SituacaoTributariaEntrada = x, true); }
        }

        /// <summary>
        /// Assigning through the setters raises change notifications for each value and for its
        /// display text.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            Ativo = Dto.Ativo;
            SituacaoTributariaFornecedor = Dto.SituacaoTributariaFornecedor;
            CfopFornecedor = Dto.CfopFornecedor;
            OperacaoFiscalEntrada = Dto.OperacaoFiscalEntrada;
            SituacaoTributariaEntrada = Dto.SituacaoTributariaEntrada;
        }

        /// <summary>
        /// The generic dto is cast to the relation DTO; any other type returns at once and nothing
        /// is written. Otherwise the four selections and the active flag are copied, and then the
        /// base runs with the cast reference.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            var relacaoDadosFornecedorEntradaDto = dto as RelacaoDadosFornecedorEntradaDto;

            if (relacaoDadosFornecedorEntradaDto == null) return;

            relacaoDadosFornecedorEntradaDto.Ativo = Ativo;
            relacaoDadosFornecedorEntradaDto.SituacaoTributariaFornecedor = SituacaoTributariaFornecedor;
            relacaoDadosFornecedorEntradaDto.CfopFornecedor = CfopFornecedor;
            relacaoDadosFornecedorEntradaDto.SituacaoTributariaEntrada = SituacaoTributariaEntrada;
            relacaoDadosFornecedorEntradaDto.OperacaoFiscalEntrada = OperacaoFiscalEntrada;

            base.AtualizarDto(ref relacaoDadosFornecedorEntradaDto);
        }


        /// <summary>
        /// Builds the form over the Dto held by the base, which IViewModelPrincipal requires.
        /// </summary>
        public IFormulario CriarFormulario()
        {
            return new RelacaoDadosFornecedorEntradaFormulario(Dto);
        }

        /// <summary>
        /// Plural title, used for the list screen.
        /// </summary>
        public string ToTituloLista()
        {
            return "Relações dados fornecedor e entrada";
        }

        /// <summary>
        /// Singular title, used for a single record's form.
        /// </summary>
        public string ToTituloFicha()
        {
            return "Relação dados fornecedor e entrada";
        }
    }
}
