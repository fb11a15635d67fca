/*
 * Models the C460 record for a document issued by ECF, under C405, which owns a list of C470 item
 * records. Getters validate the model code, situation, number, date, value and CPF/CNPJ when read,
 * so Layout both builds the line and fills Erros. VL_DOC depends on COD_SIT: a cancelled document
 * yields null, which Layout writes as an empty field. Contador adds the C470 counts to the base
 * count.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoC;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Validation;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.BlocoC
{
    /// <summary>
    /// C460 - Documento Fiscal Emitido por ECF (código 02, 2D e 60)
    /// </summary>
    public class RegistroC460Default : Registro, IRegistroC460
    {
        /// <summary>
        /// The empty list lets AdicionarRegistroC470 and the Contador sum work without further
        /// setup.
        /// </summary>
        public RegistroC460Default()
        {
            RegistroC470 = new List<IRegistroC470>();
        }

        public override ArquivoTipo.TipoDeOcorrencia Ocorrencia => ArquivoTipo.TipoDeOcorrencia.Opcional;

        public override string REG => "C460";

        private string _codMod;
        public virtual string COD_MOD
        {
            get
            {
                // Validity depends on what HelperString.StringIn reports for the value against the
                // list "02-2D-60". A code that fails is still returned and written.
                if (!HelperString.StringIn(_codMod, "02-2D-60"))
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
                // Situations not listed here pass without error, including DocumentoCancelado, which VL_DOC
                // handles separately.
                switch (_codSit)
                {
                    case SituacaoDoDocumentoFiscal.NumeracaoInutilizada:
                    case SituacaoDoDocumentoFiscal.Denegado:
                        Erros.Add("Campo Código da situação inválido para o registro.");
                        break;
                }
                return _codSit;
            }
            set { _codSit = value; }
        }

        private int _numDoc;
        public virtual int NUM_DOC
        {
            get
            {
                // Only zero is treated as missing; negative numbers pass this check.
                if (_numDoc.Equals(0))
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
                // An unassigned DateTime equals DateTime.MinValue, so this catches a date that was
                // never set.
                if (_dtDoc.Date == DateTime.MinValue.Date)
                {
                    Erros.Add("Campo Data do documento não foi informado.");
                }

                return _dtDoc;
            }
            set { _dtDoc = value; }
        }

        private decimal? _vlDoc;
        public virtual decimal? VL_DOC
        {
            get
            {
                // This line reads COD_SIT, so every read of VL_DOC also runs the COD_SIT check. A
                // cancelled document returns null whatever value was stored.
                if(COD_SIT == SituacaoDoDocumentoFiscal.DocumentoCancelado) return null;

                // A lifted comparison with a null _vlDoc is false, so an unset value adds no error
                // and returns null. For example, _vlDoc 0 adds the error, while 12.50 does not.
                if (_vlDoc <= 0)
                {
                    Erros.Add("Campo Valor total do documento fiscal inválido ou igual a zero.");
                }

                return _vlDoc;
            }
            set { _vlDoc = value; }
        }   

        public virtual decimal? VL_PIS { get; set; }
        public virtual decimal? VL_COFINS { get; set; }

        private string _cpfCnpj;
        public virtual string CPF_CNPJ
        {
            get
            {
                // A blank value returns string.Empty without validation, so only non-blank values
                // go through ValidadorCPFCNPJ.
                if (string.IsNullOrWhiteSpace(_cpfCnpj)) return string.Empty;

                if (!ValidadorCPFCNPJ.ValidarCpfCnpj(_cpfCnpj))
                {
                    Erros.Add("Campo CNPJ/CPF inválido.");
                }

                return _cpfCnpj;
            }
            set { _cpfCnpj = value; }
        }

        public virtual string NOM_ADQ { get; set; }

        public virtual List<IRegistroC470> RegistroC470 { get; set; }
        /// <summary>
        /// Returns an unattached child, which is only written and counted after
        /// AdicionarRegistroC470.
        /// </summary>
        public virtual IRegistroC470 CriarRegistroC470()
        {
            return new RegistroC470Default();
        }
        public virtual void AdicionarRegistroC470(IRegistroC470 registroC470)
        {
            RegistroC470.Add(registroC470);
        }

        public override string Layout()
        {
            // COD_SIT is written as its integer enum value. VL_DOC is evaluated twice, once for
            // HasValue and once for formatting. When it is null, a blank alphanumeric field of
            // width 1 is written instead of a number.
            var layout =
                string.Empty +
                Formatos.FormatarAlfanumericoSpedFiscal(REG, 4, true) +  
                Formatos.FormatarAlfanumericoSpedFiscal(COD_MOD, 2, true) + 
                Formatos.FormatarAlfanumericoSpedFiscal((int)COD_SIT, 2, Direcao.Esquerda,'0') +
                Formatos.FormatarAlfanumericoSpedFiscal(NUM_DOC, 6) + 
                Formatos.FormatarDataSpedFiscal(DT_DOC) +
                (VL_DOC.HasValue
                    ? Formatos.FormatarNumericoSpedFiscal(VL_DOC, 0, 2, true)
                    : Formatos.FormatarAlfanumericoSpedFiscal(string.Empty, 1, true)) +
                Formatos.FormatarNumericoSpedFiscal(VL_PIS, 0, 2, true) +
                Formatos.FormatarNumericoSpedFiscal(VL_COFINS, 0, 2, true) +
                Formatos.FormatarAlfanumericoSpedFiscal(CPF_CNPJ, 14, true) +
                Formatos.FormatarAlfanumericoSpedFiscal(NOM_ADQ, 60, true) +
                Formatos.Delimitador;

            return layout.Trim();
        }

        public override int Contador
        {
            get
                => base.Contador + (RegistroC470?.Sum(r => r.Contador) ?? 0);
        }
    }
}
