using MelriRa.Application.Main.Dto.Industrias.CustosIndiretos;
using MelriRa.Distributed.Wcf.Main.Contracts.IndustriasModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.CustosIndiretos.ViewModels
{
    /// <summary>
    /// ViewModel de apoio do CustoIndireto para a inserção de um novo registro.
    /// </summary>
    public class CustoIndiretoFichaAdicionarViewModel : FichaBaseAdicionar<CustoIndiretoDto, CustoIndiretoViewModel, ICustoIndiretoModuleService>
    {
        #region [ Construtor ]

        /// <summary>
        /// Inicia uma nova instância da classe <see cref="CustoIndiretoFichaAdicionarViewModel"/>.
        /// 
        /// </summary>
        /// <param name="service">Serviço do WCF para se comunicar com a camada de aplicação.</param>
        public CustoIndiretoFichaAdicionarViewModel(IWService service)
            : base(service)
        {
        }

        #endregion
    }
}
