/*
 * Holds a snapshot of a company as a legal entity, for the movement history. The constructor hands
 * the fields shared with other legal entities to JuridicaHistorico and keeps the company-only tax,
 * activity and sales-point data here. RetornarCrt turns the MEI flag and the tax regime into a
 * numeric code.
 */
using System.Collections.Generic;
using MongoDB.Bson;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.Classificacoes;
using MelriRa.Infrastructure.Crosscutting.Model.IndicadoresIeDestinatario;
using MelriRa.Infrastructure.Crosscutting.Model.IndicadoresOperacaoConsumidorFinal;
using MelriRa.Infrastructure.Crosscutting.Model.PontoDeVenda;
using MelriRa.Infrastructure.Crosscutting.Model.RamosAtividade;
using MelriRa.Infrastructure.Crosscutting.Model.RegimesTributario;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico
{
    /// <summary>
    /// Extends the legal-entity snapshot with data that only a company has: CNAE, tax regimes,
    /// activity branch, head-office flag and point of sale.
    /// </summary>
    public class EmpresaHistorico : JuridicaHistorico
    {
        #region Construtores

        /// <summary>
        /// Required arguments come first and everything after rntrc is optional. The base call uses
        /// named arguments for rntrc, celulares and percentualFunrural, so it can skip the base's
        /// other optional parameters and leave them at their defaults.
        /// </summary>
        public EmpresaHistorico(
            ObjectId pessoaReferencia,
            string nome,
            Classificacao classificacao,
            string nomeFantasia,
            string cnpj,
            string suframa,
            string registroMunicipal,
            string cnae,
            RegimeTributario regimeTributario,
            RamoAtividade ramoAtividade,
            bool isMatriz,
            PontoDeVenda pontoDeVenda,
            string rntrc,
            IndicadorOperacaoConsumidorFinal indicadorOperacaoConsumidorFinal = null,
            IndicadorIeDestinatario indicadorIeDestinatario = null,
            EnderecoHistorico enderecoPrincipal = null,
            EnderecoHistorico enderecoEntrega = null,
            string telefonePrincipal = null,
            string emailPrincipal = null,
            IEnumerable<string> emailsNfe = null,
            IEnumerable<string> emailsOrcamento = null,
            IEnumerable<string> emailsPedidoVenda = null,
            IEnumerable<string> emailsOrdemServico = null,
            IEnumerable<string> emailsPedidoCompra = null,
            string ie = null,
            ClienteHistorico clienteHistorico = null,
            bool incentivadorCultural = false,
            RegimeEspecialTributacao regimeEspecialTributacao = RegimeEspecialTributacao.NaoExistir,
            int regimeApuracaoTributacao = 0,
            IEnumerable<string> celulares = null,
            bool habilitadoMei = false,
            LocalidadeDistrito localidadeDistrito = LocalidadeDistrito.Nenhum,
            string sitePrincipal = null,
            bool isProdutorRural = false,
            int idEntidade = 0,
            decimal percentualFunrural = 0)
            : base(
            pessoaReferencia,
            nome,
            classificacao,
            nomeFantasia,
            cnpj,
            suframa,
            registroMunicipal,
            indicadorOperacaoConsumidorFinal,
            indicadorIeDestinatario,
            enderecoPrincipal,
            enderecoEntrega,
            telefonePrincipal,
            emailPrincipal,
            emailsNfe,
            emailsOrcamento,
            emailsPedidoVenda,
            emailsOrdemServico,
            emailsPedidoCompra,
            ie,
            clienteHistorico,
            rntrc: rntrc,
            celulares: celulares,
            percentualFunrural: percentualFunrural)
        {
            // The base constructor receives none of these values, so this body is their only
            // assignment when the object is built through this constructor.
            Cnae = cnae;
            RegimeTributario = regimeTributario;
            RamoAtividade = ramoAtividade;
            IsMatriz = isMatriz;
            PontoDeVenda = pontoDeVenda;
            IncentivadorCultural = incentivadorCultural;
            RegimeEspecialTributacao = regimeEspecialTributacao;
            RegimeApuracaoTributacao = regimeApuracaoTributacao;
            HabilitadoMei = habilitadoMei;
            LocalidadeDistrito = localidadeDistrito;
            SitePrincipal = sitePrincipal;
            IsProdutorRural = isProdutorRural;
            IdEntidade = idEntidade;
        }

        /// <summary>
        /// Sets nothing itself, so every property declared here keeps its default: null for
        /// references, false for flags and 0 for numbers.
        /// </summary>
        public EmpresaHistorico()
        {
        }

        #endregion

        #region Propriedades

        /// <summary>
        /// All properties are virtual with protected setters. Outside code can read them but can
        /// only set them through the constructor or a subclass.
        /// </summary>
        public virtual string Cnae { get; protected set; }
        public virtual RegimeTributario RegimeTributario { get; protected set; }
        public virtual RamoAtividade RamoAtividade { get; protected set; }
        public virtual PontoDeVenda PontoDeVenda { get; protected set; }
        public virtual bool IsMatriz { get; protected set; }
        public virtual bool IncentivadorCultural { get; protected set; }
        public virtual RegimeEspecialTributacao RegimeEspecialTributacao { get; protected set; }
        /// <summary>
        /// Stored as a plain int with no range check, and it is 0 when the caller leaves it out.
        /// </summary>
        public virtual int RegimeApuracaoTributacao { get; protected set; }
        public virtual bool HabilitadoMei { get; protected set; }
        public virtual LocalidadeDistrito LocalidadeDistrito { get; protected set; }
        public virtual string SitePrincipal { get; protected set; }
        public virtual bool IsProdutorRural { get; protected set; }
        public virtual int IdEntidade { get; protected set; }

        #endregion

        #region Metodods

        /// <summary>
        /// Returns an int code chosen in a fixed order of checks, so the MEI flag wins over any
        /// regime.
        /// </summary>
        public virtual int RetornarCrt()
        {
            // For example, HabilitadoMei true gives 4 whatever the regime is. If it is false and
            // HelperObject.Is<SimplesNacionalMe> accepts the regime, the result is 1. Otherwise
            // the result is the regime's Codigo, or 1 when RegimeTributario is null.
            return HabilitadoMei
                ? 4
                : RegimeTributario != null && HelperObject.Is<SimplesNacionalMe>(RegimeTributario)
                    ? 1
                    : RegimeTributario?.Codigo ?? 1;
        }

        #endregion
    }
}
