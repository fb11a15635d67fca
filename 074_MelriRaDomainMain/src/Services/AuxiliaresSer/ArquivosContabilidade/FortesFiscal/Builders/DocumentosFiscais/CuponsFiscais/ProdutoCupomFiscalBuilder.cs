/*
 * Converts the product items of a fiscal coupon into Pcc records for the Fortes Fiscal accounting
 * file. One shared builder receives a coupon and the file parameters through chained setters.
 * Build then keeps only the coupon's product items and maps each one to a Pcc. Fixed fields are
 * read straight from the item. ICMS, PIS and COFINS fields are added depending on the interfaces
 * the item's tax objects implement. ComCupomFiscal and ComParametros must both have been called
 * before Build.
 */
namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.FortesFiscal.Builders.DocumentosFiscais.CuponsFiscais
{
    using System.Linq;
    using Infrastructure.Crosscutting.Helper;
    using Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.CuponsFiscais;
    using Infrastructure.Crosscutting.Model.RegimesTributario;
    using Infrastructure.Crosscutting.Enum;
    using System.Collections.Generic;
    using Aggregates.MovimentacoesAgg.Saidas;
    using Aggregates.AuxiliaresAgg.ArquivosContabilidade;
    using Aggregates.MovimentacoesAgg.Itens;
    using Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
    using Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS;

    public class ProdutoCupomFiscalBuilder
    {
        /// <summary>
        /// The single shared instance keeps its CupomFiscal and Parametros between uses, so a
        /// caller that skips a setter builds with the values left by the previous caller.
        /// </summary>
        private static ProdutoCupomFiscalBuilder _instance;

        private ProdutoCupomFiscalBuilder() { }

        public virtual CupomFiscal CupomFiscal { get; protected set; }
        public virtual ParametrosArquivoContabilidade Parametros { get; protected set; }

        public static ProdutoCupomFiscalBuilder GetInstance()
        {
            return _instance ?? (_instance = new ProdutoCupomFiscalBuilder());
        }

        public virtual ProdutoCupomFiscalBuilder ComCupomFiscal(CupomFiscal cupomFiscal)
        {
            CupomFiscal = cupomFiscal;
            return this;
        }

        public virtual ProdutoCupomFiscalBuilder ComParametros(ParametrosArquivoContabilidade parametros)
        {
            Parametros = parametros;
            return this;
        }

        public virtual IEnumerable<Pcc> Build()
        {
            // OfType drops items that are not product items, so a coupon holding none of them
            // yields no Pcc records.
            return CupomFiscal.ItensCupomFiscal.OfType<ItemDocumentoFiscalSaidaProdutoCupomFiscal>().Select(produto =>
            {
                // The Simples Nacional flag is true when the company's regime is any of the three
                // Simples types. A cancelled item reports its TotalLiquido as the cancellation
                // value and other items report zero. The origin and situation codes feed both the
                // CST pair and the CSOSN pair.
                var pcc = Pcc.Criar()
                    .ComRegimeTributario(Parametros.FortesFiscal.RegimeTributario)
                    .ComSimplesNacional(CupomFiscal.Empresa.RegimeTributario is SimplesNacional || CupomFiscal.Empresa.RegimeTributario is SimplesNacionalMei ||
                        CupomFiscal.Empresa.RegimeTributario is SimplesNacionalMe)
                    .ComProduto(produto.ProdutoServicoEmpresaReferencia.Increment)
                    .ComQuantidade(produto.Quantidade)
                    .ComUnidadeMedida(produto.ProdutoServico.UnidadeMedida.Sigla)
                    .ComValorBruto(produto.TotalBruto)
                    .ComCfop(produto.OperacaoFiscal.Cfop.Codigo)
                    .ComTributacao(produto.Tributacao)
                    .ComCsta(produto.Percentual.OrigemMercadoria.Codigo)
                    .ComCstb(produto.Percentual.SituacaoTributaria.Codigo)
                    .ComCstPis(produto.PIS.CstPISCOFINS.Codigo)
                    .ComCstCofins(produto.COFINS.CstPISCOFINS.Codigo)
                    .ComValorCancelamento(produto.Cancelado ? produto.TotalLiquido : decimal.Zero)
                    .ComValorDesconto(produto.TotalDesconto)
                    .ComAcrescimo(produto.TotalOutrasDespesas)
                    .ComCodigoSituacaoTributariaCsosn(produto.Percentual.OrigemMercadoria.Codigo)
                    .ComCsosn(produto.Percentual.SituacaoTributaria.Codigo)
                    .ComCodigoContabil(null)
                    .ComValorTotal(produto.TotalLiquido)
                    .ComRegimeAliquotasEspecificas(Parametros.FortesFiscal.RegimeAliquotasEspecificas);

                // Each lambda reassigns pcc, so the fields it adds are kept in the record returned
                // below.
                produto.Percentual.ToDo<IPercentualTributado>(icms => pcc = pcc.ComBaseCalculo(icms.ValorBaseCalculo).ComAliquota(icms.PercentualIcms));

                // Percentage-based PIS and COFINS set base and percentage rate. The per-unit
                // interfaces further down set the tax value and the rate in reais instead.
                produto.COFINS.ToDo<IPISCOFINSTributado>(cofins => pcc = pcc.ComBaseCalculoCofins(cofins.ValorBaseCalculo).ComAliquotaCofinsPercentual(cofins.Percentual));
                produto.PIS.ToDo<IPISCOFINSTributado>(pis => pcc = pcc.ComBaseCalculoPis(pis.ValorBaseCalculo).ComAliquotaPisPercentual(pis.Percentual));

                // The revenue nature code is set only when the PIS or COFINS object carries one
                // through this interface.
                produto.COFINS.ToDo<IPisCofinsNaturezaReceita>(cofins => pcc = pcc.ComNaturezaReceitaCofins(cofins.NaturezaReceita.Codigo));
                produto.PIS.ToDo<IPisCofinsNaturezaReceita>(pis => pcc = pcc.ComNaturezaReceitaPis(pis.NaturezaReceita.Codigo));

                produto.COFINS.ToDo<IPISCOFINSPorUnidade>(cofins => pcc = pcc.ComValorCofins(cofins.Valor).ComAliquotaCofinsReais(cofins.ValorUnidade));
                produto.PIS.ToDo<IPISCOFINSPorUnidade>(pis => pcc = pcc.ComValorPis(pis.Valor).ComAliquotaPisReais(pis.ValorUnidade));

                return pcc;
            }).ToListEmptyWhenNull();
        }
    }
}
