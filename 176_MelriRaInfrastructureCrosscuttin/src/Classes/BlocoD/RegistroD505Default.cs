/*
 * Models a D505 record that carries COFINS item data: CST, item value, nature of the credit base,
 * base, rate, amount and account code. Layout writes these fields in a fixed order as one
 * delimited line. It has no child records, so its count is the inherited Contador. A negative item
 * value is reported through Erros and never thrown.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Functions;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.BlocoD;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Types;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Classes.BlocoD
{
    public class RegistroD505Default : Registro, IRegistroD505
    {
        /// <summary>
        /// Holds the item value as set. The sign check runs only in the getter.
        /// </summary>
        private decimal _vlItem;

        public override ArquivoTipo.TipoDeOcorrencia Ocorrencia
        {
            get { return ArquivoTipo.TipoDeOcorrencia.Opcional; }
        }

        public override string REG
        {
            get { return "D505"; }
        }

        public virtual int CST_COFINS { get; set; }

        public virtual decimal VL_ITEM
        {
            get
            {
                // Each read of a negative value appends one more error to Erros, and the value is
                // still used in Layout.
                if (_vlItem < 0)
                    Erros.Add("Valor total do item inválido.");
                return _vlItem;
            }
            set { _vlItem = value; }
        }

        /// <summary>
        /// Written as its integer enum value, left-padded with '0' to 2 characters.
        /// </summary>
        public virtual CodigoBaseCalculoCredito NAT_BC_CRED { get; set; }
        public virtual decimal? VL_BC_COFINS { get; set; }
        public virtual decimal? ALIQ_COFINS { get; set; }
        public virtual decimal? VL_COFINS { get; set; }
        public virtual string COD_CTA { get; set; }

        public override string Layout()
        {
            // The field order differs from D205 only by NAT_BC_CRED after VL_ITEM. For example,
            // CST_COFINS 50 with NAT_BC_CRED cast to 3 gives "50", the item value, then "03".
            return (string.Empty
                   + Formatos.FormatarAlfanumericoEfdContribuicoes(REG, 4)
                   + Formatos.FormatarAlfanumericoEfdContribuicoes(CST_COFINS, 2, Direcao.Esquerda, '0')
                   + Formatos.FormatarNumericoEfdContribuicoes(VL_ITEM)
                   + Formatos.FormatarAlfanumericoEfdContribuicoes((int)NAT_BC_CRED, 2, Direcao.Esquerda, '0')
                   + Formatos.FormatarNumericoEfdContribuicoes(VL_BC_COFINS, 0, 2)
                   + Formatos.FormatarNumericoEfdContribuicoes(ALIQ_COFINS, 8, 4)
                   + Formatos.FormatarNumericoEfdContribuicoes(VL_COFINS)
                   + Formatos.FormatarAlfanumericoEfdContribuicoes(COD_CTA, 60)
                   + Formatos.Delimitador)
                .Trim();
        }
    }
}
