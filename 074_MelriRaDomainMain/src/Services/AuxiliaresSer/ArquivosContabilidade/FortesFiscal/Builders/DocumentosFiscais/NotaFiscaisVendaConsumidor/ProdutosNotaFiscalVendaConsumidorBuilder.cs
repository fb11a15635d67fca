/*
 * Builds one Pnc record for each product item of a fiscal document, for a consumer sales invoice
 * export. Callers must call ComDocumentoFiscal and ComParametros before Build, because Build reads
 * both properties. GetInstance hands every caller the same object, so these two values stay set
 * between calls until another caller replaces them. For each item, Build fills the base fields
 * first and then runs optional tax steps, whose order decides which values are kept.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ArquivosContabilidade;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.NotasFiscaisVendaConsumidor;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.RegimesTributario;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.FortesFiscal.Builders.DocumentosFiscais.NotaFiscaisVendaConsumidor
{
    public class ProdutosNotaFiscalVendaConsumidorBuilder
    {
        /// <summary>
        /// Created on the first GetInstance call and reused after that.
        /// </summary>
        private static ProdutosNotaFiscalVendaConsumidorBuilder _instance;
        public virtual DocumentoFiscal DocumentoFiscal { get; protected set; }

        public virtual ParametrosArquivoContabilidade Parametros { get; protected set; }

        /// <summary>
        /// Because the constructor is private, GetInstance is the only way to get an instance.
        /// </summary>
        private ProdutosNotaFiscalVendaConsumidorBuilder()
        {
        }

        public static ProdutosNotaFiscalVendaConsumidorBuilder GetInstance()
        {
            // The ??= pattern builds the object only once, so later callers get the same
            // DocumentoFiscal and Parametros set by earlier ones.
            return _instance ?? (_instance = new ProdutosNotaFiscalVendaConsumidorBuilder());
        }

        public virtual ProdutosNotaFiscalVendaConsumidorBuilder ComDocumentoFiscal(DocumentoFiscal documentoFiscal)
        {
            DocumentoFiscal = documentoFiscal;
            return this;
        }

        public virtual ProdutosNotaFiscalVendaConsumidorBuilder ComParametros(ParametrosArquivoContabilidade parametros)
        {
            Parametros = parametros;
            return this;
        }

        /// <summary>
        /// Items that do not implement IItemDocumentoFiscalProduto are skipped, so a document with
        /// only services yields no records.
        /// </summary>
        public virtual IEnumerable<Pnc> Build()
        {
            return DocumentoFiscal.Itens.OfType<IItemDocumentoFiscalProduto>()
                .Select(a =>
                {
                    // The Simples Nacional flag is true when the company's regime, cast to
                    // Emitente, is any of the three Simples Nacional variants. CST A/B and the
                    // CSOSN fields are filled from the same origin and situation codes.
                    var pnc = Pnc.Criar()
                        .ComRegimeTributario(this.Parametros.FortesFiscal.RegimeTributario)
                        .ComSimplesNacional(this.Parametros.ObterEmpresa().To<Emitente>().RegimeTributario.Is<SimplesNacional>() ||
                        this.Parametros.ObterEmpresa().To<Emitente>().RegimeTributario.Is<SimplesNacionalMei>() ||
                        this.Parametros.ObterEmpresa().To<Emitente>().RegimeTributario.Is<SimplesNacionalMe>())
                        .ComProduto(a.ProdutoServicoEmpresaReferencia.Increment)
                        .ComCfop(a.OperacaoFiscal.Cfop.Codigo)
                        .ComCsta(a.Percentual.OrigemMercadoria.Codigo)
                        .ComCstb(a.Percentual.SituacaoTributaria.Codigo)
                        .ComUnidadeMedida(a.Produto.UnidadeMedida.Sigla)
                        .ComQuantidade(a.Quantidade)
                        .ComCstCofins(a.COFINS.CstPISCOFINS.Codigo)
                        .ComCstPis(a.PIS.CstPISCOFINS.Codigo)
                        .ComValorBruto(a.TotalBruto)
                        .ComValorDesconto(a.TotalDesconto)
                        .ComFrete(a.Frete)
                        .ComSeguro(a.Seguro)
                        .ComCodigoSituacaoTributariaCsosn(a.Percentual.OrigemMercadoria.Codigo)
                        .ComCsosn(a.Percentual.SituacaoTributaria.Codigo)
                        .ComOutrasDespesas(a.TotalOutrasDespesas)
                        .ComRegimeAliquotasEspecificas(this.Parametros.FortesFiscal.RegimeAliquotasEspecificas);

                    a.COFINS.ToDo<IPisCofinsNaturezaReceita>(cofins =>
                        pnc = pnc.ComNaturezaReceitaCofins(cofins.NaturezaReceita.Codigo));

                    a.PIS.ToDo<IPisCofinsNaturezaReceita>(pis =>
                        pnc = pnc.ComNaturezaReceitaPis(pis.NaturezaReceita.Codigo));

                    a.Percentual.ToDo<IPercentualTributado>(icms =>
                        pnc = pnc.ComBaseCalculoIcms(icms.ValorBaseCalculo)
                            .ComAliquota(icms.PercentualIcms));

                    // This step sets ValorCofins per unit, but the percentage step below also sets
                    // ValorCofins and runs later, so its value is the one kept when both apply.
                    a.COFINS.ToDo<IPISCOFINSPorUnidade>(unidade =>
                        pnc = pnc.ComAliquotaCofinsReais(unidade.ValorUnidade)
                            .ComValorCofins(unidade.Valor));

                    a.PIS.ToDo<IPISCOFINSPorUnidade>(unidade =>
                        pnc = pnc.ComAliquotaPisReais(unidade.ValorUnidade)
                            .ComValorPis(unidade.Valor));

                    a.COFINS.ToDo<IPISCOFINSTributado>(tributado =>
                        pnc = pnc.ComBaseCalculoCofins(tributado.ValorBaseCalculo)
                            .ComAliquotaCofinsPercentual(tributado.Percentual)
                            .ComValorCofins(tributado.Valor));

                    // With COFINS CST 6, both bases are set to the gross total. For example, a
                    // TotalBruto of 100 gives a COFINS base of 100, because the COFINS percentage
                    // step has already run.
                    if (a.COFINS.CstPISCOFINS.Codigo == 6)
                    {
                        pnc.ComBaseCalculoCofins(a.TotalBruto);
                        pnc.ComBaseCalculoPis(a.TotalBruto);
                    }

                    // This step runs after the CST 6 step, so a taxed PIS base replaces the gross
                    // total set above.
                    a.PIS.ToDo<IPISCOFINSTributado>(tributado =>
                        pnc = pnc.ComBaseCalculoPis(tributado.ValorBaseCalculo)
                            .ComAliquotaPisPercentual(tributado.Percentual)
                            .ComValorPis(tributado.Valor));

                    return pnc;
                })
                .ToListEmptyWhenNull();
        }
    }
}
