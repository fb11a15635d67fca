/*
 * Models the C990 record that closes block C and reports its line total.
 */
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Functions;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.BlocoC;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Classes.BlocoC
{
    public class RegistroC990Default : Registro, IRegistroC990
    {
        public override ArquivoTipo.TipoDeOcorrencia Ocorrencia
        {
            get { return ArquivoTipo.TipoDeOcorrencia.Obrigatorio; }
        }

        public override string REG
        {
            get { return "C990"; }
        }

        private int _qtdLinC;
        public virtual int QTD_LIN_C
        {
            // The getter adds this record's own Contador to the stored value, so callers set only
            // the count of the other lines. For example, setting 10 with a Contador of 1 gives 11.
            get { return _qtdLinC + Contador; }
            set { _qtdLinC = value; }
        }

        public override string Layout()
        {
            // The total is written through the numeric formatter with 0 as its second argument.
            return (string.Empty
                    + Formatos.FormatarAlfanumericoEfdContribuicoes(REG, 4, true)
                    + Formatos.FormatarNumericoEfdContribuicoes(QTD_LIN_C, 0)
                    + Formatos.Delimitador).Trim();
        }
    }
}
