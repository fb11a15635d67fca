/*
 * One strategy serves situation codes 40, 41 and 50, all mapped to the single IICMS40Facade.
 * Instanciar sets origin and the actual code, so the facade can tell the three apart. It also adds
 * relieved ICMS data through the IPercentualDesonerado callback. Obter builds the facade
 * afterwards.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Utils;
using MelriRa.Infrastructure.Crosscutting;

namespace MelriRa.Domain.Main.Strategy.DocumentosFiscaisEletronicos.Impostos.Icms
{
    public class ICMS40ICMS41ICMS50Strategy<TPercentual> : Strategy<TPercentual, IICMS40Facade>
        where TPercentual : IGrupoIcms40Icms41Icms50
    {
        private readonly ICMS40FacadeFactory _iCMS40FacadeFactory = FluentFactory<ICMS40FacadeFactory>.Init();

        public ICMS40ICMS41ICMS50Strategy(object @class) : base(@class)
        {
        }

        public override IStrategy<IICMS40Facade> Instanciar()
        {
            // && binds tighter than ||, so this reads as a null source, or a code that is none of
            // 40, 41 and 50. For example, code 41 fails the second test and the method goes on.
            if (Class.IsNull() ||
                !Class.SituacaoTributaria.Codigo.Equals(40) &&
                !Class.SituacaoTributaria.Codigo.Equals(41) &&
                !Class.SituacaoTributaria.Codigo.Equals(50)) return null;

            _iCMS40FacadeFactory.SetarOrigem(Class.OrigemMercadoria.Codigo)
                .SetarCodigoCSOSNCST(Class.SituacaoTributaria.Codigo);

            Class.ToDo<IPercentualDesonerado>(a =>
            {
                _iCMS40FacadeFactory.SetarImpostoDesonerado(a.ValorICMSDesonerado)
                    .SetarCodigoMotivoImpostoDesonerado(a.MotivoDesoneracaoIcms.Codigo)
                    .SetarIndicadorDesoneracao(a.IndicadorDesoneracao);
            });
            return this;
        }

        public override IICMS40Facade Obter()
        {
            return _iCMS40FacadeFactory.Criar();
        }
    }
}
