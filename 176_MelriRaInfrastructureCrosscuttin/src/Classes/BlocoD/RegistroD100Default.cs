/*
 * Holds one transport document line (D100) and its D101 and D105 children, and writes it as a
 * delimited line. Most fields keep a private backing value, and their getters do the checking. A
 * getter may add a message to Erros, or replace the value with null or a default when COD_SIT is
 * DocumentoCancelado. Validation therefore happens when the properties are read, mainly inside
 * Layout. Several getters read COD_SIT, so set the situation before calling Layout. Contador adds
 * this line to the counts of both child lists.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Functions;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.BlocoD;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Classes.BlocoD
{
    public sealed class RegistroD100Default : Registro, IRegistroD100
    {
        /// <summary>
        /// Backing fields for the properties whose getters check or rewrite the value. Properties
        /// without custom logic use auto-properties instead.
        /// </summary>
        private TipoDeOperacao _indOper;
        private string _codPart;
        private string _codMod;
        private SituacaoDoDocumentoFiscal _codSit;
        private int _numDoc;
        private string _chvCte;
        private DateTime? _dtDoc;
        private DateTime? _dtAp;
        private TipoCte? _tpCTe;
        private string _chvCteRef;
        private decimal? _vlDoc;
        private decimal? _vlServ;

        public RegistroD100Default()
        {
            RegistroD101 = new List<IRegistroD101>();
            RegistroD105 = new List<IRegistroD105>();
        }
        public override ArquivoTipo.TipoDeOcorrencia Ocorrencia
        {
            get { return ArquivoTipo.TipoDeOcorrencia.Opcional; }
        }
        public override string REG
        {
            get { return "D100"; }
        }
        public TipoDeOperacao IND_OPER
        {
            get
            {
                // Any value other than Entrada records an error, but the stored value is still
                // returned and written.
                if (this._indOper != TipoDeOperacao.Entrada)
                    Erros.Add("Campo Indicador do tipo de operação inválido.");
                return this._indOper;
            }
            set
            {
                this._indOper = value;
            }
        }
        public EmitenteDoDocumentoFiscal IND_EMIT { get; set; }
        public string COD_PART 
        {
            get
            {
                // A null or whitespace participant code records an error and is returned
                // unchanged.
                if (string.IsNullOrWhiteSpace(this._codPart))
                    Erros.Add("Campo Código do participante não foi informado.");
                return this._codPart;
            }
            set { this._codPart = value; }
        }
        public string COD_MOD 
        {
            get
            {
                if (!HelperString.StringIn(this._codMod, new string[] { "07-08-8B-09-10-11-26-27-57" }))
                    Erros.Add("Campo Código do modelo inválido para o registro.");
                return this._codMod;
            }
            set { this._codMod = value; }
        }
        public SituacaoDoDocumentoFiscal COD_SIT 
        {
            get
            {
                // Denegado and NumeracaoInutilizada are rejected here. DT_DOC, DT_A_P, TP_CTe,
                // VL_DOC and VL_SERV all read COD_SIT, so a rejected situation adds this message
                // again on each of those reads.
                if (this._codSit == SituacaoDoDocumentoFiscal.Denegado || this._codSit == SituacaoDoDocumentoFiscal.NumeracaoInutilizada)
                    Erros.Add("Campo Código da situação inválido para o registro.");
                return this._codSit;
            }
            set { this._codSit = value; }
        }
        public string SER { get; set; }
        public string SUB { get; set; }
        public int NUM_DOC
        {
            get
            {
                // Zero counts as not informed; negative numbers pass this check.
                if (this._numDoc.Equals(0))
                    Erros.Add("Campo Número do documento não foi informado.");
                return this._numDoc;
            }
            set { this._numDoc = value; }
        }
        public string CHV_CTE
        {
            get
            {
                // The key is required unless the situation is NumeracaoInutilizada. That situation
                // is itself rejected by COD_SIT, so in practice a blank key always records an
                // error.
                if (this._codSit != SituacaoDoDocumentoFiscal.NumeracaoInutilizada && string.IsNullOrWhiteSpace(this._chvCte))
                    Erros.Add("Campo Chave da CTe não foi informado.");
                return this._chvCte;
            }
            set
            {
                this._chvCte = value;
            }
        }
        public DateTime? DT_DOC 
        {
            get
            {
                // For a cancelled document the date is hidden. Layout then writes an empty field
                // instead of a formatted date, although the stored value is kept.
                if (this.COD_SIT == SituacaoDoDocumentoFiscal.DocumentoCancelado)
                    return null;
                return this._dtDoc;
            }
            set
            {
                this._dtDoc = value;
            }
        }
        public DateTime? DT_A_P 
        {
            get
            {
                if (this.COD_SIT == SituacaoDoDocumentoFiscal.DocumentoCancelado)
                {
                    return null;
                }

                // Nullable.ToString returns an empty string when there is no value, so this acts
                // as a HasValue test. If _dtDoc is null, the lifted comparison is false and no
                // error is added. For example, 01/03 against a document date of 05/03 records the
                // error.
                if (!string.IsNullOrWhiteSpace(this._dtAp.ToString())
                    && this._dtAp < this._dtDoc)
                    Erros.Add("Campo Data de aquisição ou prestação não pode ser menor que a data do documento.");

                return string.IsNullOrWhiteSpace(this._dtAp.ToString()) ? null : this._dtAp;
            }
            set
            {
                this._dtAp = value;
            }
        }
        public TipoCte? TP_CTe 
        {
            get
            {
                if (this.COD_SIT == SituacaoDoDocumentoFiscal.DocumentoCancelado)
                    return null;

                // Only model 57 keeps the stored type. Any other model yields TipoCte.Outros,
                // which Layout writes as an empty field, so for model 07 the field is blank even
                // when Normal was set.
                return !HelperString.StringIn(_codMod, new[] { "57" }) ? TipoCte.Outros : _tpCTe;
            }
            set { this._tpCTe = value; }
        }
        public string CHV_CTE_REF
        {
            get
            {
                // This checks the raw _tpCTe, not TP_CTe. A Normal or Substituto type clears the
                // reference key even when the model override turns the written type into Outros.
                if (this._tpCTe != null && (this._tpCTe.Equals(TipoCte.Normal) || this._tpCTe.Equals(TipoCte.Substituto)))
                    return string.Empty;

                return this._chvCteRef;
            }
            set
            {
                this._chvCteRef = value;
            }
        }
        public decimal? VL_DOC 
        {
            get
            {
                if (this.COD_SIT == SituacaoDoDocumentoFiscal.DocumentoCancelado)
                    return null;

                // A null value compares as false, so a missing total records no error and is
                // written as an empty field.
                if (this._vlDoc < 0)
                    Erros.Add("Campo Valor total do documento fiscal inválido.");

                return this._vlDoc;
            }
            set { this._vlDoc = value; }
        }
        public decimal? VL_DESC { get; set; }
        public ModalidadeFrete? IND_FRT { get; set; }
        public decimal? VL_SERV 
        {
            get
            {
                if (this.COD_SIT == SituacaoDoDocumentoFiscal.DocumentoCancelado)
                    return null;

                // The same rules as VL_DOC apply: cancelled returns null, negative records an
                // error, and null passes silently.
                if (this._vlServ < 0)
                    Erros.Add("Campo Valor total da prestação de serviço inválido.");

                return this._vlServ;
            }
            set { this._vlServ = value; }
        }
        public decimal? VL_BC_ICMS { get; set; }
        public decimal? VL_ICMS { get; set; }
        public decimal? VL_NT { get; set; }
        public string COD_INF { get; set; }
        public string COD_CTA { get; set; }

        public List<IRegistroD101> RegistroD101 { get; set; }

        public IRegistroD101 CriarRegistroD101()
        {
            return new RegistroD101Default();
        }
        public void AdicionarRegistroD101(IRegistroD101 registroD101)
        {
            RegistroD101.Add(registroD101);
        }

        public List<IRegistroD105> RegistroD105 { get; set; }

        public IRegistroD105 CriarRegistroD105()
        {
            return new RegistroD105Default();
        }
        public void AdicionarRegistroD105(IRegistroD105 registroD105)
        {
            RegistroD105.Add(registroD105);
        }

        public override string Layout()
        {
            var sb = new StringBuilder();
            // Fields are concatenated in the fixed layout order, and each getter runs here, so
            // Erros fills as a side effect. DT_DOC, DT_A_P, VL_DOC, IND_FRT and VL_SERV switch to
            // an empty one-character field when null. TP_CTe writes its numeric code only for a
            // type other than Outros.
            sb.Append(string.Empty
                + Formatos.FormatarAlfanumericoEfdContribuicoes(REG, 4, true)
                + Formatos.FormatarNumericoEfdContribuicoes(((int)IND_OPER), 1)
                + Formatos.FormatarNumericoEfdContribuicoes(((int)IND_EMIT), 1)
                + Formatos.FormatarAlfanumericoEfdContribuicoes(COD_PART, 60, true)
                + Formatos.FormatarAlfanumericoEfdContribuicoes(COD_MOD, 2, true)
                + Formatos.FormatarAlfanumericoEfdContribuicoes(((int)COD_SIT), 2, Direcao.Esquerda, '0')
                + Formatos.FormatarAlfanumericoEfdContribuicoes(SER, 4, true)
                + Formatos.FormatarAlfanumericoEfdContribuicoes(SUB, 3, true)
                + Formatos.FormatarAlfanumericoEfdContribuicoes(NUM_DOC, 9)
                + Formatos.FormatarAlfanumericoEfdContribuicoes(CHV_CTE, 44, true)
                + (DT_DOC != null ? Formatos.FormatarDataEfdContribuicoes(DT_DOC) : Formatos.FormatarAlfanumericoEfdContribuicoes(string.Empty, 1, true))
                + (DT_A_P != null ? Formatos.FormatarDataEfdContribuicoes(DT_A_P) : Formatos.FormatarAlfanumericoEfdContribuicoes(string.Empty, 1, true))
                + Formatos.FormatarAlfanumericoEfdContribuicoes((TP_CTe != null && TP_CTe != TipoCte.Outros) ? ((int)TP_CTe).ToString(CultureInfo.InvariantCulture) : string.Empty, 1, true)
                + Formatos.FormatarAlfanumericoEfdContribuicoes(CHV_CTE_REF, 44, true)
                + (VL_DOC != null ? Formatos.FormatarNumericoEfdContribuicoes(VL_DOC, 0, 2, true) : Formatos.FormatarAlfanumericoEfdContribuicoes(string.Empty, 1, true))
                + Formatos.FormatarNumericoEfdContribuicoes(VL_DESC, 0, 2, true)
                + ((IND_FRT != null) ? Formatos.FormatarNumericoEfdContribuicoes(((int)IND_FRT), 1) : Formatos.FormatarNumericoEfdContribuicoes(string.Empty, 1, true))
                + ((VL_SERV != null) ? Formatos.FormatarNumericoEfdContribuicoes(VL_SERV, 0, 2, true) : Formatos.FormatarAlfanumericoEfdContribuicoes(string.Empty, 1, true))
                + Formatos.FormatarNumericoEfdContribuicoes(VL_BC_ICMS, 0, 2, true)
                + Formatos.FormatarNumericoEfdContribuicoes(VL_ICMS, 0, 2, true)
                + Formatos.FormatarNumericoEfdContribuicoes(VL_NT, 0, 2, true)
                + Formatos.FormatarAlfanumericoEfdContribuicoes(COD_INF, 6, true)
                + Formatos.FormatarAlfanumericoEfdContribuicoes(COD_CTA, 60, true)
              );

            // The trailing delimiter is appended before Trim, so only whitespace outside the built
            // line is removed.
            return (sb.Append(Formatos.Delimitador)).ToString().Trim();
        }
        public override int Contador
        {
            get
            {
                // Both child lists are null-checked, so a list replaced with null contributes 0.
                return base.Contador
                      + (RegistroD101 == null ? 0 : RegistroD101.Sum(r => r.Contador))
                      + (RegistroD105 == null ? 0 : RegistroD105.Sum(r => r.Contador));
            }
        }
    }
}
