/*
 * Holds one C396 item line beneath a C395 document. It combines the item value and discount with
 * the credit base nature and separate PIS and COFINS code, base, rate and amount. Only COD_ITEM
 * and VL_ITEM validate, appending to Erros in their getters; the tax fields are plain
 * auto-properties and may be null. Layout serializes everything in a fixed column order, so it is
 * the step that runs both checks.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Functions;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.BlocoC;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Types;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Classes.BlocoC
{
    /// <summary>
    /// Itens do documento de Nota Fiscal de Venda a Consumidor N° 02, 2D, 2E (Contábil)
    /// </summary>
    public class RegistroC396Default : Registro, IRegistroC396
    {
        public override ArquivoTipo.TipoDeOcorrencia Ocorrencia => ArquivoTipo.TipoDeOcorrencia.Obrigatorio;
        public override string REG => "C396";

        private string _codItem;
        public virtual string COD_ITEM
        {
            get
            {
                // Blank codes log an error, but the value, possibly null, is still handed to the
                // formatter.
                if (string.IsNullOrWhiteSpace(_codItem))
                {
                    Erros.Add("Campo Código do item não foi informado.");
                }
                return _codItem;
            }
            set { _codItem = value; }
        }

        private decimal _vlItem;
        public virtual decimal VL_ITEM
        {
            get
            {
                // Negative values such as -1 log an error; zero is allowed.
                if (_vlItem < 0)
                {
                    Erros.Add("Valor total do item inválido.");
                }

                return _vlItem;
            }
            set { _vlItem = value; }
        }

        public virtual decimal? VL_DESC { get; set; }
        public virtual CodigoBaseCalculoCredito NAT_BC_CRED { get; set; }
        public virtual int CST_PIS { get; set; }
        public virtual decimal? VL_BC_PIS { get; set; }
        public virtual decimal? ALIQ_PIS { get; set; }
        public virtual decimal? VL_PIS { get; set; }
        public virtual int CST_COFINS { get; set; }
        public virtual decimal? VL_BC_COFINS { get; set; }
        public virtual decimal? ALIQ_COFINS { get; set; }
        public virtual decimal? VL_COFINS { get; set; }


        public virtual string COD_CTA { get; set; }

        public override string Layout()
        {
            // NAT_BC_CRED is cast to int, so the enum's numeric value rather than its name is
            // written, padded with '0' to two characters like both CST codes. All PIS fields
            // precede all COFINS fields. Each nullable value goes to the same numeric helper as
            // the required ones.
            return (string.Empty + REG.FormatarAlfanumericoEfdContribuicoes(4, true)
                + COD_ITEM.FormatarAlfanumericoEfdContribuicoes(60, true)
                + VL_ITEM.FormatarNumericoEfdContribuicoes(0, 2, true)
                + VL_DESC.FormatarNumericoEfdContribuicoes(0, 2, true)
                + ((int)NAT_BC_CRED).FormatarAlfanumericoEfdContribuicoes(2, Direcao.Esquerda, '0')
                + CST_PIS.FormatarAlfanumericoEfdContribuicoes(2, Direcao.Esquerda, '0')
                + VL_BC_PIS.FormatarNumericoEfdContribuicoes(0, 2, true)
                + ALIQ_PIS.FormatarNumericoEfdContribuicoes(8, 4, true)
                + VL_PIS.FormatarNumericoEfdContribuicoes(0, 2, true)
                + CST_COFINS.FormatarAlfanumericoEfdContribuicoes(2, Direcao.Esquerda, '0')
                + VL_BC_COFINS.FormatarNumericoEfdContribuicoes(0, 2, true)
                + ALIQ_COFINS.FormatarNumericoEfdContribuicoes(8, 4, true)
                + VL_COFINS.FormatarNumericoEfdContribuicoes(0, 2, true)
                + COD_CTA.FormatarAlfanumericoEfdContribuicoes(60, true) + Formatos.Delimitador).Trim();
        }
    }
}
