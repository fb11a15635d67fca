/*
 * Turns the service items of a fiscal document into Svc records for the Fortes Fiscal accounting
 * file. One shared builder comes from GetInstance and is filled by ComParametros and
 * ComDocumentoFiscal. Build then reads both properties, keeps only items implementing
 * IItemDocumentoFiscalServico, and maps each one to a Svc that combines company data from the
 * parameters with the item's ISS, PIS and COFINS data. Because the instance is shared, values set
 * by one caller stay in place for the next until they are replaced.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ArquivosContabilidade;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesMunicipal;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.NotasFiscaisVendaConsumidor;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.FortesFiscal.Builders.DocumentosFiscais.NotaFiscaisVendaConsumidor
{
    #region snippet_ServicosNotaFiscalVendaConsumidorBuilder

    public class ServicosNotaFiscalVendaConsumidorBuilder
    {
        #region Attributes

        /// <summary>
        /// Holds the single shared builder, created on the first GetInstance call.
        /// </summary>
        private static ServicosNotaFiscalVendaConsumidorBuilder instance;
        
        #endregion Attributes

        #region Constructors

        /// <summary>
        /// Private, so instances come only from GetInstance.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private ServicosNotaFiscalVendaConsumidorBuilder()
        {

        }

        #endregion Constructors

        #region Properties Accessors

        /// <summary>
        /// Documento fiscal
        /// </summary>
        public virtual DocumentoFiscal DocumentoFiscal { get; protected set; }

        /// <summary>
        /// Parametros
        /// </summary>
        public virtual ParametrosArquivoContabilidade Parametros { get; protected set; }

        #endregion Properties Accessors

        #region Methods

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ServicosNotaFiscalVendaConsumidorBuilder GetInstance()
        {
            // The first call creates the instance and later calls return that same object, so its
            // DocumentoFiscal and Parametros carry over between uses.
            return instance ?? (instance = new ServicosNotaFiscalVendaConsumidorBuilder());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ServicosNotaFiscalVendaConsumidorBuilder ComParametros(ParametrosArquivoContabilidade parametros)
        {
            // Returns the same builder so calls can be chained. Both properties must be set before
            // Build, which dereferences them with no null check.
            this.Parametros = parametros;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ServicosNotaFiscalVendaConsumidorBuilder ComDocumentoFiscal(DocumentoFiscal documentoFiscal)
        {
            this.DocumentoFiscal = documentoFiscal;
            return this;
        }

        #endregion Methods

        /// <summary>
        /// Items that are not services are skipped, so a document with no service items gives no
        /// records. Each Com call returns a Svc that is assigned back to svc, so the record
        /// returned is the result of the last call in the chain.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual IEnumerable<Svc> Build() => DocumentoFiscal.Itens.OfType<IItemDocumentoFiscalServico>().Select(servico =>
        {
            var svc = Svc.Criar();
            // The municipality code comes from the principal national address of the company, read
            // from the parameters as Emitente. It is the same for every item.
            svc = svc.ComMunicipioEmpresa(Parametros.ObterEmpresa().To<Emitente>().Carteira.EnderecoPrincipalNacional.Municipio.CodigoIbge);
            svc = svc.ComRegimeTributario(Parametros.FortesFiscal.RegimeTributario);
            svc = svc.ComServico(servico.Servico.CodigoInterno);
            svc = svc.ComValorServico(servico.TotalLiquido);
            svc = svc.ComTipoTributacaoIss(servico.ISS.TipoTributacaoIss);
            svc = svc.ComCstCofins(servico.COFINS.CstPISCOFINS.Codigo);
            svc = svc.ComCstPis(servico.PIS.CstPISCOFINS.Codigo);
            svc = svc.ComAliquotaInss(servico.ISS.AliquotaInss);
            // INSS withheld and its base are reported only when the item's INSS rate is above
            // zero. With a rate of 0 both are written as 0, and with any positive rate the item's
            // own amounts pass through.
            svc = svc.ComInssRetido(servico.ISS.AliquotaInss > 0 ? servico.InssRetido : 0);
            svc = svc.ComBaseCalculoInss(servico.ISS.AliquotaInss > 0 ? servico.ValorParaCalculoBaseImposto : 0);
            // The subcontractor, special-insured and judicial-process INSS fields are always
            // written as zero, and the accounting code below as null.
            svc = svc.ComInssRetidoSubcontratados(0);
            svc = svc.ComAliquotaServicoPrestadoSeguradoEspecial15Anos(0);
            svc = svc.ComInssServicoPrestadoSeguradoEspecial15Anos(0);
            svc = svc.ComValorAdicionalServicoPrestadoSeguradoEspecial15Anos(0);
            svc = svc.ComAliquotaServicoPrestadoSeguradoEspecial20Anos(0);
            svc = svc.ComInssServicoPrestadoSeguradoEspecial20Anos(0);
            svc = svc.ComValorAdicionalServicoPrestadoSeguradoEspecial20Anos(0);
            svc = svc.ComAliquotaServicoPrestadoSeguradoEspecial25Anos(0);
            svc = svc.ComInssServicoPrestadoSeguradoEspecial25Anos(0);
            svc = svc.ComValorAdicionalServicoPrestadoSeguradoEspecial25Anos(0);
            svc = svc.ComValorPrincipalNaoRetidoProcessoAdministrativoJudicial(0);
            svc = svc.ComValorAdicionalNaoRetidoProcessoAdministrativoJudicial(0);
            svc = svc.ComCodigoContabil(null);
            svc = svc.ComAtividade(servico.Servico.CodigoAtividade.Codigo.ToString());
            svc = svc.ComNaturezaTributacaoIss(servico.ISS.NaturezaTributacaoIss);

            servico.ISS.ToDo<IISSNormal>(iss =>
            {
                svc = svc.ComBaseCalculo(iss.ValorBaseCalculo);
                svc = svc.ComAliquota(iss.Percentual);
                svc = svc.ComImposto(iss.ValorIss);
            });

            servico.COFINS.ToDo<IPISCOFINSTributado>(cofins =>
            {
                svc = svc.ComBaseCalculoCofins(cofins.ValorBaseCalculo);
            });

            servico.COFINS.ToDo<IPisCofinsNaturezaReceita>(cofins =>
            {
                svc = svc.ComNaturezaReceitaCofins(cofins.NaturezaReceita.Codigo);
            });

            servico.PIS.ToDo<IPISCOFINSTributado>(pis =>
            {
                svc = svc.ComBaseCalculoPis(pis.PercentualBaseCalculo);
            });

            servico.PIS.ToDo<IPisCofinsNaturezaReceita>(pis =>
            {
                svc = svc.ComNaturezaReceitaPis(pis.NaturezaReceita.Codigo);
            });

            return svc;
        }).ToListEmptyWhenNull();
    }

    #endregion snippet_ServicosNotaFiscalVendaConsumidorBuilder
}
