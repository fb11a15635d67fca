/*
 * Read-only description of an auxiliary file: report number and issue date, application name,
 * version and hash strings, software house identifiers and the Ecf list. Methods authenticate
 * executables, add a posto entry and check that the file exists.
 */
using MelriRa.Infrastructure.Crosscutting.Model;
using System;
using System.Collections.Generic;

namespace Otus.Infraestrutura.Interfaces
{
    public interface IArquivoAuxiliarService
    {
        string NumeroLaudo { get; }
        DateTime DataEmissaoLaudo { get; }
        string NomeAplicativo { get; }
        string VersaoAplicativo { get; }
        string Md5ExecutavelPrincipal { get; }
        string VersaoErPafEcf { get; }
        string Md5ArquivosAutenticados { get; }

        IList<string> ListaArquivosAutenticados { get; }
        void AutenticarArquivosExecutaveis();

        IEnumerable<Ecf> Ecfs { get; }
        string NomeArquivoRequisitoXi { get; }

        string RazaoSocialSoftwareHouse { get; }
        string Cnpj { get; }
        string Ie { get; }
        string Im { get; }
        string NumeroFabricacaoEcf { get; }

        /// <summary>
        /// Takes an id and a single layout string for that entry.
        /// </summary>
        void AdicionarInformacaoPosto(string id, string tanquesBombasBicosLayout);

        bool ArquivoExiste();
    }
}
