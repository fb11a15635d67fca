/*
 * Ends a conversion run in two ways: stopping halts MongoMapConversor and then runs the
 * finalization script, while finishing runs the script and then disposes InformacaoSalva and
 * InformacaoPadrao.
 */
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Mappigns;
using TalriBex.Framework.Services.Dados;
using TalriBex.Framework.Services.Interfaces;

namespace TalriBex.Framework.Services
{
	public class MontarFinalizacaoService : IMontarFinalizacaoService
	{
		private readonly IFinalizacaoAppService _finalizacaoAppService;

		public MontarFinalizacaoService(IFinalizacaoAppService finalizacaoAppService)
		{
			_finalizacaoAppService = finalizacaoAppService;
		}

		public void PararConversao(string tipoSistema)
		{
			// Parar métodos MongoDB
			MongoMapConversor.Stop();

			// Executar scripts 
			_finalizacaoAppService.ExecutarScriptFinalizacao(tipoSistema);
		}

		public void FinalizarConversao(string tipoSistema)
		{
			// Executar scripts 
			_finalizacaoAppService.ExecutarScriptFinalizacao(tipoSistema);

			// Limpar dados armazenados
			InformacaoSalva.Init().Dispose();
			InformacaoPadrao.Init().Dispose();
		}
	}
}
