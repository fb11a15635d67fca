/*
 * Maps one import declaration onto an item facade. The constructor copies the declaration's fields
 * into a fluent factory, and Obter creates the facade from that configured factory.
 */
namespace MelriRa.Domain.Main.Strategy.DocumentosFiscaisEletronicos
{
    using Aggregates.MovimentacoesAgg.Entradas.Importacoes;
    using Infrastructure.Crosscutting;
    using Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal;
    using Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
    using Infrastructure.Crosscutting.Helper;
    using Infrastructure.Crosscutting.Model.TiposIntermedio;
    using Infrastructure.Crosscutting.Model.TiposViaTransporte;

    public class DiStrategy : Strategy<DeclaracaoImportacao, IDiItemFacade>
    {
        /// <summary>
        /// Each instance has its own factory, and the constructor fills it in. Every call to Obter
        /// runs Criar on that same configured factory.
        /// </summary>
        protected readonly DiItemFacadeFactory DiItemFacadeFactory = FluentFactory<DiItemFacadeFactory>.Init();
        /// <summary>
        /// UF, TipoViaTransporte and TipoIntermedio are dereferenced without null checks, so the
        /// declaration must have all three set.
        /// </summary>
        public DiStrategy(object @class) : base(@class)
        {
            // The AFRMM value is taken only when the transport type is Maritima and is zero
            // otherwise. CNPJ, CPF and third-party UF come only from an intermediary implementing
            // ITipoIntermedioCnpjUf and are empty strings otherwise. The additions are built by a
            // nested AdicaoProcessor from the same declaration.
            DiItemFacadeFactory
               .SetarNumeroDocumentImportacao(Class.Numero)
               .SetarDataRegistro(Class.Data)
               .SetarLocalDesembaraco(Class.LocalDesembaraco)
               .SetarUfDesembaraco(Class.UF.Sigla)
               .SetarDataDesembaraco(Class.DataDesembaraco)
               .SetarTipoTransporteImportacao(Class.TipoViaTransporte.Codigo)
               .SetarValorAfrmm(HelperObject.Is<Maritima>(Class.TipoViaTransporte) ? HelperObject.To<Maritima>(Class.TipoViaTransporte).ValorAFRMM : decimal.Zero)
               .SetarTipoImportacaoIntermediacao(Class.TipoIntermedio.Codigo)
               .SetarCnpj(HelperObject.Is<ITipoIntermedioCnpjUf>(Class.TipoIntermedio) ? HelperObject.To<ITipoIntermedioCnpjUf>(Class.TipoIntermedio).Cnpj : string.Empty)
               .SetarCpf(HelperObject.Is<ITipoIntermedioCnpjUf>(Class.TipoIntermedio) ? HelperObject.To<ITipoIntermedioCnpjUf>(Class.TipoIntermedio).Cpf : string.Empty)
               .SetarUfTerceiro(HelperObject.Is<ITipoIntermedioCnpjUf>(Class.TipoIntermedio) ? HelperObject.To<ITipoIntermedioCnpjUf>(Class.TipoIntermedio).Uf.Sigla : string.Empty)
               .SetarCodigoExportador(Class.CodigoExportador)
               .SetarAdiFacade(new AdicaoProcessor(Class).Obter());
        }
        public override IDiItemFacade Obter()
        {
            return DiItemFacadeFactory.Criar();
        }
    }
}
