/*
 * Builds one Registro1020 accounting record from one invoice's tax and value totals. Callers start
 * with Criar, then ComNotaFiscal, which returns a new builder holding the invoice, then
 * CriarRegistro1020. CriarRegistro1020 reads the invoice's product items and totals to fill the
 * record.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Builders;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.Dominio.Builders
{
    public class Registro1020Builder
    {
        #region Propriedades

        public virtual NotaFiscal NotaFiscal { get; protected set; }

        #endregion

        #region Construtores

        private Registro1020Builder() { }
        private Registro1020Builder(NotaFiscal notafiscal)
        {
                        this.NotaFiscal = notafiscal;
        }

        /// <summary>
        /// Returns a new instance that carries only NotaFiscal, so ComNotaFiscal leaves the invoice
        /// set on both the old and the new builder.
        /// </summary>
        protected virtual Registro1020Builder Build()
        {
            return new Registro1020Builder(this.NotaFiscal);
        }

        #endregion

        #region Metodos estaticos

        public static Registro1020Builder Criar()
        {
            return new Registro1020Builder();
        }

        #endregion

        #region Metodos

        public virtual Registro1020Builder ComNotaFiscal(NotaFiscal notafiscal)
        {
            this.NotaFiscal = notafiscal;
            return Build();
        }

        /// <summary>
        /// NotaFiscal must be set by ComNotaFiscal first, because Criar leaves it null and
        /// NotaFiscal.Itens is read at once.
        /// </summary>
        public virtual IEnumerable<Registro1020> CriarRegistro1020()
        {
            // OfType skips items that do not implement the product interface, so they add nothing
            // to any value below.
            IEnumerable<IItemDocumentoFiscalProduto> itens = NotaFiscal.Itens.OfType<IItemDocumentoFiscalProduto>();

            // Only the first item with a matching percentual type is used. If three items carry a
            // reduction percentual, only the first item's rate reaches the record.
            IPercentual percentualReducaoBaseCalculo = itens.FirstOrDefault(item => item.Percentual is IPercentualReducaoBaseCalculo)?.Percentual;
            IPercentual percentualAliquota = itens.FirstOrDefault(item => item.Percentual is IPercentualTributado)?.Percentual;

            // The list always holds exactly one record. The exempt value sums Total over non-taxed
            // items and is 0 when there are none. The tax value is the Valor of the first taxed
            // percentual and is not summed over items. The ?? operators turn a null result into
            // zero.
            return new List<Registro1020>
            {
                Registro1020.Criar()
                    .ComCodigoImposto(null)
                    .ComPercentualReducaoBaseCalculo(percentualReducaoBaseCalculo.To<IPercentualReducaoBaseCalculo>()?.PercentualReducaoBaseCalculo ?? decimal.Zero)
                    .ComBaseCalculo(NotaFiscal.TotalBaseCalculoIcms)
                    .ComAliquota(percentualAliquota.To<IPercentualTributado>()?.PercentualIcms ?? decimal.Zero)
                    .ComValorImposto(percentualAliquota.To<IPercentualTributado>()?.Valor ?? decimal.Zero)
                    .ComValorIsentas(itens.Where(produto => produto.Percentual is IPercentualNaoTributado).Sum(produto => produto.Total))
                    .ComValorIpi(NotaFiscal.TotalIpi)
                    .ComValorSubstituicaoTributaria(NotaFiscal.TotalSubstituicaoTributaria)
                    .ComValorContabil(NotaFiscal.TotalFinanceiro)
                    .ComCodigoRecolhimentoImposto(null)
                    .ComValorNaoTributadas(decimal.Zero)
                    .ComValorParcelaReduzida(decimal.Zero)            
            };
        }

        #endregion

    }
}
