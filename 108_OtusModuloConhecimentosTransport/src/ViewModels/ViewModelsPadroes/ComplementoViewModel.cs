/*
 * Edits the complement key of a CT-e, the access key of the CT-e being complemented.
 * ProjectedAsViewModel loads ChaveAcessoComplemento into ChaveAcesso, and AtualizarDto writes it
 * back. CTeCommandParameter lets the user pick the key from the CT-e list view, accepting only a
 * CT-e in the Concluido situation.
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
    public class ComplementoViewModel : ViewModelDtoBase<ConhecimentoTransporteEletronicoDto>
    {
        public ComplementoViewModel(ConhecimentoTransporteEletronicoDto dto) : base(dto)
        {
        }

        public ISelecaoCommandParameter CTeCommandParameter
        {
            get
            {
                // A fresh parameter is built on each read. Its callback copies the chosen CT-e's
                // access key into ChaveAcesso, and its validator shows a centred message when the
                // chosen CT-e's situation code does not resolve to Concluido.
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

        public override void ProjectedAsViewModel()
        {
            ChaveAcesso = Dto.ChaveAcessoComplemento;
        }

        /// <summary>
        /// A null or non-CT-e argument makes the cast yield null and the method return without
        /// calling base. Otherwise only ChaveAcessoComplemento is changed before the base update
        /// runs.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            var complementoDto = dto as ConhecimentoTransporteEletronicoDto;
            if (complementoDto.IsNull())
            { return; }

            complementoDto.ChaveAcessoComplemento = this.ChaveAcesso;

            base.AtualizarDto(ref complementoDto);
        }
    }
}
