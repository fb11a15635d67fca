/*
 * Keeps daily fuel-movement sheets (Folha), one per fuel product, for a company. Obter works out
 * each tank's starting volume for a day, using the stored VolumeInicial or, if none exists, the
 * previous day's sheets. It then adds that day's completed purchase invoices and projects the
 * final volumes. GerarFolhas calls Obter for each day before RetornarFolhasGeradas, which builds
 * one sheet per fuel from tanks, fuelings, entries and the month's latest sheets, then numbers and
 * stores them. The remaining methods update, page, list, check and deactivate stored sheets; the
 * only shared state is the injected repositories.
 */
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Core.Projections;
using MelriRa.Application.Core.Projections.AuxiliaresProjection.LivrosMovimentacaoCombustivel;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Auxiliares.LivrosMovimentacaoCombustivel;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Abastecimentos;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.LivrosMovimentacaoCombustivel;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.PostosCombustiveis;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.LivrosMovimentacaoCombustivel;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    public class LivroMovimentacaoCombustivelAppService : ILivroMovimentacaoCombustivelAppService
    {
        private readonly IVolumeInicialRepositoryRead _volumeInicialRepositoryRead;
        private readonly IRepositoryBaseWrite<VolumeInicial> _volumeInicialRepositoryWrite;
        private readonly ITanqueRepositoryRead _tanqueRepositoryRead;
        private readonly IRepositoryRead<RegistroAbastecimento> _abastecimentoRepositoryRead;
        private readonly IMovimentacaoRepositoryRead _movimentacaoRepositoryRead;
        private readonly IRepositoryRead<Folha> _folhaRepositoryRead;
        private readonly IRepositoryBaseWrite<Folha> _folhaRepositoryWrite;
        private readonly IConfiguracaoRepositoryRead _configuracaoRepositoryRead;

        public LivroMovimentacaoCombustivelAppService(IVolumeInicialRepositoryRead volumeInicialRepositoryRead, 
            IRepositoryBaseWrite<VolumeInicial> volumeInicialRepositoryWrite, ITanqueRepositoryRead tanqueRepositoryRead, 
            IRepositoryRead<RegistroAbastecimento> abastecimentoRepositoryRead, IMovimentacaoRepositoryRead movimentacaoRepositoryRead,
            IRepositoryRead<Folha> folhaRepositoryRead, IRepositoryBaseWrite<Folha> folhaRepositoryWrite, IConfiguracaoRepositoryRead configuracaoRepositoryRead)
        {
            _volumeInicialRepositoryRead = volumeInicialRepositoryRead;
            _volumeInicialRepositoryWrite = volumeInicialRepositoryWrite;
            _tanqueRepositoryRead = tanqueRepositoryRead;
            _abastecimentoRepositoryRead = abastecimentoRepositoryRead;
            _movimentacaoRepositoryRead = movimentacaoRepositoryRead;
            _folhaRepositoryRead = folhaRepositoryRead;
            _folhaRepositoryWrite = folhaRepositoryWrite;
            _configuracaoRepositoryRead = configuracaoRepositoryRead;
        }

        public async Task<FolhaDto> Atualizar(FolhaDto dto, IUsuarioIdentity usuarioIdentity)
        {
            // ObjectId.Parse throws a FormatException when dto.Id is not a valid 24-digit hex
            // ObjectId, before any lookup is made.
            var idFolha = ObjectId.Parse(dto.Id);
            // The lookup loads the user's company sheets and matches the id in memory, so an id
            // that belongs to another company is reported as not found.
            Folha folhaEncontrada = (await _folhaRepositoryRead.FindAsync(EntityBaseEmpresaSpecification<Folha>.PorEmpresa(usuarioIdentity.IdEmpresa)))
                .FirstOrDefault(x => x.Id.Equals(idFolha));
            if (folhaEncontrada.IsNull())
            {
                throw new Exception("Folha não encontrada");
            }
            // The domain Atualizar returns the sheet that is persisted and returned, with the user
            // name passed in alongside the mapped changes.
            Folha folhaAtualizada = folhaEncontrada.Atualizar(FolhaProjection.Morfar(dto), usuarioIdentity.NomeUsuario);
            await _folhaRepositoryWrite.UpdateAsync(folhaAtualizada);
            return FolhaProjection.ProjectedAsDto(folhaAtualizada);
        }

        public async Task<PaginaEntityDto> PesquisarAtivos(IUsuarioIdentity usuarioIdentity, string informacao, 
        short pagina = 1, short tamanho = 30)
        {
            // Pages the company's active sheets matching informacao, newest Data first; defaults
            // are page 1 with 30 rows.
            var query = await _folhaRepositoryRead.Find(FolhaSpecifications.PorAtivo(EntityBaseEmpresaSpecification<Folha>.PorEmpresa(usuarioIdentity.IdEmpresa)),
              informacao, pagina, tamanho, Infrastructure.Crosscutting.Enum.SortType.Desc, x => x.Data);
            return PaginaProjection.ProjectedAsDto(query, FolhaProjection.
                ProjectedAsCollectionDto(query.Lista));
        }

        public async Task<PaginaEntityDto> PesquisarInativos(IUsuarioIdentity usuarioIdentity, string informacao,
         short pagina = 1, short tamanho = 30)
        {
            // Same paging as PesquisarAtivos, but over inactive sheets.
            var query = await _folhaRepositoryRead.Find(FolhaSpecifications.PorInativo(EntityBaseEmpresaSpecification<Folha>.PorEmpresa(usuarioIdentity.IdEmpresa)),
               informacao, pagina, tamanho, Infrastructure.Crosscutting.Enum.SortType.Desc, x => x.Data);
            return PaginaProjection.ProjectedAsDto(query, FolhaProjection.
                ProjectedAsCollectionDto(query.Lista));
        }

        public async Task Gravar(VolumeDto volumeInicialDto, string idEmpresa)
        {
            var volumeInicial = VolumeInicialProjection.Morfar(volumeInicialDto, idEmpresa);
            // Looks for an initial-volume record already stored for the same company and date.
            var volumeBase = _volumeInicialRepositoryRead.FindOne(VolumeInicialSpecification.PorData(EntityBaseEmpresaSpecification<VolumeInicial>.PorEmpresa(idEmpresa), volumeInicial.Data));
            // Copying the stored id makes UpdateAsync target the record already kept for that date
            // instead of a separate one.
            if (volumeBase.IsNotNull())
                volumeInicial.SetarId(volumeBase.Id);
            await _volumeInicialRepositoryWrite.UpdateAsync(volumeInicial);
        }

        public async Task<VolumeDto> Obter(string idEmpresa, DateTime data)
        {
            var tanques = _tanqueRepositoryRead.Find(EntityEmpresaSpecification<Tanque>.AtivoPorEmpresa(idEmpresa));
            var volumeInicial = (await _volumeInicialRepositoryRead.FindAsync(VolumeInicialSpecification.PorData(EntityBaseEmpresaSpecification<VolumeInicial>.PorEmpresa(idEmpresa), data))).FirstOrDefault();
            // With no stored record for the date, the starting volumes are derived from the
            // previous day's active sheets; the derived value is not saved here.
            if (volumeInicial.IsNull())
            {
                volumeInicial = GerarVolumeInicial(data, idEmpresa, tanques);
            }
            // Collects the distinct fuel products sold through the active tanks' pumps and
            // nozzles; grouping by Id keeps the first, so two nozzles selling one product give one
            // entry.
            var combustiveis = tanques.SelectMany(a => a.Bombas.SelectMany(b => b.Bicos.Select(c => c.ProdutoEmpresa))).
                GroupBy(a => a.Id).Select(a => a.FirstOrDefault()).ToListEmptyWhenNull();
            // Completed, active movements containing those fuels for this single day: purchase
            // notes filtered by entry/exit date-time, electronic inbound notes by issue date.
            var movimentacoesEntrada = await _movimentacaoRepositoryRead.FindAsync(
              MovimentacaoSpecification.And(MovimentacaoSpecification.PorProdutoServicoEmpresaReferencia(
                  MovimentacaoSpecification.PorSituacaoConcluido(EntityEmpresaSpecification<Movimentacao>.AtivoPorEmpresa(idEmpresa)),
                  combustiveis.Select(x => x.Id)),
                MovimentacaoSpecification.Or(MovimentacaoSpecification.PorTipo<NotaFiscalCompra>(
                    MovimentacaoSpecification.PorDataHoraEntradaSaida(volumeInicial.Data, volumeInicial.Data)),
                    MovimentacaoSpecification.PorTipo<NotaFiscalEletronicaEntrada>(MovimentacaoSpecification.PorDataEmissao(volumeInicial.Data, volumeInicial.Data))))
            );
            var itensCombustivel = new List<TanqueCombustivel>();
            foreach (var mov in movimentacoesEntrada)
            {
                // Only items implementing the fuel-entry interface contribute, and each may spread
                // its quantity over several tanks.
                foreach (var item in mov.Itens.OfType<IItemDocumentoFiscalEntradaCombustivel>())
                {
                    itensCombustivel.AddRange(item.TanquesCombustivel);
                }
            }

            // Totals entries per tank, both raw and with the conversion factor; deliveries of 5000
            // and 3000 into the same tank become one entry of 8000.
            var volumesEntrada = itensCombustivel.GroupBy(g => new { g.TanqueReferencia }).Select(item =>
                new TanqueVolumeEntrada(item.Key.TanqueReferencia.ToString(),
                item.Sum(a => a.Quantidade), item.Sum(a => a.QuantidadeAplicadoFatorConversao))).ToList();

            // The final volume is projected from the starting volumes bound to the tank list plus
            // the day's entries, then mapped to a DTO together with the tanks.
            return VolumeInicialProjection.ProjectedAsDto(_volumeInicialRepositoryRead.ProjetarVolumeFinal(volumeInicial.ComTanques(tanques), volumesEntrada, true), tanques);
        }

        /// <summary>
        /// Builds an unsaved starting-volume record for the given date.
        /// </summary>
        private VolumeInicial GerarVolumeInicial(DateTime data, string idEmpresa, IEnumerable<Tanque> tanques)
        {
            var folhasDiaAnterior = _folhaRepositoryRead.Find(
                FolhaSpecifications.PorData(FolhaSpecifications.PorAtivo(EntityBaseEmpresaSpecification<Folha>.PorEmpresa(idEmpresa)), data.AddDays(-1)));
            var volumes = tanques.Select(x =>
            {
                // Sums VolumeFinal over every active sheet of the previous day that lists this
                // tank; a tank that appears in no such sheet starts at 0, and one in two sheets
                // with 700 and 500 starts at 1200.
                var volumeInicial = folhasDiaAnterior.Sum(f => f.Tanques.Where(t => t.TanqueReferencia.Equals(x.Id)).Sum(i => i.VolumeFinal));
                return TanqueVolume.Criar().ComTanqueReferencia(x.Id.ToString()).ComVolume(volumeInicial).Build();
            }).ToListEmptyWhenNull();

            return new VolumeInicial(data, ObjectId.Parse(idEmpresa), volumes);
        }

        public async Task<IEnumerable<FolhaDto>> GerarFolhas(VolumeDto volumeInicialDto, string idEmpresa)
        {
            var retorno = new List<Folha>();
            // Generates every day from the DTO's date through today inclusive; a date three days
            // back gives dias = 3 and four iterations, while a future date gives a negative count
            // and generates nothing.
            if (volumeInicialDto.GerarProximasAutomaticamente)
            {
                var dias = (int)DateTime.Today.Subtract(volumeInicialDto.Data).TotalDays;

                for (int i = 0; i <= dias; i++)
                {
                    var data = volumeInicialDto.Data.AddDays(i);
                    try
                    {
                        // Replaces the DTO's tank volumes with those Obter computes for the day,
                        // so RetornarFolhasGeradas uses them instead of the caller's values.
                        await Obter(idEmpresa, data).ContinueWith(task => volumeInicialDto.Tanques = task.Result.Tanques);
                        var folhasGeradasParaODia = await RetornarFolhasGeradas(volumeInicialDto, data, idEmpresa);
                        retorno.AddRange(folhasGeradasParaODia);
                    }
                    catch (Exception ex)
                    {
                        // Days that already have sheets are skipped by matching the message thrown
                        // in RetornarFolhasGeradas; any other error is re-raised as a plain
                        // Exception carrying only the message.
                        if (!ex.Message.Contains("já foram geradas"))
                            throw new Exception(ex.Message);
                    }
                }
            }
            else
            {
                // Without automatic generation, only the DTO's date is generated, using the tank
                // volumes the caller sent.
                var folhasGeradas = await RetornarFolhasGeradas(volumeInicialDto, volumeInicialDto.Data, idEmpresa);
                retorno.AddRange(folhasGeradas);
            }
            return FolhaProjection.ProjectedAsCollectionDto(retorno);
        }

        private async Task<List<Folha>> RetornarFolhasGeradas(VolumeDto volumeInicialDto, DateTime data, string idEmpresa)
        {
            // Refuses a date that already has an active sheet; GerarFolhas relies on this message
            // text to skip such days.
            if (_folhaRepositoryRead.FindOne(FolhaSpecifications.PorData(FolhaSpecifications.PorAtivo(EntityBaseEmpresaSpecification<Folha>.PorEmpresa(idEmpresa)), data)).IsNotNull())
                throw new Exception($"Folhas referente à data {data:dd/MM/yyyy} já foram geradas!");

            // Tanks are ordered by Numero and the same ordered set goes into every fuel's sheet.
            var tanques = _tanqueRepositoryRead.Find(EntityEmpresaSpecification<Tanque>.AtivoPorEmpresa(idEmpresa)).ToListEmptyWhenNull().OrderBy(x => x.Numero);
            var combustiveis = tanques.SelectMany(a => a.Bombas.SelectMany(b => b.Bicos.Select(c => c.ProdutoEmpresa))).
                GroupBy(a => a.Id).Select(a => a.FirstOrDefault()).ToListEmptyWhenNull();
            // Fuelings from the start of the day to ToFinalDia of the same date.
            var abastecimentos = _abastecimentoRepositoryRead.Find(AbastecimentoSpecifications.PorDataHora(EntityBaseEmpresaSpecification<RegistroAbastecimento>.PorEmpresa(idEmpresa), data.Date, data.Date.ToFinalDia()));
            var volumes = volumeInicialDto.Tanques.MorfarCollection().ToListEmptyWhenNull();
            var movimentacoesEntrada = await _movimentacaoRepositoryRead.FindAsync(
                MovimentacaoSpecification.And(MovimentacaoSpecification.PorProdutoServicoEmpresaReferencia(
                    MovimentacaoSpecification.PorSituacaoConcluido(EntityEmpresaSpecification<Movimentacao>.AtivoPorEmpresa(idEmpresa)),
                    combustiveis.Select(x => x.Id)),
                  MovimentacaoSpecification.Or(MovimentacaoSpecification.PorTipo<NotaFiscalCompra>(
                      MovimentacaoSpecification.PorDataHoraEntradaSaida(data, data)),
                      MovimentacaoSpecification.PorTipo<NotaFiscalEletronicaEntrada>(MovimentacaoSpecification.PorDataEmissao(data, data))))
            );

            // Active sheets from the start of the month selected by PorInicioMesAteMenorData are
            // used both for numbering and for carrying values forward.
            var folhasMes = _folhaRepositoryRead.Find(FolhaSpecifications.PorInicioMesAteMenorData(FolhaSpecifications.PorAtivo(EntityBaseEmpresaSpecification<Folha>.PorEmpresa(idEmpresa)), data));
            // Keeps the latest sheet per fuel; a fuel with sheets on the 1st, 2nd and 3rd keeps
            // the 3rd.
            var folhasAnteriores = folhasMes.
                GroupBy(x => x.CombustivelReferencia, (combustivel, lista) => lista.OrderBy(x => x.Data).Last()).
                ToListEmptyWhenNull();

            // Every fuel's sheet is built from the same date, tanks, fuelings, volumes, entries
            // and previous sheets; only the product differs.
            Folha criarFolha(ProdutoServicoEmpresa combustivel) => new Folha(data, combustivel, ObjectId.Parse(idEmpresa), tanques, abastecimentos, volumes,
                    movimentacoesEntrada, folhasAnteriores);
            var folhas = combustiveis.Select(criarFolha).ToListEmptyWhenNull();

            var configuracao = _configuracaoRepositoryRead.Get(idEmpresa);
            // Numbering depends on the month's existing sheets and the company's configured book
            // type, and must run before the sheets are added.
            FolhaHelper.Numerar(folhas, folhasMes, configuracao.Geral.TipoLivroMovimentacaoCombustivel.Valor);

            _folhaRepositoryWrite.Add(folhas);
            return folhas;
        }

        /// <summary>
        /// Reports whether the latest earlier active sheet in the month is more than one whole day
        /// before the date, e.g. last sheet on the 10th with date 12th gives 2 and true, 11th gives
        /// 1 and false.
        /// </summary>
        public bool ExisteFolhaAnteriorComIntervaloMaiorQueUmDia(DateTime data, string idEmpresa)
        {
            var folhasAnteriores = _folhaRepositoryRead.Find(
                FolhaSpecifications.PorInicioMesAteMenorData(FolhaSpecifications.PorAtivo(EntityBaseEmpresaSpecification<Folha>.PorEmpresa(idEmpresa)), data));
            // With no earlier sheet in the month the answer is false, so a gap reaching back into
            // the previous month is not reported.
            if (!folhasAnteriores.Any())
                return false;

            // TimeSpan.Days counts whole days only, so time-of-day parts of either value can lower
            // the result.
            return (Convert.ToDateTime(data) - Convert.ToDateTime(folhasAnteriores.OrderByDescending(x => x.Data).FirstOrDefault().Data)).Days > 1;
        }

        public async Task<IEnumerable<FolhaDto>> ObterFolhas(DateTime data, string produtoServicoEmpresaReferencia, string idEmpresa)
        {
            // Active sheets for one fuel reference within the month of the given date.
            var folhas = await _folhaRepositoryRead.FindAsync(
                FolhaSpecifications.PorCombustivel(FolhaSpecifications.PorMes(
                FolhaSpecifications.PorAtivo(EntityBaseEmpresaSpecification<Folha>.PorEmpresa(idEmpresa)), data), produtoServicoEmpresaReferencia));

            return FolhaProjection.ProjectedAsCollectionDto(folhas);
        }

        public async Task Desativar(DateTime data, bool desativarPosteriores, string idEmpresa)
        {
            // With desativarPosteriores the date and all later active sheets are selected;
            // otherwise only that date's active sheets.
            var folha = desativarPosteriores ? await _folhaRepositoryRead.FindAsync(FolhaSpecifications.PorDataIgualEMaior(FolhaSpecifications.PorAtivo(EntityBaseEmpresaSpecification<Folha>.PorEmpresa(idEmpresa)), data)) :
                await _folhaRepositoryRead.FindAsync(FolhaSpecifications.PorData(FolhaSpecifications.PorAtivo(EntityBaseEmpresaSpecification<Folha>.PorEmpresa(idEmpresa)), data));

            // Throws when nothing matched, so deactivating an already inactive day fails rather
            // than doing nothing.
            if (!folha.Any())
            {
                throw new Exception($"Nenhuma folha encontrada no dia {data.Date:dd/MM/yyyy}");
            }

            // Every selected sheet is deactivated through DesativarFolha and written back in a
            // single update call.
            await _folhaRepositoryWrite.UpdateAsync(folha.Select(x => x.DesativarFolha()).ToList());
        }

        public bool ExisteFolhaPosterior(DateTime data, string idEmpresa)
        {
            // True when any active sheet of the company falls after the given date.
            return _folhaRepositoryRead.Find(FolhaSpecifications.PorPosteriorData(FolhaSpecifications.PorAtivo(EntityBaseEmpresaSpecification<Folha>.PorEmpresa(idEmpresa)), data)).Any();
        }
    }

}
