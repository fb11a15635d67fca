/*
 * Picks the concrete IBS/CBS tax-situation view model for one item from the type of the movement
 * the item belongs to. Callers chain SetarItemDto and SetarMovimentacaoDto, then call Criar, which
 * reads both stored DTOs. Criar reads _movimentacaoDto.Tipo first, so calling it before
 * SetarMovimentacaoDto fails with a NullReferenceException. Outgoing movement types get an
 * IBSCBSSaidaViewModel and incoming ones an IBSCBSEntradaViewModel; both receive the item plus the
 * movement's FinalidadeEmissaoNfe.
 */
using Otus.Infraestrutura.ViewModels;
using System;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using System.Linq.Expressions;
using MelriRa.Application.Main.Dto.Cadastros.Cfop;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.Cfops;
using MelriRa.Infrastructure.Crosscutting.Exception;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Enum;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Application.Main.Dto.Cadastros.ReformasTributarias;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesReformaTributaria;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIBSCBS;
using System.ComponentModel.DataAnnotations;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIBSCBS.ClassificacoesTributariasIbsCbs;
using MelriRa.Infrastructure.Crosscutting.Projection;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Tributacoes.TributacoesReformaTributaria
{
    public class SituacaoTributariaReformaFactory
    {
        /// <summary>
        /// Item passed unchanged to the view model that Criar builds; it is not checked for null
        /// here.
        /// </summary>
        private ItemDto _itemDto;
        private MovimentacaoDto _movimentacaoDto;

        /// <summary>
        /// Returns the same instance so this setter can be chained with SetarMovimentacaoDto and
        /// Criar.
        /// </summary>
        public SituacaoTributariaReformaFactory SetarItemDto(ItemDto itemDto)
        {
            _itemDto = itemDto;
            return this;
        }

        public SituacaoTributariaReformaFactory SetarMovimentacaoDto(MovimentacaoDto movimentacaoDto)
        {
            _movimentacaoDto = movimentacaoDto;
            return this;
        }

        /// <summary>
        /// Each call builds a new view model. Any TipoMovimentacao value not listed in either group
        /// below ends in NotImplementedException.
        /// </summary>
        public SituacaoTributariaReformaViewModel Criar()
        {
            switch (_movimentacaoDto.Tipo)
            {
                case TipoMovimentacao.Venda:
                case TipoMovimentacao.VendaAmbulante:
                case TipoMovimentacao.RemessaConserto:
                case TipoMovimentacao.DevolucaoCompra:
                case TipoMovimentacao.RemessaDemonstracao:
                case TipoMovimentacao.TransferenciaEstabelecimento:
                    return new IBSCBSSaidaViewModel(_itemDto, _movimentacaoDto.FinalidadeEmissaoNfe);

                case TipoMovimentacao.Compra:
                case TipoMovimentacao.RetornoConserto:
                case TipoMovimentacao.RetornoDemonstracao:
                    return new IBSCBSEntradaViewModel(_itemDto, _movimentacaoDto.FinalidadeEmissaoNfe);
                default:
                    throw new System.NotImplementedException();
            }
        }
    }
}
