/*
 * Models service lines on documents. The abstract ItemDocumentoServico adds a price table, an ISS
 * object and the municipality where the service occurs to the common item base.
 * ItemDocumentoSaidaServico specializes it for outgoing documents with a technician, a discount
 * limit and output-side PIS and COFINS. The base constructor sets the fiscal operation from the
 * CFOP and then resolves the price table. SetarIss takes the ISS CST and IRRF settings from the
 * municipal taxation linked to the product or service, and falls back to an empty IssItem when no
 * link is found.
 */
using System;
using System.Linq;
using TalriBex.Database.Models;
using TalriBex.Framework.Models.Enums;
using TalriBex.Framework.Models.Enums.Movimentacoes;
using TalriBex.Framework.Models.Movimentacoes.Objects.Pessoas;
using TalriBex.Framework.Models.Movimentacoes.Objects.TabelasPrecos;
using TalriBex.Framework.Models.Movimentacoes.Objects.Tributacoes.Federais;
using TalriBex.Framework.Models.Movimentacoes.Objects.Tributacoes.Municipais;
using TalriBex.Framework.Services.Dados;
using TipoCstPisCofins = TalriBex.Framework.Models.Enums.TributacoesFederais.TipoCstPisCofins;

namespace TalriBex.Framework.Models.Movimentacoes.Objects.Itens
{
    public class ItemDocumentoSaidaServico : ItemDocumentoServico
    {
        /// <summary>
        /// Starts as PessoaHistoricoNull; only SetarTecnico with a non-zero id replaces it.
        /// </summary>
        public PessoaHistorico Tecnico { get; private set; } = new PessoaHistoricoNull();

        /// <summary>
        /// Set once by the constructor and never changed here, nor compared with the discounts
        /// passed to the base.
        /// </summary>
        public decimal LimiteDesconto { get; private set; }

        public ItemDocumentoSaidaServico(decimal quantidade, int decimaisQuantidade, decimal precoUnitario, int decimaisPrecoUnitario,
            decimal descontoDigitado, decimal descontoProporcional, decimal outrasDespesasDigitado,
            decimal outrasDespesasProporcional, decimal frete, decimal seguro, decimal totalLiquido, decimal totalBruto, DateTime dataHora,
            string observacao, int codigoIbgeMunicipioOcorrencia, int idProdutoServico, string ncmNbs, bool cancelado, string observacaoDigitada,
            int idTabelaPreco, int cfop, decimal limiteDesconto, TipoIndicadorEscalaRelevante indicadorEscalaRelevante = TipoIndicadorEscalaRelevante.NaoAplicavel,
            string cnpjFabricante = "", string codigoBeneficioFiscal = "") : base(quantidade, decimaisQuantidade, precoUnitario, decimaisPrecoUnitario, descontoDigitado,
            descontoProporcional, outrasDespesasDigitado, outrasDespesasProporcional, frete, seguro, totalLiquido, totalBruto, dataHora, observacao, 
            codigoIbgeMunicipioOcorrencia, idProdutoServico, ncmNbs, cancelado, observacaoDigitada, idTabelaPreco, cfop, indicadorEscalaRelevante, 
            cnpjFabricante, codigoBeneficioFiscal)
        {
            LimiteDesconto = limiteDesconto;
        }

        public void SetarTecnico(int idPessoa, string nome)
        {
            // Same rule as the product seller: only zero is skipped, and the technician is always
            // classified NaoContribuinte.
            if (idPessoa == 0) return;

            Tecnico = new PessoaHistorico(idPessoa, nome, Enums.Pessoa.TipoClassificacao.NaoContribuinte);
        }

        public override void CriarPisPadrao()
        {
            Pis = new PisCofinsItemSaida();
        }

        public override void CriarCofinsPadrao()
        {
            Cofins = new PisCofinsItemSaida();
        }

        public override void SetarPis(int codigoCst, decimal percentualBaseCalculo, decimal percentual, decimal valorUnidade,
            decimal percentualBaseCalculoSubstituicaoTributaria, decimal percentualSubstituicaoTributaria, decimal valorBaseCalculo,
            decimal valor, decimal valorBaseCalculoSt, decimal valorSt, int codigoNaturezaReceita = 0)
        {
            // Unlike IPI on product items, there is no movement-type exception here. Every call
            // builds a full output object with the Saida CST type, with codigoNaturezaReceita
            // placed ahead of the base and value arguments.
            Pis = new PisCofinsItemSaida(TipoCstPisCofins.Saida, codigoCst, percentualBaseCalculo, percentual, valorUnidade, percentualBaseCalculoSubstituicaoTributaria,
                percentualSubstituicaoTributaria, codigoNaturezaReceita, valorBaseCalculo, valor, valorBaseCalculoSt, valorSt);
        }

        public override void SetarCofins(int codigoCst, decimal percentualBaseCalculo, decimal percentual, decimal valorUnidade,
            decimal percentualBaseCalculoSubstituicaoTributaria, decimal percentualSubstituicaoTributaria, decimal valorBaseCalculo,
            decimal valor, decimal valorBaseCalculoSt, decimal valorSt, int codigoNaturezaReceita = 0)
        {
            // The fully qualified enum names the same TipoCstPisCofins.Saida as the alias used for
            // PIS.
            Cofins = new PisCofinsItemSaida(Enums.TributacoesFederais.TipoCstPisCofins.Saida, codigoCst, percentualBaseCalculo, percentual, valorUnidade,
                percentualBaseCalculoSubstituicaoTributaria, percentualSubstituicaoTributaria, codigoNaturezaReceita, valorBaseCalculo,
                valor, valorBaseCalculoSt, valorSt);
        }
    }

    /// <summary>
    /// Declared abstract, so only derived service items can be created.
    /// </summary>
    public abstract class ItemDocumentoServico : ItemDocumento
    {
        public TabelaPreco TabelaPreco { get; private set; } = new TabelaPrecoNull();

        /// <summary>
        /// No initializer: Iss is null until CriarIssPadrao or SetarIss runs, so code reading it
        /// must call one of them first.
        /// </summary>
        public IssItem Iss { get; private set; }

        public int CodigoIbgeMunicipioOcorrencia { get; private set; }

        protected ItemDocumentoServico(decimal quantidade, int decimaisQuantidade, decimal precoUnitario, int decimaisPrecoUnitario,
            decimal descontoDigitado, decimal descontoProporcional, decimal outrasDespesasDigitado, decimal outrasDespesasProporcional, decimal frete,
            decimal seguro, decimal totalLiquido, decimal totalBruto, DateTime dataHora, string observacao, int codigoIbgeMunicipioOcorrencia, int idProdutoServico, string ncmNbs,
            bool cancelado, string observacaoDigitada, int idTabelaPreco, int cfop, TipoIndicadorEscalaRelevante indicadorEscalaRelevante, string cnpjFabricante,
            string codigoBeneficioFiscal) : base(quantidade, decimaisQuantidade, precoUnitario, decimaisPrecoUnitario, descontoDigitado,
            descontoProporcional, outrasDespesasDigitado, outrasDespesasProporcional, frete, seguro, totalLiquido, totalBruto, dataHora, observacao, idProdutoServico,
            ncmNbs, cancelado, observacaoDigitada, indicadorEscalaRelevante, cnpjFabricante, codigoBeneficioFiscal)
        {
            // The CFOP goes to the inherited SetarOperacaoFiscal instead of the base constructor,
            // and it runs before the price table lookup.
            SetarOperacaoFiscal(cfop);
            SetarTabelaPreco(idTabelaPreco);

            CodigoIbgeMunicipioOcorrencia = codigoIbgeMunicipioOcorrencia;
        }

        private void SetarTabelaPreco(int idTabelaPreco)
        {
            // Same rule as for product items: a non-positive id keeps TabelaPrecoNull, and
            // SingleOrDefault throws if the id maps to more than one entry.
            if (idTabelaPreco <= 0) return;

            var tabelaPreco =
                InformacaoPropriedade.TabelasPrecos[idTabelaPreco].SingleOrDefault();

            TabelaPreco = new TabelaPreco(tabelaPreco);
        }

        public void CriarIssPadrao()
        {
            Iss = new IssItem();
        }

        public void SetarIss(int idProdutoServico, decimal percentual, decimal percentualBaseCalculo, decimal valorBaseCalculo, decimal valor)
        {
            // The ?. makes the reference null instead of throwing when the id has no entry. The id
            // here is the method's parameter, which may differ from the id given to the
            // constructor.
            var tributacaoMunicipalReferencia =
                InformacaoPropriedade.ProdutosServicosEmpresa[idProdutoServico].SingleOrDefault()
                    ?.TributacaoMunicipalRefencia;

            // Finds the one group that has an element with that ObjectId and takes its single
            // element. SingleOrDefault throws if two groups match or if the matching group has
            // several elements.
            var tributacaoMunicipal =
                InformacaoPropriedade.TributacoesMunicipais.SingleOrDefault(
                    m => m.Any(mu => mu.ObjectId == tributacaoMunicipalReferencia))?.SingleOrDefault();

            // The rate and base come from the caller, while the CST, the IRRF rate and the IRRF
            // exemption come from the stored municipal record.
            if (tributacaoMunicipal != null)
                Iss = new IssItem(tributacaoMunicipal.CodigoCstIss, percentual, percentualBaseCalculo, tributacaoMunicipal.PercentualIrrf,
                    tributacaoMunicipal.DispensaIrrf, valorBaseCalculo, valor);
            else
                CriarIssPadrao();
        }
    }
}
