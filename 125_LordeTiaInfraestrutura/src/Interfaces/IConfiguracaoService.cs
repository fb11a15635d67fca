/*
 * Exposes the loaded installation parameters and a check of their validity.
 */
using LordeTia.Infraestrutura.Models.Xmls;

namespace LordeTia.Infraestrutura.Interfaces
{
    public interface IConfiguracaoService
    {
        ParametrosInstalacao Xml { get; set; }
        bool ConfiguracaoValida();
    }
}
