/*
 * Maps service items from fiscal output documents into per-item records for an accounting export
 * file. Callers take the single shared builder from GetInstance, store the item sequence with
 * ComItens and the file parameters with ComParametros, then call Build. Build turns each item into
 * one record by chaining setters on Its.Criar(). Item values fill the totals, taxes and service
 * code, while the tax regime and the company's state and municipality come from the parameters.
 * Both setters must run before Build, because Build reads only the stored properties.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ArquivosContabilidade;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesMunicipal;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ProdutosServicosHistorico;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.SaidasServicos;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.FortesFiscal.Builders.DocumentosFiscais.SaidasServicos
{
    /// <summary>
    /// Holds its inputs as instance state on one shared object, so values set by one caller stay in
    /// place until the next ComItens or ComParametros call replaces them.
    /// </summary>
    public class ItensSaidasServicosBuilder
    {
        #region Campos

        /// <summary>
        /// Created on the first GetInstance call and reused by every later call.
        /// </summary>
        private static ItensSaidasServicosBuilder _itensSaidasServicosBuilder;

        #endregion

        #region Construtores

        /// <summary>
        /// Private so instances come only from GetInstance.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private ItensSaidasServicosBuilder()
        { }

        #endregion

        #region Propriedades

        /// <summary>
        /// Source sequence for Build; if it is still null, Select throws ArgumentNullException.
        /// </summary>
        public virtual IEnumerable<IItemDocumentoFiscalServico> Itens { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }

        /// <summary>
        /// Read once for each item, so it must be set before Build runs.
        /// </summary>
        public virtual ParametrosArquivoContabilidade Parametros { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }

        #endregion

        #region Métodos Públicos

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ItensSaidasServicosBuilder GetInstance()
        {
            // The first call assigns the field inside the null-coalescing expression, and later
            // calls return that same instance.
            return _itensSaidasServicosBuilder ?? (_itensSaidasServicosBuilder = new ItensSaidasServicosBuilder());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ItensSaidasServicosBuilder ComItens(IEnumerable<IItemDocumentoFiscalServico> itens)
        {
            Itens = itens;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ItensSaidasServicosBuilder ComParametros(ParametrosArquivoContabilidade parametros)
        {
            Parametros = parametros;
            return this;
        }

        /// <summary>
        /// Produces one record per item in source order; an empty Itens gives no records.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual IEnumerable<Its> Build()
        {
            return Itens
                .Select(a =>
                {
                    // Values with no source are passed as null or decimal.Zero. The PIS and COFINS
                    // base falls back to zero, and their revenue nature to 0, when the item's tax
                    // does not convert to the tributado or natureza-receita type. The activity
                    // code is null when the product is not a ServicoHistorico. ObterEmpresa is
                    // called three times per item to fill UF, municipality and company
                    // municipality.
                    var its = Its.Criar()
                        .ComRegimeTributario(Parametros.FortesFiscal.RegimeTributario)
                        .ComValorBruto(a.TotalBruto)
                        .ComAtividade(a.ProdutoServico.To<ServicoHistorico>()?.CodigoAtividade.Codigo.ToString())
                        .ComServicos(a.Total)
                        .ComTipoTributacaoIss(a.ISS.TipoTributacaoIss)
                        .ComUf(Parametros.ObterEmpresa().Carteira.EnderecoPrincipalNacional.Municipio.Uf.Sigla)
                        .ComMunicipio(Parametros.ObterEmpresa().Carteira.EnderecoPrincipalNacional.Municipio.CodigoIbge)
                        .ComNaturezaServicos(null)
                        .ComCodigoServico(a.ProdutoServico.CodigoInterno)
                        .ComCstPis(a.PIS.CstPISCOFINS.Codigo)
                        .ComBaseCalculoPis(a.PIS.To<IPISCOFINSTributado>()?.ValorBaseCalculo ?? decimal.Zero)
                        .ComCstCofins(a.COFINS.CstPISCOFINS.Codigo)
                        .ComBaseCalculoCofins(a.COFINS.To<IPISCOFINSTributado>()?.ValorBaseCalculo ?? decimal.Zero)
                        .ComCodigoObra(null)
                        .ComNaturezaReceitaPis(a.PIS.To<IPisCofinsNaturezaReceita>()?.NaturezaReceita.Codigo ?? 0)
                        .ComNaturezaReceitaCofins(a.COFINS.To<IPisCofinsNaturezaReceita>()?.NaturezaReceita.Codigo ?? 0)
                        .ComValorDescontos(a.TotalDesconto)
                        .ComValorDeducoes(a.TotalDeducoes)
                        .ComSubtotal(a.TotalLiquido)
                        .ComCodigoContabil(null)
                        .ComBaseCalculoInss(a.ValorParaCalculoBaseImposto)
                        .ComAliquotaInss(a.ISS.AliquotaInss)
                        .ComInssRetido(a.InssRetido)
                        .ComInssRetidoSubcontratados(decimal.Zero)
                        .ComInssServicoPrestadoSeguradoEspecial15Anos(decimal.Zero)
                        .ComAliquotaServicoPrestadoSeguradoEspecial15Anos(decimal.Zero)
                        .ComValorAdicionalServicoPrestadoSeguradoEspecial15Anos(decimal.Zero)
                        .ComInssServicoPrestadoSeguradoEspecial20Anos(decimal.Zero)
                        .ComAliquotaServicoPrestadoSeguradoEspecial20Anos(decimal.Zero)
                        .ComValorAdicionalServicoPrestadoSeguradoEspecial20Anos(decimal.Zero)
                        .ComInssServicoPrestadoSeguradoEspecial25Anos(decimal.Zero)
                        .ComAliquotaServicoPrestadoSeguradoEspecial25Anos(decimal.Zero)
                        .ComValorAdicionalServicoPrestadoSeguradoEspecial25Anos(decimal.Zero)
                        .ComValorAdicionalInss(decimal.Zero)
                        .ComValorPrincipalNaoRetidoProcessoAdministrativoJudicial(decimal.Zero)
                        .ComValorAdicionalNaoRetidoProcessoAdministrativoJudicial(decimal.Zero)
                        .ComMunicipioEmpresa(Parametros.ObterEmpresa().Carteira.EnderecoPrincipalNacional.Municipio.CodigoIbge)
                        .ComNaturezaTributacaoIss(a.ISS.NaturezaTributacaoIss);

                    // Rate and base-reduction percentage are set only through this callback for
                    // IISSNormal, so other ISS kinds leave them unset. The lambda reassigns the
                    // captured its, which is why the value returned below includes them.
                    a.ISS.ToDo<IISSNormal>(iss => its = its
                        .ComAliquota(iss.Percentual)
                        .ComReducaoIss(iss.PercentualReducaoBaseCalculo));

                    // Returns the record after any ISS rate has been applied.
                    return its;
                })
                .ToListEmptyWhenNull();
        }

        #endregion
    }
}
