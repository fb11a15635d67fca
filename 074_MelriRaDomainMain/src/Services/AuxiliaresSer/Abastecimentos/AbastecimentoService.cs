/*
 * Decides which fuel dispensings reported for a nozzle should be accepted, and records breaks in
 * the continuity of the nozzle's totalizer readings. VerificarAbastecimento takes one incoming
 * dispensing and compares it with the latest stored record for the same nozzle and company. It
 * rejects repeats, checks pending discontinuities and million rollovers, and can adjust the
 * initial reading. Its outcome is left in instance state for the caller to read afterwards:
 * Abastecimentos holds what to persist, AbastecimentoRepetido any repeat found, and
 * QuebraContinuidadeEncerrante any continuity break recorded or found.
 * VerificarQuebraContinuidadeEncerrante handles a separate path, nozzle communication
 * notifications, and GerarNovoAbastecimentoAPartirDoUltimoAbastecimentoBico builds a new record
 * from the last one.
 */
using System;
using System.Collections.Generic;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Abastecimentos;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.PostosCombustiveis;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.RegistrosPafEcf;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Akka;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Classes;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Types;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.Abastecimentos
{
    /// <summary>
    /// Keeps per-call results in fields, so one instance should not check two dispensings at once,
    /// and results must be read before the next call overwrites them.
    /// </summary>
    [DoNotVirtualize]
    public class AbastecimentoService : IAbastecimentoService
    {
        private readonly IRepositoryRead<RegistroAbastecimento> _abastecimentoRepositoryRead;
        private readonly IRepositoryWrite<RegistroQuebraContinuidadeEncerrante> _registroQuebraContinuidadeEncerranteRepositoryWrite;
        private readonly IRepositoryRead<RegistroQuebraContinuidadeEncerrante> _registroQuebraContinuidadeEncerranteRepositoryRead;
        private readonly IPessoaRepositoryRead _pessoaRepositoryRead;
        private readonly IRepositoryRead<DescontinuidadeEncerrante> _descontinuidadeEncerranteRepositoryRead;
        private readonly IBicoRepositoryRead _bicoRepositoryRead;

        /// <summary>
        /// Stays null until the first VerificarAbastecimento call, which replaces it with a new
        /// list each time.
        /// </summary>
        private List<IAbastecimento> _abastecimentos;

        public IEnumerable<IAbastecimento> Abastecimentos
        {
            get { return _abastecimentos; }
        }

        /// <summary>
        /// Set both when a new continuity-break record is written and when an active one is looked
        /// up, so it reflects the latest of those steps.
        /// </summary>
        private QuebraContinuidadeEncerranteResponse _quebraContinuidadeEncerrante;

        public QuebraContinuidadeEncerranteResponse QuebraContinuidadeEncerrante
        {
            get { return _quebraContinuidadeEncerrante; }
            private set { _quebraContinuidadeEncerrante = value; }
        }

        /// <summary>
        /// Each VerificarAbastecimento call resets this through VerificarAbastecimentoRepetidoAkka,
        /// so later checks in the same call start from null.
        /// </summary>
        private IAbastecimento _abastecimentoRepetido;

        public IAbastecimento AbastecimentoRepetido
        {
            get { return _abastecimentoRepetido; }
            private set { _abastecimentoRepetido = value; }
        }

        public AbastecimentoService(
            IRepositoryRead<RegistroAbastecimento> abastecimentoRepositoryRead,
            IRepositoryWrite<RegistroQuebraContinuidadeEncerrante> registroQuebraContinuidadeEncerranteRepositoryWrite,
            IRepositoryRead<RegistroQuebraContinuidadeEncerrante> registroQuebraContinuidadeEncerranteRepositoryRead,
            IPessoaRepositoryRead pessoaRepositoryRead,
            IRepositoryRead<DescontinuidadeEncerrante> descontinuidadeEncerranteRepositoryRead,
            IBicoRepositoryRead bicoRepositoryRead)
        {
            _abastecimentoRepositoryRead = abastecimentoRepositoryRead;
            _registroQuebraContinuidadeEncerranteRepositoryWrite = registroQuebraContinuidadeEncerranteRepositoryWrite;
            _registroQuebraContinuidadeEncerranteRepositoryRead = registroQuebraContinuidadeEncerranteRepositoryRead;
            _pessoaRepositoryRead = pessoaRepositoryRead;
            _descontinuidadeEncerranteRepositoryRead = descontinuidadeEncerranteRepositoryRead;
            _bicoRepositoryRead = bicoRepositoryRead;
        }

        /// <summary>
        /// Resets the results; the null check covers an instance that has never run
        /// VerificarAbastecimento.
        /// </summary>
        public void Limpar()
        {
            _abastecimentoRepetido = null;
            if (_abastecimentos != null)
                _abastecimentos.Clear();

            QuebraContinuidadeEncerrante = null;
        }

        public void VerificarAbastecimento(IAbastecimento abastecimento, string idEmpresa)
        {
            RegistroAbastecimento abastecimentoRegistrado;

            // A fresh list per call means Abastecimentos only ever shows the result of the most
            // recent check.
            _abastecimentos = new List<IAbastecimento>();

            // Must run first: besides rejecting a dispensing whose Id is already stored, it resets
            // _abastecimentoRepetido, which the later checks return as their result.
            if (VerificarAbastecimentoRepetidoAkka(abastecimento, idEmpresa))
                return;

            // Latest stored record for the nozzle, chosen by descending Id; null when the nozzle
            // has none yet.
            abastecimentoRegistrado = ObterUltimoAbastecimentoBico(abastecimento.IdBico, idEmpresa);

            // The first branch accepts the dispensing unchanged when there is no previous record,
            // which also makes abastecimentoRegistrado non-null for every later step.
            if (AbastecimentoDuplicado(abastecimentoRegistrado, abastecimento))
                return;
            else if (VerificarAbastecimentoRepetido(abastecimento, abastecimentoRegistrado))
                return;
            else if (LocalizarPorNomeSistemaEmpPafEcf(idEmpresa))
            {
                // Within this branch, the checks run in a fixed order; each one that succeeds
                // stops processing and leaves the dispensing out of the list, except the rollover
                // case, which adds it itself.
                if (VerificarAbastecimentoAnteriorAQuebraContinuidade(abastecimento, abastecimentoRegistrado))
                    return;
                else if (VerificarExisteDescontinuidadeDeEncerranteAtual(abastecimento.IdBico, idEmpresa))
                    return;
                else if (abastecimento.PossuiViradaMilhao)
                {
                    // Adds both the generated rollover dispensing and the original, and writes a
                    // continuity-break record.
                    RegistrarAbastecimentoViradaMilhao(abastecimento, abastecimentoRegistrado);
                    return;
                }
                else if (VerificarAbastecimentoAtualizacao(abastecimento, abastecimentoRegistrado))
                    return;

                // Reached only when the readings match the previous record within tolerance; the
                // initial reading may have just been aligned to the previous final one.
                _abastecimentos.Add(abastecimento);
                return;
            }

            // Outside the branch above, readings are recomputed by the dispensing itself and it is
            // always accepted.
            abastecimento.AtualizarEncerrantes();
            _abastecimentos.Add(abastecimento);
        }

        /// <summary>
        /// Returns true exactly when no previous record exists, adding the new dispensing as a side
        /// effect; the name does not match this behaviour.
        /// </summary>
        private bool AbastecimentoDuplicado(RegistroAbastecimento registroAbastecimentoBuscado, IAbastecimento abastecimentoNovo)
        {
            bool retorno = registroAbastecimentoBuscado == null;
            if (registroAbastecimentoBuscado == null)
            {
                _abastecimentos.Add(abastecimentoNovo);
            }

            return retorno;
        }

        private bool VerificarAbastecimentoRepetido(IAbastecimento abastecimentoNovo, RegistroAbastecimento abastecimentoAnterior)
        {
            RegistroAbastecimento abastecimentoRepetido;

            // Searches for a repeat only when the readings overlap (previous final above new
            // initial) and the previous record was included later than the new one.
            if (abastecimentoAnterior.Abastecimento.EncerranteFinal > abastecimentoNovo.EncerranteInicial)
            {
                if (abastecimentoAnterior.Abastecimento.DataInclusao > abastecimentoNovo.DataInclusao)
                {
                    // A repeat must match company, nozzle, final reading, litres and date-time all
                    // at once; any difference leaves the field null.
                    abastecimentoRepetido = _abastecimentoRepositoryRead.FindOne(
                        AbastecimentoSpecifications.PorDataHora(AbastecimentoSpecifications.PorLitros(AbastecimentoSpecifications.PorEncerranteFinal(AbastecimentoSpecifications.PorIdBico(EntityBaseEmpresaSpecification<RegistroAbastecimento>.PorEmpresa(abastecimentoAnterior.EmpresaReferencia), abastecimentoNovo.IdBico), abastecimentoNovo.EncerranteFinal), abastecimentoNovo.Litros), abastecimentoNovo.DataHora));

                    _abastecimentoRepetido = abastecimentoRepetido != null ? abastecimentoRepetido.Abastecimento : null;
                }
            }

            // Returns the field rather than the local, so it relies on the reset done earlier in
            // the same call.
            return HelperObject.IsNotNull(_abastecimentoRepetido);
        }

        /// <summary>
        /// Flags the incoming dispensing itself (not the stored one) as the repeat when its Id
        /// already exists for the company.
        /// </summary>
        private bool VerificarAbastecimentoRepetidoAkka(IAbastecimento abastecimento, string idEmpresa)
        {
            RegistroAbastecimento abastecimentoExistente;
            abastecimentoExistente = _abastecimentoRepositoryRead.FindOne(
                                    AbastecimentoSpecifications.PorIdAbastecimento(EntityBaseEmpresaSpecification<RegistroAbastecimento>.PorEmpresa(idEmpresa), abastecimento.Id)
                                );

            if (HelperObject.IsNotNull(abastecimentoExistente))
                _abastecimentoRepetido = abastecimento;
            else
                _abastecimentoRepetido = null;

            return HelperObject.IsNotNull(_abastecimentoRepetido);
        }

        /// <summary>
        /// Rejects a dispensing dated at or before the break recorded in the newest
        /// communication-loss discontinuity for the nozzle.
        /// </summary>
        private bool VerificarAbastecimentoAnteriorAQuebraContinuidade(IAbastecimento abastecimento, RegistroAbastecimento abastecimentoAnterior)
        {
            // Filters by PorDataInclusaoMaiorQue against the previous record's Id; the descending
            // sort by Id means the newest match wins.
            DescontinuidadeEncerrante descontinuidadeEncerrante = _descontinuidadeEncerranteRepositoryRead.FindOne(
                DescontinuidadeEncerranteSpecifications.PorDataInclusaoMaiorQue(
                    DescontinuidadeEncerranteSpecifications.PorIdBico(
                        DescontinuidadeEncerranteSpecifications.PorCriadoPorPerdaComunicacao(
                            EntityBaseEmpresaSpecification<DescontinuidadeEncerrante>.PorEmpresa(abastecimentoAnterior.EmpresaReferencia)),
                        abastecimento.IdBico),
                    abastecimentoAnterior.Id),
                string.Empty,
                SortType.Descending,
                d => d.Id);

            // Equal date-times count as earlier, so a dispensing stamped exactly at the break is
            // rejected too.
            if (HelperObject.IsNotNull(descontinuidadeEncerrante) && abastecimento.DataHora <= descontinuidadeEncerrante.QuebraContinuidadeEncerrante.DataHora)
                _abastecimentoRepetido = abastecimento;

            return HelperObject.IsNotNull(_abastecimentoRepetido);
        }

        private bool LocalizarPorNomeSistemaEmpPafEcf(string idEmpresa)
        {
            return false;
        }

        private void RegistrarAbastecimentoViradaMilhao(IAbastecimento abastecimento, RegistroAbastecimento abastecimentoAnterior)
        {
            // The generated rollover entry is added before the original, so consumers see them in
            // that order.
            IAbastecimento abastecimentoViradaMilhao = abastecimento.GerarAbastecimentoViradaMilhao(abastecimentoAnterior.Abastecimento);
            _abastecimentos.Add(abastecimentoViradaMilhao);

            RegistroQuebraContinuidadeEncerrante registroQuebra = new RegistroQuebraContinuidadeEncerrante(abastecimento, abastecimentoAnterior.EmpresaReferencia.ToString());
            RepositoryWriteQuebraContinuidadeEncerrante(registroQuebra);
            _abastecimentos.Add(abastecimento);
        }

        /// <summary>
        /// Publishes the break on the property before handing the record to the repository, so
        /// callers see it even when persisting happens later.
        /// </summary>
        private void RepositoryWriteQuebraContinuidadeEncerrante(RegistroQuebraContinuidadeEncerrante registro)
        {
            QuebraContinuidadeEncerrante = registro.QuebraContinuidadeEncerrante;
            _registroQuebraContinuidadeEncerranteRepositoryWrite.Add(registro);
        }

        /// <summary>
        /// Returns true, and stores a continuity break, when the new initial reading differs from
        /// the reference reading by more than the tolerance; otherwise returns false so the caller
        /// accepts it.
        /// </summary>
        private bool VerificarAbastecimentoAtualizacao(IAbastecimento abastecimento, RegistroAbastecimento abastecimentoAnterior)
        {
            DescontinuidadeEncerrante descontinuidadeEncerrante;
            ObjectId idEmpresa = abastecimentoAnterior.EmpresaReferencia;
            string empresa = idEmpresa.ToString();

            // Prefers a discontinuity tied to this dispensing's Id, and falls back to the nozzle's
            // latest communication-loss one.
            descontinuidadeEncerrante = VerificarExisteDescontinuidadeDeEncerrantePelaVerificacaoDoAbastecimento(abastecimento.Id, abastecimento.IdBico, empresa, abastecimentoAnterior);

            bool existeDiferencaNoEncerrante = RegistrarAbastecimentoPorDescontinuidadeEncerrante(descontinuidadeEncerrante, abastecimento.EncerranteInicial, abastecimentoAnterior);
            if (existeDiferencaNoEncerrante)
            {
                RepositoryWriteQuebraContinuidadeEncerrante(new RegistroQuebraContinuidadeEncerrante(abastecimento, abastecimentoAnterior.Abastecimento, empresa));
                return existeDiferencaNoEncerrante;
            }

            // With no discontinuity, a gap within tolerance is closed by copying the previous
            // final reading, for example initial 1000.03 after final 1000.00 becomes 1000.00.
            if (HelperObject.IsNull(descontinuidadeEncerrante))
                abastecimento.AtualizarEncerranteInicial(abastecimentoAnterior.Abastecimento.EncerranteFinal);

            return existeDiferencaNoEncerrante;
        }

        /// <summary>
        /// An empty idAbastecimento skips the first lookup; VerificarQuebraContinuidadeEncerrante
        /// relies on this to search by nozzle only.
        /// </summary>
        private DescontinuidadeEncerrante VerificarExisteDescontinuidadeDeEncerrantePelaVerificacaoDoAbastecimento(string idAbastecimento, string idBico, string idEmpresa, RegistroAbastecimento abastecimentoAnterior)
        {
            DescontinuidadeEncerrante retorno = null;
            if (!String.IsNullOrEmpty(idAbastecimento))
                retorno = _descontinuidadeEncerranteRepositoryRead.FindOne(DescontinuidadeEncerranteSpecifications.PorIdAbastecimento(EntityBaseEmpresaSpecification<DescontinuidadeEncerrante>.PorEmpresa(idEmpresa), idAbastecimento));

            if (HelperObject.IsNotNull(retorno))
                return retorno;
            else
                return
                _descontinuidadeEncerranteRepositoryRead.FindOne(DescontinuidadeEncerranteSpecifications.PorDataInclusaoMaiorQue(
                                                   DescontinuidadeEncerranteSpecifications.PorIdBico(
                                                       DescontinuidadeEncerranteSpecifications.PorCriadoPorPerdaComunicacao(
                                                           EntityBaseEmpresaSpecification<DescontinuidadeEncerrante>.PorEmpresa(idEmpresa))
                                                       , idBico),
                                                   abastecimentoAnterior.Id
                                               ),
                                               string.Empty,
                                               SortType.Descending,
                                               d => d.Id);
        }

        /// <summary>
        /// Picks which final reading to compare against, then applies the tolerance test.
        /// </summary>
        private bool RegistrarAbastecimentoPorDescontinuidadeEncerrante(DescontinuidadeEncerrante descontinuidadeEncerrante, decimal encerranteInicial, RegistroAbastecimento abastecimentoAnterior)
        {
            decimal encerranteFinal;
            if (HelperObject.IsNull(descontinuidadeEncerrante))
            {
                encerranteFinal = abastecimentoAnterior.Abastecimento.EncerranteFinal;
            }
            else
            {
                // A communication-loss discontinuity whose reading itself disagrees is set aside,
                // and the previous record's reading is used instead. Example: initial 5000.00,
                // discontinuity 4980.00, previous 5000.01 gives no difference.
                bool existeDiferencaNoEncerrante = ExisteDiferencaNoEncerrante(encerranteInicial, descontinuidadeEncerrante.QuebraContinuidadeEncerrante.EncerranteFinal);
                if (descontinuidadeEncerrante.IsCriadoPorPerdaComunicacao && existeDiferencaNoEncerrante)
                    encerranteFinal = abastecimentoAnterior.Abastecimento.EncerranteFinal;
                else
                    encerranteFinal = descontinuidadeEncerrante.QuebraContinuidadeEncerrante.EncerranteFinal;
            }

            return ExisteDiferencaNoEncerrante(encerranteInicial, encerranteFinal);
        }

        /// <summary>
        /// Tolerance is 0.05 either way, with the bounds excluded: a difference of 0.05 is equal,
        /// and 0.06 or -0.06 counts as a difference.
        /// </summary>
        private bool ExisteDiferencaNoEncerrante(decimal encerranteInicial, decimal encerranteFinal)
        {
            var diferenca = encerranteInicial - encerranteFinal;
            return ((diferenca < (decimal)-0.05) || (diferenca > (decimal)0.05));
        }


        #region Services e Apps
        /// <summary>
        /// Throws when the nozzle has no stored dispensing, so callers need one to exist.
        /// </summary>
        public RegistroAbastecimento GerarNovoAbastecimentoAPartirDoUltimoAbastecimentoBico(string idBico, decimal volume, string idEmpresa)
        {
            RegistroAbastecimento registroAbastecimentoBuscado = ObterUltimoAbastecimentoBico(idBico, idEmpresa);

            if (HelperObject.IsNull(registroAbastecimentoBuscado))
                throw (new Exception("Não existe abastecimento para o bico!"));

            decimal precoVigente = _bicoRepositoryRead.ObterPrecoVigente(idBico);
            // One second after the last inclusion keeps ordering; if that falls on an earlier day,
            // the current time is used, for example yesterday 10:00:00 becomes now.
            DateTime dataHora = registroAbastecimentoBuscado.Abastecimento.DataInclusao.AddSeconds(1);

            if (dataHora.Date < DateTime.Today)
                dataHora = DateTime.Now;

            Abastecimento abastecimento = new Abastecimento(registroAbastecimentoBuscado.Abastecimento, volume, dataHora, precoVigente, true);

            // The company Id doubles as a Pessoa Id for the record's owner; the record gets a
            // default ObjectId.
            var pessoa = _pessoaRepositoryRead.FindOne(EntitySpecification<Pessoa>.PorId(idEmpresa));

            return new RegistroAbastecimento(abastecimento, pessoa, default(ObjectId));
        }
        #endregion


        #region Método Auxiliares
        /// <summary>
        /// Latest by descending Id, not by date; returns null when none exists.
        /// </summary>
        private RegistroAbastecimento ObterUltimoAbastecimentoBico(string idBico, string idEmpresa)
        {
            return _abastecimentoRepositoryRead.FindOne(
                                                AbastecimentoSpecifications.PorIdBico(EntityBaseEmpresaSpecification<RegistroAbastecimento>.PorEmpresa(idEmpresa), idBico),
                                                string.Empty, SortType.Descending, x => x.Id);

        }

        /// <summary>
        /// Looks only at active break records for the company and nozzle, and overwrites
        /// QuebraContinuidadeEncerrante even with null.
        /// </summary>
        private bool VerificarExisteDescontinuidadeDeEncerranteAtual(string idBico, string idEmpresa)
        {
            RegistroQuebraContinuidadeEncerrante quebra = _registroQuebraContinuidadeEncerranteRepositoryRead.FindOne(QuebraContinuidadeEncerranteSpecifications.PorIdBico(EntityEmpresaSpecification<RegistroQuebraContinuidadeEncerrante>.AtivoPorEmpresa(idEmpresa), idBico));
            QuebraContinuidadeEncerrante = (quebra != null ? quebra.QuebraContinuidadeEncerrante : null);
            return (HelperObject.IsNotNull(QuebraContinuidadeEncerrante));
        }

        /// <summary>
        /// Only an unavailable-communication notification triggers the check, and only after the
        /// company check, an existing previous record and no active break.
        /// </summary>
        public void VerificarQuebraContinuidadeEncerrante(NotificouSituacaoComunicacaoBicoResponse notificacao)
        {
            RegistroAbastecimento abastecimentoExistente;
            DescontinuidadeEncerrante descontinuidadeEncerrante;
            if (notificacao.Situacao != SituacaoComunicacaoConcentrador.Indisponivel) return;
            if (!LocalizarPorNomeSistemaEmpPafEcf(notificacao.IdEmpresa)) return;

            abastecimentoExistente = ObterUltimoAbastecimentoBico(notificacao.IdBico, notificacao.IdEmpresa);

            if (HelperObject.IsNull(abastecimentoExistente))
                return;

            if (VerificarExisteDescontinuidadeDeEncerranteAtual(notificacao.IdBico, notificacao.IdEmpresa))
                return;

            // Passing string.Empty forces the nozzle-based communication-loss lookup.
            descontinuidadeEncerrante = VerificarExisteDescontinuidadeDeEncerrantePelaVerificacaoDoAbastecimento(string.Empty, notificacao.IdBico, notificacao.IdEmpresa, abastecimentoExistente);

            // Compares the reading reported in the notification with the reference; a difference
            // over 0.05 stores a break built from the notification.
            if (RegistrarAbastecimentoPorDescontinuidadeEncerrante(descontinuidadeEncerrante, notificacao.Encerrante, abastecimentoExistente))
            {
                RepositoryWriteQuebraContinuidadeEncerrante(new RegistroQuebraContinuidadeEncerrante(notificacao, abastecimentoExistente.Abastecimento));
            }
        }
        #endregion
    }
}
