/*
 * Disposable contract for one bico. It exposes identifiers and numbering, the current Preco,
 * preset values, Encerrante and StatusBico, a set of boolean flags, and an observable list of
 * IAbastecimento. Most commands pair a request method with a Confirmar method and a matching
 * Confirmou event: price, authorization, stopping, blocking and releasing. Communication loss and
 * return are raised as events carrying ConcentradorNotificacaoEventArgs. Additions and removals of
 * abastecimento entries are raised the same way with ConcentradorAbastecimentoEventArgs.
 */
using MelriRa.Infrastructure.Crosscutting.Concentrador.Classes;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Classes.Events;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Types;
using System;
using System.Collections.ObjectModel;

namespace MelriRa.Infrastructure.Crosscutting.Concentrador.Interfaces
{
    public interface IBico : IDisposable
    {
        int CasasDecimaisEnviarConcentrador { get; }

        string IdBico { get; }

        string IdProduto { get; }

        string NumeroNoConcentrador { get; }

        string DescricaoProduto { get; }

        int NumeroNoSoftware { get; }

        int PosicaoRetorno { get; }

        decimal Preco { get; }

        decimal PresetValor { get; }

        decimal PresetVolume { get; }

        decimal Encerrante { get; }

        StatusBico StatusBico { get; }

        bool PrecoAtualizado { get; }

        bool EncerranteAtualizado { get; }

        bool PresetDefinido { get; }

        bool AbastecimentoAutorizado { get; }

        bool AbastecimentoParado { get; }

        bool Bloqueado { get; }

        bool Liberado { get; }

        bool FalhaTotal { get; }

        /// <summary>
        /// A non-nullable DateTime, so an implementation must report some value even when no loss
        /// has been recorded.
        /// </summary>
        DateTime DataHoraPerdaComunicacao { get; }

        ObservableCollection<IAbastecimento> Abastecimentos { get; }

        event EventHandler<ConcentradorAbastecimentoEventArgs> AdicionouAbastecimentoEvent;

        event EventHandler<ConcentradorAbastecimentoEventArgs> RemoveuAbastecimentoEvent;

        event EventHandler<ConcentradorNotificacaoEventArgs> VoltouComunicacaoEvent;

        event EventHandler<ConcentradorNotificacaoEventArgs> PerdeuComunicacaoEvent;

        event EventHandler ConfirmouAtualizacaoDePrecoEvent;

        event EventHandler ConfirmouPresetEvent;

        event EventHandler ConfirmouAutorizacaoDoAbastecimentoEvent;

        event EventHandler ConfirmouParadaDoAbastecimentoEvent;

        event EventHandler ConfirmouBloqueioDoBicoEvent;

        event EventHandler ConfirmouLiberacaoDoBicoEvent;

        event EventHandler AlterouStatusDoBicoEvent;

        void AdicionarAbastecimento(IAbastecimento abastecimento);

        void ExcluirAbastecimento(string id);

        void AlterarStatus(StatusBico status);

        void AlterarEncerrante(decimal encerrante);

        void AlterarPreco(decimal preco);

        void ConfirmarAtualizacaoDePreco();

        /// <summary>
        /// Preset is the one operation without a Confirmar method here; only ConfirmouPresetEvent
        /// signals it. ZerarPreset takes no value.
        /// </summary>
        void DefinirPreset(decimal valor);

        void ZerarPreset();

        void AutorizarAbastecimento();

        void ConfirmarAutorizacaoDoAbastecimento();

        void PararAbastecimento();

        void ConfirmarParadaDoAbastecimento();

        void ConfirmarAbastecimentoNaBase(string id);

        void Bloquear();

        void ConfirmarBloqueio();

        void Liberar();

        void ConfirmarLiberacao();

        /// <summary>
        /// The three notification getters return different types: the concrete
        /// ConcentradorNotificacaoPerdaImediata, the concrete ConcentradorNotificacao, and the
        /// IConcentradorNotificacao interface.
        /// </summary>
        ConcentradorNotificacaoPerdaImediata ObterNotificacaoPerdaImediata();

        ConcentradorNotificacao ObterNotificacaoVoltouComunicacaoFalhaTotal();

        void CarregarAbastecimentosDosArquivos();

        void ExcluirXmlAbastecimento(IAbastecimento abastecimento);

        IConcentradorNotificacao ObterConcentradorNotificacao();
    }
}
