/*
 * Holds one set of tax characteristics as a mutable object, filled through chained "Com" setters
 * and read back as a single string key. Criar returns a blank instance and each setter writes one
 * property and returns the same instance, so a whole record is built in one expression. ObterChave
 * reads only part of the state, plus the key of the nested infPDV, so only those fields decide
 * whether two instances produce the same key. The setters do no validation and can be called in
 * any order.
 */
using System;
using System.Collections.Generic;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.SaneamentoGrades
{
    /// <summary>
    /// Every member is public virtual, so a subclass can override any property, setter or the key
    /// method. Nothing here enforces required fields or value ranges.
    /// </summary>
    public class CaracTrib
    {
        public virtual int codigo { get; set; }
        public virtual string finalidade { get; set; }
        public virtual string codRegra { get; set; }
        public virtual int codExcecao { get; set; }
        public virtual int cFOP { get; set; }
        public virtual string cST { get; set; }
        public virtual string cSOSN { get; set; }
        public virtual decimal aliqIcmsInterna { get; set; }
        public virtual decimal aliqIcmsInterestadual { get; set; }
        public virtual decimal reducaoBcIcms { get; set; }
        public virtual decimal reducaoBcIcmsSt { get; set; }
        public virtual decimal redBcICMsInterestadual { get; set; }
        public virtual decimal aliqIcmsSt { get; set; }
        public virtual decimal iVA { get; set; }
        public virtual decimal iVAAjust { get; set; }
        public virtual decimal fCP { get; set; }
        public virtual string codBenef { get; set; }
        public virtual decimal pDifer { get; set; }
        public virtual decimal pIsencao { get; set; }
        public virtual string antecipado { get; set; }
        public virtual string desonerado { get; set; }
        public virtual decimal pICMSDeson { get; set; }
        public virtual string motDesICMS { get; set; }
        public virtual string isento { get; set; }
        public virtual decimal pICMSEfet { get; set; }
        public virtual decimal pRedBCEfet { get; set; }
        public virtual string indDeduzDeson { get; set; }
        public virtual int tpCalcDifal { get; set; }
        public virtual string ampLegal { get; set; }
        /// <summary>
        /// These three references are null on a fresh instance until their setters run. Of them,
        /// only infPDV takes part in ObterChave.
        /// </summary>
        public virtual Protocolo Protocolo { get; set; }
        public virtual Convenio Convenio { get; set; }
        public virtual infPDV infPDV { get; set; }
        /// <summary>
        /// The three lists stay null until their setters are called. They are kept by reference,
        /// and none of them is read by ObterChave.
        /// </summary>
        public virtual IList<Pmpf> Pmpf { get; set; }
        public virtual IList<precoFabrica> precoFabrica { get; set; }
        public virtual IList<precoMaximoConsumidor> precoMaximoConsumidor { get; set; }
        public virtual string regraGeral { get; set; }
        public virtual string regimeEspecial { get; set; }

        /// <summary>
        /// Returns an instance with defaults: numeric properties are 0, strings and references are
        /// null. Callers are expected to chain the Com setters onto the result.
        /// </summary>
        public static CaracTrib Criar()
        {
            return new CaracTrib();
        }

        /// <summary>
        /// Each Com setter assigns its argument as given and returns this, so calls chain, for
        /// example Criar().ComCodigo(5).ComCFOP(5102). Calling a setter twice keeps the last value.
        /// </summary>
        public virtual CaracTrib ComCodigo(int codigo)
        {
            this.codigo = codigo;
            return this;
        }

        public virtual CaracTrib ComFinalidade(string finalidade)
        {
            this.finalidade = finalidade;
            return this;
        }

        public virtual CaracTrib ComCodRegra(string codRegra)
        {
            this.codRegra = codRegra;
            return this;
        }

        public virtual CaracTrib ComCodExcecao(int codExcecao)
        {
            this.codExcecao = codExcecao;
            return this;
        }

        public virtual CaracTrib ComCFOP(int cFOP)
        {
            this.cFOP = cFOP;
            return this;
        }

        public virtual CaracTrib ComCST(string cST)
        {
            this.cST = cST;
            return this;
        }

        public virtual CaracTrib ComCSOSN(string cSOSN)
        {
            this.cSOSN = cSOSN;
            return this;
        }

        public virtual CaracTrib ComAliqIcmsInterna(decimal aliqIcmsInterna)
        {
            this.aliqIcmsInterna = aliqIcmsInterna;
            return this;
        }

        public virtual CaracTrib ComAliqIcmsInterestadual(decimal aliqIcmsInterestadual)
        {
            this.aliqIcmsInterestadual = aliqIcmsInterestadual;
            return this;
        }

        public virtual CaracTrib ComReducaoBcIcms(decimal reducaoBcIcms)
        {
            this.reducaoBcIcms = reducaoBcIcms;
            return this;
        }

        public virtual CaracTrib ComReducaoBcIcmsSt(decimal reducaoBcIcmsSt)
        {
            this.reducaoBcIcmsSt = reducaoBcIcmsSt;
            return this;
        }

        public virtual CaracTrib ComRedBcICMsInterestadual(decimal redBcICMsInterestadual)
        {
            this.redBcICMsInterestadual = redBcICMsInterestadual;
            return this;
        }

        public virtual CaracTrib ComAliqIcmsSt(decimal aliqIcmsSt)
        {
            this.aliqIcmsSt = aliqIcmsSt;
            return this;
        }

        public virtual CaracTrib ComIVA(decimal iVA)
        {
            this.iVA = iVA;
            return this;
        }

        public virtual CaracTrib ComIVAAjust(decimal iVAAjust)
        {
            this.iVAAjust = iVAAjust;
            return this;
        }

        public virtual CaracTrib ComFCP(decimal fCP)
        {
            this.fCP = fCP;
            return this;
        }

        public virtual CaracTrib ComCodBenef(string codBenef)
        {
            this.codBenef = codBenef;
            return this;
        }

        public virtual CaracTrib ComPDifer(decimal pDifer)
        {
            this.pDifer = pDifer;
            return this;
        }

        public virtual CaracTrib ComPIsencao(decimal pIsencao)
        {
            this.pIsencao = pIsencao;
            return this;
        }

        public virtual CaracTrib ComAntecipado(string antecipado)
        {
            this.antecipado = antecipado;
            return this;
        }

        public virtual CaracTrib ComDesonerado(string desonerado)
        {
            this.desonerado = desonerado;
            return this;
        }

        public virtual CaracTrib ComPICMSDeson(decimal pICMSDeson)
        {
            this.pICMSDeson = pICMSDeson;
            return this;
        }

        public virtual CaracTrib ComMotDesICMS(string motDesICMS)
        {
            this.motDesICMS = motDesICMS;
            return this;
        }

        public virtual CaracTrib ComIsento(string isento)
        {
            this.isento = isento;
            return this;
        }

        public virtual CaracTrib ComPICMSEfet(decimal pICMSEfet)
        {
            this.pICMSEfet = pICMSEfet;
            return this;
        }

        public virtual CaracTrib ComPRedBCEfet(decimal pRedBCEfet)
        {
            this.pRedBCEfet = pRedBCEfet;
            return this;
        }

        public virtual CaracTrib ComIndDeduzDeson(string indDeduzDeson)
        {
            this.indDeduzDeson = indDeduzDeson;
            return this;
        }

        public virtual CaracTrib ComTpCalcDifal(int tpCalcDifal)
        {
            this.tpCalcDifal = tpCalcDifal;
            return this;
        }

        public virtual CaracTrib ComAmpLegal(string ampLegal)
        {
            this.ampLegal = ampLegal;
            return this;
        }

        public virtual CaracTrib ComProtocolo(Protocolo protocolo)
        {
            this.Protocolo = protocolo;
            return this;
        }

        public virtual CaracTrib ComConvenio(Convenio convenio)
        {
            this.Convenio = convenio;
            return this;
        }

        public virtual CaracTrib ComInfPDV(infPDV infPDV)
        {
            this.infPDV = infPDV;
            return this;
        }

        /// <summary>
        /// Stores the caller's list itself, not a copy. Later additions or removals on that list
        /// show up in this object.
        /// </summary>
        public virtual CaracTrib ComPmpf(IList<Pmpf> pmps)
        {
            this.Pmpf = pmps;
            return this;
        }

        /// <summary>
        /// Like ComPmpf, this keeps the reference to the caller's list.
        /// </summary>
        public virtual CaracTrib ComPrecoFabrica(IList<precoFabrica> precosFabrica)
        {
            this.precoFabrica = precosFabrica;
            return this;
        }

        public virtual CaracTrib ComPrecoMaximoConsumidor(IList<precoMaximoConsumidor> precosMaximosConsumidor)
        {
            this.precoMaximoConsumidor = precosMaximosConsumidor;
            return this;
        }

        public virtual CaracTrib ComRegraGeral(string regraGeral)
        {
            this.regraGeral = regraGeral;
            return this;
        }

        public virtual CaracTrib ComRegimeEspecial(string regimeEspecial)
        {
            this.regimeEspecial = regimeEspecial;
            return this;
        }

        /// <summary>
        /// Builds the key in three parts and joins them. The fields codRegra, codExcecao,
        /// reducaoBcIcmsSt, ampLegal, Protocolo, Convenio, the three lists and regimeEspecial are
        /// not part of it, so changing only those leaves the key unchanged.
        /// </summary>
        public virtual String ObterChave()
        {
            // Writes identifiers and rates back to back with no separator. Decimals use "G29",
            // which drops trailing zeros, so 18.00m and 18m both give "18" and 4.50m gives "4.5".
            // The decimal separator comes from the current culture, so 4.5 may appear as "4,5".
            // Null strings such as cSOSN are written as empty text.
            String caminho1 = String.Format("{0}{1}{2}{3}{4}{5}{6}{7}{8}{9}{10}", this.codigo, this.finalidade, this.cFOP, this.cST, this.cSOSN, this.aliqIcmsInterna.ToString("G29"), this.aliqIcmsInterestadual.ToString("G29"), this.reducaoBcIcms.ToString("G29"), this.redBcICMsInterestadual.ToString("G29"), this.aliqIcmsSt.ToString("G29"), this.iVA.ToString("G29"));
            // Continues with the remaining adjustment percentages and flags, formatted the same
            // way. The integer tpCalcDifal is written with its default format, for example 2
            // becomes "2".
            String caminho2 = String.Format("{0}{1}{2}{3}{4}{5}{6}{7}{8}{9}{10}{11}{12}{13}", this.iVAAjust.ToString("G29"), this.fCP.ToString("G29"), this.codBenef, this.pDifer.ToString("G29"), this.pIsencao.ToString("G29"), this.antecipado, this.desonerado, this.pICMSDeson.ToString("G29"), this.motDesICMS, this.isento, this.pICMSEfet.ToString("G29"), this.pRedBCEfet.ToString("G29"), this.indDeduzDeson, this.tpCalcDifal);
            // A null infPDV adds nothing to the key, which leaves regraGeral directly after the
            // second part. A present infPDV adds the result of its own ObterChave.
            String caminho3 = String.Format("{0}{1}", this.infPDV != null ? this.infPDV.ObterChave() : string.Empty, this.regraGeral);
            // Joins the parts in fixed order: caminho1, then caminho2, then caminho3. Reordering
            // them would change every key produced.
            return String.Concat(caminho1, caminho2, caminho3);
        }
    }
}
