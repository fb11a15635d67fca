/*
 * Models the opening record of block D. It holds the lists of D100, D500 and D700 children,
 * creates default child instances through virtual factory methods, and writes its own line with
 * the block's movement indicator. Callers first create a child with a Criar method, fill it, then
 * pass it to the matching Adicionar method; creating a child does not attach it. Contador adds the
 * base count to every attached child's count, and IND_MOV is derived from that total, so the
 * indicator reflects whatever children are attached when Layout runs.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Enum.ArquivoTipo;
using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoD;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.BlocoD
{
    public class RegistroD001Default : Registro, IRegistroD001
    {
        public RegistroD001Default()
        {
            // The lists are created here so the Adicionar methods can call Add at once. The
            // setters are public, and a list replaced by null makes its Adicionar throw while
            // Contador treats it as zero.
            RegistroD100 = new List<IRegistroD100>();
            RegistroD500 = new List<IRegistroD500>();
            RegistroD700 = new List<IRegistroD700>();
        }

        public override TipoDeOcorrencia Ocorrencia
        {
            get { return TipoDeOcorrencia.Obrigatorio; }
        }

        public override string REG
        {
            get { return "D001"; }
        }

        public virtual IndicadorDeMovimento IND_MOV
        {
            get
            {
                // A total of at most 1 reports the block as empty; for example, if the base count
                // were 1 and one D100 contributed 2, the total 3 would select
                // BlocoComDadosInformados.
                if (Contador <= 1)
                    return IndicadorDeMovimento.BlocoSemDadosInformados;
                return IndicadorDeMovimento.BlocoComDadosInformados;
            }
        }
        public virtual List<IRegistroD100> RegistroD100 { get; set; }
        public virtual IRegistroD100 CriarRegistroD100()
        {
            return new RegistroD100Default();
        }

        public virtual void AdicionarRegistroD100(IRegistroD100 registroD100)
        {
            RegistroD100.Add(registroD100);
        }

        public virtual List<IRegistroD500> RegistroD500 { get; set; }
        public virtual IRegistroD500 CriarRegistroD500()
        {
            return new RegistroD500Default();
        }
        public virtual void AdicionarRegistroD500(IRegistroD500 registroD500)
        {
            RegistroD500.Add(registroD500);
        }

        public virtual List<IRegistroD700> RegistroD700 { get; set; }
        public virtual IRegistroD700 CriarRegistroD700()
        {
            return new RegistroD700Default();
        }

        public virtual void AdicionarRegistroD700(IRegistroD700 registroD700)
        {
            RegistroD700.Add(registroD700);
        }

        public override string Layout()
        {
            var layout = string.Empty
                + Formatos.FormatarAlfanumericoSpedFiscal(REG, 4)
                + Formatos.FormatarAlfanumericoSpedFiscal(((int) IND_MOV).ToString(CultureInfo.InvariantCulture), 1)
                + Formatos.Delimitador;

            return layout.Trim();
        }

        public override int Contador
        {
            get
            {
                return base.Contador
                    + (RegistroD100?.Sum(r => r.Contador) ?? 0)
                    + (RegistroD500?.Sum(r => r.Contador) ?? 0)
                    + (RegistroD700?.Sum(r => r.Contador) ?? 0);
            }
        }
    }
}
