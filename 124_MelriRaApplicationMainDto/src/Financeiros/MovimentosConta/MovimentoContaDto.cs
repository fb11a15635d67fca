/*
 * Defines a data transfer object whose reference and collection members start as null-object or
 * empty values instead of null, so consumers can read nested members of a new instance without
 * null checks. MovimentoContaDtoNull extends it as a fixed placeholder whose overridden members
 * return empty, zero or null-object values. AnexoMovimentoContaDto holds the attachment data
 * carried in Anexos and AnexosExluidos.
 */
using MelriRa.Application.Main.Dto.Cadastros.PropriedadesRurais;
using MelriRa.Application.Main.Dto.Financeiros.CentrosCusto;
using MelriRa.Application.Main.Dto.Financeiros.Contas;
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using MelriRa.Application.Main.Dto.Financeiros.PlanosConta;
using MelriRa.Infrastructure.Crosscutting.LivroCaixaDigitalProdutorRural.Types;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;

namespace MelriRa.Application.Main.Dto.Financeiros.MovimentosConta
{
    /// <summary>
    /// Registers MovimentoContaDtoNull so a data contract serializer can read or write that
    /// subclass where MovimentoContaDto is the declared type.
    /// </summary>
    [KnownType(typeof(MovimentoContaDtoNull))]
    public class MovimentoContaDto : EntityDto
    {
        /// <summary>
        /// Each reference member starts as its matching null-object subclass, so it returns null
        /// only if a caller assigns null.
        /// </summary>
        public virtual OrigemDto Origem { get; set; } = new OrigemDtoNull();
        public virtual ContaDto Conta { get; set; } = new ContaDtoNull();
        public virtual PlanoContaDto PlanoConta { get; set; } = new PlanoContaDtoNull();
        public virtual CentroCustoDto CentroCusto { get; set; } = new CentroCustoDtoNull();
        public virtual string Descricao { get; set; } = string.Empty;
        public virtual string Historico { get; set; } = string.Empty;
        public virtual string Documento { get; set; } = string.Empty;
        public virtual decimal Valor { get; set; }
        /// <summary>
        /// Defaults to DateTime.MinValue, the same value MovimentoContaDtoNull returns, so an
        /// unassigned date and the placeholder read alike.
        /// </summary>
        public virtual DateTime DataHoraCompetencia { get; set; } = DateTime.MinValue;
        public virtual int CreditoDebitoItemSelecionado { get; set; }

        /// <summary>
        /// The empty List&lt;ContaDtoNull&gt; is accepted as IEnumerable&lt;ContaDto&gt; through
        /// the covariance of IEnumerable&lt;T&gt;.
        /// </summary>
        private IEnumerable<ContaDto> _contas = new List<ContaDtoNull>();
        public IEnumerable<ContaDto> Contas
        {
            get => _contas;
            set => _contas = value;
        }

        /// <summary>
        /// Collections default to empty sequences so enumeration works on a new instance; the
        /// setters store the passed sequence itself without copying it.
        /// </summary>
        private IEnumerable<PagamentoRecebimentoDto> _parcelas = Enumerable.Empty<PagamentoRecebimentoDto>();

        public IEnumerable<PagamentoRecebimentoDto> Parcelas
        {
            get => _parcelas;
            set => _parcelas = value;
        }

        private PessoaDto _pessoa = new PessoaDtoNull();
        public PessoaDto Pessoa
        {
            get => _pessoa;
            set => _pessoa = value;
        }

        public decimal Saldo { get; set; }

        private IEnumerable<AnexoMovimentoContaDto> _anexos = Enumerable.Empty<AnexoMovimentoContaDto>();

        public IEnumerable<AnexoMovimentoContaDto> Anexos
        {
            get => _anexos;
            set => _anexos = value;
        }

        private IEnumerable<AnexoMovimentoContaDto> _anexosExluidos = Enumerable.Empty<AnexoMovimentoContaDto>();

        public IEnumerable<AnexoMovimentoContaDto> AnexosExluidos
        {
            get => _anexosExluidos;
            set => _anexosExluidos = value;
        }

        private string _especie = string.Empty;

        public string Especie
        {
            get => _especie;
            set => _especie = value;
        }
        
        public virtual bool IsLancamentoManual { get; set; }
        public virtual bool IsEstorno { get; set; }

        private PropriedadeRuralDto _propriedadeRural = new PropriedadeRuralDtoNull();

        public virtual PropriedadeRuralDto PropriedadeRural
        {
            get => _propriedadeRural;
            set => _propriedadeRural = value;
        }

        /// <summary>
        /// Both enum members default to Outros, matching the values the null subclass returns.
        /// </summary>
        public virtual TipoDocumento TipoDocumento { get; set; } = TipoDocumento.Outros;
        public virtual TipoLancamento TipoLancamento { get; set; } = TipoLancamento.Outros;

        private string _parcelaReferencia = string.Empty;

        public virtual string ParcelaReferencia
        {
            get => _parcelaReferencia;
            set => _parcelaReferencia = value;
        }
        
        private string _referenciaLancamentoOrigem = string.Empty;

        public virtual string ReferenciaLancamentoOrigem
        {
            get => _referenciaLancamentoOrigem;
            set => _referenciaLancamentoOrigem = value;
        }

        private IEnumerable<string> _historicosToText = new List<string>();

        public virtual IEnumerable<string> HistoricosToText
        {
            get => _historicosToText;
            set => _historicosToText = value;
        }
        
        private string _numeroCheque = string.Empty;

        public virtual string NumeroCheque
        {
            get => _numeroCheque;
            set => _numeroCheque = value;
        }
    }

    /// <summary>
    /// All string members and the byte array default to empty rather than null; IsImage is set on
    /// its own and is not derived from Image or the file names.
    /// </summary>
    public class AnexoMovimentoContaDto
    {
        private string _fileName = string.Empty;

        public string FileName
        {
            get => _fileName;
            set => _fileName = value;
        }

        private string _nomeArquivo = string.Empty;

        public string NomeArquivo
        {
            get => _nomeArquivo;
            set => _nomeArquivo = value;
        }

        private string _arquivo = string.Empty;

        public string Arquivo
        {
            get => _arquivo;
            set => _arquivo = value;
        }

        private byte[] _image = new byte[0];

        public byte[] Image
        {
            get => _image;
            set => _image = value;
        }

        public bool IsImage { get; set; }
    }

    /// <summary>
    /// Each override below replaces only the getter, so assignments still run the inherited setters
    /// but reads keep returning these fixed values. Members not overridden here, such as Contas,
    /// Parcelas, Pessoa, Saldo, Anexos, Especie and IsLancamentoManual, keep the base behaviour and
    /// can be read and changed normally.
    /// </summary>
    public class MovimentoContaDtoNull : MovimentoContaDto
    {
        /// <summary>
        /// Id, DataInclusao, Versao and Ativo are inherited members and are pinned to empty,
        /// minimum, zero and false.
        /// </summary>
        public override string Id => string.Empty;
        public override DateTime DataInclusao => DateTime.MinValue;
        public override TimeSpan Versao => TimeSpan.Zero;
        public override bool Ativo => false;
        /// <summary>
        /// Reference members build a new null-object instance on every read, so two reads never
        /// return the same reference and changes made to a returned instance are not kept.
        /// </summary>
        public override OrigemDto Origem => new OrigemDtoNull();
        public override ContaDto Conta => new ContaDtoNull();
        public override PlanoContaDto PlanoConta => new PlanoContaDtoNull();
        public override CentroCustoDto CentroCusto => new CentroCustoDtoNull();
        public override string Descricao => string.Empty;
        public override string Historico => string.Empty;
        public override string Documento => string.Empty;
        public override decimal Valor => decimal.Zero;
        public override DateTime DataHoraCompetencia => DateTime.MinValue;
        public override int CreditoDebitoItemSelecionado => 0;
        public override bool IsEstorno => false;
        public override PropriedadeRuralDto PropriedadeRural => new PropriedadeRuralDtoNull();
        public override TipoDocumento TipoDocumento => TipoDocumento.Outros;
        public override TipoLancamento TipoLancamento => TipoLancamento.Outros;
        public override string ParcelaReferencia => string.Empty;
        public override string ReferenciaLancamentoOrigem => string.Empty;
        /// <summary>
        /// Returns the shared empty sequence from Enumerable.Empty rather than the base class's
        /// List&lt;string&gt;.
        /// </summary>
        public override IEnumerable<string> HistoricosToText => Enumerable.Empty<string>();
        public override string NumeroCheque => string.Empty;
    }
}
