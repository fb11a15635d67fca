/*
 * Settable DBF options: a folder path, the chosen tax regime paired with a string, whether
 * addresses are filled from a CEP lookup, and the selected business line.
 */
using TalriBex.Framework.Models.Enums.Pessoa;
using System.Collections.Generic;

namespace TalriBex.Framework.Systems.Interfaces.Views
{
    public interface IConfiguracaoArquivosDbf
    {
        string CaminhoArquivosDbf { get; set; }
        KeyValuePair<TipoRegimeTributario, string> RegimeTributarioEmitenteSelecionado { get; set; }
        bool PreencherEnderecoAtravesDaPesquisaDoCep { get; set; }
        string RamoAtividadeSelecionado { get; set; }
    }
}
