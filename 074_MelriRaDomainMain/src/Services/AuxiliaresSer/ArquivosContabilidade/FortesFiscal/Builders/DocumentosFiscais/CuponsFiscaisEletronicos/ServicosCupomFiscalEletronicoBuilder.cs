/*
 * Turns each service item of an electronic fiscal coupon into one Sce record for the accounting
 * file. The single instance returned by GetInstance stores the coupon and the parameters; every
 * caller shares them. Callers must set both through ComCupomFiscalEletronico and ComParametros
 * before Build, because Build reads them without a null check. Build copies the company's IBGE
 * municipality code, the tax regime, the item's value and its ISS, PIS, COFINS and INSS data onto
 * a new Sce per item.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.CuponsFiscaisEletronicos;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ArquivosContabilidade;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesMunicipal;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.FortesFiscal.Builders.DocumentosFiscais.CuponsFiscaisEletronicos
{
    public class ServicosCupomFiscalEletronicoBuilder
    {

        #region Singleton
        [MethodImpl(MethodImplOptions.NoInlining)]
        private ServicosCupomFiscalEletronicoBuilder()
        { }

        /// <summary>
        /// Created lazily on the first GetInstance call and then reused, so values set by one
        /// caller stay for the next until replaced.
        /// </summary>
        private static ServicosCupomFiscalEletronicoBuilder _instance;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ServicosCupomFiscalEletronicoBuilder GetInstance()
        {
            return _instance ?? (_instance = new ServicosCupomFiscalEletronicoBuilder());
        }
        #endregion

        #region Propriedades

        /// <summary>
        /// Read by Build for the item list; set only through ComCupomFiscalEletronico.
        /// </summary>
        public virtual CupomFiscalEletronico CupomFiscalEletronico { [MethodImpl(MethodImplOptions.NoInlining)] get;[MethodImpl(MethodImplOptions.NoInlining)] protected set; }
        /// <summary>
        /// Supplies the company, whose main national address gives the municipality code, and the
        /// tax regime written on every record.
        /// </summary>
        public virtual ParametrosArquivoContabilidade Parametros { [MethodImpl(MethodImplOptions.NoInlining)] get;[MethodImpl(MethodImplOptions.NoInlining)] protected set; }

        #endregion

        #region Métodos

        /// <summary>
        /// Returns the same instance so the setters can be chained before Build.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ServicosCupomFiscalEletronicoBuilder ComCupomFiscalEletronico(CupomFiscalEletronico cupomFiscalEletronico)
        {
            this.CupomFiscalEletronico = cupomFiscalEletronico;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ServicosCupomFiscalEletronicoBuilder ComParametros(ParametrosArquivoContabilidade parametros)
        {
            this.Parametros = parametros;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual IEnumerable<Sce> Build()
        {
            // OfType keeps only items implementing IItemDocumentoFiscalServico, so a coupon with
            // no service items yields no records.
            return CupomFiscalEletronico.Itens.OfType<IItemDocumentoFiscalServico>().Select(a =>
            {
                // The special-insured INSS fields, the subcontractor retention and the
                // judicial-process values are always written as 0, and the accounting code is
                // written as null. When To finds no revenue-nature interface, the revenue nature
                // becomes 0.
                var sce = Sce.Criar()
                    .ComMunicipioEmpresa(Parametros.ObterEmpresa().Carteira.EnderecoPrincipalNacional.Municipio.CodigoIbge)
                    .ComRegimeTributario(Parametros.FortesFiscal.RegimeTributario)
                    .ComCodigoServico(a.Servico.CodigoInterno)
                    .ComValorServico(a.TotalLiquido)

                    .ComTipoTributacaoIss(a.ISS.TipoTributacaoIss)
                    .ComNaturezaTributacaoIss(a.ISS.NaturezaTributacaoIss)

                    .ComCstCofins(a.COFINS.CstPISCOFINS.Codigo)
                    .ComNaturezaReceitaCofins(a.COFINS.To<IPisCofinsNaturezaReceita>()?.NaturezaReceita.Codigo ?? 0)

                    .ComCstPis(a.PIS.CstPISCOFINS.Codigo)
                    .ComNaturezaReceitaPis(a.PIS.To<IPisCofinsNaturezaReceita>()?.NaturezaReceita.Codigo ?? 0)

                    .ComCodigoContabil(null)
                    .ComBaseCalculoInss(a.ValorParaCalculoBaseImposto)
                    .ComAliquotaInss(a.ISS.AliquotaInss)
                    .ComInssRetido(a.InssRetido)
                    .ComInssRetidoSubcontratados(0)

                    .ComInssServicoPrestadoSeguradoEspecial15Anos(0)
                    .ComAliquotaServicoPrestadoSeguradoEspecial15Anos(0)
                    .ComValorAdicionalServicoPrestadoSeguradoEspecial15Anos(0)
                    .ComInssServicoPrestadoSeguradoEspecial20Anos(0)
                    .ComAliquotaServicoPrestadoSeguradoEspecial20Anos(0)
                    .ComValorAdicionalServicoPrestadoSeguradoEspecial20Anos(0)
                    .ComInssServicoPrestadoSeguradoEspecial25Anos(0)
                    .ComAliquotaServicoPrestadoSeguradoEspecial25Anos(0)
                    .ComValorAdicionalServicoPrestadoSeguradoEspecial25Anos(0)
                    .ComValorPrincipalNaoRetidoProcessoAdministrativoJudicial(0)
                    .ComValorAdicionalNaoRetidoProcessoAdministrativoJudicial(0)

                    .ComAtividade(a.Servico.CodigoAtividade.Codigo.ToString());

                a.COFINS.ToDo<IPISCOFINSTributado>(cofins => sce = sce.ComBaseCalculoCofins(cofins.ValorBaseCalculo));
                a.PIS.ToDo<IPISCOFINSTributado>(pis => sce = sce.ComBaseCalculoPis(pis.ValorBaseCalculo));

                // The ISS base, rate, tax amount and base reduction are filled in only for the
                // normal ISS type; otherwise those fields stay as Sce.Criar left them.
                a.ISS.ToDo<IISSNormal>(iss =>
                {
                    sce = sce.ComBaseCalculo(iss.ValorBaseCalculo)
                        .ComAliquota(iss.Percentual)
                        .ComImposto(iss.ValorIss)
                        .ComReducao(iss.PercentualReducaoBaseCalculo);
                });

                // Each item maps to exactly one record, so the result has as many entries as there
                // are service items.
                return sce;
            }).ToListEmptyWhenNull();
        }
        #endregion
    }
}
