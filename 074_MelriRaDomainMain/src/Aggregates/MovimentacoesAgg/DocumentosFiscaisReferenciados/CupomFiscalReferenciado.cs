/*
 * Represents a referenced coupon identified by its ECF and COO numbers, a manufacturing number and
 * an issue date. The argument constructor range-checks the two numbers before storing anything.
 * The model is fixed rather than stored. InformacaoRelatorioToText joins these values into one
 * report line.
 */
using System;
using System.Runtime.CompilerServices;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Domain.Main.Resources;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.DocumentosFiscaisReferenciados
{
    public class CupomFiscalReferenciado : IDocumentoFiscalReferenciado
    {
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public CupomFiscalReferenciado(int numeroEcf, int numeroCoo, string numeroFabricacao, DateTime dataEmissao)
        {
            // The ECF number is checked against bounds 1 and 999, and the COO number against 1 and
            // 999999. Zero or negative values fail both checks.
            AssertionConcern.AssertArgumentRange(numeroEcf, 1, 999, string.Format(Messages.exception_Invalido, "numeroEcf", GetType().Name));
            AssertionConcern.AssertArgumentRange(numeroCoo, 1, 999999, string.Format(Messages.exception_Invalido, "numeroCoo", GetType().Name));
            NumeroEcf = numeroEcf;
            NumeroCoo = numeroCoo;
            // The manufacturing number and the date are stored without any check, so a null string
            // or default(DateTime) is accepted.
            NumeroFabricacaoEcf = numeroFabricacao;
            DataEmissaoCupomFiscal = dataEmissao;
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public CupomFiscalReferenciado()
        {
        }

        /// <summary>
        /// Model is a constant, not state, so every instance reports 2D whatever it was built from.
        /// </summary>
        public virtual string Modelo { [MethodImplAttribute(MethodImplOptions.NoInlining)]get { return "2D"; } }

        public virtual int NumeroEcf
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get; [MethodImplAttribute(MethodImplOptions.NoInlining)]
            protected set;
        }

        public virtual int NumeroCoo
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get; [MethodImplAttribute(MethodImplOptions.NoInlining)]
            protected set;
        }

        public virtual string NumeroFabricacaoEcf
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get; [MethodImplAttribute(MethodImplOptions.NoInlining)]
            protected set;
        }

        public virtual DateTime DataEmissaoCupomFiscal
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get; [MethodImplAttribute(MethodImplOptions.NoInlining)]
            protected set;
        }

        public virtual string InformacaoRelatorioToText
        {
            // string.Format renders the date with the current culture, time part included. For
            // example, ECF 3 and COO 1520 give "Modelo: 2D ECF: 3 COO: 1520 Emissão cupom: "
            // followed by the formatted date.
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get { return string.Format("Modelo: {0} ECF: {1} COO: {2} Emissão cupom: {3}", Modelo, NumeroEcf, NumeroCoo, DataEmissaoCupomFiscal); }
        }
    }
}
