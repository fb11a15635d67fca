/*
 * Wraps a LoteInfIsc into TX2 text: Criar builds a throwaway instance whose Obter writes only the
 * header formato=tx2, with no padrao line, then the lines of LoteInfIsc.Obter, joined by
 * Environment.NewLine.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalServicoEletronica
{
    public class ArquivoTX2InfIsc
    {
        private ArquivoTX2InfIsc(LoteInfIsc loteInfIsc)
        {
            LoteInfIsc = loteInfIsc;
        }

        public string Formato => "tx2";

        public LoteInfIsc LoteInfIsc { get; protected set; }

        public static string Criar(LoteInfIsc loteInfIsc)
        {
            return new ArquivoTX2InfIsc(loteInfIsc).Obter();
        }

        private string Obter()
        {
            var sb = new List<string>();

            sb.Add($"formato={Formato}");
            sb.AddRange(LoteInfIsc.Obter());

            return string.Join(Environment.NewLine, sb);
        }
    }
}
