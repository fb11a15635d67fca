/*
 * Models a D205 record that carries the COFINS data of an item: CST, item value, base, rate,
 * amount and account code. Layout writes these fields in a fixed order as one delimited line. It
 * is a leaf record with no child lists, so its line count is just the inherited Contador.
 */
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Functions;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.BlocoD;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Classes.BlocoD
{
    public class RegistroD205Default : Registro, IRegistroD205
    {
        /// <summary>
        /// Holds the item value as set. The getter checks its sign.
        /// </summary>
        private decimal _vlItem;

        public override ArquivoTipo.TipoDeOcorrencia Ocorrencia
        {
            get { return ArquivoTipo.TipoDeOcorrencia.Opcional; }
        }

        public override string REG
        {
            get { return "D205"; }
        }

        public virtual int CST_COFINS { get; set; }

        public virtual decimal VL_ITEM
        {
            get
            {
                // A negative value appends an error each time the property is read, but the value
                // is still returned and written out.
                if (_vlItem < 0)
                    Erros.Add("Valor total do item inválido.");
                return _vlItem;
            }
            set { _vlItem = value; }
        }

        public virtual decimal? VL_BC_COFINS { get; set; }
        public virtual decimal? ALIQ_COFINS { get; set; }
        public virtual decimal? VL_COFINS { get; set; }
        public virtual string COD_CTA { get; set; }

        /// <summary>
        /// CST_COFINS is left-padded with '0' to 2 characters, so 1 becomes "01". The nullable
        /// values go to the numeric formatter with the arguments shown, and COD_CTA is limited to
        /// 60.
        /// </summary>
        public override string Layout()
        {
            return (string.Empty
                   + Formatos.FormatarAlfanumericoEfdContribuicoes(REG, 4)
                   + Formatos.FormatarAlfanumericoEfdContribuicoes(CST_COFINS, 2, Direcao.Esquerda, '0')
                   + Formatos.FormatarNumericoEfdContribuicoes(VL_ITEM)
                   + Formatos.FormatarNumericoEfdContribuicoes(VL_BC_COFINS, 0, 2)
                   + Formatos.FormatarNumericoEfdContribuicoes(ALIQ_COFINS, 8, 4)
                   + Formatos.FormatarNumericoEfdContribuicoes(VL_COFINS)
                   + Formatos.FormatarAlfanumericoEfdContribuicoes(COD_CTA, 60)
                   + Formatos.Delimitador)
                .Trim();
        }
    }
}
