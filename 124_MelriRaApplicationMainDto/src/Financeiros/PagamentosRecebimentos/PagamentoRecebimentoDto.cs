/*
 * Holds the data of a payment or receivable entry for transfer between layers: document and
 * description, due and settlement dates, amounts, linked cost center, chart account, accounts,
 * person, company, situation, history lines and attachments. The reference properties are backed
 * by fields that start as instances of the matching ...Null classes or as empty sequences. Several
 * read-only properties build display text from those fields. The abstract class is extended by
 * PagamentoDto and RecebimentoDto. ParcelaParcialDto carries the value and due date of a partial
 * installment, and its Null subclass pins both getters.
 */
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Financeiros.CentrosCusto;
using MelriRa.Application.Main.Dto.Financeiros.Cheques;
using MelriRa.Application.Main.Dto.Financeiros.Contas;
using MelriRa.Application.Main.Dto.Financeiros.PlanosConta;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Dto.Financeiros;
using MelriRa.Infrastructure.Crosscutting.Dto.Financeiros.EspeciesPagamento;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos
{
    /// <summary>
    /// Each listed type is registered so a data-contract serializer can resolve it when it appears
    /// where a base type is declared.
    /// </summary>
    [KnownType(typeof(PagamentoDto))]
    [KnownType(typeof(RecebimentoDto))]
    [KnownType(typeof(EspeciePagamentoChequeDto))]
    [KnownType(typeof(EspeciePagamentoCartaoDto))]
    [KnownType(typeof(EspeciePagamentoValePresenteDto))]
    [KnownType(typeof(EspeciePagamentoCarteiraDigitalDto))]
    public abstract class PagamentoRecebimentoDto : EntityDto
    {
        public virtual string Documento { get { return _documento; } set { _documento = value; } }

        public virtual string Descricao { get { return _descricao; } set { _descricao = value; } }

        /// <summary>
        /// DataVencimento, DataEfetivacao, DataQuitacao and DataEstorno default to
        /// DateTime.MinValue rather than a real date.
        /// </summary>
        public virtual DateTime DataVencimento { get; set; } = DateTime.MinValue;
        public virtual decimal Valor { get; set; }

        public virtual DateTime DataEfetivacao { get; set; } = DateTime.MinValue;
        public virtual int Ordem { get; set; }

        public virtual DateTime DataQuitacao { get; set; } = DateTime.MinValue;
        public virtual DateTime DataEstorno { get; set; } = DateTime.MinValue;

        public virtual EspeciePagamentoDto EspecieHistoricoPendente { get { return _especieHistoricoPendente; } set { _especieHistoricoPendente = value; } }

        public virtual EspeciePagamentoDto EspeciePagamento { get { return _especiePagamento; } set { _especiePagamento = value; } }

        public virtual CentroCustoDto CentroCusto { get { return _centroCusto; } set { _centroCusto = value; } }

        public virtual PlanoContaDto PlanoConta { get { return _planoConta; } set { _planoConta = value; } }

        public virtual ContaDto Conta { get { return _conta; } set { _conta = value; } }

        public virtual ContaDto ContaBoleto { get { return _contaBoleto; } set { _contaBoleto = value; } }

        public virtual decimal ValorTotal { get; set; }

        public virtual string NomeUsuario { get { return _nomeUsuario; } set { _nomeUsuario = value; } }

        public virtual PessoaDto Pessoa { get { return _pessoa; } set { _pessoa = value; } }

        public virtual PessoaDto Empresa { get { return _empresa; } set { _empresa = value; } }

        /// <summary>
        /// Unlike the other dates, this one defaults to DateTime.Today, read when the instance is
        /// constructed.
        /// </summary>
        public virtual DateTime DataCancelamento { get; set; } = DateTime.Today;

        public virtual SituacaoDto Situacao { get { return _situacao; } set { _situacao = value; } }

        public virtual decimal ValorQuitacao { get; set; }
        public virtual decimal Desconto { get; set; }
        public virtual decimal Acrescimo { get; set; }
        public virtual long Referencia { get; set; }

        public virtual IEnumerable<string> Historicos { get { return _historicos; } set { _historicos = value; } }

        public virtual IEnumerable<ContaDto> Contas { get { return _contas; } set { _contas = value; } }

        public virtual bool AVista { get; set; }

        public override string ToText
        {
            get
            {
                // If Historicos is null, the ?. yields null, and an empty sequence gives null from
                // LastOrDefault. Interpolation turns either into an empty string. With Descricao
                // "Aluguel" and histories ["Aberto", "Pago"] the result is "Aluguel  Pago", with
                // two spaces between.
                string ret = $"{Descricao}  {Historicos?.LastOrDefault()}";
                return ret;
            }
        }

        public string UltimoHistoricoToText
        {
            get
            {
                // Same null handling as ToText, so this returns an empty string when there is no
                // history rather than null.
                return $"{Historicos?.LastOrDefault()}";
            }
        }

        public IEnumerable<PlanoContaDto> PlanosConta
        {
            get { return _planosConta; }
            set { _planosConta = value; }
        }

        public IEnumerable<CentroCustoDto> CentrosCusto
        {
            get { return _centrosCusto; }
            set { _centrosCusto = value; }
        }

        public DateTime DataUltimoHistorico { get; set; }
        public bool Atrasada { get; set; }

        public int DiasAtraso
        {
            get
            {
                // Atrasada is a plain settable flag and is not derived from DataVencimento here.
                // When it is false the count is 0 regardless of dates. Otherwise the day count
                // comes from HelperDate, comparing the current time with the due date.
                if (!Atrasada) return 0;
                return HelperDate.QuantosDiasEntreDatas(DateTime.Now, DataVencimento);
            }
        }

        public string ToDocumentoOrdem
        {
            // Ordem is zero-padded to at least three digits. Documento "123" with Ordem 7 gives
            // "123/007". An Ordem of 1000 prints in full as "123/1000".
            get { return string.Format("{0}/{1:000}", Documento, Ordem); }
        }

        public string DocumentoOrdemDescricao
        {
            get { return string.Format("{0}/{1:000}-{2}", Documento, Ordem, Descricao); }
        }

        public string ResumoPagamentoRecebimentoToText
        {
            get
            {
                // EspeciePagamento.Descricao is dereferenced directly, so this requires
                // EspeciePagamento to be non-null. The default Null instance satisfies that. Valor
                // uses the n2 format of the current culture, with two decimals and group
                // separators. The "(À Vista)" suffix is added only when AVista is true.
                string avista = AVista ? "(À Vista)" : string.Empty;

                return string.Format("Espécie: {0} Valor: {1:n2} Vcto: {2:dd/MM/yyyy} {3}",
                    EspeciePagamento.Descricao, Valor, DataVencimento, avista);
            }
        }

        public IEnumerable<AnexoPagamentoRecebimentoDto> Anexos
        {
            get { return _anexos; }
            set { _anexos = value; }
        }

        public IEnumerable<AnexoPagamentoRecebimentoDto> AnexosExluidos { get { return _anexosExluidos; } set { _anexosExluidos = value; } }

        public virtual string Observacao { get { return _observacao; } set { _observacao = value; } }

        /// <summary>
        /// Fixed to false at this level. Being virtual, derived types may return true.
        /// </summary>
        public virtual bool TemDadosBoleto { get => false; }

        /// <summary>
        /// These defaults mean the getters return non-null values until a caller explicitly assigns
        /// null.
        /// </summary>
        private string _documento = string.Empty;
        private string _descricao = string.Empty;
        private EspeciePagamentoDto _especieHistoricoPendente = new EspeciePagamentoDtoNull();
        private EspeciePagamentoDto _especiePagamento = new EspeciePagamentoDtoNull();
        private CentroCustoDto _centroCusto = new CentroCustoDtoNull();
        private PlanoContaDto _planoConta = new PlanoContaDtoNull();
        private ContaDto _conta = new ContaDtoNull();
        private ContaDto _contaBoleto = new ContaDtoNull();
        private string _nomeUsuario = string.Empty;

        private PessoaDto _pessoa = new PessoaDtoNull();
        private PessoaDto _empresa = new PessoaDtoNull();
        private SituacaoDto _situacao = new SituacaoDtoNull();

        private IEnumerable<string> _historicos = new List<string>();
        /// <summary>
        /// The list is empty. Because IEnumerable is covariant, a List&lt;ContaDtoNull&gt; can be
        /// stored in the IEnumerable&lt;ContaDto&gt; field.
        /// </summary>
        private IEnumerable<ContaDto> _contas = new List<ContaDtoNull>();

        private IEnumerable<PlanoContaDto> _planosConta = Enumerable.Empty<PlanoContaDto>();
        private IEnumerable<CentroCustoDto> _centrosCusto = Enumerable.Empty<CentroCustoDto>();
        private IEnumerable<AnexoPagamentoRecebimentoDto> _anexos = Enumerable.Empty<AnexoPagamentoRecebimentoDto>();

        private IEnumerable<AnexoPagamentoRecebimentoDto> _anexosExluidos = Enumerable.Empty<AnexoPagamentoRecebimentoDto>();

        private string _observacao = string.Empty;
    }

    /// <summary>
    /// The Null subclass is registered so it can be serialized where ParcelaParcialDto is declared.
    /// </summary>
    [KnownType(typeof(ParcelaParcialDtoNull))]
    public class ParcelaParcialDto
    {
        public virtual decimal Valor { get; set; }
        public virtual DateTime Vencimento { get; set; } = DateTime.MinValue;
    }

    public class ParcelaParcialDtoNull : ParcelaParcialDto
    {
        /// <summary>
        /// Only the getters are overridden, so the inherited setters still run and store values.
        /// These getters ignore the stored values and always return 0 and DateTime.MinValue.
        /// </summary>
        public override decimal Valor => 0;
        public override DateTime Vencimento => DateTime.MinValue;
    }
}
