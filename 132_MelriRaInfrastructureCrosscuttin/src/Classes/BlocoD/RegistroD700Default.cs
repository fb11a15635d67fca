/*
 * Models a D700 document header together with its list of D730 analytical children. Several
 * getters validate their backing field whenever they are read and add a message to the inherited
 * Erros list, while still returning the stored value. Layout reads the properties in the file's
 * field order, so producing the line also runs the checks. Child lines are made with
 * CriarRegistroD730 and attached with AdicionarRegistroD730. Contador adds the children's counts
 * to this record's own count.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoD;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.BlocoD
{
    public class RegistroD700Default : Registro, IRegistroD700
    {
        /// <summary>
        /// The child list starts empty so that AdicionarRegistroD730 can add to it straight away.
        /// </summary>
        public RegistroD700Default()
        {
            RegistroD730 = new List<IRegistroD730>();
        }

        public override ArquivoTipo.TipoDeOcorrencia Ocorrencia
        {
            get { return ArquivoTipo.TipoDeOcorrencia.Opcional; }
        }

        public override string REG
        {
            get { return "D700"; }
        }

        public virtual TipoDeOperacao IND_OPER { get; set; }
        public virtual EmitenteDoDocumentoFiscal IND_EMIT { get; set; }

        private string _codPart;
        public virtual string COD_PART
        {            
            get
            {
                // A null, empty or whitespace-only code is reported. The value is still returned
                // unchanged.
                if (String.IsNullOrWhiteSpace(_codPart))
                    Erros.Add("Campo Código do participante não foi informado.");

                return _codPart;
            }
            set { _codPart = value; }
        }

        private string _codMod;
        public virtual string COD_MOD
        {            
            get
            {
                // Accepts only "62" as the model code, as tested by StringIn. Any other value,
                // including null, gets a message.
                if (!_codMod.StringIn("62"))
                {
                    Erros.Add("Campo Código do modelo inválido para o registro.");
                }

                return _codMod;
            }
            set { _codMod = value; }
        }
        
        private SituacaoDoDocumentoFiscal _codSit;
        public virtual SituacaoDoDocumentoFiscal COD_SIT
        {           
            get
            {
                // Four situations are reported as not allowed in this record. Any other situation,
                // including the enum's default, passes without a message.
                switch (_codSit)
                {
                    case SituacaoDoDocumentoFiscal.EscrituracaoExtemporaneaDeDocumentoCancelado:
                    case SituacaoDoDocumentoFiscal.Denegado:
                    case SituacaoDoDocumentoFiscal.RegimeEspecialOuNormaEspecifica:
                    case SituacaoDoDocumentoFiscal.NumeracaoInutilizada:
                        Erros.Add("Campo Código da situação inválido para o registro.");
                        break;
                }

                return _codSit;
            }
            set { _codSit = value; }
        }

        public virtual string SER { get; set; }

        private long _numDoc;
        public virtual long NUM_DOC
        {           
            get
            {
                // Zero, which is the unset default, is treated as not informed.
                if (_numDoc.Equals(0L))
                {
                    Erros.Add("Campo Número do documento não foi informado.");
                }
                return _numDoc;
            }
            set { _numDoc = value; }
        }

        private DateTime _dtDoc;
        public virtual DateTime DT_DOC
        {           
            get
            {
                // Comparing the date part with DateTime.MinValue catches a field that was never
                // set, since that equals default(DateTime).
                if (_dtDoc.Date == DateTime.MinValue.Date)
                {
                    Erros.Add("Campo Data do documento não foi informado.");
                }

                return _dtDoc;
            }
            set { _dtDoc = value; }
        }

        private DateTime _dtES;
        public virtual DateTime DT_E_S
        {            
            get
            {
                // Follows the same rule as DT_DOC: a never-set date is reported.
                if (_dtES.Date == DateTime.MinValue.Date)
                {
                    Erros.Add("Campo Data da aquisição/prestação não foi informado.");
                }

                return _dtES;
            }
            set { _dtES = value; }
        }

        private decimal _vlDoc;
        public virtual decimal VL_DOC
        {           
            get
            {
                // A negative total is reported, while zero is accepted.
                if (_vlDoc < 0)
                    Erros.Add("Campo Valor total do documento fiscal inválido.");

                return _vlDoc;
            }
            set { _vlDoc = value; }
        }

        public virtual decimal? VL_DESC { get; set; }
        private decimal _vlServ;

        public virtual decimal VL_SERV
        {            
            get
            {
                // A negative service total is reported, while zero is accepted.
                if (_vlServ < 0)
                    Erros.Add("Campo Valor total da prestação de serviço inválido.");

                return _vlServ;
            }
            set { _vlServ = value; }
        }

        public virtual decimal? VL_SERV_NT { get; set; }
        public virtual decimal? VL_TERC { get; set; }
        public virtual decimal? VL_DA { get; set; }
        public virtual decimal? VL_BC_ICMS { get; set; }
        public virtual decimal? VL_ICMS { get; set; }
        public virtual string COD_INF { get; set; }
        public virtual decimal? VL_PIS { get; set; }
        public virtual decimal? VL_COFINS { get; set; }
        public virtual string CHV_DOCe { get; set; }
        public virtual string FIN_DOCe { get; set; }
        public string TIP_FAT { get; set; }
        public virtual string COD_MOD_DOC_REF { get; set; }
        public virtual string CHV_DOCe_REF { get; set; }
        public string HASH_DOC_REF { get; set; }
        public string SER_DOC_REF { get; set; }
        public decimal NUM_DOC_REF { get; set; }
        public virtual DateTime MES_DOC_REF { get; set; }
        public virtual string COD_MUN_DEST { get; set; }
        public decimal DED { get; set; }
        public virtual List<IRegistroD730> RegistroD730 { get; set; }

        /// <summary>
        /// Returns a new, unattached child. The caller must pass it to AdicionarRegistroD730, or it
        /// will not be counted.
        /// </summary>
        public virtual IRegistroD730 CriarRegistroD730()
        {
            return new RegistroD730Default();
        }

        /// <summary>
        /// Appends the child to the list as given. Null and duplicates are not filtered out.
        /// </summary>
        public virtual void AdicionarRegistroD730(IRegistroD730 registroD730)
        {
            RegistroD730.Add(registroD730);
        }

        public override string Layout()
        {
            // MES_DOC_REF is written in month-year form through FormatoData.MmAaaa. NUM_DOC_REF
            // and DED are non-nullable, so they are always passed to the formatter with a value.
            return (string.Empty
                + REG.FormatarAlfanumericoSpedFiscal(4, true, true)
                + ((int)IND_OPER).FormatarAlfanumericoSpedFiscal(1)
                + ((int)IND_EMIT).FormatarAlfanumericoSpedFiscal(1)
                + COD_PART.FormatarAlfanumericoSpedFiscal(60, true, true)
                + COD_MOD.FormatarAlfanumericoSpedFiscal(2, true, true)
                + ((int)COD_SIT).FormatarAlfanumericoSpedFiscal(2, Direcao.Esquerda, '0')
                + SER.FormatarAlfanumericoSpedFiscal(0, true, true)
                + NUM_DOC.FormatarAlfanumericoSpedFiscal(9)
                + DT_DOC.FormatarDataSpedFiscal()
                + DT_E_S.FormatarDataSpedFiscal()
                + VL_DOC.FormatarNumericoSpedFiscal(0, 2, true)
                + VL_DESC.FormatarNumericoSpedFiscal(0, 2, true, true)
                + VL_SERV.FormatarNumericoSpedFiscal(0, 2, true)
                + VL_SERV_NT.FormatarNumericoSpedFiscal(0, 2, true, true)
                + VL_TERC.FormatarNumericoSpedFiscal(0, 2, true, true)
                + VL_DA.FormatarNumericoSpedFiscal(0, 2, true, true)
                + VL_BC_ICMS.FormatarNumericoSpedFiscal(0, 2, true, true)
                + VL_ICMS.FormatarNumericoSpedFiscal(0, 2, true, true)
                + COD_INF.FormatarAlfanumericoSpedFiscal(6, true, true)
                + VL_PIS.FormatarNumericoSpedFiscal(0, 2, true, true)
                + VL_COFINS.FormatarNumericoSpedFiscal(0, 2, true, true)
                + CHV_DOCe.FormatarAlfanumericoSpedFiscal(44, true, true)
                + FIN_DOCe.FormatarAlfanumericoSpedFiscal(1, true, true)
                + TIP_FAT.FormatarAlfanumericoSpedFiscal(1, true, true)
                + COD_MOD_DOC_REF.FormatarAlfanumericoSpedFiscal(2, true, true)
                + CHV_DOCe_REF.FormatarAlfanumericoSpedFiscal(44, true, true)
                + HASH_DOC_REF.FormatarAlfanumericoSpedFiscal(32, true, true)
                + SER_DOC_REF.FormatarAlfanumericoSpedFiscal(4, true, true)
                + NUM_DOC_REF.FormatarNumericoSpedFiscal(0, 9, true)
                + MES_DOC_REF.FormatarDataSpedFiscal(FormatoData.MmAaaa)
                + COD_MUN_DEST.FormatarNumericoSpedFiscal(7, true, true)
                + DED.FormatarNumericoSpedFiscal(0, 2, true)
                + Formatos.Delimitador).Trim();
        }

        public override int Contador
        {
            get
            {
                // A null child list counts as empty. For example, a base count of 1 plus two
                // children that each count 1 gives 3.
                return base.Contador + (RegistroD730 ?? new List<IRegistroD730>()).Sum(r => r.Contador);
            }
        }
    }
}
