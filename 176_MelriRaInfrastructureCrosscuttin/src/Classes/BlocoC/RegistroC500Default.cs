/*
 * Holds the fields of one C500 document record and owns two child lists, RegistroC501 and
 * RegistroC505. Layout emits only this record's own line. Contador adds the children's counts to
 * the base count. Several getters check their values and add messages to the inherited Erros
 * collection whenever they are read, so calling Layout also validates the record. Children are
 * built with the Criar methods and must then be passed to the matching Adicionar method to become
 * part of the record.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Functions;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.BlocoC;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;


namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Classes.BlocoC
{
    public class RegistroC500Default : Registro, IRegistroC500
    {
        private string _codPart;
        private string _codMod;
        /// <summary>
        /// Backing value for COD_SIT. Its default enum value is stored until a caller assigns one.
        /// </summary>
        private SituacaoDoDocumentoFiscal _codSit;
        private Int64 _numDoc;
        private DateTime _dtDoc;
        private decimal _vlDoc;
        private string _chvDoce;

        /// <summary>
        /// The constructor creates both child lists, so the Adicionar methods can append to them
        /// straight away without a null check.
        /// </summary>
        public RegistroC500Default()
        {
            RegistroC501 = new List<IRegistroC501>();
            RegistroC505 = new List<IRegistroC505>();
        }

        public override ArquivoTipo.TipoDeOcorrencia Ocorrencia => ArquivoTipo.TipoDeOcorrencia.Obrigatorio;

        public override string REG => "C500";

        public virtual string COD_PART
        {
            get
            {
                // Null, empty and whitespace-only participant codes all add the error.
                if (String.IsNullOrWhiteSpace(_codPart))
                {
                    Erros.Add("Campo Código do participante não foi informado.");
                }

                return _codPart;
            }
            set { _codPart = value; }
        }

        public virtual string COD_MOD
        {
            get
            {
                // Only the model codes listed in this string pass the check, as decided by
                // HelperString.StringIn. Any other value adds the error but is still returned and
                // written.
                if (!HelperString.StringIn(_codMod, "06-28-29-55"))
                {
                    Erros.Add("Campo Código do modelo inválido para o registro.");
                }

                return _codMod;
            }
            set { _codMod = value; }
        }

        public virtual SituacaoDoDocumentoFiscal COD_SIT
        {
            get
            {
                // The two situations DocumentoCancelado and Denegado are reported as invalid for
                // this record. Every other situation passes.
                if (_codSit == SituacaoDoDocumentoFiscal.DocumentoCancelado ||
                    _codSit == SituacaoDoDocumentoFiscal.Denegado)
                {
                    Erros.Add("Campo Código da situação inválido para o registro.");
                }

                return _codSit;
            }
            set { _codSit = value; }
        }

        public virtual string SER { get; set; }
        public virtual string SUB { get; set; }

        public virtual Int64 NUM_DOC
        {
            get
            {
                // The default of zero means NUM_DOC was never set, so zero adds the error.
                if (_numDoc.Equals(0))
                {
                    Erros.Add("Campo Número do documento não foi informado.");
                }

                return _numDoc;
            }
            set { _numDoc = value; }
        }

        public virtual DateTime DT_DOC
        {
            get
            {
                // An unset DateTime holds DateTime.MinValue, so comparing the date part to it
                // finds a date that was never assigned.
                if (_dtDoc.Date == DateTime.MinValue)
                {
                    Erros.Add("Campo Data do documento não foi informado.");
                }

                return _dtDoc;
            }
            set { _dtDoc = value; }
        }

        public virtual DateTime? DT_ENT { get; set; }

        public virtual decimal VL_DOC
        {
            get
            {
                // Zero and negative totals both add the error.
                if (_vlDoc <= decimal.Zero)
                {
                    Erros.Add("Campo Valor total do documento fiscal inválido ou igual a zero.");
                }


                return _vlDoc;
            }
            set { _vlDoc = value; }
        }

        public virtual decimal? VL_ICMS { get; set; }

        public virtual String COD_INF { get; set; }

        public virtual decimal? VL_PIS { get; set; }

        public virtual decimal? VL_COFINS { get; set; }

        public virtual string CHV_DOCe
        {
            get
            {
                // The stored key is returned only when COD_MOD is "55" or "66". For any other
                // model the key field is emitted empty. For example, with COD_MOD "06" and a key
                // assigned, Layout writes an empty key. These two reads of COD_MOD also run its
                // model check.
                if (COD_MOD.Equals("55") ||
                    COD_MOD.Equals("66"))
                {
                    return _chvDoce;
                }

                return string.Empty;
            }
            set { _chvDoce = value; }
        }

        #region [ RegistroC501 ]

        public virtual List<IRegistroC501> RegistroC501 { get; set; }

        /// <summary>
        /// Creates a child record but does not attach it. The caller fills it and then passes it to
        /// AdicionarRegistroC501.
        /// </summary>
        public virtual IRegistroC501 CriarRegistroC501()
        {
            return new RegistroC501Default();
        }

        public virtual void AdicionarRegistroC501(IRegistroC501 registroC501)
        {
            RegistroC501.Add(registroC501);
        }

        #endregion

        #region [ RegistroC505 ]

        public virtual List<IRegistroC505> RegistroC505 { get; set; }

        /// <summary>
        /// Creates a child record without adding it to RegistroC505. AdicionarRegistroC505 attaches
        /// it.
        /// </summary>
        public virtual IRegistroC505 CriarRegistroC505()
        {
            return new RegistroC505Default();
        }

        public virtual void AdicionarRegistroC505(IRegistroC505 registroC505)
        {
            RegistroC505.Add(registroC505);
        }


        #endregion

        /// <summary>
        /// Builds only this record's line from the fields, in the order of the terms below. COD_SIT
        /// is written as its integer value, with the left direction and '0' as the padding
        /// arguments. Every validating getter runs during this call.
        /// </summary>
        public override string Layout()
        {
            return (string.Empty +
                    Formatos.FormatarAlfanumericoEfdContribuicoes(REG, 4, true) +
                    Formatos.FormatarAlfanumericoEfdContribuicoes(COD_PART, 60, true) +
                    Formatos.FormatarAlfanumericoEfdContribuicoes(COD_MOD, 2, true) +
                    Formatos.FormatarAlfanumericoEfdContribuicoes((int)COD_SIT, 2, Direcao.Esquerda, '0') +
                    Formatos.FormatarAlfanumericoEfdContribuicoes(SER, 4, true) +
                    Formatos.FormatarAlfanumericoEfdContribuicoes(SUB, 3, true) +
                    Formatos.FormatarAlfanumericoEfdContribuicoes(NUM_DOC, 9) +
                    Formatos.FormatarDataEfdContribuicoes(DT_DOC) +
                    Formatos.FormatarDataEfdContribuicoes(DT_ENT) +
                    Formatos.FormatarNumericoEfdContribuicoes(VL_DOC, 0, 2, true) +
                    Formatos.FormatarNumericoEfdContribuicoes(VL_ICMS, 0, 2, true) +
                    Formatos.FormatarAlfanumericoEfdContribuicoes(COD_INF, 6, true) +
                    Formatos.FormatarNumericoEfdContribuicoes(VL_PIS, 0, 2, true) +
                    Formatos.FormatarNumericoEfdContribuicoes(VL_COFINS, 0, 2, true) +
                    Formatos.FormatarAlfanumericoEfdContribuicoes(CHV_DOCe, 44, true) +
                    Formatos.Delimitador).Trim();
        }

        /// <summary>
        /// The count is this record's base count plus the count each child reports, and a null list
        /// adds zero. For example, two C501 children and one C505 child that each report 1 give
        /// base.Contador + 3.
        /// </summary>
        public override int Contador =>
            base.Contador +
            (RegistroC501 == null ? 0 : RegistroC501.Sum(r => r.Contador)) +
            (RegistroC505 == null ? 0 : RegistroC505.Sum(r => r.Contador));
    }
}
