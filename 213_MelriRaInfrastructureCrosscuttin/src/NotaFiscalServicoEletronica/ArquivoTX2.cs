/*
 * Turns a Lote into a single TX2 text. Criar builds a throwaway instance, and Obter emits
 * formato=tx2 and padrao=TecnoNFSe, adds VersaoEsquema=RTC only when the tax-reform flag is true,
 * then appends the lines of Lote.Obter, all joined with Environment.NewLine. The four settings
 * given to Criar go into static fields, so they outlive the call and are shared by all code in the
 * process.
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
    public class ArquivoTX2
    {
        /// <summary>
        /// Every constructor call rewrites these, so each Criar replaces the values from the
        /// previous call, and concurrent calls share them.
        /// </summary>
        public static PadraoNfse _padraoNfse;
        public static int _codigoIbge;
        public static Boolean _gerarCamposReferenteReformaTributariaConsumo;
        public static TipoAmbiente _tipoAmbiente;

        private ArquivoTX2(Lote lote, PadraoNfse padrao, int codigoIbge, Boolean gerarCamposReferenteReformaTributariaConsumo, TipoAmbiente tipoAmbiente)
        {
            Lote = lote;
            _padraoNfse = padrao;
            _codigoIbge = codigoIbge;
            _gerarCamposReferenteReformaTributariaConsumo = gerarCamposReferenteReformaTributariaConsumo;
            _tipoAmbiente = tipoAmbiente;
        }

        public string Formato => "tx2";

        public string Padrao => "TecnoNFSe";

        public string VersaoEsquema => "RTC";

        public Lote Lote { get; protected set; }

        public static string Criar(Lote lote, PadraoNfse padrao, int codigoIbge, Boolean gerarCamposReferenteReformaTributariaConsumo, TipoAmbiente tipoAmbiente)
        {
            return new ArquivoTX2(lote, padrao, codigoIbge, gerarCamposReferenteReformaTributariaConsumo, tipoAmbiente).Obter();
        }

        private string Obter()
        {
            var sb = new List<string>();

            sb.Add($"formato={Formato}");
            sb.Add($"padrao={Padrao}");

            if (_gerarCamposReferenteReformaTributariaConsumo == true)
            {
                sb.Add($"VersaoEsquema={VersaoEsquema}");
            }
            
            sb.AddRange(Lote.Obter());

            return string.Join(Environment.NewLine, sb);
        }
    }
}
