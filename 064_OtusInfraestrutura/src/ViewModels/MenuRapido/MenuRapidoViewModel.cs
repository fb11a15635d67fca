/*
 * Wraps a quick-menu entity for display with an upper-cased caption, a decompressed picture and
 * one ItemMenuRapidoViewModel per item. Only items whose product or service is active and sellable
 * are included, in Ordem order. Each item receives the menu's printer and its original-case
 * description.
 */
using System.Linq;
using System.Windows.Media.Imaging;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using DevExpress.Mvvm;
using MenuRapidoEntity = MelriRa.Domain.Main.Aggregates.CadastrosAgg.MenusRapido.MenuRapido;

namespace Otus.Infraestrutura.ViewModels.MenuRapido
{
	public class MenuRapidoViewModel : BindableBase
	{
		public MenuRapidoViewModel(MenuRapidoEntity menuRapido)
		{
			Descricao = menuRapido.Descricao.ToUpper();
			Foto = menuRapido.Imagem?.Decompress()?.ToBitmapSource();
			ItensMenuRapido = new Lista<ItemMenuRapidoViewModel>();
			ItensMenuRapido.Adicionar(menuRapido.ItensMenuRapido.Where(x => x.ProdutoServicoEmpresa.ProdutoServico.Ativo && x.ProdutoServicoEmpresa.Vendavel).OrderBy(a => a.Ordem)?.Select(item => new ItemMenuRapidoViewModel(item, menuRapido.Impressora, menuRapido.Descricao)).ToList());
			ItensMenuRapido.PosicionarNoPrimeiro();
		}
		public Lista<ItemMenuRapidoViewModel> ItensMenuRapido
		{
			get; set;
		}
		public string Descricao
		{
			get
			{
				return GetProperty(() => Descricao);
			}
			set
			{
				// Raising VerticalAlignment here keeps the derived alignment in step with the
				// caption.
				SetProperty(() => Descricao, value, () => RaisePropertyChanged(() => VerticalAlignment));
			}
		}

		public string VerticalAlignment
		{
			get
			{
				// Captions above 40 characters give "Top"; shorter or null captions give "Center".
				return Descricao.IsNotNull() && Descricao.Length > 40 ? "Top" : "Center";
			}
		}

		public BitmapSource Foto
		{
			get
			{
				return GetProperty(() => Foto);
			}
			set
			{
				SetProperty(() => Foto, value);
			}
		}
	}
}
