/*
 * Models a C880 record that states PIS and COFINS per item through quantity bases and per-unit
 * aliquots, rendered as one delimited line. The item code and item value are checked when read,
 * adding messages to the inherited Erros list without stopping output. The tax fields are stored
 * exactly as given.
 */
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Functions;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.BlocoC;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Classes.BlocoC
{
    public class RegistroC880Default : Registro, IRegistroC880
    {
        #region Implementation of Registro

        public override ArquivoTipo.TipoDeOcorrencia Ocorrencia
        {
            get { return ArquivoTipo.TipoDeOcorrencia.Opcional; }
        }

        public override string REG
        {
            get { return "C880"; }
        }
        #endregion
        private string _codItem;
        public virtual string COD_ITEM{
            get
            {
                // A blank code logs an error on every read, yet it is still returned for
                // formatting.
                if (string.IsNullOrWhiteSpace(_codItem))
                    base.Erros.Add("Campo Código do item não foi informado.");
                return _codItem;
            }
            set { _codItem = value; }
        }

        public virtual int CFOP { get; set; }

        private decimal _vlItem;
        public virtual decimal VL_ITEM{
            get
            {
                // Only negative values are flagged; zero is accepted. Each read of a negative
                // value adds another message.
                if (_vlItem < 0)
                    base.Erros.Add("Valor total do item inválido.");
                return _vlItem;
            }
            set { _vlItem = value; }
        }

        public virtual string CST_PIS { get; set; }
        public virtual decimal QUANT_BC_PIS { get; set; }
        public virtual decimal ALIQ_PIS_QUANT { get; set; }
        public virtual decimal VL_PIS { get; set; }
        public virtual string CST_COFINS { get; set; }
        public virtual decimal QUANT_BC_COFINS { get; set; }
        public virtual decimal ALIQ_COFINS_QUANT { get; set; }
        public virtual decimal VL_COFINS { get; set; }
        public virtual string COD_CTA { get; set; }

        public override string Layout()
        {
            // The order of these calls fixes the field order on the line. Quantity bases pass 0
            // and 3, per-unit aliquots pass 0 and 4, and monetary values pass 0 and 2. Reading
            // COD_ITEM and VL_ITEM here is what triggers their checks.
            return (string.Empty
                    + Formatos.FormatarNumericoEfdContribuicoes(REG, 4, true)
                    + Formatos.FormatarNumericoEfdContribuicoes(COD_ITEM, 60, true)
                    + Formatos.FormatarNumericoEfdContribuicoes(CFOP, 4)
                    + Formatos.FormatarNumericoEfdContribuicoes(VL_ITEM, 0, 2, true)
                    + Formatos.FormatarAlfanumericoEfdContribuicoes(CST_PIS, 2, true)
                    + Formatos.FormatarNumericoEfdContribuicoes(QUANT_BC_PIS, 0, 3, true)
                    + Formatos.FormatarNumericoEfdContribuicoes(ALIQ_PIS_QUANT, 0, 4, true)
                    + Formatos.FormatarNumericoEfdContribuicoes(VL_PIS, 0, 2, true)
                    + Formatos.FormatarAlfanumericoEfdContribuicoes(CST_COFINS, 2, true)
                    + Formatos.FormatarNumericoEfdContribuicoes(QUANT_BC_COFINS, 0, 3, true)
                    + Formatos.FormatarNumericoEfdContribuicoes(ALIQ_COFINS_QUANT, 0, 4, true)
                    + Formatos.FormatarNumericoEfdContribuicoes(VL_COFINS, 0, 2, true)
                    + Formatos.FormatarAlfanumericoEfdContribuicoes(COD_CTA, 60, true)
                    + Formatos.Delimitador).Trim();
        }
    }
}
