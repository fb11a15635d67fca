/*
 * Builds the opening D001 line of block D and counts all lines beneath it. D010 children are
 * created with CriarRegistroD010 and attached with AdicionarRegistroD010. Contador adds up their
 * counts recursively. IND_MOV reads that total to decide whether the block is reported as empty or
 * as holding data, so the children should be attached before Layout runs.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Functions;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.BlocoD;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Classes.BlocoD
{
    public class RegistroD001Default : Registro, IRegistroD001
    {
        public RegistroD001Default()
        {
            RegistroD010 = new List<IRegistroD010>();
        }
        public virtual IndicadorDeMovimento IND_MOV
        {
            // The total includes every nested D010 count. When nothing is added beyond
            // base.Contador (at most 1), the block is marked as having no data. For example, base
            // 1 plus one D010 contributing 1 gives 2, which selects BlocoComDadosInformados.
            get { return Contador <= 1 ? IndicadorDeMovimento.BlocoSemDadosInformados : IndicadorDeMovimento.BlocoComDadosInformados; }
        }
        public override ArquivoTipo.TipoDeOcorrencia Ocorrencia
        {
            get { return ArquivoTipo.TipoDeOcorrencia.Obrigatorio; }
        }
        public override string REG
        {
            get { return "D001"; }
        }

        public virtual List<IRegistroD010> RegistroD010 { get; set; }

        public virtual IRegistroD010 CriarRegistroD010()
        {
            return new RegistroD010Default();
        }
        public virtual void AdicionarRegistroD010(IRegistroD010 registroD010)
        {
            RegistroD010.Add(registroD010);
        }

        public override string Layout()
        {
            var sb = new StringBuilder();
            sb.Append(string.Empty
                + Formatos.FormatarAlfanumericoEfdContribuicoes(REG, 4, true)
                + Formatos.FormatarNumericoEfdContribuicoes(((int)IND_MOV).ToString(CultureInfo.InvariantCulture), 1, true)
              );

            return (sb.Append(Formatos.Delimitador)).ToString().Trim();
        }
        public override int Contador
        {
            // A null list adds 0 instead of throwing. Each child reports its own subtree, so this
            // sum covers the whole hierarchy.
            get { return base.Contador + (RegistroD010 == null ? 0 : RegistroD010.Sum(r => r.Contador)); }
        }
    }
}
