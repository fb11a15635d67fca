/*
 * Edits the two access keys that link a CT-e to the one it replaces. ProjectedAsViewModel loads
 * them from the wrapped DTO and AtualizarDto writes them back. The required key can also be filled
 * by a selection command that opens a CT-e list view and accepts only a CT-e whose status resolves
 * to Concluido.
 */
using MelriRa.Application.Main.Dto.ConhecimentosTransporteEletronico;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using System.Windows;

namespace Otus.Modulo.ConhecimentosTransporteEletronico.ViewModels.ViewModelsPadroes
{
    public class SubstituidoViewModel : ViewModelDtoBase<ConhecimentoTransporteEletronicoDto>
    {
        #region Constructors

        public SubstituidoViewModel(ConhecimentoTransporteEletronicoDto dto) : base(dto)
        {
        }

        #endregion

        #region Commands Parameters

        public ISelecaoCommandParameter CTeOriginalCommandParameter
        {
            get
            {
                // Each get builds a new parameter. Picking a CT-e copies its ChaveAcesso into
                // ChaveAcessoSubstituido. The validator maps Situacao.Codigo through
                // ObterPorCodigo and checks the result is Concluido, paired with the centred
                // message.
                return new SelecaoValidacaoCommandParameter<ConhecimentoTransporteEletronicoDto>(
                    "ConhecimentoTransporteEletronicoListaView",
                    cte => ChaveAcessoSubstituido = cte.ChaveAcesso,
                    new ValidateParameter<ConhecimentoTransporteEletronicoDto>(x => x.Situacao.Codigo.ObterPorCodigo().Is<Concluido>(),
                        "Selecione um CT-e concluído!", HorizontalAlignment.Center));
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// With AllowEmptyStrings false, null, empty and whitespace-only keys fail validation.
        /// </summary>
        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Chave de acesso do CT-e original' é obrigatório!")]
        public String ChaveAcessoSubstituido
        {
            get { return GetProperty(() => ChaveAcessoSubstituido); }
            set { SetProperty(() => ChaveAcessoSubstituido, value); }
        }

        /// <summary>
        /// Carries no validation attribute, so null or empty is accepted.
        /// </summary>
        public String ChaveAcessoSubstituidoAnulacao
        {
            get { return GetProperty(() => ChaveAcessoSubstituidoAnulacao); }
            set { SetProperty(() => ChaveAcessoSubstituidoAnulacao, value); }
        }

        #endregion

        #region Overrides

        public override void ProjectedAsViewModel()
        {
            ChaveAcessoSubstituido = Dto.ChaveAcessoSubstituido;
            ChaveAcessoSubstituidoAnulacao = Dto.ChaveAcessoSubstituidoAnulacao;
        }

        /// <summary>
        /// If dto is null or not a ConhecimentoTransporteEletronicoDto, this returns early,
        /// skipping the base update too.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            var conhecimentoTransporteEletronicoDto = dto as ConhecimentoTransporteEletronicoDto;
            if (conhecimentoTransporteEletronicoDto.IsNull())
                return;
            conhecimentoTransporteEletronicoDto.ChaveAcessoSubstituido = ChaveAcessoSubstituido;
            conhecimentoTransporteEletronicoDto.ChaveAcessoSubstituidoAnulacao = ChaveAcessoSubstituidoAnulacao;

            // Runs after both keys are written to the cast reference.
            base.AtualizarDto(ref conhecimentoTransporteEletronicoDto);
        }

        #endregion
    }
}
