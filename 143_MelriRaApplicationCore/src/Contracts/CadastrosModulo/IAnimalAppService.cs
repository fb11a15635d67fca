/*
 * Contract for animal records that inherits the non-company CRUD, add, update, search and
 * reference contracts for AnimalDto. It adds per-animal lookups for schedules, image and file
 * attachments, and vaccines and consultations. It also offers searches by owner, report queries,
 * birthday lists and a paged mobile feed.
 */
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Auxiliares.Agendamentos;
using MelriRa.Application.Main.Dto.Cadastros.Animais;
using MelriRa.Application.Main.Dto.Mobiles;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Animais;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MelriRa.Application.Core.Contracts.CadastrosModulo
{
    public interface IAnimalAppService : ICrudAppService<AnimalDto>,
        IAdicionarAppService<AnimalDto>,
        IAtualizarAppService<AnimalDto>,
        IPesquisaAtivosAppService,
        IPesquisaInativosAppService,
        IReferenciaAppService<AnimalDto>,
        IReferenciaAtualizarAppService<AnimalDto>
    {
        Task<IEnumerable<AgendamentoDto>> PesquisarAgendamentoPorAnimal(DateTime dataInicial, DateTime dataFinal, string animalReferencia);

        Task<IEnumerable<AnexoAnimalDto>> ObterImagens(string animalReferencia);
        Task<IEnumerable<AnexoAnimalDto>> ObterArquivos(string animalReferencia);

        /// <summary>
        /// Takes and returns an AnimalDto synchronously, for filling its vaccine and consultation
        /// data.
        /// </summary>
        AnimalDto PreencherVacinasConsultas(AnimalDto dto);

        Task<IEnumerable<AnimalDto>> PesquisarPorPessoa(string pessoaReferencia);

        IEnumerable<AnimalRelatorioDto> ObterAnimais(string especieReferencia, string racaReferencia);

        Task<AnimalDto> ObterAnimal(string animalReferencia);
        IEnumerable<AnimalAniversarianteDto> ObterAniversariantes(DateTime dataInicial, DateTime dataFinal, CodigoDescricaoDto ordenacao);
        IEnumerable<VacinacaoRelatorioDto> ObterVacinacoes(string animalReferencia, DateTime dataInicial, 
            DateTime dataFinal, CodigoDescricaoDto aplicado);
        IEnumerable<ConsultaRelatorioDto> ObterConsultas(string animalReferencia, DateTime dataInicial, DateTime dataFinal);

        /// <summary>
        /// Works on domain Animal entities rather than DTOs, taking and returning a sequence of
        /// them.
        /// </summary>
        IEnumerable<Animal> PreencherPessoas(IEnumerable<Animal> animais);

		Task<IEnumerable<AnimalDto>> ObterAnimaisPorPessoa(string pessoaReferencia);

		/// <summary>
		/// Pages by a short page number and an int record count, takes a TimeSpan lastTs, and wraps
		/// the result in ApiData.
		/// </summary>
		Task<ApiData<IEnumerable<AnimalMobileDto>>> ObterMobile(short pagina, int registros,
			TimeSpan lastTs);

        /// <summary>
        /// Returns nothing and takes only an animal reference.
        /// </summary>
        void SetarAnimalEdicao(string animalReferencia);
	}
}
