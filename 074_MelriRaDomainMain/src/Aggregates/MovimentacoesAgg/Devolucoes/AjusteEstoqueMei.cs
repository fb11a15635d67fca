namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Devolucoes
{

	public partial class AjusteEstoqueMei
	{
		#region Construct

		/// <summary>
		/// Criar nova instancia da entidade .
		/// </summary>
		private AjusteEstoqueMei()
		{
			OnCreate(this);
		}

		/// <summary>
		/// Criar nova instancia da entidade .
		/// </summary>
		private AjusteEstoqueMei(string nomeusuario)
		{
			// OnCreate runs before the fields are set, so any partial OnCreate hook sees
			// NomeUsuario null and DataHora at its default.
			OnCreate(this);
			NomeUsuario = nomeusuario;
			// Local time, not UTC.
			DataHora = System.DateTime.Now;
		}

		#endregion

		#region Propriedades instaciadas

		private string nomeusuario;
		public virtual string NomeUsuario 
		{ 
			get { return nomeusuario; }
			protected set { nomeusuario = value; } 
		}

		private System.DateTime datahora;
		public virtual System.DateTime DataHora 
		{ 
			get { return datahora; }
			protected set { datahora = value; } 
		}

		#endregion

		#region Builder

		/// <summary>
		/// Cria a instancia da entidade
		/// </summary>
		protected virtual AjusteEstoqueMei Build()
		{
			return new AjusteEstoqueMei(NomeUsuario);
		}

		#endregion

		#region CRIAR - CONSTRUIR - RECUPERAR - DESTRUIR

		/// <summary>
		/// Cria a instancia da entidade
		/// </summary>
		public static AjusteEstoqueMei Criar()
		{
			return new AjusteEstoqueMei();
		}
	
		public virtual AjusteEstoqueMei ComNomeUsuario(string nomeusuario)
		{
			NomeUsuario = nomeusuario;
            // Build returns a new instance rather than this one, so the caller must use the
            // returned object; the instance this is called on keeps the user name but gets no
            // DataHora stamp.
            return Build();
		}
		#endregion
	}
}
