/*
 * Models the E001 register of the E block, which owns lists of E100, E200 and E500 child
 * registers. The Criar methods build children and the Adicionar methods attach them. Contador adds
 * every child's count to the base count, and that total sets the movement indicator that Layout
 * writes.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Enum.ArquivoTipo;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoE;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.BlocoE
{
    public class RegistroE001Default: Registro, IRegistroE001
    {
        /// <summary>
        /// The lists start empty so the Adicionar methods and the Contador sums work before any
        /// child is added.
        /// </summary>
        public RegistroE001Default()
        {
            RegistroE100 = new List<IRegistroE100>();
            RegistroE200 = new List<IRegistroE200>();
            RegistroE500 = new List<IRegistroE500>();
        }

        public override TipoDeOcorrencia Ocorrencia => TipoDeOcorrencia.Obrigatorio;

        public override string REG => "E001";

        /// <summary>
        /// Computed on each read from Contador, so it reflects children added after construction;
        /// only a count above 1 yields BlocoComDadosInformados.
        /// </summary>
        public IndicadorDeMovimento IND_MOV => Contador > 1 ? IndicadorDeMovimento.BlocoComDadosInformados : IndicadorDeMovimento.BlocoSemDadosInformados;

        public List<IRegistroE100> RegistroE100 { get; set; }

        /// <summary>
        /// Returns a new E100 without attaching it; the caller must pass it to
        /// AdicionarRegistroE100 for it to be listed and counted.
        /// </summary>
        public IRegistroE100 CriarRegistroE100()
        {
            return new RegistroE100Default();
        }

        public void AdicionarRegistroE100(IRegistroE100 registroE100)
        {
            RegistroE100.Add(registroE100);
        }

        public List<IRegistroE200> RegistroE200 { get; set; }

        public IRegistroE200 CriarRegistroE200()
        {
            return new RegistroE200Default();
        }

        public void AdicionarRegistroE200(IRegistroE200 registroE200)
        {
            RegistroE200.Add(registroE200);
        }

        public List<IRegistroE500> RegistroE500 { get; set; }

        public IRegistroE500 CriarRegistroE500()
        {
            return new RegistroE500Default();
        }

        public void AdicionarRegistroE500(IRegistroE500 registroE500)
        {
            RegistroE500.Add(registroE500);
        }

        public override string Layout()
        {
            string bloco = string.Empty;
            bloco += REG.FormatarAlfanumericoSpedFiscal(4);
            // The enum is written as its integer value in invariant culture, with length 1.
            bloco += ((int)IND_MOV).ToString(CultureInfo.InvariantCulture).FormatarAlfanumericoSpedFiscal(1);
            bloco += Formatos.Delimitador;
            return bloco.Trim();
        }

        /// <summary>
        /// A list set to null counts as 0 instead of throwing.
        /// </summary>
        public override int Contador =>
            base.Contador + (RegistroE100?.Sum(r => r.Contador) ?? 0) + (RegistroE200?.Sum(r => r.Contador) ?? 0) +
            (RegistroE500?.Sum(r => r.Contador) ?? 0);
    }
}
