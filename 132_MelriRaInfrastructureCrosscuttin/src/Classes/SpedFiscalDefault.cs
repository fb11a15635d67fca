/*
 * Writes a fiscal file by walking the object graph with reflection and turning each record into
 * one text line in ConteudoDoArquivo. Every record code seen is remembered, so the closing records
 * 9900, 9990 and 9999 can emit per-code tallies and totals. Those three records must be archived
 * last and in that order, after all other records.
 */
using MelriRa.Infrastructure.Crosscutting.Enum.ArquivoTipo;
using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes
{
    public class SpedFiscalDefault : ArquivoDefault
    {
        /// <summary>
        /// Every REG code archived, with repeats, including the block 9 codes themselves; grouped
        /// to build the 9900 tally lines.
        /// </summary>
        private readonly IList<string> _registrosBloco9;

        /// <summary>
        /// Running count of lines written, read by the 9999 record.
        /// </summary>
        private int _totalRegistros;

        public SpedFiscalDefault()
        {
            _totalRegistros = 0;
            _registrosBloco9 = new List<string>();
            ConteudoDoArquivo = new List<string>();
        }

        public override void Salvar()
        {
            VarrerObjeto(this);
        }

        /// <summary>
        /// Public properties are read in reflection order. Blocks are recursed into; records are
        /// written and then recursed into, so a record's line precedes its children's. Collections
        /// are scanned for IRegistro items; other elements, such as the strings in
        /// ConteudoDoArquivo, are skipped.
        /// </summary>
        public override void VarrerObjeto(object value)
        {
            PropertyInfo[] array = value.GetType().GetProperties();
            foreach (PropertyInfo propertyInfo in array)
            {
                object valorPropriedade = propertyInfo.GetValue(value, null);
                IBloco bloco = valorPropriedade as IBloco;
                IRegistro registro = valorPropriedade as IRegistro;
                IEnumerable enumerable = valorPropriedade as IEnumerable;
                if (bloco != null)
                {
                    VarrerObjeto(bloco);
                }

                if (registro != null)
                {
                    Arquivar(registro);
                    VarrerObjeto(registro);
                }

                if (enumerable != null)
                {
                    foreach (object current in enumerable)
                    {
                        IRegistro registroItem = current as IRegistro;
                        if (registroItem != null)
                        {
                            Arquivar(registroItem);
                            VarrerObjeto(current);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The 9900, 9990 and 9999 layouts are used as format strings, with {0} and {1} filled in
        /// here.
        /// </summary>
        public override void Arquivar(IRegistro registro)
        {
            _registrosBloco9.Add(registro.REG);
            string tipoRegistro = registro.REG;
            switch (tipoRegistro)
            {
                case "9900":
                    {
                        // Tallies codes by descending count. OrderByDescending keeps
                        // first-appearance order on ties.
                        var registrosAgrupados = (from x in _registrosBloco9
                                        group x by x into g
                                        select new { g, count = g.Count() } into g
                                        orderby g.count descending
                                        select new { Value = g.g.Key, g.count }).ToList();
                        // The 9990 and 9999 lines do not exist yet, so they are pre-listed with
                        // count 1.
                        ConteudoDoArquivo.Add(string.Format(registro.Layout(), "9990", "1"));
                        _totalRegistros++;
                        ConteudoDoArquivo.Add(string.Format(registro.Layout(), "9999", "1"));
                        _totalRegistros++;
                        int num = 2;
                        foreach (var agrupamento in registrosAgrupados)
                        {
                            _totalRegistros++;
                            num++;
                            ConteudoDoArquivo.Add((agrupamento.Value == registro.REG) ? string.Format(registro.Layout(), agrupamento.Value, num) : string.Format(registro.Layout(), agrupamento.Value, agrupamento.count));
                        }

                        return;
                    }

                case "9990":
                    {
                        var registrosAgrupados = (from x in _registrosBloco9
                                        group x by x into g
                                        select new { g, count = g.Count() } into g
                                        orderby g.count descending
                                        select new { Value = g.g.Key, g.count }).ToList();
                        // Adds 4 to the distinct-code count, which now includes 9990. With the
                        // example above, 4 codes give 8: 9001, five 9900 lines, 9990 and 9999.
                        ConteudoDoArquivo.Add(string.Format(registro.Layout(), registrosAgrupados.Count + 4));
                        break;
                    }

                case "9999":
                    // Adds two: one for the 9990 line, which its own case does not count, and one
                    // for this 9999 line. In the example, 2 + 5 + 2 gives 9.
                    _totalRegistros++;
                    ConteudoDoArquivo.Add(string.Format(registro.Layout(), ++_totalRegistros));
                    break;

                default:
                    _totalRegistros++;
                    ConteudoDoArquivo.Add(registro.Layout());
                    break;
            }
        }
    }
}
