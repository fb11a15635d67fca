/*
 * Fills an ITef instance with the fixed C:\TEF_DIAL paths for the request, response, status and
 * temporary files, the tef_dial.exe manager, the ComnectGpTef type, its name and its directory.
 */
using MelriRa.Infrastructure.Crosscutting.Tef.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Tef.Types;
using System;

namespace MelriRa.Infrastructure.Crosscutting.Tef.Classes
{
    public static class TefComnectGpTefClass
    {
        private const String CComnectGpTefDiretorio = "C:\\TEF_DIAL";
        private const String CComnectGpTefArquivoTemp = "C:\\TEF_DIAL\\req\\intpos.tmp";
        private const String CComnectGpTefArquivoReq = "C:\\TEF_DIAL\\req\\intpos.001";
        private const String CComnectGpTefArquivoResp = "C:\\TEF_DIAL\\resp\\intpos.001";
        private const String CComnectGpTefArquivoSts = "C:\\TEF_DIAL\\resp\\intpos.sts";
        private const String CComnectGpTefNomeExeGerenciadorPadrao = "C:\\TEF_DIAL\\tef_dial.exe";

        /// <summary>
        /// Every field is set unconditionally, so calling this after
        /// TefCapptaClass.InicializarPropriedades replaces the type, name, directory and
        /// executable. The exchange file paths are the same in both classes.
        /// </summary>
        public static void InicializarPropriedades(ref ITef owner)
        {
            owner.ArquivoReq = CComnectGpTefArquivoReq;
            owner.ArquivoResp = CComnectGpTefArquivoResp;
            owner.ArquivoSts = CComnectGpTefArquivoSts;
            owner.ArquivoTemp = CComnectGpTefArquivoTemp;
            owner.NomeExecutavelGerenciadorPadrao = CComnectGpTefNomeExeGerenciadorPadrao;
            owner.Tipo = TefTipo.GerenciadorPadrao.ComnectGpTef;
            owner.Nome = "TEF_COMNECT_GP_TEF";
            owner.DiretorioTef = CComnectGpTefDiretorio;
        }
    }
}
