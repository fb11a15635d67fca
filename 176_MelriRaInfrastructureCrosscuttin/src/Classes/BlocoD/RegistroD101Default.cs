/*
 * Writes one D101 line with the PIS data attached to its parent D100. Only VL_ITEM has a checking
 * getter: a negative value adds a message to Erros. The other fields are plain properties written
 * as stored. The class has no children and does not override Contador, so its count comes from the
 * base Registro.
 */
using System.Text;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Functions;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.BlocoD;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Types;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Classes.BlocoD
{
    public class RegistroD101Default : Registro, IRegistroD101
    {
        private decimal _vlItem;

        public override ArquivoTipo.TipoDeOcorrencia Ocorrencia
        {
            get { return ArquivoTipo.TipoDeOcorrencia.Opcional; }
        }
        public override string REG
        {
            get { return "D101"; }
        }
        public virtual NaturezaFrete IND_NAT_FRT { get; set; }
        public virtual decimal VL_ITEM
        {
            get
            {
                // The check runs on every read, so each Layout call can add this message again.
                // The negative value is still written.
                if (this._vlItem < 0)
                    Erros.Add("Valor total do item inválido.");
                return this._vlItem;
            }
            set { this._vlItem = value; }
        }
        public virtual int CST_PIS { get; set; }
        public virtual CodigoBaseCalculoCredito NAT_BC_CRED { get; set; }
        public virtual decimal? VL_BC_PIS { get; set; }
        public virtual decimal? ALIQ_PIS { get; set; }
        public virtual decimal? VL_PIS { get; set; }
        public virtual string COD_CTA { get; set; }

        public override string Layout()
        {
            var sb = new StringBuilder();
            // CST_PIS and the credit base code are left-padded with '0' to two characters, so a
            // CST of 1 is written as 01. The rate is formatted with four decimals, while the money
            // fields use two.
            sb.Append(string.Empty
                + Formatos.FormatarAlfanumericoEfdContribuicoes(REG, 4, true)
                + Formatos.FormatarNumericoEfdContribuicoes(((int)IND_NAT_FRT), 1)
                + Formatos.FormatarNumericoEfdContribuicoes(VL_ITEM, 0, 2, true)
                + Formatos.FormatarAlfanumericoEfdContribuicoes(CST_PIS, 2, Direcao.Esquerda, '0')
                + Formatos.FormatarAlfanumericoEfdContribuicoes(((int)NAT_BC_CRED), 2, Direcao.Esquerda, '0')
                + Formatos.FormatarNumericoEfdContribuicoes(VL_BC_PIS, 0, 2, true)
                + Formatos.FormatarNumericoEfdContribuicoes(ALIQ_PIS, 8, 4, true)
                + Formatos.FormatarNumericoEfdContribuicoes(VL_PIS, 0, 2, true)
                + Formatos.FormatarAlfanumericoEfdContribuicoes(COD_CTA, 60, true)
              );


            return (sb.Append(Formatos.Delimitador)).ToString().Trim();
        }
    }
}
