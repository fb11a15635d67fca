/*
 * Consumer search panel for the cheque flow: searching and selection come from
 * PainelBuscaConsumidorGenerico, and with PainelCheque as the origin panel the chosen consumer is
 * handed to PainelCheque through IndicarConsumidor.
 */
namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
    using MelriRa.Infrastructure.Crosscutting.Interfaces;
    using MelriRa.Infrastructure.Crosscutting.Mvvm;
    using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
    using Interfaces;
    using Prism.Wpf.Region.Attributes;

    [PainelLocal]
    public class PainelBuscaConsumidorCheque : PainelBuscaConsumidorGenerico<PainelCheque>
    {
        #region Construtores
        public PainelBuscaConsumidorCheque()
        { }

        /// <summary>
        /// Every dependency goes to the generic base unchanged.
        /// </summary>
        public PainelBuscaConsumidorCheque(IEmissorService emissorService, 
            IWService service, 
            IPessoaRepositoryRead pessoaRepositoryRead,
            Seletor<IPainel> seletor) 
            : base(emissorService, service, pessoaRepositoryRead, seletor)
        { }
        #endregion
    }
}
