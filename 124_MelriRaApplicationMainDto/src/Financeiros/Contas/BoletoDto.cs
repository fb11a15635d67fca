/*
 * Carries an agency's slip-issuing settings between the layers as plain properties with no checks
 * of their own. Each property typed by another DTO starts as that DTO's Null subclass, so a new
 * instance holds no null reference there. KnownType lets the data-contract serializer accept a
 * BoletoDtoNull wherever a BoletoDto is declared. Strings start empty, and numbers, flags and the
 * date start at their defaults.
 */
using MelriRa.Infrastructure.Crosscutting.Dto.Financeiros.Bancos;
using System;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Financeiros.Contas
{
    /// <summary>
    /// How an agency issues bank slips: the assignor's data at the bank, interest, fine and
    /// discount, the instructions, the bank's options chosen, the remittance and return folders and
    /// the numbering of nosso número and files.
    /// </summary>
    [KnownType(typeof(BoletoDtoNull))]
    public class BoletoDto
    {
        /// <summary>
        /// The assignor's code and its check digit are held apart, both as text, so leading zeros
        /// are kept.
        /// </summary>
        public virtual string CodigoCedente { get; set; } = string.Empty;
        public virtual string DigitoCodigoCedente { get; set; } = string.Empty;
        public virtual string Operacao { get; set; } = string.Empty;
        public virtual string Convenio { get; set; } = string.Empty;
        public virtual string Contrato { get; set; } = string.Empty;
        /// <summary>
        /// Days and percentages are plain int and decimal: nothing here limits them to a range or
        /// ties a day count to its percentage.
        /// </summary>
        public virtual int DiasIniciarCobrancaDeJuro { get; set; }
        public virtual decimal PercentualJuroMensal { get; set; }
        public virtual int DiasIniciarCobrancaDaMulta { get; set; }
        public virtual decimal PercentualMulta { get; set; }
        public virtual int DiasAntesVencimentoParaAplicarDesconto { get; set; }
        public virtual decimal PercentualDesconto { get; set; }
        public virtual string LocalPagamento { get; set; } = string.Empty;
        public virtual IdentificacaoAceiteNaoAceiteDto IdentificacaoAceiteNaoAceite { get; set; } = new IdentificacaoAceiteNaoAceiteDtoNull();
        public virtual LayoutArquivoRemessaRetornoDto LayoutArquivoRemessaRetorno { get; set; } = new LayoutArquivoRemessaRetornoDtoNull();
        public virtual FinalidadeArquivoRemessaRetornoDto FinalidadeArquivoRemessaRetorno { get; set; } = new FinalidadeArquivoRemessaRetornoDtoNull();
        public virtual string OutrasInstrucoes { get; set; } = string.Empty;
        /// <summary>
        /// Each instruction has its own day count beside it; the instruction starts as
        /// InstrucaoDtoNull and the count at 0.
        /// </summary>
        public virtual InstrucaoDto PrimeiraInstrucao { get; set; } = new InstrucaoDtoNull();
        public virtual int DiasPrimeiraInstrucao { get; set; }
        public virtual InstrucaoDto SegundaInstrucao { get; set; } = new InstrucaoDtoNull();
        public virtual int DiasSegundaInstrucao { get; set; }
        public virtual TipoEmissaoDto TipoEmissao { get; set; } = new TipoEmissaoDtoNull();
        public virtual TipoTransmissaoDto TipoTransmissao { get; set; } = new TipoTransmissaoDtoNull();
        /// <summary>
        /// Held as text, empty when unset, rather than as an identifier type.
        /// </summary>
        public virtual string IdContaDePagar { get; set; } = string.Empty;
        public virtual TipoDistribuicaoDto TipoDistribuicao { get; set; } = new TipoDistribuicaoDtoNull();
        public virtual TipoCobrancaDto TipoCobranca { get; set; } = new TipoCobrancaDtoNull();
        public virtual FormaCadastramentoDto FormaCadastramento { get; set; } = new FormaCadastramentoDtoNull();
        public virtual EspecieTituloDto EspecieTitulo { get; set; } = new EspecieTituloDtoNull();
        public virtual CarteiraDto Carteira { get; set; } = new CarteiraDtoNull();
        public virtual SolucaoDto Solucao { get; set; } = new SolucaoDtoNull();
        public virtual string Beneficiario { get; set; } = string.Empty;
        /// <summary>
        /// The starting and current nosso número sequences are long, so the numbering is not
        /// limited to the int range.
        /// </summary>
        public virtual long SequenciaInicialNossoNumero { get; set; }
        public virtual long SequenciaAtualNossoNumero { get; set; }
        public virtual string DiretorioArquivoRemessa { get; set; } = string.Empty;
        public virtual string DiretorioArquivoRetorno { get; set; } = string.Empty;
        /// <summary>
        /// On a new instance DataRemessa is DateTime.MinValue and both file counters are 0.
        /// </summary>
        public virtual DateTime DataRemessa { get; set; }
        public virtual int NumeroSequencialArquivoRemessa { get; set; }
        public virtual int NumeroSequencialArquivo { get; set; }
        public virtual bool MostrarComprovanteEntrega { get; set; }
        public virtual bool FormatoCarne { get; set; }
        public virtual string CodigoExclusivoBanese { get; set; } = string.Empty;
    }
}
