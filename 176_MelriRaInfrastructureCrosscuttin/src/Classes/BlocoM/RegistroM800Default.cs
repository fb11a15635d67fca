/*
 * Models an M800 line holding CST_COFINS, VL_TOT_REC, an account code and a complement, with M810
 * detail records beneath it. Details are created by CriarRegistroM810 and must be attached with
 * AdicionarRegistroM810 to count. Layout emits only this record's fields, while Contador adds the
 * attached details' counts to the base count.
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
    public class RegistroM800Default : Registro, IRegistroM800, IRegistro
    {
        public RegistroM800Default() 
        {
            // An empty list lets AdicionarRegistroM810 add at once. Setting the list to null
            // afterwards makes adds throw.
            RegistroM810 = new List<IRegistroM810>();
        }

        public override ArquivoTipo.TipoDeOcorrencia Ocorrencia
        {
            get { return ArquivoTipo.TipoDeOcorrencia.Obrigatorio; }
        }

        public override string REG
        {
            get { return "M800"; }
        }

        public int CST_COFINS { get; set; }
        public decimal VL_TOT_REC { get; set; }
        public string COD_CTA { get; set; }
        public string DESC_COMPL { get; set; }

        public List<IRegistroM810> RegistroM810 { get; set; }

        public IRegistroM810 CriarRegistroM810()
        {
            return new RegistroM810Default();
        }

        public void AdicionarRegistroM810(IRegistroM810 registroM810)
        {
            RegistroM810.Add(registroM810);
        }

        public override string Layout()
        {
            // CST_COFINS is an int formatted as alphanumeric with width 2, direction Esquerda and
            // fill character '0'. COD_CTA and DESC_COMPL get widths 60 and 255.
            return (
              ""
              + REG.FormatarAlfanumericoEfdContribuicoes(4, true)
              + CST_COFINS.FormatarAlfanumericoEfdContribuicoes(2, Direcao.Esquerda, '0')
              + VL_TOT_REC.FormatarNumericoEfdContribuicoes(0, 2, true)
              + COD_CTA.FormatarAlfanumericoEfdContribuicoes(60, true)
              + DESC_COMPL.FormatarAlfanumericoEfdContribuicoes(255, true)
              + Formatos.Delimitador).Trim();
        }

        public override int Contador
        {
            get
            {
                // RegistroM810Default does not override Contador, so each attached detail adds its
                // base count. A null list adds 0.
                return base.Contador + (RegistroM810 == null ? 0 : RegistroM810.Sum(r => r.Contador));
            }
        }
    }
}
