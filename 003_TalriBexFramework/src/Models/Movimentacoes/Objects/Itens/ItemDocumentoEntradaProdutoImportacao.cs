/*
 * Extends ItemDocumentoEntradaProduto with import data for an incoming product item. The extra
 * fields are customs base, customs expense, value, IOF, an import content control number and a
 * list of import declarations. AdicionarDeclaracaoImportacao takes raw values and converts the
 * transport-route and intermediary strings to enums. It builds a DeclaracaoImportacao, fills its
 * additions from a sequence of dynamic records, and only then appends it.
 */
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Enums.Movimentacoes;
using TalriBex.Framework.Models.Movimentacoes.Objects.Itens.Importacoes;
using System;
using System.Collections.Generic;

namespace TalriBex.Framework.Models.Movimentacoes.Objects.Itens
{
    public class ItemDocumentoEntradaProdutoImportacao : ItemDocumentoEntradaProduto
    {
        #region Construtores + Métodos
        /// <summary>
        /// All base arguments are forwarded in their order. The last three default to NaoAplicavel
        /// and empty strings and reach the base as given.
        /// </summary>
        public ItemDocumentoEntradaProdutoImportacao(decimal quantidade, int decimaisQuantidade, decimal precoUnitario
                                                    , int decimaisPrecoUnitario, decimal descontoDigitado, decimal descontoProporcional
                                                    , decimal outrasDespesasDigitado, decimal outrasDespesasProporcional, decimal frete
                                                    , decimal seguro, decimal totalLiquido, decimal totalBruto
                                                    , DateTime dataHora, string observacao, int idProdutoServico
                                                    , string ncmNbs, int idFatorConversao, bool cancelado
                                                    , int cfop, string observacaoDigitada, string codigoEspecificadorSubstituicaoTributaria
                                                    , decimal valorBaseCalculo, decimal valorDespesaAduaneira, decimal valor
                                                    , decimal valorIof, string numerControleFichaConteudoImportacao, TipoIndicadorEscalaRelevante indicadorEscalaRelevante = TipoIndicadorEscalaRelevante.NaoAplicavel
                                                    , string cnpjFabricante = "", string codigoBeneficioFiscal = "")
            : base(quantidade, decimaisQuantidade, precoUnitario, decimaisPrecoUnitario, descontoDigitado
                  , descontoProporcional, outrasDespesasDigitado, outrasDespesasProporcional, frete, seguro
                  , totalLiquido, totalBruto, dataHora, observacao, idProdutoServico, ncmNbs, idFatorConversao, cancelado
                  , cfop, observacaoDigitada, codigoEspecificadorSubstituicaoTributaria, indicadorEscalaRelevante
                  , cnpjFabricante, codigoBeneficioFiscal)
        {
            ValorBaseCalculo = valorBaseCalculo;
            ValorDespesaAduaneira = valorDespesaAduaneira;
            Valor = valor;
            ValorIof = valorIof;
            // The parameter numerControleFichaConteudoImportacao is stored unchanged.
            NumeroControleFichaConteudoImportacao = numerControleFichaConteudoImportacao;
            // Declarations start as an empty list, so an item without imports still exposes a
            // non-null list.
            Declaracoes = new List<DeclaracaoImportacao>();
        }

        public void AdicionarDeclaracaoImportacao(string numero, DateTime data, string localDesembaraco
                                                , string siglaUf, string cnpjEncomendante, string siglaUfEncomendante
                                                , DateTime dataDesembaraco, string tipoViaTransporte, string tipoIntermedio
                                                , string codigoExportador, IEnumerable<dynamic> adicoes)
        {
            var dec = new DeclaracaoImportacao(numero, data, localDesembaraco, siglaUf, cnpjEncomendante, siglaUfEncomendante
                                                , dataDesembaraco, tipoViaTransporte.StringToEnum<TipoViaTransporte>(), tipoIntermedio.StringToEnum<TipoIntermedio>()
                                                , codigoExportador);

            // Additions are filled before the declaration is appended. If converting an addition
            // throws, the declaration is never added to Declaracoes, and the additions already
            // placed on it are discarded with it.
            SetarAdicoesDeclaracaoImportacao(dec, adicoes);

            // Declarations are kept in call order, with no check for a repeated number.
            Declaracoes.Add(dec);
        }

        private void SetarAdicoesDeclaracaoImportacao(DeclaracaoImportacao declaracaoImportacao, IEnumerable<dynamic> adicoes)
        {
            // A null sequence throws when enumerated; an empty one yields a declaration without
            // additions.
            foreach (dynamic adicao in adicoes)
            {
                // Each member is bound by name at runtime. A missing member, or a value the cast
                // cannot convert, throws RuntimeBinderException.
                declaracaoImportacao.AdicionarAdicao((int)adicao.Numero, (int)adicao.Sequencia, (string)adicao.CodigoFabricante
                                                    , (decimal)adicao.ValorDesconto, (string)adicao.NumeroDrawback);
            }
        }
        #endregion

        #region Propriedades
        public decimal ValorBaseCalculo { get; }
        public decimal ValorDespesaAduaneira { get; }
        public decimal Valor { get; }
        public decimal ValorIof { get; }
        public IList<DeclaracaoImportacao> Declaracoes { get; }
        public string NumeroControleFichaConteudoImportacao { get; }
        #endregion
    }
}
