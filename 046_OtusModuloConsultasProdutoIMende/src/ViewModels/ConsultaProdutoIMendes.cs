/*
 * Row model that binds a ConsultaProdutoIMendesDto to the UI. It adds a StatusProduto text that
 * raises change notifications through the DevExpress GetProperty/SetProperty pair.
 */
using System.Linq.Expressions;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.ConsultasProduto;
using MelriRa.Infrastructure.Crosscutting.Enum.IMendes;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace Otus.Modulo.ConsultasProdutoIMendes.ViewModels
{
    public class ConsultaProdutoIMendes : BindableBase
    {
        /// <summary>
        /// Leaves Dto null and StatusProduto unset.
        /// </summary>
        public ConsultaProdutoIMendes()
        {
        }

        public ConsultaProdutoIMendes(ConsultaProdutoIMendesDto consultaProduto)
        {
            Dto = consultaProduto;

            // Starts with the description of the StatusProduto enum's default value, taken from
            // HelperEnum.RetornarDescricao.
            StatusProduto = HelperEnum.RetornarDescricao(default(StatusProduto));
        }

        public ConsultaProdutoIMendesDto Dto { get; set; }

        public string StatusProduto
        {
            get { return GetProperty(() => StatusProduto); }
            set { SetProperty(() => StatusProduto, value); }
        }
    }
}
