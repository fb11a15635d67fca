/*
 * Fills an ITef instance with the fixed exchange file paths, manager executable, type, name and
 * directory for the Cappta manager. Its request, response, status and temporary files live under
 * C:\TEF_DIAL, the same paths TefComnectGpTefClass uses, while its directory and executable live
 * under C:\CAPPTA\Tef.
 */
using MelriRa.Infrastructure.Crosscutting.Tef.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Tef.Types;
using System;

namespace MelriRa.Infrastructure.Crosscutting.Tef.Classes
{
    public static class TefCapptaClass
    {
        private const String CCapptaDiretorio = "C:\\CAPPTA\\Tef";
        private const String CCapptaArquivoTemp = "C:\\TEF_DIAL\\req\\intpos.tmp";
        private const String CCapptaArquivoReq = "C:\\TEF_DIAL\\req\\intpos.001";
        private const String CCapptaArquivoResp = "C:\\TEF_DIAL\\resp\\intpos.001";
        private const String CCapptaArquivoSts = "C:\\TEF_DIAL\\resp\\intpos.sts";
        private const String CCapptaNomeExeGerenciadorPadrao = "C:\\CAPPTA\\Tef\\Cappta.exe";

        /// <summary>
        /// Every assignment goes through the ITef setters, so it overwrites whatever values the
        /// instance held before.
        /// </summary>
        public static void InicializarPropriedades(ref ITef owner)
        {
            owner.ArquivoReq = CCapptaArquivoReq;
            owner.ArquivoResp = CCapptaArquivoResp;
            owner.ArquivoSts = CCapptaArquivoSts;
            owner.ArquivoTemp = CCapptaArquivoTemp;
            owner.NomeExecutavelGerenciadorPadrao = CCapptaNomeExeGerenciadorPadrao;
            owner.Tipo = TefTipo.GerenciadorPadrao.Cappta;
            owner.Nome = "TEF_CAPPTA";
            owner.DiretorioTef = CCapptaDiretorio;
        }
    }
}
