using System.Windows.Input;

namespace Otus.Modulo.PontoDeVendas.Interfaces
{
	/// <summary>
	/// A menu shortcut entry bound to a command.
	/// </summary>
	public class ItemMenuAtalho
	{
		public ItemMenuAtalho(string atalho, string descricao, ICommand comando, string toolTip = null)
		{
			Atalho = atalho;
			Descricao = descricao;
			Comando = comando;
			// A null or empty tooltip falls back to the description.
			ToolTip = string.IsNullOrEmpty(toolTip) ? descricao : toolTip;
		}

		/// <summary>
		/// Atalho do comando.
		/// </summary>
		public string Atalho { get; }

		/// <summary>
		/// Descrição do comando.
		/// </summary>
		public string Descricao { get; }

		/// <summary>
		/// Tooltip of comand functionality.
		/// </summary>
		public string ToolTip { get; }

		/// <summary>
		/// Comando.
		/// </summary>
		public ICommand Comando { get; }
	}
}
