/*
 * Keeps the fueling records of one nozzle and the request and confirmation state for its price,
 * preset, authorization, stop, block and release. Records live in an observable collection whose
 * add, remove and replace notifications are observed in AssinarEventos. Each change is mirrored as
 * one XML file per record under a folder on the system drive root, and the matching add or remove
 * event is raised. CarregarAbastecimentosDosArquivos rebuilds the collection from those files.
 * AlterarStatus, AlterarEncerrante and the two Obter…Notificacao methods share
 * _concentradorNotificacao, DataHoraPerdaComunicacao and FalhaTotal to decide when a communication
 * loss or return is reported.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Classes.Events;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Exceptions;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Types;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using Sentido = MelriRa.Infrastructure.Crosscutting.Enum.Sentido;

namespace MelriRa.Infrastructure.Crosscutting.Concentrador.Classes
{
    using File = System.IO.File;
    public class Bico : IBico, IDisposable
    {
        /// <summary>
        /// Current loss notification, or null when none is pending; created by the constructor,
        /// AlterarStatus or ObterNotificacaoVoltouComunicacaoFalhaTotal and released through
        /// PararNotificacao or AlterarStatus.
        /// </summary>
        private IConcentradorNotificacao _concentradorNotificacao;
        /// <summary>
        /// Both folders sit at the root of the drive holding the system directory; the error folder
        /// is nested inside the main one.
        /// </summary>
        private readonly string _diretorioAbastecimentos = Path.Combine(Path.GetPathRoot(Environment.SystemDirectory), "Zenrizo", "Abastecimentos");
        private readonly string _diretorioAbastecimentosComErro = Path.Combine(Path.GetPathRoot(Environment.SystemDirectory), "Zenrizo", "Abastecimentos", "Erro");
        /// <summary>
        /// Holds the three collection-change subscriptions so Dispose can end them together.
        /// </summary>
        private CompositeDisposable _subscriptions;


        public Bico(string idBico,
                    string idProduto,
                    string descricaoProduto,
                    string numeroNoConcentrador,
                    int numeroNoSoftware,
                    decimal preco,
                    string numeroDoTanque,
                    decimal capacidadeDoTanque,
                    DateTime dataHoraPerda,
                    bool falhaTotal,
                    int casasDecimaisEnviarConcentrador,
                    string caminhoImpressoraPista,
                    int posicaoRetorno = 0)
        {
            // A nozzle cannot exist without a positive price, so PresetVolume and the price
            // fallback in AdicionarAbastecimento start from a usable value.
            if (preco <= 0)
                throw new ConcentradorPrecoNaoConfiguradoException(numeroNoSoftware);

            IdProduto = idProduto;
            DescricaoProduto = descricaoProduto;
            IdBico = idBico;
            NumeroNoConcentrador = numeroNoConcentrador;
            NumeroNoSoftware = numeroNoSoftware;
            Preco = preco;
            NumeroDoTanque = numeroDoTanque;
            PosicaoRetorno = posicaoRetorno;
            CapacidadeDoTanque = capacidadeDoTanque;
            PrecoAtualizado = false;
            EncerranteAtualizado = false;
            PresetDefinido = false;
            AbastecimentoAutorizado = false;
            DataHoraPerdaComunicacao = dataHoraPerda;
            FalhaTotal = falhaTotal;
            StatusBico = StatusBico.Inativa;
            Abastecimentos = new ObservableCollection<IAbastecimento>();
            CaminhoImpressoraPista = caminhoImpressoraPista;

            // A non-minimum loss time means communication was already lost before construction, so
            // the immediate-loss notification starts right away.
            if (DataHoraPerdaComunicacao > DateTime.MinValue)
                _concentradorNotificacao = new ConcentradorNotificacaoPerdaImediata(this);

            CasasDecimaisEnviarConcentrador = casasDecimaisEnviarConcentrador;

            // Must run after Abastecimentos is created, since the subscriptions attach to that
            // collection instance.
            AssinarEventos();
        }

        public string DescricaoProduto { get; }

        public event EventHandler<ConcentradorAbastecimentoEventArgs> AdicionouAbastecimentoEvent;
        public event EventHandler<ConcentradorAbastecimentoEventArgs> RemoveuAbastecimentoEvent;
        public event EventHandler<ConcentradorNotificacaoEventArgs> VoltouComunicacaoEvent;
        public event EventHandler<ConcentradorNotificacaoEventArgs> PerdeuComunicacaoEvent;
        public event EventHandler ConfirmouAtualizacaoDePrecoEvent;
        public event EventHandler ConfirmouPresetEvent;
        public event EventHandler ConfirmouAutorizacaoDoAbastecimentoEvent;
        public event EventHandler ConfirmouParadaDoAbastecimentoEvent;
        public event EventHandler ConfirmouBloqueioDoBicoEvent;
        public event EventHandler ConfirmouLiberacaoDoBicoEvent;
        public event EventHandler AlterouStatusDoBicoEvent;

        public int CasasDecimaisEnviarConcentrador { get; }
        public string IdBico { get; }
        public string IdProduto { get; }
        public string NumeroNoConcentrador { get; }
        public int NumeroNoSoftware { get; }
        public int PosicaoRetorno { get; }
        public decimal Preco { get; private set; }
        public decimal Encerrante { get; private set; }
        public decimal PresetValor { get; private set; }
        public decimal PresetVolume
        {
            get
            {
                // With no preset or no price the volume is zero instead of a division by zero;
                // e.g. preset 50 at price 6 gives 50 / 6 = 8.333…, passed to Arredondar with 3.
                if (PresetValor <= 0 || Preco <= 0) return 0;
                return (PresetValor / Preco).Arredondar(3);
            }
        }
        public string NumeroDoTanque { get; }
        public StatusBico StatusBico { get; private set; }
        public ObservableCollection<IAbastecimento> Abastecimentos { get; }
        public bool PrecoAtualizado { get; private set; }
        public bool EncerranteAtualizado { get; private set; }
        public bool PresetDefinido { get; private set; }
        public bool AbastecimentoAutorizado { get; private set; }
        public bool AbastecimentoParado { get; private set; }
        public bool Bloqueado { get; private set; }
        public bool Liberado { get; private set; }
        public bool FalhaTotal { get; protected set; }
        public decimal CapacidadeDoTanque { get; protected set; }
        public string CaminhoImpressoraPista { get; }

        public void AdicionarAbastecimento(IAbastecimento abastecimento)
        {
            // Null records and records with zero litres are dropped silently, with no file and no
            // event.
            if (abastecimento == null)
                return;

            if (abastecimento.Litros == 0)
                return;

            abastecimento.IdBico = IdBico;
            abastecimento.IdProduto = IdProduto;
            abastecimento.DescricaoProduto = DescricaoProduto;
            abastecimento.NumeroDoTanque = NumeroDoTanque;
            abastecimento.NumeroDoBicoNoSoftware = NumeroNoSoftware;
            abastecimento.CapacidadeDoTanque = CapacidadeDoTanque;

            // A record that arrives without a unit price takes the nozzle's current price.
            if (abastecimento.PrecoUnitario == 0)
                abastecimento.SetarPrecoUnitario(Preco);

            abastecimento.CaminhoImpressoraPista = CaminhoImpressoraPista;

            // Each accepted record gets a fresh code, so adding the same object twice gives it a
            // new code each time.
            abastecimento.CodigoReferencia = CriarCodigoReferencia();

            // The Add triggers the Add subscription, which writes the XML file and raises
            // AdicionouAbastecimentoEvent before the flags below are reset.
            Abastecimentos.Add(abastecimento);
            EncerranteAtualizado = false;
            AbastecimentoAutorizado = false;
        }

        private string CriarCodigoReferencia()
        {
            // The code is "AB", the year, the unpadded day of the year, then four characters taken
            // by CopiarTexto from a new Guid and upper-cased; day 5 and day 50 therefore give
            // codes of different lengths.
            var ano = DateTime.Now.Year;
            var numeroDia = DateTime.Now.DayOfYear;
            var id = Guid.NewGuid().ToString();

            var codigoRef = $"AB{ano}{numeroDia}{id.CopiarTexto(Sentido.Direita, 4)}".ToUpper();

            return codigoRef;
        }

        public void ExcluirAbastecimento(string id)
        {
            // Only the first record with that Id is removed; the Remove subscription deletes its
            // file and raises RemoveuAbastecimentoEvent.
            var abastecimento = Abastecimentos.FirstOrDefault(x => x.Id.Equals(id));
            if (abastecimento == null)
                return;

            Abastecimentos.Remove(abastecimento);
        }

        public void ConfirmarAbastecimentoNaBase(string id)
        {
            // Every record with a matching Id is marked, not only the first.
            for (var i = 0; i < Abastecimentos.Count; i++)
            {
                if (Abastecimentos[i].Id != id)
                    continue;

                var aux = Abastecimentos[i];
                aux.InseridoNaBase = true;
                // Writing the item back into the same slot raises a Replace notification, which
                // rewrites the record's XML so the file carries InseridoNaBase.
                Abastecimentos[i] = aux;
            }
        }

        public void ConfirmarAtualizacaoDePreco()
        {
            PrecoAtualizado = true;
            ConfirmouAtualizacaoDePrecoEvent.RaiseEvent(this, new EventArgs());
        }

        public ConcentradorNotificacaoPerdaImediata ObterNotificacaoPerdaImediata()
        {
            // An existing loss time is kept, so the earliest moment of loss is what gets reported.
            if (DataHoraPerdaComunicacao.Equals(DateTime.MinValue)) DataHoraPerdaComunicacao = DateTime.Now;
            FalhaTotal = true;
            EncerranteAtualizado = false;

            // The pending notification is stopped and replaced by an immediate-loss one that is
            // returned to the caller but not stored in _concentradorNotificacao.
            PararNotificacao();
            return new ConcentradorNotificacaoPerdaImediata(this);
        }

        public DateTime DataHoraPerdaComunicacao { get; private set; }

        public ConcentradorNotificacao ObterNotificacaoVoltouComunicacaoFalhaTotal()
        {
            FalhaTotal = false;
            PararNotificacao();

            // A nozzle no longer in Erro has recovered fully, so the loss time is cleared and a
            // return notification is handed back.
            if (StatusBico != StatusBico.Erro)
            {
                DataHoraPerdaComunicacao = DateTime.MinValue;
                return new ConcentradorNotificacao(SituacaoComunicacaoConcentrador.Retorno, DateTime.Now, Encerrante, NumeroNoSoftware, IdBico);
            }

            // Still in Erro: a loss notification already marked as reported is stored, so the next
            // AlterarStatus out of Erro with a fresh encerrante raises VoltouComunicacaoEvent; the
            // method then returns null.
            _concentradorNotificacao = new ConcentradorNotificacaoPerda(SituacaoComunicacaoConcentrador.Perda,
                                                                        DataHoraPerdaComunicacao,
                                                                        Encerrante,
                                                                        NumeroNoSoftware,
                                                                        IdBico) { NotificouPerda = true };
            return null;
        }

        private void PararNotificacao()
        {
            if (_concentradorNotificacao.IsNull())
                return;

            // Marked as reported before disposal, so anything checking NotificouPerda treats the
            // loss as already announced.
            _concentradorNotificacao.NotificouPerda = true;
            _concentradorNotificacao.Dispose();
            _concentradorNotificacao = null;
        }

        public void AlterarStatus(StatusBico status)
        {
            StatusBico = status;
            // The status event is raised on every call, even when the status does not change, and
            // before any loss handling.
            OnAlterouStatusDoBicoEvent();

            if (StatusBico == StatusBico.Erro)
            {
                // A loss already being tracked, or a total failure handled through
                // ObterNotificacaoPerdaImediata, keeps a second loss notification from starting.
                if (_concentradorNotificacao != null || FalhaTotal)
                    return;

                DataHoraPerdaComunicacao = DateTime.Now;

                // The notification's own loss event is forwarded as this nozzle's
                // PerdeuComunicacaoEvent, with this nozzle as sender.
                _concentradorNotificacao = new ConcentradorNotificacaoPerda(SituacaoComunicacaoConcentrador.Perda, DataHoraPerdaComunicacao, Encerrante, NumeroNoSoftware, IdBico);
                ((ConcentradorNotificacaoPerda)_concentradorNotificacao).PerdeuComunicacaoEvent += (sender, args) => PerdeuComunicacaoEvent.RaiseEvent(this, args);

                // Clearing this makes recovery wait for a new AlterarEncerrante call after the
                // nozzle leaves Erro.
                EncerranteAtualizado = false;
                return;
            }

            // Return is only considered once a meter reading arrived outside Erro, since
            // AlterarEncerrante ignores readings while in Erro.
            if (!EncerranteAtualizado)
                return;

            if (_concentradorNotificacao == null || FalhaTotal)
                return;

            // When the loss was never reported, the notification is dropped quietly and no return
            // event is raised.
            if (!_concentradorNotificacao.NotificouPerda)
            {
                _concentradorNotificacao.Dispose();
                _concentradorNotificacao = null;
                return;
            }

            _concentradorNotificacao.Dispose();
            _concentradorNotificacao = null;
            // The loss was reported, so the loss time is cleared and a return notification with
            // the current encerrante is raised.
            DataHoraPerdaComunicacao = DateTime.MinValue;
            VoltouComunicacaoEvent.RaiseEvent(this,
                                              new ConcentradorNotificacaoEventArgs(new ConcentradorNotificacao(SituacaoComunicacaoConcentrador.Retorno,
                                                                          DateTime.Now,
                                                                          Encerrante,
                                                                          NumeroNoSoftware,
                                                                          IdBico)));
        }

        public void AlterarEncerrante(decimal encerrante)
        {
            // Readings received during Erro are discarded so they cannot mark the encerrante as
            // updated.
            if (StatusBico == StatusBico.Erro)
                return;
            Encerrante = encerrante;
            EncerranteAtualizado = true;
        }

        public void AlterarPreco(decimal preco)
        {
            // PrecoAtualizado is cleared only on a real change, so an unchanged price does not
            // wait for a new confirmation.
            if (Preco == preco)
                return;
            Preco = preco;
            PrecoAtualizado = false;
        }

        public void DefinirPreset(decimal valor)
        {
            // The first valid preset stays until ZerarPreset clears it; later calls are ignored.
            if (PresetDefinido || valor <= 0 || Preco <= 0) return;
            PresetValor = valor;
            PresetDefinido = true;
        }

        public void ZerarPreset()
        {
            PresetDefinido = false;
            PresetValor = 0;
            ConfirmouPresetEvent.RaiseEvent(this, new EventArgs());
        }

        public void AutorizarAbastecimento()
        {
            // Each request method only sets a flag; the matching Confirmar method clears it and
            // raises its event.
            AbastecimentoAutorizado = true;
        }

        public void ConfirmarAutorizacaoDoAbastecimento()
        {
            AbastecimentoAutorizado = false;
            ConfirmouAutorizacaoDoAbastecimentoEvent.RaiseEvent(this, new EventArgs());
        }

        public void PararAbastecimento()
        {
            AbastecimentoParado = true;
        }

        public void ConfirmarParadaDoAbastecimento()
        {
            AbastecimentoParado = false;
            ConfirmouParadaDoAbastecimentoEvent.RaiseEvent(this, new EventArgs());
        }

        public void Bloquear()
        {
            Bloqueado = true;
        }

        public void ConfirmarBloqueio()
        {
            Bloqueado = false;
            ConfirmouBloqueioDoBicoEvent.RaiseEvent(this, new EventArgs());
        }

        public void Liberar()
        {
            Liberado = true;
        }

        public void ConfirmarLiberacao()
        {
            Liberado = false;
            ConfirmouLiberacaoDoBicoEvent.RaiseEvent(this, new EventArgs());
            // After release, AdicionouAbastecimentoEvent is raised again for every stored record.
            foreach (var a in Abastecimentos)
                AdicionouAbastecimentoEvent.RaiseEvent(this, new ConcentradorAbastecimentoEventArgs(a));
        }

        private void AssinarEventos()
        {
            // One source feeds three filtered subscriptions, one each for Add, Remove and Replace.
            var colecaoAlterada = Observable.FromEventPattern<NotifyCollectionChangedEventArgs>(Abastecimentos, "CollectionChanged");

            _subscriptions = new CompositeDisposable
            {
                colecaoAlterada
                    .Where(p => p.EventArgs.Action.Equals(NotifyCollectionChangedAction.Add))
                    .Do(p =>
                    {
                        foreach (IAbastecimento abastecimento in p.EventArgs.NewItems)
                        {
                            SalvarXmlAbastecimento(abastecimento);
                            AdicionouAbastecimentoEvent.RaiseEvent(this, new ConcentradorAbastecimentoEventArgs(abastecimento));
                        }
                    })
                    .Subscribe(),
                colecaoAlterada
                    .Where(p => p.EventArgs.Action.Equals(NotifyCollectionChangedAction.Remove))
                    .Do(p =>
                    {
                        foreach (IAbastecimento abastecimento in p.EventArgs.OldItems)
                        {
                            ExcluirXmlAbastecimento(abastecimento);
                            RemoveuAbastecimentoEvent.RaiseEvent(this, new ConcentradorAbastecimentoEventArgs(abastecimento));
                        }
                    })
                    .Subscribe(),
                colecaoAlterada
                    .Where(p => p.EventArgs.Action.Equals(NotifyCollectionChangedAction.Replace))
                    .Do(p =>
                    {
                        // Replace uses the old item; when ConfirmarAbastecimentoNaBase writes the
                        // same object back, deleting and then saving rewrites its file in place.
                        foreach (IAbastecimento abastecimento in p.EventArgs.OldItems)
                        {
                            ExcluirXmlAbastecimento(abastecimento);
                            SalvarXmlAbastecimento(abastecimento);
                        }
                    })
                    .Subscribe()
            };
        }

        public void CarregarAbastecimentosDosArquivos()
        {
            try
            {
                if (!Directory.Exists(_diretorioAbastecimentosComErro))
                    Directory.CreateDirectory(_diretorioAbastecimentosComErro);

                // Both folders are created when missing, so a first run yields an empty load
                // rather than an error.
                var diretorio = !Directory.Exists(_diretorioAbastecimentos)
                    ? Directory.CreateDirectory(_diretorioAbastecimentos)
                    : new DirectoryInfo(_diretorioAbastecimentos);

                // The pattern includes the underscore, so nozzle 1 picks up "1_…" files but not
                // "12_…" ones.
                var arquivos = diretorio.GetFiles($"{NumeroNoSoftware}_*.xml").OrderByDescending(f => f.LastWriteTime);

                var abastecimentos = new List<IAbastecimento>();
                foreach (var arquivo in arquivos)
                {
                    try
                    {
                        var abastecimento = HelperXml.DeserializeFromXmlFile<Abastecimento>(arquivo.FullName);
                        abastecimentos.Add(abastecimento);
                    }
                    catch
                    {
                        // A file that fails to deserialize is moved to the error folder so it is
                        // not retried on the next load.
                        File.Move(arquivo.FullName, Path.Combine(_diretorioAbastecimentosComErro, arquivo.Name));
                    }

                }

                // Records are added oldest first by DataInclusao; each Add saves the XML again at
                // the same path and raises AdicionouAbastecimentoEvent, without stamping or a new
                // reference code.
                foreach (var abastecimento in abastecimentos.OrderBy(x => x.DataInclusao))
                {
                    Abastecimentos.Add(abastecimento);
                }
            }
            catch
            {
                //ignorado
            }
        }

        private void SalvarXmlAbastecimento(IAbastecimento abastecimento)
        {
            try
            {
                // The record is cast to the concrete Abastecimento; any failure, including a
                // different implementation, is swallowed and no file is written.
                HelperXml.SerializeToXmlFile((Abastecimento)abastecimento, NomeDoArquivoXml(abastecimento));
            }
            catch
            {
                //ignorado
            }
        }

        public void ExcluirXmlAbastecimento(IAbastecimento abastecimento)
        {
            if (File.Exists(NomeDoArquivoXml(abastecimento)))
            {
                // The path is rebuilt from the record, so the file is found only while DataHora
                // and Id still match the values used when it was saved.
                File.Delete(NomeDoArquivoXml(abastecimento));
            }
        }

        private string NomeDoArquivoXml(IAbastecimento abastecimento)
        {
            // Name format is the nozzle number, DataHora as yyyyMMdd_HHmmss, then the record Id,
            // e.g. 3_yyyyMMdd_HHmmss_{Id}.xml for nozzle 3.
            return Path.Combine(_diretorioAbastecimentos, $"{NumeroNoSoftware}_{abastecimento.DataHora:yyyyMMdd_HHmmss}_{abastecimento.Id}.xml");
        }

        public IConcentradorNotificacao ObterConcentradorNotificacao()
        {
            // May be null when no loss is being tracked.
            return _concentradorNotificacao;
        }

        protected virtual void OnAlterouStatusDoBicoEvent()
        {
            AlterouStatusDoBicoEvent?.Invoke(this, EventArgs.Empty);
        }

        public void Dispose()
        {
            // Only the collection subscriptions are released; afterwards collection changes no
            // longer write files or raise add and remove events, and any pending notification is
            // left as it is.
            _subscriptions?.Dispose();
            _subscriptions = null;
        }
    }
}
