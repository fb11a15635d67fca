/*
 * Maps the service line items of an incoming fiscal document to Ies records for the Fortes Fiscal
 * accounting file. Callers take the shared instance from GetInstance, set the items and the
 * parameters through the fluent setters, and then call Build. Build turns each item into one Ies,
 * keeping the order of the items. Both inputs stay on the shared instance after Build, so each use
 * should set both again before building.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ArquivosContabilidade;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesMunicipal;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.EntradasServicos;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.FortesFiscal.Builders.DocumentosFiscais.EntradasServicos
{
    public class ItensEntradasServicosBuilder
    {
        // Instância da classe
        private static ItensEntradasServicosBuilder _instance;

        // Propriedades
        public virtual IEnumerable<IItemDocumentoFiscalServico> Itens { get; protected set; }
        public virtual ParametrosArquivoContabilidade Parametros { get; protected set; }

        // Construtor de inicialização
        private ItensEntradasServicosBuilder()
        {
        }

        // Métodos da classe
        public static ItensEntradasServicosBuilder GetInstance()
        {
            // The instance is created on the first call and returned to every later caller, so the
            // Itens and Parametros set by one caller remain on it for the next.
            return _instance ?? (_instance = new ItensEntradasServicosBuilder());
        }

        /// <summary>
        /// Only the reference is stored here; the sequence is first enumerated when Build runs.
        /// </summary>
        public virtual ItensEntradasServicosBuilder ComItens(IEnumerable<IItemDocumentoFiscalServico> itens)
        {
            Itens = itens;
            return this;
        }

        /// <summary>
        /// Parametros supplies the company whose main national address gives the IBGE municipality
        /// code written on every item.
        /// </summary>
        public virtual ItensEntradasServicosBuilder ComParametros(ParametrosArquivoContabilidade parametros)
        {
            Parametros = parametros;
            return this;
        }

        /// <summary>
        /// Itens must be set before this call, because a null sequence makes Select throw
        /// ArgumentNullException. Parametros is read once per item, so a missing Parametros only
        /// fails when Itens has at least one element.
        /// </summary>
        public virtual IEnumerable<Ies> Build()
        {
            // Services and subtotal both take the item's Total. The rate falls back to zero when
            // the item's ISS cannot be read as IISSNormal. The construction flag and the special
            // INSS fields are fixed at false, null or zero.
            return Itens.Select(a => Ies.Criar()
                .ComValorBruto(a.TotalBruto)
                .ComConstrucaoCivil(false)
                .ComTipoTributacaoIss(a.ISS.TipoTributacaoIss)
                .ComServicos(a.Total)
                .ComAliquota(HelperObject.To<IISSNormal>(a.ISS)?.Percentual ?? decimal.Zero)
                .ComCodigoServico(a.ProdutoServico.CodigoInterno)
                .ComNaturezaCredito(null)
                .ComCstCreditoCofinsPis(null)
                .ComBaseCalculoCofinsPisNaoCumulativo(decimal.Zero)
                .ComCodigoObra(null)
                .ComValorDescontos(a.TotalDesconto)
                .ComValorDeducoes(a.TotalDeducoes)
                .ComSubtotal(a.Total)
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
                .ComNaturezaTributacaoIss(a.ISS.NaturezaTributacaoIss))
                .ToListEmptyWhenNull();
        }
    }
}
