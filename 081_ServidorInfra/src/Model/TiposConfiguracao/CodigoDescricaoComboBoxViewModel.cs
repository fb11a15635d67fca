/*
 * Fills a list with a combo box DTO's code and description options and positions it on the option
 * whose code equals the DTO's stored value.
 */
using System.Linq.Expressions;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Servidor.Infra.Model.TiposConfiguracao
{
    public class CodigoDescricaoComboBoxViewModel : Lista<CodigoDescricaoDto>
    {
        public CodigoDescricaoComboBoxViewModel(ComboBoxDto dto)
        {
            Adicionar(dto.Opcoes);
            Posicionar(x => x.Codigo == dto.Valor);
        }
    }
}
