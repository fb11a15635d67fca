/*
 * Maps sequences 0 to 9 onto the digit keys and keeps pipe-separated details; any other sequence
 * gets no gesture.
 */
namespace Otus.Modulo.Menus.Models.Menus.Classificacao
{
	using MelriRa.Infrastructure.Crosscutting.KeyGesture;
	using System.Collections.Generic;
	using System.Linq;
	using System.Windows.Input;

	public class Primario : Classificacao
	{
		#region Construtores

		public Primario(string detalhes = "")
		{
			Detalhes = detalhes.Split(new[] { '|' }).ToList();
		}

		#endregion

		#region Propriedades

		public IEnumerable<string> Detalhes { get; set; }

		#endregion

		#region Métodos

		public override KeyGestureCustom ObterTecla(int sequencia)
		{
			if (sequencia < 0 || sequencia > 9)
			{
				return null;
			}

			// Key 34 is Key.D0 in WPF, so sequence 0 gives D1 labelled "1" and sequence 9 wraps to
			// D0 labelled "0", following keyboard order.
			int posicaoNumeroTeclado = sequencia == 9 ? 34 : 35 + sequencia;
			string valor = ((sequencia + 1) % 10).ToString();

			return new KeyGestureControl(new KeyCustom((Key)posicaoNumeroTeclado, valor));
		}

		#endregion
	}
}
