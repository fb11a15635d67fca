/*
 * Builds the IIV inventory records of a Fortes Fiscal accounting file. A caller gets an instance
 * from Init, sets the parameters and an inventory-producing delegate through the fluent setters,
 * and then calls Build. Build asks the delegate for the inventory and adds one IIV record per
 * inventory item to the shared ArquivoFortesFiscalBuilder file.
 */
using System;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ArquivosContabilidade;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosInventario;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes;
using MelriRa.Infrastructure.Crosscutting.Model.RegimesTributario;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.FortesFiscal.Builders
{
    public class InventarioBuilder
    {
        /// <summary>
        /// Must be set before Build whenever GerarRegistroIiv is true, because Build invokes it
        /// without a null check.
        /// </summary>
        public virtual Func<ParametrosInventario, Inventario> ActionGerarInventario { get; protected set; }
        public virtual ParametrosArquivoContabilidade Parametros { get; protected set; }

        /// <summary>
        /// The private constructor makes Init the only way to obtain an instance.
        /// </summary>
        private InventarioBuilder(){}

        public static InventarioBuilder Init() {
            return new InventarioBuilder();
        }

        public virtual InventarioBuilder ComParametros(ParametrosArquivoContabilidade parametros)
        {
            Parametros = parametros;

            return this;
        }

        public virtual InventarioBuilder ComActionGerarInventario(Func<ParametrosInventario, Inventario> actionGerarInventario) {
            ActionGerarInventario = actionGerarInventario;

            return this;
        }

        /// <summary>
        /// Build returns nothing: its output goes into the file held by
        /// ArquivoFortesFiscalBuilder.GetInstance(), so it needs ComParametros first, since
        /// Parametros is read unconditionally.
        /// </summary>
        public virtual void Build()
        {
            // When this flag is false, no records are added and the delegate is never called.
            if (Parametros.FortesFiscal.GerarRegistroIiv) {
                // The inventory date and valuation setting come from the Fortes Fiscal parameters.
                var inventario = ActionGerarInventario(new ParametrosInventario {
                    Data = Parametros.FortesFiscal.DataInventario,
                    ValorEscriturarInventario = Parametros.FortesFiscal.ValorEscriturarInventario
                });
                var empresa = Parametros.ObterEmpresa() as Emitente;

                ArquivoFortesFiscalBuilder.GetInstance()
                    .Arquivo()
                    .ComIiv(Enumerable.Select(inventario.Itens, item => Iiv.Criar()
                        .ComEstabelecimento(Parametros.FortesFiscal.CodigoEstabelecimento)
                        .ComData(inventario.Data)
                        .ComProduto(item.ProdutoEmpresa.Id.Increment)
                        .ComQuantidade(item.Quantidade)
                        .ComUnidadeMedida(item.UnidadeMedida)
                        .ComValorUnitario(item.Preco)
                        .ComMotivoInventario(Parametros.FortesFiscal.MotivoInventario)
                        .ComSimplesNacional(!(empresa.RegimeTributario.Codigo == RegimeNormal.CodigoRegimeTributario))
                        .ComCsta(item.PercentualNaoContrinuinte.OrigemMercadoria.Codigo)
                        .ComCstb(item.PercentualNaoContrinuinte.SituacaoTributaria.Codigo)
                        .ComCodigoSituacaoTributariaCsosn(item.PercentualNaoContrinuinte.OrigemMercadoria.Codigo)
                        .ComCsosn(item.PercentualNaoContrinuinte.SituacaoTributaria.Codigo)
                        .ComAliquotaIcms(item.Aliquota)));
            }
        }
    }
}
