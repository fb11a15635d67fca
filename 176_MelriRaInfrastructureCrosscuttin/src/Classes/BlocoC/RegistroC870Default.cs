/*
 * Models a C870 detail record holding PIS and COFINS values per item and renders it as one
 * delimited line. Checks on the item code, item value and discount run inside their getters and
 * append messages to the inherited Erros list. They therefore take effect whenever Layout or any
 * other caller reads those properties. The remaining fields are plain storage with no checks.
 */
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Functions;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.BlocoC;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Classes.BlocoC
{
    public class RegistroC870Default : Registro, IRegistroC870
    {
        public override ArquivoTipo.TipoDeOcorrencia Ocorrencia
        {
            get { return ArquivoTipo.TipoDeOcorrencia.Opcional; }
        }

        public override string REG
        {
            get { return "C870"; }
        }

        public virtual int CFOP { get; set; }

        private string _codItem;
        public virtual string COD_ITEM
        {
            get
            {
                // A null, empty or whitespace code records an error but is still returned, so
                // Layout formats it anyway. Every read repeats the message.
                if (string.IsNullOrWhiteSpace(_codItem))
                    base.Erros.Add("Campo Código do item não foi informado.");
                return _codItem;
            }
            set { _codItem = value; }
        }

        private decimal _vlItem;
        public virtual decimal VL_ITEM
        {
            get
            {
                // Only negative amounts are flagged and zero passes. Each read of a negative value
                // adds another message to Erros.
                if (_vlItem < 0)
                    base.Erros.Add("Valor total do item inválido.");
                return _vlItem;
            }
            set { _vlItem = value; }
        }

        private decimal _vlDesc;
        public decimal VL_DESC{
            get
            {
                // Follows the same negative-only rule as VL_ITEM, adding a message on each read.
                if (_vlDesc < 0)
                    base.Erros.Add("Campo Valor do desconto no item inválido.");
                return _vlDesc;
            }
            set { _vlDesc = value; }
        }
        public virtual string CST_PIS { get; set; }
        public virtual decimal VL_BC_PIS { get; set; }
        public virtual decimal ALIQ_PIS { get; set; }
        public virtual decimal VL_PIS { get; set; }
        public virtual string CST_COFINS { get; set; }
        public virtual decimal VL_BC_COFINS { get; set; }
        public virtual decimal ALIQ_COFINS { get; set; }
        public virtual decimal VL_COFINS { get; set; }
        public virtual string COD_CTA { get; set; }

        public override string Layout()
        {
            // The order of these calls is the field order on the line, so reordering them changes
            // the output. The CST fields pass 2, Direcao.Esquerda and '0'. Monetary amounts pass 0
            // and 2, while aliquots pass 8 and 4. Reading COD_ITEM, VL_ITEM and VL_DESC here is
            // what fires their checks.
            return (string.Empty
                    + Formatos.FormatarAlfanumericoEfdContribuicoes(REG, 4, true)
                    + Formatos.FormatarAlfanumericoEfdContribuicoes(COD_ITEM, 60, true)
                    + Formatos.FormatarNumericoEfdContribuicoes(CFOP, 4)
                    + Formatos.FormatarNumericoEfdContribuicoes(VL_ITEM, 0, 2, true)
                    + Formatos.FormatarNumericoEfdContribuicoes(VL_DESC, 0, 2, true)
                    + Formatos.FormatarAlfanumericoEfdContribuicoes(CST_PIS, 2, Direcao.Esquerda, '0', true)
                    + Formatos.FormatarNumericoEfdContribuicoes(VL_BC_PIS, 0, 2, true)
                    + Formatos.FormatarNumericoEfdContribuicoes(ALIQ_PIS, 8, 4, true)
                    + Formatos.FormatarNumericoEfdContribuicoes(VL_PIS, 0, 2, true)
                    + Formatos.FormatarAlfanumericoEfdContribuicoes(CST_COFINS, 2, Direcao.Esquerda, '0', true)
                    + Formatos.FormatarNumericoEfdContribuicoes(VL_BC_COFINS, 0, 2, true)
                    + Formatos.FormatarNumericoEfdContribuicoes(ALIQ_COFINS, 8, 4, true)
                    + Formatos.FormatarNumericoEfdContribuicoes(VL_COFINS, 0, 2, true)
                    + Formatos.FormatarAlfanumericoEfdContribuicoes(COD_CTA, 60, true)
                    + Formatos.Delimitador).Trim();
        }
    }
}
