/*
 * Holds one state tax rule as a set of values built up fluently: Criar gives an empty instance,
 * and each Com method writes one value and returns a fresh copy made by Build. Because each Com
 * method first sets the value on the instance it is called on, a chain such as
 * Criar().ComUf("SP").ComPercentualIcms(18) changes every intermediate instance and returns a last
 * copy holding both values. Chave and ChaveEcf then turn selected values into text keys.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual
{
    public class Regra
    {
        /// <summary>
        /// Used only by Criar, so a new rule starts with null strings, zero numbers and the default
        /// Tributacao value.
        /// </summary>
        private Regra()
        {
        }

        /// <summary>
        /// Called only from Build, which passes arguments by position; most parameters are
        /// decimals, so swapping two of them in either place still compiles but stores values in
        /// the wrong properties.
        /// </summary>
        private Regra(string uf,
                        decimal percentualicmspdv,
                        Tributacao tributacaoecf,
                        string codigosituacaotributaria,
                        decimal percentualicms,
                        decimal reducaobasecalculoicms,
                        decimal reducaobasecalculoicmsst,
                        decimal percentualicmsst,
                        decimal iva,
                        decimal fcp, 
                        string codigobeneficiofiscal,
                        decimal percentualdiferimento,
                        int cfopvenda,
                        string desonerado,
                        decimal icmsdesonerado,
                        int motivoIcmsDesonerado,
                        decimal reducaoBaseCalculoIcmsEfetivo,
                        decimal percentualIcmsEfetivo,
                        string amparoLegal)
        {
            Uf = uf;
            PercentualIcmsPdv = percentualicmspdv;
            TributacaoEcf = tributacaoecf;
            CodigoSituacaoTributaria = codigosituacaotributaria;
            PercentualIcms = percentualicms;
            ReducaoBaseCalculoIcms = reducaobasecalculoicms;
            ReducaoBaseCalculoIcmsSt = reducaobasecalculoicmsst;
            PercentualIcmsSt = percentualicmsst;
            Iva = iva;
            Fcp = fcp;
            CodigoBeneficioFiscal = codigobeneficiofiscal;
            PercentualDiferimento = percentualdiferimento;
            CfopVenda = cfopvenda;
            Desonerado = desonerado;
            IcmsDesonerado = icmsdesonerado;
            MotivoIcmsDesonerado = motivoIcmsDesonerado;
            ReducaoBaseCalculoIcmsEfetivo = reducaoBaseCalculoIcmsEfetivo;
            PercentualIcmsEfetivo = percentualIcmsEfetivo;
            AmparoLegal = amparoLegal;
        }

        public virtual string Uf { get; protected set; }

        public virtual decimal PercentualIcmsPdv { get; protected set; }

        public virtual Tributacao TributacaoEcf { get; protected set; }

        public virtual string CodigoSituacaoTributaria { get; protected set; }

        public virtual decimal PercentualIcms { get; protected set; }

        public virtual decimal ReducaoBaseCalculoIcms { get; protected set; }

        public virtual decimal ReducaoBaseCalculoIcmsSt { get; protected set; }

        public virtual decimal PercentualIcmsSt { get; protected set; }

        public virtual decimal Iva { get; protected set; }

        public virtual decimal Fcp { get; protected set; }

        public virtual string CodigoBeneficioFiscal { get; protected set; }

        public virtual decimal PercentualDiferimento { get; protected set; }

        public virtual int CfopVenda { get; protected set; }

        public virtual string Desonerado { get; protected set; }

        public virtual decimal IcmsDesonerado { get; protected set; }

        public virtual int MotivoIcmsDesonerado { get; protected set; }

        public virtual decimal ReducaoBaseCalculoIcmsEfetivo { get; protected set; }

        public virtual decimal PercentualIcmsEfetivo { get; protected set; }

        public virtual string AmparoLegal { get; protected set; }

        /// <summary>
        /// Copies every current property into a new instance, so the result no longer follows later
        /// changes made to this one, and changes to the result do not reach this one.
        /// </summary>
        protected virtual Regra Build()
        {
            Regra obj = new Regra(
                Uf,
                PercentualIcmsPdv,
                TributacaoEcf,
                CodigoSituacaoTributaria,
                PercentualIcms,
                ReducaoBaseCalculoIcms,
                ReducaoBaseCalculoIcmsSt,
                PercentualIcmsSt,
                Iva,
                Fcp,
                CodigoBeneficioFiscal,
                PercentualDiferimento,
                CfopVenda,
                Desonerado,
                IcmsDesonerado,
                MotivoIcmsDesonerado,
                ReducaoBaseCalculoIcmsEfetivo,
                PercentualIcmsEfetivo,
                AmparoLegal
            );
            return obj;
        }        

        /// <summary>
        /// The only public way to get an instance, since both constructors are private.
        /// </summary>
        public static Regra Criar()
        {
            return new Regra();
        }

        /// <summary>
        /// The assignment changes this instance before Build copies it, so a caller holding this
        /// instance also sees the new Uf.
        /// </summary>
        public virtual Regra ComUf(string uf)
        {
            Uf = uf;
            return Build();
        }

        public virtual Regra ComPercentualIcmsPdv(decimal percentualicmspdv)
        {
            PercentualIcmsPdv = percentualicmspdv;
            return Build();
        }

        public virtual Regra ComTributacaoEcf(Tributacao tributacaoecf)
        {
            TributacaoEcf = tributacaoecf;
            return Build();
        }

        public virtual Regra ComCodigoSituacaoTributaria(string codigosituacaotributaria)
        {
            CodigoSituacaoTributaria = codigosituacaotributaria;
            return Build();
        }

        /// <summary>
        /// Same pattern as ComUf: this instance takes the value, and the returned copy holds it
        /// together with every value set earlier in the chain.
        /// </summary>
        public virtual Regra ComPercentualIcms(decimal percentualicms)
        {
            PercentualIcms = percentualicms;
            return Build();
        }

        public virtual Regra ComReducaoBaseCalculoIcms(decimal reducaobasecalculoicms)
        {
            ReducaoBaseCalculoIcms = reducaobasecalculoicms;
            return Build();
        }

        public virtual Regra ComReducaoBaseCalculoIcmsSt(decimal reducaobasecalculoicmsst)
        {
            ReducaoBaseCalculoIcmsSt = reducaobasecalculoicmsst;
            return Build();
        }

        public virtual Regra ComPercentualIcmsSt(decimal percentualicmsst)
        {
            PercentualIcmsSt = percentualicmsst;
            return Build();
        }

        public virtual Regra ComIva(decimal iva)
        {
            Iva = iva;
            return Build();
        }

        public virtual Regra ComFcp(decimal fcp)
        {
            Fcp = fcp;
            return Build();
        }

        public virtual Regra ComCodigoBeneficioFiscal(string codigobeneficiofiscal)
        {
            CodigoBeneficioFiscal = codigobeneficiofiscal;
            return Build();
        }

        public virtual Regra ComPercentualDiferimento(decimal percentualdiferimento)
        {
            PercentualDiferimento = percentualdiferimento;
            return Build();
        }

        public virtual Regra ComCfopVenda(int cfopvenda)
        {
            CfopVenda = cfopvenda;
            return Build();
        }

        /// <summary>
        /// Desonerado is a string flag kept apart from IcmsDesonerado, the decimal amount set
        /// below; Chave uses only the amount.
        /// </summary>
        public virtual Regra ComDesonerado(string desonerado)
        {
            Desonerado = desonerado;
            return Build();
        }

        public virtual Regra ComIcmsDesonerado(decimal icmsdesonerado)
        {
            IcmsDesonerado = icmsdesonerado;
            return Build();
        }

        /// <summary>
        /// MotivoIcmsDesonerado is stored as a plain int and is not checked here.
        /// </summary>
        public virtual Regra ComMotivoIcmsDesonerado(int motivoIcmsDesonerado)
        {
            MotivoIcmsDesonerado = motivoIcmsDesonerado;
            return Build();
        }

        public virtual Regra ComReducaoBaseCalculoIcmsEfetivo(decimal reducaoBaseCalculoIcmsEfetivo)
        {
            ReducaoBaseCalculoIcmsEfetivo = reducaoBaseCalculoIcmsEfetivo;
            return Build();
        }

        public virtual Regra ComPercentualIcmsEfetivo(decimal percentualIcmsEfetivo)
        {
            PercentualIcmsEfetivo = percentualIcmsEfetivo;
            return Build();
        }

        /// <summary>
        /// AmparoLegal is stored but not part of Chave or ChaveEcf, so two rules differing only in
        /// it give equal keys.
        /// </summary>
        public virtual Regra ComAmparoLegal(string amparoLegal)
        {
            AmparoLegal = amparoLegal;
            return Build();
        }

        /// <summary>
        /// Joins the text that HelperEnum.RetornarDescricao returns for TributacaoEcf with
        /// PercentualIcmsPdv, with no separator between them; the decimal is formatted with the
        /// current culture.
        /// </summary>
        public virtual string ChaveEcf => $"{HelperEnum.RetornarDescricao(TributacaoEcf)}{PercentualIcmsPdv}";

        /// <summary>
        /// Concatenates fourteen values with no separators, leaving out PercentualIcmsPdv,
        /// TributacaoEcf, CodigoBeneficioFiscal, Desonerado and AmparoLegal. Decimals print with
        /// their own scale and the current culture, so for example Uf "SP",
        /// CodigoSituacaoTributaria "00" and PercentualIcms 18 begin the key with "SP0018", while
        /// PercentualIcms 18.00 gives "SP0018.00" and so a different key.
        /// </summary>
        public virtual string Chave => $"{Uf}{CodigoSituacaoTributaria}{PercentualIcms}{ReducaoBaseCalculoIcms}{ReducaoBaseCalculoIcmsSt}{PercentualIcmsSt}{Iva}{Fcp}{PercentualDiferimento}{CfopVenda}{IcmsDesonerado}{MotivoIcmsDesonerado}{ReducaoBaseCalculoIcmsEfetivo}{PercentualIcmsEfetivo}";
    }
}
