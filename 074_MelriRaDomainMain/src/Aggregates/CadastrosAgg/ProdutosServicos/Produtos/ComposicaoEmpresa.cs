/*
 * Models a composed product tied to a company, adding component-based cost handling on top of
 * ProdutoEmpresa. Criar builds a new instance from the current one. It takes stock, product and
 * price from caller-supplied collections by matching their ids. ObterComposicaoMontagem takes the
 * company records of the components, keeps only the ProdutoEmpresa entries and stores the
 * resulting ComposicaoMontagem in a private field. AtualizarPrecoCusto reads that stored assembly,
 * so it must run after ObterComposicaoMontagem on the same instance, or it changes nothing. The
 * stored assembly belongs to one instance, and Criar does not copy it.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Localizacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.NsCMNsBS;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.CondicoesEspeciais;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Precos;
using MelriRa.Infrastructure.Crosscutting.Model.ReferenciasPrecoEtiqueta;
using MongoDB.Bson;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos
{
    /// <summary>
    /// <see cref="Composicao"/>
    /// Utilizado para simular as regras de entidade desta classe
    /// </summary>
    public class ComposicaoEmpresa : ProdutoEmpresa
    {
        /// <summary>
        /// Every value is passed unchanged to the ProdutoEmpresa constructor. The optional trailing
        /// parameters default to empty ids, zero amounts, null codes, vendavel true, a zero versao
        /// and an empty id.
        /// </summary>
        public ComposicaoEmpresa(
            ObjectId tributacaoEstadualReferencia, 
            ObjectId tributacaoIbsCbsReferencia, 
            ObjectId tributacaoIsReferencia, 
            Estoque estoque, 
            Localizacao localizacao, 
            string numeroFichaConteudoImportacao, 
            ReferenciaPrecoEtiqueta referenciaPrecoEtiqueta, 
            ProdutoServico produtoServico, 
            ObjectId empresaReferencia, 
            NCMNBS ncmNbs, 
            Preco preco, 
            ObjectId tributacaoFederalReferencia, 
            decimal tara, 
            DateTime dataUltimaAlteracaoTributacaoEstadual, 
            DateTime dataUltimaAlteracaoTributacaoIbsCbs, 
            DateTime dataUltimaAlteracaoTributacaoIs, 
            bool disponivelApp, 
            ObjectId ajusteEInformacaoValorProvenienteDocumentoFiscalReferencia, 
            ObjectId calculoPrecoCustoReferencia = default(ObjectId), 
            ObjectId calculoPrecoVendaReferencia = default(ObjectId), 
            decimal margemLucroAplicada = decimal.Zero, 
            ObjectId impressoraReferencia = default(ObjectId), 
            ICondicaoEspecial condicaoEspecial = null, 
            decimal limiteDesconto = decimal.Zero, 
            decimal percentualComissao = decimal.Zero, 
            string codigoEspecificadorSubstituicaoTributaria = null, 
            string codigoBeneficioFiscalUf = null, 
            bool sistematicaAtacadista = false, 
            string codigoInformacaoAdicionalUf = null, 
            string codigoItemIndiceParticipacaoMunicipio = null, 
            string codigoBeneficioFiscalCreditoPresumido = null, 
            decimal percentualCreditoPresumido = decimal.Zero, 
            string vasilhameReferencia = null, 
            bool vendavel = true, 
            TimeSpan versao = default(TimeSpan), 
            ObjectId id = default(ObjectId)) : 
            base(tributacaoEstadualReferencia, tributacaoIbsCbsReferencia, tributacaoIsReferencia, estoque, localizacao, 
                numeroFichaConteudoImportacao, referenciaPrecoEtiqueta, produtoServico, empresaReferencia, ncmNbs, preco, 
                tributacaoFederalReferencia, tara, dataUltimaAlteracaoTributacaoEstadual,
                dataUltimaAlteracaoTributacaoIbsCbs, 
                dataUltimaAlteracaoTributacaoIs, 
                disponivelApp, ajusteEInformacaoValorProvenienteDocumentoFiscalReferencia, 
                calculoPrecoCustoReferencia, calculoPrecoVendaReferencia, margemLucroAplicada, impressoraReferencia,
                condicaoEspecial, limiteDesconto, percentualComissao, codigoEspecificadorSubstituicaoTributaria, codigoBeneficioFiscalUf, 
                sistematicaAtacadista, codigoInformacaoAdicionalUf, codigoItemIndiceParticipacaoMunicipio, codigoBeneficioFiscalCreditoPresumido, 
                percentualCreditoPresumido, vasilhameReferencia, vendavel, versao, id)
        {

        }

        /// <summary>
        /// Holds the assembly built by the last ObterComposicaoMontagem call on this instance. It
        /// is null until that call, and each later call replaces it. AtualizarPrecoCusto reads its
        /// ValorCustoComponentes.
        /// </summary>
        private ComposicaoMontagem composicaoMontagem;

        /// <summary>
        /// Returns a new ComposicaoEmpresa that copies this instance's scalar values and
        /// references. The Estoque, Preco and ProdutoServico objects are looked up in the given
        /// collections rather than taken from this instance. idTabelaPreco is handed to
        /// SetarTabelaPreco on the matched price.
        /// </summary>
        public override ProdutoServicoEmpresa Criar(
            IEnumerable<Estoque> estoques, IEnumerable<Preco> precos, IEnumerable<ProdutoServico> produtosServicos,
            string idTabelaPreco = null)
        {
            // Each lookup takes the first element whose Id equals the stored reference. For stock
            // and product, FirstOrDefault yields null when nothing matches, and that null is
            // passed to the constructor. The new object's composicaoMontagem starts null, so
            // ObterComposicaoMontagem must be called on it before AtualizarPrecoCusto has any
            // effect.
            return new ComposicaoEmpresa(
                tributacaoEstadualReferencia: TributacaoEstadualReferencia,
                tributacaoIbsCbsReferencia: TributacaoIbsCbsReferencia,
                tributacaoIsReferencia: TributacaoIsReferencia,
                estoque: estoques.FirstOrDefault(a => a.Id.Equals(EstoqueReferencia)),
                localizacao: Localizacao,
                numeroFichaConteudoImportacao: NumeroFichaConteudoImportacao,
                referenciaPrecoEtiqueta: ReferenciaPrecoEtiqueta,
                produtoServico: produtosServicos.FirstOrDefault(a => a.Id.Equals(ProdutoServicoReferencia)),
                empresaReferencia: EmpresaReferencia,
                ncmNbs: NcmNbs,
                preco: precos.FirstOrDefault(a => a.Id.Equals(PrecoReferencia)).SetarTabelaPreco(idTabelaPreco),
                tributacaoFederalReferencia: TributacaoFederalReferencia,
                tara: Tara,
                dataUltimaAlteracaoTributacaoEstadual: DataUltimaAlteracaoTributacaoEstadual,
                dataUltimaAlteracaoTributacaoIbsCbs: DataUltimaAlteracaoTributacaoIbsCbs,
                dataUltimaAlteracaoTributacaoIs: DataUltimaAlteracaoTributacaoIs,
                disponivelApp: DisponivelApp,
                ajusteEInformacaoValorProvenienteDocumentoFiscalReferencia: AjusteEInformacaoValorProvenienteDocumentoFiscalReferencia,
                calculoPrecoCustoReferencia: CalculoPrecoCustoReferencia,
                calculoPrecoVendaReferencia: CalculoPrecoVendaReferencia,
                margemLucroAplicada: MargemLucroAplicada,
                impressoraReferencia: ImpressoraReferencia,
                condicaoEspecial: CondicaoEspecial,
                limiteDesconto: LimiteDesconto,
                percentualComissao: PercentualComissao,
                codigoEspecificadorSubstituicaoTributaria: CodigoEspecificadorSubstituicaoTributaria,
                codigoBeneficioFiscalUf: CodigoBeneficioFiscalUf,
                sistematicaAtacadista: SistematicaAtacadista,
                codigoInformacaoAdicionalUf: CodigoInformacaoAdicionalUf,
                codigoItemIndiceParticipacaoMunicipio: CodigoItemIndiceParticipacaoMunicipio,
                codigoBeneficioFiscalCreditoPresumido: CodigoBeneficioFiscalCreditoPresumido,
                percentualCreditoPresumido: PercentualCreditoPresumido,
                vasilhameReferencia: VasilhameReferencia,
                vendavel: Vendavel,
                versao: Versao,
                id: Id
            );
        }

        /// <summary>
        /// Desmonta a composição, montando as referencias e calcula o valor de compoerá o custo
        /// </summary>
        public virtual ComposicaoMontagem ObterComposicaoMontagem(
            IEnumerable<ProdutoServicoEmpresa> componentesEmpresa)
        {
            // OfType drops nulls and any entries that are not ProdutoEmpresa before the assembly
            // is built. The assignment stores the new assembly in the field and returns that same
            // object.
            return composicaoMontagem = new ComposicaoMontagem(this, componentesEmpresa.OfType<ProdutoEmpresa>());
        }

        /// <summary>
        /// Atualizado o custo do produto utilizando os custo dos produtos componentes configurados
        /// </summary>
        public virtual void AtualizarPrecoCusto(string nomeUsuario)
        {
            // The cost is overwritten only when an assembly has been built and its component cost
            // is above zero. For example, components summing to 12.50 lead to
            // AtualizarCusto(12.50, nomeUsuario). A total of 0, or no earlier
            // ObterComposicaoMontagem call, leaves the current cost as it is.
            if (composicaoMontagem != null && composicaoMontagem.ValorCustoComponentes > decimal.Zero)
                AtualizarCusto(composicaoMontagem.ValorCustoComponentes, nomeUsuario);

        }

        /// <summary>
        /// This is null when the underlying Produto is not a Composicao, so callers must check it
        /// before use.
        /// </summary>
        public virtual Composicao Composicao => Produto as Composicao;

        /// <summary>
        /// Assigns nothing itself, so composicaoMontagem stays null and inherited values keep
        /// whatever the base constructor sets.
        /// </summary>
        public ComposicaoEmpresa()
        {
        }
    }

}
