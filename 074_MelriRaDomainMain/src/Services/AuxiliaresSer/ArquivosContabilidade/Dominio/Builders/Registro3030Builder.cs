/*
 * Turns a service invoice into Registro3030 records, one per service item. A caller starts with
 * Criar, which leaves the invoice null, and then calls ComNotaFiscal. Only after that can
 * CriarRegistro3030 run, since it reads the invoice's items, issue date and tax objects. Each
 * item's ISS, PIS and COFINS objects are checked by type with To and Is, and values that don't
 * apply to that type become zero or null.
 */
namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.Dominio.Builders
{
    using System.Collections.Generic;
    using System.Linq;
    using Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS;
    using Aggregates.CadastrosAgg.TributacoesMunicipal;
    using Aggregates.MovimentacoesAgg.Itens;
    using Aggregates.MovimentacoesAgg.Saidas;
    using Infrastructure.Crosscutting.Helper;
    using Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes;
    public class Registro3030Builder
    {
        private NotaFiscalServico _notaFiscal;

        private Registro3030Builder()
        {
        }

        private Registro3030Builder(NotaFiscalServico notafiscal)
        {
            this.NotaFiscal = notafiscal;
        }

        /// <summary>
        /// Derived builders can override this to return their own type; the copy carries only the
        /// invoice.
        /// </summary>
        protected virtual Registro3030Builder Build()
        {
            return new Registro3030Builder(this.NotaFiscal);
        }

        public static Registro3030Builder Criar()
        {
            return new Registro3030Builder();
        }

        /// <summary>
        /// Stores the invoice on this instance and then returns the copy made by Build, so both the
        /// original and the returned builder hold the same invoice.
        /// </summary>
        public virtual Registro3030Builder ComNotaFiscal(NotaFiscalServico notafiscal)
        {
            this.NotaFiscal = notafiscal;
            return this.Build();
        }

        public virtual NotaFiscalServico NotaFiscal
        {
            get { return this._notaFiscal; }
            protected set { this._notaFiscal = value; }
        }

        /// <summary>
        /// Criar uma lista de Registros 3030
        /// </summary>
        /// <returns>Lista de Registro3030</returns>
        public virtual IEnumerable<Registro3030> CriarRegistro3030()
        {
            // Items that aren't IItemDocumentoFiscalServico are skipped, so an invoice with no
            // service items yields no records; an unset NotaFiscal throws NullReferenceException
            // here. ISS rate is zero unless ISS is ISSNormal, and the non-incidence amount is the
            // item total only for ISSIsento. The base-reduction percentage is 100 minus PIS
            // PercentualBaseCalculo: a base of 60 gives 40. When PIS isn't tributado, the lifted
            // subtraction yields null and ?? turns it into 0.
            return this.NotaFiscal.Itens.OfType<IItemDocumentoFiscalServico>()
                .Select(a =>
                    Registro3030.Criar()
                        .ComCodigo(a.ProdutoServico.CodigoInterno)
                        .ComDataMovimentacao(this.NotaFiscal.DataHoraEmissao)
                        .ComQuantidade(a.Quantidade)
                        .ComValorServico(a.Total)
                        .ComValorDesconto(a.TotalDesconto)
                        .ComValorUnitario(a.PrecoUnitario)
                        .ComCstIssqn(a.ISS.CstIss.Codigo)
                        .ComBaseCalculoIssqn(a.ValorParaCalculoBaseImposto)
                        .ComAliquotaIssqn(a.ISS.To<ISSNormal>() == null ? decimal.Zero : a.ISS.To<ISSNormal>().Percentual)
                        .ComValorCofins(a.ISS.To<ISSNormal>() == null ? decimal.Zero : a.ISS.To<ISSNormal>().ValorIss)
                        .ComNaoIncidenciaIssqn(a.ISS.Is<ISSIsento>() ? a.Total : decimal.Zero)
                        .ComIssRetido(a.ISS.To<ISSRetido>() == null ? decimal.Zero : a.ISS.To<ISSRetido>().ValorIrrf)
                        .ComQuantidadeCancelada(0)
                        .ComValorCancelamento(0)
                        .ComCstPis(a.PIS.CstPISCOFINS.Codigo)
                        .ComAliquotaPis(a.PIS.To<IPISCOFINSTributado>() == null ? 0 : a.PIS.To<IPISCOFINSTributado>().Percentual)
                        .ComValorPis(a.PIS.To<IPISCOFINSTributado>() == null ? 0 : a.PIS.To<IPISCOFINSTributado>().Valor)
                        .ComCstCofins(a.COFINS.CstPISCOFINS.Codigo)
                        .ComAliquotaCofins(a.COFINS.To<IPISCOFINSTributado>() == null ? 0 : a.COFINS.To<IPISCOFINSTributado>().Percentual)
                        .ComValorCofins(a.COFINS.To<IPISCOFINSTributado>() == null ? 0 : a.COFINS.To<IPISCOFINSTributado>().Valor)
                        .ComDescricaoComplementar(null)
                        .ComNaturezaReceitaPis((a.PIS.To<IPisCofinsNaturezaReceita>() == null ? null : a.PIS.To<IPisCofinsNaturezaReceita>().NaturezaReceita.Codigo.ToString()))
                        .ComNaturezaReceitaCofins((a.COFINS.To<IPisCofinsNaturezaReceita>() == null ? null : a.COFINS.To<IPisCofinsNaturezaReceita>().NaturezaReceita.Codigo.ToString()))
                        .ComExclusaoCooperativa(0)
                        .ComPercentualReducaoBaseCalculoPisCofins(100 - ((decimal?)(a.PIS.To<IPISCOFINSTributado>() == null ? null : ((decimal?)(a.PIS.To<IPISCOFINSTributado>().PercentualBaseCalculo)))) ?? 0)
                        .ComCodigoRecolhimentoPis(null)
                        .ComCodigoRecolhimentoCofins(null)).ToListEmptyWhenNull();
        }
    }
}
