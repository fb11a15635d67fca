/*
 * Holds the display data for one payment record (identifiers, person, amount and dates) and adds
 * three computed display strings. A null-object subclass comes with it. Strings start empty and
 * dates start at DateTime.MinValue, so a new instance has no null members.
 * BoletoVisualizacaoDtoNull overrides every property so that each read returns these defaults. The
 * KnownType attribute lets a data-contract serializer accept that subclass wherever the base type
 * is declared.
 */
using System;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Financeiros.Boleto
{
    [KnownType(typeof(BoletoVisualizacaoDtoNull))]
    public class BoletoVisualizacaoDto : EntityDto
    {
        public virtual string NossoNumeroFormatado { get; set; } = string.Empty;

        public virtual string Documento { get; set; } = string.Empty;

        public virtual int Ordem { get; set; }

        public virtual string Nome { get; set; } = string.Empty;

        public virtual string CpfCnpj { get; set; } = string.Empty;

        public virtual string Fantasia { get; set; } = string.Empty;

        public virtual decimal Valor { get; set; }

        public virtual string Descricao { get; set; } = string.Empty;

        /// <summary>
        /// Dates are non-nullable, so an unset date reads as DateTime.MinValue in all four date
        /// properties here. Code that checks whether a date is filled in must compare against that
        /// value.
        /// </summary>
        public virtual DateTime DataEmissao { get; set; } = DateTime.MinValue;

        public virtual DateTime DataVencimento { get; set; } = DateTime.MinValue;

        public virtual string NomeUsuario { get; set; } = string.Empty;

        public virtual DateTime DataProcessamento { get; set; } = DateTime.MinValue;

        public virtual DateTime DataRemessa { get; set; } = DateTime.MinValue;

        public virtual bool Antecipado { get; set; }

        /// <summary>
        /// Derived only from Antecipado and never stored: it returns "Sim" when the flag is true
        /// and "Não" otherwise.
        /// </summary>
        public virtual string AntecipadoToText
        {
            get { return Antecipado ? "Sim" : "Não"; }
        }

        public virtual DateTime DataAntecipacao { get; set; } = DateTime.MinValue;

        public virtual DateTime DataQuitacao { get; set; } = DateTime.MinValue;

        /// <summary>
        /// Joins document and order. For example, Documento "123" with Ordem 2 gives "123 - 2". An
        /// empty Documento still yields " - 2", because Ordem is an int and always prints.
        /// </summary>
        public virtual string DocumentoToText
        {
            get { return string.Format("{0} - {1}", Documento, Ordem); }
        }

        /// <summary>
        /// The trade name appears in parentheses only when it is non-empty. Nome "N", Fantasia "F"
        /// and CpfCnpj "C" give "N (F) - C". An empty or null Fantasia gives "N - C".
        /// </summary>
        public virtual string PessoaToText
        {
            get { return !string.IsNullOrEmpty(Fantasia) ? string.Format("{0} ({1}) - {2}", Nome, Fantasia, CpfCnpj) : string.Format("{0} - {1}", Nome, CpfCnpj); }
        }
    }

    /// <summary>
    /// Only the getters are overridden, so the inherited setters still write the base backing
    /// fields. Every read ignores those stored values and returns the fixed default, so assigning
    /// to this object has no visible effect.
    /// </summary>
    public class BoletoVisualizacaoDtoNull : BoletoVisualizacaoDto
    {
        public override string NossoNumeroFormatado
        {
            get
            {
                return string.Empty;
            }
        }

        public override string Documento
        {
            get
            {
                return string.Empty;
            }
        }

        public override int Ordem
        {
            get
            {
                return 0;
            }
        }

        public override string Nome
        {
            get
            {
                return string.Empty;
            }
        }

        public override string CpfCnpj
        {
            get
            {
                return string.Empty;
            }
        }

        public override string Fantasia
        {
            get
            {
                return string.Empty;
            }
        }

        public override decimal Valor
        {
            get
            {
                return default(decimal);
            }
        }

        public override string Descricao
        {
            get
            {
                return string.Empty;
            }
        }

        public override DateTime DataEmissao
        {
            get
            {
                return DateTime.MinValue;
            }
        }

        public override DateTime DataVencimento
        {
            get
            {
                return DateTime.MinValue;
            }
        }

        public override string NomeUsuario
        {
            get
            {
                return string.Empty;
            }
        }

        public override DateTime DataProcessamento
        {
            get
            {
                return DateTime.MinValue;
            }
        }

        public override DateTime DataRemessa
        {
            get
            {
                return DateTime.MinValue;
            }
        }

        public override bool Antecipado
        {
            get
            {
                return false;
            }
        }

        public override DateTime DataAntecipacao
        {
            get
            {
                return DateTime.MinValue;
            }
        }

        public override DateTime DataQuitacao
        {
            get
            {
                return DateTime.MinValue;
            }
        }

        /// <summary>
        /// The computed strings are overridden as well. Without this, the base formulas applied to
        /// the empty fields would give "Não", " - 0" for DocumentoToText and " - " for PessoaToText
        /// instead of empty text.
        /// </summary>
        public override string AntecipadoToText
        {
            get
            {
                return string.Empty;
            }
        }

        public override string DocumentoToText
        {
            get
            {
                return string.Empty;
            }
        }

        public override string PessoaToText
        {
            get
            {
                return string.Empty;
            }
        }
    }
}
