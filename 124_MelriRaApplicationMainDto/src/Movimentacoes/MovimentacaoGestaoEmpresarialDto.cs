/*
 * Carries the data of a business movement such as a sale, fiscal coupon or invoice: header fields,
 * party data, monetary totals and the related histories, payments, items, objects and
 * authorizations. Most members are plain stored values. A few text properties are computed on each
 * read from Tipo, NumeroEcf, the dates, Historicos or PagamentosRecebimentos, so they only make
 * sense once those are filled. String and collection members keep a nullable backing field with an
 * empty default, and the getters return whatever was last assigned, including null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Auxiliares.Autorizacoes;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using NullGuard;

namespace MelriRa.Application.Main.Dto.Movimentacoes
{
    public class MovimentacaoGestaoEmpresarialDto
    {
        #region Movimentacao

        /// <summary>
        /// A fresh instance counts as a sale until Tipo is assigned, and TipoText and
        /// IsEmitidaEmContingenciaToText follow that default.
        /// </summary>
        public virtual TipoMovimentacao Tipo { get; set; } = TipoMovimentacao.Venda;

        public virtual long Numero { get; set; }

        public virtual int NumeroEcf { get; set; }

        /// <summary>
        /// Types other than CupomFiscal get the short enum description. CupomFiscal gets the full
        /// description plus the ECF number padded to three digits, so NumeroEcf 7 yields
        /// "{description} ECF: 007".
        /// </summary>
        public virtual string TipoText =>
            this.Tipo != TipoMovimentacao.CupomFiscal ?
            HelperEnum.RetornarDescricaoCurta(this.Tipo)
            :
            $"{HelperEnum.RetornarDescricao(this.Tipo)} ECF: {this.NumeroEcf:000}";

        /// <summary>
        /// Starts as a new instance so Situacao is readable without assignment. The getter's
        /// null-forgiving operator only silences the compiler, so an assigned null is returned as
        /// null.
        /// </summary>
        private SituacaoMovimentacaoDto? _situacao = new SituacaoMovimentacaoDto();

        public virtual SituacaoMovimentacaoDto Situacao
        {
            get => this._situacao!;
            set => this._situacao = value;
        }

        /// <summary>
        /// Gives "-" for any type other than NotaFiscalCe. Otherwise gives "Sim" when some history
        /// entry has situation code 14 and an Observacao without the exact, case-sensitive text
        /// "automaticamente", and "Não" when none does. Unlike its neighbours, it is not virtual.
        /// </summary>
        public string IsEmitidaEmContingenciaToText => this.Tipo != TipoMovimentacao.NotaFiscalCe
            ? "-"
            : this.Historicos.Any(x => x.SituacaoMovimentacao.Codigo.Equals(14) && !x.Observacao.Contains("automaticamente"))
                ? "Sim"
                : "Não";

        /// <summary>
        /// Defaults to the local clock at construction time, not at emission.
        /// </summary>
        public virtual DateTime DataHoraEmissao { get; set; } = DateTime.Now;

        public virtual string HoraEmissao => HelperTime.FormatarHora(this.DataHoraEmissao, FormatoHora.Hora);

        /// <summary>
        /// "MMMM" without an explicit culture gives the full month name in the current thread
        /// culture, which is then passed to the capitalizing helper.
        /// </summary>
        public virtual string MesEmissao => HelperString.PrimeiraLetraMaiuscula(this.DataHoraEmissao.ToString("MMMM"));

        /// <summary>
        /// Each string below follows the same pattern: it starts empty, and an assigned null is
        /// stored and returned as is.
        /// </summary>
        private string? _pessoaNome = string.Empty;

        public virtual string PessoaNome
        {
            get => this._pessoaNome!;
            set => this._pessoaNome = value;
        }

        private string? _pessoaNomeFantasia = string.Empty;

        public virtual string PessoaNomeFantasia
        {
            get => this._pessoaNomeFantasia!;
            set => this._pessoaNomeFantasia = value;
        }

        private string? _pessoaCpfCnpjFormatado = string.Empty;

        public virtual string PessoaCpfCnpjFormatado
        {
            get => this._pessoaCpfCnpjFormatado!;
            set => this._pessoaCpfCnpjFormatado = value;
        }

        private string? _pessoaTipoCadastroToText = string.Empty;

        public virtual string PessoaTipoCadastroToText
        {
            get => this._pessoaTipoCadastroToText!;
            set => this._pessoaTipoCadastroToText = value;
        }

        private string? _pessoaMunicipio = string.Empty;

        public virtual string PessoaMunicipio
        {
            get => this._pessoaMunicipio!;
            set => this._pessoaMunicipio = value;
        }

        private string? _pessoaBairro = string.Empty;

        public virtual string PessoaBairro
        {
            get => this._pessoaBairro!;
            set => this._pessoaBairro = value;
        }

        private string? _pessoaUf = string.Empty;

        public virtual string PessoaUf
        {
            get => this._pessoaUf!;
            set => this._pessoaUf = value;
        }

        private string? _modelo = string.Empty;

        public virtual string Modelo
        {
            get => this._modelo!;
            set => this._modelo = value;
        }

        private string? _serie = string.Empty;

        public virtual string Serie
        {
            get => this._serie!;
            set => this._serie = value;
        }

        private string? _chaveAcesso = string.Empty;

        public virtual string ChaveAcesso
        {
            get => this._chaveAcesso!;
            set => this._chaveAcesso = value;
        }

        /// <summary>
        /// MinValue marks "not set". MesEntradaSaida still produces a month name for it (January,
        /// year 1), so callers can't tell an unset date from the text alone.
        /// </summary>
        public virtual DateTime DataHoraEntradaSaida { get; set; } = DateTime.MinValue;

        public virtual string MesEntradaSaida => HelperString.PrimeiraLetraMaiuscula(this.DataHoraEntradaSaida.ToString("MMMM"));

        private string? _naturezaOperacaoDescricao = string.Empty;

        public virtual string NaturezaOperacaoDescricao
        {
            get => this._naturezaOperacaoDescricao!;
            set => this._naturezaOperacaoDescricao = value;
        }

        private string? _vendedorResponsavel = string.Empty;

        public virtual string VendedorResponsavel
        {
            get => this._vendedorResponsavel!;
            set => this._vendedorResponsavel = value;
        }

        private string? _tecnicoResponsavel = string.Empty;

        public virtual string TecnicoResponsavel
        {
            get => this._tecnicoResponsavel!;
            set => this._tecnicoResponsavel = value;
        }

        /// <summary>
        /// The totals are stored as assigned. Nothing here recomputes them from Itens or from each
        /// other, so Total is not checked against the parts.
        /// </summary>
        public virtual decimal TotalDescontoAplicado { get; set; }

        public virtual decimal TotalOutrasDespesas { get; set; }

        public virtual decimal TotalFrete { get; set; }

        public virtual decimal TotalSeguro { get; set; }

        public virtual decimal TotalProdutos { get; set; }

        public virtual decimal TotalServicos { get; set; }

        public virtual decimal TotalIpi { get; set; }

        public virtual decimal TotalBaseCalculoIcms { get; set; }

        public virtual decimal TotalBaseCalculoIbsCbs { get; set; }

        public virtual decimal TotalIcms { get; set; }

        public virtual decimal TotalIbs { get; set; }

        public virtual decimal TotalCbs { get; set; }
        
        public virtual decimal TotalBaseCalculoSubstituicaoTributaria { get; set; }
        
        public virtual decimal TotalSubstituicaoTributaria { get; set; }

        public virtual decimal TotalPisProdutos { get; set; }

        public virtual decimal TotalPisServicos { get; set; }

        public virtual decimal TotalCofinsProdutos { get; set; }

        public virtual decimal TotalCofinsServicos { get; set; }

        public virtual decimal TotalBaseCalculoIss { get; set; }

        public virtual decimal TotalIss { get; set; }

        public virtual decimal TotalImpostoImportacao { get; set; }

        public virtual decimal TotalAproximadoDosImpostos { get; set; }

        public virtual decimal Total { get; set; }

        public virtual decimal Troco { get; set; }

        public virtual bool IsVendaMobile { get; set; }

        private string? _observacao = string.Empty;

        public virtual string Observacao
        {
            get => this._observacao!;
            set => this._observacao = value;
        }

        private string? _dadosAdicionais = string.Empty;

        public virtual string DadosAdicionais
        {
            get => this._dadosAdicionais!;
            set => this._dadosAdicionais = value;
        }

        #endregion

        #region Demais objetos

        /// <summary>
        /// Defaults to an empty list, so the Any call in IsEmitidaEmContingenciaToText and
        /// Historico work on a new instance.
        /// </summary>
        private IEnumerable<HistoricoDto>? _historicos = new List<HistoricoDto>();

        public virtual IEnumerable<HistoricoDto> Historicos
        {
            get => this._historicos!;
            set => this._historicos = value;
        }

        /// <summary>
        /// Takes the last entry in enumeration order. When Historicos is empty, LastOrDefault
        /// returns null despite the non-nullable declared type.
        /// </summary>
        public virtual HistoricoDto Historico => this.Historicos.LastOrDefault()!;

        /// <summary>
        /// Distinct keeps first-occurrence order, so descriptions "A", "B", "A" give "A/B". An
        /// empty payment list gives an empty string. The sequence is enumerated again on every
        /// read.
        /// </summary>
        public virtual string FormaPagamentoToText
        {
            get
            {
                IEnumerable<string> descricoes = this.PagamentosRecebimentos
                    .Select(x => x.EspeciePagamentoDescricao).Distinct();

                return string.Join("/", descricoes);
            }
        }

        /// <summary>
        /// Stored text, not derived from PagamentosRecebimentos, so it can differ from
        /// FormaPagamentoToText.
        /// </summary>
        private string? _resumoFormaPagamentoToText = string.Empty;
        public virtual string ResumoFormaPagamentoToText
        {
            get => this._resumoFormaPagamentoToText!;
            set => this._resumoFormaPagamentoToText = value;
        }

        private string? _veiculoToText = string.Empty;
        public virtual string VeiculoToText
        {
            get => this._veiculoToText!;
            set => this._veiculoToText = value;
        }

        /// <summary>
        /// Uses only the first payment in sequence order. A null collection, an empty one or a null
        /// PlanoContaToText all give an empty string.
        /// </summary>
        public virtual string DescricaoPlanoContaPrimeiraParcela
            => this.PagamentosRecebimentos?.FirstOrDefault()?.PlanoContaToText ?? string.Empty;

        /// <summary>
        /// Same fallback chain as DescricaoPlanoContaPrimeiraParcela, applied to the cost-centre
        /// text of the first payment.
        /// </summary>
        public virtual string DescricaoCentroCustoPrimeiraParcela
            => this.PagamentosRecebimentos?.FirstOrDefault()?.CentroCustoToText ?? string.Empty;

        private string? _tipoStatusDocumentoAuxiliarOrdemServicoDescricao = string.Empty;

        public virtual string TipoStatusDocumentoAuxiliarOrdemServicoDescricao
        {
            get => _tipoStatusDocumentoAuxiliarOrdemServicoDescricao!;
            set => _tipoStatusDocumentoAuxiliarOrdemServicoDescricao = value;
        }

        public virtual bool MovimentacaoItemFinanceiro { get; set; }

        public virtual bool OrigemMobile { get; set; } = false;

        public virtual bool OrigemPedirMenu { get; set; } = false;

        /// <summary>
        /// Defaults to an empty list so FormaPagamentoToText and the first-parcel properties have
        /// something to enumerate.
        /// </summary>
        private IEnumerable<PagamentoRecebimentoGestaoEmpresarialDto>? _pagamentosRecebimentos =
            new List<PagamentoRecebimentoGestaoEmpresarialDto>();

        public virtual IEnumerable<PagamentoRecebimentoGestaoEmpresarialDto> PagamentosRecebimentos
        {
            get => this._pagamentosRecebimentos!;
            set => this._pagamentosRecebimentos = value;
        }

        private IEnumerable<ItemGestaoEmpresarialDto>? _itens = new List<ItemGestaoEmpresarialDto>();
        public virtual IEnumerable<ItemGestaoEmpresarialDto> Itens
        {
            get => this._itens!;
            set => this._itens = value;
        }

        private IEnumerable<MovimentacaoObjetoGestaoEmpresarialDto>? _objetos = new List<MovimentacaoObjetoGestaoEmpresarialDto>();

        public virtual IEnumerable<MovimentacaoObjetoGestaoEmpresarialDto> Objetos
        {
            get => this._objetos!;
            set => this._objetos = value;
        }

        /// <summary>
        /// IEnumerable&lt;T&gt; covariance lets an empty sequence of AutorizacaoDtoNull stand as
        /// the default. Unlike the other collections here, this default is not a List.
        /// </summary>
        private IEnumerable<AutorizacaoDto>? _autorizacoes = Enumerable.Empty<AutorizacaoDtoNull>();
        public virtual IEnumerable<AutorizacaoDto> Autorizacoes
        {
            get => this._autorizacoes!;
            set => this._autorizacoes = value;
        }

        #endregion
    }
}
