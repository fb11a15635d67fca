/*
 * Models a product line on an outgoing document. It adds a price table, a seller and ECF taxation
 * data to the shared product-item base, and swaps in output-side federal tax objects. The
 * constructor hands most values to the base, then resolves the price table by id from
 * InformacaoPropriedade. IPI, PIS and COFINS are replaced whenever a Criar*Padrao or Setar* method
 * runs, and these objects are tagged with the output CST type. Each stock override runs the base
 * stock logic first. Then, unless the movement or the item is cancelled, it records a zeroed
 * complementary stock entry stamped with the movement time.
 */
using System;
using System.Linq;
using TalriBex.Database.Models;
using TalriBex.Framework.Models.Enums;
using TalriBex.Framework.Models.Enums.Movimentacoes;
using TalriBex.Framework.Models.Movimentacoes.Objects.Estoque;
using TalriBex.Framework.Models.Movimentacoes.Objects.Pessoas;
using TalriBex.Framework.Models.Movimentacoes.Objects.TabelasPrecos;
using TalriBex.Framework.Models.Movimentacoes.Objects.Tributacoes.Federais;
using TalriBex.Framework.Services.Dados;
using TalriBex.Framework.Helpers;
using TipoCstPisCofins = TalriBex.Framework.Models.Enums.TributacoesFederais.TipoCstPisCofins;
using TipoCstIpi = TalriBex.Framework.Models.Enums.TributacoesFederais.TipoCstIpi;

namespace TalriBex.Framework.Models.Movimentacoes.Objects.Itens
{
    public class ItemDocumentoSaidaProduto : ItemDocumentoProduto
    {
        /// <summary>
        /// Starts as a TabelaPrecoNull, so the property is not null before a table is resolved.
        /// Only SetarTabelaPreco, called from the constructor, replaces it.
        /// </summary>
        public TabelaPreco TabelaPreco { get; private set; } = new TabelaPrecoNull();

        /// <summary>
        /// Starts as PessoaHistoricoNull and is replaced only when SetarVendedor receives a
        /// non-zero id.
        /// </summary>
        public PessoaHistorico Vendedor { get; private set; } = new PessoaHistoricoNull();

        /// <summary>
        /// Has no initializer, so it holds the enum's default value until SetarTributacaoEcf runs;
        /// AliquotaEcf likewise stays 0 until then.
        /// </summary>
        public TipoTributacao TributacaoEcf { get; private set; }

        public decimal AliquotaEcf { get; private set; }

        /// <summary>
        /// idTabelaPreco is the one parameter not passed to the base. It is used only after the
        /// base constructor has finished, so the price table is resolved once all base state is
        /// set.
        /// </summary>
        public ItemDocumentoSaidaProduto(decimal quantidade, int decimaisQuantidade, decimal precoUnitario, int decimaisPrecoUnitario,
            decimal descontoDigitado, decimal descontoProporcional, decimal outrasDespesasDigitado,
            decimal outrasDespesasProporcional, decimal frete, decimal seguro, decimal totalLiquido, decimal totalBruto, DateTime dataHora,
            string observacao, int idProdutoServico, string ncmNbs, int idTabelaPreco, bool cancelado, int cfop, string observacaoDigitada,
            string codigoEspecificadorSubstituicaoTributaria, TipoIndicadorEscalaRelevante indicadorEscalaRelevante = TipoIndicadorEscalaRelevante.NaoAplicavel, string cnpjFabricante = "",
            string codigoBeneficioFiscal = "") : base(quantidade, decimaisQuantidade, precoUnitario, decimaisPrecoUnitario, descontoDigitado,
            descontoProporcional, outrasDespesasDigitado, outrasDespesasProporcional, frete, seguro, totalLiquido, totalBruto, dataHora, observacao, idProdutoServico,
            ncmNbs, cancelado, cfop, observacaoDigitada, codigoEspecificadorSubstituicaoTributaria, indicadorEscalaRelevante, cnpjFabricante, codigoBeneficioFiscal)
        {
            SetarTabelaPreco(idTabelaPreco);
        }

        private void SetarTabelaPreco(int idTabelaPreco)
        {
            // Zero and negative ids mean no table: the property keeps its TabelaPrecoNull default
            // and no lookup is made.
            if (idTabelaPreco <= 0) return;

            // The indexer returns the entries stored for this id. SingleOrDefault yields the
            // default when there are none and throws if there is more than one, so each id must
            // map to at most one table.
            var tabelaPreco =
                InformacaoPropriedade.TabelasPrecos[idTabelaPreco].SingleOrDefault();

            TabelaPreco = new TabelaPreco(tabelaPreco);
        }

        public void SetarVendedor(int idPessoa, string nome)
        {
            // Only zero counts as no seller. Any other id, negative ones included, builds a new
            // record and replaces any earlier seller.
            if (idPessoa == 0) return;

            // The seller is always recorded with the NaoContribuinte classification, and nome is
            // stored as passed.
            Vendedor = new PessoaHistorico(idPessoa, nome, Enums.Pessoa.TipoClassificacao.NaoContribuinte);
        }

        public override void CriarIpiPadrao()
        {
            Ipi = new IpiItemSaida();
        }

        public override void SetarIpi(int codigoCst, decimal percentualBaseCalculo, decimal percentual, decimal valorUnidade, int codigoEnquadramento,
            decimal valorBaseCalculo, decimal valor, int tipoMovimentacao)
        {
            // Movement types 6, 11 and 12 discard every supplied IPI value and get the same empty
            // IpiItemSaida that CriarIpiPadrao builds. Any other type, for example 1, keeps the
            // given CST, rates, base and amounts.
            switch (tipoMovimentacao)
            {
                case 6:
                case 12:
                case 11:
                    Ipi = new IpiItemSaida();
                    break;
                default:
                    Ipi = new IpiItemSaida(TipoCstIpi.Saida, codigoCst, percentualBaseCalculo, percentual, valorUnidade, codigoEnquadramento,
                        valorBaseCalculo, valor);
                    break;
            }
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
            // The CST type is fixed to Saida. codigoNaturezaReceita is passed ahead of the base
            // and value arguments, so the constructor's argument order differs from this method's
            // parameter order; COFINS below uses the same mapping.
            Pis = new PisCofinsItemSaida(TipoCstPisCofins.Saida, codigoCst, percentualBaseCalculo, percentual, valorUnidade, percentualBaseCalculoSubstituicaoTributaria,
                percentualSubstituicaoTributaria, codigoNaturezaReceita, valorBaseCalculo, valor, valorBaseCalculoSt, valorSt);
        }

        public override void SetarCofins(int codigoCst, decimal percentualBaseCalculo, decimal percentual, decimal valorUnidade,
            decimal percentualBaseCalculoSubstituicaoTributaria, decimal percentualSubstituicaoTributaria, decimal valorBaseCalculo,
            decimal valor, decimal valorBaseCalculoSt, decimal valorSt, int codigoNaturezaReceita = 0)
        {
            Cofins = new PisCofinsItemSaida(TipoCstPisCofins.Saida, codigoCst, percentualBaseCalculo, percentual, valorUnidade, 
                percentualBaseCalculoSubstituicaoTributaria, percentualSubstituicaoTributaria, codigoNaturezaReceita, valorBaseCalculo, 
                valor, valorBaseCalculoSt, valorSt);
        }

        public void SetarTributacaoEcf(string tributacaoEcf, decimal aliquotaEcf)
        {
            // The string is converted by the StringToEnum helper, and unmatched text is handled
            // however that helper handles it. The rate is stored unchanged, with no range check.
            TributacaoEcf = tributacaoEcf.StringToEnum<TipoTributacao>();
            AliquotaEcf = aliquotaEcf;
        }

        public override void SetarEstoqueNormal(decimal? quantidade, decimal? quantidadeMaxima, decimal? quantidadeMinima,
            DateTime dataHoraMovimentacao, bool movimentacaoCancelada)
        {
            // The base call runs first, so Estoque, whose Id is used below, is in the state the
            // base leaves it in before the complementary entry is added.
            base.SetarEstoqueNormal(quantidade, quantidadeMaxima, quantidadeMinima, dataHoraMovimentacao, movimentacaoCancelada);
            // Both the whole movement and this single item are checked. If either is cancelled,
            // only the base stock update takes place.
            if (movimentacaoCancelada || Cancelado) return;
            // The complementary entry gets zero for its numeric fields and DateTime.MinValue for
            // its other date, so only the stock id and the movement time carry data.
            EstoqueComplementar.AdicionarEstoqueComplementar(Estoque.Id, 0, 0, DateTime.MinValue, dataHoraMovimentacao, 0);
        }

        public override void SetarEstoqueLoteNormal(decimal? quantidade, decimal? quantidadeMaxima, decimal? quantidadeMinima, bool medicamento, 
            System.Collections.Generic.IEnumerable<dynamic> lotes, DateTime dataHoraMovimentacao, bool movimentacaoCancelada)
        {
            base.SetarEstoqueLoteNormal(quantidade, quantidadeMaxima, quantidadeMinima, medicamento, lotes, dataHoraMovimentacao, movimentacaoCancelada);
            if (movimentacaoCancelada || Cancelado) return;
	        // Same sequence as SetarEstoqueNormal: base lot handling, then the cancel check, then
	        // the zeroed complementary entry.
	        EstoqueComplementar.AdicionarEstoqueComplementar(Estoque.Id, 0, 0, DateTime.MinValue, dataHoraMovimentacao, 0);
        }

        public override void SetarEstoqueGrade(decimal? quantidade, decimal? quantidadeMaxima, decimal? quantidaeMinima, System.Collections.Generic.IEnumerable<dynamic> grades,
            DateTime dataHoraMovimentacao, bool movimentacaoCancelada)
        {
            base.SetarEstoqueGrade(quantidade, quantidadeMaxima, quantidaeMinima, grades, dataHoraMovimentacao, movimentacaoCancelada);
            if (movimentacaoCancelada || Cancelado) return;
            // Same sequence for grade stock: base handling first, then a complementary entry only
            // for a live item in a live movement.
            EstoqueComplementar.AdicionarEstoqueComplementar(Estoque.Id, 0, 0, DateTime.MinValue, dataHoraMovimentacao, 0);
        }

        public override void SetarEstoqueSerial(decimal? quantidade, decimal? quantidadeMaxima, decimal? quantidadeMinima,
            System.Collections.Generic.IEnumerable<string> seriais, DateTime dataHoraMovimentacao, bool movimentacaoCancelada)
        {
            base.SetarEstoqueSerial(quantidade, quantidadeMaxima, quantidadeMinima, seriais, dataHoraMovimentacao, movimentacaoCancelada);
            if (movimentacaoCancelada || Cancelado) return;
            // Same sequence for serial stock. The serial list itself is handled only by the base.
            EstoqueComplementar.AdicionarEstoqueComplementar(Estoque.Id, 0, 0, DateTime.MinValue, dataHoraMovimentacao, 0);
        }
    }
}
