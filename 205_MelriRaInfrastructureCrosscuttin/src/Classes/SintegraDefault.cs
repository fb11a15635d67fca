/*
 * Turns records into the lines of a Sintegra file, kept in ConteudoDoArquivo. Salvar passes the
 * whole object to the inherited VarrerObjeto, and Arquivar takes one record at a time. Most
 * records are written as their own Layout() line, and the REG code of every record other than 10,
 * 11 and 90 is tallied. A 90 record must come after the records it totals, because its lines are
 * built from the tally as it stands when it arrives.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.Sintegra.Interfaces;
using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.Sintegra.Classes
{
    public class SintegraDefault : ArquivoDefault
    {
        #region Construtor
        public SintegraDefault()
        {
            _registrosTipo90 = new List<string>();
            ConteudoDoArquivo = new List<string>();
        }
        #endregion

        #region Atributos
        /// <summary>
        /// One REG code per tallied record, with duplicates kept, so that grouping yields a count
        /// per type.
        /// </summary>
        private readonly IList<string> _registrosTipo90;

        #endregion

        #region Propriedades

        public IRegistro10 Registro10 { get; set; }
        public IRegistro90 Registro90 { get; set; }
        #endregion

        #region Métodos

        public override void Salvar()
        {
            VarrerObjeto(this);
        }

        public override void Arquivar(IRegistro registro)
        {
            if (!registro.REG.StringIn("10", "11", "90"))
            {
                _registrosTipo90.Add(registro.REG);
            }

            switch (registro.REG)
            {
                case "90":
                    var registros90Agrupados = _registrosTipo90
                                .GroupBy(x => x)
                                .Select(g => new { g, count = g.Count() })
                                .OrderBy(g => g.g.Key)
                                .Select(g => new { g.g.Key, g.count });
                    // Lines needed for the sorted entries plus the closing 99 entry, at nine
                    // entries per line, rounded up: 10 types give 11 entries, and 11 / 9 = 1 with
                    // remainder 2, so 2 lines.
                    var qtdeEntrada90 = (registros90Agrupados.Count() + 1) / 9;

                    if ((registros90Agrupados.Count() + 1) % 9 != 0)
                    {
                        qtdeEntrada90++;
                    }

                    var controleLinha90 = 0;
                    var linha = string.Empty;
                    foreach (var reg in registros90Agrupados)
                    {
                        linha += string.Format("{0}{1}", reg.Key, reg.count.ToString(CultureInfo.InvariantCulture).PadLeft(8, '0'));
                        controleLinha90++;
                        if (controleLinha90 == 9)
                        {
                            // A line of nine entries is padded to 90 characters and filled, with
                            // the line count, into the 90 record's two-placeholder layout.
                            ConteudoDoArquivo
                                .Add(string.Format(registro.Layout(), linha.PadRight(90, ' '),
                                    qtdeEntrada90.ToString(CultureInfo.InvariantCulture).PadLeft(6, ' ')));
                            linha = string.Empty;
                            controleLinha90 = 0;
                        }
                    }

                    // The 99 total is the tally plus 2 plus the 90 line count; 5 tallied records
                    // on one line give 8. It always ends the last line, even alone.
                    linha += string.Format("99{0}", (_registrosTipo90.Count + 2 + qtdeEntrada90).ToString(CultureInfo.InvariantCulture).PadLeft(8, '0'));
                    ConteudoDoArquivo
                        .Add(string.Format(registro.Layout(), linha.PadRight(90, ' '),
                            qtdeEntrada90.ToString(CultureInfo.InvariantCulture).PadLeft(6, ' ')));
                    break;
                default:
                    ConteudoDoArquivo.Add(registro.Layout());
                    break;
            }
            
        }
        #endregion
    }
}
