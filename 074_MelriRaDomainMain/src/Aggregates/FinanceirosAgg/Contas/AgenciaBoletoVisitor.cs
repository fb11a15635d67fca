/*
 * Turns an AgenciaBoleto into flat values (strings, ints, decimals, bools and one enum) that can
 * be read without touching the source object. Visit copies each field and replaces each nested
 * object with its Codigo, or with a fixed fallback when that object is null. The constructor seeds
 * defaults, so a reader sees empty strings and -1 instruction codes until Visit has received an
 * AgenciaBoleto. All properties are set only here or in subclasses, because their setters are
 * protected.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Bancos;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas
{
    public class AgenciaBoletoVisitor : IVisitor
    {
        /// <summary>
        /// Seeds the text properties with empty strings and both instruction codes with -1.
        /// Integer, decimal and bool properties keep their language defaults (0, 0m, false), and
        /// TipoArquivo keeps its zero value.
        /// </summary>
        public AgenciaBoletoVisitor()
        {
            NumeroAgencia = String.Empty;
            DigitoAgencia = String.Empty;
            NumeroConta = String.Empty;
            DigitoConta = String.Empty;
            Operacao = String.Empty;
            VariacaoCarteira = String.Empty;
            CodigoCedente = String.Empty;
            DigitoCodigoCedente = String.Empty;
            Convenio = String.Empty;
            Aceite = String.Empty;
            LocalPagamento = String.Empty;
            OutrasInstrucoes = String.Empty;
            // -1 is the same value Visit stores when an instruction is null, so "never visited"
            // and "no instruction" read alike.
            PrimeiraInstrucaoCodigo = -1;
            SegundaInstrucaoCodigo = -1;
        }

        /// <summary>
        /// The 'as' cast yields null for null input or for any other type, and then nothing changes
        /// and nothing is thrown. A visit that does match assigns every property, so visiting a
        /// second AgenciaBoleto fully replaces the first one's values.
        /// </summary>
        public virtual void Visit(Object objeto)
        {
            AgenciaBoleto visited = objeto as AgenciaBoleto;
            if (visited != null)
            {
                BancoCodigo = visited.CodigoBanco;
                NumeroAgencia = visited.NumeroAgencia;
                DigitoAgencia = visited.DigitoAgencia;
                NumeroConta = visited.NumeroConta;
                DigitoConta = visited.DigitoConta;
                Operacao = visited.Operacao;
                // A missing Carteira gives CarteiraCodigo 0 rather than throwing.
                CarteiraCodigo = visited.Carteira != null ? visited.Carteira.Codigo : 0;
                // Variacao is checked on its own, so this property gets an empty string, never
                // null, when either the Carteira or its Variacao is missing.
                if (visited.Carteira != null && visited.Carteira.Variacao != null)
                    VariacaoCarteira = visited.Carteira.Variacao;
                else
                    VariacaoCarteira = String.Empty;
                EspecieTituloCodigo = visited.EspecieTitulo != null ? visited.EspecieTitulo.Codigo : 0;
                // Plain string fields are copied as they are. A null in the source therefore
                // replaces the empty-string default with null.
                CodigoCedente = visited.CodigoCedente;
                DigitoCodigoCedente = visited.DigitoCodigoCedente;
                Convenio = visited.Convenio;
                FinalidadeArquivoRemessaRetornoCodigo = visited.FinalidadeArquivoRemessaRetorno != null ? visited.FinalidadeArquivoRemessaRetorno.Codigo : 0;
                // IdentificacaoAceiteNaoAceite is read with no null check, unlike its neighbours.
                // Visit needs it to be set, or a NullReferenceException stops the copy partway
                // through.
                Aceite = visited.IdentificacaoAceiteNaoAceite.Valor;
                LocalPagamento = visited.LocalPagamento;
                OutrasInstrucoes = visited.OutrasInstrucoes;
                PercentualJuro = visited.PercentualJuroMensal;
                PercentualMulta = visited.PercentualMulta;
                // As in the constructor, -1 stands for an absent instruction. Its day count is
                // still copied unchanged on the next line.
                if (visited.PrimeiraInstrucao != null)
                    PrimeiraInstrucaoCodigo = visited.PrimeiraInstrucao.Codigo;
                else
                    PrimeiraInstrucaoCodigo = -1;
                DiasPrimeiraInstrucao = visited.DiasPrimeiraInstrucao;
                if (visited.SegundaInstrucao != null)
                    SegundaInstrucaoCodigo = visited.SegundaInstrucao.Codigo;
                else
                    SegundaInstrucaoCodigo = -1;
                DiasSegundaInstrucao = visited.DiasSegundaInstrucao;
                DiasIniciarCobrancaDeJuros = visited.DiasIniciarCobrancaDeJuro;
                DiasIniciarCobrancaDeMulta = visited.DiasIniciarCobrancaDaMulta;
                DiasAntesVencimentoParaAplicarDesconto = visited.DiasAntesVencimentoParaAplicarDesconto;
                PercentualDesconto = visited.PercentualDesconto;
                MostrarComprovanteEntrega = visited.MostrarComprovanteEntrega;
                FormatoCarne = visited.FormatoCarne;
                // The numeric Codigo is cast straight to the enum, with no null check on the
                // layout and no check that the value is defined. For example, Codigo 2 becomes
                // (TipoArquivo)2 whether or not a member has that value.
                TipoArquivo = (TipoArquivo)visited.LayoutArquivoRemessaRetorno.Codigo;
                // Each optional classification from here on falls back to 0 when its object is
                // null.
                FormaCadastramentoCodigo = visited.FormaCadastramento != null ? visited.FormaCadastramento.Codigo : 0;
                TipoCobrancaCodigo = visited.TipoCobranca != null ? visited.TipoCobranca.Codigo : 0;
                TipoDistribuicaoCodigo = visited.TipoDistribuicao != null ? visited.TipoDistribuicao.Codigo : 0;
                TipoEmissaoCodigo = visited.TipoEmissao != null ? visited.TipoEmissao.Codigo : 0;
                TipoTransmissaoCodigo = visited.TipoTransmissao != null ? visited.TipoTransmissao.Codigo : 0;
                IdContaDePagar = visited.IdContaDePagar;
                CodigoExclusivoBanese = visited.CodigoExclusivoBanese;
                // SolucaoCef feeds SolucaoCodigo and, like the others, yields 0 when missing.
                SolucaoCodigo = visited.SolucaoCef != null ? visited.SolucaoCef.Codigo : 0;
            }
        }
        /// <summary>
        /// Each property is virtual with a protected setter. Outside code can read these values,
        /// but only Visit or a subclass can change them.
        /// </summary>
        public virtual int BancoCodigo { get; protected set; }
        public virtual int EspecieTituloCodigo { get; protected set; }
        public virtual int FormaCadastramentoCodigo { get; protected set; }
        public virtual int TipoCobrancaCodigo { get; protected set; }
        public virtual int TipoDistribuicaoCodigo { get; protected set; }
        public virtual int TipoEmissaoCodigo { get; protected set; }
        public virtual int TipoTransmissaoCodigo { get; protected set; }
        public virtual string IdContaDePagar { get; protected set; }
        public virtual int SolucaoCodigo { get; protected set; }
        public virtual string NumeroAgencia { get; protected set; }
        public virtual string DigitoAgencia { get; protected set; }
        public virtual string NumeroConta { get; protected set; }
        public virtual string DigitoConta { get; protected set; }
        public virtual string Operacao { get; protected set; }
        public virtual int CarteiraCodigo { get; protected set; }
        public virtual string VariacaoCarteira { get; protected set; }
        public virtual string CodigoCedente { get; protected set; }
        public virtual string DigitoCodigoCedente { get; protected set; }
        public virtual string Convenio { get; protected set; }
        public virtual int FinalidadeArquivoRemessaRetornoCodigo { get; protected set; }
        public virtual string Aceite { get; protected set; }
        public virtual string LocalPagamento { get; protected set; }
        public virtual string OutrasInstrucoes { get; protected set; }
        public virtual decimal PercentualJuro { get; protected set; }
        public virtual decimal PercentualMulta { get; protected set; }
        public virtual int PrimeiraInstrucaoCodigo { get; protected set; }
        public virtual int DiasPrimeiraInstrucao { get; protected set; }
        public virtual int SegundaInstrucaoCodigo { get; protected set; }
        public virtual int DiasSegundaInstrucao { get; protected set; }
        public virtual int DiasIniciarCobrancaDeJuros { get; protected set; }
        public virtual int DiasIniciarCobrancaDeMulta { get; protected set; }
        public virtual int DiasAntesVencimentoParaAplicarDesconto { get; protected set; }
        public virtual decimal PercentualDesconto { get; protected set; }
        public virtual bool MostrarComprovanteEntrega { get; protected set; }
        public virtual bool FormatoCarne { get; protected set; }
        /// <summary>
        /// The property shares its name with the enum type, so inside this class TipoArquivo can
        /// mean either the property or the type.
        /// </summary>
        public virtual TipoArquivo TipoArquivo { get; protected set; }
        public virtual string CodigoExclusivoBanese { get; protected set; }
    }
}
