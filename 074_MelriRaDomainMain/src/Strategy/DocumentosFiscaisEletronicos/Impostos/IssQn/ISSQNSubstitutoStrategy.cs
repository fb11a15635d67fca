/*
 * Maps a service item whose ISS is of the Substituto kind onto an IISSQNFacade. Instanciar
 * rejects, with null, any item that is not a TISS or whose ISS is neither ISSSubstituto nor
 * ISSSubstitutoDigitado. For a matching item it fills this strategy's own fluent factory and
 * returns itself. Obter builds the facade from that factory. The null result lets IssQnProcessor
 * pass over this strategy when the ISS kind differs.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesMunicipal;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting;

namespace MelriRa.Domain.Main.Strategy.DocumentosFiscaisEletronicos.Impostos.IssQn
{
    public class ISSQNSubstitutoStrategy<TISS> : Strategy<TISS, IISSQNFacade> where TISS : IItemDocumentoFiscalServico
    {
        private readonly ISSQNFacadeFactory _issqNFacadeFactory = FluentFactory<ISSQNFacadeFactory>.Init();

        public ISSQNSubstitutoStrategy(object @class) : base(@class)
        {
        }

        public override IStrategy<IISSQNFacade> Instanciar()
        {
            if (Class.IsNot<TISS>())
                return null;
            if (!((Class.ISS.IsExactlyObject<ISSSubstituto>())||(Class.ISS.IsExactlyObject<ISSSubstitutoDigitado>())))
                return null;

            // Base, rate and value come through an IISSSubstituto cast. The occurrence
            // municipality, activity code and the two indicators come from the item and its ISS as
            // they are.
            _issqNFacadeFactory
                .SetarValorBaseCalculo(((IISSSubstituto)Class.ISS).ValorBaseCalculo)
                .SetarPercentual(((IISSSubstituto)Class.ISS).Percentual)
                .SetarValor(((IISSSubstituto)Class.ISS).ValorIss)
                .SetarCodigoMunicipioOcorrencia(Class.CodigoIbgeMunicipioOcorrencia)
                .SetarCodigoAtividade(Class.Servico.CodigoAtividade.Codigo)
                .SetarIndicadorExigibilidade(Class.ISS.IndicadorExigibilidade)
                .SetarIndicadorIncentivoFiscal(Class.ISS.IndicadorIncentivoFiscal);

            return this;
        }

        public override IISSQNFacade Obter()
        {
            return _issqNFacadeFactory.Criar();
        }
    }
}
