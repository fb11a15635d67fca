/*
 * Holds a company's service record in its stored form, keeping related records as ObjectId
 * references instead of loaded objects. Criar turns it into a ServicoEmpresa by matching those
 * references against collections the caller supplies. PreencherTributacaoMunicipal resolves the
 * municipal taxation the same way, and ChavePafValida reads that resolved value, so filling comes
 * first.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ChavesPaf;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Precos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesMunicipal;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MongoDB.Bson;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Servicos
{
    public class ServicoEmpresaPersistencia : ProdutoServicoEmpresa
    {
        #region Propriedades
        /// <summary>
        /// Matched against TributacaoMunicipal ids in PreencherTributacaoMunicipal and passed on
        /// unchanged by Criar.
        /// </summary>
        public virtual ObjectId TributacaoMunicipalReferencia { get; protected set; }
        public virtual string CodigoTributacaoMunicipio { get; protected set; }
        #endregion

        #region Build

        public override ProdutoServicoEmpresa Criar(
            IEnumerable<Estoque> estoques, IEnumerable<Preco> precos,
            IEnumerable<ProdutoServico> produtosServicos, string idTabelaPreco = null)
        {
            // The product/service and the price are each the first item whose Id equals the stored
            // reference. The price is given idTabelaPreco through SetarTabelaPreco, and every
            // other value, Versao and Id included, is copied as stored.
            return new ServicoEmpresa(TributacaoMunicipalReferencia,
                produtosServicos.FirstOrDefault(a => a.Id.Equals(ProdutoServicoReferencia)), EmpresaReferencia,
                NcmNbs, precos.FirstOrDefault(a => a.Id.Equals(PrecoReferencia)).SetarTabelaPreco(idTabelaPreco), TributacaoFederalReferencia,
                TributacaoIbsCbsReferencia, DataUltimaAlteracaoTributacaoIbsCbs, CodigoTributacaoMunicipio, DisponivelApp, CalculoPrecoCustoReferencia,
                CalculoPrecoVendaReferencia, MargemLucroAplicada, ImpressoraReferencia, CondicaoEspecial, LimiteDesconto, PercentualComissao,
                Vendavel, Versao, Id);
        }
        #endregion

        #region Tributacao Municipal
        public virtual TributacaoMunicipal TributacaoMunicipal { get; protected set; }

        /// <inheritdoc />
        public override ProdutoServicoEmpresa PreencherTributacaoMunicipal(IEnumerable<TributacaoMunicipal> tributacoesMunicipal)
        {
            // When no id matches, FirstOrDefault leaves the property null.
            this.TributacaoMunicipal = tributacoesMunicipal.FirstOrDefault(a => a.Id.Equals(TributacaoMunicipalReferencia));
            return this;
        }

        /// <summary>
        /// Combines the base check with the resolved municipal taxation's own check, so it reads
        /// what PreencherTributacaoMunicipal set.
        /// </summary>
        public override bool ChavePafValida => base.ChavePafValida && TributacaoMunicipal.ChavePafValida;

        public virtual void AtualizarCodigoTributacaoMunicipio(string codigoTributacaoMunicipio)
        {
            // Replaces only the code; TributacaoMunicipalReferencia stays as it was.
            CodigoTributacaoMunicipio =
                codigoTributacaoMunicipio;
        }
        #endregion
    }
}
