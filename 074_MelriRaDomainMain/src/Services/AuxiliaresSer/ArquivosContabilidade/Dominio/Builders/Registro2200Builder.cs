/*
 * Turns the Simples Nacional ICMS percentages of a purchase referenced by a NotaFiscal into
 * Registro2200 records, one record per distinct rate. Callers chain Criar, then ComNotaFiscal,
 * then CriarRegistro2200, and must call the last one on the builder that ComNotaFiscal returns.
 * CriarRegistro2200 finds the referenced purchase, loads it through the ArquivoDominioBuilder
 * singleton and groups the percentages of its items by rate.
 */
#region

using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.MovimentacoesReferenciadas;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes;
using MelriRa.Infrastructure.Crosscutting.Helper;

#endregion

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.Dominio.Builders
{
    public class Registro2200Builder
    {
        #region Builderes

        private Registro2200Builder()
        {
        }

        #endregion

        #region Construtores

        private Registro2200Builder(NotaFiscal notafiscal)
        {
            NotaFiscal = notafiscal;
        }

        #endregion
        
        /// <summary>
        /// Returns a new builder that holds the same NotaFiscal, so ComNotaFiscal hands back a
        /// different instance from the one it was called on.
        /// </summary>
        protected virtual Registro2200Builder Build()
        {
            return new Registro2200Builder(NotaFiscal);
        }

        #region Métodos estáticos

        public static Registro2200Builder Criar()
        {
            return new Registro2200Builder();
        }

        #endregion

        #region Propriedades
        public virtual Registro2200Builder ComNotaFiscal(NotaFiscal notafiscal)
        {
            NotaFiscal = notafiscal;
            return Build();
        }

        public virtual NotaFiscal NotaFiscal { get; set; }
        #endregion
        /// <summary>
        /// NotaFiscal must be set before this is called. Only the first referenced movement of type
        /// NotaFiscalCompraReferenciada is read, and any others are ignored.
        /// </summary>
        public virtual IEnumerable<Registro2200> CriarRegistro2200()
        {

            MovimentacaoReferenciada movref = NotaFiscal.
                    MovimentacoesReferenciadas.FirstOrDefault(x => x is NotaFiscalCompraReferenciada);

            // With no referenced purchase, the result is an empty sequence.
            if (movref.IsNull())
            {
                return Enumerable.Empty<Registro2200>();
            }

            // Keeps only items that implement IItemDocumentoFiscalProduto and whose percentage is
            // a PercentualTributadoSimplesNacional, so null or other percentage types are dropped.
            // It then sums the bases for each rate. For example, rates 2.5, 2.5 and 4 with bases
            // 100, 50 and 30 give two records: rate 2.5 with base 150 and rate 4 with base 30.
            return ArquivoDominioBuilder.GetInstance().
                        ActionObterMovimentacaoPorId(movref.MovimentacaoReferencia).Itens.
                        OfType<IItemDocumentoFiscalProduto>().Select(item => item.Percentual).
                            OfType<PercentualTributadoSimplesNacional>().
                                GroupBy(percentual => percentual.PercentualSimplesNacional).Select(group =>
                    Registro2200.Criar().
                        ComBaseCalculoIcmsSimplesNacional(group.Sum(percentual => percentual.ValorBaseCalculoCreditoSimplesNacional)).
                        ComAliquotaIcmsSimplesNacional(group.Key).
                        ComValorIcmsSimplesNacional(group.Sum(percentual => percentual.ValorBaseCalculoCreditoSimplesNacional))
                    ).ToListEmptyWhenNull();
            
        }
    }
}
