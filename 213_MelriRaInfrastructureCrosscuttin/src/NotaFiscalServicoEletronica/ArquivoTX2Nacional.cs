/*
 * Wraps a LoteNacional into TX2 text through Criar, which builds a throwaway instance and returns
 * what its Obter produces.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Enum;
using System.Security.Policy;
using MelriRa.Infrastructure.Crosscutting.DFe.Util.Configuracoes;
using MelriRa.Infrastructure.Crosscutting.Validation;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalServicoEletronica
{
    public class ArquivoTX2Nacional
    {

        private ArquivoTX2Nacional(LoteNacional lote)
        {
            Lote = lote;
        }

        public string Formato => "tx2";

        public string Padrao => "TecnoNFSeNacional";

        public LoteNacional Lote { get; protected set; }

        public static string Criar(LoteNacional lote)
        {
            return new ArquivoTX2Nacional(lote).Obter();
        }

        private string Obter()
        {
            var sb = new List<string>();

            sb.Add($"formato={Formato}");
            sb.Add($"padrao={Padrao}");

            // Order is fixed: formato=tx2, padrao=TecnoNFSeNacional, then the lot lines. Unlike
            // ArquivoTX2, there is no optional VersaoEsquema line and no static state.
            sb.AddRange(Lote.Obter());

            return string.Join(Environment.NewLine, sb);
        }
    }
}
