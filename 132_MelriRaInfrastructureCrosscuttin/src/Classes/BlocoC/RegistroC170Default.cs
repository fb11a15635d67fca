/*
 * Models one item line of a fiscal document as a C170 record and renders it as a delimited text
 * line. Setters store values in backing fields. Several getters validate on read: instead of
 * throwing, they append a message to the inherited Erros collection, so calling Layout both builds
 * the line and records problems. Child records C171 and C176 are held in lists filled through
 * Criar/Adicionar pairs, while C172, C177 and C178 are single children created in place. Contador
 * adds the counts of every child present to the base count.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Enum.ArquivoTipo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoC;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.BlocoC
{
    /// <summary>
    /// Most properties are plain auto-properties; those with backing fields either validate the
    /// stored value when read or normalize what they return.
    /// </summary>
    public class RegistroC170Default :  Registro, IRegistroC170
    {
        private int _numItem;
        private string _codItem;
        private string _unid;
        private decimal _qtd;
        private decimal _vlItem;
        private string _cstIcms;
        private decimal _aliqIcms;
        /// <summary>
        /// Kept apart from the property so IND_APUR can hide any stored value other than Mensal or
        /// Decendial.
        /// </summary>
        private PeriodoDeApuracaoDoIpi? _periodoDeApuracaoDoIpi;
        /// <summary>
        /// Backing fields for the quantity-based rates; their getters turn null, zero or negative
        /// values into null.
        /// </summary>
        private decimal? _aliqCofinsQuant;
        private decimal? _aliqPisQuant;

        /// <summary>
        /// Only the C171 and C176 lists are created here, so AdicionarRegistroC171/C176 and
        /// Contador work on a new instance; C172, C177 and C178 stay null until their Criar methods
        /// run.
        /// </summary>
        public RegistroC170Default()
        {
            RegistroC171 = new List<IRegistroC171>();
            RegistroC176 = new List<IRegistroC176>();
        }

        public override TipoDeOcorrencia Ocorrencia
        {
            get
            {
                return TipoDeOcorrencia.Opcional;
            }
        }

        public override string REG
        {
            get
            {
                return "C170";
            }
        }

        public virtual int NUM_ITEM
        {
            get
            {
                // Only exactly zero is flagged; a negative item number is returned without a
                // message. Each read that sees zero calls Erros.Add again.
                if (_numItem.Equals(0))
                {
                    Erros.Add("Campo Número do item deve ser maior que zero.");
                }

                return _numItem;
            }

            set
            {
                _numItem = value;
            }
        }

        public virtual string COD_ITEM
        {
            get
            {
                if (string.IsNullOrWhiteSpace(_codItem))
                {
                    Erros.Add("Campo Código do item não foi informado.");
                }

                return _codItem;
            }

            set
            {
                _codItem = value;
            }
        }

        public virtual string DESCR_COMPL
        {
            get;set;
        }

        public virtual decimal QTD
        {
            get
            {
                // Zero and negative quantities are both flagged, e.g. 0 or -1.5 record the message
                // and are still returned.
                if (_qtd<=0)
                {
                    Erros.Add("Campo Quantidade ou volume inválido ou igual a zero.");
                }

                return _qtd;
            }

            set
            {
                _qtd = value;
            }
        }

        public virtual string UNID
        {
            get
            {
                if (string.IsNullOrWhiteSpace(_unid))
                {
                    Erros.Add("Campo Unidade não foi informado.");
                }

                return _unid;
            }

            set
            {
                _unid = value;
            }
        }

        public virtual decimal VL_ITEM
        {
            get
            {
                // Only negative totals are flagged; a total of 0 passes without a message.
                if (_vlItem<0)
                {
                    Erros.Add("Valor total do item (mercadorias ou serviços) inválido ou  igual a zero.");
                }

                return _vlItem;
            }

            set
            {
                _vlItem = value;
            }
        }

        public virtual decimal? VL_DESC
        {
            get;set;
        }

        public virtual Infrastructure.Crosscutting.Enum.MovimentoEstoque IND_MOV
        {
            get;set;
        }

        public virtual string CST_ICMS
        {
            get
            {
                return _cstIcms;
            }

            set
            {
                _cstIcms = value;
            }
        }

        public virtual int CFOP
        {
            get;set;
        }

        public virtual string COD_NAT
        {
            get;set;
        }

        public virtual decimal VL_BC_ICMS
        {
            get;set;
        }

        public virtual decimal ALIQ_ICMS
        {
            get
            {
                // The rate is checked only when a CST is set and the text CopiarTexto takes from
                // it (arguments 1, 3, true) is 00, 10, 20 or 70; with any other CST, or none, a
                // zero rate passes. E.g. a matching CST with rate 0 records the message, and the
                // same CST with rate 18 does not.
                if (!string.IsNullOrEmpty(_cstIcms) && new[] { "00", "10", "20", "70" }.Contains(HelperString.CopiarTexto(_cstIcms,1,3,true)) && _aliqIcms<=0)
                {
                    Erros.Add("Campo Alíquota de ICMS inválido.");
                }

                return _aliqIcms;
            }

            set
            {
                _aliqIcms = value;
            }
        }

        public virtual decimal VL_ICMS
        {
            get;set;
        }

        public virtual decimal VL_BC_ICMS_ST
        {
            get;set;
        }

        public virtual decimal ALIQ_ST
        {
            get;set;
        }

        public virtual decimal VL_ICMS_ST
        {
            get;set;
        }

        public virtual PeriodoDeApuracaoDoIpi? IND_APUR
        {
            get
            {
                // Normalizes rather than validates: Mensal or Decendial is returned as is, while
                // null or any other enum value comes back as null, which Layout writes as an empty
                // field.
                return _periodoDeApuracaoDoIpi.HasValue && new[] { PeriodoDeApuracaoDoIpi.Mensal, PeriodoDeApuracaoDoIpi.Decendial }.Contains(_periodoDeApuracaoDoIpi.Value) ?
                    _periodoDeApuracaoDoIpi : null;
            }

            set
            {
                _periodoDeApuracaoDoIpi = value;
            }
        }

        public virtual int? CST_IPI
        {
            get;set;
        }

        public virtual string COD_ENQ
        {
            get;set;
        }

        public virtual decimal? VL_BC_IPI
        {
            get;set;
        }

        public virtual decimal? ALIQ_IPI
        {
            get;set;
        }

        public virtual decimal? VL_IPI
        {
            get;set;
        }

        public virtual int CST_PIS
        {
            get;set;
        }

        public virtual decimal? VL_BC_PIS
        {
            get;set;
        }

        public virtual decimal? ALIQ_PIS
        {
            get;set;
        }

        public virtual decimal? QUANT_BC_PIS
        {
            get;set;
        }

        public virtual decimal? ALIQ_PIS_QUANT
        {
            get
            {
                // A missing, zero or negative rate reads as null, e.g. 0 gives null, -0.1 gives
                // null, 0.0125 gives 0.0125, so Layout receives null for anything that is not
                // positive.
                return (_aliqPisQuant ?? 0) > 0 ? _aliqPisQuant : null;
            }
            set
            {
                _aliqPisQuant = value;
            }
        }

        public virtual decimal? VL_PIS
        {
            get;set;
        }

        public virtual int CST_COFINS
        {
            get;set;
        }

        public virtual decimal? VL_BC_COFINS
        {
            get;set;
        }

        public virtual decimal? ALIQ_COFINS
        {
            get;set;
        }

        public virtual decimal? QUANT_BC_COFINS
        {
            get;set;
        }

        public virtual decimal? ALIQ_COFINS_QUANT
        {
            get
            {
                // Same rule as ALIQ_PIS_QUANT: only a positive rate is returned, otherwise null.
                return (_aliqCofinsQuant ?? 0) > 0 ? _aliqCofinsQuant : null;
            }
            set
            {
                _aliqCofinsQuant = value;
            }
        }

        public virtual decimal? VL_COFINS
        {
            get;set;
        }

        public virtual string COD_CTA
        {
            get;set;
        }

        /// <summary>
        /// Not written by this class's Layout; only RegistroC170Versao013 appends it to the line.
        /// </summary>
        public virtual decimal? VL_ABAT_NT
        {
            get;set;
        }

        public virtual List<IRegistroC171> RegistroC171
        {
            get;set;
        }

        /// <summary>
        /// Returns a new C171 without attaching it; the caller must pass it to
        /// AdicionarRegistroC171 for it to be held in RegistroC171 and counted by Contador.
        /// </summary>
        public virtual IRegistroC171 CriarRegistroC171()
        {
            return new RegistroC171Default();
        }

        /// <summary>
        /// Appends to the list created in the constructor; no check for duplicates is made.
        /// </summary>
        public virtual void AdicionarRegistroC171(IRegistroC171 registroC171)
        {
            RegistroC171.Add(registroC171);
        }

        public virtual IRegistroC172 RegistroC172
        {
            get;set;
        }

        /// <summary>
        /// Creates and assigns in one step, replacing any C172 already present, so this record
        /// holds at most one.
        /// </summary>
        public virtual void CriarRegistroC172()
        {
            RegistroC172 = new RegistroC172Default();
        }

        public virtual List<IRegistroC176> RegistroC176
        {
            get; set;
        }

        /// <summary>
        /// Like CriarRegistroC171, the new C176 stays unattached until it is passed to
        /// AdicionarRegistroC176.
        /// </summary>
        public virtual IRegistroC176 CriarRegistroC176()
        {
            return new RegistroC176Default();
        }

        public virtual void AdicionarRegistroC176(IRegistroC176 registroC176)
        {
            RegistroC176.Add(registroC176);
        }

        public virtual IRegistroC177 RegistroC177
        {
            get; set;
        }

        /// <summary>
        /// Replaces any existing C177 with a new empty one.
        /// </summary>
        public virtual void CriarRegistroC177()
        {
            RegistroC177 = new RegistroC177Default();
        }

        public virtual IRegistroC178 RegistroC178
        {
            get; set;
        }

        /// <summary>
        /// Replaces any existing C178 with a new empty one.
        /// </summary>
        public virtual void CriarRegistroC178()
        {
            RegistroC178 = new RegistroC178Default();
        }

        /// <summary>
        /// Concatenates the fields in a fixed order, so moving a term changes the output columns.
        /// Reading the validating getters here is what records their messages in Erros. Child
        /// records are not written by this method.
        /// </summary>
        public override string Layout()
        {
            // IND_APUR and CST_IPI are the only fields chosen by a condition: when null, each is
            // written as an empty alphanumeric field of width 1. A set CST_IPI, like CST_PIS and
            // CST_COFINS, goes through the overload taking Direcao.Esquerda and '0'.
            var layout = Types.Formatos.FormatarAlfanumericoSpedFiscal(REG, 4, true, true) +
                         Types.Formatos.FormatarAlfanumericoSpedFiscal(NUM_ITEM, 3) +
                         Types.Formatos.FormatarAlfanumericoSpedFiscal(COD_ITEM, 60, true, true) +
                         Types.Formatos.FormatarAlfanumericoSpedFiscal(DESCR_COMPL, 255, true, true) +
                         Types.Formatos.FormatarNumericoSpedFiscal(QTD, 0, 5, true) +
                         Types.Formatos.FormatarAlfanumericoSpedFiscal(UNID, 6, true, true) +
                         Types.Formatos.FormatarNumericoSpedFiscal(VL_ITEM, 0, 2, true) +
                         Types.Formatos.FormatarNumericoSpedFiscal(VL_DESC, 0, 2, true,true) +
                         Types.Formatos.FormatarAlfanumericoSpedFiscal((int)IND_MOV, 1) +
                         Types.Formatos.FormatarAlfanumericoSpedFiscal(CST_ICMS,3,true,true) +
                         Types.Formatos.FormatarAlfanumericoSpedFiscal(CFOP, 4) +
                         Types.Formatos.FormatarAlfanumericoSpedFiscal(COD_NAT, 10, true, true) +
                         Types.Formatos.FormatarNumericoSpedFiscal(VL_BC_ICMS, 0, 2, true) +
                         Types.Formatos.FormatarNumericoSpedFiscal(ALIQ_ICMS, 6, 2, true) +
                         Types.Formatos.FormatarNumericoSpedFiscal(VL_ICMS, 0, 2, true) +
                         Types.Formatos.FormatarNumericoSpedFiscal(VL_BC_ICMS_ST, 0, 2, true) +
                         Types.Formatos.FormatarNumericoSpedFiscal(ALIQ_ST, 0, 2, true) +
                         Types.Formatos.FormatarNumericoSpedFiscal(VL_ICMS_ST, 0, 2, true) +
                         (IND_APUR.HasValue ? Types.Formatos.FormatarAlfanumericoSpedFiscal((int)IND_APUR.Value, 1) : Types.Formatos.FormatarAlfanumericoSpedFiscal(string.Empty, 1, true, true)) +
                         (CST_IPI.HasValue ? Types.Formatos.FormatarAlfanumericoSpedFiscal(CST_IPI, 2, Enum.Direcao.Esquerda, '0') : Types.Formatos.FormatarAlfanumericoSpedFiscal(string.Empty, 1, true, true)) +
                         Types.Formatos.FormatarAlfanumericoSpedFiscal(COD_ENQ, 3, true, true) +
                         Types.Formatos.FormatarNumericoSpedFiscal(VL_BC_IPI, 0, 2, true,true) +
                         Types.Formatos.FormatarNumericoSpedFiscal(ALIQ_IPI, 6, 2, true, true) +
                         Types.Formatos.FormatarNumericoSpedFiscal(VL_IPI, 0, 2, true, true) +
                         Types.Formatos.FormatarAlfanumericoSpedFiscal(CST_PIS, 2, Enum.Direcao.Esquerda, '0') +
                         Types.Formatos.FormatarNumericoSpedFiscal(VL_BC_PIS, 0, 2, true, true) +
                         Types.Formatos.FormatarNumericoSpedFiscal(ALIQ_PIS, 8, 4, true, true) +
                         Types.Formatos.FormatarNumericoSpedFiscal(QUANT_BC_PIS, 0, 3, true, true) +
                         Types.Formatos.FormatarNumericoSpedFiscal(ALIQ_PIS_QUANT, 0, 4, true, true) +
                         Types.Formatos.FormatarNumericoSpedFiscal(VL_PIS, 0, 2, true, true) +
                         Types.Formatos.FormatarAlfanumericoSpedFiscal(CST_COFINS, 2, Enum.Direcao.Esquerda, '0') +
                         Types.Formatos.FormatarNumericoSpedFiscal(VL_BC_COFINS, 0, 2, true, true) +
                         Types.Formatos.FormatarNumericoSpedFiscal(ALIQ_COFINS, 8, 4, true, true) +
                         Types.Formatos.FormatarNumericoSpedFiscal(QUANT_BC_COFINS, 0, 3, true, true) +
                         Types.Formatos.FormatarNumericoSpedFiscal(ALIQ_COFINS_QUANT, 0, 4, true, true) +
                         Types.Formatos.FormatarNumericoSpedFiscal(VL_COFINS, 0, 2, true, true) +
                         Types.Formatos.FormatarAlfanumericoSpedFiscal(COD_CTA, 255, true, true) +
                         Types.Formatos.Delimitador;

            // Trim strips surrounding whitespace from the finished line; RegistroC170Versao013
            // appends its extra field to this trimmed result.
            return layout.Trim();
        }

        public override int Contador
        {
            get
            {
                // The null-conditional and ?? 0 cover lists or children that are null, e.g. after
                // a setter assigned null or before a Criar method ran.
                var registroC171Count = RegistroC171?.Sum(r => r.Contador) ?? 0;
                var registroC172Count = RegistroC172?.Contador ?? 0;
                var registroC176Count = RegistroC176?.Sum(r => r.Contador) ?? 0;

                // Worked example: if base.Contador is 1, with two C171 counting 1 each, one C172
                // counting 1, no C176 and no C177 or C178, the result is 1 + 2 + 1 + 0 + 0 + 0 =
                // 4.
                return base.Contador + registroC171Count + registroC172Count + registroC176Count + (RegistroC177?.Contador ?? 0) + (RegistroC178?.Contador ?? 0);
            }
        }
    }
}
