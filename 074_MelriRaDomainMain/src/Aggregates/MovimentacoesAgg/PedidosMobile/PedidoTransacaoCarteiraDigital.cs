/*
 * Collects the fields of a digital wallet payment from a mobile order through chained Com methods,
 * then turns them into an InformacaoTransacaoCarteiraDigital. The chain starts at the static
 * Criar, the only public way in, since both constructors are private. Each Com method writes its
 * value on the current object and returns a new copy built from all current fields, so later calls
 * in the chain act on that copy. The instance Criar then resolves the card administrator through
 * the person repository and copies the collected fields into the result's own builder.
 */
using System;
using System.Linq;
using MelriRa.Application.Main.Dto.MovimentacoesAgg.PedidosMobile;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PedidosMobile
{
	public class PedidoTransacaoCarteiraDigital
	{
		#region constructors

		private PedidoTransacaoCarteiraDigital()
		{

		}

		private PedidoTransacaoCarteiraDigital(string nsu, bool debito, decimal valor, string rede,
			Taxa taxa, string administradoraCartaoReferencia, string codigoAutorizacaoTransacao)
			: this()
		{
			this.Nsu = nsu;
			this.Debito = debito;
			this.Valor = valor;
			this.Rede = rede;
			this.Taxa = taxa;
		    this.AdministradoraCartaoReferencia = administradoraCartaoReferencia;
			this.CodigoAutorizacaoTransacao = codigoAutorizacaoTransacao;
        }

        #endregion

        #region properties

        public virtual String Nsu { get; protected set; }
        public virtual Boolean Debito { get; protected set; }
        public virtual Decimal Valor { get; protected set; }
        public virtual String Rede { get; protected set; }
        public virtual Taxa Taxa { get; protected set; }
        public virtual string AdministradoraCartaoReferencia { get; protected set; }
        public virtual string CodigoAutorizacaoTransacao { get; protected set; }
        #endregion

        /// <summary>
        /// Copies all seven properties into a fresh instance through the private full constructor,
        /// with no validation.
        /// </summary>
        protected virtual PedidoTransacaoCarteiraDigital Build()
		{
		    return new PedidoTransacaoCarteiraDigital(this.Nsu, this.Debito, this.Valor, this.Rede, 
                this.Taxa, this.AdministradoraCartaoReferencia, this.CodigoAutorizacaoTransacao);
		}

        public static PedidoTransacaoCarteiraDigital Criar()
		{
			return new PedidoTransacaoCarteiraDigital();
		}

		/// <summary>
		/// For example, Criar().ComNsu("1").ComValor(10m) leaves the first object with Nsu set but
		/// Valor still zero, while the object finally returned holds both.
		/// </summary>
		public virtual PedidoTransacaoCarteiraDigital ComNsu(string nsu)
		{
			this.Nsu = nsu;

			return (PedidoTransacaoCarteiraDigital)this.Build();
		}

		public virtual PedidoTransacaoCarteiraDigital ComDebito(bool debito)
		{
			this.Debito = debito;

			return (PedidoTransacaoCarteiraDigital)this.Build();
		}

		public virtual PedidoTransacaoCarteiraDigital ComValor(decimal valor)
		{
			this.Valor = valor;

			return (PedidoTransacaoCarteiraDigital)this.Build();
		}

		public virtual PedidoTransacaoCarteiraDigital ComRede(String rede)
		{
			this.Rede = rede;

			return (PedidoTransacaoCarteiraDigital)this.Build();
		}

		public virtual PedidoTransacaoCarteiraDigital ComTaxa(Taxa taxa)
		{
			this.Taxa = taxa;

			return (PedidoTransacaoCarteiraDigital)this.Build();
		}

		public virtual PedidoTransacaoCarteiraDigital ComAdministradoraCartaoReferencia(string administradoraCartaoReferencia)
		{
			this.AdministradoraCartaoReferencia = administradoraCartaoReferencia;

			return (PedidoTransacaoCarteiraDigital)this.Build();
		}

		public virtual PedidoTransacaoCarteiraDigital ComCodigoAutorizacaoTransacao(string codigoAutorizacaoTransacao)
		{
			this.CodigoAutorizacaoTransacao = codigoAutorizacaoTransacao;

			return (PedidoTransacaoCarteiraDigital)this.Build();
		}

		public virtual InformacaoTransacaoCarteiraDigital Criar(IPessoaRepositoryRead pessoaRepositoryRead)
		{
			var administradoraCartao = ObterAdministradorCartao(pessoaRepositoryRead);

			// Rede feeds both ComRede and ComTipo, and CodigoAutorizacaoTransacao feeds both the
			// authorization code and ComEndToEndId. The administrator passed in may be null when
			// no active one exists.
			return InformacaoTransacaoCarteiraDigital.Criar()
				.ComValor(this.Valor)
				.ComNsu(this.Nsu)
				.ComRede(this.Rede)
                .ComTipo(this.Rede)
				.ComAdministradoraCartao(administradoraCartao)
				.ComTaxa(this.Taxa)
				.ComCodigoAutorizacaoTransacao(this.CodigoAutorizacaoTransacao)
                .ComEndToEndId(this.CodigoAutorizacaoTransacao)
                .Build();
		}

        private Pessoa ObterAdministradorCartao(IPessoaRepositoryRead pessoaRepositoryRead)
        {
            // Only active people matched as card administrators are candidates.
            var administradoraCartaos = pessoaRepositoryRead.Find(PessoaSpecifications.AdministradoraCartao(EntitySpecification<Pessoa>.Ativo()));
            Pessoa responsavel = null;

            // With several candidates, the stored reference is tried first as an Id. Failing that,
            // the first candidate whose Redes contains the upper-cased Rede wins. This step casts
            // every candidate to Juridica and needs Rede to be non-null.
            if (administradoraCartaos.Count() > 1)
            {
                responsavel = administradoraCartaos.FirstOrDefault(a => a.Id.Equals(HelperObjectId.TryParseReferencia(this.AdministradoraCartaoReferencia)));

                if (HelperObject.IsNull(responsavel))
                    responsavel = administradoraCartaos.FirstOrDefault(a => ((Juridica)a).AdministradoraCartao.Redes.Contains(this.Rede.ToUpper()));
            }

            // Reached with zero or one candidate, or when both matches above failed. The last
            // candidate is used, so an empty result gives null.
            if (HelperObject.IsNull(responsavel))
                responsavel = administradoraCartaos.LastOrDefault();

            return responsavel;
        }
    }
}
