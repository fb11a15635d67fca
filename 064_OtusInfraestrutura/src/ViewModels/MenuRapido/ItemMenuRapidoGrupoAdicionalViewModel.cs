/*
 * Describes a group of add-ons and observations in a quick menu, created in two steps. Criar
 * returns an empty instance whose Com methods each set one property and return the same instance
 * for chaining. Build then copies those properties into a new instance made by the full
 * constructor. Only that constructor creates the Adicionais and Observacoes lists, so the
 * Adicionar methods need the built instance, and nothing added before Build is carried over.
 */
using DevExpress.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.ViewModels.Restaurante;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Media.Imaging;

namespace Otus.Infraestrutura.ViewModels.MenuRapido
{
    public class ItemMenuRapidoGrupoAdicionalViewModel : BindableBase
    {
        /// <summary>
        /// Leaves Adicionais and Observacoes null; Criar uses this as the starting point for
        /// building.
        /// </summary>
        public ItemMenuRapidoGrupoAdicionalViewModel()
        {
        }

        public ItemMenuRapidoGrupoAdicionalViewModel(String descricao, BitmapSource foto, String grupoMenuReferencia, TipoGrupoMenu tipoGrupoMenu, int ordem, int quantidadeMinima, int quantidadeMaxima)
        {
            #region props

            Descricao = descricao;
            Foto = foto;
            GrupoMenuReferencia = grupoMenuReferencia;
            TipoGrupoMenu = tipoGrupoMenu;
            Ordem = ordem;
            QuantidadeMinima = quantidadeMinima;
            QuantidadeMaxima = quantidadeMaxima;
            Adicionais = new Lista<ItemMenuRapidoAdicionalViewModel>();
            Observacoes = new Lista<ObservacaoViewModel>();

            #endregion props
        }

        public String Descricao
        {
            get { return GetProperty(() => Descricao); }
            set { SetProperty(() => Descricao, value); }
        }

        public BitmapSource Foto
        {
            get { return GetProperty(() => Foto); }
            set { SetProperty(() => Foto, value); }
        }

        public String GrupoMenuReferencia { get; set; }
        public TipoGrupoMenu TipoGrupoMenu { get; set; }
        /// <summary>
        /// The minimum and maximum are stored as given, and nothing here checks that the minimum is
        /// below the maximum.
        /// </summary>
        public int QuantidadeMinima { get; set; }
        public int QuantidadeMaxima { get; set; }
        public int Ordem { get; set; }
        public Lista<ItemMenuRapidoAdicionalViewModel> Adicionais { get; set; }
        public Lista<ObservacaoViewModel> Observacoes { get; set; }

        /// <summary>
        /// Same 40-character rule as the add-on item: longer descriptions align to the top.
        /// </summary>
        public string VerticalAlignment => Descricao.IsNotNull() && Descricao.Length > 40 ? "Top" : "Center";

        public static ItemMenuRapidoGrupoAdicionalViewModel Criar()
        {
            return new ItemMenuRapidoGrupoAdicionalViewModel();
        }

        public ItemMenuRapidoGrupoAdicionalViewModel ComDescricao(String descricao)
        {
            // Stored upper-cased here, while the full constructor stores a description as given.
            Descricao = descricao.ToUpper();
            return this;
        }

        public ItemMenuRapidoGrupoAdicionalViewModel ComImagem(Byte[] imagem)
        {
            // A null image leaves Foto null; otherwise the bytes are decompressed and turned into
            // a bitmap.
            Foto = imagem?.Decompress()?.ToBitmapSource();
            return this;
        }

        public ItemMenuRapidoGrupoAdicionalViewModel ComGrupoMenuReferencia(String grupoMenuReferencia)
        {
            GrupoMenuReferencia = grupoMenuReferencia;
            return this;
        }

        public ItemMenuRapidoGrupoAdicionalViewModel ComTipoGrupoMenu(TipoGrupoMenu tipoGrupoMenu)
        {
            TipoGrupoMenu = tipoGrupoMenu;
            return this;
        }

        public ItemMenuRapidoGrupoAdicionalViewModel ComQuantidadeMinima(int quantidadeMinima)
        {
            QuantidadeMinima = quantidadeMinima;
            return this;
        }

        public ItemMenuRapidoGrupoAdicionalViewModel ComQuantidadeMaxima(int quantidadeMaxima)
        {
            QuantidadeMaxima = quantidadeMaxima;
            return this;
        }

        public ItemMenuRapidoGrupoAdicionalViewModel ComOrdem(int ordem)
        {
            Ordem = ordem;
            return this;
        }

        public ItemMenuRapidoGrupoAdicionalViewModel AdicionarAdicionais(IEnumerable<ItemMenuRapidoAdicionalViewModel> adicionais)
        {
            // Only add-ons whose product or service is active are kept, and the rest are dropped
            // without notice.
            Adicionais.Adicionar(adicionais.Where(x => x.ItemAdicionalMenuRapido.ProdutoServicoEmpresa.ProdutoServico.Ativo));
            return this;
        }

        public ItemMenuRapidoGrupoAdicionalViewModel AdicionarObservacoes(IEnumerable<ObservacaoViewModel> observacoes)
        {
            Observacoes.Adicionar(observacoes);
            return this;
        }

        public ItemMenuRapidoGrupoAdicionalViewModel Build()
        {
            // The new instance gets fresh empty lists, and the lists of this instance are not
            // copied.
            return new ItemMenuRapidoGrupoAdicionalViewModel(Descricao, Foto, GrupoMenuReferencia, TipoGrupoMenu, Ordem, QuantidadeMinima, QuantidadeMaxima);
        }
    }
}
