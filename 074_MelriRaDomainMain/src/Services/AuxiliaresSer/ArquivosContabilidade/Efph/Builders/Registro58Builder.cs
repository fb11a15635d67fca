/*
 * Builds Registro58 import records for the PH accounting file from an electronic import entry
 * note, one record per distinct import declaration number. The note is supplied fluently through
 * Criar and ComNotaFiscalEletronicaEntradaImportacao, which stores it and returns a copy via
 * Build. CriarRegistros58 then derives every record from that note.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas.Importacoes;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Classes;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.Efph.Builders
{
    public class Registro58Builder
    {
        #region Propriedades e atributos
        public virtual NotaFiscalEletronicaEntradaImportacao NotaFiscalEletronicaEntradaImportacao
        {
            get;
            protected set;
        }
        #endregion

        #region Construtores
        private Registro58Builder() { }

        private Registro58Builder(NotaFiscalEletronicaEntradaImportacao notafiscaleletronicaentradaimportacao)
        {
            NotaFiscalEletronicaEntradaImportacao = notafiscaleletronicaentradaimportacao;
        }
        #endregion

        #region Métodos privados/protegidos
        /// <summary>
        /// Creates a new builder holding the current note, so the returned instance can be used in
        /// place of the original.
        /// </summary>
        protected virtual Registro58Builder Build()
        {
            return new Registro58Builder(NotaFiscalEletronicaEntradaImportacao);
        }
        #endregion

        #region Métodos públicos
        public virtual IEnumerable<Registro58> CriarRegistros58()
        {
            // When no note is set, the result is an empty sequence rather than a failure.
            if (NotaFiscalEletronicaEntradaImportacao.IsNull())
            {
                return Enumerable.Empty<Registro58>();
            }

            // Declarations of all import product items are flattened and grouped by Numero, giving
            // one record per distinct number: items with declarations A, A and B yield two
            // records. The drawback number and clearance location come from the group's first
            // declaration, and the drawback is null when that declaration has no additions. PIS,
            // COFINS, their bases and the service total are note-wide, so every record repeats
            // them; items valued 100 and 50 give 150 in each record.
            return
                (from declaracao in NotaFiscalEletronicaEntradaImportacao.Itens.OfType<IItemDocumentoFiscalProdutoImportacao>().SelectMany(itens => itens.Declaracoes).GroupBy(declaracao => declaracao.Numero)
                 select
                     Registro58.Criar()
                     .ComNumeroDocumentoImportacao(declaracao.Key)
                     .ComValorPisImportacao(NotaFiscalEletronicaEntradaImportacao.TotalPis)
                     .ComValorCofinsImportacao(NotaFiscalEletronicaEntradaImportacao.TotalCofins)
                     .ComNumeroConcessorioDrawback(declaracao.FirstOrDefault().Adicoes.FirstOrDefault()?.NumeroDrawback)
                     .ComValorTotalServico(NotaFiscalEletronicaEntradaImportacao.Itens.OfType<IItemDocumentoFiscalProdutoImportacao>().Sum(item => item.Valor))
                     .ComValorBcPis(NotaFiscalEletronicaEntradaImportacao.TotalBaseCalculoPis)
                     .ComValorBcCofins(NotaFiscalEletronicaEntradaImportacao.TotalBaseCalculoCofins)
                     .ComLocalExecucaoServico(declaracao.FirstOrDefault().LocalDesembaraco)).ToList();
        }
        #endregion

        #region Métodos estáticos
        /// <summary>
        /// The note starts null, which makes CriarRegistros58 return no records until it is set.
        /// </summary>
        public static Registro58Builder Criar()
        {
            return new Registro58Builder();
        }

        public virtual Registro58Builder ComNotaFiscalEletronicaEntradaImportacao(NotaFiscalEletronicaEntradaImportacao notafiscaleletronicaentradaimportacao)
        {
            NotaFiscalEletronicaEntradaImportacao = notafiscaleletronicaentradaimportacao;
            return Build();
        }
        #endregion
    }
}
