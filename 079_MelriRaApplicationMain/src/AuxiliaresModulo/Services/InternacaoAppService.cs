/*
 * Application service for internações (hospital stays of animals), scoped by company, that maps
 * DTOs to domain objects and back through InternacaoProjection. Reads and writes go through the
 * injected repositories, and every path that returns internações first joins them in memory with
 * their animals and veterinarians, fetched in batches by id. Saving an internação also expands new
 * medical prescriptions into scheduled executions, carries stored items forward when none are
 * supplied, and then updates the linked animal's alive flag and weighings. Other members build the
 * form DTO, paged and per-animal lists, item lines for billing, a date-range report, and the
 * edit-lock fields.
 */
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Core.Projections.AuxiliaresProjection;
using MelriRa.Application.Core.Projections.AuxiliaresProjection.Internacoes;
using MelriRa.Application.Core.Projections.CadastrosProjection.Animais;
using MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas;
using MelriRa.Application.Core.Projections.MovimentacoesProjection;
using MelriRa.Application.Main.CadastrosModulo.Services;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Auxiliares.Internacoes;
using MelriRa.Application.Main.Dto.Mobiles;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Internacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Animais;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Boxes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.IndicadoresPresencaConsumidor;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Function;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Infrastructure.Crosscutting.Model.IndicadoresOperacaoConsumidorFinal;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    /// <summary>
    /// The read and write Internacao repositories are passed to the base class and also kept in
    /// fields here, so both RepositoryWrite and _internacaoRepositoryWrite refer to the same write
    /// repository.
    /// </summary>
    public class InternacaoAppService : CrudEmpresaAppService<Internacao, InternacaoDto>, IInternacaoAppService
    {
        private readonly IRepositoryRead<Internacao> _internacaoRepositoryRead;
        private readonly IRepositoryWrite<Internacao> _internacaoRepositoryWrite;
        private readonly IRepositoryRead<Animal> _animalRepositoryRead;
        private readonly IRepositoryWrite<Animal> _animalRepositoryWrite;
        private readonly IPessoaRepositoryRead _pessoaRepositoryRead;
        private readonly IRepositoryRead<Box> _boxRepositoryRead;
        private readonly IAnimalAppService _animalAppService;

        public InternacaoAppService(IRepositoryRead<Internacao> internacaoRepositoryRead, IRepositoryWrite<Internacao> internacaoRepositoryWrite,
            IRepositoryRead<Animal> animalRepositoryRead, IPessoaRepositoryRead pessoaRepositoryRead, IRepositoryRead<Box> boxRepositoryRead, 
            IAnimalAppService animalAppService, IRepositoryWrite<Animal> animalRepositoryWrite) : base(internacaoRepositoryRead, internacaoRepositoryWrite) 
        {
            this._internacaoRepositoryRead = internacaoRepositoryRead;
            this._animalRepositoryRead = animalRepositoryRead;
            this._pessoaRepositoryRead = pessoaRepositoryRead;
            this._boxRepositoryRead = boxRepositoryRead;
            this._animalAppService = animalAppService;
            this._animalRepositoryWrite = animalRepositoryWrite;
            this._internacaoRepositoryWrite = internacaoRepositoryWrite;
        }

        /// <summary>
        /// Maps the DTO with the user's company id and adds it, then projects the new entity on a
        /// thread-pool task. Prescriptions are not expanded into executions on this path; that step
        /// runs only in SalvarInternacao.
        /// </summary>
        public override async Task<InternacaoDto> Adicionar(InternacaoDto dto, IUsuarioIdentity usuarioIdentity)
        {
            var objeto = this.Morfar(dto, usuarioIdentity);
            RepositoryWrite.Add(objeto);
            return await Task.Factory.StartNew(() => this.Projetar(objeto));
        }

        /// <summary>
        /// Delegates with no item list, so SalvarInternacao reloads the stored internação and
        /// copies its items onto the updated object.
        /// </summary>
        public override async Task<InternacaoDto> Atualizar(InternacaoDto dto, IUsuarioIdentity usuarioIdentity) =>
            await this.SalvarInternacao(dto, usuarioIdentity);

        /// <summary>
        /// Expands one prescription into its list of ExecucaoDto entries, one per planned
        /// administration, and replaces prescricaoMedica.Execucoes with them. A fresh ObjectId
        /// string is put in Controle and copied onto every execution, which links them to the
        /// prescription and also marks it as processed for the check in SalvarInternacao. Invalid
        /// interval settings throw before anything is added.
        /// </summary>
        private void ProcessarPrescricaoMedica(PrescricaoMedicaDto prescricaoMedica)
        {
            prescricaoMedica.Controle = MongoDB.Bson.ObjectId.GenerateNewId().ToString();
            var execucoes = new List<ExecucaoDto>();

            switch (prescricaoMedica.FrequenciaPrescricaoMedica)
            {
                // Recurrent prescriptions are driven by two settings:
                // PorQuantoTempoPrescricaoMedica chooses whether PorQuantoTempo counts hours, days
                // or a number of doses, and IntervaloFrequenciaPrescricaoMedica chooses whether
                // Intervalo counts hours or days.
                case FrequenciaPrescricaoMedica.Recorrente:

                    switch (prescricaoMedica.PorQuantoTempoPrescricaoMedica)
                    {
                        case PorQuantoTempoPrescricaoMedica.Horas:

                            // A positive interval in hours or days is required here, because
                            // RetornarDataHoraRecorrente leaves the date unchanged for any other
                            // unit, and a zero or negative step would keep the while loop below
                            // from ever reaching the end time.
                            if (prescricaoMedica.Intervalo <= 0 ||
                                (prescricaoMedica.IntervaloFrequenciaPrescricaoMedica != IntervaloFrequenciaPrescricaoMedica.Horas &&
                                 prescricaoMedica.IntervaloFrequenciaPrescricaoMedica != IntervaloFrequenciaPrescricaoMedica.Dias))
                                throw new Exception("Intervalo inválido");

                            switch (prescricaoMedica.IntervaloFrequenciaPrescricaoMedica)
                            {
                                case IntervaloFrequenciaPrescricaoMedica.Horas:

                                    if (prescricaoMedica.Intervalo > prescricaoMedica.PorQuantoTempo)
                                   
                                        throw new Exception("Intervalo inválido");

                                    break;

                                case IntervaloFrequenciaPrescricaoMedica.Dias:

                                    // The interval in days is converted to hours before it is
                                    // compared with the duration in hours. Example: 2 days over 36
                                    // hours gives 48 > 36, so it throws.
                                    if (prescricaoMedica.Intervalo * 24 > prescricaoMedica.PorQuantoTempo)
                                        
                                        throw new Exception("Intervalo inválido");

                                    break;
                            }

                            // The first execution always falls on InicioProcedimento. Later ones
                            // are added while they stay strictly before the end. Example: 24 hours
                            // every 8 hours from 08:00 gives 08:00, 16:00 and 00:00; the next step
                            // lands exactly on the end, so it is excluded and there are three
                            // executions.
                            execucoes.Add(new ExecucaoDto()
                            {
                                Controle = prescricaoMedica.Controle,
                                DataHora = prescricaoMedica.InicioProcedimento,
                                ResumoProcedimento = prescricaoMedica.Resumo
                            });

                            var dataHoraRecorrente = prescricaoMedica.InicioProcedimento;

                            dataHoraRecorrente = RetornarDataHoraRecorrente(prescricaoMedica, dataHoraRecorrente);

                            while (dataHoraRecorrente < prescricaoMedica.InicioProcedimento.AddHours(prescricaoMedica.PorQuantoTempo))
                            {
                                execucoes.Add(new ExecucaoDto()
                                {
                                    Controle = prescricaoMedica.Controle,
                                    DataHora = dataHoraRecorrente,
                                    ResumoProcedimento = prescricaoMedica.Resumo
                                });

                                dataHoraRecorrente = RetornarDataHoraRecorrente(prescricaoMedica, dataHoraRecorrente);
                            }

                            break;

                        case PorQuantoTempoPrescricaoMedica.Dias:

                            // Same validation as the hours branch, so that the loop below always
                            // advances by a positive interval.
                            if (prescricaoMedica.Intervalo <= 0 ||
                                (prescricaoMedica.IntervaloFrequenciaPrescricaoMedica != IntervaloFrequenciaPrescricaoMedica.Horas &&
                                 prescricaoMedica.IntervaloFrequenciaPrescricaoMedica != IntervaloFrequenciaPrescricaoMedica.Dias))
                                throw new Exception("Intervalo inválido");

                            switch (prescricaoMedica.IntervaloFrequenciaPrescricaoMedica)
                            {
                                case IntervaloFrequenciaPrescricaoMedica.Horas:

                                    // The interval in hours is scaled to days before it is
                                    // compared with the duration in days. Example: 72 hours over 2
                                    // days gives 3 > 2, so it throws.
                                    if ((prescricaoMedica.Intervalo / 24) > prescricaoMedica.PorQuantoTempo)
                                      
                                        throw new Exception("Intervalo inválido");

                                    break;

                                case IntervaloFrequenciaPrescricaoMedica.Dias:

                                    if (prescricaoMedica.Intervalo > prescricaoMedica.PorQuantoTempo)
                                        
                                        throw new Exception("Intervalo inválido");

                                    break;
                            }

                            // The loop bound is InicioProcedimento plus PorQuantoTempo days, and
                            // the end itself is excluded. Example: 3 days every 12 hours gives six
                            // executions, from the start to start + 60 hours.
                            execucoes.Add(new ExecucaoDto()
                            {
                                Controle = prescricaoMedica.Controle,
                                DataHora = prescricaoMedica.InicioProcedimento,
                                ResumoProcedimento = prescricaoMedica.Resumo
                            });

                            var dataRecorrente = prescricaoMedica.InicioProcedimento;

                            dataRecorrente = RetornarDataHoraRecorrente(prescricaoMedica, dataRecorrente);

                            while (dataRecorrente < prescricaoMedica.InicioProcedimento.AddDays(prescricaoMedica.PorQuantoTempo))
                            {
                                execucoes.Add(new ExecucaoDto()
                                {
                                    Controle = prescricaoMedica.Controle,
                                    DataHora = dataRecorrente,
                                    ResumoProcedimento = prescricaoMedica.Resumo
                                });

                                dataRecorrente = RetornarDataHoraRecorrente(prescricaoMedica, dataRecorrente);
                            }

                            break;

                        // In this branch PorQuantoTempo is a count of doses, and no interval
                        // validation is applied. The first dose is at InicioProcedimento and the
                        // loop adds the remaining PorQuantoTempo − 1. Example: 4 doses every 6
                        // hours gives start, +6 h, +12 h and +18 h. If the interval unit is
                        // neither hours nor days, only the first dose is added.
                        case PorQuantoTempoPrescricaoMedica.Vezes:

                            execucoes.Add(new ExecucaoDto()
                            {
                                Controle = prescricaoMedica.Controle,
                                DataHora = prescricaoMedica.InicioProcedimento,
                                ResumoProcedimento = prescricaoMedica.Resumo
                            });

                            var novaData = prescricaoMedica.InicioProcedimento;

                            for (var vez = 1; vez < prescricaoMedica.PorQuantoTempo; vez++)
                            {
                                switch (prescricaoMedica.IntervaloFrequenciaPrescricaoMedica)
                                {
                                    case IntervaloFrequenciaPrescricaoMedica.Horas:

                                        novaData = novaData.AddHours(prescricaoMedica.Intervalo);

                                        execucoes.Add(new ExecucaoDto()
                                        {
                                            Controle = prescricaoMedica.Controle,
                                            DataHora = novaData,
                                            ResumoProcedimento = prescricaoMedica.Resumo
                                        });

                                        break;

                                    case IntervaloFrequenciaPrescricaoMedica.Dias:

                                        novaData = novaData.AddDays(prescricaoMedica.Intervalo);

                                        execucoes.Add(new ExecucaoDto()
                                        {
                                            Controle = prescricaoMedica.Controle,
                                            DataHora = novaData,
                                            ResumoProcedimento = prescricaoMedica.Resumo
                                        });

                                        break;
                                }
                            }
                            break;
                    }
                    break;

                // A single-dose prescription gets exactly one execution, at InicioProcedimento.
                case FrequenciaPrescricaoMedica.Unica:

                    execucoes.Add(new ExecucaoDto()
                    {
                        Controle = prescricaoMedica.Controle,
                        DataHora = prescricaoMedica.InicioProcedimento,
                        ResumoProcedimento = prescricaoMedica.Resumo
                    });

                    break;

                // An as-needed prescription gets one execution with no DataHora set, flagged
                // QuandoNecessario instead of scheduled.
                case FrequenciaPrescricaoMedica.QuandoNecessario:

                    execucoes.Add(new ExecucaoDto()
                    {
                        Controle = prescricaoMedica.Controle,
                        QuandoNecessario = true,
                        ResumoProcedimento = prescricaoMedica.Resumo
                    });

                    break;
            }

            prescricaoMedica.Execucoes = new List<ExecucaoDto>(execucoes);
        }

        /// <summary>
        /// Advances the date by Intervalo hours or days according to the prescription's interval
        /// unit. For any other unit the date is returned unchanged, which is why the recurrent
        /// branches check the unit before they loop on this method.
        /// </summary>
        private static DateTime RetornarDataHoraRecorrente(PrescricaoMedicaDto prescricaoMedica, DateTime dataHoraRecorrente)
        {
            switch (prescricaoMedica.IntervaloFrequenciaPrescricaoMedica)
            {
                case IntervaloFrequenciaPrescricaoMedica.Horas:

                    dataHoraRecorrente = dataHoraRecorrente.AddHours(prescricaoMedica.Intervalo);

                    break;

                case IntervaloFrequenciaPrescricaoMedica.Dias:

                    dataHoraRecorrente = dataHoraRecorrente.AddDays(prescricaoMedica.Intervalo);

                    break;
            }

            return dataHoraRecorrente;
        }

        /// <summary>
        /// The company id always comes from the caller's identity, not from the DTO.
        /// </summary>
        protected override Internacao Morfar(InternacaoDto dto, IUsuarioIdentity usuarioIdentity) => InternacaoProjection.Morfar(dto, usuarioIdentity.IdEmpresa);

        /// <summary>
        /// Wraps the single entity in a list so that it reuses the batched fill of animal and
        /// veterinarian, then projects the first result.
        /// </summary>
        protected override InternacaoDto Projetar(Internacao internacao) => InternacaoProjection.ProjectedAsDto(this.PreencherAnimaisEVeterinarios(new List<Internacao> { internacao }).FirstOrDefault());

        /// <summary>
        /// Fetches the distinct animals and the veterinarians in one query each and attaches them
        /// to every internação before projection. Unlike PreencherAnimaisEVeterinarios, the animals
        /// here are not passed through _animalAppService.PreencherPessoas.
        /// </summary>
        protected override IEnumerable<InternacaoDto> Projetar(IEnumerable<Internacao> lista)
        {
            var referencias = lista.Select(x => x.AnimalReferencia).Distinct();

            var animais = _animalRepositoryRead.GetIn<MongoDB.Bson.ObjectId>(x => x.Id, referencias);

            var veterinarios = _pessoaRepositoryRead.GetIn<MongoDB.Bson.ObjectId>(x => x.Id, lista.Select(x => x.VeterinarioReferencia)).ToArray();

            return InternacaoProjection.ProjectedAsCollectionDto(lista.Select(x => x.SetarAnimal(animais.ToArray()).SetarVeterinario(veterinarios)));
        }

        public async Task<InternacaoDto> ObterDto() => await this.PreencherDto(new InternacaoDto());

        /// <summary>
        /// Runs on a thread-pool task. For a persisted DTO it copies the stored Versao onto it, and
        /// for every DTO it attaches the active veterinarians and all boxes. GetById is called with
        /// the parsed Id, and its result is dereferenced with no null check.
        /// </summary>
        public async Task<InternacaoDto> PreencherDto(InternacaoDto dto)
        {
            return await Task.Factory.StartNew(() =>
            {
                if (!dto.IsTransient())
                {
                    var internacao = _internacaoRepositoryRead.GetById(HelperObjectId.TryParseReferencia(dto.Id));

                    dto.Versao = internacao.Versao;
                }

                var veterinarios = _pessoaRepositoryRead.Find(PessoaSpecifications.AtivoPorTipoCadastro(true, TipoPessoaCadastro.Veterinario));

                dto.Veterinarios = PessoaProjection.ProjectedAsCollectionDto(veterinarios);

                var boxes = _boxRepositoryRead.Find(EntityBaseSpecification<Box>.All());

                dto.Boxes = BoxProjection.ProjectedAsCollectionDto(boxes);

                return dto;
            });
        }

        public async Task<IEnumerable<InternacaoDto>> ObterInternacoesEmAndamento(PesquisaDto pesquisa, bool mostrarObitosEAltas, string empresaReferencia)
        {
            // Filters by company and by ongoing situation, where mostrarObitosEAltas is passed on
            // to the specification. Searches by the Texto part of the query, pages with Pagina and
            // Tamanho, and sorts ascending by the box description.
            var internacoesPageList = await _internacaoRepositoryRead.Find(InternacaoSpecification.PorSituacaoEmAndamento(
                EntityBaseEmpresaSpecification<Internacao>.PorEmpresa(empresaReferencia), mostrarObitosEAltas), pesquisa.Informacao.To<TextoNumericoDto>().Texto, pesquisa.Pagina, (int)pesquisa.Tamanho,
                SortType.ASC, x => x.Box.Descricao);

            // Only the current page is filled with animals and veterinarians, which keeps the
            // batch lookups limited to the page size.
            var internacoes = this.PreencherAnimaisEVeterinarios(internacoesPageList.Lista.ToArray());

            return InternacaoProjection.ProjectedAsCollectionDto(internacoes);
        }

        /// <summary>
        /// Reads the prescriptions embedded in the stored internação; no other repository is
        /// queried.
        /// </summary>
        public IEnumerable<PrescricaoMedicaDto> ObterPrescricoesMedicasPorInternacoesId(string internacaoReferencia)
        {
            var referenciaInternacao = HelperObjectId.TryParseReferencia(internacaoReferencia);
            var internacao = this._internacaoRepositoryRead.GetById(referenciaInternacao);

            return PrescricaoMedicaProjection.ProjectedAsCollectionDto(internacao.PrescricaoMedicas);
        }

        /// <summary>
        /// Errors are not thrown to the caller. The exception message is placed in
        /// ApiData.Exception and Data is left unset, so callers must check both fields.
        /// </summary>
        public async Task<ApiData<IEnumerable<InternacaoMobileDto>>> ObterInternacoesPorAnimalMobile(string animalReferencia, IUsuarioIdentity usuarioIdentity)
        {
            var result = new ApiData<IEnumerable<InternacaoMobileDto>>();

            try
            {
                var internacoes = await _internacaoRepositoryRead.FindAsync(InternacaoSpecification.PorAnimalReferencia(
                    EntityBaseEmpresaSpecification<Internacao>.PorEmpresa(usuarioIdentity.IdEmpresa), HelperObjectId.TryParseReferencia(animalReferencia)));

                result.Data = InternacaoProjection.ProjectedAsMobileCollectionDto(this.PreencherAnimaisEVeterinarios(internacoes));
            }

            catch (Exception exception)
            {
                result.Exception = exception.Message;
            }

            return result;
        }


        /// <summary>
        /// Not paged. It returns every internação of the animal within the company, filled with
        /// animal and veterinarian. The method is marked async but awaits nothing.
        /// </summary>
        public async Task<IEnumerable<InternacaoDto>> ObterInternacoesPorAnimal(string animalReferencia, string empresaReferencia)
        {
            var internacoes = _internacaoRepositoryRead.Find(InternacaoSpecification.PorAnimalReferencia(
                EntityBaseEmpresaSpecification<Internacao>.PorEmpresa(empresaReferencia), HelperObjectId.TryParseReferencia(animalReferencia)));

            return InternacaoProjection.ProjectedAsCollectionDto(this.PreencherAnimaisEVeterinarios(internacoes.ToArray()));
        }

        /// <summary>
        /// Builds the stored items of an internação as movement lines. Each item gets the animal's
        /// owner as the movement person, the company (loaded as a Pessoa by id) as issuer, and the
        /// entries with Codigo 1 from the static operation-indicator and buyer-presence tables.
        /// </summary>
        public IEnumerable<ItemDto> ObterItensInternacao(string internacaoReferencia, string empresaReferencia)
        {
            var empresa = _pessoaRepositoryRead.GetById(HelperObjectId.TryParseReferencia(empresaReferencia));
            var internacaoReferenciaDomain = HelperObjectId.TryParseReferencia(internacaoReferencia);
            var internacao = _internacaoRepositoryRead.GetById(internacaoReferenciaDomain);
            var animalInternacao = _animalRepositoryRead.GetById(internacao.AnimalReferencia);

            var itens = ItemProjection.ProjectedAsCollectionDto(internacao.Itens);

            foreach (var item in itens)
            {
                item.PessoaMovimentacao = PessoaProjection.ProjectedAsDto(animalInternacao.Pessoa);
                item.EmpresaMovimentacao = PessoaProjection.ProjectedAsDto(empresa);
                item.IndicadorOperacaoMovimentacao = CodigoDescricaoProjection.ProjectedAsDto(
                    IndicadoresOperacaoConsumidorFinal.Dados.FirstOrDefault(x => x.Codigo == 1));
                item.IndicadorPresencaCompradorMovimentacao = CodigoDescricaoProjection.ProjectedAsDto(IndicadoresPresencaComprador.Dados.FirstOrDefault(x => x.Codigo == 1));
            }

            return itens;
        }

        /// <summary>
        /// Only the first prescription whose Controle is empty or default is expanded on each call.
        /// Expansion sets its Controle, so a later save does not expand it again.
        /// </summary>
        public async Task<InternacaoDto> SalvarInternacao(InternacaoDto internacao, IUsuarioIdentity usuarioIdentity, IEnumerable<ItemDto> itens = null)
        {
            if (internacao.PrescricoesMedicas.Any(x => x.Controle.IsObjectIdDefaultOrEmpty()))
                ProcessarPrescricaoMedica(internacao.PrescricoesMedicas.FirstOrDefault(x => x.Controle.IsObjectIdDefaultOrEmpty()));

            var objeto = this.Morfar(internacao, usuarioIdentity);

            // When items are supplied they are attached to the object. Otherwise the stored
            // internação is read by id and its items are copied over, so an update that carries no
            // items does not clear the ones already saved.
            if (itens.IsNotNull())
            {
                objeto.AdicionarItens(ItemProjection.MorfarCollection(itens));
            }

            else 
            {
                var internacaoBanco = _internacaoRepositoryRead.GetById(HelperObjectId.TryParseReferencia(internacao.Id));

                objeto.AdicionarItens(internacaoBanco.Itens);
            }

            // The internação is written before the animal. If the animal update below fails, the
            // internação change has already been persisted.
            RepositoryWrite.Update(objeto);

            var animal = _animalRepositoryRead.GetById(HelperObjectId.TryParseReferencia(internacao.AnimalReferencia));

            // A recorded death marks the animal as not alive. Nothing here sets it back to alive
            // when Obito is absent.
            if (objeto.Obito.IsNotNull())
            {
                animal.SetarVivo(false);
            }

            // The animal's weighings are replaced with the ones in the internação DTO on every
            // save.
            animal.SetarPesagens(PesagemProjection.MorfarCollection(internacao.Pesagens));

            await _animalRepositoryWrite.UpdateAsync(animal);

            return await Task.Factory.StartNew(() => this.Projetar(objeto));
        }

        /// <summary>
        /// Resolves animals and veterinarians with one GetIn query each, rather than one query per
        /// internação, and lets _animalAppService fill the animals' people. The returned sequence
        /// is a deferred LINQ Select: SetarAnimal and SetarVeterinario run each time it is
        /// enumerated, and animaisPreenchidos.ToArray() runs once for every element.
        /// </summary>
        public IEnumerable<Internacao> PreencherAnimaisEVeterinarios(IEnumerable<Internacao> internacoes)
        {
            var referencias = internacoes.Select(x => x.AnimalReferencia);

            var animais = _animalRepositoryRead.GetIn<MongoDB.Bson.ObjectId>(pd => pd.Id, referencias);

            var veterinarios = _pessoaRepositoryRead.GetIn<MongoDB.Bson.ObjectId>(pd => pd.Id, internacoes.Select(x => x.VeterinarioReferencia)).ToArray();

            var animaisPreenchidos = _animalAppService.PreencherPessoas(animais);

            return internacoes.Select(x => x.SetarAnimal(animaisPreenchidos.ToArray()).SetarVeterinario(veterinarios));
        }

        public async Task<IEnumerable<InternacaoRelatorioDto>> ObterInternacoesRelatorio(DateTime dataInicial, DateTime dataFinal, string animalReferencia, bool exibirObitosAltas)
        {
            // Starts from active internações within the date range, then applies the
            // ongoing-situation filter with exibirObitosAltas. The animal filter is added only
            // when a reference is given. Unlike the other queries there is no company filter.
            var specification = InternacaoSpecification.PorSituacaoEmAndamento(InternacaoSpecification.PorDataInicialFinal(
                Domain.Core.EntitySpecification<Internacao>.Ativo(), dataInicial, dataFinal), exibirObitosAltas);

            if (!animalReferencia.IsNullOrEmpty())
                specification = InternacaoSpecification.PorAnimalReferencia(specification, HelperObjectId.TryParseReferencia(animalReferencia));

            var internacoes = await _internacaoRepositoryRead.FindAsync(specification);

            // Only animals are attached for the report; veterinarians are not loaded.
            var animais = _animalRepositoryRead.GetIn<MongoDB.Bson.ObjectId>(x => x.Id, internacoes.Select(x => x.AnimalReferencia).Distinct());

            // Flattens each internação into a report row. Missing species, breed or sex become
            // empty strings, and when there is no discharge or death the flags are false and the
            // date is DateTime.MinValue.
            return internacoes.Select(x => x.SetarAnimal(animais.ToArray())).Select(x =>
            
                new InternacaoRelatorioDto()
                {
                    DataHoraInternacao = x.DataInclusao,
                    AnimalDescricao = x.Animal?.Nome.ToStringEmptyWhenNull(),
                    AnimalReferencia = x.Animal?.Id.ToStringEmptyWhenDefault(),
                    Idade = Calculos.CalcularIdade(x.Animal.DataNascimento),
                    Especie = x.Animal.EspecieAnimal.IsNotNull() ? x.Animal.EspecieAnimal.Descricao.ToStringEmptyWhenNull() : string.Empty,
                    Raca = x.Animal.RacaAnimal.IsNotNull() ? x.Animal?.RacaAnimal?.Descricao?.ToStringEmptyWhenNull() : string.Empty,
                    Sexo = x.Animal.Sexo.IsNotNull() ? x.Animal.Sexo.RetornarDescricao() : string.Empty,
                    Alta = x.Alta != null,
                    DataAlta = x.Alta?.DataHora ?? DateTime.MinValue,
                    Obito = x.Obito != null,
                    DataObito = x.Obito?.DataHora ?? DateTime.MinValue,
                    SituacaoAtualInternacao = x.SituacaoInternacao.RetornarDescricao()
                }).ToListEmptyWhenNull();
        }

        /// <summary>
        /// Marks the internação as being edited with two separate single-field updates, Edicao =
        /// true and DataUltimaEdicao = local now, so the two writes are not applied together as
        /// one.
        /// </summary>
        public void SetarInternacaoEdicao(string internacaoReferencia)
        {
            _internacaoRepositoryWrite.AtualizarCampo(HelperObjectId.TryParseReferencia(internacaoReferencia), x => x.Edicao, true);
            _internacaoRepositoryWrite.AtualizarCampo(HelperObjectId.TryParseReferencia(internacaoReferencia), x => x.DataUltimaEdicao, DateTime.Now);
        }
    }
}
