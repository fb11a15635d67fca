/*
 * Models one C381 line, the PIS entry for an item of a consumer sales document, as a Registro
 * subclass that checks its fields as it serializes them. The getters of COD_ITEM, VL_ITEM and
 * VL_PIS test their backing field and append a message to the inherited Erros list when the value
 * is missing or negative. They still return the value, so a bad field never stops output. Layout
 * reads every field in a fixed order, so calling it is what runs the checks.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Functions;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.BlocoC;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Classes.BlocoC
{
    /// <summary>
    /// Nota Fiscal de Venda a Consumidor N° 02, 2D, 2E (Contábil
    /// - Itens com PIS.
    /// </summary>
    public class RegistroC381Default : Registro, IRegistroC381
    {
        public override ArquivoTipo.TipoDeOcorrencia Ocorrencia => ArquivoTipo.TipoDeOcorrencia.Obrigatorio;
        public override string REG => "C381";
        public virtual int CST_PIS { get; set; }

        private string _codItem;
        public virtual string COD_ITEM
        {
            get
            {
                // A null, empty or whitespace-only code logs an error on every read, so each
                // Layout call adds another copy of the message.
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
                // Zero passes; only a strictly negative total, such as -0.01, is reported.
                if (_vlItem < 0)
                {
                    Erros.Add("Valor total do item inválido.");
                }

                return _vlItem;
            }
            set { _vlItem = value; }
        }
        public virtual decimal? VL_BC_PIS { get; set; }
        public virtual decimal? ALIQ_PIS { get; set; }
        public virtual decimal? QUANT_BC_PIS { get; set; }
        public virtual decimal? ALIQ_PIS_QUANT { get; set; }

        private decimal _vlPis;
        public virtual decimal VL_PIS
        {
            get
            {
                // A negative PIS amount is flagged but still written out unchanged.
                if (_vlPis < 0)
                {
                    Erros.Add("Campo Valor do PIS inválido.");
                }

                return _vlPis;
            }
            set { _vlPis = value; }
        }

        public virtual string COD_CTA { get; set; }

        public override string Layout()
        {
            // Term order here is the column order of the output line, so moving one term shifts
            // every later column. The nullable base and rate fields go through the same numeric
            // helper as the required values. Trim runs on the whole joined line after the
            // delimiter is appended.
            return (string.Empty + REG.FormatarAlfanumericoEfdContribuicoes(4, true)
                + CST_PIS.FormatarAlfanumericoEfdContribuicoes(2, Direcao.Esquerda, '0')
                + COD_ITEM.FormatarAlfanumericoEfdContribuicoes(60, true)
                + VL_ITEM.FormatarNumericoEfdContribuicoes(0, 2, true)
                + VL_BC_PIS.FormatarNumericoEfdContribuicoes(0, 2, true)
                + ALIQ_PIS.FormatarNumericoEfdContribuicoes(8, 4, true)
                + QUANT_BC_PIS.FormatarNumericoEfdContribuicoes(0, 3, true)
                + ALIQ_PIS_QUANT.FormatarNumericoEfdContribuicoes(0, 4, true)
                + VL_PIS.FormatarNumericoEfdContribuicoes(0, 2, true)
                + COD_CTA.FormatarAlfanumericoEfdContribuicoes(60, true)
                + Formatos.Delimitador).Trim();
        }
    }
}
