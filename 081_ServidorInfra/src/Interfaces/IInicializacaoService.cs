/*
 * Declares saving and reading configuration through a file, plus read-write window state and Ip
 * string properties using the WPF WindowState type.
 */
using System.Windows;

namespace Servidor.Infra.Interfaces
{
    public interface IInicializacaoService
    {
        void SalvarConfiguracaoNoArquivo();
        void LerConfiguracaoDoArquivo();
        WindowState Estado { get; set; }
        string Ip { get; set; }
    }
}
