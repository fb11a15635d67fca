/*
 * Builds one Registro75 record per inventory item for the accounting file and passes the finished
 * list to the file held by the shared ArquivoEfphBuilder instance. The fluent setters store a
 * value on the current builder and then copy all three settings into a new instance through Build.
 * Callers must set the inventory, the federal tax lookup delegate and the parameters before
 * calling CriarRegistros75. That method looks up each item's federal taxation through the delegate
 * and nests a Registro76 built from the parameters and the item. Nothing is returned; the output
 * reaches the file only as a side effect.
 */
using System;
using System.Collections.Generic; 
using MongoDB.Bson;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ArquivosContabilidade;
using MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosInventario;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Classes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos; 
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal; 
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.TiposProdutoANP; 
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Servicos; 
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.TiposItem;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.GenerosItem;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual; 
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Infrastructure.Crosscutting.Helper;


namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.Efph.Builders
{
    /// <summary>
    /// Classe que monta os dados para consumo do Registro75.
    /// </summary> 
    public class Registro75Builder
	{   
		// Construtores 
        private Registro75Builder()
		{ 
		}

        /// <summary>
        /// Used only by Build to copy the current settings into a fresh builder.
        /// </summary>
        private Registro75Builder(Inventario inventario,
                                  Func<ObjectId, TributacaoFederal> actionObterTributacaoFederalPorId,
                                  ParametrosArquivoContabilidade parametros)
        {
            //Inicializa o objeto.
            this.Inventario = inventario;
            // The delegate is called once per inventory item, so a slow lookup is paid for each
            // item.
            this.ActionObterTributacaoFederalPorId = actionObterTributacaoFederalPorId;
            this.Parametros = parametros;
        }

        /// <summary>
        /// Obtem ou define Inventario que e utilizado na classe Registro75Builder .
        /// </summary>
        public virtual Inventario Inventario { get; protected set; }
        /// <summary>
        /// Obtem ou define ObterTributacaoFederal que e utilizado na classe Registro75Builder .
        /// </summary>
        public virtual Func<ObjectId, TributacaoFederal> ActionObterTributacaoFederalPorId { get; set; }
        /// <summary>
        /// Obtem ou define Parametros que e utilizado na classe Registro75Builder .
        /// </summary>
        public virtual ParametrosArquivoContabilidade Parametros { get; protected set; }

        /// <summary>
        /// Copies the references to the inventory, delegate and parameters into a new builder, so
        /// both builders share the same underlying objects.
        /// </summary>
        protected virtual Registro75Builder Build()
        {
            return new Registro75Builder(
                this.Inventario,
                this.ActionObterTributacaoFederalPorId,
                this.Parametros);
        }

        /// <summary>
        /// Starts a builder with every property null, and values are then added through the Com
        /// methods.
        /// </summary>
        public static Registro75Builder Criar()
        {
            return new Registro75Builder();
        }


        /// <summary>
        /// Método que define Inventario e retorna um novo builder.
        /// </summary>
        public virtual Registro75Builder ComInventario(Inventario inventario)
        {
            // The value is assigned to this builder before it is copied, so the builder this is
            // called on keeps the new inventory as well.
            this.Inventario = inventario;
            return (Registro75Builder)this.Build();
        }

        /// <summary>
        /// Método que define ObterTributacaoFederal e retorna um novo builder.
        /// </summary>
        public virtual Registro75Builder ComActionObterTributacaoFederalPorId(Func<ObjectId, TributacaoFederal> actionObterTributacaoFederalPorId)
        {
            // The delegate must be set before CriarRegistros75 runs on an inventory with items,
            // because invoking a null delegate throws a NullReferenceException.
            this.ActionObterTributacaoFederalPorId = actionObterTributacaoFederalPorId;
            return this.Build();
        }

        /// <summary>
        /// Método que define Parametros e retorna um novo builder.
        /// </summary>
        public virtual Registro75Builder ComParametros(ParametrosArquivoContabilidade parametros)
        {
            this.Parametros = parametros;
            return (Registro75Builder)this.Build();
        }

        /// <summary>
        /// Metodo que cria os registros 75 do arquivo de contabilidade.
        /// </summary>
        public virtual void CriarRegistros75()
        {
            // With no inventory, nothing is built and the file is left untouched.
            if(!this.Inventario.IsNull())
            {
                // Records are collected here and handed over in one call once every item is
                // mapped.
                var registros = new List<Registro75>();
                // Records are added in the same order as the inventory items, and an empty item
                // list yields an empty list.
                foreach (var item in this.Inventario.Itens)
                {
                    // The result is dereferenced below without a null check, so the lookup must
                    // return a taxation for every item's reference.
                    var tributacaoFederal = this.ActionObterTributacaoFederalPorId(item.ProdutoEmpresa.TributacaoFederalReferencia);

                    // Description and unit are each reused for the complementary description and
                    // stock unit, with a conversion factor of 0. Optional fields go through
                    // To<...>()?. and become null when the item is not of that type, for example a
                    // product that is not a Combustivel gets a null ANP code. The internal rate
                    // falls back to 0. The genre code is padded to two digits (5 becomes "05") and
                    // the revenue nature code to three digits (12 becomes "012").
                    registros.Add
                    (
                        RegistroItem<Registro75>.Criar()
                            .ComCodigoProprio(item.CodigoInterno)
                            .ComCodigoAnterior(null)
                            .ComNcmEx(item.ProdutoEmpresa.NcmNbs.Codigo)
                            .ComDescricao(item.ProdutoEmpresa.ProdutoServico.Descricao)
                            .ComDescricaoComplementar(item.ProdutoEmpresa.ProdutoServico.Descricao)
                            .ComSiglaUnidadeMedida(item.ProdutoEmpresa.ProdutoServico.UnidadeMedida.Sigla)
                            .ComDescricaoUnidadeMedida(item.ProdutoEmpresa.ProdutoServico.UnidadeMedida.Descricao)
                            .ComSiglaUnidadeMedidaEstoque(item.ProdutoEmpresa.ProdutoServico.UnidadeMedida.Sigla)
                            .ComDescricaoUnidadeMedidaEstoque(item.ProdutoEmpresa.ProdutoServico.UnidadeMedida.Descricao)
                            .ComFatorConversao(0)
                            .ComTipoProdutoServico(item.ProdutoEmpresa.ProdutoServico.ObterTipo())
                            .ComCodigoAnp(item.ProdutoEmpresa.Produto?.To<Combustivel>()?.TipoProdutoAnp.Codigo.ToString())
                            .ComCodigoBarras(item.ProdutoEmpresa.Produto?.CodigoBarras)
                            .ComTipoItem(item.ProdutoEmpresa.ProdutoServico.TipoItem.Codigo)
                            .ComCodigoGeneroItem(item.ProdutoEmpresa.ProdutoServico.GeneroItem?.Codigo.ToString("00"))
                            .ComCodigoServicoLc116(item.ProdutoEmpresa.ProdutoServico.To<Servico>()?.CodigoAtividade.ToString())
                            .ComAliquotaInterna(item.To<IItemDocumentoFiscalProduto>()?.Percentual.To<IPercentualTributado>()?.PercentualIcms ?? 0)
                            .ComCstPisCofins(tributacaoFederal.TributacaoPisCofins.PISSaida.CstPISCOFINS.Codigo.ToString())
                            .ComTabelaPisCofins(tributacaoFederal.TributacaoPisCofins.PISSaida.CstPISCOFINS.CodigoTabelaPisCofins)
                            .ComItemTabelaPisCofins(tributacaoFederal.TributacaoPisCofins.PISSaida.To<IPisCofinsNaturezaReceita>()?.NaturezaReceita.Codigo.ToString("000"))
                            .ComCodigoEspecificadorSubstituicaoTributaria(item.To<IItemDocumentoFiscalProduto>()?.CodigoEspecificadorSubstituicaoTributaria)
                            .ComRegistro76
                            (
                                Registro76Builder.Criar()
                                    .ComParametros(this.Parametros)
                                    .ComItem(item)
                                    .CriaRegistro76()
                            )
                    );
                }

                // The records reach the output only through this shared instance, so whatever file
                // it currently holds receives them.
                ArquivoEfphBuilder.GetInstance()
                    .Arquivo()
                        .ComRegistros75(registros);
            }
        }
    }
}
