/*
 * Edits the annulment data of a CT-e DTO: the access key and date of the annulment.
 * ProjectedAsViewModel copies ChaveAcessoAnulacao and DataAnulacao from Dto into bindable
 * properties, and AtualizarDto writes them back into the DTO it is given. CTeCommandParameter lets
 * the user fill ChaveAcesso by choosing a CT-e from the list view, but only a CT-e whose situation
 * code resolves to Concluido is accepted.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using System.Windows;
using MelriRa.Application.Main.Dto.ConhecimentosTransporteEletronico;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.ConhecimentosTransporteEletronico.ViewModels.ViewModelsPadroes
{
    public class AnulacaoViewModel : ViewModelDtoBase<ConhecimentoTransporteEletronicoDto>
    {
        public AnulacaoViewModel(ConhecimentoTransporteEletronicoDto dto)
            : base(dto)
        {
        }

        public ISelecaoCommandParameter CTeCommandParameter
        {
            get
            {
                // A new parameter object is built on every get. The callback copies the chosen
                // CT-e's ChaveAcesso into this view model, and the validator rejects a CT-e whose
                // Situacao code does not map to Concluido. When it rejects one, it shows the
                // message centred.
                return new SelecaoValidacaoCommandParameter<ConhecimentoTransporteEletronicoDto>(
                    "ConhecimentoTransporteEletronicoListaView",
                    cte =>
                    {
                        this.ChaveAcesso = cte.ChaveAcesso;
                    },
                    new ValidateParameter<ConhecimentoTransporteEletronicoDto>(x => x.Situacao.Codigo.ObterPorCodigo().Is<Concluido>(), "Selecione um CT-e concluído!", HorizontalAlignment.Center)
                );
            }
        }

        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Chave de acesso' é obrigatório!")]
        public String ChaveAcesso
        {
            get { return GetProperty(() => ChaveAcesso); }
            set { SetProperty(() => ChaveAcesso, value); }
        }

        public DateTime Data
        {
            get { return GetProperty(() => Data); }
            set { SetProperty(() => Data, value); }
        }

        public override void ProjectedAsViewModel()
        {
            ChaveAcesso = Dto.ChaveAcessoAnulacao;
            Data = Dto.DataAnulacao;
        }

        /// <summary>
        /// If dto is null or is not a ConhecimentoTransporteEletronicoDto, the "as" cast yields
        /// null and the method returns early. In that case base.AtualizarDto is never reached.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            var complementoDto = dto as ConhecimentoTransporteEletronicoDto;
            if (complementoDto.IsNull())
            { return; }

            complementoDto.ChaveAcessoAnulacao = this.ChaveAcesso;
            complementoDto.DataAnulacao = this.Data;

            base.AtualizarDto(ref complementoDto);
        }
    }
}
