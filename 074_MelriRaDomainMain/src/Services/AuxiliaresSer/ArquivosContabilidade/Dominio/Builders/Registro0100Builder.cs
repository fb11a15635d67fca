/*
 * Turns a list of company product/service ids into "0100" item records, each with its child
 * records, and adds them to the shared file held by the `ArquivoDominioBuilder` singleton. A
 * caller starts with `Criar`, sets the ids with `ComProdutosServicosEmpresaReferencias`, and then
 * calls `CriarRegistro0100` on the builder that call returns. For each id, the loop fetches the
 * item through the singleton and resolves its subgroup, initial stock quantity and tax rates. It
 * then fills the record, attaches records 0110, 0120, 0130, 0135 and 0140, appends it to the file,
 * and queues a 0160 record for the item's subgroup. Every lookup and every output goes through
 * that one shared instance, so the file must already exist there before this runs.
 */
using System.Collections.Generic;
using MongoDB.Bson;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Grupos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.NsCMNsBS;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Servicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.IPI;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.UnidadesMedida;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.Dominio.Builders
{
    /// <summary>
    /// Fluent builder whose only state is the id list; it holds no record data between items.
    /// </summary>
    public class Registro0100Builder
    {
        /// <summary>
        /// Used by `Criar`; leaves the id list null, so calling `CriarRegistro0100` before setting
        /// ids would enumerate null.
        /// </summary>
        private Registro0100Builder() 
        {

        }
        /// <summary>
        /// Used by `Build` to carry the id list into a new instance.
        /// </summary>
        private Registro0100Builder(IEnumerable<ObjectId> produtosservicosempresareferencias)
        {
            this.ProdutosServicosEmpresaReferencias = produtosservicosempresareferencias;
        }

        /// <summary>
        /// Creates a fresh builder holding the current id list rather than returning `this`.
        /// </summary>
        protected virtual Registro0100Builder Build()
        {
            return new Registro0100Builder(ProdutosServicosEmpresaReferencias);
        }
        /// <summary>
        /// Entry point of the fluent chain.
        /// </summary>
        public static Registro0100Builder Criar()
        {
            return new Registro0100Builder();
        }
        /// <summary>
        /// Sets the list on this instance and returns a new instance with the same list. Either
        /// object can run `CriarRegistro0100`, but callers normally use the returned one.
        /// </summary>
        public virtual Registro0100Builder ComProdutosServicosEmpresaReferencias(IEnumerable<ObjectId> produtosservicosempresareferencias)
        {
            this.ProdutosServicosEmpresaReferencias = produtosservicosempresareferencias;
            return Build();
        }
        /// <summary>
        /// Ids of the company product/service entries to export. The order of enumeration is the
        /// order in which records are added to the file.
        /// </summary>
        public virtual IEnumerable<ObjectId> ProdutosServicosEmpresaReferencias { get; protected set; }
        /// <summary>
        /// Each id produces at most one 0100 record. Ids whose entry cannot be found add nothing.
        /// </summary>
        public virtual void CriarRegistro0100()
        {
            // These locals are declared once outside the loop and overwritten on every pass, so no
            // value carries over from one item to the next.
            ProdutoEmpresa produtoEmpresa = null;
            Produto produto = null;
            Servico servico = null;
            Medicamento medicamento = null;
            Combustivel combustivel = null;
            decimal quantidadeInicial = 0;
            Registro0100 registro0100 = null;
            ObjectId rowIdSubGrupo;
            SubGrupo subGrupo = null;
            // With an empty list, nothing is added to the file.
            foreach (var id in this.ProdutosServicosEmpresaReferencias)
            {
                // Looks up the entry through the singleton; a null result means the id is skipped.
                var produtoServicoEmpresa = (((ArquivoDominioBuilder)ArquivoDominioBuilder.GetInstance()).ActionObterProdutoServicoEmpresaPorId(id));

                // Skipping here also skips the subgroup lookup and the 0160 record for this id.
                if (produtoServicoEmpresa == null)
                    continue;

                // The same entry is viewed as a company product and its inner item as product,
                // medication, fuel and service. The code reads each view with null-conditional
                // access, so it allows any of them to be null.
                produtoEmpresa = HelperObject.To<ProdutoEmpresa>(produtoServicoEmpresa);
                produto = HelperObject.To<Produto>(produtoServicoEmpresa.ProdutoServico);
                medicamento = HelperObject.To<Medicamento>(produtoServicoEmpresa.ProdutoServico);
                combustivel = HelperObject.To<Combustivel>(produtoServicoEmpresa.ProdutoServico);
                servico = HelperObject.To<Servico>(produtoServicoEmpresa.ProdutoServico);
                // Zero when `produtoEmpresa` is null; otherwise the quantity stored under its
                // stock reference.
                quantidadeInicial = this.ObterQuantidadeInicial(produtoEmpresa);

                // The subgroup is fetched before the reference is checked, so the lookup also runs
                // for items with no subgroup.
                subGrupo = ((ArquivoDominioBuilder)ArquivoDominioBuilder.GetInstance()).ActionObterSubGrupoPorId(produtoServicoEmpresa.ProdutoServico.SubGrupoReferencia);

                rowIdSubGrupo = produtoServicoEmpresa.ProdutoServico.SubGrupoReferencia;
                string codigoGrupoProdutos;
                // Picks the group code in three cases. With no subgroup reference, the code is
                // null. With a subgroup that has no accounting code, the code is the counter part
                // of the subgroup's ObjectId, for example "42" when `Increment` is 42. Otherwise
                // the code is the subgroup's accounting code.
                if (HelperObjectId.IsDefaultOrEmpty(rowIdSubGrupo))
                    codigoGrupoProdutos = null;
                else if (HelperString.IsNullOrEmpty(subGrupo.CodigoContabil))
                    codigoGrupoProdutos = rowIdSubGrupo.Increment.ToString();
                else
                    codigoGrupoProdutos = HelperString.ToStringEmptyWhenNull(subGrupo.CodigoContabil);

                // Only fields backed by item data are filled; the many state-specific and DNF
                // fields are set to null or zero. The ICMS rate is taken from the non-contributor
                // percentage only when it implements `IPercentualTributado`; the IPI rate is taken
                // from output IPI only when it implements `IIPITributado`. Otherwise each rate is
                // 0. The initial stock value is always 0 even though the quantity is looked up.
                // After the chain, records 0120, 0130 and 0135 are built from the full entry and
                // 0140 from `produtoEmpresa`. All of them are attached before the record is
                // appended to the file.
                registro0100 = Registro0100.Criar()
                                           .ComCodigoProduto(produtoServicoEmpresa.ProdutoServico.CodigoInterno)
                                           .ComDescricaoProduto(produtoServicoEmpresa.ProdutoServico.Descricao)
                                           .ComCodigoNBM(null)
                                           .ComCodigoNCM(produtoServicoEmpresa.NcmNbs.Codigo)
                                           .ComCodigoNCMExterior(null)
                                           .ComCodigoBarras(produto?.CodigoBarras)
                                           .ComCodigoImpostoImportacao(null)
                                           .ComCodigoGrupoProdutos(codigoGrupoProdutos)
                                           .ComUnidadeMedida(produtoServicoEmpresa.ProdutoServico.UnidadeMedida.Sigla)
                                           .ComTipoProduto(produtoServicoEmpresa.ProdutoServico.ObterTipo())
                                           .ComTipoMedicamento(medicamento?.TipoMedicamento)
                                           .ComValorUnitario(produtoServicoEmpresa.Preco.Venda.Valor)
                                           .ComQuantidadeInicialEstoque(quantidadeInicial)
                                           .ComValorInicialEstoque(0)
                                           .ComCodigoSituacaoTributaria(produtoEmpresa?.TributacaoEstadual.ObterPercentualNaoContribuinte().SituacaoTributaria.Codigo.ToString())
                                           .ComAliquotaIcms(produtoEmpresa?.TributacaoEstadual.ObterPercentualNaoContribuinte() is IPercentualTributado ipcms ? ipcms.PercentualIcms : 0)
                                           .ComAliquotaIpi(produtoServicoEmpresa.TributacaoFederal.TributacaoIpi.IpiSaida is IIPITributado ipitributado ? ipitributado.PercentualIpi : 0)
                                           .ComPeriodicidadeIpi("M")
                                           .ComObservacao(produtoServicoEmpresa.ProdutoServico.Observacao)
                                           .ComExportaProdutoDNF(null)
                                           .ComExTIpi(HelperObject.To<NCM>(produtoServicoEmpresa.NcmNbs)?.ExcecaoFiscal.ToString())
                                           .ComDNFCodigoEspecieProduto(null)
                                           .ComDNFFatorCoversao(0)
                                           .ComDNFCodigoProduto(null)
                                           .ComDNFCapacidadeVolumetrica(0)
                                           .ComSeDicCodigoEan(null)
                                           .ComSeDicCodigoProdutoRelevante(null)
                                           .ComGerarScanc(null)
                                           .ComScancCodigoProduto(null)
                                           .ComScancContemGasolinaA(null)
                                           .ComScancTipoProduto(null)
                                           .ComGerarGrf(null)
                                           .ComGrfCodigoProduto(null)
                                           .ComDiefUnidade(null)
                                           .ComDiefTipoProduto(null)
                                           .ComGera88STSintegra(null)
                                           .ComCodigoProduto88ST(null)
                                           .ComGoInformacaoComplementarIpm(null)
                                           .ComGoCodigoProdutoIpm(null)
                                           .ComGoProdutoRelacionado(null)
                                           .ComAmCestaBasica(null)
                                           .ComAmCodigoProdutoDam(null)
                                           .ComRsProdutoIncluidoST(null)
                                           .ComRsDataInicioST(null)
                                           .ComRsProdutoPrecoTabelado(null)
                                           .ComRsValorUnitarioST(null)
                                           .ComRsMvaST(null)
                                           .ComRsGrupoST(null)
                                           .ComPrEquipamentoEcf(null)
                                           .ComMsPossuiIncentivoFiscal(null)
                                           .ComDfProdutoSujeitoRegimeEspecial(null)
                                           .ComPeTipoProduto(null)
                                           .ComSpControlaRessarcimentoCat(null)
                                           .ComSpDataInicioControleRessarcimentoCat(null)
                                           .ComSpValorUnitarioControleCat(null)
                                           .ComSpQuantidadeControleCat(null)
                                           .ComSpValorFinalControleCat(null)
                                           .ComSpedGenero(produtoServicoEmpresa.ProdutoServico.GeneroItem?.Codigo.ToString())
                                           .ComSpedCodigoServico(servico?.CodigoAtividade.Codigo.ToString())
                                           .ComSpedTipoItem(produtoServicoEmpresa.ProdutoServico.TipoItem.Codigo)
                                           .ComSpedClassificacao(null)
                                           .ComSpedContaContabilEstoqueEmSeuPoder(produtoServicoEmpresa.ProdutoServico.CodigoContabil)
                                           .ComSpedContaContabilEstoqueDeTerceiros(null)
                                           .ComSpedTipoReceita(null)
                                           .ComSpedEnergiaEletricaGasCanalizado(null)
                                           .ComDataCadastro(produtoServicoEmpresa.DataInclusao)
                                           .ComCodigoCombustivelTabelaDF(null)
                                           .ComCodigoCombustivelTabelaANP(combustivel?.TipoProdutoAnp.Codigo.ToString())
                                           .ComProdutoRelacionadoIncisoArt8(null)
                                           .ComPermitirInformarDescricaoComplementarNotas(null)
                                           .ComDaconTipoProduto(null)
                                           .ComDaconCreditoPresumidoAtivAgroindustrial(null)
                                           .ComSpedContaContaContabilEstoqueEmProcesso(null)
                                           .ComSpedContaContaContabilEstoqueEmProcessoHistorico(null)
                                           .ComSpedContaContaContabilEstoqueAcabado(null)
                                           .ComSpedContaContaContabilEstoqueAcabadoHistorico(null)
                                           .ComCodigoCEST(produtoEmpresa?.CodigoEspecificadorSubstituicaoTributaria)
                                           .ComRegistroExportacao(null)
                                           .ComRegistro0110(Registro0110Builder.Criar().ComProdutoServicoEmpresa(produtoServicoEmpresa).CriarRegistro0110());

                ((ArquivoDominioBuilder)ArquivoDominioBuilder.GetInstance()).GetArquivo().AdicionarRegistro0100(registro0100.ComRegistro0120(Registro0120Builder.Criar().ComProdutoServicoEmpresa(produtoServicoEmpresa).CriarRegistro0120()).ComRegistro0130(Registro0130Builder.Criar().ComProdutoServicoEmpresa(produtoServicoEmpresa).CriarRegistro0130()).ComRegistro0135(Registro0135Builder.Criar().ComProdutoServicoEmpresa(produtoServicoEmpresa).CriarRegistro0135()).ComRegistro0140(Registro0140Builder.Criar().ComProdutoEmpresa(produtoEmpresa).CriarRegistro0140()));

                // Runs once per exported item, even when several items share a subgroup or have
                // none. Any merging of repeated subgroups is left to `Registro0160Builder`.
                Registro0160Builder.Criar().ComSubGrupoReferencia(produtoServicoEmpresa.ProdutoServico.SubGrupoReferencia).AdicionarRegistro0160();
            }
        }

        /// <summary>
        /// Looks up the opening stock quantity for one company product.
        /// </summary>
        private decimal ObterQuantidadeInicial(ProdutoEmpresaPersistencia produtoEmpresaPersistencia)
        {
            // The null check stops the stock reference from being read on a missing company
            // product; in that case the quantity is zero.
            return produtoEmpresaPersistencia == null ? decimal.Zero : ((ArquivoDominioBuilder)ArquivoDominioBuilder.GetInstance()).ActionObterQuantidadeInicial(produtoEmpresaPersistencia.EstoqueReferencia);
        }
    }
}
