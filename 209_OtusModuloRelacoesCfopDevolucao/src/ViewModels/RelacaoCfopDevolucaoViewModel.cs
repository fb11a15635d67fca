/*
 * View model for one CFOP/return relation, holding an origin and a destination OperacaoFiscalDto
 * plus the Ativo flag. ProjectedAsViewModel copies these three values from Dto into properties,
 * and AtualizarDto writes them back before calling the base. Each operation can be picked through
 * a selection command parameter whose callback assigns the chosen item. The Required validation
 * sits on the display strings derived from the operations.
 */
using System.ComponentModel.DataAnnotations;
using MelriRa.Application.Main.Dto.Cadastros.RelacoesCfopDevolucao;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Infrastructure.Crosscutting.Constant.Parameters;
using MelriRa.Infrastructure.Crosscutting.Dto.Parameters;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.RelacoesCfopDevolucao.ViewModels
{
    public class RelacaoCfopDevolucaoViewModel : ViewModelAtivoBase<RelacaoCfopDevolucaoDto>, IViewModelPrincipal
    {
        #region [ CONSTRUTORES ]

        public RelacaoCfopDevolucaoViewModel()
        {
        }

        /// <summary>
        /// Both constructors defer to the base. Only this one supplies a DTO, which
        /// ProjectedAsViewModel and CriarFormulario later read through Dto.
        /// </summary>
        public RelacaoCfopDevolucaoViewModel(RelacaoCfopDevolucaoDto dto)
            : base(dto)
        {
        }

        #endregion

        #region [ PROPRIEDADES ]

        /// <summary>
        /// A new parameter is built on every get. Its callback assigns through the setter below, so
        /// a pick also refreshes the display text and its validation.
        /// </summary>
        public SelecaoCommandParameter<OperacaoFiscalDto> CfopOrigemCommandParameter => new SelecaoCommandParameter<OperacaoFiscalDto>("OperacaoFiscalListaView",
            cfop => { OperacaoFiscalOrigem = cfop; });

        public OperacaoFiscalDto OperacaoFiscalOrigem
        {
            get { return GetProperty(() => OperacaoFiscalOrigem); }
            set
            {
                SetProperty(() => OperacaoFiscalOrigem, value);
                // The display property has no backing store, so its change must be raised here by
                // hand; without it, bindings would keep showing the old text.
                RaisePropertyChanged(() => CodigoDescricaoOperacaoFiscalOrigem);
            }
        }

        /// <summary>
        /// The getter returns null both for a null reference and for an OperacaoFiscalDtoNull
        /// instance. Required rejects null, and with AllowEmptyStrings false also empty text, so
        /// either unset case shows this message.
        /// </summary>
        [Required(AllowEmptyStrings = false,
            ErrorMessage = "O campo 'Operação fiscal de origem' é obrigatório.")]
        public string CodigoDescricaoOperacaoFiscalOrigem
        {
            get
            {
                if (!HelperObject.IsNull(OperacaoFiscalOrigem) &&
                    !HelperObject.Is<OperacaoFiscalDtoNull>(OperacaoFiscalOrigem))
                    return $"{OperacaoFiscalOrigem.ToText}";

                return null;
            }
        }


        /// <summary>
        /// Mirrors the origin members for the destination operation: a fresh parameter on each get,
        /// with the callback going through the setter.
        /// </summary>
        public SelecaoCommandParameter<OperacaoFiscalDto> CfopDestinoCommandParameter => new SelecaoCommandParameter<OperacaoFiscalDto>("OperacaoFiscalListaView",
            cfop => { OperacaoFiscalDestino = cfop; });

        public OperacaoFiscalDto OperacaoFiscalDestino
        {
            get { return GetProperty(() => OperacaoFiscalDestino); }
            set
            {
                // Raised by hand for the same reason as the origin:
                // CodigoDescricaoOperacaoFiscalDestino is computed and has no change notification
                // of its own.
                SetProperty(() => OperacaoFiscalDestino, value);
                RaisePropertyChanged(() => CodigoDescricaoOperacaoFiscalDestino);
            }
        }

        [Required(AllowEmptyStrings = false,
            ErrorMessage = "O campo 'Operação fiscal de destino' é obrigatório.")]
        public string CodigoDescricaoOperacaoFiscalDestino
        {
            get
            {
                if (!HelperObject.IsNull(OperacaoFiscalDestino) &&
                    !HelperObject.Is<OperacaoFiscalDtoNull>(OperacaoFiscalDestino))
                    return $"{OperacaoFiscalDestino.ToText}";

                return null;
            }
        }

        #endregion

        #region [ MÉTODOS OVERRIDE ]

        /// <summary>
        /// Loads state from Dto. Because assignment goes through the setters, both display strings
        /// also raise change notifications.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            Ativo = Dto.Ativo;
            OperacaoFiscalOrigem = Dto.OperacaoFiscalOrigem;
            OperacaoFiscalDestino = Dto.OperacaoFiscalDestino;
        }

        /// <summary>
        /// Accepts any T. When dto is not a RelacaoCfopDevolucaoDto, nothing is written and the
        /// base is not called. Otherwise the three fields are copied first, then base.AtualizarDto
        /// runs on the same object.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            var dtoConvertido = dto as RelacaoCfopDevolucaoDto;
            if (dtoConvertido == null) return;
            dtoConvertido.Ativo = Ativo;
            dtoConvertido.OperacaoFiscalOrigem = OperacaoFiscalOrigem;
            dtoConvertido.OperacaoFiscalDestino = OperacaoFiscalDestino;
            base.AtualizarDto(ref dtoConvertido);
        }

        #endregion

        #region [ CRIAR FORMULÁRIO ]

        /// <summary>
        /// Creates the edit form over the current Dto. The form's tab gets a new view model built
        /// from that Dto, not this instance.
        /// </summary>
        public IFormulario CriarFormulario()
        {
            return new RelacaoCfopDevolucaoFormulario(Dto);
        }

        #endregion

        #region [ CONTROLES ]

        /// <summary>
        /// Fixed titles: the plural form for the list and the singular form for a single record.
        /// </summary>
        public string ToTituloLista()
        {
            return "Relações CFOP e Devolução";
        }

        public string ToTituloFicha()
        {
            return "Relação CFOP e Devolução";
        }

        #endregion
    }
}
