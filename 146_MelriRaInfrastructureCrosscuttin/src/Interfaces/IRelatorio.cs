/*
 * Report contract with an id, a description and parameters; Processar builds a DevExpress
 * XtraReport.
 */
namespace MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces
{
    using DevExpress.XtraReports.UI;

    public interface IRelatorio
    {
        int Id { get; set; }
        string Descricao { get; }
        IParametros Parametros { get; set; }
        bool ExibirNoModuloRelatorios { get; }

        XtraReport Processar();
    }
}
