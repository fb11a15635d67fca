/*
 * Carries the values of a composed company product in the form used by ProdutoEmpresaPersistencia,
 * with stock held as an ObjectId reference instead of an Estoque object. It adds no members or
 * behaviour of its own. Both constructors only hand off to the base type, so every field and rule
 * for persisted composed products is kept there. ComposicaoEmpresa.Criar works in the other
 * direction: it turns stored references such as EstoqueReferencia back into objects by looking
 * them up in collections the caller supplies.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Localizacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.NsCMNsBS;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.CondicoesEspeciais;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Precos;
using MelriRa.Infrastructure.Crosscutting.Model.ReferenciasPrecoEtiqueta;
using MongoDB.Bson;
using System;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos
{
    /// <summary>
    /// <see cref="ComposicaoEmpresa"/>
    /// A definição sobre esta classe ser uma entidade é apenas para retirar os campos atribuidos a
    /// sua interface, com isso irá facilitar a visão dos campos a ser persistido no documento
    /// </summary>
    public class ComposicaoEmpresaPersistencia : ProdutoEmpresaPersistencia
    {
        /// <summary>
        /// Takes the same kind of values as the ComposicaoEmpresa constructor, except that stock
        /// arrives as the id estoqueReferencia rather than as a loaded Estoque. Everything goes
        /// straight to the base constructor without checks or changes. The optional trailing
        /// parameters use the same defaults: empty ids, zero amounts, null codes, vendavel true, a
        /// zero versao and an empty id.
        /// </summary>
        public ComposicaoEmpresaPersistencia(
            ObjectId tributacaoEstadualReferencia, 
            ObjectId tributacaoIbsCbsReferencia, 
            ObjectId tributacaoIsReferencia, 
            ObjectId estoqueReferencia, 
            Localizacao localizacao, 
            string numeroFichaConteudoImportacao, 
            ReferenciaPrecoEtiqueta referenciaPrecoEtiqueta, 
            ProdutoServico produtoServico, 
            ObjectId empresaReferencia, 
            NCMNBS ncmNbs, 
            Preco preco, 
            ObjectId tributacaoFederalReferencia, 
            decimal tara, 
            DateTime dataUltimaAlteracaoTributacaoIbsCbs, 
            DateTime dataUltimaAlteracaoTributacaoIs, 
            DateTime dataUltimaAlteracaoTributacaoEstadual, 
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
            ObjectId id = default(ObjectId))
            : base(tributacaoEstadualReferencia, tributacaoIbsCbsReferencia, tributacaoIsReferencia, estoqueReferencia, localizacao,
                numeroFichaConteudoImportacao, referenciaPrecoEtiqueta, produtoServico, empresaReferencia, ncmNbs, preco,
                tributacaoFederalReferencia, tara, dataUltimaAlteracaoTributacaoEstadual, dataUltimaAlteracaoTributacaoIbsCbs, 
                dataUltimaAlteracaoTributacaoIs, disponivelApp, ajusteEInformacaoValorProvenienteDocumentoFiscalReferencia, calculoPrecoCustoReferencia,
                calculoPrecoVendaReferencia, margemLucroAplicada, impressoraReferencia, condicaoEspecial, limiteDesconto, percentualComissao, 
                codigoEspecificadorSubstituicaoTributaria, codigoBeneficioFiscalUf, sistematicaAtacadista, codigoInformacaoAdicionalUf, 
                codigoItemIndiceParticipacaoMunicipio, codigoBeneficioFiscalCreditoPresumido, percentualCreditoPresumido, vasilhameReferencia, vendavel, versao, id)
        {

        }

        /// <summary>
        /// Assigns nothing here. Every inherited value keeps whatever the parameterless base
        /// constructor sets.
        /// </summary>
        public ComposicaoEmpresaPersistencia()
        {
        }
    }
}
