/*
 * Builds the C385 line, which holds one item's COFINS code, value, base, rate and tax amount in
 * the same shape as C381 does for PIS. Validation lives in the getters of COD_ITEM, VL_ITEM and
 * VL_COFINS. Each read compares the backing field against its rule and appends a text to the
 * inherited Erros list, yet returns the value unchanged. Layout is the only reader shown, so
 * serializing the record is also what runs its checks, and the output keeps whatever was stored.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Functions;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.BlocoC;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Classes.BlocoC
{
    /// <summary>
    /// Nota Fiscal de Venda a Consumidor N° 02, 2D, 2E (Contábil
    /// - Itens com COFINS.
    /// </summary>
    public class RegistroC385Default : Registro, IRegistroC385
    {
        public override ArquivoTipo.TipoDeOcorrencia Ocorrencia => ArquivoTipo.TipoDeOcorrencia.Obrigatorio;
        public override string REG => "C385";
        public virtual int CST_COFINS { get; set; }

        private string _codItem;
        public virtual string COD_ITEM
        {
            get
            {
                // Whitespace-only codes count as missing, and the message is appended again on
                // every read.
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
                if (_vlItem < 0)
                {
                    Erros.Add("Valor total do item inválido.");
                }

                return _vlItem;
            }
            set { _vlItem = value; }
        }
        public virtual decimal? VL_BC_COFINS { get; set; }
        public virtual decimal? ALIQ_COFINS { get; set; }
        public virtual decimal? QUANT_BC_COFINS { get; set; }
        public virtual decimal? ALIQ_COFINS_QUANT { get; set; }

        private decimal _vlCofins;
        public virtual decimal VL_COFINS
        {
            get
            {
                // Negative tax amounts, e.g. -5.00, are flagged but still written by Layout.
                if (_vlCofins < 0)
                {
                    Erros.Add("Campo Valor do COFINS inválido.");
                }

                return _vlCofins;
            }
            set { _vlCofins = value; }
        }

        public virtual string COD_CTA { get; set; }

        public override string Layout()
        {
            // CST_COFINS is an int padded with '0' to two characters. The other numeric fields
            // pass through FormatarNumericoEfdContribuicoes with their own per-field arguments.
            // The delimiter is appended before the final Trim.
            return (string.Empty + REG.FormatarAlfanumericoEfdContribuicoes(4, true)
                + CST_COFINS.FormatarAlfanumericoEfdContribuicoes(2, Direcao.Esquerda, '0')
                + COD_ITEM.FormatarAlfanumericoEfdContribuicoes(60, true)
                + VL_ITEM.FormatarNumericoEfdContribuicoes(0, 2, true)
                + VL_BC_COFINS.FormatarNumericoEfdContribuicoes(0, 2, true)
                + ALIQ_COFINS.FormatarNumericoEfdContribuicoes(8, 4, true)
                + QUANT_BC_COFINS.FormatarNumericoEfdContribuicoes(0, 3, true)
                + ALIQ_COFINS_QUANT.FormatarNumericoEfdContribuicoes(0, 4, true)
                + VL_COFINS.FormatarNumericoEfdContribuicoes(0, 2, true)
                + COD_CTA.FormatarAlfanumericoEfdContribuicoes(60, true)
                + Formatos.Delimitador).Trim();
        }
    }
}
