/*
 * Handles import-entry NF-e documents. It runs the common NF-e setup, then fills the
 * identification factory with the entry/exit date, NF-e flag, normal note type and expected
 * delivery date.
 */
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas.Importacoes;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.Configuracoes;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using System;

namespace MelriRa.Domain.Main.Strategy.DocumentosFiscaisEletronicos
{
    public class NotaFiscalEletronicaEntradaImportacaoStrategy :
        NotaFiscalEletronicaBaseStrategy<NotaFiscalEletronicaEntradaImportacao>
    {
        public NotaFiscalEletronicaEntradaImportacaoStrategy(
            Object @class,
            IConfiguracaoFacade configuracaoFacade)
            : base(@class, configuracaoFacade)
        {
        }

        public override IStrategy<IDocumentoFiscalBaseFacade> Instanciar()
        {
            // The guard comes before `base.Instanciar`, so a null object or any other type leaves
            // every factory untouched and yields null.
            if (Class.IsNull() || !Class.IsExactlyObject<NotaFiscalEletronicaEntradaImportacao>())
                return null;

            base.Instanciar();

            // Called after the base setup, so these identification values are applied after the
            // ones the base strategies set.
            IdeFacadeFactory.SetarDataHoraSaidaEntrada(ObterDataHoraSaidaEntrada())
                .SetarTipoNfe(true)
                .SetarTipoNotaFiscal(TipoNota.Normal)
                .SetarDataPrevisaoEntrega(Class.DataPrevisaoEntrega);

            return this;
        }
    }
}
