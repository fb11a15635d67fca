/*
 * Turns each product item of one fiscal document into an Ivc record of ICMS, PIS and COFINS data
 * for the Fortes Fiscal accounting file. Every caller of GetInstance gets the same builder, so the
 * parameters and document set through the two Com methods are shared state. ComParametros and
 * ComDocumentosFiscais must run before Build, which reads both. Items that are not
 * IItemDocumentoFiscalProduto are skipped.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ArquivosContabilidade;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.NotasFiscaisVendaConsumidor;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.RegimesTributario;
using System.Collections.Generic;
using System.Linq;
using IVc = MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.NotasFiscaisVendaConsumidor.Ivc;
using IPISCOFINSMonofasico = MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTPISCOFINS.IPISCOFINSMonofasico;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.FortesFiscal.Builders.DocumentosFiscais.NotaFiscaisVendaConsumidor
{
    public class IcmsNotaFiscalVendaConsumidorBuilder
    {
        /// <summary>
        /// Created on the first GetInstance call and reused after that, so values set by one caller
        /// stay in place for the next caller until they are overwritten.
        /// </summary>
        private static IcmsNotaFiscalVendaConsumidorBuilder _builder;

        public virtual DocumentoFiscal DocumentoFiscal { get; protected set; }
        public virtual ParametrosArquivoContabilidade Parametros { get; protected set; }

        private IcmsNotaFiscalVendaConsumidorBuilder()
        { }

        public static IcmsNotaFiscalVendaConsumidorBuilder GetInstance()
        {
            return _builder ?? (_builder = new IcmsNotaFiscalVendaConsumidorBuilder());
        }

        public virtual IcmsNotaFiscalVendaConsumidorBuilder ComParametros(ParametrosArquivoContabilidade parametros)
        {
            Parametros = parametros;

            return this;
        }

        public virtual IcmsNotaFiscalVendaConsumidorBuilder ComDocumentosFiscais(DocumentoFiscal documentoFiscal)
        {
            DocumentoFiscal = documentoFiscal;

            return this;
        }

        /// <summary>
        /// Yields one Ivc per product item. A null DocumentoFiscal or Parametros makes the lambda
        /// fail when it dereferences them.
        /// </summary>
        public virtual IEnumerable<IVc> Build()
        {
            return HelperIEnumerable.ToListEmptyWhenNull(DocumentoFiscal.Itens.OfType<IItemDocumentoFiscalProduto>().Select(a =>
            {
                // The Simples Nacional flag is true when the emitter's regime is SimplesNacional,
                // SimplesNacionalMei or SimplesNacionalMe. Debited ICMS is always zero here.
                IVc ivc = IVc.Criar()
                    .ComSimplesNacional(HelperObject.Is<SimplesNacional>(HelperObject.To<Emitente>(Parametros.ObterEmpresa()).RegimeTributario) || HelperObject.Is<SimplesNacionalMei>(HelperObject.To<Emitente>(Parametros.ObterEmpresa()).RegimeTributario) || HelperObject.Is<SimplesNacionalMe>(HelperObject.To<Emitente>(Parametros.ObterEmpresa()).RegimeTributario))
                    .ComUf(Parametros.ObterEmpresa().Carteira.EnderecoPrincipalNacional.Municipio.Uf.Sigla)
                    .ComCfop(a.OperacaoFiscal.Cfop.Codigo)
                    .ComValor(a.Total)
                    .ComValorIcmsDebitado(decimal.Zero)
                    .ComIsentasIcms(HelperObject.Is<IPercentualNaoTributado>(a.Percentual) ? a.ValorParaCalculoBaseImposto : decimal.Zero)
                    .ComSubstituicaoIcms(HelperObject.Is<IPercentualSubstituicaoTributaria>(a.Percentual) || HelperObject.Is<IPercentualCobradoAnteriormentePorSubstituicaoTributaria>(a.Percentual))
                    .ComSubstituicaoCofins(HelperObject.Is<IPISCOFINSSubstituicaoTributaria>(a.COFINS))
                    .ComSubstituicaoPisPasep(HelperObject.Is<IPISCOFINSSubstituicaoTributaria>(a.PIS))
                    .ComCsta(a.Percentual.OrigemMercadoria.Codigo)
                    .ComCstb(a.Percentual.SituacaoTributaria.Codigo)
                    .ComCodigoSituacaoTributariaCsosn(a.Percentual.OrigemMercadoria.Codigo)
                    .ComCsosn(a.Percentual.SituacaoTributaria.Codigo)
                    .ComCofinsMonofasico(HelperObject.Is<IPISCOFINSMonofasico>(a.COFINS.CstPISCOFINS))
                    .ComPisMonofasico(HelperObject.Is<IPISCOFINSMonofasico>(a.PIS.CstPISCOFINS));

                // ivc is reassigned inside the callback so the captured variable returned below
                // carries the ICMS base and rate, which are set only through this
                // IPercentualTributado path.
                HelperObject.ToDo<IPercentualTributado>(a.Percentual, icms =>
                {
                    ivc = ivc.ComBaseCalculoIcms(icms.ValorBaseCalculo)
                        .ComAliquotaIcms(icms.PercentualIcms);
                });

                return ivc;
            }));
        }
    }
}
