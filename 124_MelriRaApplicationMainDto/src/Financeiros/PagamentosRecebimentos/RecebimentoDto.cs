/*
 * Extends PagamentoRecebimentoDto with receivable-specific data: bank-slip identifiers, interest
 * and fine amounts and percentages, card, digital-wallet and fee details, fiscal-document
 * references, and lists of reference strings. Stored strings, collections and the fee object
 * default to empty or placeholder values and reject null through their setters. The computed
 * properties at the end combine NossoNumero, IdDePagar and the inherited Conta to decide how a
 * slip is to be issued.
 */
namespace MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.Serialization;
    using MelriRa.Application.Main.Dto.Cadastros.Pessoas;

    [KnownType(typeof(RecebimentoDtoNull))]
    public class RecebimentoDto : PagamentoRecebimentoDto
    {
        public virtual decimal ValorJurosMoraBoleto { get; set; }

        public virtual decimal ValorMultaBoleto { get; set; }

        private string nossoNumero = string.Empty;

        public virtual string NossoNumero
        {
            get => nossoNumero;
            set
            {
                { if (value == null) { throw new ArgumentNullException(nameof(value)); } }
                nossoNumero = value;
            }
        }

        private string nossoNumeroFormatado = string.Empty;

        public virtual string NossoNumeroFormatado
        {
            get => nossoNumeroFormatado;
            set
            {
                { if (value == null) { throw new ArgumentNullException(nameof(value)); } }
                nossoNumeroFormatado = value;
            }
        }

        public virtual DateTime DataEmissao { get; set; } = DateTime.MinValue;

        public virtual decimal Juro { get; set; }

        public virtual decimal PercentualJuro { get; set; }

        public virtual decimal Multa { get; set; }

        public virtual DateTime DataAntecipacao { get; set; } = DateTime.MinValue;

        public virtual decimal ValorJuroQuitado { get; set; }

        public virtual decimal ValorMultaQuitado { get; set; }

        public virtual decimal PercentualMulta { get; set; }

        public virtual bool IsBoleto { get; set; }

        /// <summary>
        /// Starts as an empty sequence, and the setter rejects null, so callers can enumerate it
        /// without a null check; TransacaoPbmReferencias below follows the same rule.
        /// </summary>
        private IEnumerable<string> farmaciaPopularReferencias = Enumerable.Empty<string>();

        public virtual IEnumerable<string> FarmaciaPopularReferencias
        {
            get => farmaciaPopularReferencias;
            set
            {
                { if (value == null) { throw new ArgumentNullException(nameof(value)); } }
                farmaciaPopularReferencias = value;
            }
        }

        private IEnumerable<string> transacaoPbmReferencias = Enumerable.Empty<string>();

        public virtual IEnumerable<string> TransacaoPbmReferencias
        {
            get => transacaoPbmReferencias;
            set
            {
                { if (value == null) { throw new ArgumentNullException(nameof(value)); } }
                transacaoPbmReferencias = value;
            }
        }

        private string descricaoRede = string.Empty;

        public virtual string DescricaoRede
        {
            get => descricaoRede;
            set
            {
                { if (value == null) { throw new ArgumentNullException(nameof(value)); } }
                descricaoRede = value;
            }
        }

        public virtual bool IsCarteiraDigital { get; set; }

        public virtual bool IsCartao { get; set; }

        /// <summary>
        /// Starts as a TaxaDtoNull placeholder instead of null, and the setter keeps that
        /// guarantee.
        /// </summary>
        private TaxaDto taxa = new TaxaDtoNull();

        public virtual TaxaDto Taxa
        {
            get => taxa;
            set
            {
                { if (value == null) { throw new ArgumentNullException(nameof(value)); } }
                taxa = value;
            }
        }

        public virtual decimal ValorTaxa { get; set; }

        private string pessoaDocumentoFiscalReferencia = string.Empty;

        public virtual string PessoaDocumentoFiscalReferencia
        {
            get => pessoaDocumentoFiscalReferencia;
            set
            {
                { if (value == null) { throw new ArgumentNullException(nameof(value)); } }
                pessoaDocumentoFiscalReferencia = value;
            }
        }

        private string pessoaDocumentoFiscalNome = string.Empty;

        public virtual string PessoaDocumentoFiscalNome
        {
            get => pessoaDocumentoFiscalNome;
            set
            {
                { if (value == null) { throw new ArgumentNullException(nameof(value)); } }
                pessoaDocumentoFiscalNome = value;
            }
        }

        public virtual bool Antecipado { get; set; }

        /// <summary>
        /// Derived from Antecipado on every read and has no setter, so it cannot drift from the
        /// flag.
        /// </summary>
        public virtual string AntecipadoToText => Antecipado == false ? "Não" : "Sim";

        private string contratoReferenciaFaturaFiscal = string.Empty;

        public virtual string ContratoReferenciaFaturaFiscal
        {
            get => contratoReferenciaFaturaFiscal;
            set
            {
                { if (value == null) { throw new ArgumentNullException(nameof(value)); } }
                contratoReferenciaFaturaFiscal = value;
            }
        }

        private string movimentacaoReferenciaFaturaFiscal = string.Empty;

        public virtual string MovimentacaoReferenciaFaturaFiscal
        {
            get => movimentacaoReferenciaFaturaFiscal;
            set
            {
                { if (value == null) { throw new ArgumentNullException(nameof(value)); } }
                movimentacaoReferenciaFaturaFiscal = value;
            }
        }

        private string idDePagar = string.Empty;

        public virtual string IdDePagar
        {
            get => idDePagar;
            set
            {
                { if (value == null) { throw new ArgumentNullException(nameof(value)); } }
                idDePagar = value;
            }
        }

        /// <summary>
        /// Becomes true as soon as IdDePagar holds any non-empty text, including whitespace; the
        /// setter keeps the field non-null, so here IsNullOrEmpty only catches the empty case.
        /// </summary>
        public virtual bool BoletoEmitidoPorDePagar => ! string.IsNullOrEmpty(IdDePagar);

        /// <summary>
        /// Whitespace is trimmed first and then leading and trailing zeros, so a number counts as
        /// generated only if something else remains: '000' and '  ' give false, and '00120' trims
        /// to '12' and gives true.
        /// </summary>
        public virtual bool PossuiNossoNumeroGerado => ! string.IsNullOrEmpty(NossoNumero) &&
                                                       NossoNumero.Trim().Trim('0').Length > 0;

        /// <summary>
        /// Each ?. short-circuits to null when a link is missing, and null never equals the
        /// literal, so an account without agency, slip or transmission data yields false; the
        /// comparison is ordinal and case-sensitive.
        /// </summary>
        public virtual bool ContaEmiteBoletoPorDePagar => Conta?.Agencia?.Boleto?.TipoTransmissao?.Descricao == "DePagar";

        /// <summary>
        /// &amp;&amp; binds tighter than ||, so this reads as BoletoEmitidoPorDePagar ||
        /// (!PossuiNossoNumeroGerado &amp;&amp; ContaEmiteBoletoPorDePagar). Example: an empty
        /// IdDePagar, NossoNumero '000' and an account whose transmission is 'DePagar' give false
        /// || (true &amp;&amp; true) = true; the same account with NossoNumero '123' gives false.
        /// </summary>
        public virtual bool EmitirBoletoPorDePagar => BoletoEmitidoPorDePagar || 
                                                      !PossuiNossoNumeroGerado && ContaEmiteBoletoPorDePagar;

        /// <summary>
        /// True only when none of the three conditions holds, which makes EmitirBoletoPorDePagar
        /// false whenever this is true; a slip with a generated number on an account not set to
        /// 'DePagar' makes both false.
        /// </summary>
        public virtual bool SemNossoNumeroParaEmissaoConvencional => !BoletoEmitidoPorDePagar && 
                                                                     !PossuiNossoNumeroGerado && !ContaEmiteBoletoPorDePagar;
    }
}
