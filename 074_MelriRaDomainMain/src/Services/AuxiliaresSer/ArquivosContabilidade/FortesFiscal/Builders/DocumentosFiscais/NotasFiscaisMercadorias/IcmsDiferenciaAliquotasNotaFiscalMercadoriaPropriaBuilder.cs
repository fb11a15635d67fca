/*
 * Turns a goods fiscal document into Dal records for the Fortes Fiscal accounting file, with one
 * record per distinct combination of item rates. Callers get the shared instance from GetInstance,
 * store the document with ComDocumentoFiscal and then call Build, which reads the stored document.
 * Build first checks whether the document qualifies at all. It then groups the interstate
 * percentage entries of the product items by their rates and sums the calculation bases in each
 * group.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.NotasFiscaisMercadoria;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.IndicadoresOperacaoConsumidorFinal;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.FortesFiscal.Builders.DocumentosFiscais.NotasFiscaisMercadorias
{
    public class IcmsDiferenciaAliquotasNotaFiscalMercadoriaPropriaBuilder
    {
        #region Fields

        /// <summary>
        /// Created lazily on first use, and the DocumentoFiscal it holds is shared by every caller
        /// of GetInstance.
        /// </summary>
        private static IcmsDiferenciaAliquotasNotaFiscalMercadoriaPropriaBuilder _instanciaEstatica;

        #endregion

        #region Constructors

        /// <summary>
        /// Private, so the only instance comes from GetInstance.
        /// </summary>
        private IcmsDiferenciaAliquotasNotaFiscalMercadoriaPropriaBuilder()
        {
            
        }

        #endregion

        #region Properties

        public virtual DocumentoFiscal DocumentoFiscal { get; protected set; }

        #endregion

        #region Static Methods

        public static IcmsDiferenciaAliquotasNotaFiscalMercadoriaPropriaBuilder GetInstance()
        {
            return _instanciaEstatica ?? (_instanciaEstatica = new IcmsDiferenciaAliquotasNotaFiscalMercadoriaPropriaBuilder());
        }

        #endregion

        #region Methods

        /// <summary>
        /// Must be called before Build, because Build dereferences DocumentoFiscal without a null
        /// check; returns this so calls can be chained.
        /// </summary>
        public virtual IcmsDiferenciaAliquotasNotaFiscalMercadoriaPropriaBuilder ComDocumentoFiscal(DocumentoFiscal documentoFiscal)
        {
            DocumentoFiscal = documentoFiscal;

            return this;
        }

        public virtual IEnumerable<Dal> Build()
        {
            // The operation counts as internal when the company and the person have the same state
            // code on their main addresses.
            var operacaoEhInterna = DocumentoFiscal.Empresa.EnderecoPrincipal.ObterSiglaUf() == DocumentoFiscal.Pessoa.EnderecoPrincipal.ObterSiglaUf();

            // Records are produced only when the document is a NotaFiscalEletronica, the operation
            // crosses states and the person's indicator is ConsumidorFinal.
            var naoGeraDifal = !DocumentoFiscal.Is<NotaFiscalEletronica>()
                               || operacaoEhInterna
                               || DocumentoFiscal.Pessoa.IndicadorOperacaoConsumidorFinal.IsNot<ConsumidorFinal>();
           
            if (naoGeraDifal)
            {
                return Enumerable.Empty<Dal>();
            }

            // Keeps only IItemDocumentoFiscalProduto items whose Percentual is an
            // IPercentualInterestadual; PercentualIcms comes from the IPercentualTributado view
            // and is null when that view yields null.
            var informacoesPorAliquota =
                from item in DocumentoFiscal.Itens.OfType<IItemDocumentoFiscalProduto>().Select(item => item.Percentual).OfType<IPercentualInterestadual>()
                group item by new
                {
                    item.PercentualFundoCombatePobreza,
                    PercentualIcms = item.To<IPercentualTributado>()?.PercentualIcms,
                    item.PercentualInterno
                };

            // A group becomes a Dal only when all three rates are positive, and a null
            // PercentualIcms compares as false, so such groups drop out. Example: two items with
            // rates 2, 12 and 18 and bases 100 and 50 give one Dal with base 150.
            var geradorInformacaoPorAliquota =
                from grupo in informacoesPorAliquota
                where grupo.Key.PercentualInterno > 0 && grupo.Key.PercentualFundoCombatePobreza > 0 && grupo.Key.PercentualIcms > 0
                select Dal.Criar()
                    .ComBaseCalculo(grupo.Sum(CalcularBaseCalculo))
                    .ComAliquotaFecop(grupo.Key.PercentualFundoCombatePobreza)
                    .ComAliquotaOrigem(grupo.Key.PercentualIcms ?? 0)
                    .ComAliquotaInterna(grupo.Key.PercentualInterno);
            
            return geradorInformacaoPorAliquota.ToListEmptyWhenNull();
        }

        /// <summary>
        /// The base for one entry is the ValorBaseCalculo of its IPercentualTributado view, or 0
        /// when that view is null.
        /// </summary>
        private decimal CalcularBaseCalculo(IPercentualInterestadual difal)
        {
            var percentualPermiteCalcularBaseCalculo = difal.To<IPercentualTributado>();

            return percentualPermiteCalcularBaseCalculo == null
                ? 0
                : percentualPermiteCalcularBaseCalculo.ValorBaseCalculo;
        }

        #endregion
    }
}
