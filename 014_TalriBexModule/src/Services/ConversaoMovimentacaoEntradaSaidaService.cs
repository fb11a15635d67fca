/*
 * Runs the movement-data conversion as a fixed chain of steps: objects, movement sequences,
 * movements, Rz records and Farmacia Popular movements. Most steps log a projection message, build
 * a list of persistent records through a dedicated builder service, log a conversion message, and
 * then hand that list back to the same service to be saved. The movement step instead hands both
 * building and saving to a single call. Which steps run depends on the system type: the movement
 * step uses the value passed in, while the other gated steps read the configured type each time
 * they run.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Movimentacoes.Persistents;
using TalriBex.Framework.Services.Dados;
using TalriBex.Framework.Services.Interfaces;
using TalriBex.Framework.Systems.Enums;
using TalriBex.Module.Services.Interfaces;
using TalriBex.Module.Util;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.SequenciaisMovimentacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Objetos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.FarmaciasPopulares;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.RegistrosPafEcf;

namespace TalriBex.Module.Services
{
    public class ConversaoMovimentacaoEntradaSaidaService : IConversaoMovimentacaoEntradaSaidaService
    {
        /// <summary>
        /// Each builder service below is used both to build a list and to save it, while the
        /// message service is used only to record progress text between those calls.
        /// </summary>
        private readonly IConversaoMensagemService _conversaoMensagemService;
        private readonly IMontarObjetoService _montarObjetoService;
        private readonly IMontarSequenciaMovimentacaoService _montarSequenciaMovimentacaoService;
        private readonly IMontarMovimentacaoService _montarMovimentacaoService;
        private readonly IMontarRegistroRzService _montarRegistroRzService;
        private readonly IMontarFarmaciaPopularService _montarFarmaciaPopularService;

        public ConversaoMovimentacaoEntradaSaidaService(IConversaoMensagemService conversaoMensagemService,
            IMontarObjetoService montarObjetoService, IMontarSequenciaMovimentacaoService montarSequenciaMovimentacaoService, IMontarMovimentacaoService montarMovimentacaoService, IMontarRegistroRzService montarRegistroRzService, IMontarFarmaciaPopularService montarFarmaciaPopularService)
        {
            _conversaoMensagemService = conversaoMensagemService;
            _montarObjetoService = montarObjetoService;
            _montarSequenciaMovimentacaoService = montarSequenciaMovimentacaoService;
            _montarMovimentacaoService = montarMovimentacaoService;
            _montarRegistroRzService = montarRegistroRzService;
            _montarFarmaciaPopularService = montarFarmaciaPopularService;
        }

        /// <summary>
        /// Steps are awaited one after another, so each starts only after the previous one has
        /// finished, and an exception from any step ends the run before the later steps. The
        /// parameter reaches only the movement step. For example, with ZenrizoG5 passed in but
        /// ZenrizoWeb configured, objects are skipped, sequences run, movements get true, and the
        /// Rz and Farmacia Popular steps return at once.
        /// </summary>
        public async Task ProcessarConversaoMovimentacoes(TipoSistema tipoSistema)
        {
            await ProcessarConversaoObjeto();
            await ProcessarConversaoSequenciaMovimentacao();
            await ProcessarConversaoMovimentacao(tipoSistema);
            await ProcessarConversaoRegistroRz();
            await ProcessarConversaoMovimentacaoFarmaciaPopular();
        }

        /// <summary>
        /// Parses the configured string on every call instead of caching it, so each gated step
        /// sees the configuration as it stands when that step starts.
        /// </summary>
        private TipoSistema ObterTipoSistema()
        {
            return HelperExtensions.StringToEnum<TipoSistema>(InformacaoPadrao.TipoSistema);
        }

        /// <summary>
        /// Objects are converted for every system type except ZenrizoWeb.
        /// </summary>
        private async Task ProcessarConversaoObjeto()
        {
            if (ObterTipoSistema() == TipoSistema.ZenrizoWeb) return;
            _conversaoMensagemService.RegistrarMensagem(MensagemPersonalizada.ProjecaoObjetos());
            // The whole list is built before the conversion message is logged and before anything
            // is saved.
            IEnumerable<Framework.Models.Persistent<Objeto>> objetos = await _montarObjetoService.MontarListaObjetos();
            _conversaoMensagemService.RegistrarMensagem(MensagemPersonalizada.ConversaoObjetos());
            await _montarObjetoService.SalvarListaObjetos(objetos);
        }

        private async Task ProcessarConversaoSequenciaMovimentacao()
        {
            // No gate here, so sequences are converted for every system type.
            _conversaoMensagemService.RegistrarMensagem(MensagemPersonalizada.ProjecaoSequenciaMovimentacao());
            IEnumerable<PersistentSequenciaMovimentacao<SequenciaMovimentacao>> sequenciasMovimentacao =
                await _montarSequenciaMovimentacaoService.MontarListaSequenciasMovimentacao();
            _conversaoMensagemService.RegistrarMensagem(MensagemPersonalizada.ConversaoSequenciaMovimentacao());
            await _montarSequenciaMovimentacaoService.SalvarListaSequenciasMovimentacao(sequenciasMovimentacao);
        }

        public async Task ProcessarConversaoMovimentacao(TipoSistema tipoSistema)
        {
            // Only the projection message is logged here, because building and saving both happen
            // inside the single call below.
            _conversaoMensagemService.RegistrarMensagem(MensagemPersonalizada.ProjecaoConversaoMovimentacoes());
            // The flag is true only for ZenrizoG5. For every other system type the movements are
            // built and saved with false.
            await _montarMovimentacaoService.MontarSalvarListaMovimentacoes(tipoSistema == TipoSistema.ZenrizoG5);
        }

        /// <summary>
        /// Public, but it gates on the configured type rather than a parameter, so a direct call
        /// from any system returns without doing anything unless the configuration says ZenrizoG5.
        /// </summary>
        public async Task ProcessarConversaoRegistroRz()
        {
            if (ObterTipoSistema() != TipoSistema.ZenrizoG5) return;
            _conversaoMensagemService.RegistrarMensagem(MensagemPersonalizada.ProjecaoRegistroRz());
            IEnumerable<Framework.Models.Persistent<RegistroR>> registrosR = await _montarRegistroRzService.MontarListaRegistrosRz();
            _conversaoMensagemService.RegistrarMensagem(MensagemPersonalizada.ConversaoRegistroRz());
            // Saves exactly the list built above, so a failure while building leaves nothing from
            // this step saved by this method.
            await _montarRegistroRzService.SalvarListaRegistrosRz(registrosR);
        }

        /// <summary>
        /// Like the Rz step, this is a no-op unless the configured system type is ZenrizoG5.
        /// </summary>
        public async Task ProcessarConversaoMovimentacaoFarmaciaPopular()
        {
            if (ObterTipoSistema() != TipoSistema.ZenrizoG5) return;
            _conversaoMensagemService.RegistrarMensagem(MensagemPersonalizada.ProjecaoMovimentacoesFarmaciaPopular());
            IEnumerable<Framework.Models.Persistent<FarmaciaPopular>> farmaciasPopulares = await _montarFarmaciaPopularService.MontarListaMovimentacoesFarmaciaPopular();
            _conversaoMensagemService.RegistrarMensagem(MensagemPersonalizada.ConversaoMovimentacoesFarmaciaPopular());
            // The save gets the same list instance that was built two lines earlier, as in the
            // object and Rz steps.
            await _montarFarmaciaPopularService.SalvarListaMovimentacoesFarmaciaPopular(farmaciasPopulares);
        }
    }
}
