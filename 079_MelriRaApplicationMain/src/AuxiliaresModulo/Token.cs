using System;
using System.Collections.Generic;
using System.Threading;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;

namespace MelriRa.Application.Main.AuxiliaresModulo
{
	public class Token : IToken
	{
		public Token(string idEmpresa, IReadOnlyDictionary<string, string[]> roles, int minutosTimeOut = 20, string guid = null)
		{
			IdEmpresa = idEmpresa;
			Roles = roles;
			Guid = guid;
			AtualizarTimeOut(minutosTimeOut);
		}

		#region Propriedades
		public string IdEmpresa { get; private set; }
		public string Guid { get; private set; }
		public DateTime TimeOut { get; private set; }
		public bool OnLine { get; private set; }
		public IReadOnlyDictionary<string, string[]> Roles { get; private set; }
		#endregion

		#region Public Methods

		public void AtualizarTimeOut(int minutos = 20)
		{
			var ticksMinutos = TimeSpan.FromMinutes(minutos).Ticks;
			// Expiry is local clock time plus the given minutes, for example 20 minutes from now
			// by default.
			TimeOut = DateTime.Now.AddTicks(ticksMinutos);
			OnLine = true;
			// An existing Guid is kept across renewals, so a token only gets a new one after
			// SetarOffLine clears it.
			Guid = Guid ?? System.Guid.NewGuid().ToString();
			//Garante que os milissegundos serão diferentes em relação a chamada anterior. Resolve BUG de gerar o mesmo Guid.
			Thread.Sleep(2);
		}

		/// <summary>
		/// Going offline clears the Guid so that the next renewal issues a fresh one.
		/// </summary>
		public void SetarOffLine()
		{
			OnLine = false;
			Guid = null;
			//Garante que os milissegundos serão diferentes em relação a chamada anterior. Resolve BUG de gerar o mesmo Guid.
			Thread.Sleep(2);
		}

		/// <summary>
		/// Replaces permissions without touching expiry or online state.
		/// </summary>
		public void AtualizarRoles(IReadOnlyDictionary<string, string[]> roles)
		{
			Roles = roles;
		}

		#endregion
	}
}
