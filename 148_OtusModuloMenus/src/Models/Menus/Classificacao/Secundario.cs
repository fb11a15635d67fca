/*
 * Assigns letter-key gestures by sequence: the first pass over the available letters uses
 * KeyGestureControl, the second uses KeyGestureControlShift, and beyond that there is none.
 */
namespace Otus.Modulo.Menus.Models.Menus.Classificacao
{
	using MelriRa.Infrastructure.Crosscutting.KeyGesture;
	using System;
	using System.Linq;
	using System.Windows.Input;

	public class Secundario : Classificacao
	{
		#region Campos

		private static readonly Key[] TeclasDisponiveis = ObterTeclasDisponiveis();

		#endregion

		#region Métodos

		private static Key[] ObterTeclasDisponiveis()
		{
			var teclasNaoDisponiveis = new[]
									   {
										   Key.A, Key.C, Key.F, Key.L, Key.P,
										   Key.S, Key.U, Key.V, Key.X, Key.Y,
										   Key.Z
									   };

			var teclasDisponiveis = new System.Collections.Generic.List<Key>();
			// Values 44 to 69 are Key.A through Key.Z; removing the eleven listed letters leaves
			// fifteen usable keys.
			for (int i = 44; i <= 69; i++)
			{
				Key tempKey = (Key)i;
				if (Array.IndexOf(teclasNaoDisponiveis, tempKey) >= 0)
				{
					continue;
				}

				teclasDisponiveis.Add(tempKey);
			}

			return teclasDisponiveis.ToArray();
		}

		public override KeyGestureCustom ObterTecla(int sequencia)
		{
			if (sequencia < 0)
			{
				return null;
			}

			// With fifteen keys, sequence 17 gives index 2 (E) and pass 1, so it returns
			// KeyGestureControlShift on E; sequences from 30 on return null.
			int indice = sequencia % TeclasDisponiveis.Length;
			int indiceRecursivo = sequencia / TeclasDisponiveis.Length;

			var keyCustom = new KeyCustom(TeclasDisponiveis[indice], TeclasDisponiveis[indice].ToString());

			switch (indiceRecursivo)
			{
				case 0: return new KeyGestureControl(keyCustom);
				case 1: return new KeyGestureControlShift(keyCustom);
				default: return null;
			}
		}

		#endregion
	}
}
