/*
 * Models an M400 line holding CST_PIS, a total VL_TOT_REC, an account code and a complement, with
 * M410 detail records beneath it. Callers get each detail from CriarRegistroM410, fill it, and
 * attach it with AdicionarRegistroM410. Layout writes only this record's own fields, while
 * Contador adds the attached M410 records' counts to the base count.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Functions;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.BlocoM;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Classes.BlocoM
{
    public class RegistroM400Default : Registro, IRegistroM400, IRegistro
    {
        public RegistroM400Default()
        {
            // An empty list lets AdicionarRegistroM410 add immediately. Assigning null through the
            // setter makes later adds throw.
            RegistroM410 = new List<IRegistroM410>();
        }

        public override ArquivoTipo.TipoDeOcorrencia Ocorrencia
        {
            get { return ArquivoTipo.TipoDeOcorrencia.Obrigatorio; }
        }

        public override string REG
        {
            get { return "M400"; }
        }

        public int CST_PIS { get; set; }
        public decimal VL_TOT_REC { get; set; }
        public string COD_CTA { get; set; }
        public string DESC_COMPL { get; set; }
        
        public List<IRegistroM410> RegistroM410 { get; set; }

        public IRegistroM410 CriarRegistroM410() 
        {
            return new RegistroM410Default();
        }

        public void AdicionarRegistroM410(IRegistroM410 registroM410)
        {
            RegistroM410.Add(registroM410);
        }

        public override string Layout()
        {
            // CST_PIS is an int but goes through the alphanumeric formatter with width 2,
            // direction Esquerda and fill character '0'. COD_CTA and DESC_COMPL get widths 60 and
            // 255.
            return (
              ""
              + REG.FormatarAlfanumericoEfdContribuicoes(4, true)
              + CST_PIS.FormatarAlfanumericoEfdContribuicoes(2, Direcao.Esquerda, '0')
              + VL_TOT_REC.FormatarNumericoEfdContribuicoes(0, 2, true)
              + COD_CTA.FormatarAlfanumericoEfdContribuicoes(60, true)
              + DESC_COMPL.FormatarAlfanumericoEfdContribuicoes(255, true)
              + Formatos.Delimitador).Trim();
        }

        public override int Contador
        {
            get
            {
                // RegistroM410Default has no children and does not override Contador, so each
                // attached detail adds exactly its base count. A null list adds 0.
                return base.Contador + (RegistroM410 == null ? 0 : RegistroM410.Sum(r => r.Contador));
            }
        }
    }
}
