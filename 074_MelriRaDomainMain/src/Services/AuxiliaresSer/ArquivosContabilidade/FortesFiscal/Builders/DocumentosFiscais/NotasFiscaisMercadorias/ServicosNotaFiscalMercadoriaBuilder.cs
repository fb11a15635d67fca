/*
 * Turns the service items of a fiscal document into Svn records for the Fortes Fiscal accounting
 * export. A caller takes the shared instance from GetInstance, sets the document with
 * ComDocumentoFiscal and the parameters with ComParametros, then calls Build. Both must be set
 * first, because Build reads them directly. Each item that implements IItemDocumentoFiscalServico
 * yields one Svn, built from fixed values, the item's totals and its ISS, PIS and COFINS data.
 * Items of any other kind are skipped.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ArquivosContabilidade;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesMunicipal;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ProdutosServicosHistorico;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.NotasFiscaisMercadoria;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.FortesFiscal.Builders.DocumentosFiscais.NotasFiscaisMercadorias
{
    /// <summary>
    /// Fluent builder kept as one process-wide instance, so the document and parameters set by one
    /// caller stay on it until the next caller replaces them.
    /// </summary>
    public class ServicosNotaFiscalMercadoriaBuilder
    {
        #region Fields

        /// <summary>
        /// Filled on the first GetInstance call and then reused for the life of the process.
        /// </summary>
        private static ServicosNotaFiscalMercadoriaBuilder _Instance;

        #endregion
        #region Constructors

        /// <summary>
        /// Private, so instances come only from GetInstance.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private ServicosNotaFiscalMercadoriaBuilder()
        {
        }

        #endregion
        #region Properties

        public virtual DocumentoFiscal DocumentoFiscal { [MethodImpl(MethodImplOptions.NoInlining)]get; [MethodImpl(MethodImplOptions.NoInlining)]protected set; }

        public virtual ParametrosArquivoContabilidade Parametros { [MethodImpl(MethodImplOptions.NoInlining)]get; [MethodImpl(MethodImplOptions.NoInlining)]protected set; }

        #endregion
        #region Public Static Methods

        /// <summary>
        /// Creates the instance on the first call and returns that same object on every later call.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ServicosNotaFiscalMercadoriaBuilder GetInstance()
        {
            return _Instance ?? (_Instance = new ServicosNotaFiscalMercadoriaBuilder());
        }

        #endregion
        #region Public Virtual Methods

        /// <summary>
        /// Stores the document and returns the same builder so calls can be chained. Build reads
        /// its Itens.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ServicosNotaFiscalMercadoriaBuilder ComDocumentoFiscal(DocumentoFiscal documentoFiscal)
        {
            this.DocumentoFiscal = documentoFiscal;
            return this;
        }

        /// <summary>
        /// Stores the parameters. Build uses only their FortesFiscal.RegimeTributario.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ServicosNotaFiscalMercadoriaBuilder ComParametros(ParametrosArquivoContabilidade parametros)
        {
            this.Parametros = parametros;
            return this;
        }

        /// <summary>
        /// Filters the document's items by IItemDocumentoFiscalServico and maps each to one Svn. A
        /// document with no service items gives no Svn.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual IEnumerable<Svn> Build()
        {
            return this.DocumentoFiscal.Itens.OfType<IItemDocumentoFiscalServico>().Select(item => {
                // Starts with values taken straight from the item: its net total becomes the
                // service value and its tax base becomes the calculation base. The PIS/COFINS
                // credit CST is always "50", and the non-cumulative base is always zero.
                var svn = Svn.Criar().
                              ComRegimeTributario(Parametros.FortesFiscal.RegimeTributario).
                              ComServico(item.ProdutoServico.CodigoInterno).
                              ComValorServico(item.TotalLiquido).
                              ComBaseCalculo(item.ValorParaCalculoBaseImposto).
                              ComCstCofins(item.COFINS.CstPISCOFINS.Codigo).
                              ComCstPis(item.PIS.CstPISCOFINS.Codigo).
                              ComCstCreditoCofinsPis("50").
                              ComBaseCalculoCofinsPisNaoCumulativos(decimal.Zero);

                //Inicio - Colocar aqui por causa do pis natureza reciva SICOD-1950
                var naturezaCodigoCofins = item.COFINS.To<IPisCofinsNaturezaReceita>()?.NaturezaReceita.Codigo ?? 0;
                svn = svn.ComNaturezaReceitaCofins(naturezaCodigoCofins);

                // As with COFINS above, To returns null when the tax is not an
                // IPisCofinsNaturezaReceita, and ?? turns that into revenue nature code 0.
                var naturezaCodigoPis = item.PIS.To<IPisCofinsNaturezaReceita>()?.NaturezaReceita.Codigo ?? 0;
                // The accounting code is fixed, and the INSS base reuses the item's tax base.
                // Every special-insured and judicial-process INSS field is zero. item.Servico must
                // be a ServicoHistorico, or the cast for the activity code throws
                // InvalidCastException.
                svn = svn.ComNaturezaReceitaPis(naturezaCodigoPis).
                //Fim - Colocar aqui por causa do pis natureza reciva SICOD-1950
                          ComCodigoContabil("4.1.1.1.01.001").
                          ComBaseCalculoInss(item.ValorParaCalculoBaseImposto).
                          ComAliquotaInss(item.ISS.AliquotaInss).
                          ComInssRetido(item.InssRetido).
                          ComInssRetidoSubcontratados(decimal.Zero).
                          ComInssServicoPrestadoSeguradoEspecial15Anos(decimal.Zero).
                          ComAliquotaServicoPrestadoSeguradoEspecial15Anos(decimal.Zero).
                          ComValorAdicionalServicoPrestadoSeguradoEspecial15Anos(decimal.Zero).
                          ComInssServicoPrestadoSeguradoEspecial20Anos(decimal.Zero).
                          ComAliquotaServicoPrestadoSeguradoEspecial20Anos(decimal.Zero).
                          ComValorAdicionalServicoPrestadoSeguradoEspecial20Anos(decimal.Zero).
                          ComInssServicoPrestadoSeguradoEspecial25Anos(decimal.Zero).
                          ComAliquotaServicoPrestadoSeguradoEspecial25Anos(decimal.Zero).
                          ComValorAdicionalServicoPrestadoSeguradoEspecial25Anos(decimal.Zero).
                          ComValorAdicionalInss(decimal.Zero).
                          ComValorPrincipalNaoRetidoProcessoAdministrativoJudicial(decimal.Zero).
                          ComValorAdicionalNaoRetidoProcessoAdministrativoJudicial(decimal.Zero).
                          ComAtividade(((ServicoHistorico)item.Servico).CodigoAtividade.Codigo.ToString());

                // The callback takes an IISSNormal, so the rate, tax value and base reduction are
                // set only for normal ISS. Each callback reassigns the captured svn, so its values
                // are part of what is returned below.
                item.ISS.ToDo<IISSNormal>(iss => {
                    svn = svn.ComAliquota(iss.Percentual).
                              ComImposto(iss.ValorIss).
                              ComReducaoIss(iss.PercentualReducaoBaseCalculo);
                });

                // An ad valorem COFINS supplies its calculation base, and a per-unit COFINS
                // supplies its unit value. The per-unit block runs second, so its value wins if
                // both apply.
                item.COFINS.ToDo<IPISCOFINSTributado>(cofins => {
                    svn = svn.ComBaseCalculoCofins(cofins.ValorBaseCalculo);
                });

                item.COFINS.ToDo<IPISCOFINSPorUnidade>(cofins => {
                    svn = svn.ComBaseCalculoCofins(cofins.ValorUnidade);
                });

                item.PIS.ToDo<IPISCOFINSTributado>(pis => {
                    svn = svn.ComBaseCalculoCofins(pis.ValorBaseCalculo);
                });

                item.PIS.ToDo<IPISCOFINSPorUnidade>(pis => {
                    svn = svn.ComBaseCalculoCofins(pis.ValorUnidade);
                });

                return svn;
            }).ToListEmptyWhenNull();
        }

        #endregion
    }
}
