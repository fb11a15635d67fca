/*
 * Supplies a contract DTO that stands for "no contract": every overridden property returns a fixed
 * empty value instead of null, so callers can read nested members without null checks. Related
 * DTOs are replaced by their own null counterparts, collections by empty sequences, and scalars by
 * zero, false, empty string or DateTime.MinValue.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Financeiros.CentrosCusto;
using MelriRa.Application.Main.Dto.Financeiros.Contas;
using MelriRa.Application.Main.Dto.Financeiros.PlanosConta;
using MelriRa.Infrastructure.Crosscutting.Dto.Financeiros.EspeciesPagamento;

namespace MelriRa.Application.Main.Dto.Financeiros.GestaoContratos
{
    public class GestaoContratoDtoNull : GestaoContratoDto
    {
        public override string NomeUsuario => string.Empty;
        public override bool Ativo => false;
        /// <summary>
        /// Each read builds a new null object, so two reads of the same property are never the same
        /// reference.
        /// </summary>
        public override PessoaDto Pessoa => new PessoaDtoNull();
        public override PessoaDto Tecnico => new PessoaDtoNull();
        public override ContaDto Conta => new ContaDtoNull();
        public override EspeciePagamentoDto EspeciePagamento => new EspeciePagamentoDtoNull();
        public override CentroCustoDto CentroCusto => new CentroCustoDtoNull();
        public override PlanoContaDto PlanoConta => new PlanoContaDtoNull();
        public IEnumerable<string> NomeAnexo => Enumerable.Empty<string>();
        public override long NumeroContrato => 0;
        /// <summary>
        /// DateTime.MinValue is the "no date" value here, so any date range or elapsed-time math on
        /// these dates spans from year 1.
        /// </summary>
        public override DateTime DataInicial => DateTime.MinValue;
        public override DateTime DataFinal => DateTime.MinValue;
        public override TipoContratoDto TipoContrato => new TipoContratoDtoNull();
        public override string Observacao => string.Empty;
        public override ProdutoServicoEmpresaDto Servico => new ProdutoServicoEmpresaDtoNull();
        /// <summary>
        /// An empty sequence of the null subtype can be returned as
        /// IEnumerable&lt;ServicoContratoDto&gt; because IEnumerable&lt;out T&gt; is covariant.
        /// </summary>
        public override IEnumerable<ServicoContratoDto> Servicos => Enumerable.Empty<ServicoContratoDtoNull>();
        public override decimal Valor => decimal.Zero;
        public override bool ContratoMensal => false;
        public override bool FaturaFiscal => false;
        public override bool Cancelado => false;
        public override StatusContratoDto StatusContrato => new StatusContratoDtoNull();
        public override IEnumerable<string> Historicos => Enumerable.Empty<string>();
        public override IEnumerable<string> HistoricosFaturamento => Enumerable.Empty<string>();
        public override DateTime DataUltimoFaturamento => DateTime.MinValue;
        /// <summary>
        /// Zero is outside the 1–31 range of a calendar day, so it cannot be mistaken for a real
        /// due day.
        /// </summary>
        public override int DiaVencimentoFinanceiro => 0;
        public override string DadosContrato => string.Empty;
        public override bool ImprimirPagamentoContrato => false;
        public override string ObjetoReferencia => string.Empty;
    }
}
