/*
 * Models the K001 opening record, which owns lists of K010 and K100 child records. Callers build
 * children with the Criar methods and attach them with the Adicionar methods. Contador sums this
 * record's own count with every child's count. That total drives both the movement indicator
 * written by Layout and, through BlocoKDefault, the K990 line count.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoK;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.BlocoK
{
    public class RegistroK001Default : Registro, IRegistroK001, IRegistro
    {
        public override string REG
        {
            get { return "K001"; }
        }

        public override MelriRa.Infrastructure.Crosscutting.Enum.ArquivoTipo.TipoDeOcorrencia Ocorrencia
        {
            get { return MelriRa.Infrastructure.Crosscutting.Enum.ArquivoTipo.TipoDeOcorrencia.Obrigatorio; }
        }

        public MelriRa.Infrastructure.Crosscutting.Enum.IndicadorDeMovimento IND_MOV
        {
            get
            {
                // Contador is base.Contador plus every child's count. When no child contributes
                // lines and the total stays at or below 1, the block is reported as having no
                // data.
                return (Contador <= 1) ? MelriRa.Infrastructure.Crosscutting.Enum.IndicadorDeMovimento.BlocoSemDadosInformados : MelriRa.Infrastructure.Crosscutting.Enum.IndicadorDeMovimento.BlocoComDadosInformados;
            }
        }

        public RegistroK001Default()
        {
            // Both lists start empty so Add, AddRange and the Contador sums work without setup.
            // The public setters can still replace them.
            RegistroK010 = new List<IRegistroK010>();
            RegistroK100 = new List<IRegistroK100>();
        }

        public List<IRegistroK010> RegistroK010 { get; set; }

        /// <summary>
        /// Only builds the record. It is not counted or emitted until passed to
        /// AdicionarRegistroK010. Virtual so version subclasses can return their own K010 type.
        /// </summary>
        public virtual IRegistroK010 CriarRegistroK010()
        {
            return new RegistroK010Default();
        }

        public void AdicionarRegistroK010(IRegistroK010 registroK010)
        {
            RegistroK010.Add(registroK010);
        }

        public void AdicionarRegistroK010(IEnumerable<IRegistroK010> registrosK010)
        {
            RegistroK010.AddRange(registrosK010);
        }

        public List<IRegistroK100> RegistroK100 { get; set; }

        /// <summary>
        /// Like CriarRegistroK010, the result is only part of the block once passed to
        /// AdicionarRegistroK100.
        /// </summary>
        public virtual IRegistroK100 CriarRegistroK100()
        {
            return new RegistroK100Default();
        }

        public void AdicionarRegistroK100(IRegistroK100 registroK100)
        {
            RegistroK100.Add(registroK100);
        }

        public void AdicionarRegistroK100(IEnumerable<IRegistroK100> registrosK100)
        {
            RegistroK100.AddRange(registrosK100);
        }

        public override string Layout()
        {
            // Produces the pipe-delimited line: "|K001", then "|" plus the numeric value of
            // IND_MOV, then a closing "|". Trim removes only surrounding whitespace, not the
            // pipes.
            return (string.Empty + Formatos.FormatarAlfanumericoSpedFiscal(REG, 4) + Formatos.FormatarAlfanumericoSpedFiscal(((int)IND_MOV).ToString(CultureInfo.InvariantCulture), 1)
                   + Formatos.Delimitador).Trim();
        }

        /// <summary>
        /// The null-conditional sums treat a list set to null as contributing 0 lines instead of
        /// throwing.
        /// </summary>
        public override int Contador => base.Contador + (RegistroK010?.Sum(r => r.Contador) ?? 0) + (RegistroK100?.Sum(r => r.Contador) ?? 0);
    }
}
