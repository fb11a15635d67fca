/*
 * Abstract base for a product line on a movement document, extending ItemDocumento with an ICMS
 * percentage block, an IPI block and a stock snapshot. The constructor passes most values to the
 * base, keeps the product id and sets the fiscal operation from the cfop. Each stock setter
 * replaces Estoque with a normal, lot, grade or serial variant, and each resolves the stock
 * reference through the stored product id. Subclasses decide how the IPI block is built, while
 * SetarPercentual builds the ICMS block and then validates it or marks it interstate depending on
 * the movement origin and the person's UF.
 */
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Cadastros.ProdutosEServicosEmpresa.Objects.Estoque;
using TalriBex.Framework.Models.Enums.Movimentacoes;
using TalriBex.Framework.Models.Enums.ProdutoEServicoEmpresa;
using TalriBex.Framework.Models.Movimentacoes.Objects.Tributacoes.Estaduais;
using TalriBex.Framework.Models.Movimentacoes.Objects.Tributacoes.Estaduais.Interfaces;
using TalriBex.Framework.Models.Movimentacoes.Objects.Tributacoes.Federais.Interfaces;
using TalriBex.Framework.Services.Dados;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.Framework.Models.Movimentacoes.Objects.Itens
{
    public abstract class ItemDocumentoProduto : ItemDocumento
    {
        public IPercentualItem Percentual { get; private set; }
        public IIpiItem Ipi { get; protected set; }
        /// <summary>
        /// Starts as NormalNull so Estoque is not null before any stock setter runs; every setter
        /// replaces the whole object instead of changing it.
        /// </summary>
        public Normal Estoque { get; private set; } = new NormalNull();
        /// <summary>
        /// Kept separately because ObterEstoqueReferencia needs it to look up the product's stock
        /// reference.
        /// </summary>
        private readonly int _idProdutoServico;
        /// <summary>
        /// Ipi has a protected setter so the subclass implementations of these two methods can
        /// assign it.
        /// </summary>
        public abstract void CriarIpiPadrao();
        public abstract void SetarIpi(int codigoCst, decimal percentualBaseCalculo, decimal percentual,
        decimal valorUnidade, int codigoEnquadramento, decimal valorBaseCalculo, decimal valor, int tipoMovimentacao);

        public string CodigoEspecificadorSubstituicaoTributaria { get; }

        protected ItemDocumentoProduto(decimal quantidade, int decimaisQuantidade, decimal precoUnitario,
                                      int decimaisPrecoUnitario, decimal descontoDigitado, decimal descontoProporcional,
                                      decimal outrasDespesasDigitado, decimal outrasDespesasProporcional, decimal frete,
                                      decimal seguro, decimal totalLiquido, decimal totalBruto, DateTime dataHora,
                                      string observacao, int idProdutoServico, string ncmNbs, bool cancelado, int cfop,
                                      string observacaoDigitada, string codigoEspecificadorSubstituicaoTributaria,
                                      TipoIndicadorEscalaRelevante indicadorEscalaRelevante, string cnpjFabricante, string codigoBeneficioFiscal)
            : base(quantidade, decimaisQuantidade, precoUnitario, decimaisPrecoUnitario, descontoDigitado,
                  descontoProporcional, outrasDespesasDigitado, outrasDespesasProporcional, frete, seguro,
                  totalLiquido, totalBruto, dataHora, observacao, idProdutoServico, ncmNbs, cancelado, observacaoDigitada,
                  indicadorEscalaRelevante, cnpjFabricante, codigoBeneficioFiscal)
        {
            _idProdutoServico = idProdutoServico;
            // The cfop is not passed to the base constructor; it reaches the item only through
            // this call.
            SetarOperacaoFiscal(cfop);
            CodigoEspecificadorSubstituicaoTributaria = codigoEspecificadorSubstituicaoTributaria;
        }

        private string ObterEstoqueReferencia()
        {
            // Takes the first entry registered for the product; when that entry sequence is empty,
            // FirstOrDefault and the ?. operator yield null, so the stock object gets a null
            // reference.
            return InformacaoPropriedade.ProdutosServicosEmpresa[_idProdutoServico].FirstOrDefault()?.ObjectIdEstoque;
        }

        public virtual void SetarEstoqueNormal(decimal? quantidade, decimal? quantidadeMaxima, decimal? quantidadeMinima,
                                               DateTime dataHoraMovimentacao, bool movimentacaoCancelada)
        {
            Estoque = new Normal(quantidade, quantidadeMaxima, quantidadeMinima, ObterEstoqueReferencia());
        }

        public virtual void SetarEstoqueLoteNormal(decimal? quantidade, decimal? quantidadeMaxima,
            decimal? quantidadeMinima, bool medicamento, IEnumerable<dynamic> lotes, DateTime dataHoraMovimentacao,
            bool movimentacaoCancelada)
        {
            // Lote receives the minimum before the maximum, unlike Normal. Each dynamic lot is
            // cast member by member, so a missing member or a null in a decimal cast fails at
            // runtime. Each lot's own Normal gets an empty reference string, and ToList builds the
            // lots immediately.
            Estoque = new Lote(quantidade, quantidadeMinima, quantidadeMaxima,
                               lotes.Select(lote => new ItemLote((string)lote.Numero, (DateTime?)lote.DataFabricacao, (DateTime?)lote.DataValidade,
                                                                 (decimal)lote.PrecoMaximoOuTabelado, medicamento, new Normal((decimal)lote.Quantidade,
                                                                 (decimal)lote.QuantidadeMaxima, (decimal)lote.QuantidadeMinima, "")))
                                                    .ToList(), ObterEstoqueReferencia());
        }

        public virtual void SetarEstoqueGrade(decimal? quantidade, decimal? quantidadeMaxima,
            decimal? quantidaeMinima, IEnumerable<dynamic> grades, DateTime dataHoraMovimentacao,
            bool movimentacaoCancelada)
        {
            // Same pattern as lots. Each dynamic grade becomes an ItemGrade whose arguments are
            // barcode, row, column, quantity, minimum, maximum, in that order. Missing members or
            // null decimals fail at runtime.
            Estoque = new Grade(quantidade, quantidadeMaxima, quantidaeMinima,
                                grades.Select(grade => new ItemGrade((string)grade.CodigoBarras, (string)grade.Linha, (string)grade.Coluna,
                                                                     (decimal)grade.Quantidade, (decimal)grade.QuantidadeMinima, (decimal)grade.QuantidadeMaxima))
                                                                     .ToList(), ObterEstoqueReferencia());
        }

        public virtual void SetarEstoqueSerial(decimal? quantidade, decimal? quantidadeMaxima,
            decimal? quantidadeMinima, IEnumerable<string> seriais, DateTime dataHoraMovimentacao,
            bool movimentacaoCancelada)
        {
            // No ToList here, so ItemSerial objects are created lazily each time Serial enumerates
            // the sequence, not once at this call.
            Estoque = new Serial(quantidade, quantidadeMaxima, quantidadeMinima,
                              seriais.Select(serial => new ItemSerial(serial)), ObterEstoqueReferencia());
        }

        public void CriarPercentualPadrao()
        {
            // Regime 1 gives situation code 102; any other regime value gives 40.
            var codigoSituacaoTributaria = InformacaoPadrao.RegimeTributarioEmpresaSelecionada == 1 ? 102 : 40;
            Percentual = new PercentualItem(codigoSituacaoTributaria);
        }

        public void SetarPercentual(int codigoSituacaoTributaria, int codigoOrigemMercadoria, string modalidadeBaseCalculo,
                                    string modalidadeBaseCalculoSt, decimal percentualBaseCalculo, decimal percentualIcms, decimal percentualMva,
                                    decimal percentualInterno, decimal percentualBaseCalculoSt, decimal percentualCreditoSimples,
                                    decimal percentualDiferimento, decimal percentualFundoCombateProbreza, decimal percentualFundoCombateProbrezaSt,
                                    string observacao, int cfop, decimal valorBaseCalculo, decimal valor, decimal valorBaseCalculoSt,
                                    decimal valorSt, decimal valorOperacao, decimal valorDiferimento, decimal percentualReducaoBaseCalculo,
                                    decimal valorCreditoSimples, int origemMovimentacao, int ufCodigoIbgePessoa)
        {
            Percentual = new PercentualItem(codigoSituacaoTributaria, codigoOrigemMercadoria,
                                            modalidadeBaseCalculo.StringToEnum<ModalidadeBaseCalculo>(),
                                            modalidadeBaseCalculoSt.StringToEnum<ModalidadeBaseCalculoSt>(), percentualBaseCalculo, percentualIcms,
                                            percentualMva, percentualInterno, percentualBaseCalculoSt, percentualCreditoSimples,
                                            percentualDiferimento, percentualFundoCombateProbreza, percentualFundoCombateProbrezaSt,
                                            observacao, cfop, valorBaseCalculo, valor, valorBaseCalculoSt,
                                            valorSt, valorOperacao, valorDiferimento, percentualReducaoBaseCalculo, valorCreditoSimples);

            // For origins 6, 11 and 12 the percentage block is kept exactly as given, with no
            // validation and no interstate marking.
            switch (origemMovimentacao)
            {
                case 6:
                case 11:
                case 12:
                    return;
            }

            // These two checks run for every other origin, whether or not the person is in another
            // UF.
            Percentual.ValidarPercentualIcms(ufCodigoIbgePessoa);
            Percentual.ValidarPercentualInterno(ufCodigoIbgePessoa);

            // A person UF of 0 is treated as no UF, and a UF equal to the company's keeps the item
            // intrastate. For example, a person UF of 33 with a company UF of 35 continues to the
            // origin check and SetarInterestadual, while 35 with 35 stops here.
            if (ufCodigoIbgePessoa == 0 || InformacaoPadrao.UfCodigoIbgeEmpresaSelecionada == ufCodigoIbgePessoa) return;

            Percentual.ValidarCodigoOrigemMercadoria(ufCodigoIbgePessoa);
            Percentual.SetarInterestadual();
        }
    }
}
