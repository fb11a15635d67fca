/*
 * Holds the captions, shortcut keys and tooltip texts for dialog and toolbar buttons, and the
 * Botao record that carries one button's shortcut text, name, tooltip and command to the view.
 * Botao keeps the modifier as its enum name string, so ModifierKeys.None becomes "None".
 */
using System.Windows.Input;

namespace TalriBex.Module.Util
{
    public class TipoBotaoDialogo
    {
        public static string AtalhoConfirmar = "Enter";
        public static string Confirmar = "Confirmar";
        /// <summary>
        /// Static initializers run in declaration order, so this reads the two fields above and
        /// yields "Enter - Confirmar"; if it were declared above them, both would still be null and
        /// it would read " - ".
        /// </summary>
        public static string ToolTipConfirmar = string.Format("{0} - {1}", AtalhoConfirmar, Confirmar);
        public static string AtalhoCancelar = "Escape";
        public static string Cancelar = "Cancelar";
        public static string ToolTipCancelar = string.Format("{0} - {1}", AtalhoCancelar, Cancelar);
    }

    public class TipoBotao
    {
        public static string TextoBotaoConfirmar = "F7";
        public static Key AtalhoConfirmar = Key.F7;
        public static string Confirmar = "Confirmar";
        public static string ToolTipConfirmar = $"{TextoBotaoConfirmar} - {Confirmar}";

        public static string TextoBotaoCriarBaseNova = "F2";
        public static Key AtalhoCriarBaseNova = Key.F2;
        public static string CriarBaseNova = "Criar base nova";
        /// <summary>
        /// Interpolates the Key value rather than the text field; Key.F2 prints as its enum name,
        /// so the tooltip is "F2 - Criar base nova" either way.
        /// </summary>
        public static string ToolTipCriarBaseNova = $"{AtalhoCriarBaseNova} - {CriarBaseNova}";

        public static string TextoBotaoAutoRelacionar = "F4";
        public static Key AtalhoAutoRelacionar = Key.F4;
        public static string AutoRelacionar = "Auto-relacionar";
        public static string ToolTipAutoRelacionar = $"{AtalhoAutoRelacionar} - {AutoRelacionar}";

        public static string TextoBotaoImportarArquivo = "F5";
        public static Key AtalhoImportarArquivo = Key.F5;
        public static string ImportarArquivo = "Importar";
        public static string ToolTipImportarArquivo = $"{AtalhoImportarArquivo} - {ImportarArquivo}";

        public static string TextoBotaoExportarArquivo = "F6";
        public static Key AtalhoExportarArquivo = Key.F6;
        public static string ExportarArquivo = "Exportar";
        public static string ToolTipExportarArquivo = $"{AtalhoExportarArquivo} - {ExportarArquivo}";

        //Logs
        public static string TextoBotaoVisualizarLogs = "F3";
        public static Key AtalhoVisualizarLogs = Key.F3;
        public static string VisualizarLogs = "Visualizar logs";
        public static string ToolTipVisualizarLogs = $"{AtalhoVisualizarLogs} - {VisualizarLogs}";

    }

    public class Botao
    {
        public string Atalho { get; }
        public string ModificadorAtalho { get; }
        public string Nome { get; }
        public string ToolTip { get; }
        public ICommand Command { get; }

        public Botao(string atalho, string nome, string toolTip, ICommand command, ModifierKeys modificadorAtalho = ModifierKeys.None)
        {
            Atalho = atalho;
            // Stored as the enum name, so combined flags such as Control | Shift become "Control,
            // Shift".
            ModificadorAtalho = modificadorAtalho.ToString();
            Nome = nome;
            ToolTip = toolTip;
            Command = command;
        }
    }
}
