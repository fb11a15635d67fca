/*
 * Wraps a LoteInfIscNfse into TX2 text: Criar builds a throwaway instance whose Obter writes the
 * single header line formato=tx2, without any padrao line, then every line of
 * LoteInfIscNfse.Obter, joined by Environment.NewLine.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalServicoEletronica
{
    public class ArquivoTX2InfIscNfse
    {
        private ArquivoTX2InfIscNfse(LoteInfIscNfse loteInfIscNfse)
        {
            LoteInfIscNfse = loteInfIscNfse;
        }

        public string Formato => "tx2";

        public LoteInfIscNfse LoteInfIscNfse { get; protected set; }

        public static string Criar(LoteInfIscNfse loteInfIscNfse)
        {
            return new ArquivoTX2InfIscNfse(loteInfIscNfse).Obter();
        }

        private string Obter()
        {
            var sb = new List<string>();

            sb.Add($"formato={Formato}");
            sb.AddRange(LoteInfIscNfse.Obter());

            return string.Join(Environment.NewLine, sb);
        }
    }
}
