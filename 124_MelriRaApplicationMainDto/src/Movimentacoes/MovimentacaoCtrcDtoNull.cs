/*
 * MovimentacaoCtrcDtoNull stands in for an absent MovimentacaoCtrcDto by overriding each property
 * shown with a getter that returns a fixed value instead of stored data. Strings return
 * string.Empty, numbers and totals return zero, and dates return DateTime.MinValue. Most nested
 * DTOs return fresh instances of their own null variants, and collections return empty sequences.
 * The two enum properties return concrete members rather than an empty marker.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesFederal.PsISCOFINS;
using MelriRa.Application.Main.Dto.Financeiros.CentrosCusto;
using MelriRa.Application.Main.Dto.Financeiros.Contas;
using MelriRa.Application.Main.Dto.Financeiros.Formas;
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using MelriRa.Application.Main.Dto.Financeiros.PlanosConta;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.Municipios;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Application.Main.Dto.Movimentacoes
{
    public class MovimentacaoCtrcDtoNull : MovimentacaoCtrcDto
    {
        /// <summary>
        /// Ativo and Cancelado both return false, so the placeholder reads as neither active nor
        /// cancelled.
        /// </summary>
        public override bool Ativo
        {
            get { return false; }
        }

        public override TimeSpan Versao
        {
            get { return System.TimeSpan.Zero; }
        }

        /// <summary>
        /// Id is string.Empty rather than null, so callers can compare or concatenate it without a
        /// null check.
        /// </summary>
        public override string Id
        {
            get { return string.Empty; }
        }

        public override DateTime DataInclusao
        {
            get { return DateTime.MinValue; }
        }

        public override int Numero
        {
            get { return 0; }
        }

        public override string Serie
        {
            get { return string.Empty; }
        }

        public override string SubSerie
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// Each nested DTO getter builds a new instance on every read, so two reads never give the
        /// same reference, and changes made to a returned object are gone on the next read.
        /// </summary>
        public override ModeloDocumentoFiscalDto Modelo
        {
            get { return new ModeloDocumentoFiscalDtoNull(); }
        }

        public override DateTime DataEmissao
        {
            get { return DateTime.MinValue; }
        }

        public override DateTime DataUtilizacao
        {
            get { return DateTime.MinValue; }
        }

        public override OperacaoFiscalDto OperacaoFiscal
        {
            get { return new OperacaoFiscalDtoNull(); }
        }

        /// <summary>
        /// TipoCte.Normal is an ordinary member, so TipoCte alone cannot distinguish this
        /// placeholder from a real document.
        /// </summary>
        public override TipoCte TipoCte
        {
            get { return TipoCte.Normal; }
        }

        /// <summary>
        /// ModalidadeFrete returns a plain CodigoDescricaoDto rather than a null variant, so its
        /// contents are whatever that type's parameterless constructor sets.
        /// </summary>
        public override CodigoDescricaoDto ModalidadeFrete
        {
            get { return new CodigoDescricaoDto(); }
        }

        /// <summary>
        /// SituacaoCtrc.Transmitido is a concrete state, so code that filters by situation will
        /// group this placeholder with transmitted documents.
        /// </summary>
        public override SituacaoCtrc SituacaoCtrc
        {
            get { return SituacaoCtrc.Transmitido; }
        }

        /// <summary>
        /// SituacaoToText is empty even though SituacaoCtrc reports a state, so the two do not
        /// agree here.
        /// </summary>
        public override string SituacaoToText
        {
            get { return string.Empty; }
        }

        public override PessoaDto Emissor
        {
            get { return new PessoaDtoNull(); }
        }

        public override string ChaveCte
        {
            get { return string.Empty; }
        }

        public override string ChaveCteReferenciada
        {
            get { return string.Empty; }
        }

        public override PercentualDto Percentual
        {
            get { return new PercentualDtoNull(); }
        }

        public override PISCOFINSDto Pis
        {
            get { return new PISCOFINSDtoNull(); }
        }

        public override PISCOFINSDto Cofins
        {
            get { return new PISCOFINSDtoNull(); }
        }

        /// <summary>
        /// Every total is decimal.Zero, so adding this object's totals to a running sum leaves the
        /// sum unchanged.
        /// </summary>
        public override decimal TotalIsento
        {
            get { return decimal.Zero; }
        }

        public override decimal TotalOutras
        {
            get { return decimal.Zero; }
        }

        public override decimal TotalServico
        {
            get { return decimal.Zero; }
        }

        public override decimal TotalDesconto
        {
            get { return decimal.Zero; }
        }

        public override decimal TotalItens
        {
            get { return decimal.Zero; }
        }

        public override decimal Total
        {
            get { return decimal.Zero; }
        }

        public override IEnumerable<MovimentacaoBaseDto> Movimentacoes
        {
            get { return Enumerable.Empty<MovimentacaoBaseDto>(); }
        }

        public override MunicipioDto MunicipioInicio
        {
            get { return new MunicipioDtoNull(); }
        }

        public override MunicipioDto MunicipioFim
        {
            get { return new MunicipioDtoNull(); }
        }

        public override string CodigoContabil
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// Parcelas builds a new List on each read, while the other sequences come from
        /// Enumerable.Empty.
        /// </summary>
        public override IEnumerable<PagamentoRecebimentoDto> Parcelas
        {
            get { return new List<PagamentoRecebimentoDto>(); }
        }

        public override IEnumerable<ContaDto> Contas
        {
            // Enumerable.Empty<ContaDtoNull>() is assignable to IEnumerable<ContaDto> through
            // interface covariance, and FormasPagamento works the same way.
            get { return Enumerable.Empty<ContaDtoNull>(); }
        }

        public override ContaDto Conta
        {
            get { return new ContaDtoNull(); }
        }

        public override CentroCustoDto CentroCusto
        {
            get { return new CentroCustoDtoNull(); }
        }

        public override PlanoContaDto PlanoConta
        {
            get { return new PlanoContaDtoNull(); }
        }

        public override FormaPagamentoDto FormaPagamento
        {
            get { return new FormaPagamentoDtoNull(); }
        }

        public override IEnumerable<FormaPagamentoDto> FormasPagamento
        {
            get { return Enumerable.Empty<FormaPagamentoDtoNull>(); }
        }

        public override bool Cancelado
        {
            get { return false; }
        }

        public override IEnumerable<string> Historicos
        {
            get { return Enumerable.Empty<string>(); }
        }
    }
}
