using MelriRa.Application.Main.Dto.Industrias.CustosIndiretos;
using MelriRa.Distributed.Wcf.Main.Contracts.IndustriasModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.CustosIndiretos.ViewModels
{
    /// <summary>
    /// ViewModel de negócio do custo indireto para alteração das informações.
    /// </summary>
    public class CustoIndiretoFichaAtualizarViewModel : FichaBaseAtualizar<CustoIndiretoDto, CustoIndiretoViewModel, ICustoIndiretoModuleService>
    {
        #region [ Construtor ]
        /// <summary>
        /// Inicia uma nova instância da classe <see cref="CustoIndiretoFichaAtualizarViewModel"/>.
        /// </summary>
        /// <param name="service">Serviço do WCF para se comunicar com a camada de aplicação.</param>
        public CustoIndiretoFichaAtualizarViewModel(IWService service)
            : base(service)
        {
        }

        #endregion
    }
}
