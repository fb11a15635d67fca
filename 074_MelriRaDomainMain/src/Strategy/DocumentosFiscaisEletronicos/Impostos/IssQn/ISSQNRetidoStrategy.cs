/*
 * Maps a service item whose ISS is of the Retido kind onto an IISSQNFacade. Instanciar first
 * checks that the item is a TISS and that its ISS passes IsExactlyObject for ISSRetido or
 * ISSRetidoDigitado, returning null if either check fails. If both pass, it fills this strategy's
 * fluent factory and returns itself. Obter then turns the factory into the facade, so it depends
 * on Instanciar having run and succeeded.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesMunicipal;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting;

namespace MelriRa.Domain.Main.Strategy.DocumentosFiscaisEletronicos.Impostos.IssQn
{
    public class ISSQNRetidoStrategy<TISS> : Strategy<TISS, IISSQNFacade> where TISS : IItemDocumentoFiscalServico
    {
        private readonly ISSQNFacadeFactory _issqNFacadeFactory = FluentFactory<ISSQNFacadeFactory>.Init();

        public ISSQNRetidoStrategy(object @class) : base(@class)
        {
        }

        public override IStrategy<IISSQNFacade> Instanciar()
        {
            if (Class.IsNot<TISS>())
                return null;
            if (!((Class.ISS.IsExactlyObject<ISSRetido>())||(Class.ISS.IsExactlyObject<ISSRetidoDigitado>())))
                return null;

            // Only base, rate and value need the IISSRetido cast. The municipality IBGE code,
            // activity code and the exigibilidade and incentive indicators come from the item and
            // its ISS directly.
            _issqNFacadeFactory
                .SetarValorBaseCalculo(((IISSRetido)Class.ISS).ValorBaseCalculo)
                .SetarPercentual(((IISSRetido)Class.ISS).Percentual)
                .SetarValor(((IISSRetido)Class.ISS).ValorIss)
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
