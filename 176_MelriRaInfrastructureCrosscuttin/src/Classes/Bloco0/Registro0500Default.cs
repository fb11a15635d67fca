/*
 * Models a 0500 record whose values are fixed at construction, since every property is get-only,
 * and renders them as one delimited line. IRegistro0001 offers only AdicionarRegistro0500 for
 * these records, so callers build them with one of the two constructors.
 */
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Functions;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.Bloco0;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using System;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Classes.Bloco0
{

    public class Registro0500Default
        : Registro, IRegistro0500
    {
        //constructor
        public Registro0500Default(TimeSpan dtAlt, string codNatCc, string indCta, int nivel, string codCta, string nomeCta, string codCtaRef, string cnpjEst)
            : base()
        {
            // DT_ALT arrives as a TimeSpan and becomes the DateTime that many ticks after the
            // DateTime default. For example, a TimeSpan of two days yields the default date plus
            // two days.
            DT_ALT = (new DateTime()).AddTicks(dtAlt.Ticks);
            COD_NAT_CC = codNatCc;
            IND_CTA = indCta;
            NIVEL = nivel;
            COD_CTA = codCta;
            NOME_CTA = nomeCta;
            COD_CTA_REF = codCtaRef;
            CNPJ_EST = cnpjEst;
        }

        /// <summary>
        /// Sets only COD_CTA. DT_ALT stays the default DateTime, NIVEL stays 0 and the other
        /// strings stay null, yet Layout still formats all of them.
        /// </summary>
        public Registro0500Default(string codCta) : base()
        {
            COD_CTA = codCta;
        }

        //properties
        public override string REG
        {
            get { return "0500"; }
        }

        public DateTime DT_ALT { get; }
        public string COD_NAT_CC { get; }
        public string IND_CTA { get; }
        public int NIVEL { get; }
        public string COD_CTA { get; }
        public string NOME_CTA { get; }
        public string COD_CTA_REF { get; }
        public string CNPJ_EST { get; }


        public override string Layout()
        {
            // No Trim is applied, so the line keeps any outer whitespace. CNPJ_EST, a string, goes
            // through the numeric formatter with size 14.
            return
                (Formatos.FormatarAlfanumericoEfdContribuicoes(REG, 4) +
                 Formatos.FormatarDataEfdContribuicoes(DT_ALT) +
                 Formatos.FormatarAlfanumericoEfdContribuicoes(COD_NAT_CC, 2) +
                 Formatos.FormatarAlfanumericoEfdContribuicoes(IND_CTA, 1) +
                 Formatos.FormatarNumericoEfdContribuicoes(NIVEL, 5) +
                 Formatos.FormatarAlfanumericoEfdContribuicoes(COD_CTA, 255) +
                 Formatos.FormatarAlfanumericoEfdContribuicoes(NOME_CTA, 60) +
                 Formatos.FormatarAlfanumericoEfdContribuicoes(COD_CTA_REF, 60) +
                 Formatos.FormatarNumericoEfdContribuicoes(CNPJ_EST, 14)
                 + Functions.Formatos.Delimitador);
        }
    }
}
