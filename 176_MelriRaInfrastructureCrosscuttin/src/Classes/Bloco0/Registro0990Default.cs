/*
 * Models the mandatory 0990 record and writes its QTD_LIN_0 count as a numeric field after REG.
 */
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Functions;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.Bloco0;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Classes.Bloco0
{
    public class Registro0990Default
        : Registro, IRegistro0990
    {
        //attributes
        private int _qtdLin0;

        //properties
        public override ArquivoTipo.TipoDeOcorrencia Ocorrencia
        {
            get { return ArquivoTipo.TipoDeOcorrencia.Obrigatorio; }
        }

        public override string REG
        {
            get { return "0990"; }
        }

        public virtual int QTD_LIN_0
        {
            // The getter returns the stored value plus Contador, so setting 10 while Contador is 1
            // reads back 11. Layout writes that sum.
            get { return _qtdLin0 + Contador; }
            set { _qtdLin0 = value; }
        }

        //methods
        public override string Layout()
        {
            return
                (Formatos.FormatarAlfanumericoEfdContribuicoes(REG, 4) +
                 Formatos.FormatarNumericoEfdContribuicoes(QTD_LIN_0)
                 + Functions.Formatos.Delimitador).Trim();
        }

    }
}
