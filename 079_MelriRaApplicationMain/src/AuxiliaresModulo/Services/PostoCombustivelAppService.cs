/*
 * Manages the records of a fuel station's dispensing operations (RegistroAbastecimento) and a few
 * related records: physical fuel-stock entries, totalizer discontinuities and pending event flags.
 * The usual path loads records through a read repository filtered by composed specifications,
 * calls a domain method on each record to change its status or flags, and hands the result to
 * _registroPafEcfRepositoryWrite for persistence. New manual records are built from the nozzle's
 * last dispensing by IAbastecimentoService, then given a status and stock effect before being
 * saved. The totalizer reports and the remaining-volume check depend on flags set by other methods
 * here (verified by Z reduction, verified for remaining volume). A record therefore moves between
 * queries as AtualizarAbastecimentosVerificadoReducaoZ and GerarAbastecimentoVolumeRemanescente
 * mark it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using MongoDB.Bson;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Core.Projections;
using MelriRa.Application.Core.Projections.AuxiliaresProjection;
using MelriRa.Application.Core.Projections.CadastrosProjection.PostosCombustiveis;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Abastecimentos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.PostosCombustiveis;
using MelriRa.Domain.Main.Aggregates.DispararEventosAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Domain.Main.Services.AuxiliaresSer.Abastecimentos;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Classes;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Types;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.RegistrosPafEcf;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    /// <summary>
    /// Holds no mutable state of its own; every field is a repository or service injected through
    /// the constructor. All data lives in those repositories.
    /// </summary>
    public class PostoCombustivelAppService : IPostoCombustivelAppService, IPesquisaAtivosEmpresaAppService
    {
        /// <summary>
        /// Write side for PAF-ECF records. Status changes, saves and deletions of dispensing
        /// records go through here. The one exception is AtualizarImpressoComprovanteAbastecimento,
        /// which uses _abastecimentoRepositoryWrite.
        /// </summary>
        private readonly IRegistroPafEcfRepositoryWrite _registroPafEcfRepositoryWrite;
        /// <summary>
        /// Most lookups match on the embedded Abastecimento.Id rather than on the
        /// RegistroAbastecimento's own Id, because callers pass dispensing ids.
        /// </summary>
        private readonly IRepositoryRead<RegistroAbastecimento> _abastecimentoRepositoryRead;
        private readonly IRepositoryBaseWrite<RegistroAbastecimento> _abastecimentoRepositoryWrite;
        private readonly IMovimentacaoRepositoryRead _movimentacaoRepositoryRead;
        private readonly IRepositoryRead<EstoqueFisicoCombustivel> _estoqueFisicoCombustivelRepositoryRead;
        private readonly IRepositoryBaseWrite<EstoqueFisicoCombustivel> _estoqueFisicoCombustivelRepositoryWrite;
        private readonly IAbastecimentoService _abastecimentoService;
        private readonly IPessoaRepositoryRead _pessoaRepositoryRead;
        private readonly IRepositoryRead<RegistroQuebraContinuidadeEncerrante> _registroQuebraContinuidadeEncerranteRepositoryRead;
        private readonly IRepositoryWrite<DescontinuidadeEncerrante> _descontinuidadeEncerranteRepositoryWrite;
        private readonly IRepositoryRead<DescontinuidadeEncerrante> _descontinuidadeEncerranteRepositoryRead;
        private readonly ITanqueRepositoryWrite _tanqueRepositoryWrite;
        private readonly ITanqueRepositoryRead _tanqueRepositoryRead;
        private readonly IBicoRepositoryRead _bicoRepositoryRead;
        private readonly IRepositoryRead<ObjetoDispararEvento> _objetoDispararEventoRepositoryRead;
        private readonly IRepositoryWrite<ObjetoDispararEvento> _objetoDispararEventoRepositoryWrite;

        public PostoCombustivelAppService(IRegistroPafEcfRepositoryWrite registroPafEcfRepositoryWrite,
                                          IRepositoryRead<RegistroAbastecimento> abastecimentoRepositoryRead,
                                          IMovimentacaoRepositoryRead movimentacaoRepositoryRead,
                                          IRepositoryRead<EstoqueFisicoCombustivel> estoqueFisicoCombustivelRepositoryRead,
                                          IRepositoryBaseWrite<EstoqueFisicoCombustivel> estoqueFisicoCombustivelRepositoryWrite,
                                          IAbastecimentoService abastecimentoService,
                                          IPessoaRepositoryRead pessoaRepositoryRead,
                                          IRepositoryRead<RegistroQuebraContinuidadeEncerrante> registroQuebraContinuidadeEncerranteRepositoryRead,
                                          IRepositoryWrite<DescontinuidadeEncerrante> descontinuidadeEncerranteRepositoryWrite,
                                          ITanqueRepositoryWrite tanqueRepositoryWrite,
                                          IRepositoryRead<DescontinuidadeEncerrante> descontinuidadeEncerranteRepositoryRead,
                                          
                                                IBicoRepositoryRead bicoRepositoryRead,
                                          ITanqueRepositoryRead tanqueRepositoryRead,
                                          IRepositoryBaseWrite<RegistroAbastecimento> abastecimentoRepositoryWrite,
                                          IRepositoryRead<ObjetoDispararEvento> objetoDispararEventoRepositoryRead,
                                          IRepositoryWrite<ObjetoDispararEvento> objetoDispararEventoRepositoryWrite)
        {
            _registroPafEcfRepositoryWrite = registroPafEcfRepositoryWrite;
            _abastecimentoRepositoryRead = abastecimentoRepositoryRead;
            _movimentacaoRepositoryRead = movimentacaoRepositoryRead;
            _estoqueFisicoCombustivelRepositoryRead = estoqueFisicoCombustivelRepositoryRead;
            _estoqueFisicoCombustivelRepositoryWrite = estoqueFisicoCombustivelRepositoryWrite;
            _abastecimentoService = abastecimentoService;
            _pessoaRepositoryRead = pessoaRepositoryRead;
            _registroQuebraContinuidadeEncerranteRepositoryRead = registroQuebraContinuidadeEncerranteRepositoryRead;
            _descontinuidadeEncerranteRepositoryWrite = descontinuidadeEncerranteRepositoryWrite;
            _tanqueRepositoryWrite = tanqueRepositoryWrite;
            _descontinuidadeEncerranteRepositoryRead = descontinuidadeEncerranteRepositoryRead;
            _bicoRepositoryRead = bicoRepositoryRead;
            _tanqueRepositoryRead = tanqueRepositoryRead;
            _abastecimentoRepositoryWrite = abastecimentoRepositoryWrite;
            _objetoDispararEventoRepositoryRead = objetoDispararEventoRepositoryRead;
            _objetoDispararEventoRepositoryWrite = objetoDispararEventoRepositoryWrite;
        }

        /// <summary>
        /// Marks the dispensings with the given ids as calibration, recording the user. Select is
        /// deferred, so RegistrarAfericao runs on each record only when Atualizar enumerates the
        /// sequence. The Select relies on RegistrarAfericao returning the record it changed.
        /// </summary>
        public void AtualizarStatusAbastecimentosAfericao(IEnumerable<string> abastecimentos, string nomeUsuario)
        {
            IEnumerable<RegistroAbastecimento> abastecimentosList = _abastecimentoRepositoryRead.GetIn(x => x.Abastecimento.Id, abastecimentos);
            _registroPafEcfRepositoryWrite.Atualizar(abastecimentosList.Select(x => x.RegistrarAfericao(nomeUsuario)));
        }

        /// <summary>
        /// Cancels every fuel dispensing that was billed on one fiscal receipt. The receipt is
        /// found by type CupomFiscal, by COO parsed from identificadorDocumento with
        /// HelperString.ToInt, and by the printer's manufacturing number.
        /// </summary>
        public void AtualizarStatusAbastecimentosCupomFiscal(string identificadorDocumento, string numeroFabricacao, string nomeUsuario)
        {
            ISpecification<Movimentacao> specificationMovimentacao = MovimentacaoSpecification.PorNumeroFabricacao(
                                                                        MovimentacaoSpecification.PorCoo(
                                                                            MovimentacaoSpecification.PorTipo<CupomFiscal>(),
                                                                                HelperString.ToInt(identificadorDocumento)),
                                                                            numeroFabricacao);

            Movimentacao movimentacoes = _movimentacaoRepositoryRead.FindOne(specificationMovimentacao);
            
            // With no matching receipt the method returns without changing anything.
            if (HelperObject.IsNull(movimentacoes))
            {
                return;
            }
                        
            // Only items implementing IItemSaidaCombustivel carry a dispensing reference, so any
            // other items on the receipt are ignored.
            IEnumerable<string> abastecimentos = movimentacoes.Itens.OfType<IItemSaidaCombustivel>().Select(i => i.AbastecimentoReferencia);
            
            // Reuses the public cancellation path, so cancelling by receipt and cancelling by id
            // mark records in the same way.
            AtualizarStatusAbastecimentosCancelado(abastecimentos, nomeUsuario);
        }

        /// <summary>
        /// Cancels the dispensings with the given ids. RegistrarCancelamento runs lazily as
        /// Atualizar enumerates, as in the calibration update.
        /// </summary>
        public void AtualizarStatusAbastecimentosCancelado(IEnumerable<string> idsAbastecimentos, string nomeUsuario)
        {
            IEnumerable<RegistroAbastecimento> abastecimentosList = _abastecimentoRepositoryRead.GetIn(x => x.Abastecimento.Id, idsAbastecimentos);
            _registroPafEcfRepositoryWrite.Atualizar(abastecimentosList.Select(x => x.RegistrarCancelamento(nomeUsuario)));
        }

        /// <summary>
        /// Records that a fiscal receipt was issued for each listed dispensing, storing the COO,
        /// issue time, manufacturing number and user on every record.
        /// </summary>
        public void AtualizarStatusAbastecimentosEmitidoCupomFiscal(IEnumerable<string> idsAbastecimentos, int coo, DateTime dataHora,
            string numeroFabricacao, string nomeUsuario)
        {
            IEnumerable<RegistroAbastecimento> abastecimentosList = _abastecimentoRepositoryRead.GetIn(
                x => x.Abastecimento.Id, idsAbastecimentos);
            _registroPafEcfRepositoryWrite.Atualizar(abastecimentosList.Select(x =>
                x.RegistrarEmissaoCupomFiscal(coo, dataHora, numeroFabricacao, nomeUsuario)));
        }

        /// <summary>
        /// Records a fiscal invoice number against each listed dispensing.
        /// </summary>
        public void AtualizarStatusAbastecimentosEmitidoNotaFiscal(IEnumerable<string> idsAbastecimentos, long numeroNotaFiscal,
            string nomeUsuario)
        {
            IEnumerable<RegistroAbastecimento> abastecimentosList = _abastecimentoRepositoryRead.GetIn(
                                                                        x => x.Abastecimento.Id, idsAbastecimentos);
            _registroPafEcfRepositoryWrite.Atualizar(abastecimentosList.Select(x =>
                            x.RegistrarEmissaoNotaFiscal(numeroNotaFiscal, nomeUsuario)));
        }

        /// <summary>
        /// Flags a single dispensing as having had its pump-side receipt printed. This method saves
        /// through the generic dispensing write repository instead of the PAF-ECF one.
        /// </summary>
        public void AtualizarImpressoComprovanteAbastecimento(string idAbastecimento)
        {
            RegistroAbastecimento abastecimento = _abastecimentoRepositoryRead.GetOneBy(x => x.Abastecimento.Id,
                idAbastecimento);

            abastecimento.Abastecimento.SetarImpressoComprovantePista();
            _abastecimentoRepositoryWrite.Update(abastecimento);
        }

        /// <summary>
        /// Deletes dispensings after first calling RetornarEstoque on each one. That call runs
        /// before Excluir, so each record can put its stock back while it still exists.
        /// </summary>
        public void ExcluirAbastecimento(IEnumerable<string> idsAbastecimentos, string nomeUsuario)
        {
            IEnumerable<RegistroAbastecimento> abastecimentos = _abastecimentoRepositoryRead.GetIn(
                x => x.Abastecimento.Id, idsAbastecimentos);

            foreach (RegistroAbastecimento registroAbastecimento in abastecimentos)
            {
                registroAbastecimento.RetornarEstoque();
            }
            _registroPafEcfRepositoryWrite.Excluir(abastecimentos);
        }

        /// <summary>
        /// Lists the dispensings billed on a given receipt, matching both the manufacturing number
        /// and the COO. The embedded Abastecimento is then projected to DTOs.
        /// </summary>
        public IEnumerable<AbastecimentoDto> ObterAbastecimentosPorCupomFiscal(int coo, string numeroFabricacao)
        {
            return AbastecimentoProjection.ProjectedAsCollectionDto(_abastecimentoRepositoryRead
                                                .Find(AbastecimentoSpecifications.PorCoo(
                                                        AbastecimentoSpecifications.PorNumeroFabricacao(numeroFabricacao), coo)).Select(x => x.Abastecimento));
        }

        /// <summary>
        /// Returns the dispensing ids referenced by a movement's fuel items. The lookup rule
        /// depends on tipoMovimentacao.
        /// </summary>
        public IEnumerable<string> ObterAbastecimentosPorMovimentacao(TipoMovimentacao tipoMovimentacao, string identificadorDocumento)
        {
            ISpecification<Movimentacao> specificationMovimentacao = null;

            // AbastecimentoReferencia looks the movement up by its own id.
            if (tipoMovimentacao == TipoMovimentacao.AbastecimentoReferencia)
            {
                specificationMovimentacao = EntitySpecification<Movimentacao>.PorId(identificadorDocumento);
            }
            else if (tipoMovimentacao  == TipoMovimentacao.CupomFiscalEletronico)
            {
                // CupomFiscalEletronico looks up a movement of that type by access key, using
                // identificadorDocumento as the key.
                specificationMovimentacao = MovimentacaoSpecification.PorChaveAcesso(MovimentacaoSpecification.PorTipo<CupomFiscalEletronico>(), identificadorDocumento);
            }

            Movimentacao movimentacoes = _movimentacaoRepositoryRead.FindOne(specificationMovimentacao);

            return movimentacoes.Itens.OfType<IItemSaidaCombustivel>().Select(i => i.AbastecimentoReferencia);
        }

        /// <summary>
        /// Builds the totalizer report for a company. It passes RelatorioEncerrante two lists: all
        /// dispensings not yet verified by Z reduction, and, per active nozzle, the latest
        /// dispensing already verified.
        /// </summary>
        public IEnumerable<string> ObterRelatorioEncerrantes(string idEmpresa)
        {
            List<Abastecimento> abastecimentos = HelperIEnumerable.ToListEmptyWhenNull(_abastecimentoRepositoryRead
                .Find(AbastecimentoSpecifications.NaoVerificadoReducaoZ(AbastecimentoSpecifications.PorEmpresa(idEmpresa)))
                .Select(x => x.Abastecimento));

            var abastecimento = new List<IAbastecimento>();

            // Loops over the active nozzles only. A nozzle with no verified dispensing adds
            // nothing to the second list.
            foreach (Bico bico in _bicoRepositoryRead.Find(EntityEmpresaSpecification<Bico>.AtivoPorEmpresa(idEmpresa)))
            {
                // Sorting descending by Id and taking one row gives the most recent verified
                // dispensing for this nozzle number.
                RegistroAbastecimento ultimoAbastecimentoPorBico = _abastecimentoRepositoryRead.FindOne(
                    AbastecimentoSpecifications.PorNumeroBico(AbastecimentoSpecifications.VerificadoReducaoZ(AbastecimentoSpecifications.PorEmpresa(idEmpresa)), bico.Numero),
                    string.Empty, SortType.Descending, x => x.Id);

                if (HelperObject.IsNotNull(ultimoAbastecimentoPorBico))
                   abastecimento.Add(ultimoAbastecimentoPorBico.Abastecimento);
            }

            var relatorioEncerrante = new RelatorioEncerrante(abastecimentos, abastecimento);

            return relatorioEncerrante.Relatorio;
        }

        /// <summary>
        /// Builds the totalizer report from the company's dispensings whose dispensing time falls
        /// between the two bounds. The result of Find goes through ToListEmptyWhenNull before the
        /// report is built.
        /// </summary>
        public IEnumerable<string> ObterRelatorioEncerrantesPorPeriodo(string idEmpresa, DateTime dataHoraInicial, DateTime dataHoraFinal)
        {
            var relatorio = new RelatorioEncerrantePorPeriodo(HelperIEnumerable.ToListEmptyWhenNull(_abastecimentoRepositoryRead
                .Find(AbastecimentoSpecifications.PorAbastecimentoDataHora(AbastecimentoSpecifications.PorEmpresa(idEmpresa),
                    dataHoraInicial, dataHoraFinal)).Select(x => x.Abastecimento)));

            return relatorio.Relatorio;
        }

        /// <summary>
        /// Closes the current Z-reduction cycle. Every unverified dispensing of the company is
        /// flagged, so ObterRelatorioEncerrantes afterwards treats them as earlier, verified
        /// readings.
        /// </summary>
        public void AtualizarAbastecimentosVerificadoReducaoZ(string idEmpresa)
        {
            IEnumerable<RegistroAbastecimento> abastecimentos = _abastecimentoRepositoryRead.Find(AbastecimentoSpecifications.NaoVerificadoReducaoZ(
                AbastecimentoSpecifications.PorEmpresa(idEmpresa)));

            foreach (RegistroAbastecimento registroAbastecimento in abastecimentos)
            {
                registroAbastecimento.SetarVerificadoReducaoZ();
            }
            _registroPafEcfRepositoryWrite.Atualizar(abastecimentos);
        }

        /// <summary>
        /// Marks one dispensing as automatically billed on a receipt. An unknown id returns
        /// quietly. The record is wrapped in a list because Atualizar takes a collection.
        /// </summary>
        public void AtualizarStatusAbastecimentoEmitidoCupomFiscalAutomatico(string idAbastecimento, int coo, DateTime dataHora, string numeroFabricacao)
        {
            RegistroAbastecimento abastecimento = _abastecimentoRepositoryRead.GetByFields(new Expression<Func<RegistroAbastecimento, bool>>[] { (x) => x.Abastecimento.Id == idAbastecimento }).FirstOrDefault();

            if (HelperObject.IsNull(abastecimento))
                return;

            var abastecimentosList = new List<RegistroAbastecimento>();
            abastecimentosList.Add(
                abastecimento.RegistrarEmissaoCupomFiscalAutomatico(coo, dataHora, numeroFabricacao));
            _registroPafEcfRepositoryWrite.Atualizar(abastecimentosList);
        }

        /// <summary>
        /// Answers whether a physical fuel-stock entry still has to be recorded for the company on
        /// dataMovimento. A company with no active tanks gets false.
        /// </summary>
        public bool VerificarLancamentoEstoqueFisicoCombustivel(string idEmpresa, DateTime dataMovimento)
        {
            IEnumerable<Tanque> tanques = _tanqueRepositoryRead.Find(EntityEmpresaSpecification<Tanque>.AtivoPorEmpresa(idEmpresa));

            if (HelperObject.IsNull(tanques) || !tanques.Any())
                return false;
                
            // With no initial stock entry for the company, the answer is the same null check
            // again, which reports that an entry is needed.
            if (HelperObject.IsNull(_estoqueFisicoCombustivelRepositoryRead.FindOne(EstoqueFisicoCombustivelSpecification.PorEstoqueFisicoCombustivelInicial(
                    EstoqueFisicoCombustivelSpecification.PorEmpresa(idEmpresa)))))
            {
                return HelperObject.IsNull(_estoqueFisicoCombustivelRepositoryRead.FindOne(EstoqueFisicoCombustivelSpecification.PorEstoqueFisicoCombustivelInicial(
                    EstoqueFisicoCombustivelSpecification.PorEmpresa(idEmpresa))));
            }
            // Month bounds of dataMovimento. A date on the 15th of a 30-day month gives day 1
            // through day 30. DaysInMonth also handles February in leap years.
            var inicioMes = new DateTime(dataMovimento.Year, dataMovimento.Month, 1);
            var fimMes = new DateTime(dataMovimento.Year, dataMovimento.Month,DateTime.DaysInMonth(dataMovimento.Year, dataMovimento.Month));

            // If no dispensing exists in that month there is nothing to reconcile, so the answer
            // is false.
            if (_abastecimentoRepositoryRead.Find(
                    AbastecimentoSpecifications.PorDataMovimento(inicioMes, fimMes.ToFinalDia())).Count() == 0)
                return false;

            // Otherwise an entry is needed when no regular (non-initial) stock entry exists for
            // the company on that date.
            return HelperObject.IsNull(_estoqueFisicoCombustivelRepositoryRead.FindOne(EstoqueFisicoCombustivelSpecification.PorData(
                    EstoqueFisicoCombustivelSpecification.PorEstoqueFisicoCombustivel(
                        EstoqueFisicoCombustivelSpecification.PorEmpresa(idEmpresa)), dataMovimento)));
        }

        /// <summary>
        /// Appends a physical-stock entry for the company. The newest existing entry, chosen by
        /// descending Id, is linked as its previous record so the entries form a chain.
        /// </summary>
        public void AdicionarRegistroEstoqueFisicoCombustivel(DateTime dataMovimento, string idEmpresa)
        {
            EstoqueFisicoCombustivel estoqueFisicoCombustivelAnterior = _estoqueFisicoCombustivelRepositoryRead.FindOne(EstoqueFisicoCombustivelSpecification.PorEmpresa(idEmpresa),
                                "", SortType.Descending, x => x.Id);

            EstoqueFisicoCombustivel estoqueFisicoCombustivel = EstoqueFisicoCombustivel.Criar()
                                    .ComDataMovimento(dataMovimento)
                                    .ComRegistroAnterior(estoqueFisicoCombustivelAnterior)
                                    .ComEmpresaReferencia(idEmpresa).Build();

            _estoqueFisicoCombustivelRepositoryWrite.Add(estoqueFisicoCombustivel);
        }

        /// <summary>
        /// Creates a manual calibration dispensing on a nozzle from the nozzle's last dispensing
        /// and the given volume. Unlike the invoice and receipt variants, it does not lower stock.
        /// </summary>
        public AbastecimentoDto AdicionarAfericaoManual(string idBico, decimal volume,DateTime dataHoraPerdaComunicacao, string idEmpresa,
            string nomeUsuario)
        {
            // verifica se o limite maximo de afericoes foi atingido
            int count = _abastecimentoRepositoryRead.Find(AbastecimentoSpecifications
                .PorDataMovimento(AbastecimentoSpecifications.PorIdBico(AbastecimentoSpecifications
                    .PorStatus(AbastecimentoSpecifications.PorEmpresa(idEmpresa), StatusDoAbastecimento.Afericao), idBico),
                    dataHoraPerdaComunicacao, DateTime.Now)).Count();

            // The count covers calibration records for this company and nozzle from
            // dataHoraPerdaComunicacao up to now. With 3 already present, a fourth request throws
            // and nothing is created.
            if (count >= 3)
            {
                throw new Exception("Limite de aferições atingido");
            }
            
            RegistroAbastecimento registroAbastecimento = _abastecimentoService.GerarNovoAbastecimentoAPartirDoUltimoAbastecimentoBico(idBico, volume, idEmpresa);

            // Both marks are set before Salvar, so the saved record carries the calibration status
            // and the manual-entry user.
            registroAbastecimento.RegistrarAfericaoManual(nomeUsuario);
            registroAbastecimento.SetarRegistradoManualmente(nomeUsuario);

            _registroPafEcfRepositoryWrite.Salvar(registroAbastecimento);

            return AbastecimentoProjection.ProjectedAsDto(registroAbastecimento.Abastecimento);
        }

        /// <summary>
        /// Creates a dispensing entered by hand and billed on an invoice. It records the invoice
        /// number, lowers fuel stock and flags the record as manual before saving. It returns the
        /// projected DTO.
        /// </summary>
        public AbastecimentoDto AdicionarAbastecimentoNotaManual(string idBico, decimal volume, string idEmpresa, int numeroNotaFiscal,
            string nomeUsuario)
        {
            RegistroAbastecimento registroAbastecimento = _abastecimentoService.GerarNovoAbastecimentoAPartirDoUltimoAbastecimentoBico(idBico, volume, idEmpresa);

            registroAbastecimento.RegistrarEmissaoNotaFiscal(numeroNotaFiscal, nomeUsuario);
            registroAbastecimento.BaixarEstoque();
            registroAbastecimento.SetarRegistradoManualmente(nomeUsuario);

            _registroPafEcfRepositoryWrite.Salvar(registroAbastecimento);

            return AbastecimentoProjection.ProjectedAsDto(registroAbastecimento.Abastecimento);
        }

        /// <summary>
        /// Manual dispensing billed on a receipt issued by hand. Status, stock decrease and manual
        /// flag are set before the record is saved.
        /// </summary>
        public AbastecimentoDto AdicionarAbastecimentoCupomFiscalManual(string idBico, decimal volume, string idEmpresa,
            string nomeUsuario)
        {
            RegistroAbastecimento registroAbastecimento = _abastecimentoService.GerarNovoAbastecimentoAPartirDoUltimoAbastecimentoBico(idBico, volume, idEmpresa);

            registroAbastecimento.AtualizarStatus(StatusDoAbastecimento.EmitidoCupomFiscalManual);
            registroAbastecimento.BaixarEstoque();
            registroAbastecimento.SetarRegistradoManualmente(nomeUsuario);

            _registroPafEcfRepositoryWrite.Salvar(registroAbastecimento);

            return AbastecimentoProjection.ProjectedAsDto(registroAbastecimento.Abastecimento);
        }

        /// <summary>
        /// Same steps as the manual-receipt variant, except that the status is
        /// EmitidoCupomFiscalAutomatico. The record is still flagged as registered manually by
        /// nomeUsuario.
        /// </summary>
        public AbastecimentoDto AdicionarAbastecimentoCupomFiscalAutomatico(string idBico, decimal volume, string idEmpresa,
            string nomeUsuario)
        {
            RegistroAbastecimento registroAbastecimento = _abastecimentoService.GerarNovoAbastecimentoAPartirDoUltimoAbastecimentoBico(idBico, volume, idEmpresa);

            registroAbastecimento.AtualizarStatus(StatusDoAbastecimento.EmitidoCupomFiscalAutomatico);
            registroAbastecimento.BaixarEstoque();
            registroAbastecimento.SetarRegistradoManualmente(nomeUsuario);

            _registroPafEcfRepositoryWrite.Salvar(registroAbastecimento);

            return AbastecimentoProjection.ProjectedAsDto(registroAbastecimento.Abastecimento);
        }

        /// <summary>
        /// Records a receipt issued by hand for an existing dispensing, storing COO, time,
        /// manufacturing number and user. The result is wrapped in a one-item list for Atualizar.
        /// </summary>
        public void AtualizarStatusAbastecimentosEmitidoCupomFiscalManualmente(string idAbastecimento, int coo, DateTime dataHora, string numeroFabricacao,
            string nomeUsuario)
        {
            RegistroAbastecimento registroAbastecimento = _abastecimentoRepositoryRead.GetByFields(new Expression<Func<RegistroAbastecimento, bool>>[] { (x) => x.Abastecimento.Id == idAbastecimento }).FirstOrDefault();

            _registroPafEcfRepositoryWrite.Atualizar(new List<RegistroAbastecimento> { registroAbastecimento.RegistrarEmissaoCupomFiscalManualmente(coo, dataHora, numeroFabricacao, nomeUsuario) });
        }

        /// <summary>
        /// Records a totalizer discontinuity. The company and the continuity-break record are
        /// loaded by ObjectId, which throws if a string is not a valid ObjectId. The fluent factory
        /// copies the justification, technician, seal and totalizer data from the DTO.
        /// </summary>
        public void AdicionarDescontinuidadeEncerrante(DescontinuidadeEncerranteDto descontinuidadeEncerranteDto, string idEmpresa)
        {
            Pessoa empresa = _pessoaRepositoryRead.GetById(ObjectId.Parse(idEmpresa));
            RegistroQuebraContinuidadeEncerrante registroQuebraContinuidadeEncerrante =
                _registroQuebraContinuidadeEncerranteRepositoryRead.GetById(
                    ObjectId.Parse(descontinuidadeEncerranteDto.IdQuebraContinuidadeEncerrante));

            DescontinuidadeEncerrante descontinuidadeEncerrante = FluentFactory<DescontinuidadeEncerranteFactory>.Init()
                .SetarEmpresa(empresa)
                .SetarRegistroQuebraContinuidadeEncerrante(registroQuebraContinuidadeEncerrante)
                .SetarMotivoDescontinuidade(descontinuidadeEncerranteDto.MotivoDescontinuidade)
                .SetarJustificativa(descontinuidadeEncerranteDto.Justificativa)
                .SetarMedidasAdotadas(descontinuidadeEncerranteDto.MedidasAdotadas)
                .SetarNomeInterventor(descontinuidadeEncerranteDto.NomeInterventor)
                .SetarDataSubstituicao(descontinuidadeEncerranteDto.DataDaSubstituicao)
                .SetarCnpjDaEmpresaQueEfetuouASubstituicao(descontinuidadeEncerranteDto.CNPJDaEmpresaQueEfetuouASubstituicao)
                .SetarCpfDoTecnicoQueEfetuouASubstituicao(descontinuidadeEncerranteDto.CPFDoTecnicoQueEfetuouASubstituicao)
                .SetarLacresAplicados(LacreBombaProjection.MorfarCollection(descontinuidadeEncerranteDto.NumeroDosLacresAplicados))
                .SetarLacresRemovidos(LacreBombaProjection.MorfarCollection(descontinuidadeEncerranteDto.NumeroDosLacresRemovidos))
                .SetarValorEncerranteAntesSubstituicao(descontinuidadeEncerranteDto.ValorEncerranteAntesSubstituicao)
                .SetarValorEncerranteAposSubstituicao(descontinuidadeEncerranteDto.ValorEncerranteAposSubstituicao)
                .Criar();

            // The discontinuity is added before the callback runs, so the follow-up writes only
            // happen once it has been stored.
            _descontinuidadeEncerranteRepositoryWrite.Add(descontinuidadeEncerrante);

            // The callback is typed for the electronic-board substitution variant. It saves that
            // variant's B2 PAF-ECF record and replaces the pump's seals with
            // descontinuidadeEncerranteDto.Lacres, found by the pump number from the break record.
            descontinuidadeEncerrante.ToDo<DescontinuidadeEncerranteSubstituicaoPlaca>(x =>
            {
                _registroPafEcfRepositoryWrite.Salvar(x.ObterRegistroB2());
                _tanqueRepositoryWrite.AtualizarLacres(x.QuebraContinuidadeEncerrante.NumeroBomba,
                    LacreBombaProjection.MorfarCollection(descontinuidadeEncerranteDto.Lacres), empresa.Id);
            });
        }

        /// <summary>
        /// Detects fuel that left a nozzle without a matching dispensing record. It compares how
        /// far the totalizer moved with the litres already accounted for, and builds a record for
        /// the difference. An AbastecimentoDtoNull result means that nozzle was skipped.
        /// </summary>
        private AbastecimentoDto GerarAbastecimentoVolumeRemanescente(string idBico, string idEmpresa, DateTime data)
        {
            // When a date is given and a fiscal receipt was issued for the company on that date,
            // the check is skipped. Passing DateTime.MinValue disables this test.
            if (data > DateTime.MinValue && HelperObject.IsNotNull(_movimentacaoRepositoryRead.FindOne(
                                                MovimentacaoSpecification.PorDataEmissao(
                                                    MovimentacaoSpecification.PorTipo<CupomFiscal>(
                                                        EntityBaseEmpresaSpecification<Movimentacao>.PorEmpresa(idEmpresa)), data, data))))
            {
                return new AbastecimentoDtoNull();
            }

            // Pending dispensings for this nozzle are those not cancelled and not yet checked for
            // remaining volume. They are ordered by inclusion date so the last one is the newest.
            List<RegistroAbastecimento> abastecimentos =
                HelperIEnumerable.ToListEmptyWhenNull(_abastecimentoRepositoryRead.Find(AbastecimentoSpecifications.PorIdBico(AbastecimentoSpecifications.NaoVerificadoRemanescente(
                                AbastecimentoSpecifications.PorStatusDiferente(
                                        AbastecimentoSpecifications.PorEmpresa(idEmpresa), StatusDoAbastecimento.Cancelado))
                                , idBico)).OrderBy(x => x.Abastecimento.DataInclusao));

            // With nothing pending there is no new totalizer movement to check.
            if (!abastecimentos.Any())
            {
                return new AbastecimentoDtoNull();
            }

            // The first pending dispensing by ascending Id that is also not verified by Z
            // reduction supplies the starting totalizer reading.
            RegistroAbastecimento ultimoAbastecimento =
                _abastecimentoRepositoryRead.FindOne(AbastecimentoSpecifications.PorIdBico(AbastecimentoSpecifications.NaoVerificadoRemanescente(
                            AbastecimentoSpecifications.NaoVerificadoReducaoZ(
                                AbastecimentoSpecifications.PorStatusDiferente(
                                        AbastecimentoSpecifications.PorEmpresa(idEmpresa),
                                        StatusDoAbastecimento.Cancelado)))
                    , idBico), string.Empty, SortType.Ascending, x => x.Id);

            // Electronic-board substitutions not yet checked for remaining volume. This query
            // filters by company and type, not by nozzle.
            List<DescontinuidadeEncerrante> descontinuidadeEncerrantes = HelperIEnumerable.ToListEmptyWhenNull(
                    _descontinuidadeEncerranteRepositoryRead.Find(DescontinuidadeEncerranteSpecifications.PorTipoSubstituicaoPlacaEletronica(
                    DescontinuidadeEncerranteSpecifications.NaoVerificadoRemanescente(EntityBaseEmpresaSpecification<DescontinuidadeEncerrante>.PorEmpresa(idEmpresa)))));

            // Closing reading, taken from the newest pending dispensing.
            decimal encerranteFinal = abastecimentos.LastOrDefault().Abastecimento.EncerranteFinal;
            // If no starting record was found, the reading starts at 0.
            decimal encerranteInicial = ultimoAbastecimento?.Abastecimento.EncerranteInicial ?? 0;
            // Calibration litres and other litres are summed separately. Both are subtracted
            // below, so together they cover every pending dispensing.
            decimal somatorioLitrosAbastecimentosNaoComissionados = abastecimentos.Where(x => x.RegistroC2.StatusDoAbastecimento == StatusDoAbastecimento.Afericao).Sum(y => y.Abastecimento.Litros);
            decimal somatorioLitrosAbastecimentosEmUso = abastecimentos.Where(x => x.RegistroC2.StatusDoAbastecimento != StatusDoAbastecimento.Afericao).Sum(y => y.Abastecimento.Litros);
            decimal somatorioLitrosSubstituicaoPlaca = descontinuidadeEncerrantes.Sum(x => x.QuebraContinuidadeEncerrante.TotalLitros);

            // Example: final 10500, initial 10000, in-use 420, calibration 60 and substitutions 0
            // leave 20 litres.
            decimal totalLitrosRemanescente = encerranteFinal - encerranteInicial - somatorioLitrosAbastecimentosEmUso
                                              - somatorioLitrosAbastecimentosNaoComissionados - somatorioLitrosSubstituicaoPlaca;

            Abastecimento abastecimentoGerado = null;

            // Only a difference above 0.05 produces a new dispensing. A result of 0.04 or a
            // negative one creates nothing, but the records below are still marked.
            if (totalLitrosRemanescente > new decimal(0.05))
            {
                // The generated dispensing copies the nozzle's last dispensing with the remaining
                // litres as its volume.
                abastecimentoGerado = _abastecimentoService
                    .GerarNovoAbastecimentoAPartirDoUltimoAbastecimentoBico(idBico, totalLitrosRemanescente, idEmpresa).Abastecimento;
            }

            // Marking the records keeps the next check from counting the same dispensings again.
            // The Select is deferred, so the flags are set while Atualizar enumerates.
            IEnumerable<RegistroAbastecimento> registroAbastecimentos = abastecimentos.Select(a => a.SetarVerificadoRemanescente());
            _registroPafEcfRepositoryWrite.Atualizar(registroAbastecimentos);

            // Substitutions are flagged the same way so their litres are subtracted only once.
            IEnumerable<DescontinuidadeEncerrante> descontinuidadesList = descontinuidadeEncerrantes.Select(d => d.SetarVerificadoRemanescente());
            _descontinuidadeEncerranteRepositoryWrite.Update(descontinuidadesList);

            return AbastecimentoProjection.ProjectedAsDto(abastecimentoGerado);
        }

        /// <summary>
        /// Runs the remaining-volume check once for each active nozzle of the company. Nozzles that
        /// produced AbastecimentoDtoNull are left out. Each nozzle's check also marks that nozzle's
        /// records as it runs.
        /// </summary>
        public IEnumerable<AbastecimentoDto> VerificarVolumeRemanescente(string idEmpresa, DateTime data)
        {
            return HelperIEnumerable.ToListEmptyWhenNull(_bicoRepositoryRead.Find(EntityEmpresaSpecification<Bico>.AtivoPorEmpresa(idEmpresa))
                .Select(b => GerarAbastecimentoVolumeRemanescente(b.Id.ToString(), idEmpresa, data))
                .Where(x => !(x is AbastecimentoDtoNull)));
        }

        /// <summary>
        /// Pages through the company's dispensings still in Ativo status, newest first by inclusion
        /// date, with optional free text. Defaults are page 1 and 30 rows.
        /// </summary>
        public async Task<PaginaEntityDto> PesquisarAtivos(IUsuarioIdentity usuarioIdentity, string informacao, short pagina = 1, short tamanho = 30)
        {
            IPage<RegistroAbastecimento> abastecimentos = await _abastecimentoRepositoryRead.Find(
                AbastecimentoSpecifications.PorStatus(AbastecimentoSpecifications.PorEmpresa(usuarioIdentity.IdEmpresa), StatusDoAbastecimento.Ativo),
                informacao, pagina, tamanho, SortType.Descending, x => x.Abastecimento.DataInclusao);

            // The page metadata comes from the repository page. The items are the embedded
            // dispensings projected to DTOs.
            return PaginaProjection.ProjectedAsDto(abastecimentos, AbastecimentoProjection.ProjectedAsCollectionDto(abastecimentos.Lista.Select(x => x.Abastecimento)));
        }

        /// <summary>
        /// Loads dispensings by a set of dispensing ids and projects them to DTOs.
        /// </summary>
        public async Task<IEnumerable<AbastecimentoDto>> ObterAbastecimentosDto(IEnumerable<string> abastecimentosReferencia)
        {
            IEnumerable<RegistroAbastecimento> abastecimentos = await _abastecimentoRepositoryRead.FindAsync(
                AbastecimentoSpecifications.PorIdsAbastecimento(abastecimentosReferencia));

            return AbastecimentoProjection.ProjectedAsCollectionDto(abastecimentos.Select(x => x.Abastecimento));
        }

        /// <summary>
        /// Returns the company's dispensings within the date-time range, excluding any still in
        /// Ativo status.
        /// </summary>
        public async Task<IEnumerable<AbastecimentoDto>> ObterAbastecimentosPorPeriodo(DateTime dataInicial, DateTime dataFinal, IUsuarioIdentity usuarioIdentity)
        {
            IEnumerable<RegistroAbastecimento> abastecimentos = await _abastecimentoRepositoryRead.FindAsync(AbastecimentoSpecifications.PorStatusDiferente(
                AbastecimentoSpecifications.PorAbastecimentoDataHora(AbastecimentoSpecifications.PorEmpresa(usuarioIdentity.IdEmpresa), dataInicial, dataFinal), StatusDoAbastecimento.Ativo));

            return AbastecimentoProjection.ProjectedAsCollectionDto(abastecimentos.Select(x => x.Abastecimento));
        }

        /// <summary>
        /// Reads the company's event objects not yet dispatched and marks each one dispatched,
        /// updating them one at a time. The result comes from Any() over the fetched sequence.
        /// </summary>
        public bool VerificarAlteracaoPreco(IUsuarioIdentity usuarioIdentity)
        {
            IEnumerable<ObjetoDispararEvento> objetoDispararEventos  = _objetoDispararEventoRepositoryRead.Find(ObjetoDispararEventoSpecification.PorNaoDisparado(
                ObjetoDispararEventoSpecification.PorEmpresa(HelperObjectId.TryParseReferencia(usuarioIdentity.IdEmpresa))));


            foreach (var objetoDispararEvento in objetoDispararEventos)
            {
                objetoDispararEvento.SetarDisparado();
                _objetoDispararEventoRepositoryWrite.Update(objetoDispararEvento);
            }

            return objetoDispararEventos.Any();
        }
    }
}
