/*
 * Turns an incoming WhatsApp-sharing DTO into a domain entity and stores it. The single method
 * checks the DTO, feeds its fields one by one into a fluent builder, passes the built entity to
 * the write repository, and returns the DTO it received.
 */
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Main.Dto.Auxiliares.CompartilhamentosWhatsApp;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.CompartilhamentosWhatsApp;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Validation;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
	public class CompartilhamentoWhatsAppAppService : ICompartilhamentoWhatsAppAppService
	{
		private readonly ICompartilhamentoWhatsAppRepositoryWrite _compartilhamentoWhatsAppRepositoryWrite;

		public CompartilhamentoWhatsAppAppService(ICompartilhamentoWhatsAppRepositoryWrite compartilhamentoWhatsAppRepositoryWrite)
		{
			_compartilhamentoWhatsAppRepositoryWrite = compartilhamentoWhatsAppRepositoryWrite;
		}

		public async Task<CompartilhamentoWhatsAppDto> Adicionar(CompartilhamentoWhatsAppDto dto)
		{
			AssertionConcern.AssertArgumentNotNull(dto, "dto");

			// Each DTO field maps to exactly one builder step, and PessoaReferencia first goes
			// through HelperObjectId.TryParseReferencia, so a new DTO field must be added here or
			// it never reaches the entity.
			var compartilhamentoWhatsApp = FluentFactory<CompartilhamentoWhatsAppBuilder>.Init()
										   .ComTipoMensagem(dto.TipoMensagem)
										   .ComPessoaReferencia(HelperObjectId.TryParseReferencia(dto.PessoaReferencia))
						                   .ComTelefone(dto.Telefone)
										   .ComNomeArquivo(dto.NomeArquivo)
										   .ComBase64Arquivo(dto.Base64Arquivo)
										   .ComTipoMidiaWhatsApp(dto.TipoMidia)
										   .ComTipoArquivoWhatsApp(dto.TipoArquivoWhatsApp)
										   .ComMensagem(dto.Mensagem)
										   .ComCpfCnpjEmitente(dto.CpfCnpjEmitente)
										   .ComChaveEvento(dto.ChaveEvento)
										   .Build(); 

			_compartilhamentoWhatsAppRepositoryWrite.Add(compartilhamentoWhatsApp);

			// Returns the caller's own dto object, not a projection of the built entity.
			return await Task.Factory.StartNew(() => dto);
		}
	}
}
