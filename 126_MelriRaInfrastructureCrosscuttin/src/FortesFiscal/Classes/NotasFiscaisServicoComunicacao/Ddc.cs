/*
 * Builds one DDC line for a federal debit. The line holds an establishment, a participant, four
 * dates, tax and revenue codes, principal, fine and interest amounts, a note, and the kind and
 * number of the movement behind a DARF. Criar returns an empty object, and each Com* call sets one
 * value on it; Build then copies everything into a new Ddc, which is returned, so a chain creates
 * a fresh object at every step. ObterLinha reads the stored values at call time and joins their
 * formatted forms in a fixed order. Unset strings stay null, Participante stays 0 and dates stay
 * DateTime.MinValue.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.NotasFiscaisServicoComunicacao
{
    // DDC - DEMAIS DEBITOS CONTR/COMPENS
    public class Ddc : IRegistro
    {
        /// <summary>
        /// Private, so instances come only from Criar or Build; all properties start at their
        /// defaults.
        /// </summary>
        private Ddc()
        {
        }

        /// <summary>
        /// Called only by Build. The argument order there must follow this parameter list: four
        /// DateTime parameters and several string parameters sit side by side, and swapping any of
        /// them would compile without error.
        /// </summary>
        private Ddc(string estabelecimento,
                    int participante,
                    DateTime dataapuracao,
                    string codigotributofederal,
                    string codigoreceita,
                    decimal valorprincipal,
                    decimal valormulta,
                    decimal valorjuros,
                    DateTime datavencimento,
                    DateTime datapagamento,
                    string observacao,
                    string especiemovimentogeradordarf,
                    string numeromovimentogeradordarf,
                    DateTime dataemissaomovimentogeradordarf)
        {
            // No value is checked here: null strings, a zero participant and negative amounts are
            // all stored as given.
            this.Estabelecimento = estabelecimento;
            this.Participante = participante;
            this.DataApuracao = dataapuracao;
            this.CodigoTributoFederal = codigotributofederal;
            this.CodigoReceita = codigoreceita;
            this.ValorPrincipal = valorprincipal;
            this.ValorMulta = valormulta;
            this.ValorJuros = valorjuros;
            this.DataVencimento = datavencimento;
            this.DataPagamento = datapagamento;
            this.Observacao = observacao;
            this.EspecieMovimentoGeradorDarf = especiemovimentogeradordarf;
            this.NumeroMovimentoGeradorDarf = numeromovimentogeradordarf;
            this.DataEmissaoMovimentoGeradorDarf = dataemissaomovimentogeradordarf;
        }

        // DDC - DEMAIS DEBITOS CONTR/COMPENS

        public string Tipo 
        { 
            // Fixed type code at the start of the line.
            get { return "DDC"; }
        }

        public string Estabelecimento { get; protected set; }

        /// <summary>
        /// Written through FormatarInteiro rather than an alphanumeric formatter, so its layout is
        /// decided by that helper alone.
        /// </summary>
        public int Participante { get; protected set; }

        public DateTime DataApuracao { get; protected set; }

        public string CodigoTributoFederal { get; protected set; }

        public string CodigoReceita { get; protected set; }

        public decimal ValorPrincipal { get; protected set; }

        public decimal ValorMulta { get; protected set; }

        public decimal ValorJuros { get; protected set; }

        public DateTime DataVencimento { get; protected set; }

        public DateTime DataPagamento { get; protected set; }

        public string Observacao { get; protected set; }

        public string EspecieMovimentoGeradorDarf { get; protected set; }

        public string NumeroMovimentoGeradorDarf { get; protected set; }

        public DateTime DataEmissaoMovimentoGeradorDarf { get; protected set; }

        /// <summary>
        /// Joins the fields in a fixed order with no separators, so reordering terms moves every
        /// later field. The second argument to FormatarAlfanumerico is the size given for each
        /// field: for example, 4 for the establishment, 1 for the federal tax code, 15 for the DARF
        /// movement number and 0 for the note. Dates use FormatarData, amounts use
        /// FormatarNumerico, and Participante uses FormatarInteiro.
        /// </summary>
        public string ObterLinha()
        {
            return this.Tipo + 
                Formatos.FormatarAlfanumerico(this.Estabelecimento, 4) + 
                Formatos.FormatarInteiro(this.Participante) + 
                Formatos.FormatarData(this.DataApuracao) + 
                Formatos.FormatarAlfanumerico(this.CodigoTributoFederal, 1) +
                Formatos.FormatarAlfanumerico(this.CodigoReceita, 4) +
                Formatos.FormatarNumerico(this.ValorPrincipal) +
                Formatos.FormatarNumerico(this.ValorMulta) +
                Formatos.FormatarNumerico(this.ValorJuros) +
                Formatos.FormatarData(this.DataVencimento) + 
                Formatos.FormatarData(this.DataPagamento) + 
                Formatos.FormatarAlfanumerico(this.Observacao, 0) + 
                Formatos.FormatarAlfanumerico(this.EspecieMovimentoGeradorDarf, 5) + 
                Formatos.FormatarAlfanumerico(this.NumeroMovimentoGeradorDarf, 15) + 
                Formatos.FormatarData(this.DataEmissaoMovimentoGeradorDarf);
        }

        /// <summary>
        /// Creates, from the fourteen current values, the copy that every Com* method returns. A
        /// property left out of this call would be reset to its default on the next chained call.
        /// </summary>
        protected Ddc Build()
        {
            return new Ddc(this.Estabelecimento,
                           this.Participante,
                           this.DataApuracao,
                           this.CodigoTributoFederal,
                           this.CodigoReceita,
                           this.ValorPrincipal,
                           this.ValorMulta,
                           this.ValorJuros,
                           this.DataVencimento,
                           this.DataPagamento,
                           this.Observacao,
                           this.EspecieMovimentoGeradorDarf,
                           this.NumeroMovimentoGeradorDarf,
                           this.DataEmissaoMovimentoGeradorDarf);
        }

        /// <summary>
        /// Starts a chain with an empty record.
        /// </summary>
        public static Ddc Criar()
        {
            return new Ddc();
        }

        /// <summary>
        /// Like every Com* method, this changes the receiver first, so the instance it is called on
        /// and the returned copy both hold the new value until one of them changes again.
        /// </summary>
        public Ddc ComEstabelecimento(string estabelecimento)
        {
            this.Estabelecimento = estabelecimento;

            return this.Build();
        }

        public Ddc ComParticipante(int participante)
        {
            this.Participante = participante;

            return this.Build();
        }

        public Ddc ComDataApuracao(DateTime dataapuracao)
        {
            this.DataApuracao = dataapuracao;

            return this.Build();
        }

        /// <summary>
        /// Stored as given; ObterLinha passes this value with size 1.
        /// </summary>
        public Ddc ComCodigoTributoFederal(string codigotributofederal)
        {
            this.CodigoTributoFederal = codigotributofederal;

            return this.Build();
        }

        public Ddc ComCodigoReceita(string codigoreceita)
        {
            this.CodigoReceita = codigoreceita;

            return this.Build();
        }

        public Ddc ComValorPrincipal(decimal valorprincipal)
        {
            this.ValorPrincipal = valorprincipal;

            return this.Build();
        }

        public Ddc ComValorMulta(decimal valormulta)
        {
            this.ValorMulta = valormulta;

            return this.Build();
        }

        public Ddc ComValorJuros(decimal valorjuros)
        {
            this.ValorJuros = valorjuros;

            return this.Build();
        }

        public Ddc ComDataVencimento(DateTime datavencimento)
        {
            this.DataVencimento = datavencimento;

            return this.Build();
        }

        public Ddc ComDataPagamento(DateTime datapagamento)
        {
            this.DataPagamento = datapagamento;

            return this.Build();
        }

        /// <summary>
        /// A null note, or one of any length, is stored unchanged; ObterLinha passes it with size
        /// 0.
        /// </summary>
        public Ddc ComObservacao(string observacao)
        {
            this.Observacao = observacao;

            return this.Build();
        }

        public Ddc ComEspecieMovimentoGeradorDarf(string especiemovimentogeradordarf)
        {
            this.EspecieMovimentoGeradorDarf = especiemovimentogeradordarf;

            return this.Build();
        }

        public Ddc ComNumeroMovimentoGeradorDarf(string numeromovimentogeradordarf)
        {
            this.NumeroMovimentoGeradorDarf = numeromovimentogeradordarf;

            return this.Build();
        }

        /// <summary>
        /// Sets the last field of the line. If it is never set, it reaches FormatarData as
        /// DateTime.MinValue.
        /// </summary>
        public Ddc ComDataEmissaoMovimentoGeradorDarf(DateTime dataemissaomovimentogeradordarf)
        {
            this.DataEmissaoMovimentoGeradorDarf = dataemissaomovimentogeradordarf;

            return this.Build();
        }
    }
}
