/*
 * Models record type "47" with a TipoCte, a 44-position referenced key, and origin and destination
 * IBGE municipality codes. It is built like the other records: Criar gives an empty instance, and
 * each Com method sets one field on the current object and returns a new copy from Build.
 * ObterLinha joins the fields into a fixed-width line.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Classes
{
    public class Registro47E : IRegistro47
	{
		#region Construtor

		private Registro47E()
        { }

	    /// <summary>
	    /// Called only from Build, and the argument order must match Build's call. The two int
	    /// municipality codes can be swapped without any compile error.
	    /// </summary>
	    private Registro47E(int tipocte, string chavectereferenciado, int codigoibgemunicipioorigem,
	        int codigoibgemunicipiodestino)
	    {
	        TipoCte = tipocte;
	        ChaveCteReferenciado = chavectereferenciado;
	        CodigoIbgeMunicipioOrigem = codigoibgemunicipioorigem;
	        CodigoIbgeMunicipioDestino = codigoibgemunicipiodestino;
	    }

        #endregion

        #region Propriedades

        public string Tipo => "47";

	    public int TipoCte { get; protected set; }

        public string ChaveCteReferenciado { get; protected set; }

	    public int CodigoIbgeMunicipioOrigem { get; protected set; }

	    public int CodigoIbgeMunicipioDestino { get; protected set; }

		#endregion

		#region Criar

		public static Registro47E Criar()
        {
            return new Registro47E();
        }

        protected Registro47E Build()
        {
            return new Registro47E(TipoCte, ChaveCteReferenciado, CodigoIbgeMunicipioOrigem, CodigoIbgeMunicipioDestino);
        }

        public Registro47E ComTipoCte(int tipocte)
        {
            TipoCte = tipocte;

            return Build();
        }

        public Registro47E ComChaveCteReferenciado(string chavectereferenciado)
        {
            ChaveCteReferenciado = chavectereferenciado;

            return Build();
        }

        public Registro47E ComCodigoIbgeMunicipioOrigem(int codigoibgemunicipioorigem)
        {
            CodigoIbgeMunicipioOrigem = codigoibgemunicipioorigem;

            return Build();
        }

        public Registro47E ComCodigoIbgeMunicipioDestino(int codigoibgemunicipiodestino)
        {
            CodigoIbgeMunicipioDestino = codigoibgemunicipiodestino;

            return Build();
        }

		#endregion

		#region Implementação do IRegistro

        /// <summary>
        /// Writes "47", then TipoCte (width 1), the key (44) and the two municipality codes (7
        /// each), all through Formatos, and ends with a 195-wide blank filler. An unset int is 0
        /// and is passed to Formatos like any other value.
        /// </summary>
        public string ObterLinha()
		{
			return string.Empty + Tipo +    //Tipo fixo (47)
				Formatos.FormatarNumerico(TipoCte, 1, true, ' ') +
				Formatos.FormatarAlfanumerico(ChaveCteReferenciado, 44, true, ' ') +
				Formatos.FormatarNumerico(CodigoIbgeMunicipioOrigem, 7, true, ' ') +
				Formatos.FormatarNumerico(CodigoIbgeMunicipioDestino, 7, true, ' ') +
				Formatos.FormatarAlfanumerico("", 195, true, ' ');
        }

		#endregion
	}
}
