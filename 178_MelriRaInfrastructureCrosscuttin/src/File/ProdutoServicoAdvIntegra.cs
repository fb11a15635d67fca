/*
 * Builds one product/service record and writes it as a line of "|"-separated fields, with the
 * record type given as "03". Criar returns an empty instance. The Com* methods set one field each
 * on that same instance and return it, so the calls can be chained. Build then copies every field
 * into a new instance through the private constructor. Layout concatenates the fields in a fixed
 * order, and that order, not declaration order, defines the columns of the output line.
 */
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.NetFramework.File
{
	public partial class ProdutoServicoAdvIntegra : Registro
    {
		/// <summary>
		/// Goes between fields and also after the last field, so a line of 16 fields holds 16
		/// separators.
		/// </summary>
		public const string Delimitador = "|";

	    public string IdProdutoServicoEmpresa { get; protected set; }
        public string Descricao { get; protected set; }
        public string CodigoBarras { get; protected set; }
        public string Cfop { get; protected set; }
		public string Ncm { get; protected set; }
		public string Cest { get; protected set; }
	    public string CstOuCsosn { get; protected set; }
	    public decimal PercentualIcms { get; protected set; }
	    public string CstCofins { get; protected set; }
	    public decimal PercentualCofins { get; protected set; }
	    public string CstPis { get; protected set; }
	    public decimal PercentualPis { get; protected set; }
	    public string CstIpi { get; protected set; }
	    public decimal PercentualIpi { get; protected set; }
	    public string CodigoNaturezaReceitaPis { get; protected set; }
	    public string CodigoNaturezaReceitaCofins { get; protected set; }

        public ProdutoServicoAdvIntegra()
        {
        }

        /// <summary>
        /// Used only by Build. It assigns by name, so its parameter order (PercentualIcms before
        /// CstOuCsosn) differing from the Layout column order has no effect on the output.
        /// </summary>
        private ProdutoServicoAdvIntegra(string idProdutoServicoEmpresa, string descricao, string codigoBarras, string cfop, string ncm, string cest, decimal percentualIcms, string cstOuCsosn, string cstCofins, decimal percentualCofins, string cstPis, decimal percentualPis, string cstIpi, decimal percentualIpi, string codigoNaturezaReceitaPis, string codigoNaturezaReceitaCofins)
        {
            IdProdutoServicoEmpresa = idProdutoServicoEmpresa;
            Descricao = descricao;
            CodigoBarras = codigoBarras;
            Cfop = cfop;
            Ncm = ncm;
            Cest = cest;
            PercentualIcms = percentualIcms;
            CstOuCsosn = cstOuCsosn;
            CstCofins = cstCofins;
            PercentualCofins = percentualCofins;
            CstPis = cstPis;
            PercentualPis = percentualPis;
            CstIpi = cstIpi;
            PercentualIpi = percentualIpi;
            CodigoNaturezaReceitaPis = codigoNaturezaReceitaPis;
            CodigoNaturezaReceitaCofins = codigoNaturezaReceitaCofins;
        }

		/// <summary>
		/// Same as the public parameterless constructor; every field starts as null for strings and
		/// 0 for decimals until a Com* call sets it.
		/// </summary>
		public static ProdutoServicoAdvIntegra Criar()
        {
            return new ProdutoServicoAdvIntegra();
        }

        /// <summary>
        /// Each Com* method changes this instance and returns it. Calling one on an object produced
        /// by Build changes that object, not the builder it came from.
        /// </summary>
        public ProdutoServicoAdvIntegra ComIdProdutoServicoEmpresa(string idProdutoServicoEmpresa)
        {
            IdProdutoServicoEmpresa = idProdutoServicoEmpresa;
            return this;
        }

        public ProdutoServicoAdvIntegra ComDescricao(string descricao)
        {
            // Only this setter passes its value through a helper before storing it; all the other
            // Com* methods store their argument unchanged.
            Descricao = descricao.RemoverQuebraDeLinha();
            return this;
        }

        public ProdutoServicoAdvIntegra ComCodigoBarras(string codigoBarras)
        {
            CodigoBarras = codigoBarras;
            return this;
        }

        public ProdutoServicoAdvIntegra ComCfop(string cfop)
        {
            Cfop = cfop;
            return this;
        }

        public ProdutoServicoAdvIntegra ComNcm(string ncm)
        {
            Ncm = ncm;
            return this;
        }

        public ProdutoServicoAdvIntegra ComCest(string cest)
        {
            Cest = cest;
            return this;
        }

        public ProdutoServicoAdvIntegra ComCstOuCsosn(string cstOuCsosn)
        {
            CstOuCsosn = cstOuCsosn;
            return this;
        }

        public ProdutoServicoAdvIntegra ComPercentualIcms(decimal percentualIcms)
        {
            PercentualIcms = percentualIcms;
            return this;
        }

        public ProdutoServicoAdvIntegra ComCstCofins(string cstCofins)
        {
            CstCofins = cstCofins;
            return this;
        }

        public ProdutoServicoAdvIntegra ComPercentualCofins(decimal percentualCofins)
        {
            PercentualCofins = percentualCofins;
            return this;
        }

        public ProdutoServicoAdvIntegra ComCstPis(string cstPis)
        {
            CstPis = cstPis;
            return this;
        }

        public ProdutoServicoAdvIntegra ComPercentualPis(decimal percentualPis)
        {
            PercentualPis = percentualPis;
            return this;
        }

        public ProdutoServicoAdvIntegra ComCstIpi(string cstIpi)
        {
            CstIpi = cstIpi;
            return this;
        }

        public ProdutoServicoAdvIntegra ComPercentualIpi(decimal percentualIpi)
        {
            PercentualIpi = percentualIpi;
            return this;
        }

        public ProdutoServicoAdvIntegra ComCodigoNaturezaReceitaPis(string codigoNaturezaReceitaPis)
        {
            CodigoNaturezaReceitaPis = codigoNaturezaReceitaPis;
            return this;
        }

        public ProdutoServicoAdvIntegra ComCodigoNaturezaReceitaCofins(string codigoNaturezaReceitaCofins)
        {
            CodigoNaturezaReceitaCofins = codigoNaturezaReceitaCofins;
            return this;
        }

        /// <summary>
        /// Returns a separate instance holding the current values. Strings and decimals cannot be
        /// changed in place, so later Com* calls on the builder do not affect objects already
        /// built.
        /// </summary>
        public ProdutoServicoAdvIntegra Build()
        {
            return new ProdutoServicoAdvIntegra(IdProdutoServicoEmpresa, Descricao, CodigoBarras, Cfop, Ncm, Cest,
                PercentualIcms, CstOuCsosn, CstCofins, PercentualCofins, CstPis, PercentualPis, CstIpi, PercentualIpi,
                CodigoNaturezaReceitaPis, CodigoNaturezaReceitaCofins);
        }

		/// <summary>
		/// 03 Características da Produto/Serviço – um registro para cada produto/serviço.
		/// </summary>
		private readonly string registro = "03";
        /// <summary>
        /// Overrides the base member with the constant "03" held in registro.
        /// </summary>
        public override string REG
        {
            get { return registro; }
        }

		/// <summary>
		/// Null strings concatenate as empty text, and decimals use ToString with the current
		/// culture, so the decimal separator depends on that culture. For example, an instance with
		/// only IdProdutoServicoEmpresa = "10" set gives "10|||||||0|" at the start: seven
		/// separators follow the empty Descricao through CstOuCsosn, then PercentualIcms prints as
		/// 0. Every remaining column also ends with its own separator.
		/// </summary>
		public override string Layout()
		{
			return IdProdutoServicoEmpresa +
			       Delimitador +
			       Descricao +
			       Delimitador +
			       CodigoBarras +
			       Delimitador +
			       Cfop +
			       Delimitador +
			       Ncm +
			       Delimitador +
			       Cest +
				   Delimitador +
				   CstOuCsosn +
			       Delimitador +
			       PercentualIcms +
			       Delimitador +
			       CstCofins +
			       Delimitador +
			       PercentualCofins +
			       Delimitador +
			       CstPis +
			       Delimitador +
			       PercentualPis +
			       Delimitador +
			       CstIpi +
			       Delimitador +
			       PercentualIpi +
			       Delimitador +
			       CodigoNaturezaReceitaPis +
			       Delimitador +
			       CodigoNaturezaReceitaCofins +
			       Delimitador;
		}
    }
}
